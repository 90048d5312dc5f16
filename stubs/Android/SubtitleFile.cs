// Stands in for the subtitle reader of the device's player library: the lines of a .srt, .ssa
// or .ass file with the times they are shown.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace Android
{
    public class SubtitleFile
    {
        private class Line
        {
            public int start;
            public int end;
            public string text;
        }

        private readonly List<Line> _lines = new List<Line>();

        /// <summary>
        /// Reads the file by its extension; throws when it cannot be read.
        /// </summary>
        public SubtitleFile(string path)
        {
            string text = File.ReadAllText(path).Replace("\r", string.Empty);
            if (path.EndsWith(".srt"))
            {
                foreach (Match m in Regex.Matches(text, @"(\d+):(\d+):(\d+)[,.](\d+) --> (\d+):(\d+):(\d+)[,.](\d+)\n(.+?)(?:\n\n|\n*$)", RegexOptions.Singleline))
                {
                    Add(Time(m, 1, 1), Time(m, 5, 1), m.Groups[9].Value);
                }
            }
            else
            {
                foreach (Match m in Regex.Matches(text, @"^Dialogue:[^,]*,(\d+):(\d+):(\d+)\.(\d+),(\d+):(\d+):(\d+)\.(\d+),(?:[^,]*,){6}(.*)$", RegexOptions.Multiline))
                {
                    Add(Time(m, 1, 10), Time(m, 5, 10), Regex.Replace(m.Groups[9].Value, @"\{[^}]*\}", string.Empty).Replace("\\N", "\n"));
                }
            }
        }

        /// <summary>
        /// The text shown at the position in milliseconds; empty between lines.
        /// </summary>
        public string TextAt(int position)
        {
            foreach (Line line in _lines)
            {
                if (position >= line.start && position < line.end)
                {
                    return line.text;
                }
            }
            return string.Empty;
        }

        private void Add(int start, int end, string text)
        {
            Line line = new Line();
            line.start = start;
            line.end = end;
            line.text = text.Trim();
            _lines.Add(line);
        }

        /// <summary>
        /// Hours, minutes, seconds and a fraction in units of unit milliseconds (1 for srt's
        /// milliseconds, 10 for ssa's hundredths).
        /// </summary>
        private static int Time(Match m, int group, int unit)
        {
            int value = 0;
            for (int i = 0; i < 3; i++)
            {
                value = value * 60 + int.Parse(m.Groups[group + i].Value, CultureInfo.InvariantCulture);
            }
            return value * 1000 + int.Parse(m.Groups[group + 3].Value, CultureInfo.InvariantCulture) * unit;
        }
    }
}
