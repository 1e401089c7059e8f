/*
 * Base for Excel-backed reports. It holds the Excel application, workbook and current worksheet
 * that subclasses open, plus a StringBuilder that collects a text copy of the written rows.
 * initBackupFile must run before writeToSb or changeWorksheet, because both append to that
 * builder. disposeExcelFile ends the session by closing without saving and releasing the COM
 * objects, so any result that should be kept must go through SaveAs first.
 */
using System;
using System.Text;
using System.Reflection;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using MutationTool.MutationManager;

namespace MutationTool.Hypothesis
{
    public class HypothesisReport
    {
        protected string templateXlsFilename;
        protected StringBuilder stringBuilderBackup;
        protected Application app = null;// Pointer for a new excel file
        protected Workbook workbook = null; // Pointer for a work book for excel file
        protected Worksheet ws = null; // Pointer for a work sheet for work book
        protected Object rangeObj = null;
        protected Object rangeObj2 = null;
        protected Object rangeObj3 = null;

        internal void disposeExcelFile()
        {
            // false discards unsaved changes. The call needs an open workbook, so a second
            // disposeExcelFile throws on the nulled field.
            workbook.Close(false, templateXlsFilename, null);
            app.Quit();

            // The wrappers are released in order: sheet, then workbook, then application. The
            // fields are then cleared and a collection is forced so that no .NET reference keeps
            // the Excel objects alive.
            if (ws != null && Marshal.IsComObject(ws))
            {
                Marshal.ReleaseComObject(ws);
            }

            if (workbook != null && Marshal.IsComObject(workbook))
            {
                Marshal.ReleaseComObject(workbook);
            }

            if (app != null && Marshal.IsComObject(app))
            {
                Marshal.ReleaseComObject(app);
            }

            ws = null;
            rangeObj = null;
            rangeObj2 = null;
            rangeObj3 = null;
            workbook = null;
            app = null;
            GC.Collect();
        }
        internal void SaveAs(string fileName)
        {
            try
            {
                // xlNoChange keeps the current access mode. Any failure is logged and swallowed,
                // so the caller gets no signal that the save did not happen.
                workbook.SaveAs(fileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
            }
            finally
            {
            }
        }
        internal void writeToSb(string backupString)
        {
            stringBuilderBackup.AppendLine(backupString);
        }
        internal void changeWorksheet()
        {
            // A blank line, a row of stars and another blank line mark a worksheet boundary in the
            // backup text.
            stringBuilderBackup.AppendLine();
            stringBuilderBackup.AppendLine("************************************");
            stringBuilderBackup.AppendLine();
        }

        internal void initBackupFile()
        {
        stringBuilderBackup = new StringBuilder();

        }
    }
}
