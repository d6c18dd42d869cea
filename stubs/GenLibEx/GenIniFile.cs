// Stand-in for the maker's helper library GenLibEx: GenLibEx.IniFile.GenIniFile reads and
// writes INI files in managed code ([section] lines, key=value lines, UTF-8).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GenLibEx.IniFile
{
    public class GenIniFile
    {
        private readonly string path;

        public GenIniFile(string path) { this.path = path; }

        /// <summary>Sets key in section, adding the section or key when missing.</summary>
        public void IniWriteValue(string section, string key, string value)
        {
            var lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path, Encoding.UTF8)) : new List<string>();
            int start = lines.FindIndex(l => IsSection(l, section));
            if (start < 0)
            {
                lines.Add("[" + section + "]");
                lines.Add(key + "=" + value);
            }
            else
            {
                int i = start + 1;
                for (; i < lines.Count && !lines[i].TrimStart().StartsWith("["); i++)
                {
                    if (KeyOf(lines[i]) == key)
                    {
                        lines[i] = key + "=" + value;
                        break;
                    }
                }
                if (i == lines.Count || lines[i].TrimStart().StartsWith("[")) lines.Insert(i, key + "=" + value);
            }
            File.WriteAllLines(path, lines, Encoding.UTF8);
        }

        /// <summary>The key's value, or "" when the file, section or key is missing.</summary>
        public string IniReadValue(string section, string key)
        {
            if (!File.Exists(path)) return "";
            bool inSection = false;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                if (line.TrimStart().StartsWith("[")) inSection = IsSection(line, section);
                else if (inSection && KeyOf(line) == key) return line.Substring(line.IndexOf('=') + 1).Trim();
            }
            return "";
        }

        private static bool IsSection(string line, string section)
        {
            return string.Equals(line.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase);
        }

        private static string KeyOf(string line)
        {
            int eq = line.IndexOf('=');
            return eq < 0 ? null : line.Substring(0, eq).Trim();
        }
    }
}
