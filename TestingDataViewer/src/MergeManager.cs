using System.Collections.Generic;
using MutationTool.MutationManager;

namespace TestingDataViewer
{
    /// <summary>
    /// Merges the data of another .mut file into the data that is open.
    /// </summary>
    public class MergeManager
    {
        private MutationDataManager man;

        public MergeManager(MutationDataManager man)
        {
            this.man = man;
        }

        public DataWrapper OryginalDw
        {
            get { return man.Dw; }
        }

        /// <summary>
        /// Adds the mutants, test results and test durations of the file that the open data lacks;
        /// entries present in both keep the open data's values. False when the file holds no
        /// mutation data.
        /// </summary>
        public bool merge(string fileName)
        {
            DataWrapper other = new DataWrapper(fileName);
            if (other.invalidFormat)
                return false;
            foreach (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> kp in other.totalDict)
            {
                Dictionary<string, bool> tests;
                if (!OryginalDw.totalDict.TryGetValue(kp.Key, out tests))
                {
                    OryginalDw.totalDict.Add(kp.Key, kp.Value);
                    continue;
                }
                foreach (KeyValuePair<string, bool> test in kp.Value)
                {
                    if (!tests.ContainsKey(test.Key))
                        tests.Add(test.Key, test.Value);
                }
            }
            foreach (KeyValuePair<string, System.TimeSpan> kp in other.testDurationDictionary)
            {
                if (!OryginalDw.testDurationDictionary.ContainsKey(kp.Key))
                    OryginalDw.testDurationDictionary.Add(kp.Key, kp.Value);
            }
            man.CanSave = true;
            return true;
        }
    }
}
