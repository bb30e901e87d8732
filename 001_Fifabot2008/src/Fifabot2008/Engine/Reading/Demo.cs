/*
 * Samples a running game process's memory, one snapshot per call, and appends each snapshot as a
 * comma-separated line to a shared static list. The constructor stores the process array and
 * empties that list. Read then opens the first process, and on its first call per instance writes
 * a single header line with team and formation values. Every later call writes one row of time,
 * both scores, ball coordinates and 44 player coordinates. Memory addresses come from a
 * FifaSpeicherstellen built for FifabotStart.myFifaVersion, so the same code follows whichever
 * version is selected there.
 */
using System;
using System.Collections.Generic;
using ProcessMemoryReaderLib;
using System.Diagnostics;

namespace Fifabot2008.Engine.Reading
{
    /// <summary>
    /// Keeps state across calls: the static list collects rows for the whole program, while
    /// b_firstwrite is per instance and decides whether the next Read writes the header or a data
    /// row.
    /// </summary>
    class Demo
    {
        /// <summary>
        /// Static, so all Demo instances append to one list, and constructing any new Demo replaces
        /// it and drops rows gathered so far.
        /// </summary>
        public static List<string> Fifa08Demo = new List<string>();
        /// <summary>
        /// Reused by every memory read in Read; each call replaces it with a fresh 4-byte result,
        /// so only the latest value is ever held.
        /// </summary>
        private byte[] buffer;
        private int readBytes; Process[] FifaProcess;

        /// <summary>
        /// True until the first Read finishes its header branch; this makes the first call of each
        /// instance write the header instead of a data row.
        /// </summary>
        bool b_firstwrite = true;

        /// <summary>
        /// Only stores the array; the process is not opened until Read, and an empty array fails
        /// there, when index 0 is accessed, not here.
        /// </summary>
        public Demo(Process[] process)
        {
            FifaProcess = process;
            // Resets the shared list, so a recording starts empty each time a Demo is constructed.
            Fifa08Demo = new List<string>();
        }


        /// <summary>
        /// Produces exactly one list line per call: the header on the first call of this instance,
        /// a data row on every later call. Callers sample over time by calling it repeatedly; the
        /// handle is opened and closed within each call.
        /// </summary>
        public void Read()
        {
            // Built on every call, so a change to FifabotStart.myFifaVersion between calls takes
            // effect on the next read.
            FifaSpeicherstellen sp = new FifaSpeicherstellen(FifabotStart.myFifaVersion);
            int spielzeit = 0, HeimAufstellung, AuswAufstellung,

IngameZeit, HeimTore, AuswTore, BallX, BallY, BallZ, HeimSpieler1X, HeimSpieler2X, HeimSpieler3X, HeimSpieler4X, HeimSpieler5X, HeimSpieler6X, HeimSpieler7X, HeimSpieler8X, HeimSpieler9X, HeimSpieler10X, HeimSpieler11X,
                HeimSpieler1Y, HeimSpieler2Y, HeimSpieler3Y, HeimSpieler4Y, HeimSpieler5Y, HeimSpieler6Y, HeimSpieler7Y, HeimSpieler8Y, HeimSpieler9Y, HeimSpieler10Y, HeimSpieler11Y,
                AuswSpieler1X, AuswSpieler2X, AuswSpieler3X, AuswSpieler4X, AuswSpieler5X, AuswSpieler6X, AuswSpieler7X, AuswSpieler8X, AuswSpieler9X, AuswSpieler10X, AuswSpieler11X,
                AuswSpieler1Y, AuswSpieler2Y, AuswSpieler3Y, AuswSpieler4Y, AuswSpieler5Y, AuswSpieler6Y, AuswSpieler7Y, AuswSpieler8Y, AuswSpieler9Y, AuswSpieler10Y, AuswSpieler11Y;

            ProcessMemoryReader PMR = new ProcessMemoryReader();
            // Only the first element of the array is read; any further processes in it are
            // ignored.
            PMR.ReadProcess = FifaProcess[0];
            PMR.OpenProcess();

            buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_Zeit, 4, out readBytes);
            spielzeit = (System.BitConverter.ToInt32(buffer, 0));

            // The first call records setup values only, so no positions or scores are captured
            // until the second call.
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
                // Header layout is seven fields: 300, the literal words Host and Client, then Heim
                // team, Heim formation, Ausw team, Ausw formation, all as 32-bit integers.
                Fifa08Demo.Add("300,Host,Client," + HeimTeam + "," + HeimAufstellung + "," + AuswTeam + "," + AuswAufstellung);
                // Cleared only after the header is added, so every following call on this instance
                // takes the data branch.
                b_firstwrite = false;
            }
            else
            {
                // Time is read as a 32-bit integer, while the coordinates below are read as 32-bit
                // floats.
                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_Zeit, 4, out readBytes);
                IngameZeit = (System.BitConverter.ToInt32(buffer, 0));

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_BallX, 4, out readBytes);
                // Reinterprets the 4 bytes as a float and casts to int, which truncates toward
                // zero: 12.7 becomes 12 and -3.9 becomes -3, so sub-unit movement is lost in the
                // recording.
                BallX = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_BallY, 4, out readBytes);
                BallY = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_BallZ, 4, out readBytes);
                BallZ = (int)System.BitConverter.ToSingle(buffer, 0);

                // Same read-and-truncate step repeated per coordinate. The read order is: all 11
                // Heim X values, all 11 Heim Y values, then the same for Ausw. The row below
                // follows this grouping, not X/Y pairs per player.
                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler1X, 4, out readBytes);
                HeimSpieler1X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler2X, 4, out readBytes);
                HeimSpieler2X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler3X, 4, out readBytes);
                HeimSpieler3X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler4X, 4, out readBytes);
                HeimSpieler4X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler5X, 4, out readBytes);
                HeimSpieler5X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler6X, 4, out readBytes);
                HeimSpieler6X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler7X, 4, out readBytes);
                HeimSpieler7X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler8X, 4, out readBytes);
                HeimSpieler8X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler9X, 4, out readBytes);
                HeimSpieler9X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler10X, 4, out readBytes);
                HeimSpieler10X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler11X, 4, out readBytes);
                HeimSpieler11X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler1Y, 4, out readBytes);
                HeimSpieler1Y = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler2Y, 4, out readBytes);
                HeimSpieler2Y = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler3Y, 4, out readBytes);
                HeimSpieler3Y = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler4Y, 4, out readBytes);
                HeimSpieler4Y = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler5Y, 4, out readBytes);
                HeimSpieler5Y = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler6Y, 4, out readBytes);
                HeimSpieler6Y = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler7Y, 4, out readBytes);
                HeimSpieler7Y = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler8Y, 4, out readBytes);
                HeimSpieler8Y = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler9Y, 4, out readBytes);
                HeimSpieler9Y = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler10Y, 4, out readBytes);
                HeimSpieler10Y = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimSpieler11Y, 4, out readBytes);
                HeimSpieler11Y = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler1X, 4, out readBytes);
                AuswSpieler1X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler2X, 4, out readBytes);
                AuswSpieler2X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler3X, 4, out readBytes);
                AuswSpieler3X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler4X, 4, out readBytes);
                AuswSpieler4X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler5X, 4, out readBytes);
                AuswSpieler5X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler6X, 4, out readBytes);
                AuswSpieler6X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler7X, 4, out readBytes);
                AuswSpieler7X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler8X, 4, out readBytes);
                AuswSpieler8X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler9X, 4, out readBytes);
                AuswSpieler9X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler10X, 4, out readBytes);
                AuswSpieler10X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler11X, 4, out readBytes);
                AuswSpieler11X = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler1Y, 4, out readBytes);
                AuswSpieler1Y = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler2Y, 4, out readBytes);
                AuswSpieler2Y = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler3Y, 4, out readBytes);
                AuswSpieler3Y = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler4Y, 4, out readBytes);
                AuswSpieler4Y = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler5Y, 4, out readBytes);
                AuswSpieler5Y = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler6Y, 4, out readBytes);
                AuswSpieler6Y = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler7Y, 4, out readBytes);
                AuswSpieler7Y = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler8Y, 4, out readBytes);
                AuswSpieler8Y = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler9Y, 4, out readBytes);
                AuswSpieler9Y = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler10Y, 4, out readBytes);
                AuswSpieler10Y = (int)System.BitConverter.ToSingle(buffer, 0);

                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswSpieler11Y, 4, out readBytes);
                AuswSpieler11Y = (int)System.BitConverter.ToSingle(buffer, 0);



                // Scores are read after the positions, so in one row they can reflect a slightly
                // later moment than the coordinates.
                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_HeimTore, 4, out readBytes);
                HeimTore = (System.BitConverter.ToInt32(buffer, 0));
                buffer = PMR.ReadProcessMemory((IntPtr)sp.SP_AuswTore, 4, out readBytes);
                AuswTore = (System.BitConverter.ToInt32(buffer, 0));

                
                

                // Data row layout is 50 values: time, Heim score, Ausw score, ball X, Y and Z,
                // then four blocks of 11 (Heim X, Heim Y, Ausw X, Ausw Y). The line ends with a
                // trailing comma, so splitting it on commas yields 51 pieces, the last one empty.
                Fifa08Demo.Add(IngameZeit + "," + HeimTore.ToString() + "," + AuswTore.ToString() + "," +
                    BallX + "," + BallY + "," + BallZ + "," +
                    HeimSpieler1X + "," + HeimSpieler2X + "," + HeimSpieler3X + "," + HeimSpieler4X + "," + HeimSpieler5X + "," + HeimSpieler6X + "," + HeimSpieler7X + "," + HeimSpieler8X + "," + HeimSpieler9X + "," + HeimSpieler10X + "," + HeimSpieler11X + "," +
                    HeimSpieler1Y + "," + HeimSpieler2Y + "," + HeimSpieler3Y + "," + HeimSpieler4Y + "," + HeimSpieler5Y + "," + HeimSpieler6Y + "," + HeimSpieler7Y + "," + HeimSpieler8Y + "," + HeimSpieler9Y + "," + HeimSpieler10Y + "," + HeimSpieler11Y + "," +
                    AuswSpieler1X + "," + AuswSpieler2X + "," + AuswSpieler3X + "," + AuswSpieler4X + "," + AuswSpieler5X + "," + AuswSpieler6X + "," + AuswSpieler7X + "," + AuswSpieler8X + "," + AuswSpieler9X + "," + AuswSpieler10X + "," + AuswSpieler11X + "," +
                    AuswSpieler1Y + "," + AuswSpieler2Y + "," + AuswSpieler3Y + "," + AuswSpieler4Y + "," + AuswSpieler5Y + "," + AuswSpieler6Y + "," + AuswSpieler7Y + "," + AuswSpieler8Y + "," + AuswSpieler9Y + "," + AuswSpieler10Y + "," + AuswSpieler11Y + ","

                    );
            }
            // Closed at the end of each call; an exception from any read above skips this line and
            // leaves the handle open.
            PMR.CloseHandle();
        }

        
    }
}
