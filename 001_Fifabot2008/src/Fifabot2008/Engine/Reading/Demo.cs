using System;
using System.Collections.Generic;
using ProcessMemoryReaderLib;
using System.Diagnostics;

namespace Fifabot2008.Engine.Reading
{
    /// <summary>
    /// Records one match as text lines in Fifa08Demo. The first Read call on an instance adds a
    /// header line with the teams and formations. Every later call adds one line with the clock,
    /// the score, the ball and all 22 player positions.
    /// </summary>
    class Demo
    {
        /// <summary>
        /// This list is static, so every Demo instance and any other reader share the same log. The
        /// constructor replaces it, so creating a new Demo starts an empty log for all of them.
        /// </summary>
        public static List<string> Fifa08Demo = new List<string>();
        private byte[] buffer;
        private int readBytes; Process[] FifaProcess;

        /// <summary>
        /// This flag is per instance while the log is shared. Two Demo objects used together would
        /// each add their own header to the same list.
        /// </summary>
        bool b_firstwrite = true;

        /// <summary>
        /// Only the first element of the process array is ever used. An empty array makes Read
        /// throw when it assigns ReadProcess.
        /// </summary>
        public Demo(Process[] process)
        {
            FifaProcess = process;
            Fifa08Demo = new List<string>();
        }


        /// <summary>
        /// Call this once per tick. The first call only writes the header and records no positions,
        /// so the first snapshot comes from the second call. The process is opened again on every
        /// call.
        /// </summary>
        public void Read()
        {
            FifaSpeicherstellen sp = new FifaSpeicherstellen(FifabotStart.myFifaVersion);
            int spielzeit = 0, HeimAufstellung, AuswAufstellung,

IngameZeit, HeimTore, AuswTore, BallX, BallY, BallZ, HeimSpieler1X, HeimSpieler2X, HeimSpieler3X, HeimSpieler4X, HeimSpieler5X, HeimSpieler6X, HeimSpieler7X, HeimSpieler8X, HeimSpieler9X, HeimSpieler10X, HeimSpieler11X,
                HeimSpieler1Y, HeimSpieler2Y, HeimSpieler3Y, HeimSpieler4Y, HeimSpieler5Y, HeimSpieler6Y, HeimSpieler7Y, HeimSpieler8Y, HeimSpieler9Y, HeimSpieler10Y, HeimSpieler11Y,
                AuswSpieler1X, AuswSpieler2X, AuswSpieler3X, AuswSpieler4X, AuswSpieler5X, AuswSpieler6X, AuswSpieler7X, AuswSpieler8X, AuswSpieler9X, AuswSpieler10X, AuswSpieler11X,
                AuswSpieler1Y, AuswSpieler2Y, AuswSpieler3Y, AuswSpieler4Y, AuswSpieler5Y, AuswSpieler6Y, AuswSpieler7Y, AuswSpieler8Y, AuswSpieler9Y, AuswSpieler10Y, AuswSpieler11Y;

            ProcessMemoryReader PMR = new ProcessMemoryReader();
            PMR.ReadProcess = FifaProcess[0];
            PMR.OpenProcess();

            buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_Zeit, 4, out readBytes);
            spielzeit = (System.BitConverter.ToInt32(buffer, 0));

            // The header branch and the snapshot branch are exclusive. Team and formation values
            // are read only once, so a change made later in the match is never logged.
            if (b_firstwrite)
            {
                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimTeam, 4, out readBytes);
                int HeimTeam = (System.BitConverter.ToInt32(buffer, 0));
                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswTeam, 4, out readBytes);
                int AuswTeam = (System.BitConverter.ToInt32(buffer, 0));
                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimFormation, 4, out readBytes);
                HeimAufstellung = (System.BitConverter.ToInt32(buffer, 0));
                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswFormation, 4, out readBytes);
                AuswAufstellung = (System.BitConverter.ToInt32(buffer, 0));
                // The header has seven comma-separated fields. The words Host and Client are
                // literal text, not the values held in AusgabeVariablen. For example, home team 12
                // with formation 3 and away team 7 with formation 5 gives
                // "300,Host,Client,12,3,7,5".
                Fifa08Demo.Add("300,Host,Client," + HeimTeam + "," + HeimAufstellung + "," + AuswTeam + "," + AuswAufstellung);
                b_firstwrite = false;
            }
            else
            {
                // The clock is read again here, so the time stamp on this line comes from this
                // snapshot's own read, just before the positions.
                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_Zeit, 4, out readBytes);
                IngameZeit = (System.BitConverter.ToInt32(buffer, 0));

                // Positions are stored in the game as 4-byte floats and written as ints. The cast
                // drops the fraction toward zero, so 52.9 becomes 52 and -3.7 becomes -3. Sub-unit
                // movement is lost from the log.
                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_BallX, 4, out readBytes);
                float BallXSingle = (System.BitConverter.ToSingle(buffer, 0));
                BallX =(int)BallXSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_BallY, 4, out readBytes);
                float BallYSingle = (System.BitConverter.ToSingle(buffer, 0));
                BallY = (int)BallYSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_BallZ, 4, out readBytes);
                float BallZSingle = (System.BitConverter.ToSingle(buffer, 0));
                BallZ = (int)BallZSingle;

                // Every home X value is read before any home Y value, and the away team follows
                // the same order. The output line keeps this grouping, so player n's X and Y are
                // 11 fields apart, not next to each other.
                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler1X, 4, out readBytes);
                float HeimSpieler1XSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler1X = (int)HeimSpieler1XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler2X, 4, out readBytes);
                float HeimSpieler2XSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler2X = (int)HeimSpieler2XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler3X, 4, out readBytes);
                float HeimSpieler3XSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler3X = (int)HeimSpieler3XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler4X, 4, out readBytes);
                float HeimSpieler4XSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler4X = (int)HeimSpieler4XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler5X, 4, out readBytes);
                float HeimSpieler5XSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler5X = (int)HeimSpieler5XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler6X, 4, out readBytes);
                float HeimSpieler6XSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler6X = (int)HeimSpieler6XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler7X, 4, out readBytes);
                float HeimSpieler7XSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler7X = (int)HeimSpieler7XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler8X, 4, out readBytes);
                float HeimSpieler8XSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler8X = (int)HeimSpieler8XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler9X, 4, out readBytes);
                float HeimSpieler9XSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler9X = (int)HeimSpieler9XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler10X, 4, out readBytes);
                float HeimSpieler10XSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler10X = (int)HeimSpieler10XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler11X, 4, out readBytes);
                float HeimSpieler11XSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler11X = (int)HeimSpieler11XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler1Y, 4, out readBytes);
                float HeimSpieler1YSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler1Y = (int)HeimSpieler1YSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler2Y, 4, out readBytes);
                float HeimSpieler2YSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler2Y = (int)HeimSpieler2YSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler3Y, 4, out readBytes);
                float HeimSpieler3YSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler3Y = (int)HeimSpieler3YSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler4Y, 4, out readBytes);
                float HeimSpieler4YSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler4Y = (int)HeimSpieler4YSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler5Y, 4, out readBytes);
                float HeimSpieler5YSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler5Y = (int)HeimSpieler5YSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler6Y, 4, out readBytes);
                float HeimSpieler6YSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler6Y = (int)HeimSpieler6YSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler7Y, 4, out readBytes);
                float HeimSpieler7YSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler7Y = (int)HeimSpieler7YSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler8Y, 4, out readBytes);
                float HeimSpieler8YSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler8Y = (int)HeimSpieler8YSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler9Y, 4, out readBytes);
                float HeimSpieler9YSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler9Y = (int)HeimSpieler9YSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler10Y, 4, out readBytes);
                float HeimSpieler10YSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler10Y = (int)HeimSpieler10YSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler11Y, 4, out readBytes);
                float HeimSpieler11YSingle = (System.BitConverter.ToSingle(buffer, 0));
                HeimSpieler11Y = (int)HeimSpieler11YSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler1X, 4, out readBytes);
                float AuswSpieler1XSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler1X = (int)AuswSpieler1XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler2X, 4, out readBytes);
                float AuswSpieler2XSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler2X = (int)AuswSpieler2XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler3X, 4, out readBytes);
                float AuswSpieler3XSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler3X = (int)AuswSpieler3XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler4X, 4, out readBytes);
                float AuswSpieler4XSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler4X = (int)AuswSpieler4XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler5X, 4, out readBytes);
                float AuswSpieler5XSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler5X = (int)AuswSpieler5XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler6X, 4, out readBytes);
                float AuswSpieler6XSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler6X = (int)AuswSpieler6XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler7X, 4, out readBytes);
                float AuswSpieler7XSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler7X = (int)AuswSpieler7XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler8X, 4, out readBytes);
                float AuswSpieler8XSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler8X = (int)AuswSpieler8XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler9X, 4, out readBytes);
                float AuswSpieler9XSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler9X = (int)AuswSpieler9XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler10X, 4, out readBytes);
                float AuswSpieler10XSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler10X = (int)AuswSpieler10XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler11X, 4, out readBytes);
                float AuswSpieler11XSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler11X = (int)AuswSpieler11XSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler1Y, 4, out readBytes);
                float AuswSpieler1YSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler1Y = (int)AuswSpieler1YSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler2Y, 4, out readBytes);
                float AuswSpieler2YSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler2Y = (int)AuswSpieler2YSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler3Y, 4, out readBytes);
                float AuswSpieler3YSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler3Y = (int)AuswSpieler3YSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler4Y, 4, out readBytes);
                float AuswSpieler4YSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler4Y = (int)AuswSpieler4YSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler5Y, 4, out readBytes);
                float AuswSpieler5YSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler5Y = (int)AuswSpieler5YSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler6Y, 4, out readBytes);
                float AuswSpieler6YSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler6Y = (int)AuswSpieler6YSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler7Y, 4, out readBytes);
                float AuswSpieler7YSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler7Y = (int)AuswSpieler7YSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler8Y, 4, out readBytes);
                float AuswSpieler8YSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler8Y = (int)AuswSpieler8YSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler9Y, 4, out readBytes);
                float AuswSpieler9YSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler9Y = (int)AuswSpieler9YSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler10Y, 4, out readBytes);
                float AuswSpieler10YSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler10Y = (int)AuswSpieler10YSingle;

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler11Y, 4, out readBytes);
                float AuswSpieler11YSingle = (System.BitConverter.ToSingle(buffer, 0));
                AuswSpieler11Y = (int)AuswSpieler11YSingle;



                // The score is read after all positions. Each value comes from a separate memory
                // read, so a line is not an atomic snapshot, and a goal can show in the score a
                // moment after the ball moved.
                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimTore, 4, out readBytes);
                HeimTore = (System.BitConverter.ToInt32(buffer, 0));
                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswTore, 4, out readBytes);
                AuswTore = (System.BitConverter.ToInt32(buffer, 0));

                
                

                // A line holds 50 values: time, home goals, away goals, ball X/Y/Z, then 11 home
                // X, 11 home Y, 11 away X and 11 away Y. Because of the trailing comma, splitting
                // on ',' gives 51 parts with an empty last part. Any parser of these lines depends
                // on this order.
                Fifa08Demo.Add(IngameZeit + "," + HeimTore.ToString() + "," + AuswTore.ToString() + "," +
                    BallX + "," + BallY + "," + BallZ + "," +
                    HeimSpieler1X + "," + HeimSpieler2X + "," + HeimSpieler3X + "," + HeimSpieler4X + "," + HeimSpieler5X + "," + HeimSpieler6X + "," + HeimSpieler7X + "," + HeimSpieler8X + "," + HeimSpieler9X + "," + HeimSpieler10X + "," + HeimSpieler11X + "," +
                    HeimSpieler1Y + "," + HeimSpieler2Y + "," + HeimSpieler3Y + "," + HeimSpieler4Y + "," + HeimSpieler5Y + "," + HeimSpieler6Y + "," + HeimSpieler7Y + "," + HeimSpieler8Y + "," + HeimSpieler9Y + "," + HeimSpieler10Y + "," + HeimSpieler11Y + "," +
                    AuswSpieler1X + "," + AuswSpieler2X + "," + AuswSpieler3X + "," + AuswSpieler4X + "," + AuswSpieler5X + "," + AuswSpieler6X + "," + AuswSpieler7X + "," + AuswSpieler8X + "," + AuswSpieler9X + "," + AuswSpieler10X + "," + AuswSpieler11X + "," +
                    AuswSpieler1Y + "," + AuswSpieler2Y + "," + AuswSpieler3Y + "," + AuswSpieler4Y + "," + AuswSpieler5Y + "," + AuswSpieler6Y + "," + AuswSpieler7Y + "," + AuswSpieler8Y + "," + AuswSpieler9Y + "," + AuswSpieler10Y + "," + AuswSpieler11Y + ","

                    );
            }
            PMR.CloseHandle();
        }

        
    }
}
