/*
 * Holds the latest values read from a running match in public static fields, so every part of the
 * program reads and writes one shared copy with no instance, locking or reset method. Most
 * counters are stored as strings that start at "0", names start empty, and only Spielstatus and
 * IngameZeit are integers. Nothing in this class fills the fields; whatever updates them
 * overwrites the previous value in place.
 */
using System.Windows.Forms;

namespace Fifabot2008.Engine.Reading
{
    /// <summary>
    /// Static-only container; creating an instance adds nothing, since every member is static and
    /// shared across the process.
    /// </summary>
    public class AusgabeVariablen
    {
        /// <summary>
        /// Integer state fields start at 0, so a reader cannot tell "not yet read" from a real zero
        /// value.
        /// </summary>
        public static int Spielstatus = 0;
        public static int IngameZeit = 0;
        public static string Matchtype = "";
        public static string Host = "";
        public static string Client = "";
        public static string Team_HeimName = "";
        public static string Team_AuswName = "";
        public static string Team_HeimAufstellung = "";
        public static string Team_AuswAufstellung = "";
        public static string Spielzeit = "";
        /// <summary>
        /// Counters are kept as text, so any arithmetic on them needs a parse first, and they
        /// concatenate directly into display strings.
        /// </summary>
        public static string Tore_Heim = "0";
        public static string Tore_Ausw = "0";
        public static string Tore_ElferHeim = "0";
        public static string Tore_ElferAusw = "0";
        public static string Schuss_Heim = "0";
        public static string Schuss_Ausw = "0";
        public static string TorSchuss_Heim = "0";
        public static string TorSchuss_Ausw = "0";
        public static string Ecken_Heim = "0";
        public static string Ecken_Ausw = "0";
        public static string Freistoss_Heim = "0";
        public static string Freistoss_Ausw = "0";
        public static string Abseits_Heim = "0";
        public static string Abseits_Ausw = "0";
        public static string KarteGelb_Heim = "0";
        public static string KarteGelb_Ausw = "0";
        public static string KarteRot_Heim = "0";
        public static string KarteRot_Ausw = "0";
        public static string Torschuetze = "0";
        public static string StadionName = "";
        public static string Nachspielzeit = "0";
        public static string Elfmeter_Heim = "0";
        public static string Elfmeter_Ausw = "0";
        public static string Spieler_Neuer = "";
        public static string Spieler_Alter = "";
        public static string BallZumTorDistanz = "0";

        /// <summary>
        /// These three name fields start empty rather than "0", unlike the counters above.
        /// </summary>
        public static string Spielername = "";
        public static string SpielerNachname = "";
        public static string SpielerVorname = "";
        
        /// <summary>
        /// Eleven separate fields per side instead of an array, so any code that walks them must
        /// name each one; numbering runs 1 to 11.
        /// </summary>
        public static string Spieler_Heim1 = "";
        public static string Spieler_Heim2 = "";
        public static string Spieler_Heim3 = "";
        public static string Spieler_Heim4 = "";
        public static string Spieler_Heim5 = "";
        public static string Spieler_Heim6 = "";
        public static string Spieler_Heim7 = "";
        public static string Spieler_Heim8 = "";
        public static string Spieler_Heim9 = "";
        public static string Spieler_Heim10 = "";
        public static string Spieler_Heim11 = "";

        /// <summary>
        /// Same layout as the Heim1 to Heim11 block, with Ausw1 to Ausw11 matching them by number.
        /// </summary>
        public static string Spieler_Ausw1 = "";
        public static string Spieler_Ausw2 = "";
        public static string Spieler_Ausw3 = "";
        public static string Spieler_Ausw4 = "";
        public static string Spieler_Ausw5 = "";
        public static string Spieler_Ausw6 = "";
        public static string Spieler_Ausw7 = "";
        public static string Spieler_Ausw8 = "";
        public static string Spieler_Ausw9 = "";
        public static string Spieler_Ausw10 = "";
        public static string Spieler_Ausw11 = "";

    }
}
