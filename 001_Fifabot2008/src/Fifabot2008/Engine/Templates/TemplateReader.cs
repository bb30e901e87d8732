/*
 * Loads a template file made of named sections of numbered text entries and provides the text
 * substitutions used when an entry is output. Read skips to a [TEMPLATE] line and, for each
 * -Section- header it meets, copies the quoted text of keys 1= to 10= into that section's array;
 * Statistics takes two keys and -TPLby- takes one string. After the scan it returns false if the
 * first slot of any section, or TPL_TPLby, is empty. Otherwise it turns formatting tags into
 * control characters in every slot and sets LoadedTemplate. VarErsetzten is static and fills
 * placeholders with AusgabeVariablen values when a line is built, which happens after Read has
 * converted the tags.
 */
using System;
using Fifabot2008.Engine.Reading;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace Fifabot2008.Engine.Templates
{
    /// <summary>
    /// Holds one parsed template for the file path given to the constructor. Read is the only
    /// method that fills the TPL fields. It writes them in place and never clears them first, so a
    /// second Read on the same instance, or a Read after a failed one, keeps earlier values in
    /// every slot the new file does not overwrite.
    /// </summary>
    public class TemplateReader
    {
        /// <summary>
        /// Path stored by the constructor; Read checks it with File.Exists and opens it. It is
        /// public and writable, so assigning it before calling Read points the same instance at
        /// another file.
        /// </summary>
        public string Dateiname;
        /// <summary>
        /// Single value taken from the first line containing 1=" after a -TPLby- header. Read
        /// returns false if it is still null or empty after the scan. On success it passes through
        /// FarbenErsetzten like the array slots.
        /// </summary>
        public string TPL_TPLby;
        /// <summary>
        /// Set to true only as the last step of a successful Read. No shown code sets it back to
        /// false, so after a later failed Read on the same instance it still reads true, even
        /// though the arrays may then hold a mix of old and newly parsed text.
        /// </summary>
        public bool LoadedTemplate = false;
        /// <summary>
        /// Each section array has ten slots, and slot k holds the text of key k+1 of that section.
        /// A slot whose key never appears stays null during parsing and becomes an empty string in
        /// the final pass of a successful Read, so after Read returns true no slot is null.
        /// </summary>
        public string[] TPL_PreMatch = new string[10];
        public string[] TPL_GameInfo = new string[10];
        public string[] TPL_KickOff1Half = new string[10];
        public string[] TPL_InjuryTime = new string[10];
        public string[] TPL_KickOff2Half = new string[10];
        public string[] TPL_AfterMatch = new string[10];
        public string[] TPL_OverTime1Half = new string[10];
        public string[] TPL_OverTime2Half = new string[10];
        public string[] TPL_PenaltyShootout = new string[10];
        public string[] TPL_AfterShootout = new string[10];
        /// <summary>
        /// Only two slots. The Statistics parser stops once key 2 is stored (break at i == 3), and
        /// the final pass loops k &lt; 2. To allow a third key, all three must change together.
        /// Raising only the break makes index 2 throw inside the try, which Read reports as a parse
        /// error.
        /// </summary>
        public string[] TPL_Statistics = new string[2];
        /// <summary>
        /// The Home and Away arrays are filled the same way as the phase sections above. Their
        /// order of declaration has no effect, because parsing is driven only by the header lines
        /// met in the file.
        /// </summary>
        public string[] TPL_HomeShoot = new string[10];
        public string[] TPL_HomeTargetShoot = new string[10];
        public string[] TPL_HomeGoal = new string[10];
        public string[] TPL_HomeFouls = new string[10];
        public string[] TPL_HomeYellowCard = new string[10];
        public string[] TPL_HomeRedCard = new string[10];
        public string[] TPL_HomeCorner = new string[10];
        public string[] TPL_HomeOffside = new string[10];
        public string[] TPL_HomePenalty = new string[10];
        public string[] TPL_HomeFormationChange = new string[10];
        public string[] TPL_HomePlayerChange = new string[10];
        public string[] TPL_HomePenaltyGoal = new string[10];
        public string[] TPL_AwayShoot = new string[10];
        public string[] TPL_AwayTargetShoot = new string[10];
        public string[] TPL_AwayGoal = new string[10];
        public string[] TPL_AwayFouls = new string[10];
        public string[] TPL_AwayYellowCard = new string[10];
        public string[] TPL_AwayRedCard = new string[10];
        public string[] TPL_AwayCorner = new string[10];
        public string[] TPL_AwayOffside = new string[10];
        public string[] TPL_AwayPenalty = new string[10];
        public string[] TPL_AwayFormationChange = new string[10];
        public string[] TPL_AwayPlayerChange = new string[10];
        public string[] TPL_AwayPenaltyGoal = new string[10];

        /// <summary>
        /// Only stores the path. Nothing is opened or checked until Read is called, so a bad path
        /// shows up there as a message box and a false result.
        /// </summary>
        public TemplateReader(string Filename)
        {
            Dateiname = Filename;
        }

        /// <summary>
        /// Liest die Vorlage aus, gibt false wenn es ein Fehler gibt.
        /// </summary>
        public bool Read()
        {
            // There is no using block. The reader is released only by the Close call in the catch
            // and the one after the scan.
            StreamReader SR;
            // Shared by every nested loop. After a section loop ends, Line holds either -END- or
            // the last extracted entry text. That value is what the following header tests and the
            // outer [/TEMPLATE] test see.
            string Line;
            // Next expected key number in the section being parsed, starting at 1; the text of
            // that key goes into slot i-1.
            int i;

            // A missing file is reported to the user before anything is read, and every field is
            // left as it was.
            if (!File.Exists(Dateiname))
            {
                MessageBox.Show("The file doesn't exist!", "Error!");
                return false;
            }
            else
            {
                // The file is decoded with Encoding.Default rather than a fixed encoding. Its
                // bytes must match that default for non-ASCII characters in entries to come
                // through unchanged.
                SR = new StreamReader(Dateiname, Encoding.Default);
                // Lines before [TEMPLATE] are read and discarded, so text outside the block never
                // affects the result.
                while (!SR.EndOfStream)
                {
                    // This ReadLine sits outside the try, so only failures in the block below
                    // reach the catch.
                    Line = SR.ReadLine();
                    // One catch covers every parse step inside the block, including the Remove
                    // calls. Any exception there becomes a message box and a false result.
                    try
                    {
                        // Only an exact, case-sensitive match starts parsing. If the marker line
                        // has extra spaces, the whole file is skipped, nothing is stored, and the
                        // slot checks after the loop return false.
                        if (Line == "[TEMPLATE]")
                        {
                            // Each pass reads one line and tests it against every header in turn.
                            // The tests are separate ifs, not else-ifs, so after a section loop
                            // ends, the line it stopped on is also tested against all headers
                            // further down. Since that line is normally -END-, nothing else
                            // matches.
                            while (!SR.EndOfStream)
                            {
                                Line = SR.ReadLine();
                                // A header must equal the whole line. Sections may come in any
                                // order. A repeated section starts again at key 1 and overwrites
                                // the slots filled the first time.
                                if (Line == "-PreMatch-")
                                {
                                    i = 1;
                                    // Also stops at end of file, so a section missing its -END- as
                                    // the last part of the file simply ends the scan.
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        // This is a substring test, so the key may follow other
                                        // text on the line. Lines without the current key, such as
                                        // blank or note lines, are dropped but still reach the
                                        // -END- test below.
                                        if (Line.Contains(i + "=\""))
                                        {
                                            // Cuts everything up to and including the first =" on
                                            // the line. For 1="Kick off!"; IndexOf returns 1, so
                                            // Remove(0, 3) leaves Kick off!"; .
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            // Cuts from the first "; onward, which leaves Kick
                                            // off! in the example. If the line has no ";, IndexOf
                                            // returns -1, Remove throws, and the catch reports the
                                            // parse error. Entry text that itself contains "; is
                                            // cut at that point.
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            // i-1 maps key 1 to slot 0, so key 10 lands in the
                                            // last slot.
                                            TPL_PreMatch[i - 1] = Line;
                                            i++;
                                        }
                                        // Stops at the -END- line, or once key 10 is stored and i
                                        // becomes 11, so an eleventh key is never read here. The
                                        // test also runs on the extracted text, so an entry whose
                                        // text is exactly -END- ends the section as well.
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                // Every section block from here down repeats the PreMatch steps
                                // with its own target array; only Statistics uses a different key
                                // limit. A change to the entry format has to be made in each copy,
                                // or sections will parse differently.
                                if (Line == "-GameInfo-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_GameInfo[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                // A header is recognized only when this inner loop reads it
                                // directly. If a header appears inside an earlier section before
                                // that section's -END-, the earlier section's loop reads it.
                                // Following entries whose key equals that loop's expected number
                                // then go into the earlier section's array.
                                if (Line == "-KickOff1Half-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_KickOff1Half[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                // When a section stops at key 10 without reading its -END-, Line
                                // holds the tenth entry's text while the remaining headers are
                                // tested. The -END- line is read on the next inner pass and
                                // matches nothing.
                                if (Line == "-InjuryTime-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_InjuryTime[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                // An empty entry such as 1=""; is accepted and stored as an empty
                                // string. For key 1 it still makes the slot 0 check after the scan
                                // fail.
                                if (Line == "-KickOff2Half-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_KickOff2Half[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                // Numbering must be continuous. With keys 1, 2 and 4, the loop
                                // keeps waiting for key 3, so key 4 and every later key in the
                                // section are dropped.
                                if (Line == "-AfterMatch-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_AfterMatch[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                // Matching is by substring. While i is 1, a line like 21="x"; also
                                // contains 1=" and is taken as key 1.
                                if (Line == "-OverTime1Half-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_OverTime1Half[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                // Leading zeros still match by the same substring rule: 01="x";
                                // contains 1=" and counts as key 1.
                                if (Line == "-OverTime2Half-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_OverTime2Half[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                // Whitespace matters. 1 = "x"; does not contain 1=" and is
                                // skipped. A space between the closing quote and the semicolon
                                // makes IndexOf return -1, so Remove throws.
                                if (Line == "-PenaltyShootout-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_PenaltyShootout[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                // Everything between the first =" and the first "; is kept as
                                // written, including spaces inside the quotes and any tags. The
                                // tags are converted later by FarbenErsetzten.
                                if (Line == "-AfterShootout-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_AfterShootout[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                // Same steps as the other sections, but into a two-slot array.
                                if (Line == "-Statistics-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_Statistics[i - 1] = Line;
                                            i++;
                                        }
                                        // The limit is 3 here instead of 11 so that key 2 is the
                                        // last one stored and the loop never writes past index 1.
                                        if (Line == "-END-" || i == 3)
                                            break;
                                    }
                                }
                                // The sections from here on fill the per-team arrays and are
                                // parsed exactly like the phase sections; each still needs its key
                                // 1 for the checks after the scan.
                                if (Line == "-HomeShoot-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        // i.ToString() produces the same text as the implicit
                                        // conversion in the other sections, for example 1=" when i
                                        // is 1.
                                        if (Line.Contains(i.ToString() + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_HomeShoot[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-HomeTargetShoot-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_HomeTargetShoot[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-HomeGoal-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_HomeGoal[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-HomeFouls-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_HomeFouls[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-HomeYellowCard-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_HomeYellowCard[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-HomeRedCard-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_HomeRedCard[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-HomeCorner-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_HomeCorner[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-HomeOffside-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_HomeOffside[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-HomePenalty-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_HomePenalty[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-HomeFormationChange-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_HomeFormationChange[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-HomePlayerChange-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_HomePlayerChange[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-HomePenaltyGoal-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_HomePenaltyGoal[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                // Home and away sections are independent. A missing away section
                                // fails its slot 0 check even when the matching home section is
                                // complete.
                                if (Line == "-AwayShoot-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_AwayShoot[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-AwayTargetShoot-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_AwayTargetShoot[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-AwayGoal-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_AwayGoal[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-AwayFouls-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_AwayFouls[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-AwayYellowCard-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_AwayYellowCard[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-AwayRedCard-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_AwayRedCard[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-AwayCorner-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_AwayCorner[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-AwayOffside-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_AwayOffside[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-AwayPenalty-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_AwayPenalty[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-AwayFormationChange-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_AwayFormationChange[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-AwayPlayerChange-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_AwayPlayerChange[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                if (Line == "-AwayPenaltyGoal-")
                                {
                                    i = 1;
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains(i + "=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_AwayPenaltyGoal[i - 1] = Line;
                                            i++;
                                        }
                                        if (Line == "-END-" || i == 11)
                                            break;
                                    }
                                }
                                // Takes the first line containing 1=" after the header and stops,
                                // with no -END- test. If this section has no key 1, the loop reads
                                // on into later sections, swallowing their headers, and the next
                                // 1=" found anywhere becomes TPL_TPLby.
                                if (Line == "-TPLby-")
                                {
                                    while (!SR.EndOfStream)
                                    {
                                        Line = SR.ReadLine();
                                        if (Line.Contains("1=\""))
                                        {
                                            Line = Line.Remove(0, Line.IndexOf("=\"") + 2);
                                            Line = Line.Remove(Line.IndexOf("\";"));
                                            TPL_TPLby = Line;
                                            // Leaves right after the value is stored. The
                                            // section's -END- line is then read by the inner loop
                                            // and matches no header.
                                            break;
                                        }
                                    }
                                }
                                // Ends the block scan. The outer loop tests the same Line after
                                // the try so that reading of the file stops as well.
                                if (Line == "[/TEMPLATE]")
                                    break;
                            }
                        }
                    }
                    catch
                    {
                        // Closes the reader before returning, so the file is released on this path
                        // too.
                        SR.Close();
                        // Any exception in the block lands here, not only missing quotes or
                        // semicolons. Entries stored before the failure stay in the arrays, the
                        // tag conversion never runs, and LoadedTemplate is not changed.
                        MessageBox.Show("There was a problem while reading out the tpl.\nPlease check it for errors (maybe forgotten a ';' or a '\"'!", "Error!");
                        return false;
                    }
                    // Without this test the outer loop would keep reading past the block. A second
                    // [TEMPLATE] block later in the file would then be parsed over the first.
                    if (Line == "[/TEMPLATE]") // Prüft ob das Ende der Vorlage Erreicht ist.
                        break;
                }
                // Reached both after [/TEMPLATE] and at end of file when the block is never
                // closed. An unclosed block is accepted if the checks below pass.
                SR.Close();
                // Only the first slot of each section is tested. A section with key 1 filled and
                // the other keys missing still passes; a section left out of the file leaves its
                // slot null and fails. These checks return without a message box, unlike the
                // missing-file and parse-error paths.
                if (String.IsNullOrEmpty(TPL_AfterMatch[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_GameInfo[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_InjuryTime[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_KickOff1Half[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_KickOff2Half[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_PreMatch[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_OverTime1Half[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_OverTime2Half[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_PenaltyShootout[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_AfterShootout[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_Statistics[0]))
                    return false;
                // TPL_TPLby is a single string, so this checks the whole value rather than a first
                // slot.
                if (String.IsNullOrEmpty(TPL_TPLby))
                    return false;
                // Alles in der Statistik:
                if (String.IsNullOrEmpty(TPL_AwayCorner[0]))
                    return false;
                // Any single failed check is enough to reject the template. The order only decides
                // which check returns first; the result is the same false.
                if (String.IsNullOrEmpty(TPL_AwayFouls[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_AwayGoal[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_AwayOffside[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_AwayPenalty[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_AwayRedCard[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_AwayShoot[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_AwayTargetShoot[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_AwayYellowCard[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_AwayFormationChange[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_AwayPlayerChange[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_AwayPenaltyGoal[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_HomeCorner[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_HomeFouls[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_HomeGoal[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_HomeOffside[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_HomePenalty[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_HomeRedCard[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_HomeShoot[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_HomeTargetShoot[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_HomeYellowCard[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_HomeFormationChange[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_HomePlayerChange[0]))
                    return false;
                if (String.IsNullOrEmpty(TPL_HomePenaltyGoal[0]))
                    return false;

                // Es wird ab hier so getan, dass vorher schon alles gut geklappt hat, für die weitere Arbeit.
                for (int k = 0; k < 10; k++)
                {
                    // Runs only after every check has passed, so a rejected template keeps its raw
                    // tag text. This pass converts all ten slots, not just slot 0, and turns null
                    // slots into empty strings.
                    TPL_AfterMatch[k] = FarbenErsetzten(TPL_AfterMatch[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_GameInfo[k] = FarbenErsetzten(TPL_GameInfo[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_InjuryTime[k] = FarbenErsetzten(TPL_InjuryTime[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_KickOff1Half[k] = FarbenErsetzten(TPL_KickOff1Half[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_KickOff2Half[k] = FarbenErsetzten(TPL_KickOff2Half[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_PreMatch[k] = FarbenErsetzten(TPL_PreMatch[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_OverTime1Half[k] = FarbenErsetzten(TPL_OverTime1Half[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_OverTime2Half[k] = FarbenErsetzten(TPL_OverTime2Half[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_PenaltyShootout[k] = FarbenErsetzten(TPL_PenaltyShootout[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_AfterShootout[k] = FarbenErsetzten(TPL_AfterShootout[k]);
                }
                for (int k = 0; k < 2; k++)
                {
                    // The bound of 2 matches the Statistics array. A bound of 10 here would throw
                    // IndexOutOfRangeException, and since this code is outside the try, that
                    // exception would reach the caller instead of the message box.
                    TPL_Statistics[k] = FarbenErsetzten(TPL_Statistics[k]);
                }
                // Already checked non-empty above, so the null branch of FarbenErsetzten is never
                // taken for this value.
                TPL_TPLby = FarbenErsetzten(TPL_TPLby);
                // Alles in der Statistik:
                for (int k = 0; k < 10; k++)
                {
                    TPL_AwayCorner[k] = FarbenErsetzten(TPL_AwayCorner[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_AwayFouls[k] = FarbenErsetzten(TPL_AwayFouls[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_AwayGoal[k] = FarbenErsetzten(TPL_AwayGoal[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_AwayOffside[k] = FarbenErsetzten(TPL_AwayOffside[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_AwayPenalty[k] = FarbenErsetzten(TPL_AwayPenalty[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_AwayRedCard[k] = FarbenErsetzten(TPL_AwayRedCard[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_AwayShoot[k] = FarbenErsetzten(TPL_AwayShoot[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_AwayTargetShoot[k] = FarbenErsetzten(TPL_AwayTargetShoot[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_AwayYellowCard[k] = FarbenErsetzten(TPL_AwayYellowCard[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_AwayFormationChange[k] = FarbenErsetzten(TPL_AwayFormationChange[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_AwayPlayerChange[k] = FarbenErsetzten(TPL_AwayPlayerChange[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_AwayPenaltyGoal[k] = FarbenErsetzten(TPL_AwayPenaltyGoal[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_HomeCorner[k] = FarbenErsetzten(TPL_HomeCorner[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_HomeFouls[k] = FarbenErsetzten(TPL_HomeFouls[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_HomeGoal[k] = FarbenErsetzten(TPL_HomeGoal[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_HomeOffside[k] = FarbenErsetzten(TPL_HomeOffside[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_HomePenalty[k] = FarbenErsetzten(TPL_HomePenalty[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_HomeRedCard[k] = FarbenErsetzten(TPL_HomeRedCard[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_HomeShoot[k] = FarbenErsetzten(TPL_HomeShoot[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_HomeTargetShoot[k] = FarbenErsetzten(TPL_HomeTargetShoot[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_HomeYellowCard[k] = FarbenErsetzten(TPL_HomeYellowCard[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_HomeFormationChange[k] = FarbenErsetzten(TPL_HomeFormationChange[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_HomePlayerChange[k] = FarbenErsetzten(TPL_HomePlayerChange[k]);
                }
                for (int k = 0; k < 10; k++)
                {
                    TPL_HomePenaltyGoal[k] = FarbenErsetzten(TPL_HomePenaltyGoal[k]);
                }
                // Set only after every slot has been converted. Code that tests this flag after a
                // single successful Read therefore sees no null slots and control characters in
                // place of tags.
                LoadedTemplate = true;
                return true;
            }
        }
        /// <summary>
        /// Ersetzt zeichen in einem Text wie &lt;c&gt; mit den eigentlichen Farb/Fontzeichen.
        /// (Fettdruck, Farbe etc)
        /// </summary>
        /// <param name="Text">Text, worin der Text ersetzt werden soll.</param>
        private string FarbenErsetzten(string Text)
        {
            // Unset slots arrive here as null, and returning an empty string is what makes every
            // slot non-null after a successful Read.
            if (Text == null)
                return "";
            // Tags are matched exactly and case-sensitively, so <C> or <c > stays as written. Only
            // the tag is replaced: in <c>4 the digit is kept and follows the control character,
            // giving \x0003 then 4.
            Text = Text.Replace("<c>","\x0003");
            Text = Text.Replace("<b>","\x0002");
            // Example: <b>Goal<o>! becomes \x0002Goal\x000F!. None of the four replacements
            // produces another tag, so the order of these calls does not change the result.
            Text = Text.Replace("<o>","\x000F");
            Text = Text.Replace("<u>","\x001F");
            return Text;
        }
        /// <summary>
        /// Ersetzt Variablen mit den Eigentlichen in einem Text.
        /// Beispiel: Bayern &lt;HomeGoals&gt; - &lt;AwayGoals&gt; Werder -> Bayern 1 - 2 Werder
        /// </summary>
        /// <param name="Einbau">Text der in diesem Falle nur Variablen enthalten sollte.</param>
        static public string VarErsetzten(string Einbau)
        {
            // Every Replace call replaces all occurrences, so a placeholder used twice in one
            // entry is filled twice. The calls run one after another on the result so far, so a
            // value inserted earlier that itself contains a later placeholder, such as a team name
            // containing <Time>, gets filled too. A null Einbau throws NullReferenceException.
            Einbau = Einbau.Replace("<HomeGoals>", AusgabeVariablen.Tore_Heim);
            Einbau = Einbau.Replace("<AwayGoals>", AusgabeVariablen.Tore_Ausw);
            // Example: with Team_HeimName set to X and Tore_Heim set to 3, "<HomeTeam>
            // <HomeGoals>" comes back as "X 3". The values are read from AusgabeVariablen at call
            // time, so they must be set before this method runs.
            Einbau = Einbau.Replace("<HomeTeam>", AusgabeVariablen.Team_HeimName);
            Einbau = Einbau.Replace("<AwayTeam>", AusgabeVariablen.Team_AuswName);
            Einbau = Einbau.Replace("<HomeFormation>", AusgabeVariablen.Team_HeimAufstellung);
            Einbau = Einbau.Replace("<AwayFormation>", AusgabeVariablen.Team_AuswAufstellung);
            Einbau = Einbau.Replace("<Host>", AusgabeVariablen.Host);
            Einbau = Einbau.Replace("<Client>", AusgabeVariablen.Client);
            Einbau = Einbau.Replace("<Time>", AusgabeVariablen.Spielzeit);
            Einbau = Einbau.Replace("<HomeCorner>", AusgabeVariablen.Ecken_Heim);
            Einbau = Einbau.Replace("<AwayCorner>", AusgabeVariablen.Ecken_Ausw);
            Einbau = Einbau.Replace("<HomeTargetShots>", AusgabeVariablen.TorSchuss_Heim);
            Einbau = Einbau.Replace("<AwayTargetShots>", AusgabeVariablen.TorSchuss_Ausw);
            Einbau = Einbau.Replace("<HomeShots>", AusgabeVariablen.Schuss_Heim);
            Einbau = Einbau.Replace("<AwayShots>", AusgabeVariablen.Schuss_Ausw);
            Einbau = Einbau.Replace("<HomeFouls>", AusgabeVariablen.Freistoss_Heim);
            Einbau = Einbau.Replace("<AwayFouls>", AusgabeVariablen.Freistoss_Ausw);
            Einbau = Einbau.Replace("<HomeYellowCards>", AusgabeVariablen.KarteGelb_Heim);
            Einbau = Einbau.Replace("<HomeRedCards>", AusgabeVariablen.KarteRot_Heim);
            Einbau = Einbau.Replace("<AwayYellowCards>", AusgabeVariablen.KarteGelb_Ausw);
            Einbau = Einbau.Replace("<AwayRedCards>", AusgabeVariablen.KarteRot_Ausw);
            // Values inserted here do not go through FarbenErsetzten, so tag text such as <b>
            // inside a scorer or team name stays literal in the output.
            Einbau = Einbau.Replace("<Scorer>", AusgabeVariablen.Torschuetze);
            Einbau = Einbau.Replace("<Stadium>", AusgabeVariablen.StadionName);
            // Each placeholder includes its angle brackets, so <Time> does not match inside
            // <InjuryTime>, and <HomeGoals> does not match inside <PenaltyGoalsHome>.
            Einbau = Einbau.Replace("<InjuryTime>", AusgabeVariablen.Nachspielzeit);
            Einbau = Einbau.Replace("<Distance>", AusgabeVariablen.BallZumTorDistanz);
            Einbau = Einbau.Replace("<MatchType>", AusgabeVariablen.Matchtype);
            Einbau = Einbau.Replace("<OldPlayer>", AusgabeVariablen.Spieler_Alter);
            Einbau = Einbau.Replace("<NewPlayer>", AusgabeVariablen.Spieler_Neuer);
            Einbau = Einbau.Replace("<PenaltyGoalsHome>", AusgabeVariablen.Tore_ElferHeim);
            Einbau = Einbau.Replace("<PenaltyGoalsAway>", AusgabeVariablen.Tore_ElferAusw);
            // Placeholders not in this list, or written with different case, are returned
            // unchanged, brackets included.
            return Einbau;
        }
    }
}
