// Stand-in for the spreadsheet program the hypothesis reports write through (Excel automation):
// no such program runs here, so workbooks live in memory and are read from and saved to plain
// text (see Workbook.cs for the format).
namespace Microsoft.Office.Interop.Excel
{
    using System.Collections;
    using System.Collections.Generic;

    public class Application
    {
        private readonly WorkbookList workbooks = new WorkbookList();

        // Kept only: the stand-in shows no window and asks nothing.
        public bool Visible { get; set; }
        public bool ScreenUpdating { get; set; }
        public bool DisplayAlerts { get; set; }

        public Workbooks Workbooks
        {
            get { return workbooks; }
        }

        /// <summary>
        /// Closes every open workbook without saving it.
        /// </summary>
        public void Quit()
        {
            workbooks.open.Clear();
        }

        private class WorkbookList : Workbooks
        {
            internal readonly List<Workbook> open = new List<Workbook>();

            /// <summary>
            /// Reads the named workbook file; the other arguments change nothing here.
            /// </summary>
            public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
            {
                Workbook workbook = Workbook.Read(Filename, open);
                open.Add(workbook);
                return workbook;
            }

            public IEnumerator GetEnumerator()
            {
                return open.GetEnumerator();
            }
        }
    }
}
