/*
 * Fills an Excel workbook, opened from a template through Office interop, with H3 hypothesis
 * results. The constructor resolves the template path and calls initExcelFile, which starts a
 * hidden Excel instance and selects the first worksheet. The write methods then put summary values
 * into fixed cells of column B and add one result row per writeRowToXls call. The shared actRow
 * cursor starts at row 17 on the first sheet, and changeWorksheet resets it to 3.
 */
using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;
using System.Reflection;
using System.IO;

namespace MutationTool.MutationManager.Hypothesis.H3
{
    class CompleteReportH3 : MutationTool.Hypothesis.HypothesisReport
    {
        /// <summary>
        /// The next row that writeRowToXls fills; each call moves it down by one.
        /// </summary>
        private int actRow = 17;

        public CompleteReportH3(string filename)
        {
            // The filename is appended to the assembly's directory with no separator in between,
            // so it must begin with one, e.g. "\report.xlsx".
            templateXlsFilename = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath) + filename;
            initExcelFile();
        }

        internal void writeDateToXls()
        {
            // Writes the current date and time into B3 as one text value.
            ws.get_Range("B" + 3).Value2 = DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString(); 
                
        }

        internal void writeTotalCaseCountToXle(int s)
        {
            ws.get_Range("B" + 5).Value2 = s;
        }

        internal void writeMutantsCountToXls(int s)
        {
            ws.get_Range("B" + 6).Value2 = s;
        }

        internal void writeMSForAllToXle(double s)
        {
            ws.get_Range("B" + 7).Value2 = s;
        }
        internal void writeCodeCreationTimeToXle(TimeSpan s)
        {
            // Code creation time goes to B9 and mutant creation time to B8, the reverse of the
            // order of the methods here.
            ws.get_Range("B" + 9).Value2 = s.ToString();
        }

        internal void writeMutantsCreationTimeXle(TimeSpan s)
        {
            ws.get_Range("B" + 8).Value2 = s.ToString();
        }

        internal void writeTestsDurationTimeXle(TimeSpan tsTestExecutionTime)
        {
            ws.get_Range("B" + 10).Value2 = tsTestExecutionTime.ToString(); 
        }


        internal void initExcelFile()
        {
            // initBackupFile runs before Excel opens the template.
            initBackupFile();
            app = new Excel.Application();

            // Excel runs hidden, with screen updating and alerts turned off, so the cell writes
            // cause no redraws or prompts.
            app.Visible = false;
            app.ScreenUpdating = false;
            app.DisplayAlerts = false;

            // Opens the template with ReadOnly false, and ws then points at its first sheet, which
            // the write methods target until changeWorksheet switches it.
            workbook = app.Workbooks.Open(templateXlsFilename, 0, false, 5, "", "", true, Microsoft.Office.Interop.Excel.XlPlatform.xlWindows, "\t", true, false, 0, false);
            ws = workbook.Sheets[1] as Excel.Worksheet;
        }

        /// <summary>
        /// Calls the parameterless changeWorksheet overload first, then points ws at sheet number
        /// no and restarts the rows at 3.
        /// </summary>
        internal void changeWorksheet(int no)
        {
            changeWorksheet();
            ws = workbook.Sheets[no] as Excel.Worksheet;
            actRow = 3;
        }

        /// <summary>
        /// Writes all necessary data to excel file - row by row
        /// </summary>
        internal void writeRowToXls(int treshold, int clustersCount, double MTSCount,
          double mutationScoreMin, double mutationScoreAvg, double mutationScoreMax,
           int testCaseCountMin, int testCaseCountAvg, int testCaseCountMax,
           TimeSpan tsTestCasesExecutionTimeMin, TimeSpan tsTestCasesExecutionTimeAvg, TimeSpan tsTestCasesExecutionTimeMax,
          double MutantsCount, TimeSpan tsCreateCode, TimeSpan tsCreateMutant
            , string clusterInfo)
        {
            // The same values are also joined into one semicolon-separated line for writeToSb,
            // with TimeSpans as ToString text. The unary plus before testCaseCountMin and
            // MutantsCount leaves those values unchanged.
            string line = treshold + ";" + clustersCount + ";" +
             MTSCount + ";" + mutationScoreMin + ";" + mutationScoreAvg + ";" + mutationScoreMax
             + ";" +
             +testCaseCountMin + ";" + testCaseCountAvg + ";" + testCaseCountMax + ";" +
             tsTestCasesExecutionTimeMin.ToString() + ";" + tsTestCasesExecutionTimeAvg.ToString() + ";" + tsTestCasesExecutionTimeMax.ToString()
             + ";" +
             +MutantsCount + ";" + tsCreateCode.ToString() + ";" + tsCreateMutant.ToString() + ";";
            writeToSb(line);
             ws.get_Range("A" + actRow).Value2 = treshold;
            ws.get_Range("B" + actRow).Value2 = clustersCount;
            // The cluster description is attached to the clusters-count cell as a cell comment,
            // not written as a value.
            ws.get_Range("B" + actRow).AddComment(clusterInfo);
           
            ws.get_Range("C" + actRow).Value2 = MTSCount;

            ws.get_Range("D" + actRow).Value2 = mutationScoreMin;

            ws.get_Range("E" + actRow).Value2 = mutationScoreAvg;

            ws.get_Range("F" + actRow).Value2 = mutationScoreMax;

            ws.get_Range("G" + actRow).Value2 = testCaseCountMin ;
            ws.get_Range("H" + actRow).Value2 = testCaseCountAvg;
            ws.get_Range("I" + actRow).Value2 = testCaseCountMax;

            // TimeSpans are stored as strings, so Excel shows them as text.
            ws.get_Range("J" + actRow).Value2 = tsTestCasesExecutionTimeMin.ToString();

            ws.get_Range("K" + actRow).Value2 = tsTestCasesExecutionTimeAvg.ToString();

            ws.get_Range("L" + actRow).Value2 = tsTestCasesExecutionTimeMax.ToString();

            ws.get_Range("M" + actRow).Value2 = MutantsCount;
            ws.get_Range("N" + actRow).Value2 = tsCreateCode.ToString();
            ws.get_Range("O" + actRow).Value2 = tsCreateMutant.ToString();

            actRow++;
        }

        internal void writeProjectName(string p)
        {
            ws.get_Range("B" + 2).Value2 = p;

        }
    }
}
