/*
 * Splits a text resource into named sections so callers can look up each block of text by name. A
 * line beginning with the six characters of the marker prefix starts a new section, named by the
 * text between the prefix and the first "-->". Every other line is appended with a newline to the
 * current section. Text before the first marker is stored as "*HEADER". The indexer returns null
 * for a name that was never stored.
 */
using System;
using System.Collections;
using System.Text;

namespace Core
{
    public class SectionFileReader
    {
        public SectionFileReader()
        {
            this.sections = new Hashtable();
        }

        [System.Runtime.CompilerServices.IndexerName("Section")]
        public string this[string sectionName]
        {
            get
            {
                return (string)this.sections[sectionName];
            }
        }

        public void LoadFile(string fileName)
        {
            string content = App.Model.AppHost.ReadResourceText(fileName);
            // Parsing adds to the same table, so loading a second file that repeats a section name
            // throws.
            this.Parse(content);
        }

        public void Parse(string s)
        {
            string[] lines = s.Split('\n');
            StringBuilder sb = new StringBuilder();
            string current = "*HEADER";
            foreach (string line in lines)
            {
                if (line == "\n")
                    continue;
                if (line.StartsWith("<!--##"))
                {
                    // A section with no lines is never stored. A repeated name makes Hashtable.Add
                    // throw, and a marker line without "-->" makes Substring throw.
                    if (sb.Length > 0)
                    {
                        sections.Add(current, sb.ToString());
                        sb = new StringBuilder();
                    }
                    // For example, a marker of "<!--##Intro-->" names the section "Intro".
                    current = line.Substring(6, line.IndexOf("-->") - 6);
                }
                else
                    sb.Append(line + "\n");
            }
            if (sb.Length > 0)
                sections.Add(current, sb.ToString());
        }

        private Hashtable sections;
    }
}
