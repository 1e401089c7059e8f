using System;
using System.Reflection;
using Microsoft.Office.Interop.Excel;
using System.IO;

namespace MutationTool.Hypothesis.H2
{
    /// <summary>
    /// Report for H2 that fills the mutation sampling template: the overview on sheet 1, then one
    /// sheet per sampling method (sheets 2 to 7, in RandType order) with a row per sampled share.
    /// </summary>
    class CompleteReportH2 : HypothesisReport
    {
        /// <summary>
        /// Next row to write; data rows start at 3 after changeWorksheet.
        /// </summary>
        private int actRow = 3;

        public CompleteReportH2(string filename)
        {
            // CodeBase is a URI, turned into a local path; filename is appended with no separator,
            // so it must begin with one.
            templateXlsFilename = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath) + filename;
            initExcelFile();
        }

        internal void writeProjectName(string projectName)
        {
            this.ws.Range["B" + 2, Type.Missing].Value2 = projectName;
        }

        internal void writeDateToXls()
        {
            this.ws.Range["B" + 3, Type.Missing].Value2 = DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString();
        }

        internal void writeTotalCaseCountToXle(int s)
        {
            this.ws.Range["B" + 5, Type.Missing].Value2 = s;
        }

        internal void writeMutantsCountToXls(int s)
        {
            this.ws.Range["B" + 6, Type.Missing].Value2 = s;
        }

        internal void writeMSForAllToXle(double s)
        {
            this.ws.Range["B" + 7, Type.Missing].Value2 = s;
        }

        internal void writeMutantsCreationTimeXle(TimeSpan s)
        {
            this.ws.Range["B" + 8, Type.Missing].Value2 = s.ToString();
        }

        internal void writeCodeCreationTimeToXle(TimeSpan s)
        {
            this.ws.Range["B" + 9, Type.Missing].Value2 = s.ToString();
        }

        internal void writeTestsDurationTimeXle(TimeSpan tsTestExecutionTime)
        {
            this.ws.Range["B" + 10, Type.Missing].Value2 = tsTestExecutionTime.ToString();
        }

        internal void initExcelFile()
        {
            initBackupFile();

            // Starts a hidden Excel instance; it stays alive until disposeExcelFile is called.
            app = new Microsoft.Office.Interop.Excel.Application();
            app.Visible = false;
            app.ScreenUpdating = false;
            app.DisplayAlerts = false;

            workbook = app.Workbooks.Open(templateXlsFilename, 0, false, 5, "", "", true, XlPlatform.xlWindows, "\t", true, false, 0, false, null, null);
            ws = workbook.Sheets[1] as Worksheet;
        }

        /// <summary>
        /// Worksheet numbers are 1-based in Excel; data rows on the method sheets start at row 3.
        /// </summary>
        internal void changeWorksheet(int no)
        {
            base.changeWorksheet();
            ws = workbook.Sheets[no] as Worksheet;
            actRow = 3;
        }

        /// <summary>
        /// One row per sampled share, columns A to N, also written semicolon-separated to the
        /// backup text. As in the other reports, column M holds the code creation time and N the
        /// mutant creation time.
        /// </summary>
        internal void writeRowToXls(int randPercent, double minTestSetsCount, double mutationScoreMin, double mutationScoreAvg, double mutationScoreMax, int testCaseCountMin, int testCaseCountAvg, int testCaseCountMax, TimeSpan testExecutionTimeMin, TimeSpan testExecutionTimeAvg, TimeSpan testExecutionTimeMax, double sampledMutantsCount, TimeSpan tsCreateCode, TimeSpan tsCreateMutant)
        {
            string backupString = randPercent + ";" + minTestSetsCount + ";" + mutationScoreMin + ";" + mutationScoreAvg + ";" + mutationScoreMax + ";" + testCaseCountMin + ";" + testCaseCountAvg + ";" + testCaseCountMax + ";" + testExecutionTimeMin.ToString() + ";" + testExecutionTimeAvg.ToString() + ";" + testExecutionTimeMax.ToString() + ";" + sampledMutantsCount + ";" + tsCreateCode.ToString() + ";" + tsCreateMutant.ToString() + ";";
            writeToSb(backupString);
            this.ws.Range["A" + actRow, Type.Missing].Value2 = randPercent;
            this.ws.Range["B" + actRow, Type.Missing].Value2 = minTestSetsCount;
            this.ws.Range["C" + actRow, Type.Missing].Value2 = mutationScoreMin;
            this.ws.Range["D" + actRow, Type.Missing].Value2 = mutationScoreAvg;
            this.ws.Range["E" + actRow, Type.Missing].Value2 = mutationScoreMax;
            this.ws.Range["F" + actRow, Type.Missing].Value2 = testCaseCountMin;
            this.ws.Range["G" + actRow, Type.Missing].Value2 = testCaseCountAvg;
            this.ws.Range["H" + actRow, Type.Missing].Value2 = testCaseCountMax;
            this.ws.Range["I" + actRow, Type.Missing].Value2 = testExecutionTimeMin.ToString();
            this.ws.Range["J" + actRow, Type.Missing].Value2 = testExecutionTimeAvg.ToString();
            this.ws.Range["K" + actRow, Type.Missing].Value2 = testExecutionTimeMax.ToString();
            this.ws.Range["L" + actRow, Type.Missing].Value2 = sampledMutantsCount;
            this.ws.Range["M" + actRow, Type.Missing].Value2 = tsCreateCode.ToString();
            this.ws.Range["N" + actRow, Type.Missing].Value2 = tsCreateMutant.ToString();

            actRow++;
        }
    }
}
