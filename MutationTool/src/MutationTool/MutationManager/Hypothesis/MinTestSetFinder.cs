/*
 * Chooses small sets of tests that together kill the mutants in a loaded table mapping each mutant
 * to test results. LoadData fills totalDict from a binary file. TotalDict filters that table by
 * the three UseOnly flags and caches the result, and killableTestsForMutant looks mutants up in
 * the cached view by their ToString text. findMinTestSets picks by MinTestSetFindType among a
 * greedy cover (findModelTestSet), a MinimumFinderManager search (findModelTestSetNew), or a
 * greedy cover whose size then bounds that search. Both search methods rebuild the shared
 * testsStrength map of test to killed mutants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.IO;
using BooleanValuedFunctionMinimumFinder;
using System.Windows.Forms;
using System.IO.Ports;
using MutationTool.Hypothesis;

namespace MutationTool.MutationManager.Hypothesis
{
    public class MinTestSetFinder
    {
        public MinTestSetFinder()
        {
        }

        /// <summary>
        /// The bool from LoadData is discarded here, so a failed load leaves totalDict and the
        /// durations as the empty dictionaries set by their initializers.
        /// </summary>
        public MinTestSetFinder(string filename)
        {
            LoadData(filename);
        }
		
		/// <summary>
		/// Worker passed on to MinimumFinderManager and used for progress reports; null means no
		/// reporting.
		/// </summary>
		public BackgroundWorker ActualBackgroundWorker
        {
            get { return actualBackgroundWorker; }
            set { actualBackgroundWorker = value; }
        }

        /// <summary>
        /// Each returned dictionary is one test set, mapping a test name to the mutant IDs credited
        /// to it. The out counters come from whichever search ran last, and findModelTestSetNew
        /// leaves killedMutants at zero.
        /// </summary>
        public List<Dictionary<string, List<string>>> findMinTestSets(Dictionary<DiagnosticMutant, Dictionary<string, bool>> allMutantsWithTestsResultDict, out double totalMutants, out double killedMutants, MinTestSetFindType type)
        {
            List<Dictionary<string, List<string>>> results = new List<Dictionary<string, List<string>>>();
            totalMutants = 0;
            killedMutants = 0;
            if (type == MinTestSetFindType.OneSubsetGreedy)
            {
                Dictionary<string, List<string>> result = this.findModelTestSet(allMutantsWithTestsResultDict, out totalMutants, out killedMutants);
                results.Add(result);
                return results;
            }
            else if (type == MinTestSetFindType.AllMinSubset)
            {
                // int.MaxValue tells findModelTestSetNew to call the unbounded find overload; the
                // list is then cut to algorithmThreshold, e.g. 20 sets with the default 15 keeps
                // the first 15.
                List<Dictionary<string, List<string>>> listResult = findModelTestSetNew(allMutantsWithTestsResultDict, out totalMutants, out killedMutants, int.MaxValue);
                if (listResult.Count > algorithmThreshold)
                    listResult = listResult.GetRange(0, algorithmThreshold);
                return listResult;
            }
            else
            {
                // The greedy cover's test count becomes the exact size requested from the manager.
                // For example, a greedy result of 4 tests asks find(4). The greedy result itself
                // is not returned.
                Dictionary<string, List<string>> result1 = findModelTestSet(allMutantsWithTestsResultDict, out totalMutants, out killedMutants);
                return findModelTestSetNew(allMutantsWithTestsResultDict, out totalMutants, out killedMutants, result1.Keys.Count);
            }
        }

        /// <summary>
        /// ReportProgress throws when the worker does not report progress, so both the null check
        /// and the WorkerReportsProgress check are needed before calling it.
        /// </summary>
        private void backgroudWorkerServe(int progress)
        {
            if (actualBackgroundWorker != null)
            {
                if (actualBackgroundWorker.WorkerReportsProgress)
                    actualBackgroundWorker.ReportProgress(progress);
            }
        }


        private BackgroundWorker actualBackgroundWorker = null;

        /// <summary>
        /// Cached filtered view of totalDict, valid for the flag values saved in the prev fields.
        /// </summary>
        private Dictionary<DiagnosticMutant, Dictionary<string, bool>> prevTotalDict;

        /// <summary>
        /// The cache is keyed only by the three flags, so replacing totalDict with the same flags
        /// needs an explicit recalculateTotalDict call before the new data shows here.
        /// </summary>
        public Dictionary<DiagnosticMutant, Dictionary<string, bool>> TotalDict
        {
            get
            {
                if (prevTotalDict != null && prevUseOnlyCoveredMutants == UseOnlyCoveredMutants && prevUseOnlyNonequivalentMutants == UseOnlyNonequivalentMutants && prevUseOnlyValidMutants == UseOnlyValidMutants)
                    return prevTotalDict;
                else
                {
                    recalculateTotalDict();
                    return prevTotalDict;
                }
            }
        }

        /// <summary>
        /// Saves the flags first so that TotalDict treats the rebuilt dictionary as current. Each
        /// filter stage rebuilds a new dictionary over the same key and value references.
        /// </summary>
        public void recalculateTotalDict()
        {
            prevUseOnlyCoveredMutants = UseOnlyCoveredMutants;
            prevUseOnlyNonequivalentMutants = UseOnlyNonequivalentMutants;
            prevUseOnlyValidMutants = UseOnlyValidMutants;
            /////////////// Dodanie pierwszego rekordu, aby nie wywalało błędu gdy totalDict jest puste
            Dictionary<DiagnosticMutant, Dictionary<string, bool>> resultDict = new Dictionary<DiagnosticMutant, Dictionary<string, bool>>();
            // The first entry of totalDict goes in unconditionally, so it stays in the result even
            // when the filters below would drop it.
            resultDict.Add(totalDict.First().Key, totalDict.First().Value);
            /////////////
            Dictionary<DiagnosticMutant, Dictionary<string, bool>> filteredDict = new Dictionary<DiagnosticMutant, Dictionary<string, bool>>();
            if (UseOnlyValidMutants)
                filteredDict = totalDict.Where(dm => dm.Key.IsAlive).ToDictionary(dm => dm.Key, dm => dm.Value);
            else
                filteredDict = totalDict.Where(dm => dm.Key.IsAlive || !dm.Key.IsAlive).ToDictionary(dm => dm.Key, dm => dm.Value);

            if (UseOnlyCoveredMutants)
                filteredDict = filteredDict.Where(dm => dm.Key.IsCovered).ToDictionary(dm => dm.Key, dm => dm.Value);
            else
                filteredDict = filteredDict.Where(dm => dm.Key.IsCovered || !dm.Key.IsCovered).ToDictionary(dm => dm.Key, dm => dm.Value);

            if (UseOnlyNonequivalentMutants)
                filteredDict = filteredDict.Where(dm => !dm.Key.IsEquivalent).ToDictionary(dm => dm.Key, dm => dm.Value);
            else
                filteredDict = filteredDict.Where(dm => dm.Key.IsEquivalent || !dm.Key.IsEquivalent).ToDictionary(dm => dm.Key, dm => dm.Value);

            // Union compares key/value pairs. When the seeded first entry also passed the filters,
            // it matches the same pair and appears once, so ToDictionary sees no duplicate key.
            resultDict = resultDict.Union(filteredDict).ToDictionary(dm => dm.Key, dm => dm.Value);
            prevTotalDict = resultDict;
        }

        /// <summary>
        /// Test name to the set of mutant IDs it kills, rebuilt by both search methods.
        /// findModelTestSet empties these sets in place during its loop.
        /// </summary>
        private Dictionary<string, HashSet<string>> testsStrength = new Dictionary<string, HashSet<string>>();
        private List<string> testsList = new List<string>();

        /// <summary>
        /// Raw table loaded by LoadData: each mutant maps to a dictionary keyed by test name.
        /// </summary>
        private Dictionary<DiagnosticMutant, Dictionary<string, bool>> totalDict = new Dictionary<DiagnosticMutant, Dictionary<string, bool>>();

        /// <summary>
        /// Test durations loaded alongside totalDict; nothing else in this class reads them.
        /// </summary>
        private Dictionary<string, TimeSpan> testsDurationTimeSpanDictionary = new Dictionary<string, TimeSpan>();

        #region AccessProperties
        public int AlgorithmThreshold
        {
            get { return algorithmThreshold; }
            set { algorithmThreshold = value; }
        }

        public Dictionary<string, TimeSpan> TestsDurationTimeSpanDictionary
        {
            get { return testsDurationTimeSpanDictionary; }
            set { testsDurationTimeSpanDictionary = value; }
        }

        private bool useOnlyCoveredMutants = false;
        public bool UseOnlyCoveredMutants
        {
            get { return useOnlyCoveredMutants; }
            set { this.useOnlyCoveredMutants = value; }
        }

        private bool useOnlyValidMutants = false;
        public bool UseOnlyValidMutants
        {
            get { return useOnlyValidMutants; }
            set { this.useOnlyValidMutants = value; }
        }

        private bool useOnlyNonequivalentMutants = false;
        public bool UseOnlyNonequivalentMutants
        {
            get { return useOnlyNonequivalentMutants; }
            set { this.useOnlyNonequivalentMutants = value; }
        }

        /// <summary>
        /// Progress settings copied into MinimumFinderManager, and only when
        /// BackgroundSupportInterval is true.
        /// </summary>
        public int BackgroundIntervalForSingleTest = 100;
        public int BackgroundValueForIntervalBegin = 0;
        public bool BackgroundSupportInterval = false;

        private int algorithmThreshold = 15;

        #endregion

        #region privateProperties
        /// <summary>
        /// Flag values used for the last recalculateTotalDict, compared by TotalDict to decide
        /// whether the cache is stale.
        /// </summary>
        private bool prevUseOnlyValidMutants = false;
        private bool prevUseOnlyCoveredMutants = false;
        private bool prevUseOnlyNonequivalentMutants = false;
        #endregion
		
		


        /// <summary>
        /// Greedy set cover: repeatedly takes the test killing the most still-uncovered mutants and
        /// records only those mutants under it. totalMutants counts every input mutant.
        /// killedMutants counts each mutant at most once, because a covered mutant is removed from
        /// every test's set.
        /// </summary>
        private Dictionary<string, List<string>> findModelTestSet(Dictionary<DiagnosticMutant, Dictionary<string, bool>> allMutantsWithTestsResultDict, out double totalMutants, out double killedMutants)
        {
            Dictionary<string, List<string>> results = new Dictionary<string, List<string>>();
            totalMutants = 0;
            killedMutants = 0;
            totalMutants = allMutantsWithTestsResultDict.Count;
            Dictionary<string, List<string>> mutationTestsListDict = new Dictionary<string, List<string>>();
            foreach (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> diagnosticMutTestResults in allMutantsWithTestsResultDict)
            {
                // Mutants are keyed by ToString, so two input mutants with the same text make Add
                // throw. A mutant absent from TotalDict makes the lookup throw.
                mutationTestsListDict.Add(diagnosticMutTestResults.Key.ToString(), killableTestsForMutant(diagnosticMutTestResults.Key.ToString()));
            }
            testsStrength = new Dictionary<string, HashSet<string>>();
            foreach (KeyValuePair<string, List<string>> item in  mutationTestsListDict)
            {
                foreach (string test in item.Value)
                {
                    if (!testsStrength.ContainsKey(test))
                    {
                        testsStrength.Add(test, new HashSet<string>());
                    }
                    testsStrength[test].Add(item.Key);
                }
            }

            testsList = testsStrength.Keys.ToList();


            // ToDictionary copies references to the HashSets in testsStrength, so the removals
            // below also empty testsStrength's sets.
            Dictionary<string, HashSet<string>> sortedTestStrenghtDictionary = testsStrength.OrderByDescending(k => k.Value.Count).ToDictionary(k => k.Key, k => k.Value);
            while (sortedTestStrenghtDictionary.Count > 0)
            {
                List<string> testsKeyToRemoveList = new List<string>();
                List<string> mutToRemoveList = new List<string>();
                // Ties go to the first tied entry in enumeration order. Example: t1{m1,m2,m3},
                // t2{m3,m4}, t3{m4} picks t1 and then, with t2 and t3 both at {m4}, picks t2,
                // giving t1:[m1,m2,m3], t2:[m4] and killedMutants 4.
                KeyValuePair<string, HashSet<string>> actualKVPTest = sortedTestStrenghtDictionary.OrderByDescending(k => k.Value.Count).First();
                results.Add(actualKVPTest.Key, new List<string>());
                foreach (string mut in actualKVPTest.Value)
                {
                    killedMutants++;
                    mutToRemoveList.Add(mut);
                    results[actualKVPTest.Key].Add(mut);
                }
                // The chosen test's own set holds all of these mutants, so it drops to zero here
                // and is removed, which keeps it from being picked twice and lets the loop end.
                foreach (string mut in mutToRemoveList)
                {
                    foreach (KeyValuePair<string, HashSet<string>> t in sortedTestStrenghtDictionary)
                    {
                        if (t.Value.Contains(mut))
                        {
                            t.Value.Remove(mut);
                            // Tests left with no uncovered mutants are removed, so every remaining
                            // entry still adds coverage.
                            if (t.Value.Count == 0)
                                testsKeyToRemoveList.Add(t.Key);
                        }
                    }
                }
                foreach (string key in testsKeyToRemoveList)
                {
                    sortedTestStrenghtDictionary.Remove(key);
                }
            }
            return results;
        }

        /// <summary>
        /// metoda znajdywania minimalnego zbioru testów w oparciu o ilość zbitych mutantów.
        /// </summary>
        private List<Dictionary<string, List<string>>> findModelTestSetNew(Dictionary<DiagnosticMutant, Dictionary<string, bool>> allMutantsWithTestsResultDict, out double totalMutants, out double killedMutants, int maxTestCases)
        {
            Dictionary<string, List<string>> results = new Dictionary<string, List<string>>();
            totalMutants = 0;
            killedMutants = 0;
            // totalMutants counts every input mutant, including ones that no test kills.
            totalMutants = allMutantsWithTestsResultDict.Count;
            Dictionary<string, List<string>> mutationTestsListDict = new Dictionary<string, List<string>>();
            foreach (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> diagnosticMutTestResults in allMutantsWithTestsResultDict)
            {
                mutationTestsListDict.Add(diagnosticMutTestResults.Key.ToString(), killableTestsForMutant(diagnosticMutTestResults.Key.ToString()));
            }
            testsStrength = new Dictionary<string, HashSet<string>>();


            foreach (KeyValuePair<string, List<string>> item in mutationTestsListDict)
            {
                foreach (string test in item.Value)
                {
                    if (!testsStrength.ContainsKey(test))
                    {
                        testsStrength.Add(test, new HashSet<string>());
                    }
                    testsStrength[test].Add(item.Key);
                }
            }

            List<string> operationalesMutants = new List<string>();
            // Only these mutants become columns of the test-by-mutant table handed to
            // MinimumFinderManager.
            operationalesMutants = mutationTestsListDict.Where(k => k.Value.Count > 0).Select(k => k.Key).ToList();// usuwanie mutantów, które nie są zbijalne przez żaden test


            testsList = testsStrength.Keys.ToList();


            Dictionary<string, HashSet<string>> sortedTestStrenghtDictionary = testsStrength.OrderByDescending(k => k.Value.Count).ToDictionary(k => k.Key, k => k.Value);

            // One row per test, with one bool per operational mutant in operationalesMutants
            // order. For example, t1 killing m1 and m2 and t2 killing m2 gives t1 [true,true] and
            // t2 [false,true].
            Dictionary<string, List<bool>> testMutantTab = new Dictionary<string, List<bool>>();
            List<bool> mutTestTabLin;
            foreach (string testID in testsList)
            {
                mutTestTabLin = new List<bool>();
                foreach (string mutID in operationalesMutants)
                {
                    if (mutationTestsListDict.ContainsKey(mutID) && mutationTestsListDict[mutID].Contains(testID))
                        mutTestTabLin.Add(true);
                    else
                        mutTestTabLin.Add(false);
                }
                testMutantTab.Add(testID, mutTestTabLin);
            }
			
			

            // The manager receives the table, the column order and the worker. Each test set it
            // returns is a list of test names that are keys of testMutantTab.
            MinimumFinderManager mfm = new MinimumFinderManager(testMutantTab, operationalesMutants, actualBackgroundWorker);
            mfm.BackgroundSupportInterval = this.BackgroundSupportInterval;
            if (this.BackgroundSupportInterval)
            {
                mfm.BackgroundIntervalForSingleTest = this.BackgroundIntervalForSingleTest;
                mfm.BackgroundValueForIntervalBegin = this.BackgroundValueForIntervalBegin;
            }
            List<List<string>> returnList = new List<List<string>>();
            // algorithmThreshold is passed as MaxTestsSets for both find overloads.
            mfm.MaxTestsSets = this.algorithmThreshold;
            if (maxTestCases == int.MaxValue)
                returnList = mfm.find();//szukanie kilku
            else
                returnList = mfm.find(maxTestCases);//szukanie takich które mają dokładnie tyle testów ile przekażemy jako parametr





            List<Dictionary<string, List<string>>> returnValue = new List<Dictionary<string, List<string>>> ();
            foreach (List<string> testSet in returnList)
            {
                Dictionary<string, List<string>> callBackValue = new Dictionary<string, List<string>>();
                foreach (string key in testSet)
                {
                    // Each chosen test is listed with all mutants it kills, not only the ones no
                    // other test in the set covers.
                    callBackValue.Add(key, testsStrength[key].ToList());
                }
                returnValue.Add(callBackValue);
            }
            return returnValue;
        }

        //zapis tablicy wystąpień mutantów do pliku
        private void saveToFile(List<string> canBeKilledMutantsList, Dictionary<string, List<bool>> testMutantTab)
        {
            // Builds a semicolon-separated table: a header row of mutant IDs after an empty first
            // cell, then one row per test with a True or False cell per mutant.
            StringBuilder sb = new StringBuilder();
            sb.Append(";");
            foreach (string key in canBeKilledMutantsList)
            {
                sb.Append(key + ";");
            }
            sb.AppendLine();
            foreach (KeyValuePair<string, List<bool>> item in testMutantTab)
            {
                sb.Append(item.Key + ";");
                foreach (bool value in item.Value)
                {
                    sb.Append(value.ToString() + ";");
                }
                sb.AppendLine();
            }


            // The file name comes from the current long date plus the hour, minute and second run
            // together, so two calls within the same second pick the same name.
            TextWriter tw = new StreamWriter(@"C:\Users\ExampleUser\Documents\mgr\10Z\MutantyTesty\MinTestSetFinder-daneWejściowe\"
                + System.DateTime.Now.ToLongDateString() + "_" + System.DateTime.Now.Hour + System.DateTime.Now.Minute + System.DateTime.Now.Second + ".csv");

            tw.WriteLine(sb.ToString());
            tw.Close();
        }

        //zwraca listę testów dla zadanego mutanta
        public List<string> killableTestsForMutant(string mutID)
        {
            List<string> return_value = new List<string>();
            // Takes the first TotalDict entry whose ToString equals mutID and returns every test
            // key recorded for it, whatever its bool value. First throws when no entry matches.
            Dictionary<string, bool> coveringTestsMutForMut = TotalDict.Where(n => n.Key.ToString() == mutID).Select(n => n.Value).First();
            return coveringTestsMutForMut.Keys.ToList();
        }

        /// <summary>
        /// Returns true after replacing testsDurationTimeSpanDictionary and totalDict from the
        /// file. Returns false after logging when opening, deserializing or reading the content
        /// fails.
        /// </summary>
        internal bool LoadData(string fileName)
        {
            try
            {
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    // MutFileBinder is set as the formatter's Binder, so it resolves the type
                    // names stored in the file.
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new MutFileBinder() };

                    // A stream holding some other type gives null through the as cast, and the
                    // next line's field access then throws into the catch below.
                    MutFileContentClass loadData = bf.Deserialize(fs) as MutFileContentClass;

                    testsDurationTimeSpanDictionary = loadData.testsDurationTimeSpanDictionary;
                    totalDict = loadData.totalDict;
                }
            }
            catch (Exception e)
            {
                Utilities.LogException(e);
                return false;
            }

            return true;
        }
    }
}
