/*
 * Turns rows of values into quoted, delimited text lines and writes them to a file, and reads such
 * a file back into a list of rows of strings. Each Add call formats its arguments as one line in
 * SaveData; GetSaveData joins those lines and Save writes them, picking a numbered name when the
 * target exists and neither append nor overwrite is set. Load reads the whole file and passes the
 * text to LoadAnalyze, which calls Clear before filling LoadData, so rows added but not yet saved
 * are lost on load. Mode decides whether a leading "=" is written before a field and stripped when
 * reading.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace _900VB6LIKEMODULES
{
    public class Csv
    {
        public enum MODE
        {
            STANDARD = 0,
            /// <summary>
            /// In this mode a true Boolean passed to Add puts "=" before the next field, and
            /// LoadAnalyze strips a leading "=" from each field.
            /// </summary>
            EXCELCSV
        }

        public enum SUFFIX
        {
            STANDARD = 0,
            DOUBLE_DIGITS,
            TRIPLE_DIGITS,
            DOUBLE_DIGITS_WITH_PARENTHESES,
            TRIPLE_DIGITS_WITH_PARENTHESES
        }

        /// <summary>
        /// Quote string wrapped around every written field; when it is empty, fields are written
        /// bare and no doubling takes place.
        /// </summary>
        public string Siegae { get; set; } = "\"";
        public string Delimitter { get; set; } = ",";
        public string CrLf { get; set; } = "\r\n";
        public Encoding Encoding { get; set; } = Encoding.GetEncoding("Shift_JIS");
        public bool OverWrite { get; set; } = false;
        /// <summary>
        /// Chooses the counter format that suffixstr appends to a file name when Save must avoid an
        /// existing file.
        /// </summary>
        public SUFFIX Suffix { get; set; } = SUFFIX.STANDARD;

        public MODE Mode { get; set; } = MODE.EXCELCSV;
        public String Path { get; set; } = "";
        public Csv() : this(MODE.EXCELCSV)
        {
        }
        /// <summary>
        /// Clear must run here so SaveData and LoadData are not null before the first Add or
        /// GetSaveData call.
        /// </summary>
        public Csv(MODE _mode)
        {
            Mode = _mode;
            OverWrite = false;
            Suffix = SUFFIX.STANDARD;
            this.Clear();
        }

        private List<String> SaveData;
        public List<List<String>> LoadData;

        public void Clear()
        {
            SaveData = new List<string> { };
            LoadData = new List<List<string>> { };
        }
        /// <summary>
        /// Each call produces exactly one line ending in CrLf; a Boolean argument writes no field
        /// and only acts as a marker for the field after it.
        /// </summary>
        public void Add(params object[] value)
        {
            string buffer = "";
            String delimitter = "";
            string excelcsv_prefix = "";

            foreach (object t in value)
            {
                // A null still takes a field position, written as two quote strings, so the column
                // count stays the same.
                if (t == null)
                {
                    buffer = buffer + delimitter + excelcsv_prefix + Siegae + Siegae;
                    delimitter = Delimitter;
                    excelcsv_prefix = "";
                    continue;
                }

                // Booleans set the prefix for the next field; outside EXCELCSV mode they are
                // skipped without output.
                if (t.GetType() == typeof(Boolean))
                {
                    if (Mode ==  MODE.EXCELCSV)
                    {
                        excelcsv_prefix = "";
                        if ((bool) t)
                        {
                            excelcsv_prefix = "=";
                        }
                    }
                    continue;
                }
                String buff = "";

                if (t.GetType() == typeof(String)) {
                    buff = (String)t;
                } else {
                    buff = t.ToString();
                }

                // Quotes inside the value are doubled: with default settings Add("a\"b", 5) yields
                // "a""b","5" followed by CR LF, and Add(true, "007") in EXCELCSV mode yields
                // ="007".
                buffer = buffer + delimitter + excelcsv_prefix + Siegae + (Siegae.Length > 0 ? buff.Replace(Siegae, Siegae + Siegae) : buff) + Siegae;

                // The delimiter is empty only before the first field, so a line never begins with
                // a separator.
                delimitter = Delimitter;
                excelcsv_prefix = "";
            }
            buffer = buffer + CrLf;
            SaveData.Add(buffer);
        }

        /// <summary>
        /// Concatenates the stored lines in the order they were added; the result is empty when
        /// nothing was added.
        /// </summary>
        public string GetSaveData()
        {
            string buffer = "";
            foreach (String Bff in SaveData)
            {
                buffer = buffer + Bff;
            }
            return buffer;
        }
        public bool Save(string path)
        {
            return this.Save(path, false, OverWrite, Encoding);
        }
        public bool Save(string path, Encoding enc)
        {
            return this.Save(path, false, OverWrite, enc);
        }
        public bool Save(string path, bool append)
        {
            return this.Save(path, append, OverWrite, Encoding);
        }
        /// <summary>
        /// Returns true only when the text was written; any exception while opening or writing
        /// gives false, while Path already holds the chosen name.
        /// </summary>
        public bool Save(string path, bool append , bool overwrite, Encoding enc)
        {
            bool result = false;
            string fileexte = System.IO.Path.GetExtension(path);
            string filename = System.IO.Path.GetFileNameWithoutExtension(path);
            string filedir = System.IO.Path.GetDirectoryName(path);
            // The collision search runs only when both flags are false, so append writes to the
            // given path and overwrite replaces it.
            if (overwrite == false && append == false)
            {
                if (System.IO.File.Exists(path) == true)
                {
                    // Numbering starts at 1 and rises until a free name is found: with out.csv
                    // present and the STANDARD suffix the tries are out(1).csv, out(2).csv and so
                    // on.
                    int sn = 1;
                    path = System.IO.Path.Combine(filedir, filename + this.suffixstr(Suffix,sn) + fileexte);
                    while (System.IO.File.Exists(path) == true)
                    {
                        sn++;
                        path = System.IO.Path.Combine(filedir, filename + this.suffixstr(Suffix, sn) + fileexte);
                    }
                }
            }
            // Stores the name actually used, which can differ from the argument after the
            // collision search.
            this.Path = path;
            try
            {
                using (System.IO.StreamWriter SW = new System.IO.StreamWriter(path, append, enc))
                {
                    SW.Write(this.GetSaveData());
                    SW.Flush();
                    SW.Close();
                }
                result = true;
            }catch(System.Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// With n = 7: DOUBLE_DIGITS gives 07, TRIPLE_DIGITS gives 007, and the parenthesised forms
        /// give (07) and (007).
        /// </summary>
        string suffixstr(SUFFIX sx,int n)
        {
            string buff= "";
            switch (sx)
            {
                case SUFFIX.DOUBLE_DIGITS:
                    buff = string.Format("{0:D2}", n);
                    break;
                case SUFFIX.DOUBLE_DIGITS_WITH_PARENTHESES:
                    buff = string.Format("({0:D2})", n);
                    break;
                case SUFFIX.TRIPLE_DIGITS:
                    buff = string.Format("{0:D3}", n);
                    break;
                case SUFFIX.TRIPLE_DIGITS_WITH_PARENTHESES:
                    buff = string.Format("({0:D3})", n);
                    break;
                // STANDARD falls here and puts the number in parentheses with no padding, such as
                // (7).
                default:
                    buff = string.Format("({0})", n);
                    break;
            }
            
            return buff;
        }

        public bool Load(string path)
        {
            return this.Load(path, Encoding);
        }
        /// <summary>
        /// Returns false when the file is missing or reading fails; Path is set either way.
        /// </summary>
        public bool Load(string path, Encoding enc)
        {
            bool result = false;
            this.Path = path;
            if (File.Exists(path) == true)
            {
                try
                {
                    using (System.IO.StreamReader SR = new System.IO.StreamReader(path, enc))
                    {
                        this.LoadAnalyze(SR.ReadToEnd());
                        SR.Close();
                        result = true;
                    }
                }
                catch (System.Exception)
                {
                }
            }
            return result;
        }
        /// <summary>
        /// Lines are split on LF, and empty lines, including the one after a final line break, add
        /// no row.
        /// </summary>
        public List<List<String>> LoadAnalyze(string strall)
        {
            this.Clear();
            if (strall.Length > 0)
            {
                foreach (String tgline in strall.Split('\n'))
                {
                    if (tgline.Length > 0)
                    {

                        List<string> csvline = new List<string>();
                        // CR, LF and the 0x1A character are removed and tabs become commas, so
                        // tab-separated text parses as well; the split always uses a comma,
                        // whatever Delimitter is set to.
                        string[] arrline = tgline.Replace("\r", "").Replace("\n", "").Replace("\u001A", "").Replace("\t", ",").Split(',');
                        for (int n = 0; n < arrline.Length; n++)
                        {
                            string st = arrline[n];
                            if (st.Length > 0)
                            {
                                //prefix
                                if( this.Mode == MODE.EXCELCSV)
                                {
                                    // Removed before the quote check, so ="007" is read back as
                                    // 007.
                                    if( st.Substring(0,1).Equals("=")== true)
                                    {
                                        st = st.Substring(1, st.Length - 1);
                                    }
                                }
                                //先頭文字確認
                                if (st.Length > 0 && st.Substring(0, 1).Equals("\"") == true)
                                {
                                    // Pieces are rejoined with commas because a quoted field may
                                    // contain commas that Split broke apart: "a,"b,c"" splits into
                                    // a, "b and c" and the last two become b,c".
                                    st = st.Substring(1, st.Length - 1);
                                    //終端文字未確認
                                    if (st.Length == 0 || st.Substring(st.Length - 1).Equals("\"") == false)
                                    {
                                        // The inner loop advances the shared index n, so merged
                                        // pieces are not visited again; with no closing quote it
                                        // takes the rest of the line.
                                        n++;
                                        for (; n < arrline.Length; n++)
                                        {
                                            string st2 = arrline[n];
                                            st = st + "," + st2;
                                            if (st2.Length > 0)
                                            {
                                                //終端文字出現
                                                if (st2.Substring(st2.Length - 1).Equals("\"") == true)
                                                {
                                                    // Stopping here leaves n on the last merged piece,
                                                    // so the outer loop's increment moves on to the next
                                                    // unread piece.
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                //終端文字確認
                                if (st.Length > 0 && st.Substring(st.Length - 1).Equals("\"") == true)
                                {
                                    // Drops the closing quote and turns doubled quotes back into
                                    // one, reversing what Add writes.
                                    st = st.Substring(0, st.Length - 1).Replace("\"\"", "\"");
                                }

                            }
                            // Empty pieces are kept as empty strings, so a line like a,,b still
                            // has three columns.
                            csvline.Add(st);
                        }
                        this.LoadData.Add(csvline);
                    }
                }
            }
            return this.LoadData;
        }
    }
}
