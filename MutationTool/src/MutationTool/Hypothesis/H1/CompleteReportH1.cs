/*
 * Fills an Excel report template through COM interop. The constructor opens the template next to
 * the running assembly, stamps the date, and leaves the first worksheet selected with the row
 * cursor at 15. The single-value methods write fixed cells in column B. The writeRowToXls
 * overloads write one result row at actRow and then advance it, and the wide ones also append the
 * same values to the inherited text backup. changeWorksheet moves to another sheet and restarts
 * rows at 3, and changeActualRow sets the cursor directly; closing, saving and COM release come
 * from HypothesisReport.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Office.Interop.Excel;
using MutationTool.MutationManager;
using System.IO;

namespace MutationTool.Hypothesis.H1
{
    class CompleteReportH1 : HypothesisReport
    {
        
        /// <summary>
        /// Next row the writeRowToXls overloads fill: 15 on the first sheet, reset to 3 by
        /// changeWorksheet, and advanced by one for each written row.
        /// </summary>
        private int actRow;
        public CompleteReportH1(string filename)
        {
            // Per-row data on the first sheet starts below the summary cells, which occupy rows 2
            // to 10 of columns A and B.
            actRow = 15;
            // CodeBase is a URI, turned into a local path; filename is appended with no separator,
            // so it must begin with one.
            templateXlsFilename = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath) + filename;
            // initExcelFile sets ws, so it has to run before writeDateToXls or any other method
            // touches a cell.
            initExcelFile();
            writeDateToXls();
        }
        internal void writeDateToXls()
        {
            // Two separate DateTime.Now reads are joined into one text cell in B3, so near a
            // second boundary the date and time parts can come from different moments.
            this.ws.Range["B" + 3, Type.Missing].Value2 = DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString();
        }

        /// <summary>
        /// The summary cells in column B are B5 total cases, B6 mutants, B7 overall score and B8 to
        /// B10 durations. Each call overwrites its own cell and ignores actRow.
        /// </summary>
        internal void writeTotalCaseCountToXle(int s)
        {
            this.ws.Range["B" + 5, Type.Missing].Value2 = s;
        
        }
        internal void writeMutantsCountToXls(int s)
        {
            this.ws.Range["B" + 6, Type.Missing].Value2 = s;
        }

        internal void writeMutantsCreationTimeXle(TimeSpan s)
        {
            // TimeSpan values go in as text, e.g. 90.5 seconds becomes 00:01:30.5000000, so Excel
            // will not treat them as times.
            this.ws.Range["B" + 8, Type.Missing].Value2 = s.ToString();
        }

        internal void writeCodeCreationTimeToXle(TimeSpan s)
        {
            this.ws.Range["B" + 9, Type.Missing].Value2 = s.ToString();
        }

        internal void writeMSForAllToXle(double s)
        {
            this.ws.Range["B" + 7, Type.Missing].Value2 = s;
        }

        internal void writeTestsDurationTimeXle(TimeSpan tsTestExecutionTime)
        {
            this.ws.Range["B" + 10, Type.Missing].Value2 = tsTestExecutionTime.ToString();
        }

        /// <summary>
        /// The narrow row fills A, B and D only, leaves column C untouched and adds no backup line,
        /// but it advances actRow like the wide overloads.
        /// </summary>
        internal void writeRowToXls(int mutOmmited, double msFORmts, int testCaseCountForMTS)
        {
            this.ws.Range["A" + actRow, Type.Missing].Value2 = mutOmmited;
            this.ws.Range["B" + actRow, Type.Missing].Value2 = msFORmts;
            this.ws.Range["D" + actRow, Type.Missing].Value2 = testCaseCountForMTS;
            actRow++;
        }

        internal void initExcelFile()
        {
            // A fresh backup StringBuilder is created here, so calling initExcelFile again drops
            // any text gathered earlier.
            initBackupFile();

            app = new Microsoft.Office.Interop.Excel.Application();

            // Make the process invisible to user
            app.Visible = false;
            app.ScreenUpdating = false;
            // Alerts are turned off so that dialogs Excel would raise do not wait for input in a
            // window nobody can see.
            app.DisplayAlerts = false;

            // Open the workbook that you wish to insert data into
            workbook = app.Workbooks.Open(templateXlsFilename, 0, false, 5, "", "", true, XlPlatform.xlWindows, "\t", true, false, 0, false, null, null);

            // Specify the sheet you wish to manipulate
            ws = workbook.Sheets[1] as Worksheet;
        }

        internal void changeWorksheet(int no)
        {
            // A separator is added to the backup text first, so lines written on different sheets
            // stay apart.
            base.changeWorksheet();
            // Sheet numbers are 1-based, and the as cast yields null for a sheet that is not a
            // worksheet, leaving ws null for the next write.
            ws = workbook.Sheets[no] as Worksheet;
            actRow = 3;
        }

        internal void changeActualRow(int no)
        {
            actRow = no;
        }

        internal void writeRowToXls(int mutOmmited, int mtsCount, double mutationScoreMin, double mutationScoreAvg, double mutationScoreMax, int testCaseCountMin, int testCaseCountForMTS, int testCaseCountMax, TimeSpan testExecutionTimeMin, TimeSpan testExecutionTimeAvg, TimeSpan testExecutionTimeMax, int mutsCount, TimeSpan tsCreateCode, TimeSpan tsCreateMutant)
        {
            // The backup line holds the 14 values in column order A to N, each followed by a
            // semicolon, so every line ends with ';'. Numbers format in the current culture, so
            // 0.75 may appear as 0,75.
            string backupString = mutOmmited + ";" + mtsCount + ";" + mutationScoreMin + ";" + mutationScoreAvg + ";" + mutationScoreMax + ";" + testCaseCountMin + ";" + testCaseCountForMTS + ";" + testCaseCountMax + ";" + testExecutionTimeMin.ToString() + ";" + testExecutionTimeAvg.ToString() + ";" + testExecutionTimeMax.ToString() + ";" + mutsCount + ";" + tsCreateCode.ToString() + ";" + tsCreateMutant.ToString() + ";";
            writeToSb(backupString);
            // Cells follow the same order. The three test durations and the two creation times are
            // stored as text; the other values are stored as numbers.
            this.ws.Range["A" + actRow, Type.Missing].Value2 = mutOmmited;
            this.ws.Range["B" + actRow, Type.Missing].Value2 = mtsCount;
            this.ws.Range["C" + actRow, Type.Missing].Value2 = mutationScoreMin;
            this.ws.Range["D" + actRow, Type.Missing].Value2 = mutationScoreAvg;
            this.ws.Range["E" + actRow, Type.Missing].Value2 = mutationScoreMax;
            this.ws.Range["F" + actRow, Type.Missing].Value2 = testCaseCountMin;
            this.ws.Range["G" + actRow, Type.Missing].Value2 = testCaseCountForMTS;
            this.ws.Range["H" + actRow, Type.Missing].Value2 = testCaseCountMax;
            this.ws.Range["I" + actRow, Type.Missing].Value2 = testExecutionTimeMin.ToString();
            this.ws.Range["J" + actRow, Type.Missing].Value2 = testExecutionTimeAvg.ToString();
            this.ws.Range["K" + actRow, Type.Missing].Value2 = testExecutionTimeMax.ToString();
            this.ws.Range["L" + actRow, Type.Missing].Value2 = mutsCount;
            this.ws.Range["M" + actRow, Type.Missing].Value2 = tsCreateCode.ToString();
            this.ws.Range["N" + actRow, Type.Missing].Value2 = tsCreateMutant.ToString();

            actRow++;

        }
        /// <summary>
        /// This overload matches the int one except that column A and the first backup field take
        /// arbitrary text.
        /// </summary>
        internal void writeRowToXls(string mutOmmited, int mtsCount, double mutationScoreMin, double mutationScoreAvg, double mutationScoreMax, int testCaseCountMin, int testCaseCountForMTS, int testCaseCountMax, TimeSpan testExecutionTimeMin, TimeSpan testExecutionTimeAvg, TimeSpan testExecutionTimeMax, int mutsCount, TimeSpan tsCreateCode, TimeSpan tsCreateMutant)
        {

            string backupString = mutOmmited + ";" + mtsCount + ";" + mutationScoreMin + ";" + mutationScoreAvg + ";" + mutationScoreMax + ";" + testCaseCountMin + ";" + testCaseCountForMTS + ";" + testCaseCountMax + ";" + testExecutionTimeMin.ToString() + ";" + testExecutionTimeAvg.ToString() + ";" + testExecutionTimeMax.ToString() + ";" + mutsCount + ";" + tsCreateCode.ToString() + ";" + tsCreateMutant.ToString() + ";";
            writeToSb(backupString);
            this.ws.Range["A" + actRow, Type.Missing].Value2 = mutOmmited;
            this.ws.Range["B" + actRow, Type.Missing].Value2 = mtsCount;
            this.ws.Range["C" + actRow, Type.Missing].Value2 = mutationScoreMin;
            this.ws.Range["D" + actRow, Type.Missing].Value2 = mutationScoreAvg;
            this.ws.Range["E" + actRow, Type.Missing].Value2 = mutationScoreMax;
            this.ws.Range["F" + actRow, Type.Missing].Value2 = testCaseCountMin;
            this.ws.Range["G" + actRow, Type.Missing].Value2 = testCaseCountForMTS;
            this.ws.Range["H" + actRow, Type.Missing].Value2 = testCaseCountMax;
            this.ws.Range["I" + actRow, Type.Missing].Value2 = testExecutionTimeMin.ToString();
            this.ws.Range["J" + actRow, Type.Missing].Value2 = testExecutionTimeAvg.ToString();
            this.ws.Range["K" + actRow, Type.Missing].Value2 = testExecutionTimeMax.ToString();
            this.ws.Range["L" + actRow, Type.Missing].Value2 = mutsCount;
            this.ws.Range["M" + actRow, Type.Missing].Value2 = tsCreateCode.ToString();
            this.ws.Range["N" + actRow, Type.Missing].Value2 = tsCreateMutant.ToString();

            actRow++;

        }

        internal void writeOryginalMS(Dictionary<DiagnosticMutant, Dictionary<string, bool>> totalDict, List<String> opList)
        {

            // Row r holds opList[r - 2], so operators fill A2 onward. With an empty list the loop
            // body never runs.
            for (int rowi = 2; opList.Count + 2 != rowi; )
            {
                ws.Range["A" + rowi, Type.Missing].Value2 = opList[rowi - 2].ToString();
                // all counts mutants whose Name equals the operator, and kill counts those among
                // them with at least one inner entry. For example, 4 mutants with 3 non-empty
                // dictionaries writes 0.75 as text in column B. With no matching mutant both
                // counts are 0, and the double division gives NaN.
                double all = totalDict.Where(k => k.Key.Name == opList[rowi - 2]).Count();
                double kill = totalDict.Where(k => k.Key.Name == opList[rowi - 2] && k.Value.Count > 0).Count();
                ws.Range["B" + rowi, Type.Missing].Value2 = (kill / all).ToString();
                rowi++;
            }

        }
        internal void writeProjectName(string projectName)
        {
            // The project name goes to B2, just above the date that the constructor writes to B3.
            ws.Range["B" + 2, Type.Missing].Value2 = projectName;
        }
    }
}
