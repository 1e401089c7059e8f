/*
 * Runs a sampling experiment over the mutants in mtsf.TotalDict and writes the results to a
 * spreadsheet report. GenerateCompleteReport first writes overview figures for the full test set.
 * Then, for each sampling strategy, it picks a worksheet and draws ten random samples at each
 * percentage from 5 to 100 in steps of 5. Each draw goes through randMutants, which refills the
 * shared randDict from randomType and randPercentageValue; GenerateMinTestSet then finds minimal
 * suites for that sample, and each suite is scored and timed. Figures are averaged per draw, then
 * per percentage, and one row per percentage is written.
 */
namespace MutationTool.Hypothesis.H2
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;
    using MutationTool.MutationManager;
    using MutationTool.MutationManager.Hypothesis;

    public class H2 : MutationTool.Hypothesis.Hypothesis
    {
        private int totalMutants;
        /// <summary>
        /// Holds the list that GenerateMinTestSet replaces on every call. The keys of each
        /// dictionary in it are passed on as that suite's test list.
        /// </summary>
        public List<Dictionary<string, List<string>>> MinTestSet
        {
            get { return minTestSet; }
            set { minTestSet = value; }
        }
        /// <summary>
        /// Holds the current sample, with the same shape as mtsf.TotalDict. Every sampling method
        /// clears it and then refills it, so it only ever holds the latest draw.
        /// </summary>
        public Dictionary<DiagnosticMutant, Dictionary<string, bool>> RandDict
        {
            get { return randDict; }
            set { randDict = value; }
        }

        /// <summary>
        /// Holds the sampling percentage, expected in 0 to 100, which the sampling methods read
        /// when they run. GenerateCompleteReport overwrites it on every pass of its percentage
        /// loop.
        /// </summary>
        public int RandPercentageValue
        {
            get { return randPercentageValue; }
            set { randPercentageValue = value; }
        }

        public RandType RandomType
        {
            get { return randomType; }
            set { randomType = value; }
        }
        /// <summary>
        /// The getter returns the enum member's name, so its result can be fed back to the setter.
        /// The setter accepts only the six names below; any other string, null included, leaves
        /// randomType unchanged.
        /// </summary>
        public string RandomTypeString
        {
            get { return randomType.ToString(); }
            set
            {
                switch (value)
                {
                    case "FullyRandom":     randomType = RandType.FullyRandom;          break;
                    case "PerFile":         randomType = RandType.PerFile;              break;
                    case "PerClass":        randomType = RandType.PerClass;             break;
                    case "PerMethod":       randomType = RandType.PerMethod;            break;
                    case "PerMutationOperator": randomType = RandType.PerMutationOperator;  break;
                    case "PerNamespace":    randomType = RandType.PerNamespace;         break;

                }
            }
        }
        private Dictionary<DiagnosticMutant, Dictionary<string, bool>> randDict = new Dictionary<DiagnosticMutant, Dictionary<string, bool>>();
        private RandType randomType = RandType.FullyRandom;
        private int randPercentageValue = 0;
        /// <summary>
        /// Holds the six strategy names as strings, in the order added by the constructor. They are
        /// exactly the strings RandomTypeString's setter recognises.
        /// </summary>
        public List<string> randomTypeList = new List<string>();

        public H2()
        {
            this.reportFilename = @"\MutationSamplingTemplate.xlsx";
            
            randomTypeList.Add(RandType.FullyRandom.ToString());
            randomTypeList.Add(RandType.PerClass.ToString());
            randomTypeList.Add(RandType.PerFile.ToString());
            randomTypeList.Add(RandType.PerMethod.ToString());
            randomTypeList.Add(RandType.PerMutationOperator.ToString());
            randomTypeList.Add(RandType.PerNamespace.ToString());
        }

        /// <summary>
        /// Creates three wizard pages that all share this instance and gives each the same header
        /// and description. They are appended to HipoPages in this order: settings, minimal suite,
        /// test-all.
        /// </summary>
        internal void AddPages(string header, string desc)
        {
            TestWizard.SamplingSettingsPage settingsPage = new TestWizard.SamplingSettingsPage(this);
            settingsPage.changeHeader(header, desc);

            TestWizard.MinTestSetPage minTestSetPage = new TestWizard.MinTestSetPage(this);
            minTestSetPage.changeHeader(header, desc);

            TestWizard.TestAllPage testAllPage = new TestWizard.TestAllPage(this);
            testAllPage.changeHeader(header, desc);

            HipoPages.Add(settingsPage);
            HipoPages.Add(minTestSetPage);
            HipoPages.Add(testAllPage);

        }

        /// <summary>
        /// Adds up every duration in the dictionary, starting from zero. An empty dictionary
        /// therefore yields a zero TimeSpan rather than an error.
        /// </summary>
        private void calculateTestExecutionTime(Dictionary<string, System.TimeSpan> dictionary, out System.TimeSpan tsTestExecutionTime)
        {
            tsTestExecutionTime = new System.TimeSpan();
            foreach (System.TimeSpan time in dictionary.Values)
            {
                tsTestExecutionTime = tsTestExecutionTime.Add(time);
            }
        }

        /// <summary>
        /// Fills the overview part of the report from the full, unsampled data. It runs before any
        /// sampling, so randDict plays no part in it.
        /// </summary>
        private void writeOverviewInformation(CompleteReportH2 report)
        {
            List<string> mutantsDisp = new List<string>();
            System.TimeSpan mutantsGenTime;
            System.TimeSpan mutantsDispTime;
            System.TimeSpan testsDurationTimeSpan;

            int totalTestCase;
            int mutantsCount;
            int killedMutantCount;

            // Runs the full test set against all mutants once. The score and counts written below
            // come from that run.
            double MS_T = TestAllWithAllTestSet(out totalTestCase, out mutantsCount, out killedMutantCount);

            // Takes the project name from the Name of the first TotalDict entry. fullyRand and the
            // operator grouping leave out that same entry when sampling.
            report.writeProjectName(this.mtsf.TotalDict.First().Key.Name);
            report.writeDateToXls();

            report.writeMSForAllToXle(MS_T);

            report.writeMutantsCountToXls(mutantsCount);
            report.writeTotalCaseCountToXle(totalTestCase);

            // Collects the names of all mutants in TotalDict, the first entry included.
            // calculateTime receives these names and returns generation and display times for the
            // whole set.
            foreach (DiagnosticMutant mutant in mtsf.TotalDict.Keys)
            {
                mutantsDisp.Add(mutant.ToString());
            }

            calculateTestExecutionTime(mtsf.TestsDurationTimeSpanDictionary, out testsDurationTimeSpan);

            calculateTime(mutantsDisp, out mutantsGenTime, out mutantsDispTime);

            report.writeCodeCreationTimeToXle(mutantsDispTime);
            report.writeMutantsCreationTimeXle(mutantsGenTime);
            report.writeTestsDurationTimeXle(testsDurationTimeSpan);

        }



        /// <summary>
        /// Writes the sampling results and returns true. It returns false on cancellation at any of
        /// its checkpoints, or after logging any exception. It overwrites randomType,
        /// randPercentageValue, randDict, minTestSet, SelectedMinTestSetIdx and
        /// MutantsCountUsedInAnalysis, so values chosen on the wizard pages do not survive it.
        /// </summary>
        public override bool GenerateCompleteReport(BackgroundWorker worker)
        {
            try
            {

                report = new CompleteReportH2(reportFilename);
                // Sheets 2 to 7 follow RandType from its first member, whatever the settings page
                // or an earlier run left.
                randomType = RandType.FullyRandom;
                // With randomSeeds at 1 and stepsCount at 7, col runs 2, 3, 4, 5, 6, 7. That gives
                // six worksheets, one per strategy. progressStepIdx counts finished worksheets
                // from 0 to 5.
                int randPercent;
                int randomSeeds = 1;
                int stepsCount = 7;
                int progressStepIdx = 0;

                // The overview goes into whichever worksheet the report starts on, because
                // changeWorksheet is first called inside the loop below.
                writeOverviewInformation(report as CompleteReportH2);

                //iteration 1 (Steps count)
                for (int col = 2; col <= stepsCount * randomSeeds; col += randomSeeds)
                {
                    (report as CompleteReportH2).changeWorksheet(col);
                    int percentage = 0;

                    if (worker != null)
                    {
                        percentage = (int)((double)col / (stepsCount * randomSeeds) * 100);
                    }

                    //iteration 2 (Sampling percentage)
                    for (randPercent = 5; randPercent <= 100; randPercent += 5)
                    {
                        // Stores the percentage in the field, because the sampling methods read it
                        // from there rather than taking it as a parameter.
                        randPercentageValue = randPercent;

                        if (worker != null)
                        {
                            if (worker.CancellationPending)
                                return false;
                            // Each of the six worksheets gets one sixth of the bar, about 16.67
                            // points, filled in proportion to the percentage. For example,
                            // worksheet index 1 at 50 percent gives 16.67 + 8.33 = 25. The last
                            // worksheet at 100 percent reaches exactly 100.
                            double partOfProgress = (Convert.ToDouble(1) / (Convert.ToDouble(stepsCount) - 1)) * 100;
                            int indicatorOfProgress = (int)(progressStepIdx * partOfProgress + partOfProgress * (randPercent / 100d));
                            worker.ReportProgress(indicatorOfProgress);
                        }

                        // These accumulators gather the ten draws made at one percentage. Each min
                        // starts at its type's largest value and each max at its smallest, so the
                        // first draw replaces both.
                        double generatedTSsCount = 0;
                        double sampledMutantsCount = 0;
                        double sumOfMSs = 0;
                        double minMS = double.MaxValue;
                        double maxMS = double.MinValue;
                        int sumOfEQCsCount = 0;
                        int minEQCsCount = int.MaxValue;
                        int maxEQCsCount = int.MinValue;
                        System.TimeSpan SumOfAllTestExecTime = new System.TimeSpan();
                        System.TimeSpan minAllTestExecTime = System.TimeSpan.MaxValue;
                        System.TimeSpan maxAllTestExecTime = System.TimeSpan.MinValue;
                        System.TimeSpan sumOfMutantGenTime = new System.TimeSpan();
                        System.TimeSpan sumOfMutantDisplayTime = new System.TimeSpan();

                        //iteration 3 (Seeds count)
                        int counter = 0;
                        // Ten draws per percentage. Cancellation leaves the method by return, so
                        // after the loop counter is always 10, and the averages below divide by
                        // ten.
                        for (; counter < 10; counter++)
                        {
                            if (worker != null)
                            {
                                if (worker.CancellationPending)
                                    return false;
                            }

                            // These accumulators gather one draw's figures over all minimal suites
                            // found for that sample.
                            double minTSsCount = 0;
                            double sampledCount = 0;
                            double MS = 0;
                            double minMS_inner = double.MaxValue;
                            double maxMS_inner = double.MinValue;
                            int eqClassesCount = 0;
                            int minEQCsCount_inner = int.MaxValue;
                            int maxEQCsCount_inner = int.MinValue;
                            System.TimeSpan testExecTimeSum = new System.TimeSpan();
                            System.TimeSpan minTestExecTime_inner = System.TimeSpan.MaxValue;
                            System.TimeSpan maxTestExecTime_inner = System.TimeSpan.MinValue;
                            System.TimeSpan mutGenTimeSum = new System.TimeSpan();
                            System.TimeSpan minMutantGenTime_inner = System.TimeSpan.MaxValue;
                            System.TimeSpan maxMutantGenTime_inner = System.TimeSpan.MinValue;
                            System.TimeSpan mutDispTimeSum = new System.TimeSpan();
                            System.TimeSpan minMutantDisplayTime_inner = System.TimeSpan.MaxValue;
                            System.TimeSpan maxMutantDisplayTime_inner = System.TimeSpan.MinValue;

                            //Mutants Sampling for each pass.
                            randMutants();

                            // The sample size follows from the percentage and the strategy. For
                            // example, fullyRand with 21 TotalDict entries at 25 percent gives
                            // (int)(0.25 × 20) = 5 mutants.
                            sampledCount = randDict.Keys.Count;

                            int usedMutantsCount;

                            //Minimal suites find
                            List<Dictionary<string, List<string>>> tsList = GenerateMinTestSet(MinTestSetFindType.AllMinSubset, out usedMutantsCount);

                            // The base-class property receives the size of the sample analysed,
                            // which is randDict's count.
                            MutantsCountUsedInAnalysis = usedMutantsCount;
                            minTSsCount = tsList.Count;

                            //for each mintestset (calculating MS)
                            int idx = 0;
                            // Scores every minimal suite of this draw in turn. If tsList is empty,
                            // the body never runs and idx stays 0.
                            foreach (Dictionary<string, List<string>> ts in tsList)
                            {
                                if (worker != null)
                                {
                                    if (worker.CancellationPending)
                                        return false;
                                }
                                double mutationScore = 0;
                                int EQsCount = 0;
                                int totalTestCase;
                                int mutantsCount;
                                int killedMutantCount;

                                System.TimeSpan testExecutionTime = new System.TimeSpan();
                                System.TimeSpan mutantsGenerationTime = new System.TimeSpan();
                                System.TimeSpan mutantsDisplayTime = new System.TimeSpan();

                                //Calculate and get Mutation score, killed mutants count.
                                SelectedMinTestSetIdx = idx;
                                // SelectedMinTestSetIdx was just set to this suite's position in
                                // tsList. tsList is the same list GenerateMinTestSet stored in
                                // minTestSet, so the two indexes match.
                                mutationScore = TestAllWithSelectedMinTestSet(out totalTestCase, out mutantsCount, out killedMutantCount);

                                MS += mutationScore;

                                if (mutationScore > maxMS_inner)
                                    maxMS_inner = mutationScore;
                                if (mutationScore < minMS_inner)
                                    minMS_inner = mutationScore;

                                //Get Number of equal classes
                                EQsCount = ts.Keys.Count;
                                // The number of keys in the suite counts as its number of classes.
                                // The sum is averaged over the suites after the loop.
                                eqClassesCount += EQsCount;

                                if (EQsCount > maxEQCsCount_inner)
                                    maxEQCsCount_inner = EQsCount;
                                if (EQsCount < minEQCsCount_inner)
                                    minEQCsCount_inner = EQsCount;

                                // Times only the tests named by this suite's keys.
                                calculateTestExecutionTimeForTestsList(ts.Keys.ToList(), out testExecutionTime);

                                testExecTimeSum = testExecTimeSum.Add(testExecutionTime);
                                if (testExecutionTime > maxTestExecTime_inner)
                                    maxTestExecTime_inner = testExecutionTime;

                                if (testExecutionTime < minTestExecTime_inner)
                                    minTestExecTime_inner = testExecutionTime;

                                //Generate sampled mutants list.
                                List<string> mutantsDisp = new List<string>();

                                // The names are rebuilt from randDict for each suite. The sample
                                // does not change within a draw, so every suite gets the same
                                // list.
                                foreach (DiagnosticMutant mutant in randDict.Keys)
                                {
                                    mutantsDisp.Add(mutant.ToString());
                                }

                                //get mutants and display generation time
                                calculateTime(mutantsDisp, out mutantsGenerationTime, out mutantsDisplayTime);

                                // Comparing Ticks gives the same order as comparing the TimeSpans
                                // themselves.
                                mutGenTimeSum = mutGenTimeSum.Add(mutantsGenerationTime);
                                if (mutantsGenerationTime.Ticks < minMutantGenTime_inner.Ticks)
                                    minMutantGenTime_inner = mutantsGenerationTime;
                                if (mutantsGenerationTime.Ticks > maxMutantGenTime_inner.Ticks)
                                    maxMutantGenTime_inner = mutantsGenerationTime;

                                mutDispTimeSum = mutDispTimeSum.Add(mutantsDisplayTime);
                                if (mutantsDisplayTime.Ticks < minMutantDisplayTime_inner.Ticks)
                                    minMutantDisplayTime_inner = mutantsDisplayTime;
                                if (mutantsDisplayTime.Ticks > maxMutantDisplayTime_inner.Ticks)
                                    maxMutantDisplayTime_inner = mutantsDisplayTime;

                                idx++;
                            }

                            // Averages over the suites of this draw. For example, scores 0.8, 0.9
                            // and 1.0 give MS = 0.9. Class counts 4, 5 and 5 give 14 / 3 = 4,
                            // because the division is on integers. With no suites, every figure
                            // stays zero.
                            if (idx != 0)
                            {
                                MS /= idx;
                                eqClassesCount /= idx;
                                testExecTimeSum = System.TimeSpan.FromTicks(testExecTimeSum.Ticks / idx);
                                mutGenTimeSum = System.TimeSpan.FromTicks(mutGenTimeSum.Ticks / idx);
                                mutDispTimeSum = System.TimeSpan.FromTicks(mutDispTimeSum.Ticks / idx);
                            }

                            //Get MS; Mutation score => Log MS
                            double thisMS = MS;

                            // A draw that found no suites still adds a score of 0 and can pull
                            // minMS down to 0.
                            sumOfMSs += thisMS;

                            if (thisMS < minMS)
                                minMS = thisMS;
                            if (thisMS > maxMS)
                                maxMS = thisMS;

                            // This is the draw's average class count, already truncated by the
                            // integer division above.
                            int thisEQCsCount = eqClassesCount;

                            sumOfEQCsCount += thisEQCsCount;

                            if (thisEQCsCount < minEQCsCount)
                                minEQCsCount = thisEQCsCount;
                            if (thisEQCsCount > maxEQCsCount)
                                maxEQCsCount = thisEQCsCount;

                            System.TimeSpan thisTestExecTime = testExecTimeSum;

                            SumOfAllTestExecTime = SumOfAllTestExecTime.Add(thisTestExecTime);
                            if (thisTestExecTime > maxAllTestExecTime)
                                maxAllTestExecTime = thisTestExecTime;
                            if (thisTestExecTime < minAllTestExecTime)
                                minAllTestExecTime = thisTestExecTime;

                            //Maintain Sums
                            generatedTSsCount += minTSsCount;
                            // The sample size and the number of suites are summed across draws and
                            // divided by ten after the loop.
                            sampledMutantsCount += sampledCount;
                            sumOfMutantGenTime = sumOfMutantGenTime.Add(mutGenTimeSum);
                            sumOfMutantDisplayTime = sumOfMutantDisplayTime.Add(mutDispTimeSum);
                        }

                        // Averages over the ten draws. Skipping a zero sum changes nothing,
                        // because zero divided by ten is still zero. The class count uses integer
                        // division, so a sum of 37 gives 3.
                        if (sampledMutantsCount != 0)
                            sampledMutantsCount /= counter;

                        if (generatedTSsCount != 0)
                            generatedTSsCount /= counter;

                        if (sumOfMSs != 0)
                            sumOfMSs /= counter;

                        if (sumOfEQCsCount != 0)
                            sumOfEQCsCount /= counter;

                        if (sumOfMutantGenTime.Ticks != 0)
                            sumOfMutantGenTime = System.TimeSpan.FromTicks(sumOfMutantGenTime.Ticks / counter);
                        if (sumOfMutantDisplayTime.Ticks != 0)
                            sumOfMutantDisplayTime = System.TimeSpan.FromTicks(sumOfMutantDisplayTime.Ticks / counter);
                        if (SumOfAllTestExecTime.Ticks != 0)
                            SumOfAllTestExecTime = System.TimeSpan.FromTicks(SumOfAllTestExecTime.Ticks / counter);

                        if (minMS == double.MaxValue)
                            minMS = 0;
                        if (maxMS == double.MinValue)
                            maxMS = 0;
                        if (minEQCsCount == int.MaxValue)
                            minEQCsCount = 0;
                        if (maxEQCsCount == int.MinValue)
                            maxEQCsCount = 0;
                        if (minAllTestExecTime == System.TimeSpan.MaxValue)
                            minAllTestExecTime = new TimeSpan();
                        if (maxAllTestExecTime == System.TimeSpan.MinValue)
                            maxAllTestExecTime = new TimeSpan();

                        (report as CompleteReportH2).writeRowToXls(randPercent, generatedTSsCount, minMS, sumOfMSs, maxMS, minEQCsCount, sumOfEQCsCount, maxEQCsCount, minAllTestExecTime, SumOfAllTestExecTime, maxAllTestExecTime, sampledMutantsCount, sumOfMutantDisplayTime, sumOfMutantGenTime);

                    }//for (Sampling percentage)
                    // Moves the progress base on by one worksheet. The percentage loop's progress
                    // for the next worksheet starts from it.
                    progressStepIdx++;

                    // Moves to the next sampling strategy for the next worksheet; this relies on
                    // the RandType members being declared in the order the worksheets expect, with
                    // seven steps covering them starting from FullyRandom.
                    this.randomType++;
                }//for (Steps count)

            }
            catch (Exception ex)
            {
                // Logs the exception and reports failure. On this path the final
                // ReportProgress(100) is not sent.
                Utilities.LogException(ex);
                return false;
            }

            // A worker is optional. Without one, neither progress nor cancellation is checked at
            // any point.
            if (worker != null)
                worker.ReportProgress(100);
            return true;
        }

        /// <summary>
        /// Finds minimal suites for the current sample only, stores them in minTestSet and returns
        /// the same list.
        /// </summary>
        public override List<Dictionary<string, List<string>>> GenerateMinTestSet(MinTestSetFindType type, out int mutantsCountUsedInAnalysis)
        {
            minTestSet = new List<Dictionary<string, List<string>>>();

            // findMinTestSets receives a separate outer dictionary with the same entries, so keys
            // it adds or removes do not change randDict. The inner per-mutant dictionaries are the
            // same objects in both.
            Dictionary<DiagnosticMutant, Dictionary<string, bool>> tempDict = new Dictionary<DiagnosticMutant, Dictionary<string, bool>>();
            foreach (DiagnosticMutant mut in randDict.Keys)
            {
                tempDict.Add(mut, randDict[mut]);
            }
            // The mutant count reported back is the sample size. The totals that findMinTestSets
            // returns through its out parameters are discarded.
            mutantsCountUsedInAnalysis = randDict.Count;
            double allMutantsCount;
            double killedMutantsCount;
            minTestSet = Mtsf.findMinTestSets(tempDict, out allMutantsCount, out killedMutantsCount, type);
            return minTestSet;
        }

        /// <summary>
        /// Refills randDict from TotalDict according to randomType, using randPercentageValue as
        /// the percentage. Each branch clears randDict first.
        /// </summary>
        internal void randMutants()
        {
            switch (this.randomType)
            {
                case RandType.FullyRandom:
                    this.fullyRand();
                    break;

                case RandType.PerFile:
                    this.perFileRand();
                    break;

                case RandType.PerClass:
                    this.perClassRand();
                    break;

                case RandType.PerMethod:
                    this.perMethodRand();
                    break;

                case RandType.PerMutationOperator:
                    this.perMutantOperatorRand();
                    break;

                case RandType.PerNamespace:
                    this.perNamespaceRand();
                    break;
            }
        }

        /// <summary>
        /// Groups all TotalDict entries by namespace, then samples the same percentage inside each
        /// group.
        /// </summary>
        private void perNamespaceRand()
        {
            this.randDict.Clear();
            Dictionary<DiagnosticMutant, Dictionary<string, bool>> totalDict = this.mtsf.TotalDict;
            int randPercent = this.randPercentageValue;
            Dictionary<string, Dictionary<DiagnosticMutant, Dictionary<string, bool>>> NamespaceDict = new Dictionary<string, Dictionary<DiagnosticMutant, Dictionary<string, bool>>>();

            foreach (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> pair in totalDict)
            {
                try
                {
                    // Keys.Contains on a dictionary's key collection throws when the key is null.
                    // In that case the mutant is logged and left out of every group, so it can
                    // never be sampled.
                    if (!NamespaceDict.Keys.Contains(pair.Key.MutNamespace))
                    {
                        NamespaceDict.Add(pair.Key.MutNamespace, new Dictionary<DiagnosticMutant, Dictionary<string, bool>>());
                    }
                    NamespaceDict[pair.Key.MutNamespace].Add(pair.Key, pair.Value);
                }
                catch (Exception ex)
                {
                    Utilities.LogException(ex);
                }
            }
            this.randPerGroup(randPercent, NamespaceDict);
        }

        /// <summary>
        /// Groups the entries by method, then samples the same percentage inside each group. A null
        /// method value is logged and that mutant is left out.
        /// </summary>
        private void perMethodRand()
        {
            this.randDict.Clear();
            Dictionary<DiagnosticMutant, Dictionary<string, bool>> totalDict = this.mtsf.TotalDict;
            int randPercent = this.randPercentageValue;
            Dictionary<string, Dictionary<DiagnosticMutant, Dictionary<string, bool>>> MethodDict = new Dictionary<string, Dictionary<DiagnosticMutant, Dictionary<string, bool>>>();

            foreach (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> pair in totalDict)
            {
                try
                {
                    if (!MethodDict.Keys.Contains(pair.Key.MutMethod))
                    {
                        MethodDict.Add(pair.Key.MutMethod, new Dictionary<DiagnosticMutant, Dictionary<string, bool>>());
                    }
                    MethodDict[pair.Key.MutMethod].Add(pair.Key, pair.Value);
                }
                catch (Exception ex)
                {
                    Utilities.LogException(ex);
                }
            }
            this.randPerGroup(randPercent, MethodDict);
        }

        /// <summary>
        /// Groups the mutants by Name, then samples the same percentage inside each group.
        /// </summary>
        private void perMutantOperatorRand()
        {
            this.randDict.Clear();
            Dictionary<DiagnosticMutant, Dictionary<string, bool>> totalDict = this.mtsf.TotalDict;
            int randPercent = this.randPercentageValue;
            Dictionary<string, Dictionary<DiagnosticMutant, Dictionary<string, bool>>> MutantsOperatorDict = new Dictionary<string, Dictionary<DiagnosticMutant, Dictionary<string, bool>>>();

            // The first entry is the original project, named after the solution, not a mutant.
            foreach (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> pair in totalDict.Skip(1))
            {
                try
                {
                    if (!MutantsOperatorDict.Keys.Contains(pair.Key.Name))
                    {
                        MutantsOperatorDict.Add(pair.Key.Name, new Dictionary<DiagnosticMutant, Dictionary<string, bool>>());
                    }
                    MutantsOperatorDict[pair.Key.Name].Add(pair.Key, pair.Value);
                }
                catch (Exception ex)
                {
                    Utilities.LogException(ex);
                }
            }

            this.randPerGroup(randPercent, MutantsOperatorDict);
        }

        /// <summary>
        /// Groups the entries by class, then samples the same percentage inside each group. A null
        /// class value is logged and that mutant is left out.
        /// </summary>
        private void perClassRand()
        {
            this.randDict.Clear();
            Dictionary<DiagnosticMutant, Dictionary<string, bool>> totalDict = this.mtsf.TotalDict;
            int randPercent = this.randPercentageValue;
            Dictionary<string, Dictionary<DiagnosticMutant, Dictionary<string, bool>>> ClassDict = new Dictionary<string, Dictionary<DiagnosticMutant, Dictionary<string, bool>>>();

            foreach (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> pair in totalDict)
            {
                try
                {
                    if (!ClassDict.Keys.Contains(pair.Key.MutClass))
                    {
                        ClassDict.Add(pair.Key.MutClass, new Dictionary<DiagnosticMutant, Dictionary<string, bool>>());
                    }
                    ClassDict[pair.Key.MutClass].Add(pair.Key, pair.Value);
                }
                catch (Exception ex)
                {
                    Utilities.LogException(ex);
                }
            }
            this.randPerGroup(randPercent, ClassDict);
        }

        /// <summary>
        /// Groups the entries by file, then samples the same percentage inside each group. A null
        /// file value is logged and that mutant is left out.
        /// </summary>
        private void perFileRand()
        {
            this.randDict.Clear();
            Dictionary<DiagnosticMutant, Dictionary<string, bool>> totalDict = this.mtsf.TotalDict;
            int randPercent = this.randPercentageValue;
            Dictionary<string, Dictionary<DiagnosticMutant, Dictionary<string, bool>>> FileDict = new Dictionary<string, Dictionary<DiagnosticMutant, Dictionary<string, bool>>>();

            foreach (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> pair in totalDict)
            {
                try
                {
                    if (!FileDict.Keys.Contains(pair.Key.MutFile))
                    {
                        FileDict.Add(pair.Key.MutFile, new Dictionary<DiagnosticMutant, Dictionary<string, bool>>());
                    }
                    FileDict[pair.Key.MutFile].Add(pair.Key, pair.Value);
                }
                catch (Exception ex)
                {
                    Utilities.LogException(ex);
                }
            }
            this.randPerGroup(randPercent, FileDict);
        }

        /// <summary>
        /// Appends to randDict; the caller must clear it first. Each group contributes
        /// (int)(percent × size) of its mutants, rounded down. A mutant lives in exactly one group,
        /// so adding to randDict never meets a duplicate key.
        /// </summary>
        private void randPerGroup(int randPercent, Dictionary<string, Dictionary<DiagnosticMutant, Dictionary<string, bool>>> mutsPerGroup)
        {

            foreach (KeyValuePair<string, Dictionary<DiagnosticMutant, Dictionary<string, bool>>> pair in mutsPerGroup)
            {
                Dictionary<DiagnosticMutant, Dictionary<string, bool>> MutDict = pair.Value;
                int mutantsCount = MutDict.Keys.Count;
                // For example, a group of 7 at 30 percent gives (int)2.1 = 2 mutants. A group of 3
                // at 5 percent gives (int)0.15 = 0, so small groups can contribute nothing at low
                // percentages.
                int randLimit = (int)((randPercent / 100.0) * mutantsCount);
                Random random = new Random();
                HashSet<int> drawnIndices = new HashSet<int>();

                // Draws positions until randLimit distinct ones exist; repeated draws are absorbed
                // by the set. randLimit never exceeds mutantsCount, so the loop always ends.
                while (drawnIndices.Count < randLimit)
                {
                    int rand = random.Next(mutantsCount);
                    drawnIndices.Add(rand);
                }

                int count = 0;
                // Walks the group in enumeration order and keeps the entries whose position was
                // drawn.
                foreach (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> pMut in MutDict)
                {
                    if (drawnIndices.Contains(count))
                    {
                        this.randDict.Add(pMut.Key, pMut.Value);
                    }
                    count++;
                }
            }
        }

        /// <summary>
        /// Samples the whole of TotalDict without grouping. The first entry, the one
        /// writeOverviewInformation takes the project name from, is never drawn.
        /// </summary>
        private void fullyRand()
        {
            this.randDict.Clear();
            Dictionary<DiagnosticMutant, Dictionary<string, bool>> totalDict = this.mtsf.TotalDict;
            int randPercent = this.randPercentageValue;
            // Counts every entry except the first. For example, 21 entries at 25 percent give
            // mutantsCount 20 and randLimit 5. With fewer than two entries, randLimit is 0 or
            // below and nothing is drawn.
            int mutantsCount = totalDict.Keys.Count - 1;
            int randLimit = (int)((randPercent / 100.0) * mutantsCount);
            Random random = new Random();
            HashSet<int> drawnIndices = new HashSet<int>();

            while (drawnIndices.Count < randLimit)
            {
                int rand = random.Next(mutantsCount);
                // Shifts each draw from 0..mutantsCount-1 to 1..mutantsCount, so that position 0
                // is skipped.
                drawnIndices.Add(rand + 1);
            }

            int count = 0;
            // Keeps the entries whose enumeration position was drawn, the same way randPerGroup
            // does.
            foreach (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> pair in totalDict)
            {
                if (drawnIndices.Contains(count))
                {
                    randDict.Add(pair.Key, pair.Value);
                }
                count++;
            }
        }
    }
}
