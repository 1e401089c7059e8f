/*
 * Runs the selective-mutation analysis. It chooses which operators' mutants feed a
 * minimal-test-set search, then builds a report that compares the test sets it finds. Operator
 * choice has two modes held in shared fields. Most-popular mode ranks operators by how many
 * mutants in mtsf.TotalDict carry their name and drops the top mutantsToOmited entries. Free mode
 * uses activeOperatorsForFreeMode, which is filled from checked lists or by the leave-one-out
 * reports. GenerateMinTestSet filters mutants by the active names and passes them to
 * Mtsf.findMinTestSets. GenerateCompleteReport writes an overview, then three looping reports that
 * change those shared fields as they go, so they must be set again before later use.
 */
using MutationTool.MutationManager;
using MutationTool.MutationManager.Hypothesis;
using MutationTool.Operator;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TestWizard;

namespace MutationTool.Hypothesis.H1
{
    /// <summary>
    /// Extends Hypothesis; mtsf and Mtsf, StandardOperators, ObjectOperators, HipoPages, report,
    /// reportFilename, minTestSet and the Test and calculate helpers used below are inherited from
    /// it.
    /// </summary>
    public class H1 : Hypothesis
    {
        /// <summary>
        /// Operators added through addOperator, one per Name; the SelectedOperators getter hands
        /// out this same list.
        /// </summary>
        private List<AbstractOperator> selectedOperators = new List<AbstractOperator>();
        private String actualProject = "";
        private String mutatedCodePath = "";
        private String mutantDirectory = "";
        /// <summary>
        /// Number of top-ranked operators that most-popular selection drops; 0 keeps every
        /// operator. The report loops overwrite it with their row index.
        /// </summary>
        private int mutantsToOmited = 0;
        private String testProjectFolder = "";
        private String testFile = "";
        private String minTestSetFinderDirectory = "";

        private bool mostPopularDone = false;
        /// <summary>
        /// Scratch map from operator name to mutant count, rebuilt and then consumed by
        /// fillMostPopularOpList, which marks each picked entry -1.
        /// </summary>
        private Dictionary<String, int> mutOpStatistic = new Dictionary<string, int>();
        /// <summary>
        /// Operator names ordered from most to fewest mutants; rebuilt on every most-popular
        /// selection.
        /// </summary>
        private List<String> mostPopularOperators = new List<string>();

        private List<String> mutantsDirs = new List<string>();

        private int totalMutants = 0;
        private List<String> selectiveTestResultFiles = new List<string>();
        private List<String> selectiveTestCasesList = new List<string>();
        private List<String> selectiveMutantsList = new List<string>();

        /// <summary>
        /// When true getActiveOperators returns activeOperatorsForFreeMode, otherwise the
        /// popularity ranking minus its top mutantsToOmited entries.
        /// </summary>
        private bool freeMutantsSelectionMode = false;
        /// <summary>
        /// The getter and getActiveOperatorsForFreeMode return this list itself, so a caller that
        /// edits what it receives changes the live selection.
        /// </summary>
        private List<String> activeOperatorsForFreeMode = new List<string>();


        public List<string> ActiveOperatorsForFreeMode
        {
            get { return activeOperatorsForFreeMode; }
            set { activeOperatorsForFreeMode = value; }
        }

        public bool FreeMutantsSelectionMode
        {
            get { return freeMutantsSelectionMode; }
            set { freeMutantsSelectionMode = value; }
        }

        public List<String> SelectiveTestResultFiles
        {
            get { return selectiveTestResultFiles; }
            set { selectiveTestResultFiles = value; }
        }

        public List<String> SelectiveTestCasesList
        {
            get { return selectiveTestCasesList; }
            set { selectiveTestCasesList = value; }
        }

        public List<String> SelectiveMutantsList
        {
            get { return selectiveMutantsList; }
            set { selectiveMutantsList = value; }
        }


        public String MinTestSetFinderDirectory
        {
            get { return minTestSetFinderDirectory; }
            set { minTestSetFinderDirectory = value; }
        }

        /// <summary>
        /// Rebuilt on each read. Each subdirectory of mutantDirectory is kept only if its operator
        /// name is currently active. That name is the text after the last '_' in the path, with
        /// trailing digits stripped, so a folder ending in _XYZ12 yields XYZ. An empty
        /// mutantDirectory gives an empty list.
        /// </summary>
        public List<String> MutantsDirs
        {
            get
            {
                Debug.Assert(false);
                mutantsDirs = new List<string>();
                if (mutantDirectory == "")
                    return mutantsDirs;
                List<String> activeOperators = ToAnalyseOperators;
                // Directory.GetDirectories throws DirectoryNotFoundException if mutantDirectory
                // does not exist.
                String[] tmpDirs = Directory.GetDirectories(mutantDirectory);
                foreach (String dir in tmpDirs)
                {
                    String[] split = dir.Split(new char[] { '_' });
                    String operatorName = split[split.Length - 1];

                    // The length check stops an all-digit segment at an empty string instead of
                    // indexing below zero.
                    while (operatorName.Length > 0 && operatorName[operatorName.Length - 1] >= '0' && operatorName[operatorName.Length - 1] <= '9')
                    {
                        operatorName = operatorName.Remove(operatorName.Length - 1);
                    }
                    if (activeOperators.Contains(operatorName))
                    {
                        mutantsDirs.Add(dir);
                    }
                }
                return mutantsDirs;
            }
        }
        public String TestFile
        {
            get { return testFile; }
            set { testFile = value; }
        }
        public String TestProjectFolder
        {
            get { return testProjectFolder; }
            set { testProjectFolder = value; }
        }

        /// <summary>
        /// Recomputed on every read; in most-popular mode that re-ranks all operators from
        /// TotalDict.
        /// </summary>
        public List<String> ToAnalyseOperators
        {
            get { return getActiveOperators(); }
        }

        /// <summary>
        /// Write-only; setting it changes which operators most-popular mode returns.
        /// </summary>
        public int MutantsToOmited
        {
            set { mutantsToOmited = value; }
        }

        public String MutantDirectory
        {
            get { return mutantDirectory; }
            set { mutantDirectory = value; }
        }

        public String MutatedCodePath
        {
            get { return mutatedCodePath; }
            set { mutatedCodePath = value; }
        }

        public String ActualProject
        {
            get { return actualProject; }
            set { actualProject = value; }
        }

        /// <summary>
        /// Returns the live list, so changes made through it affect later addOperator and
        /// removeOperator calls.
        /// </summary>
        public List<AbstractOperator> SelectedOperators
        {
            get
            {
                return selectedOperators;
            }
        }


        /// <summary>
        /// Starts in most-popular mode, with the selective-mutation template as the report file
        /// name.
        /// </summary>
        public H1()
            : base()
        {
            freeMutantsSelectionMode = false;
            reportFilename = "\\SelectiveMutationTemplate.xlsx";
        }

        /// <summary>
        /// Adds three wizard pages in this order: operator choice, minimal test set and test-all.
        /// All three share the same header, and the last two are given this instance.
        /// </summary>
        internal void AddPages()
        {
            ChooseOperatorsPage chooseOperatorsPage1 = new ChooseOperatorsPage();
            chooseOperatorsPage1.changeHeader("Selective mutation", "Reduction in the number of mutants by reducing the number of mutation operators applied.");
            HipoPages.Add(chooseOperatorsPage1);
            MinTestSetPage MinTestSetPage1 = new MinTestSetPage(this);
            MinTestSetPage1.changeHeader("Selective mutation", "Reduction in the number of mutants by reducing the number of mutation operators applied.");
            HipoPages.Add(MinTestSetPage1);

            TestAllPage TestAllPage1 = new TestAllPage(this);
            TestAllPage1.changeHeader("Selective mutation", "Reduction in the number of mutants by reducing the number of mutation operators applied.");
            HipoPages.Add(TestAllPage1);

        }

        /// <summary>
        /// An operator whose Name is already present is ignored, so the list holds one entry per
        /// name.
        /// </summary>
        public void addOperator(AbstractOperator op)
        {
            foreach (AbstractOperator tmp in selectedOperators)
            {
                if (tmp.Name == op.Name)
                    return;
            }
            selectedOperators.Add(op);
        }
        /// <summary>
        /// Stops after the first entry whose Name matches.
        /// </summary>
        public void removeOperator(AbstractOperator op)
        {
            foreach (AbstractOperator tmp in selectedOperators)
            {
                if (tmp.Name == op.Name)
                {
                    selectedOperators.Remove(op);
                    return;
                }
            }
        }

        /// <summary>
        /// Ranks every standard and object operator by how many TotalDict mutants carry its name
        /// and stores the names in mostPopularOperators. Operators with zero mutants are still
        /// ranked, after all others. Dictionary.Add throws ArgumentException if a name occurs in
        /// both operator lists.
        /// </summary>
        private void fillMostPopularOpList()
        {
            mutOpStatistic.Clear();
            mostPopularOperators.Clear();
            // Keys are copied once so that both operator loops scan the same array.
            DiagnosticMutant[] allMutants = mtsf.TotalDict.Keys.ToArray();
            foreach (AbstractOperator op in this.StandardOperators)
            {
                int tmpCount = 0;
                foreach (DiagnosticMutant mut in allMutants)
                {
                    // A mutant is counted for the operator it is named after; the original
                    // project's entry (named after the solution) is no operator's.
                    if (mut.Name == op.Name)
                    {
                        tmpCount++;
                    }
                }
                mutOpStatistic.Add(op.Name, tmpCount);
            }
            foreach (AbstractOperator op in this.ObjectOperators)
            {
                int tmpCount = 0;
                foreach (DiagnosticMutant mut in allMutants)
                {
                    if (mut.Name == op.Name)
                    {
                        tmpCount++;
                    }
                }
                mutOpStatistic.Add(op.Name, tmpCount);
            }

            // Repeated maximum selection: each pass takes the highest remaining count and marks it
            // -1 so it is not picked again. Ties go to the key met first in enumeration order, and
            // a pass that finds only -1 ends the loop. With counts X=3, Y=5, Z=0 the passes give
            // Y, X, Z, then stop.
            bool done = false;
            while (!done)
            {
                String select = "";
                int max = -1;
                foreach (String s in mutOpStatistic.Keys)
                {
                    if (mutOpStatistic[s] > max)
                    {
                        max = mutOpStatistic[s];
                        select = s;
                    }
                }
                mutOpStatistic[select] = -1;
                if (max == -1)
                    done = true;
                else
                {
                    mostPopularOperators.Add(select);
                }
            }
            mostPopularDone = true;
        }


        /// <summary>
        /// Keeps the free-mode list free of repeats.
        /// </summary>
        public void addActiveoperatorForFreeMode(String opName)
        {
            if (!activeOperatorsForFreeMode.Contains(opName))
            {
                activeOperatorsForFreeMode.Add(opName);
            }
        }
        /// <summary>
        /// Missing names are ignored; a present name is removed once.
        /// </summary>
        public void removeActiveOperatorForFreeMode(String opName)
        {
            if (activeOperatorsForFreeMode.Contains(opName))
            {
                activeOperatorsForFreeMode.Remove(opName);
            }
        }

        /// <summary>
        /// Replaces the free-mode list with the display text of every checked item, first box
        /// first. A name checked in both boxes is added twice.
        /// </summary>
        internal void updateActiveoperatorsForFreeMode(CheckedListBox.CheckedItemCollection checkedItemCollection, CheckedListBox.CheckedItemCollection checkedItemCollection2)
        {
            activeOperatorsForFreeMode.Clear();

            foreach (var item in checkedItemCollection)
            {
                activeOperatorsForFreeMode.Add(item.ToString());
            }
            foreach (var item in checkedItemCollection2)
            {
                activeOperatorsForFreeMode.Add(item.ToString());
            }
        }

        /// <summary>
        /// Collects the entries of mtsf.TotalDict whose mutant Name is one of the active operators,
        /// with each mutant's per-test results, and searches them with the requested type. The
        /// result also replaces the inherited minTestSet field on every call.
        /// </summary>
        public override List<Dictionary<String, List<String>>> GenerateMinTestSet(MinTestSetFindType type, out int mutantsCountUsedInAnalysis)
        {
            minTestSet = new List<Dictionary<string, List<string>>>();
            Dictionary<String, List<String>> tests = new Dictionary<string, List<string>>();
            Dictionary<DiagnosticMutant, Dictionary<String, Boolean>> mutants = new Dictionary<DiagnosticMutant, Dictionary<string, bool>>();
            List<String> activeOperators = getActiveOperators();
            foreach (DiagnosticMutant mut in mtsf.TotalDict.Keys)
            {
                // If the active list holds a name twice, a matching mutant is added twice and
                // Dictionary.Add throws ArgumentException.
                foreach (String op in activeOperators)
                {
                    // A mutant is added for the operator it is named after, so at most once.
                    if (mut.Name == op)
                    {
                        mutants.Add(mut, mtsf.TotalDict[mut]);
                    }
                }
            }
            double allMutantsCount = 0.0;
            double killedMutantsCount = 0.0;
            // With no matching mutants the finder is skipped, and allMutantsCount stays 0.0. The
            // caller then sees zero mutants used and an empty list of test sets.
            if (mutants.Count > 0)
                minTestSet = Mtsf.findMinTestSets(mutants, out allMutantsCount, out killedMutantsCount, type);

            // The finder reports its mutant count as a double; it is truncated to int here.
            mutantsCountUsedInAnalysis = (int)allMutantsCount;
            return minTestSet;
        }

        /// <summary>
        /// Reads the flag and the lists on every call, so changing either takes effect at the next
        /// call.
        /// </summary>
        private List<String> getActiveOperators()
        {
            if (!freeMutantsSelectionMode)
            { return getActiveOperatorsForMostPopular(); }
            else
                return getActiveOperatorsForFreeMode();
        }

        private List<String> getActiveOperatorsForFreeMode()
        {
            return activeOperatorsForFreeMode;
        }
        /// <summary>
        /// Returns the popularity ranking from position mutantsToOmited onward, rebuilt from
        /// TotalDict each time. With ranking Y, X, Z and mutantsToOmited 1 it returns X, Z. A value
        /// at or above the ranking length returns an empty list. A null TotalDict returns an empty
        /// list before any ranking.
        /// </summary>
        private List<String> getActiveOperatorsForMostPopular()
        {
            List<String> toAnalyse = new List<string>();
            if (Mtsf.TotalDict == null)
                return toAnalyse;
            if (mostPopularDone)
            {
                mostPopularDone = false;
            }
            fillMostPopularOpList();
            for (int i = mutantsToOmited; i < mostPopularOperators.Count; i++)
            {
                toAnalyse.Add(mostPopularOperators[i]);
            }
            return toAnalyse;
        }

        /// <summary>
        /// Builds the full report inside one try block. Any exception is logged and returns false,
        /// and cancellation in any report loop also returns false. Report 1 runs first because it
        /// relies on most-popular mode, which reports 2 and 3 replace with free mode while they
        /// run.
        /// </summary>
        public override bool GenerateCompleteReport(BackgroundWorker worker)
        {
            try
            {
                Mtsf.ActualBackgroundWorker = worker;
                report = new CompleteReportH1(reportFilename);
                // Reset so the overview and the first report start from the full operator set,
                // whatever value or selection mode the wizard set earlier.
                mutantsToOmited = 0;
                freeMutantsSelectionMode = false;
                // Written before any changeWorksheet call; sheets 2 to 4 then get reports 1 to 3,
                // and sheet 5 the output of writeOryginalMS.
                writeOverviewInformation((report as CompleteReportH1));

                (report as CompleteReportH1).changeWorksheet(2);
                if (!generateReport1(worker, (report as CompleteReportH1)))
                {
                    return false;
                }

                (report as CompleteReportH1).changeWorksheet(3);
                if (!generateReport2(worker, (report as CompleteReportH1)))
                {
                    return false;
                }
                (report as CompleteReportH1).changeWorksheet(4);
                if (!generateReport3(worker, (report as CompleteReportH1)))
                {
                    return false;
                }

                (report as CompleteReportH1).changeWorksheet(5);
                List<String> tmpOpList = new List<string>();

                // getOpList appends only operators with at least one mutant in TotalDict, standard
                // operators first.
                getOpList(tmpOpList);

                (report as CompleteReportH1).writeOryginalMS(mtsf.TotalDict, tmpOpList);


            }
            catch (Exception e)
            {
                Utilities.LogException(e);
                return false;
            }
            // Reached only when no exception was thrown and no report loop was cancelled.
            worker.ReportProgress(100, "Report 3/3");
            return true;
        }

        /// <summary>
        /// Leave-one-out report. For each operator with mutants, free mode selects every other
        /// operator, all minimal test sets for their mutants are found, and each set is scored
        /// against all mutants. One row is written per omitted operator, keyed by its name. Free
        /// mode is switched off again only on a normal finish; a cancelled return leaves it on,
        /// with the last leave-one-out list.
        /// </summary>
        private bool generateReport2(BackgroundWorker worker, CompleteReportH1 reportH1)
        {
            List<String> opList = new List<String>();

            foreach (AbstractOperator op in this.StandardOperators)
            {
                opList.Add(op.Name);
            }
            foreach (AbstractOperator op in this.ObjectOperators)
            {
                opList.Add(op.Name);
            }
            int numOfActiveOp = opList.Count;
            freeMutantsSelectionMode = true;

            int testSetCount;

            for (int i = 0; i < numOfActiveOp; i++)
            {
                if (worker != null)
                {
                    if (worker.CancellationPending)
                        return false;
                    // Progress is the share of operators done: with 4 operators, i = 1 reports 25.
                    worker.ReportProgress((int)((double)i / numOfActiveOp * 100.0), "Report 2/3");
                }

                Mtsf.BackgroundSupportInterval = true;
                // These give Mtsf this operator's slice of the progress range. With 3 operators
                // the width is (int)33.33 = 33 and the starts are 0, 33 and 66.
                Mtsf.BackgroundIntervalForSingleTest = (int)(1.0 / numOfActiveOp * 100.0);
                Mtsf.BackgroundValueForIntervalBegin = (int)((double)i / numOfActiveOp * 100.0);

                // Operators that produced no mutants are skipped, so no row is written for them.
                // The match is on Name equality, as in selection.
                if (mtsf.TotalDict.Where(k => k.Key.Name == opList[i]).Count() == 0)
                    continue;
                prepareActiveOperatorsList(opList[i]);

                // Must follow prepareActiveOperatorsList, because the search reads the free-mode
                // list at this point.
                List<Dictionary<String, List<String>>> tmpMinSetList = GenerateMinTestSet(MinTestSetFindType.AllMinSubset, out testSetCount);
                MutantsCountUsedInAnalysis = testSetCount;
                Mtsf.BackgroundSupportInterval = false;
                List<string> execTimeList = new List<string>();

                mutantsToOmited = i;
                int meanCases = 0;
                int tmpCounter = 0;
                double meanScore = 0.0;
                // Extremes start at opposite bounds so the first set fixes both; with no sets they
                // stay at these bounds until the zero checks below.
                double minScore = double.MaxValue;
                double maxScore = double.MinValue;
                int minCases = int.MaxValue;
                int maxCases = int.MinValue;
                TimeSpan tmpMeanExecTime = new TimeSpan();
                TimeSpan minTestTime = TimeSpan.MaxValue;
                TimeSpan maxTestTime = TimeSpan.MinValue;
                TimeSpan totalExecTime = new TimeSpan();
                TimeSpan totalMutGenTime =new TimeSpan() ; 


                
                // testSetCount now holds the number of minimal sets, replacing the mutant count
                // just copied to MutantsCountUsedInAnalysis.
                testSetCount = tmpMinSetList.Count;
                foreach (Dictionary<String, List<String>> tmpMinSet in tmpMinSetList)
                {
                    // Cancellation is checked on Mtsf.ActualBackgroundWorker, which is the worker
                    // assigned in GenerateCompleteReport, not on the parameter.
                    if (Mtsf.ActualBackgroundWorker.CancellationPending)
                        return false;
                    int count = 0;
                    count = tmpMinSet.Keys.Count;
                    meanCases += count;
                    if (count > maxCases)
                        maxCases = count;
                    if (count < minCases)
                        minCases = count;
                    SelectedMinTestSetIdx = tmpCounter;
                    int testCasesCount;
                    int allMutantsCount;
                    int killedMutantsCount;
                    double score = TestAllWithSelectedMinTestSet(out testCasesCount, out allMutantsCount, out killedMutantsCount);
                    meanScore += score;
                    if (score > maxScore)
                        maxScore = score;
                    if (score < minScore)
                        minScore = score;
                    TimeSpan tmpTS;
                    // This set's execution time is computed from its test names, the dictionary
                    // keys; the running sum feeds the mean below.
                    calculateTestExecutionTimeForTestsList(tmpMinSet.Keys.ToList(), out tmpTS);
                    totalExecTime = totalExecTime.Add(tmpTS);
                    if (tmpTS > maxTestTime)
                        maxTestTime = tmpTS;
                    if (tmpTS < minTestTime)
                        minTestTime = tmpTS;
                    tmpCounter++;
                }
                // Means divide by the number of sets scored. meanCases uses integer division, so 7
                // cases over 2 sets gives 3.
                if (tmpCounter != 0)
                {
                    // Mean time is the tick total divided by the set count, so 3 s over 2 sets
                    // gives 1.5 s.
                    tmpMeanExecTime = new TimeSpan(totalExecTime.Ticks / tmpCounter);
                    meanScore = meanScore / tmpCounter;
                    meanCases = meanCases / tmpCounter;
                }
                execTimeList = new List<String>();
                // The strings in the first minimal set's values are pooled and passed to
                // calculateTime. Its two outputs replace totalMutGenTime and totalExecTime for the
                // row; the summed set times are not used after the mean.
                if (tmpMinSetList.Count > 0)
                {
                    foreach (List<String> tmpList in tmpMinSetList.First().Values)
                    {
                        execTimeList.AddRange(tmpList);
                    }
                    calculateTime(execTimeList, out totalMutGenTime, out totalExecTime);
                }
                // Milliseconds is only the 0–999 millisecond part of a TimeSpan. A zero mean, or
                // any mean that is a whole number of seconds, therefore sets min and max to the
                // mean.
                if (tmpMeanExecTime.Milliseconds == 0)
                {
                    maxTestTime = minTestTime = tmpMeanExecTime;
                }
                // With no sets the sentinel extremes are replaced by 0 so they are never written;
                // the same happens when every score is zero.
                if (meanScore == 0.0)
                {
                    maxScore = minScore = 0.0;
                }
                if (meanCases == 0)
                {
                    maxCases = minCases = 0;
                }
                // Counted for the same free-mode list that was used to find the minimal sets.
                int mutCountTmp = getMutantsCountForActiveOperators();
                reportH1.writeRowToXls(opList[i], testSetCount, minScore, meanScore, maxScore, minCases, meanCases,
                    maxCases, minTestTime, tmpMeanExecTime, maxTestTime, mutCountTmp, totalExecTime, totalMutGenTime);

            }
            freeMutantsSelectionMode = false;
            return true;
        }

        /// <summary>
        /// Fills the free-mode list with every standard and object operator name except the given
        /// one. An unknown name leaves all operators in.
        /// </summary>
        private void prepareActiveOperatorsList(String mutNameToOmit)
        {
            activeOperatorsForFreeMode.Clear();

            foreach (AbstractOperator op in this.StandardOperators)
            {
                if (op.Name != mutNameToOmit)
                    activeOperatorsForFreeMode.Add(op.Name);
            }
            foreach (AbstractOperator op in this.ObjectOperators)
            {
                if (op.Name != mutNameToOmit)
                    activeOperatorsForFreeMode.Add(op.Name);
            }
        }
        /// <summary>
        /// Same leave-one-out loop as generateReport2, but it runs over getOpList's operators. Each
        /// minimal set is scored by TestSelectedOpWithSelectedMinTestSet with the omitted
        /// operator's name, instead of TestAllWithSelectedMinTestSet.
        /// </summary>
        private bool generateReport3(BackgroundWorker worker, CompleteReportH1 reportH1)
        {
            List<String> opList = new List<String>();
            getOpList(opList);
            int numOfActiveOp = opList.Count;
            freeMutantsSelectionMode = true;
            int testSetCount;
            for (int i = 0; i < numOfActiveOp; i++)
            {
                if (worker != null)
                {
                    if (worker.CancellationPending)
                        return false;
                    worker.ReportProgress((int)((double)i / numOfActiveOp * 100.0), "Report 3/3");
                }
                Mtsf.BackgroundSupportInterval = true;
                Mtsf.BackgroundIntervalForSingleTest = (int)(1.0 / numOfActiveOp * 100.0);
                Mtsf.BackgroundValueForIntervalBegin = (int)((double)i / numOfActiveOp * 100.0);

                if (mtsf.TotalDict.Where(k => k.Key.Name == opList[i]).Count() == 0)
                    continue;
                prepareActiveOperatorsList(opList[i]);


                List<Dictionary<String, List<String>>> tmpMinSetList = GenerateMinTestSet(MinTestSetFindType.AllMinSubset, out testSetCount);
                MutantsCountUsedInAnalysis = testSetCount;
                Mtsf.BackgroundSupportInterval = false;
                List<string> execTimeList = new List<string>();

                mutantsToOmited = i;
                int meanCases = 0;
                int tmpCounter = 0;
                double meanScore = 0.0;
                double minScore = double.MaxValue;
                double maxScore = double.MinValue;
                int minCases = int.MaxValue;
                int maxCases = int.MinValue;
                TimeSpan tmpMeanExecTime = new TimeSpan();
                TimeSpan minTestTime = TimeSpan.MaxValue;
                TimeSpan maxTestTime = TimeSpan.MinValue;
                TimeSpan totalExecTime = new TimeSpan();
                TimeSpan totalMutGenTime = new TimeSpan();
               

                testSetCount = tmpMinSetList.Count;
                foreach (Dictionary<String, List<String>> tmpMinSet in tmpMinSetList)
                {
                    if (Mtsf.ActualBackgroundWorker.CancellationPending)
                        return false;
                    int count = 0;
                    count = tmpMinSet.Keys.Count;
                    meanCases += count;
                    if (count > maxCases)
                        maxCases = count;
                    if (count < minCases)
                        minCases = count;
                    SelectedMinTestSetIdx = tmpCounter;
                    // Passes the omitted operator's name; its mutants were excluded from the set
                    // used to find these minimal sets.
                    double score = TestSelectedOpWithSelectedMinTestSet(opList[i]);
                    meanScore += score;
                    if (score > maxScore)
                        maxScore = score;
                    if (score < minScore)
                        minScore = score;
                    TimeSpan tmpTS ;

                    calculateTestExecutionTimeForTestsList(tmpMinSet.Keys.ToList(), out tmpTS);
                    totalExecTime = totalExecTime.Add(tmpTS);
                    if (tmpTS > maxTestTime)
                        maxTestTime = tmpTS;
                    if (tmpTS < minTestTime)
                        minTestTime = tmpTS;
                    tmpCounter++;
                }
                if (tmpCounter != 0)
                {
                    tmpMeanExecTime = new TimeSpan(totalExecTime.Ticks / tmpCounter);
                    meanScore = meanScore / tmpCounter;
                    meanCases = meanCases / tmpCounter;
                }
                execTimeList = new List<String>();
                if (tmpMinSetList.Count > 0)
                {
                    foreach (List<String> tmpList in tmpMinSetList.First().Values)
                    {
                        execTimeList.AddRange(tmpList);
                    }
                    calculateTime(execTimeList, out totalMutGenTime, out totalExecTime);
                }
                if (tmpMeanExecTime.Milliseconds == 0)
                {
                    maxTestTime = minTestTime = tmpMeanExecTime;
                }
                if (meanScore == 0.0)
                {
                    maxScore = minScore = 0.0;
                }
                if (meanCases == 0)
                {
                    maxCases = minCases = 0;
                }
                int mutCountTmp = getMutantsCountForActiveOperators();
                reportH1.writeRowToXls(opList[i], testSetCount, minScore, meanScore, maxScore, minCases, meanCases,
                    maxCases, minTestTime, tmpMeanExecTime, maxTestTime, mutCountTmp, totalExecTime, totalMutGenTime);
            }
            freeMutantsSelectionMode = false;
            return true;
        }

        /// <summary>
        /// Appends to the given list without clearing it. Operators with no mutant of their name in
        /// TotalDict are left out.
        /// </summary>
        private void getOpList(List<String> opList)
        {
            List<String> allOperators = new List<string>();
           
            foreach (AbstractOperator op in this.StandardOperators)
            {
                allOperators.Add(op.Name);
            }
            foreach (AbstractOperator op in this.ObjectOperators)
            {
                allOperators.Add(op.Name);
            }
            foreach (String s in allOperators)
            {
                if (this.mtsf.TotalDict.Where(k => k.Key.Name == s).Count() > 0)
                    opList.Add(s);
            }
        }

        /// <summary>
        /// Popularity report: row i uses most-popular mode with the i most frequent operators
        /// dropped. Row 0 covers every operator and the last row only the least frequent one.
        /// Unlike reports 2 and 3 it counts all operators, including those with no mutants, and
        /// writes rows by index rather than by name.
        /// </summary>
        private bool generateReport1(BackgroundWorker worker, CompleteReportH1 reportH1)
        {
            int numOfActiveOp = StandardOperators.Count + ObjectOperators.Count;

            for (int i = 0; i < numOfActiveOp; i++)
            {
                if (worker != null)
                {
                    if (worker.CancellationPending)
                        return false;
                    worker.ReportProgress((int)((double)i / numOfActiveOp * 100.0), "Report 1/3");
                }
                Mtsf.BackgroundSupportInterval = true;
                Mtsf.BackgroundIntervalForSingleTest = (int)(1.0 / numOfActiveOp * 100.0);
                Mtsf.BackgroundValueForIntervalBegin = (int)((double)i / numOfActiveOp * 100.0);

                // Set before the search so getActiveOperators drops the top i entries of the
                // ranking; this requires freeMutantsSelectionMode to be false.
                mutantsToOmited = i;
                int count;
                // Each call re-ranks the operators from TotalDict, then searches all minimal
                // subsets for the remaining operators' mutants.
                List<Dictionary<String, List<String>>> tmpMinSetList = GenerateMinTestSet(MinTestSetFindType.AllMinSubset, out count);
                MutantsCountUsedInAnalysis = count;
                Mtsf.BackgroundSupportInterval = false;
                List<string> execTimeList = new List<string>();

                int meanCases = 0;
                int tmpCounter = 0;
                double meanScore = 0.0;
                double minScore = double.MaxValue;
                double maxScore = double.MinValue;
                int minCases = int.MaxValue;
                int maxCases = int.MinValue;
                TimeSpan tmpMeanExecTime = new TimeSpan();
                TimeSpan minTestTime = TimeSpan.MaxValue;
                TimeSpan maxTestTime = TimeSpan.MinValue;
                TimeSpan totalExecTime = new TimeSpan();
                TimeSpan totalMutGenTime=new TimeSpan();


                int testSetCount = tmpMinSetList.Count;
                foreach (Dictionary<String, List<String>> tmpMinSet in tmpMinSetList)
                {
                    if (Mtsf.ActualBackgroundWorker.CancellationPending)
                        return false;
                    SelectedMinTestSetIdx = tmpCounter;
                    int casesCount = 0;
                    casesCount = tmpMinSet.Keys.Count;
                    meanCases += casesCount;
                    if (casesCount > maxCases)
                        maxCases = casesCount;
                    if (casesCount < minCases)
                        minCases = casesCount;
                    int testCasesCount;
                    int allMutantsCount;
                    int killedMutantsCount;
                    double score = TestAllWithSelectedMinTestSet(out testCasesCount, out allMutantsCount, out killedMutantsCount);
                    meanScore += score;
                    if (score > maxScore)
                        maxScore = score;
                    if (score < minScore)
                        minScore = score;
                    TimeSpan tmpTS;
                    calculateTestExecutionTimeForTestsList(tmpMinSet.Keys.ToList(), out tmpTS);
                    totalExecTime = totalExecTime.Add(tmpTS);
                    if (tmpTS > maxTestTime)
                        maxTestTime = tmpTS;
                    if (tmpTS < minTestTime)
                        minTestTime = tmpTS;
                    tmpCounter++;
                }
                if (tmpCounter != 0)
                {
                    tmpMeanExecTime = new TimeSpan(totalExecTime.Ticks / tmpCounter);
                    meanScore = meanScore / tmpCounter;
                    meanCases = meanCases / tmpCounter;
                }
                execTimeList = new List<String>();
                if (tmpMinSetList.Count > 0)
                {
                    foreach(List<String> tmpList in tmpMinSetList.First().Values)
                    {
                        execTimeList.AddRange(tmpList);
                    }
                    calculateTime(execTimeList, out totalMutGenTime, out totalExecTime);
                }
                if (tmpMeanExecTime.Milliseconds == 0)
                {
                    maxTestTime = minTestTime = tmpMeanExecTime;
                }
                if (meanScore == 0.0)
                {
                    maxScore = minScore = 0.0;
                }
                if (meanCases == 0)
                {
                    maxCases = minCases = 0;
                }

                int mutCountTmp = getMutantsCountForActiveOperators();
                reportH1.writeRowToXls(i, testSetCount, minScore, meanScore, maxScore, minCases, meanCases,
                    maxCases, minTestTime, tmpMeanExecTime, maxTestTime, mutCountTmp, totalExecTime,totalMutGenTime);
            }
            return true;
        }

        /// <summary>
        /// Sums, over the currently active operators, the TotalDict mutants carrying that name that
        /// are alive, and also covered when mtsf.UseOnlyCoveredMutants is set. In most-popular
        /// mode, getActiveOperators re-ranks the operators first.
        /// </summary>
        private int getMutantsCountForActiveOperators()
        {
            int mutCountTmp = 0;
            List<String> activeOperators = getActiveOperators();
            foreach (String op in activeOperators)
            {
                if (mtsf.UseOnlyCoveredMutants)
                {
                    // Name equality, as GenerateMinTestSet matches mutants to operators.
                    mutCountTmp += mtsf.TotalDict.Where(m => m.Key.Name == op && m.Key.IsAlive && m.Key.IsCovered).Count();
                }
                else
                    mutCountTmp += mtsf.TotalDict.Where(m => m.Key.Name == op && m.Key.IsAlive).Count();

            }
            return mutCountTmp;
        }


        /// <summary>
        /// Writes the overview: the full test set's score against all mutants, the project name,
        /// the date, mutant and test-case counts, and times. The project name is the Name of
        /// TotalDict's first key. First throws InvalidOperationException on an empty TotalDict,
        /// which the caller's catch turns into false.
        /// </summary>
        private void writeOverviewInformation(CompleteReportH1 reportH1)
        {
            List<String> tmpTimeList = new List<string>();
            TimeSpan mutantsCreationTime, totalGenTime, testDurationTimeSpan;
            int totalCaseCount, mutantsCount, totalMutantsCount;
            double backboneValue = TestAllWithAllTestSet(out totalCaseCount, out mutantsCount, out totalMutantsCount);
            reportH1.writeProjectName(mtsf.TotalDict.First().Key.Name);
            reportH1.writeDateToXls();
            reportH1.writeMSForAllToXle(backboneValue);
            reportH1.writeMutantsCountToXls(mutantsCount);
            reportH1.writeTotalCaseCountToXle(totalCaseCount);

            // calculateTime receives the ToString text of every mutant; its two outputs fill the
            // mutant-creation and code-creation times.
            foreach (DiagnosticMutant tmpMut in mtsf.TotalDict.Keys)
            {
                tmpTimeList.Add(tmpMut.ToString());
            }
            calculateTestExecutionTime(mtsf.TestsDurationTimeSpanDictionary, out testDurationTimeSpan);
            calculateTime(tmpTimeList, out mutantsCreationTime, out totalGenTime);
            reportH1.writeCodeCreationTimeToXle(totalGenTime);
            reportH1.writeMutantsCreationTimeXle(mutantsCreationTime);
            reportH1.writeTestsDurationTimeXle(testDurationTimeSpan);
        }
    }
}
