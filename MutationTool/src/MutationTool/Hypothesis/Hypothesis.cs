using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using MutationTool.Operator;
using MutationTool.MutationManager.Hypothesis;
using System.Collections;

namespace MutationTool.Hypothesis
{
    /// <summary>
    /// Base class of Hypothesis intended for making checking phase: Construct if specific approach are suitable or no.
    /// It's a processing bridge between gui and back-end.
    /// Contains logic on creating reports and analysis score
    /// </summary>
    public class Hypothesis
    {
        int mutantsCountUsedInAnalysis = 0;
        protected HypothesisReport report;
        protected MinTestSetFinder mtsf = new MinTestSetFinder();
        /// <summary>
        /// Used in @MutationTool.MutationManager.Hypothesis.MinTestSetFinder
        /// Array of sets where key is name of set and value is a list of mutants representing the set
        /// </summary>
        protected List<Dictionary<string, List<string>>> minTestSet = new List<Dictionary<string, List<string>>>();

        /// <summary>
        /// List of source code for report generation
        /// </summary>
        IList hipoPages = new ArrayList();

        /// <summary>
        /// Used in report generation
        /// </summary>
        protected string testingTool = "";
        /// <summary>
        /// Creation and managing of muattants
        /// </summary>
        protected MutantsProcessor mp = new MutantsProcessor();

        protected string reportFilename = "";

        /// <summary>
        /// All mutant that could be killed by selected minimal test case sets
        /// Used when all test cases are tested with specific minimum set
        /// </summary>
        protected List<String> killedMutantsWithMinTestsSet = new List<String>();
        /// <summary>
        /// All mutant that could be killed by all test cases
        /// Used when all test cases are tested
        /// </summary>
        protected List<String> killedMutantsWithAllTests = new List<String>();

        protected string projectName = "";
        int selectedMinTestSetIdx = 0;

        /// <summary>
        /// Minimal test set finder used
        /// </summary>
        public MinTestSetFinder Mtsf
        {
            get { return mtsf; }
            set { mtsf = value; }
        }
        /// <summary>
        /// Used to detect how score could be changed during analysis
        /// </summary>
        public int MutantsCountUsedInAnalysis
        {
            get { return mutantsCountUsedInAnalysis; }
            set { mutantsCountUsedInAnalysis = value; }
        }
        /// <summary>
        /// Name of the project
        /// </summary>
        public string ProjectName
        {
            get { return projectName; }
            set { projectName = value; }
        }
        /// <summary>
        /// Report of the hypothesis
        /// </summary>
        public HypothesisReport Report
        {
            get { return report; }
            set { report = value; }
        }
        /// <summary>
        /// Index of the selected minimum test set
        /// </summary>
        public int SelectedMinTestSetIdx
        {
            get { return selectedMinTestSetIdx; }
            set { selectedMinTestSetIdx = value; }
        }
        /// <summary>
        /// Returns list of mutants that were killeb by all test set
        /// </summary>
        public List<String> KilledMutantsWithAllTests
        {
            get { return killedMutantsWithAllTests; }
            set { killedMutantsWithAllTests = value; }
        }
        /// <summary>
        /// Returns list of mutants that were killeb by selected test set
        /// </summary>
        public List<String> KilledMutantsWithMinTestsSet
        {
            get { return killedMutantsWithMinTestsSet; }
            set { killedMutantsWithMinTestsSet = value; }
        }
        /// <summary>
        /// Returns selected test tool like "NUNIT"
        /// </summary>
        public string TestingTool
        {
            get { return testingTool; }
            set { testingTool = value; }
        }
        /// <summary>
        /// Returns instance of MutantsProcessor
        /// </summary>
        public MutantsProcessor Mp
        {
            get { return mp; }
            set { mp = value; }
        }
        /// <summary>
        /// Returns collection of source code
        /// </summary>
        public IList HipoPages
        {
            get { return hipoPages; }
            set { hipoPages = value; }
        }
        private List<AbstractOperator> objectOperators;
        public List<AbstractOperator> ObjectOperators
        {
            get { return objectOperators; }
            set { objectOperators = value; }
        }
        private List<AbstractOperator> standardOperators;
        public List<AbstractOperator> StandardOperators
        {
            get { return standardOperators; }
            set { standardOperators = value; }
        }

        /// <summary>
        /// The base version throws, so every concrete approach has to provide its own report
        /// generation.
        /// </summary>
        public virtual bool GenerateCompleteReport(BackgroundWorker worker)
        {
            throw new NotImplementedException();
        }

        public string ReportFileName
        {
            get { return reportFilename; }
            set { reportFilename = value; }
        }

        /// <summary>
        /// The out count is meant to feed MutantsCountUsedInAnalysis. The base version throws, so
        /// derived approaches must override it.
        /// </summary>
        public virtual List<Dictionary<string, List<String>>> GenerateMinTestSet(MinTestSetFindType type, out int mutantsCountUsedInAnalysis)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Calculate score for selected mutation operator from selected minimum test set
        /// Sets some mutant to killedMutantsWithMinTestsSet
        /// </summary>
        /// <param name="muOpName">Mutation operator to be analysed</param>
        /// <returns>non zero value if positive</returns>
        public double TestSelectedOpWithSelectedMinTestSet(string muOpName)
        {
            int killableMutantsCount = 0;
            double killedMutantsCount = 0;
            var killableMutantsNames = new Dictionary<string, List<string>>(); //mutants killable by some tests
            // Replaced on every call, so the list only reflects the most recent scoring call.
            killedMutantsWithMinTestsSet = new List<string>(); 

            // An empty minTestSet returns 0 before any counting, and killedMutantsWithMinTestsSet
            // stays empty.
            if (minTestSet.Count == 0)
                return 0;
            // Keeps only the TotalDict entries whose key Name equals muOpName exactly. The scan
            // below therefore scores a single mutation operator.
            var onlyMuOpTotalDict = mtsf.TotalDict.Where(k => k.Key.Name == muOpName).ToDictionary(k => k.Key, k => k.Value);

            foreach (var mut1 in onlyMuOpTotalDict)
            {
                // Only mutants whose Name has at most three characters are counted. Longer names
                // are left out of both the killable count and the killed count, so they never
                // affect the score.
                if (mut1.Key.Name.Length > 3) continue;
                // Dictionary.Add throws if two TotalDict keys give the same ToString() text.
                // Mutant keys must stay unique as strings.
                killableMutantsNames.Add(mut1.Key.ToString(), mtsf.killableTestsForMutant(mut1.Key.ToString()));
            }
            foreach (var mut1 in killableMutantsNames)
            {
                // Every remaining mutant raises the denominator, including those with an empty
                // killable-test list. Those mutants lower the score. For example, 3 killed out of
                // 4 entries gives 0.75, even if one of the 4 had no killing test.
                killableMutantsCount++;
                if (mut1.Value.Count > 0)
                {
                    // selectedMinTestSetIdx must be a valid index into minTestSet, or this throws.
                    // Only the test names (the keys) are matched; the mutant lists in the values
                    // are not read.
                    foreach (string testName in minTestSet[selectedMinTestSetIdx].Keys)
                    {
                        if (mut1.Value.Contains(testName))
                        {
                            killedMutantsWithMinTestsSet.Add(mut1.Key);
                            killedMutantsCount += 1;
                            // The break makes each mutant count once, however many tests in the
                            // set can kill it.
                            break;
                        }
                    }
                }

            }
            // Dividing a double by an int keeps a fractional result. If every operator mutant is
            // skipped by the name-length filter, or none has this operator name, the divisor is
            // zero and the result is NaN, not an exception.
            return killedMutantsCount / killableMutantsCount;
        }
        /// <summary>
        /// Calculate score for all mutants from selected minimum test set
        /// Sets killedMutantsWithMinTestsSet
        /// </summary>
        /// <returns>non zero value if positive</returns>
        public double TestAllWithSelectedMinTestSet(out int testCasesCount, out int allMutantsCount, out int killedMutantsCount)
        {
            testCasesCount = 0;
            allMutantsCount = 0;
            killedMutantsCount = 0;
            int killableMutantsCount = 0;
            double killedMutantsCountD = 0;
            var killableMutantsNames = new Dictionary<string, List<string>>(); //mutants killable by some tests
            killedMutantsWithMinTestsSet = new List<string>(); 

            // testCasesCount is set before the empty check, so with no sets it leaves as 0
            // together with the other outputs.
            testCasesCount = minTestSet.Count == 0 ? 0 : minTestSet[selectedMinTestSetIdx].Count;

            if (minTestSet.Count == 0)
                return 0;
            foreach (var mut1 in mtsf.TotalDict)
            {
                if (mut1.Key.Name.Length > 3) continue;
                killableMutantsNames.Add(mut1.Key.ToString(), Mtsf.killableTestsForMutant(mut1.Key.ToString()));
            }
            foreach (var mut1 in killableMutantsNames)
            {
                killableMutantsCount++;
                if (mut1.Value.Count > 0)
                {
                    foreach (string testName in minTestSet[selectedMinTestSetIdx].Keys)
                    {
                        if (mut1.Value.Contains(testName))
                        {
                            killedMutantsWithMinTestsSet.Add(mut1.Key);
                            killedMutantsCountD += 1;
                            break;
                        }
                    }
                }

            }
            // Counts only mutants that passed the name-length filter, not every key in TotalDict.
            allMutantsCount = killableMutantsCount;
            killedMutantsCount = (int)killedMutantsCountD;
            // Returns NaN when no mutant passes the filter, since 0.0 / 0 gives NaN in floating
            // point.
            return killedMutantsCountD / killableMutantsCount;
        }

        /// <summary>
        /// Calculate score for all selected mutant operator from selected minimum test set
        /// </summary>
        /// <returns></returns>
        public double TestAllWithMinTestSet()
        {
            int killableMutantsCount = 0;
            double killedMutantsCount = 0;
            var killableMutantsNames = new Dictionary<string, List<string>>(); //mutants killable by some tests
            killedMutantsWithMinTestsSet = new List<string>(); 

            if (minTestSet.Count == 0)
                return 0;
            foreach (var mut1 in mtsf.TotalDict)
            {
                if (mut1.Key.Name.Length > 3) continue;
                killableMutantsNames.Add(mut1.Key.ToString(), Mtsf.killableTestsForMutant( mut1.Key.ToString()));
            }
            foreach (var mut1 in killableMutantsNames)
            {
                killableMutantsCount++;
                if (mut1.Value.Count > 0)
                {
                    foreach (string testName in minTestSet[selectedMinTestSetIdx].Keys)
                    {
                        if (mut1.Value.Contains(testName))
                        {
                            killedMutantsWithMinTestsSet.Add(mut1.Key);
                            killedMutantsCount += 1;
                            break;
                        }
                    }
                }

            }
            return killedMutantsCount / killableMutantsCount;
        }

        /// <summary>
        /// Scores all filtered mutants against a caller-given list of names instead of a stored
        /// minimum set. The ratio is killed over counted mutants. It also overwrites
        /// killedMutantsWithMinTestsSet.
        /// </summary>
        public double TestAllWithAnyTestSet(List<String> mutList)
        {
            int killableMutantsCount = 0;
            double killedMutantsCount = 0;
            var killableMutantsNames = new Dictionary<string, List<string>>(); //mutants killable by some tests
            killedMutantsWithMinTestsSet = new List<string>(); 

            foreach (var mut1 in mtsf.TotalDict)
            {
                if (mut1.Key.Name.Length > 3) continue;
                killableMutantsNames.Add(mut1.Key.ToString(), mtsf.killableTestsForMutant( mut1.Key.ToString()));
            }
            foreach (var mut1 in killableMutantsNames)
            {
                killableMutantsCount++;
                if (mut1.Value.Count > 0)
                {
                    foreach (string mutant in mutList)
                    {
                        // Each entry of mutList is compared against the names of tests able to
                        // kill the mutant, so the list must hold test names for anything to match.
                        if (mut1.Value.Contains(mutant))
                        {
                            killedMutantsWithMinTestsSet.Add(mut1.Key);
                            killedMutantsCount += 1;
                            break;
                        }
                    }
                }

            }
            return killedMutantsCount / killableMutantsCount;
        }

        /// <summary>
        /// Used when all test cases are tested
        /// Sets killedMutantsWithAllTests
        /// </summary>
        /// <param name="testCasesCount"></param>
        /// <param name="allMutantsCount"></param>
        /// <param name="killedMutantsCount"></param>
        /// <returns></returns>
        public double TestAllWithAllTestSet(out int testCasesCount, out int allMutantsCount, out int killedMutantsCount)
        {
            testCasesCount = 0;
            allMutantsCount = 0;
            killedMutantsCount = 0;
            // The test set is taken from the first TotalDict entry, which assumes every entry
            // holds the same tests. First() throws on an empty TotalDict.
            testCasesCount = mtsf.TotalDict.First().Value.Count;
            double killableMutantsCount = 0;
            killableMutantsCount = 0;
            double killedMutantsCountD = 0;
            var killableMutantsNames = new Dictionary<string, List<string>>(); //mutants killable by some tests
            // Only this method writes killedMutantsWithAllTests. The min-set methods leave it
            // alone.
            killedMutantsWithAllTests = new List<string>(); 

            foreach (var mut1 in mtsf.TotalDict)
            {
                if (mut1.Key.Name.Length > 3) continue;
                killableMutantsNames.Add(mut1.Key.ToString(), mtsf.killableTestsForMutant( mut1.Key.ToString()));
            }
            foreach (var mut1 in killableMutantsNames)
            {
                killableMutantsCount++;
                if (mut1.Value.Count > 0)
                {
                    // Every test in that first entry counts as part of the full set, so a mutant
                    // is killed if any test able to kill it appears there.
                    foreach (string testName in mtsf.TotalDict.First().Value.Keys)
                    {
                        if (mut1.Value.Contains(testName))
                        {
                            killedMutantsWithAllTests.Add(mut1.Key);
                            killedMutantsCountD += 1;
                            break;
                        }
                    }
                }

            }
            allMutantsCount = (int)killableMutantsCount;
            killedMutantsCount = (int)killedMutantsCountD;
            return killedMutantsCountD / killableMutantsCount;
        }


        /// <summary>
        /// Calculate time for mutants creation and code creation.
        /// Time parameters are taken from mutation table after mutants were tested.
        /// This time parameters are set when mutation are created by operators.
        /// </summary>
        /// <param name="list">list of mutants names that created specifie time</param>
        /// <param name="tsCreateMutant">Output sum of mutants creation times</param>
        /// <param name="tsCreateCode"> Output sum of codes creation times</param>
        /// <returns>Not in use</returns>
        protected bool calculateTime(List<string> list, out TimeSpan tsCreateMutant, out TimeSpan tsCreateCode)
        {
            tsCreateMutant = new TimeSpan();
            tsCreateCode = new TimeSpan();
            foreach (var mut1 in mtsf.TotalDict.Keys)
            {
                // Matching uses ToString() of each TotalDict key, the same text used as keys in
                // the scoring dictionaries, so lists produced by those methods can be passed in.
                if (list.Contains(mut1.ToString()))
                {
                    // A mutant is summed only when CodeCreationTime has a value.
                    // MutantCreationTime is then cast unchecked, so it must also be set whenever
                    // CodeCreationTime is.
                    if (mut1.CodeCreationTime != null)
                    {
                        TimeSpan timeSpan = (TimeSpan)mut1.CodeCreationTime;
                        tsCreateCode = tsCreateCode.Add(timeSpan);
                        timeSpan = (TimeSpan)mut1.MutantCreationTime;
                        tsCreateMutant = tsCreateMutant.Add(timeSpan);
                    }
                }
            }
            // Always returns true, so callers learn nothing from the result.
            return true;
        }
        /// <summary>
        /// Returns previously generated minimum test sets.
        /// </summary>
        /// <returns></returns>
        internal List<Dictionary<string, List<String>>> GetPrevGeneratedMinTestSet()
        {
            // Returns the stored list itself, not a copy, so changes made by callers affect later
            // scoring.
            return minTestSet;
        }

        /// <summary>
        /// Calculate time of test execution for a list of tests.
        /// </summary>
        /// <param name="testNames">list of tests names</param>
        /// <param name="tsTestExecutionTime">Total time of test execution</param>
        protected void calculateTestExecutionTimeForTestsList(List<string> testNames, out TimeSpan tsTestExecutionTime)
        {
            var dictionary = mtsf.TestsDurationTimeSpanDictionary;
            tsTestExecutionTime = new TimeSpan();
            foreach (string testname in testNames)
            {
                // Every name must exist in TestsDurationTimeSpanDictionary, or the indexer throws
                // KeyNotFoundException. A name listed twice is added twice.
                tsTestExecutionTime = tsTestExecutionTime.Add(dictionary[testname]);
            }
        }
        /// <summary>
        /// Calculate time of test execution for a list of tests.
        /// </summary>
        /// <param name="dictionary">Dictionary of test names and execution times</param>
        /// <param name="tsTestExecutionTime">Total time of test execution</param>
        protected void calculateTestExecutionTime(Dictionary<string, TimeSpan> dictionary, out TimeSpan tsTestExecutionTime)
        {
            tsTestExecutionTime = new TimeSpan();
            foreach (TimeSpan timeSpan in dictionary.Values)
            {
                // The sum covers every value in the dictionary. An empty dictionary gives
                // TimeSpan.Zero.
                tsTestExecutionTime = tsTestExecutionTime.Add(timeSpan);
            }
        }
    }
}
