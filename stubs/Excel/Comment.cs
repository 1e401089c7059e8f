// Stand-in for a cell comment of the spreadsheet program (Excel automation); see Application.cs.
namespace Microsoft.Office.Interop.Excel
{
    public class Comment
    {
        internal readonly string text;

        internal Comment(string text)
        {
            this.text = text;
        }
    }
}
