/*
 * Wraps the Win32 private-profile calls to read and write typed values in one ini file; every read
 * goes through LerString, and typed reads format their default as text so a missing key parses
 * back to that default.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace QuadaBex
{
    public class IniFile
    {
        /// <summary>
        /// Full path of the ini file that every call uses.
        /// </summary>
        public string path;
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// INIFile Constructor.
        /// </summary>
        public IniFile(string INIPath)
        {
            this.path = INIPath;
        }

        public void SalvaString(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this.path);
        }

        /// <summary>
        /// Returns padrao when the section or key is missing; values are cut to fit the
        /// 255-character buffer.
        /// </summary>
        public string LerString(string Section, string Key, string padrao)
        {
            StringBuilder retVal = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, padrao, retVal, 255, this.path);
            return retVal.ToString();
        }

        /// <summary>
        /// Throws FormatException if the stored text is not an integer.
        /// </summary>
        public int LerInteiro(string Section, string Key, int padrao)
        {
            return Convert.ToInt32(this.LerString(Section, Key, padrao.ToString()));
        }

        /// <summary>
        /// Parses with the current culture, the same culture salvaDuplo writes with, so values read
        /// back consistently on one machine.
        /// </summary>
        public double LerDuplo(string Section, string Key, double padrao)
        {
            return Convert.ToDouble(this.LerString(Section, Key, padrao.ToString()));
        }

        public DateTime LerDataBrasil(string Section, string Key, DateTime padrao)
        {
            return DateTime.ParseExact(this.LerString(Section, Key, padrao.ToString("dd/MM/yyyy")), "dd/MM/yyyy", null);
        }

        /// <summary>
        /// The default is formatted in the same dd/MM/yyyy HH:mm:ss pattern so a missing key parses
        /// back to it, minus fractions of a second; a malformed stored value throws
        /// FormatException.
        /// </summary>
        public DateTime LerDataHoraBrasil(string Section, string Key, DateTime padrao)
        {
            return DateTime.ParseExact(this.LerString(Section, Key, padrao.ToString("dd/MM/yyyy HH:mm:ss")), "dd/MM/yyyy HH:mm:ss", null);
        }

        public void salvaInteiro(string Section, string Key, int Value)
        {
            this.SalvaString(Section, Key, Value.ToString());
        }

        public void salvaDuplo(string Section, string Key, double Value)
        {
            this.SalvaString(Section, Key, Value.ToString());
        }

        public void salvaDataBrasil(string Section, string Key, DateTime Value)
        {
            this.SalvaString(Section, Key, Value.ToString("dd/MM/yyyy"));
        }

        /// <summary>
        /// Writes the pattern LerDataHoraBrasil expects.
        /// </summary>
        public void salvaDataHoraBrasil(string Section, string Key, DateTime Value)
        {
            this.SalvaString(Section, Key, Value.ToString("dd/MM/yyyy HH:mm:ss"));
        }
    }
}
