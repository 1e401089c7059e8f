// Stand-in for the coverage reader's data set (Microsoft.VisualStudio.Coverage.Analysis); see
// CoverageInfo.cs. Column order is fixed here, since readers take the columns by index.
namespace Microsoft.VisualStudio.Coverage.Analysis
{
    using System;
    using System.Collections;
    using System.Data;

    public class CoverageDS : DataSet
    {
        public CoverageDS()
        {
            DataSetName = "CoverageDS";
            SourceFileNames = new Table("SourceFileNames", "SourceFileID", "SourceFileName");
            SourceFileNames.Columns["SourceFileName"].DataType = typeof(string);
            // Coverage: 0 or 1 = the lines ran (wholly or partly), 2 = they did not.
            Lines = new Table("Lines", "LnStart", "ColStart", "LnEnd", "ColEnd", "Coverage", "SourceFileID");
            Tables.Add(SourceFileNames);
            Tables.Add(Lines);
        }

        public Table SourceFileNames { get; private set; }

        public Table Lines { get; private set; }

        /// <summary>
        /// A table whose rows can be enumerated directly; columns are integers unless changed.
        /// </summary>
        public class Table : DataTable, IEnumerable
        {
            internal Table(string name, params string[] columns)
                : base(name)
            {
                foreach (string column in columns)
                {
                    Columns.Add(column, typeof(int));
                }
            }

            public IEnumerator GetEnumerator()
            {
                return Rows.GetEnumerator();
            }
        }
    }
}
