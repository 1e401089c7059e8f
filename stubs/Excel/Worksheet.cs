// Stand-in for a worksheet of the spreadsheet program (Excel automation); see Application.cs.
// Cells are held in memory, keyed by (row, column), and only single cells ("B2") are addressed.
namespace Microsoft.Office.Interop.Excel
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    public class Worksheet : _Worksheet
    {
        internal readonly string name;
        // Row-major order, so a saved sheet lists its cells row by row.
        internal readonly SortedDictionary<Tuple<int, int>, Cell> cells = new SortedDictionary<Tuple<int, int>, Cell>();

        internal Worksheet(string name)
        {
            this.name = name;
        }

        public _Worksheet Range
        {
            get { return this; }
        }

        Range _Worksheet.this[object Cell1, object Cell2]
        {
            get { return get_Range(Cell1, Cell2); }
        }

        public Range get_Range(object Cell1, [Optional] object Cell2)
        {
            if (Cell2 != null && Cell2 != Type.Missing)
            {
                throw new NotSupportedException("The stand-in addresses single cells only.");
            }
            return new CellRange(this, ParseReference((string)Cell1));
        }

        /// <summary>
        /// "B12" gives (12, 2); columns run A..Z, AA.., as in the spreadsheet program.
        /// </summary>
        internal static Tuple<int, int> ParseReference(string reference)
        {
            int i = 0, column = 0;
            string upper = reference.Trim().ToUpperInvariant();
            while (i < upper.Length && upper[i] >= 'A' && upper[i] <= 'Z')
            {
                column = column * 26 + (upper[i] - 'A' + 1);
                i++;
            }
            // Absolute references such as "$B$2", which Excel accepts, make int.Parse throw here.
            int row = int.Parse(upper.Substring(i));
            if (column == 0 || row < 1)
            {
                throw new FormatException("Not a cell reference: " + reference);
            }
            return Tuple.Create(row, column);
        }

        internal static string FormatReference(Tuple<int, int> cell)
        {
            string letters = "";
            for (int column = cell.Item2; column > 0; column = (column - 1) / 26)
            {
                letters = (char)('A' + (column - 1) % 26) + letters;
            }
            return letters + cell.Item1;
        }

        internal Cell CellAt(Tuple<int, int> at)
        {
            Cell cell;
            if (!cells.TryGetValue(at, out cell))
            {
                cell = new Cell();
                cells.Add(at, cell);
            }
            return cell;
        }

        internal class Cell
        {
            internal object value;
            internal Comment comment;
        }

        private class CellRange : Range
        {
            private readonly Worksheet sheet;
            private readonly Tuple<int, int> at;

            internal CellRange(Worksheet sheet, Tuple<int, int> at)
            {
                this.sheet = sheet;
                this.at = at;
            }

            public object Value2
            {
                get
                {
                    Cell cell;
                    return sheet.cells.TryGetValue(at, out cell) ? cell.value : null;
                }
                set { sheet.CellAt(at).value = value; }
            }

            /// <summary>
            /// A cell holds one comment; adding a second one fails, as in the spreadsheet program.
            /// </summary>
            public Comment AddComment(object Text)
            {
                Cell cell = sheet.CellAt(at);
                if (cell.comment != null)
                {
                    throw new InvalidOperationException("Cell " + FormatReference(at) + " already has a comment.");
                }
                cell.comment = new Comment(Text == null || Text == Type.Missing ? "" : Text.ToString());
                return cell.comment;
            }

            public IEnumerator GetEnumerator()
            {
                yield return this;
            }
        }
    }
}
