/*
 * Keeps the open mutation data, the file it came from and a flag for unsaved changes, and raises
 * PropertyChanged for CanSave each time the flag is set. OpenFile, Save and SaveAs replace or
 * write the data and clear the flag. Other classes set the flag through the internal setter after
 * changing the data, as MergeManager does after a merge. Each stats method builds a new Stats over
 * the current data.
 */
using System;
using System.ComponentModel;

namespace TestingDataViewer
{
    /// <summary>
    /// Holds the data of the opened .mut file and whether it can be saved.
    /// </summary>
    public class MutationDataManager : INotifyPropertyChanged
    {
        /// <summary>
        /// Created by the parameterless constructor, so Dw is not null before any file is opened.
        /// </summary>
        private DataWrapper dw = new DataWrapper();
        private string fileName;
        private bool canSave;

        public event PropertyChangedEventHandler PropertyChanged;

        public DataWrapper Dw
        {
            get { return dw; }
        }

        /// <summary>
        /// True when the data was changed after it was opened or saved.
        /// </summary>
        public bool CanSave
        {
            get { return canSave; }
            internal set
            {
                canSave = value;
                // Raised on every set, even when the value does not change.
                OnPropertyChanged("CanSave");
            }
        }

        public bool CanSaveAs
        {
            get { return HasData; }
        }

        public bool HasData
        {
            get { return dw.hasData(); }
        }

        private void OnPropertyChanged(string name)
        {
            // PropertyChanged is null while no handler is attached.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        public void OpenFile(string fileName)
        {
            // If the DataWrapper constructor throws, the old data, file name and flag stay as they
            // were.
            dw = new DataWrapper(fileName);
            this.fileName = fileName;
            CanSave = false;
        }

        public bool Save()
        {
            try
            {
                // fileName is null until OpenFile or SaveAs has run. Any exception from saveAs is
                // turned into a false result and leaves CanSave as it was.
                dw.saveAs(fileName);
            }
            catch (Exception)
            {
                return false;
            }
            CanSave = false;
            return true;
        }

        public void SaveAs(string fileName)
        {
            // Unlike Save, a failure here reaches the caller, and the stored file name changes
            // only after the write succeeds.
            dw.saveAs(fileName);
            this.fileName = fileName;
            CanSave = false;
        }

        public Stats calculateStats()
        {
            Stats s = new Stats();
            s.calculate(dw);
            return s;
        }

        public Stats calculateTimeStats()
        {
            Stats s = new Stats();
            s.calculateTime(dw);
            return s;
        }
    }
}
