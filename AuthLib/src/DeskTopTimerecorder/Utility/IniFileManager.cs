/*
 * Reads and writes single INI values by rescanning the whole file on every access: the indexer
 * loads all lines, FindKey locates the key or the end of its section, and a write rewrites the
 * whole file as UTF-8. No lines are kept between calls, so changes made to the file elsewhere are
 * seen on the next access.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DeskTopTimerecorder.Utility
{
    /// <summary>
    /// INIファイルの読み書き([section] と key=value の行)
    /// </summary>
    public class IniFileManager
    {
        private readonly string _path;

        public IniFileManager(string path)
        {
            _path = path;
        }

        /// <summary>
        /// 値。無いキーは空文字。書き込むとファイルに保存する
        /// </summary>
        public string this[string section, string key]
        {
            get
            {
                var lines = ReadLines();
                int index = FindKey(lines, section, key, out _);
                // The value is everything after the first '=', trimmed, so "url=a=b" yields "a=b";
                // a missing file, section or key yields an empty string.
                return index < 0 ? string.Empty : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
            }
            set
            {
                var lines = ReadLines();
                int index = FindKey(lines, section, key, out int sectionEnd);
                var line = key + "=" + value;
                if (index >= 0)
                {
                    lines[index] = line;
                }
                else if (sectionEnd >= 0)
                {
                    // Example: for the lines [a], x=1, a blank line, [b], sectionEnd is 2, so a
                    // new y=2 lands after x=1 and before the blank line.
                    lines.Insert(sectionEnd, line);
                }
                else
                {
                    // With no matching section, a new one is appended at the end of the file.
                    lines.Add("[" + section + "]");
                    lines.Add(line);
                }
                File.WriteAllLines(_path, lines, Encoding.UTF8);
            }
        }

        private List<string> ReadLines()
        {
            return File.Exists(_path) ? new List<string>(File.ReadAllLines(_path, Encoding.UTF8)) : new List<string>();
        }

        /// <summary>
        /// キーの行番号を返す(無ければ-1)。sectionEnd はセクションの最後の次の行(セクションが無ければ-1)
        /// </summary>
        private static int FindKey(List<string> lines, string section, string key, out int sectionEnd)
        {
            sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                var line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    if (inSection)
                    {
                        // Reaching the next header ends the search, while sectionEnd still holds
                        // the line after the section's last non-blank line; only the first
                        // matching section is ever searched.
                        return -1;
                    }
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                    {
                        sectionEnd = i + 1;
                    }
                    continue;
                }
                if (!inSection)
                {
                    continue;
                }
                if (line.Length > 0)
                {
                    sectionEnd = i + 1;
                }
                int eq = line.IndexOf('=');
                if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
