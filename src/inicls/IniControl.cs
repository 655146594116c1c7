using System;
using System.IO;
using System.Text;

namespace inicls
{
    public static class IniControl
    {
        /// <summary>
        /// The value of key in [section] of the INI file at path, or "" where the file, the section
        /// or the key is missing, as the profile API gives it with an empty default. Names match
        /// without regard to case; the file is read in the system's code page unless it has a BOM.
        /// </summary>
        public static string getIni(string path, string section, string key)
        {
            if (!File.Exists(path))
            {
                return "";
            }
            bool inSection = false;
            foreach (string raw in File.ReadAllLines(path, Encoding.Default))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                }
                else if (inSection)
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        return line.Substring(eq + 1).Trim();
                    }
                }
            }
            return "";
        }
    }
}
