/*
 * Looks up display names by numeric ID in plain-text files under the application's Data folder,
 * with one file each for players, teams, formations and stadiums. Every lookup opens its file
 * fresh and scans lines from the top. It returns the text after the first line of the form
 * ID:::text, or "Error!" when no line matches.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Fifabot2008.Engine.Reading
{
    public class Datenbank
    {
        #region Constructor
        public Datenbank()
        {

        }
        #endregion

        #region Public Functions

        #region GetSpieler
        /// <summary>
        /// A line matches only on the full prefix of ID plus ":::". So ID "12" matches "12:::Name"
        /// but not "123:::Other", and removing ID.Length + 3 characters leaves "Name". Only the
        /// first matching line is returned.
        /// </summary>
        public string GetSpieler(String ID)
        {
            StreamReader sr = new StreamReader(Program.AppPath + @"\Data\Spieler.ddf");

            while (!sr.EndOfStream)
            {
                string line = sr.ReadLine();

                if (line.StartsWith(ID + ":::"))
                {
                    string s = line.Remove(0, ID.Length + 3);
                    sr.Close();
                    return s;
                }
            }

            sr.Close();

            // A missing ID yields this literal string rather than null or an exception; Tore
            // stores it as the scorer name in that case.
            return "Error!";
        }
        #endregion

        #region GetTeam
        public string GetTeam(String ID)
        {
            StreamReader sr = new StreamReader(Program.AppPath + @"\Data\Teams.ddf");

            while (!sr.EndOfStream)
            {
                string line = sr.ReadLine();
                if (line.StartsWith(ID + ":::"))
                {
                    string s = line.Remove(0, ID.Length + 3);
                    sr.Close();
                    return s;
                }
            }

            sr.Close();

            return "Error!";
        }
        #endregion

        #region GetFormation
        public string GetFormation(String ID)
        {
            StreamReader sr = new StreamReader(Program.AppPath + @"\Data\Formation.ddf");

            while (!sr.EndOfStream)
            {
                string line = sr.ReadLine();

                if (line.StartsWith(ID + ":::"))
                {
                    string s = line.Remove(0, ID.Length + 3);
                    sr.Close();
                    return s;
                }

            }

            sr.Close();

            return "Error!";
        }
        #endregion

        #region GetStadion
        public string GetStadion(String ID)
        {
            StreamReader sr = new StreamReader(Program.AppPath + @"\Data\Stadion.ddf");

            while (!sr.EndOfStream)
            {
                string line = sr.ReadLine();

                if (line.StartsWith(ID + ":::"))
                {
                    string s = line.Remove(0, ID.Length + 3);
                    sr.Close();
                    return s;
                }

            }

            sr.Close();

            return "Error!";
        }
        #endregion

        #endregion
    }
}
