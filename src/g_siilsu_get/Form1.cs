using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security;
using System.Text;
using System.Windows.Forms;

namespace dravalio.schoolmaster.g_siilsu_get
{
    /// <summary>
    /// The suite's sibling form, used here only for its document helpers.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// Creates the form without a window of its own, for its helpers.
        /// </summary>
        public Form1(int mode)
        {
        }

        /// <summary>
        /// The lines of a text, split at "\r\n" as the chart writes them.
        /// </summary>
        private static string[] Lines(string text)
        {
            return text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        }

        /// <summary>
        /// The whole text of a template file.
        /// </summary>
        public string get_fromfile(string path)
        {
            return File.ReadAllText(path);
        }

        /// <summary>
        /// One HML paragraph with paraShape and charShape per line of text ("\r\n"); the text is
        /// escaped for XML, and an empty text gives one empty paragraph.
        /// </summary>
        public string get_tag2(string paraShape, string charShape, string text)
        {
            StringBuilder tags = new StringBuilder();
            foreach (string line in Lines(text))
            {
                tags.Append("<P ParaShape=\"" + paraShape + "\" Style=\"0\"><TEXT CharShape=\"" + charShape + "\"><CHAR>"
                    + SecurityElement.Escape(line) + "</CHAR></TEXT></P>");
            }
            return tags.ToString();
        }

        /// <summary>
        /// Breaks every line longer than n characters into lines of n characters.
        /// </summary>
        public string get_danlinefix(string text, int n)
        {
            List<string> lines = new List<string>();
            foreach (string line in Lines(text))
            {
                for (int start = 0; start == 0 || start < line.Length; start += n)
                {
                    lines.Add(line.Substring(start, Math.Min(n, line.Length - start)));
                }
            }
            return string.Join("\r\n", lines);
        }

        /// <summary>
        /// The most lines that any of the texts takes in a box boxWidth pixels wide: each line of a
        /// text counts as many box widths as it measures with font, at least one.
        /// </summary>
        public int get_boxlines_array(string[] texts, float boxWidth, Font font)
        {
            int most = 0;
            foreach (string text in texts)
            {
                int lines = 0;
                foreach (string line in Lines(text))
                {
                    int width = TextRenderer.MeasureText(line, font).Width;
                    lines += Math.Max(1, (int)Math.Ceiling(width / boxWidth));
                }
                most = Math.Max(most, lines);
            }
            return most;
        }
    }
}
