// Stand-in for a workbook of the spreadsheet program (Excel automation); see Application.cs.
// A workbook file is plain UTF-8 text: "[name]" starts a sheet, "B2<TAB>value" sets a cell,
// "B2 comment<TAB>text" gives the cell a comment, lines starting with "#" and blank lines are
// skipped; in values "\\", "\t", "\r" and "\n" stand for a backslash, tab, CR and line feed.
// Values read back are text. The report templates ship in this form (stubs/Excel/templates).
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;

    public class Workbook : _Workbook
    {
        private readonly List<Workbook> openWorkbooks;
        private readonly string path;
        private readonly List<Worksheet> sheets = new List<Worksheet>();

        private Workbook(string path, List<Workbook> openWorkbooks)
        {
            this.path = path;
            this.openWorkbooks = openWorkbooks;
        }

        public Sheets Sheets
        {
            get { return new SheetList(sheets); }
        }

        internal static Workbook Read(string fileName, List<Workbook> openWorkbooks)
        {
            Workbook workbook = new Workbook(fileName, openWorkbooks);
            Worksheet sheet = null;
            string[] lines = File.ReadAllLines(fileName, Encoding.UTF8);
            for (int n = 0; n < lines.Length; n++)
            {
                string line = lines[n];
                if (line.Length == 0 || line[0] == '#')
                {
                    continue;
                }
                if (line[0] == '[' && line.EndsWith("]"))
                {
                    sheet = new Worksheet(line.Substring(1, line.Length - 2));
                    workbook.sheets.Add(sheet);
                    continue;
                }
                int tab = line.IndexOf('\t');
                if (sheet == null || tab < 0)
                {
                    throw new FormatException(fileName + ", line " + (n + 1) + ": neither \"[sheet]\" nor \"cell<TAB>value\".");
                }
                string[] key = line.Substring(0, tab).Split(' ');
                Worksheet.Cell cell = sheet.CellAt(Worksheet.ParseReference(key[0]));
                string text = Unescape(line.Substring(tab + 1));
                if (key.Length > 1 && key[1] == "comment")
                {
                    cell.comment = new Comment(text);
                }
                else
                {
                    cell.value = text;
                }
            }
            return workbook;
        }

        /// <summary>
        /// Writes every sheet to Filename in the text form above, whatever its extension; the
        /// other arguments change nothing here.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            Write((string)Filename);
        }

        /// <summary>
        /// If SaveChanges is left out or is not a bool, the workbook closes without saving here,
        /// whereas Excel asks the user about unsaved changes when alerts are displayed.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            if (SaveChanges is bool && (bool)SaveChanges)
            {
                Write(Filename as string ?? path);
            }
            openWorkbooks.Remove(this);
        }

        private void Write(string fileName)
        {
            StringBuilder text = new StringBuilder();
            foreach (Worksheet sheet in sheets)
            {
                if (text.Length > 0)
                {
                    text.AppendLine();
                }
                text.AppendLine("[" + sheet.name + "]");
                foreach (KeyValuePair<Tuple<int, int>, Worksheet.Cell> pair in sheet.cells)
                {
                    string reference = Worksheet.FormatReference(pair.Key);
                    if (pair.Value.value != null)
                    {
                        text.AppendLine(reference + "\t" + Escape(Convert.ToString(pair.Value.value, CultureInfo.InvariantCulture)));
                    }
                    if (pair.Value.comment != null)
                    {
                        text.AppendLine(reference + " comment\t" + Escape(pair.Value.comment.text));
                    }
                }
            }
            File.WriteAllText(fileName, text.ToString(), new UTF8Encoding(false));
        }

        private static string Escape(string value)
        {
            return value.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        private static string Unescape(string value)
        {
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '\\' && i + 1 < value.Length)
                {
                    i++;
                    text.Append(value[i] == 't' ? '\t' : value[i] == 'r' ? '\r' : value[i] == 'n' ? '\n' : value[i]);
                }
                else
                {
                    text.Append(value[i]);
                }
            }
            return text.ToString();
        }

        private class SheetList : Sheets
        {
            private readonly List<Worksheet> sheets;

            internal SheetList(List<Worksheet> sheets)
            {
                this.sheets = sheets;
            }

            /// <summary>
            /// Sheets are numbered from 1.
            /// </summary>
            public object this[object Index]
            {
                // A sheet name given as Index makes Convert.ToInt32 throw here, whereas Excel also
                // finds sheets by name.
                get { return sheets[Convert.ToInt32(Index) - 1]; }
            }

            public IEnumerator GetEnumerator()
            {
                return sheets.GetEnumerator();
            }
        }
    }
}
