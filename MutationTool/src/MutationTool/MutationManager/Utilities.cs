/*
 * Static helpers shared across the tool. They provide a data folder under the machine-wide
 * application data path that is created whenever it is read, random temporary file paths inside
 * that folder, recursive deletion that clears read-only flags first, and Windows event log writing
 * under one fixed source. The static applicationDataFolder field is the only shared state: the
 * setter redirects both ApplicationDataFolder and TmpFileName. Logging never throws to the caller.
 */
using System;
using System.Text;
using System.IO;
using System.Diagnostics;

namespace MutationTool.MutationManager
{
    /// <summary>
    /// This class includes global helper methods.
    /// </summary>
    public class Utilities
    {
        #region Public Properties

        /// <summary>
        /// The default path is joined with a literal backslash. The setter only stores a new value;
        /// that folder is created on the next read of the getter.
        /// </summary>
        private static string applicationDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\CREAM";
        /// <summary>
        /// Gets or set application data folder
        /// </summary>
        public static string ApplicationDataFolder
        {
            get
            {
                // The existence check runs on every read, so a folder deleted between calls is
                // recreated.
                if (!Directory.Exists(applicationDataFolder))
                    Directory.CreateDirectory(applicationDataFolder);
                return applicationDataFolder;
            }
            set
            {
                applicationDataFolder = value;
            }
        }

        /// <summary>
        /// Gets temporary file name
        /// </summary>
        public static string TmpFileName
        {
            get
            {
                string fileName = Path.GetRandomFileName();
                // Reading the property creates the folder if it is missing.
                string tmpFile = ApplicationDataFolder + "\\" + fileName;

                // Only a path is returned; no file is created. Deleting a leftover file with the
                // same random name leaves the path free for the caller.
                if (File.Exists(tmpFile))
                    File.Delete(tmpFile);

                return tmpFile;
            }
        }

        /// <summary>
        /// Clean application data folder
        /// </summary>
        internal static bool cleanApplicationDataFolder()
        {
            return true;
        }
        
        #endregion


        #region Delete folder safe

        /// <summary>
        /// Delete directory
        /// </summary>
        public static void DeleteDirectory(string path)
        {
            DirectoryInfo directory = new DirectoryInfo(path);
            // Clearing the flags first lets the recursive Delete(true) remove read-only files.
            DisableReadOnly(directory);

            directory.Delete(true);
        }

        /// <summary>
        /// Disable read-only
        /// </summary>
        public static void DisableReadOnly(DirectoryInfo directory)
        {
            // Only files carry the flag change; subdirectories are handled by the recursive call
            // below.
            foreach (FileInfo fileInfo in directory.GetFiles())
            {
                if (fileInfo.IsReadOnly)
                    fileInfo.IsReadOnly = false;
            }

            foreach (DirectoryInfo directoryInfo in directory.GetDirectories())
            {
                DisableReadOnly(directoryInfo);
            }
        }
        #endregion

        #region Log

        /// <summary>
        /// Check for event logging enable
        /// </summary>
        public static bool checkForEventLoggingEnable()
        {
            // Returns false whenever checking or creating the source throws, for example when the
            // process lacks the rights to register an event source.
            try
            {
                string s_logWindow = "CREAM3 Log";
                if (!EventLog.SourceExists(s_logWindow))
                {
                    // The same name serves as both the source and the log name.
                    EventLog.CreateEventSource(s_logWindow, s_logWindow);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Salva descrizione eccezione
        /// </summary>
        public static void LogException(Exception e)
        {
            try
            {
                // The entry holds two marked sections: the message, then the stack trace.
                StringBuilder message = new StringBuilder();
                message.AppendLine("****Message****");
                message.AppendLine(e.Message);
                message.AppendLine("****StackTrace****");
                message.AppendLine(e.StackTrace);
                string s_logWindow = "CREAM3 Log";
                if (!EventLog.SourceExists(s_logWindow))
                {
                    EventLog.CreateEventSource(s_logWindow, s_logWindow);
                }
                // Every exception is written as a Warning entry, not an Error.
                EventLog el = new EventLog();
                el.Source = s_logWindow;
                el.WriteEntry(message.ToString(), EventLogEntryType.Warning);
            }
            catch (Exception)
            {
                // do not raise exception in catch section!

            }
        }
        #endregion

    }
}
