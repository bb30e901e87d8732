/*
 * Holds the memory addresses, as plain Int32 values, that the reading classes pass to
 * ProcessMemoryReader for one game build: match settings, statistics, teams, scorers, ball
 * coordinates and per-player positions. The field initializers hold the DVD addresses, and the
 * constructor then overwrites them through FifaDVD or FifaEADLuDD, depending on the version passed
 * in. Callers therefore pick a version once and only read fields afterwards. Readers such as
 * Schüsse create their own instance from the globally selected version and read four bytes at each
 * address.
 */
using System;

namespace Fifabot2008.Engine.Reading
{
    /// <summary>
    /// Diese Klasse beinhaltet alle Speicherstellen der unterschiedlichen FIFA Versionen.
    /// </summary>
    public class FifaSpeicherstellen
    {
        /// <summary>
        /// Der Forenbot kann die DVD-Version oder EADL-DD-Version lesen
        /// </summary>
        public enum FifaVersion
        {
            /// <summary>
            /// DVD selects FifaDVD, while EADL and DD both select FifaEADLuDD, so those two builds
            /// share one address set.
            /// </summary>
            DVD,
            EADL,
            DD
        };

        /// <summary>
        /// These defaults equal the DVD set assigned in FifaDVD, so an instance is usable before
        /// any method runs. Changing an address means editing it here, in FifaDVD and in
        /// FifaEADLuDD; otherwise the defaults and the DVD set drift apart.
        /// </summary>
        public Int32 SP_Zeit = 13759276;
        public Int32 SP_Nachspielzeit = 13637756;
        public Int32 SP_GameSchwierigkeit = 10195964;
        public Int32 SP_Elferschiessen = 13805744;
        public Int32 SP_KeeperSchwierigkeit = 10196048;
        public Int32 SP_Schnelligkeit = 10196032;
        public Int32 SP_Verletztungen = 10113036;
        public Int32 SP_AuflösungX = 13903592;
        public Int32 SP_AuflösungY = 13903588;

        /// <summary>
        /// Home and away statistics sit in two blocks 29040 bytes apart, e.g. SP_EckenHeim 13666480
        /// + 29040 = SP_EckenAusw 13695520. Within a block, relative to the corners field, offside
        /// is at +4, shots +8, shots on target +12, free kicks +28, yellow +32 and red +36. Each is
        /// a four-byte slot, matching the 4-byte reads in Schüsse.
        /// </summary>
        public Int32 SP_Spielzeit = 10196112;
        public Int32 SP_SchüsseHeim = 13666488;
        public Int32 SP_SchüsseAusw = 13695528;
        public Int32 SP_TorSchüsseHeim = 13666492;
        public Int32 SP_TorSchüsseAusw = 13695532;
        public Int32 SP_EckenHeim = 13666480;
        public Int32 SP_EckenAusw = 13695520;
        public Int32 SP_GelbHeim = 13666512;
        public Int32 SP_GelbAusw = 13695552;
        public Int32 SP_RotHeim = 13666516;
        public Int32 SP_RotAusw = 13695556;
        public Int32 SP_FreistoßHeim = 13666508;
        public Int32 SP_FreistoßAusw = 13695548;
        public Int32 SP_AbseitsHeim = 13666484;
        public Int32 SP_AbseitsAusw = 13695524;
        /// <summary>
        /// The penalty and scorer addresses lie outside the two statistics blocks, so they do not
        /// follow the 29040-byte home/away distance.
        /// </summary>
        public Int32 SP_ElfmeterHeim = 10044718;
        public Int32 SP_ElfmeterAusw = 10044460;
        public Int32 SP_Status = 10249920;
        public Int32 SP_Stadion = 10196248;
        /// <summary>
        /// Home and away goals are 68 bytes apart (13198004 to 13198072), while the two shootout
        /// goal counters are adjacent four-byte slots (13705172, 13705176).
        /// </summary>
        public Int32 SP_HeimTore = 13198004;
        public Int32 SP_AuswTore = 13198072;
        public Int32 SP_HeimElferTore = 13705172;
        public Int32 SP_AuswElferTore = 13705176;
        public Int32 SP_HeimTeam = 13637856;
        public Int32 SP_AuswTeam = 13666896;
        public Int32 SP_HeimFormation = 13666624;
        public Int32 SP_AuswFormation = 13695664;
        public Int32 SP_Torschütze = 10052408;
        public Int32 SP_ElferSchütze = 10197284;

        /// <summary>
        /// The ball coordinates are three adjacent four-byte slots ordered Y, Z, X in memory
        /// (13185984, 13185988, 13185992); Schüsse reads only X and Y, as Single values.
        /// </summary>
        public Int32 SP_BallX = 13185992;
        public Int32 SP_BallY = 13185984;
        public Int32 SP_BallZ = 13185988;

        /// <summary>
        /// Home X addresses step by 4592 bytes per player, e.g. player 2 is 13054728 + 4592 =
        /// 13059320 and player 11 is 13054728 + 10 × 4592 = 13100648.
        /// </summary>
        public Int32 SP_HeimSpieler1X = 13054728;
        public Int32 SP_HeimSpieler2X = 13059320;
        public Int32 SP_HeimSpieler3X = 13063912;
        public Int32 SP_HeimSpieler4X = 13068504;
        public Int32 SP_HeimSpieler5X = 13073096;
        public Int32 SP_HeimSpieler6X = 13077688;
        public Int32 SP_HeimSpieler7X = 13082280;
        public Int32 SP_HeimSpieler8X = 13086872;
        public Int32 SP_HeimSpieler9X = 13091464;
        public Int32 SP_HeimSpieler10X = 13096056;
        public Int32 SP_HeimSpieler11X = 13100648;

        /// <summary>
        /// Each home Y address is 8 bytes below the matching X address (13054720 vs 13054728).
        /// </summary>
        public Int32 SP_HeimSpieler1Y = 13054720;
        public Int32 SP_HeimSpieler2Y = 13059312;
        public Int32 SP_HeimSpieler3Y = 13063904;
        public Int32 SP_HeimSpieler4Y = 13068496;
        public Int32 SP_HeimSpieler5Y = 13073088;
        public Int32 SP_HeimSpieler6Y = 13077680;
        public Int32 SP_HeimSpieler7Y = 13082272;
        public Int32 SP_HeimSpieler8Y = 13086864;
        public Int32 SP_HeimSpieler9Y = 13091456;
        public Int32 SP_HeimSpieler10Y = 13096048;
        public Int32 SP_HeimSpieler11Y = 13100640;

        /// <summary>
        /// The away X addresses do not keep a single step: players 1 to 2 are 4592 apart, 3 to 4
        /// are 4656 apart (13114416 to 13119072) and 5 to 6 are 4528 apart. Each entry must
        /// therefore be checked on its own rather than computed from player 1.
        /// </summary>
        public Int32 SP_AuswSpieler1X = 13105232;
        public Int32 SP_AuswSpieler2X = 13109824;
        public Int32 SP_AuswSpieler3X = 13114416;
        public Int32 SP_AuswSpieler4X = 13119072;
        public Int32 SP_AuswSpieler5X = 13123664;
        public Int32 SP_AuswSpieler6X = 13128192;
        public Int32 SP_AuswSpieler7X = 13132784;
        public Int32 SP_AuswSpieler8X = 13137376;
        public Int32 SP_AuswSpieler9X = 13141968;
        public Int32 SP_AuswSpieler10X = 13146560;
        public Int32 SP_AuswSpieler11X = 13151152;

        /// <summary>
        /// Unlike the home side, each away Y address is 8 bytes above its X address (13105240 vs
        /// 13105232).
        /// </summary>
        public Int32 SP_AuswSpieler1Y = 13105240;
        public Int32 SP_AuswSpieler2Y = 13109832;
        public Int32 SP_AuswSpieler3Y = 13114424;
        public Int32 SP_AuswSpieler4Y = 13119080;
        public Int32 SP_AuswSpieler5Y = 13123672;
        public Int32 SP_AuswSpieler6Y = 13128200;
        public Int32 SP_AuswSpieler7Y = 13132792;
        public Int32 SP_AuswSpieler8Y = 13137384;
        public Int32 SP_AuswSpieler9Y = 13141976;
        public Int32 SP_AuswSpieler10Y = 13146568;
        public Int32 SP_AuswSpieler11Y = 13151160;

        /// <summary>
        /// Home per-player records are 944 bytes apart, e.g. 13638096 + 944 = 13639040, up to
        /// 13638096 + 10 × 944 = 13647536 for player 11.
        /// </summary>
        public Int32 SP_Spieler_Heim1 = 13638096;
        public Int32 SP_Spieler_Heim2 = 13639040;
        public Int32 SP_Spieler_Heim3 = 13639984;
        public Int32 SP_Spieler_Heim4 = 13640928;
        public Int32 SP_Spieler_Heim5 = 13641872;
        public Int32 SP_Spieler_Heim6 = 13642816;
        public Int32 SP_Spieler_Heim7 = 13643760;
        public Int32 SP_Spieler_Heim8 = 13644704;
        public Int32 SP_Spieler_Heim9 = 13645648;
        public Int32 SP_Spieler_Heim10 = 13646592;
        public Int32 SP_Spieler_Heim11 = 13647536;

        /// <summary>
        /// The away records use the same 944-byte step and start 29040 bytes after the home records
        /// (13638096 + 29040 = 13667136), the same distance as the statistics blocks.
        /// </summary>
        public Int32 SP_Spieler_Ausw1 = 13667136;
        public Int32 SP_Spieler_Ausw2 = 13668080;
        public Int32 SP_Spieler_Ausw3 = 13669024;
        public Int32 SP_Spieler_Ausw4 = 13669968;
        public Int32 SP_Spieler_Ausw5 = 13670912;
        public Int32 SP_Spieler_Ausw6 = 13671856;
        public Int32 SP_Spieler_Ausw7 = 13672800;
        public Int32 SP_Spieler_Ausw8 = 13673744;
        public Int32 SP_Spieler_Ausw9 = 13674688;
        public Int32 SP_Spieler_Ausw10 = 13675632;
        public Int32 SP_Spieler_Ausw11 = 13676576;


        /// <summary>
        /// The field initializers have already run when this body starts, so the switch only
        /// decides which address set overwrites them. The FifaVersion value itself is not stored.
        /// </summary>
        public FifaSpeicherstellen(FifaVersion DieVersion)
        {
            switch (DieVersion)
            {
                case FifaVersion.DVD: FifaDVD(); break;
                case FifaVersion.EADL: FifaEADLuDD(); break;
                case FifaVersion.DD: FifaEADLuDD(); break;
                // Reached only by an integer cast to FifaVersion that matches no named member;
                // such a value gets the DVD set, the same as the field defaults.
                default: FifaDVD(); break;
            }
        }


        /// <summary>
        /// Reassigns the DVD addresses given in the initializers. Because it is public, calling it
        /// after FifaEADLuDD switches an existing instance back to the DVD set.
        /// </summary>
        public void FifaDVD()
        {
            SP_Zeit = 13759276;
            SP_Nachspielzeit = 13637756;
            SP_GameSchwierigkeit = 10195964;
            SP_Elferschiessen = 13805744;
            SP_KeeperSchwierigkeit = 10196048;
            SP_Schnelligkeit = 10196032;
            SP_Verletztungen = 10113036;
            SP_AuflösungX = 13903592;
            SP_AuflösungY = 13903588;

            SP_Spielzeit = 10196112;
            SP_SchüsseHeim = 13666488;
            SP_SchüsseAusw = 13695528;
            SP_TorSchüsseHeim = 13666492;
            SP_TorSchüsseAusw = 13695532;
            SP_EckenHeim = 13666480;
            SP_EckenAusw = 13695520;
            SP_GelbHeim = 13666512;
            SP_GelbAusw = 13695552;
            SP_RotHeim = 13666516;
            SP_RotAusw = 13695556;
            SP_FreistoßHeim = 13666508;
            SP_FreistoßAusw = 13695548;
            SP_AbseitsHeim = 13666484;
            SP_AbseitsAusw = 13695524;
            SP_ElfmeterHeim = 10044718;
            SP_ElfmeterAusw = 10044460;
            SP_Status = 10249920;
            SP_Stadion = 10196248;
            SP_HeimTore = 13198004;
            SP_AuswTore = 13198072;
            SP_HeimElferTore = 13705172;
            SP_AuswElferTore = 13705176;
            SP_HeimTeam = 13637856;
            SP_AuswTeam = 13666896;
            SP_HeimFormation = 13666624;
            SP_AuswFormation = 13695664;
            SP_Torschütze = 10052408;
            SP_ElferSchütze = 10197284;

            SP_Spieler_Heim1 = 13638096;
            SP_Spieler_Heim2 = 13639040;
            SP_Spieler_Heim3 = 13639984;
            SP_Spieler_Heim4 = 13640928;
            SP_Spieler_Heim5 = 13641872;
            SP_Spieler_Heim6 = 13642816;
            SP_Spieler_Heim7 = 13643760;
            SP_Spieler_Heim8 = 13644704;
            SP_Spieler_Heim9 = 13645648;
            SP_Spieler_Heim10 = 13646592;
            SP_Spieler_Heim11 = 13647536;

            SP_Spieler_Ausw1 = 13667136;
            SP_Spieler_Ausw2 = 13668080;
            SP_Spieler_Ausw3 = 13669024;
            SP_Spieler_Ausw4 = 13669968;
            SP_Spieler_Ausw5 = 13670912;
            SP_Spieler_Ausw6 = 13671856;
            SP_Spieler_Ausw7 = 13672800;
            SP_Spieler_Ausw8 = 13673744;
            SP_Spieler_Ausw9 = 13674688;
            SP_Spieler_Ausw10 = 13675632;
            SP_Spieler_Ausw11 = 13676576;



            // Here the ball and player-position fields come after the player records, the reverse
            // of the declaration order. The order does not matter, because each assignment is an
            // independent store.
            SP_BallX = 13185992;
            SP_BallY = 13185984;
            SP_BallZ = 13185988;

            SP_HeimSpieler1X = 13054728;
            SP_HeimSpieler2X = 13059320;
            SP_HeimSpieler3X = 13063912;
            SP_HeimSpieler4X = 13068504;
            SP_HeimSpieler5X = 13073096;
            SP_HeimSpieler6X = 13077688;
            SP_HeimSpieler7X = 13082280;
            SP_HeimSpieler8X = 13086872;
            SP_HeimSpieler9X = 13091464;
            SP_HeimSpieler10X = 13096056;
            SP_HeimSpieler11X = 13100648;

            SP_HeimSpieler1Y = 13054720;
            SP_HeimSpieler2Y = 13059312;
            SP_HeimSpieler3Y = 13063904;
            SP_HeimSpieler4Y = 13068496;
            SP_HeimSpieler5Y = 13073088;
            SP_HeimSpieler6Y = 13077680;
            SP_HeimSpieler7Y = 13082272;
            SP_HeimSpieler8Y = 13086864;
            SP_HeimSpieler9Y = 13091456;
            SP_HeimSpieler10Y = 13096048;
            SP_HeimSpieler11Y = 13100640;

            SP_AuswSpieler1X = 13105232;
            SP_AuswSpieler2X = 13109824;
            SP_AuswSpieler3X = 13114416;
            SP_AuswSpieler4X = 13119072;
            SP_AuswSpieler5X = 13123664;
            SP_AuswSpieler6X = 13128192;
            SP_AuswSpieler7X = 13132784;
            SP_AuswSpieler8X = 13137376;
            SP_AuswSpieler9X = 13141968;
            SP_AuswSpieler10X = 13146560;
            SP_AuswSpieler11X = 13151152;

            SP_AuswSpieler1Y = 13105240;
            SP_AuswSpieler2Y = 13109832;
            SP_AuswSpieler3Y = 13114424;
            SP_AuswSpieler4Y = 13119080;
            SP_AuswSpieler5Y = 13123672;
            SP_AuswSpieler6Y = 13128200;
            SP_AuswSpieler7Y = 13132792;
            SP_AuswSpieler8Y = 13137384;
            SP_AuswSpieler9Y = 13141976;
            SP_AuswSpieler10Y = 13146568;
            SP_AuswSpieler11Y = 13151160;

        }




        /// <summary>
        /// Used for both EADL and DD. In the pairs compared, each address is the DVD address
        /// lowered by 4096, e.g. SP_Zeit 13759276 − 4096 = 13755180 and SP_BallX 13185992 − 4096 =
        /// 13181896. The relative layouts noted at the field declarations therefore carry over.
        /// </summary>
        public void FifaEADLuDD()
        {
            SP_Zeit = 13755180;
            SP_Nachspielzeit = 13633660;
            SP_GameSchwierigkeit = 10191868;
            SP_Elferschiessen = 13801648;
            SP_KeeperSchwierigkeit = 10191952;
            SP_Schnelligkeit = 10191936;
            SP_Verletztungen = 10108940;
            SP_AuflösungX = 13899496;
            SP_AuflösungY = 13899492;

            SP_Spielzeit = 10192016;
            SP_SchüsseHeim = 13662392;
            SP_SchüsseAusw = 13691432;
            SP_TorSchüsseHeim = 13662396;
            SP_TorSchüsseAusw = 13691436;
            SP_EckenHeim = 13662384;
            SP_EckenAusw = 13691424;
            SP_GelbHeim = 13662416;
            SP_GelbAusw = 13691456;
            SP_RotHeim = 13662420;
            SP_RotAusw = 13691460;
            SP_FreistoßHeim = 13662412;
            SP_FreistoßAusw = 13691452;
            SP_AbseitsHeim = 13662388;
            SP_AbseitsAusw = 13691428;
            SP_ElfmeterHeim = 10040622;
            SP_ElfmeterAusw = 10040364;
            SP_Status = 10245824;
            SP_Stadion = 10192152;
            SP_HeimTore = 13193908;
            SP_AuswTore = 13193976;
            SP_HeimElferTore = 13701076;
            SP_AuswElferTore = 13701080;
            SP_HeimTeam = 13633760;
            SP_AuswTeam = 13662800;
            SP_HeimFormation = 13662528;
            SP_AuswFormation = 13691568;
            SP_Torschütze = 10048312;
            SP_ElferSchütze = 10193188;

            // Uses the same 944-byte record step as the DVD set: 13634000 + 944 = 13634944.
            SP_Spieler_Heim1 = 13634000;
            SP_Spieler_Heim2 = 13634944;
            SP_Spieler_Heim3 = 13635888;
            SP_Spieler_Heim4 = 13636832;
            SP_Spieler_Heim5 = 13637776;
            SP_Spieler_Heim6 = 13638720;
            SP_Spieler_Heim7 = 13639664;
            SP_Spieler_Heim8 = 13640608;
            SP_Spieler_Heim9 = 13641552;
            SP_Spieler_Heim10 = 13642496;
            SP_Spieler_Heim11 = 13643440;

            SP_Spieler_Ausw1 = 13663040;
            SP_Spieler_Ausw2 = 13663984;
            SP_Spieler_Ausw3 = 13664928;
            SP_Spieler_Ausw4 = 13665872;
            SP_Spieler_Ausw5 = 13666816;
            SP_Spieler_Ausw6 = 13667760;
            SP_Spieler_Ausw7 = 13668704;
            SP_Spieler_Ausw8 = 13669648;
            SP_Spieler_Ausw9 = 13670592;
            SP_Spieler_Ausw10 = 13671536;
            SP_Spieler_Ausw11 = 13672480;



            SP_BallX = 13181896;
            SP_BallY = 13181888;
            SP_BallZ = 13181892;

            // Uses the same 4592-byte home step, with Y 8 bytes below X: X goes 13050632 to
            // 13055224, and player 1's Y is 13050624.
            SP_HeimSpieler1X = 13050632;
            SP_HeimSpieler2X = 13055224;
            SP_HeimSpieler3X = 13059816;
            SP_HeimSpieler4X = 13064408;
            SP_HeimSpieler5X = 13069000;
            SP_HeimSpieler6X = 13073592;
            SP_HeimSpieler7X = 13078184;
            SP_HeimSpieler8X = 13082776;
            SP_HeimSpieler9X = 13087368;
            SP_HeimSpieler10X = 13091960;
            SP_HeimSpieler11X = 13096552;

            SP_HeimSpieler1Y = 13050624;
            SP_HeimSpieler2Y = 13055216;
            SP_HeimSpieler3Y = 13059808;
            SP_HeimSpieler4Y = 13064400;
            SP_HeimSpieler5Y = 13068992;
            SP_HeimSpieler6Y = 13073584;
            SP_HeimSpieler7Y = 13078176;
            SP_HeimSpieler8Y = 13082768;
            SP_HeimSpieler9Y = 13087360;
            SP_HeimSpieler10Y = 13091952;
            SP_HeimSpieler11Y = 13096544;

            // The away X steps repeat the DVD irregularities, e.g. 4656 between players 3 and 4
            // (13110320 to 13114976), so they also cannot be derived from player 1.
            SP_AuswSpieler1X = 13101136;
            SP_AuswSpieler2X = 13105728;
            SP_AuswSpieler3X = 13110320;
            SP_AuswSpieler4X = 13114976;
            SP_AuswSpieler5X = 13119568;
            SP_AuswSpieler6X = 13124096;
            SP_AuswSpieler7X = 13128688;
            SP_AuswSpieler8X = 13133280;
            SP_AuswSpieler9X = 13137872;
            SP_AuswSpieler10X = 13142464;
            SP_AuswSpieler11X = 13147056;

            // Away Y addresses stay 8 bytes above their X addresses, e.g. 13101144 vs 13101136.
            SP_AuswSpieler1Y = 13101144;
            SP_AuswSpieler2Y = 13105736;
            SP_AuswSpieler3Y = 13110328;
            SP_AuswSpieler4Y = 13114984;
            SP_AuswSpieler5Y = 13119576;
            SP_AuswSpieler6Y = 13124104;
            SP_AuswSpieler7Y = 13128696;
            SP_AuswSpieler8Y = 13133288;
            SP_AuswSpieler9Y = 13137880;
            SP_AuswSpieler10Y = 13142472;
            SP_AuswSpieler11Y = 13147064;

        }
    }
}
