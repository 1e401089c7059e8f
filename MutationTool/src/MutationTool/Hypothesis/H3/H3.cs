/*
 * Groups mutants into clusters by how much their sets of test names differ. It then uses one
 * representative mutant per cluster to find minimal test sets and to build an Excel report across
 * a range of thresholds. generateClusters starts with one cluster per mutant, skipping the first
 * TotalDict entry. It repeatedly merges any pair whose distance is within actTreshold, raising
 * actTreshold after each pass, and both clusterList and actTreshold survive between calls.
 * GenerateMinTestSet needs those clusters to exist and hands only their representatives to
 * Mtsf.findMinTestSets. GenerateCompleteReport resets the clustering, writes an overview sheet,
 * then for thresholds 0 to 20 clusters step by step, scores every minimal test set and writes one
 * statistics row per threshold.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TestWizard;
using MutationTool.MutationManager;
using Wizard.UI;
using MutationTool.MutationManager.Hypothesis;
using MutationTool.MutationManager.Hypothesis.H3;

namespace MutationTool.Hypothesis.H3
{
    public class H3 :Hypothesis
    {
        /// <summary>
        /// Upper bound for generateClusters, which keeps making merging passes while actTreshold is
        /// below it; the do-while always makes at least one pass, so a value of 0 still merges
        /// clusters at distance 0.
        /// </summary>
        int treshold;
        
        
        int totalMutants;

        List<Cluster> clusterList;

        public List<Cluster> ClusterList
        {
            get { return clusterList; }
            set { clusterList = value; }
        }
        public int Treshold
        {
            get { return treshold; }
            set { treshold = value; }
        }

        //wynik testu dla oryginału
        Dictionary<string, bool> oryginalTestResult = new Dictionary<string, bool>();

        /// <summary>
        /// Distance limit for the next merging pass; generateClusters increments it after every
        /// pass and never lowers it, so only GenerateCompleteReport or another caller sets it back
        /// to 0.
        /// </summary>
        public int actTreshold = 0;

        public H3()
        {
            // Template file name that GenerateCompleteReport passes to CompleteReportH3.
            reportFilename = "\\MutationClusteringTemplate.xlsx";
        }

        /// <summary>
        /// Appends three wizard pages to HipoPages in this order: clustering settings, minimal test
        /// set, test all; each shows the same header and description.
        /// </summary>
        internal void AddPages(string header, string desc)
        {
            ClusteringSettingsPage page2 = new ClusteringSettingsPage(this);
            page2.changeHeader(header, desc);
            HipoPages.Add(page2);

            MinTestSetPage page3 = new MinTestSetPage(this);
            page3.changeHeader(header, desc);
            HipoPages.Add(page3); 
            
            TestAllPage page6 = new TestAllPage(this);
            page6.changeHeader(header, desc);
            HipoPages.Add(page6);
        }

        internal void generateClusters()
        {
            Dictionary<DiagnosticMutant, Dictionary<string, bool>> totalDict;

            totalDict = Mtsf.TotalDict;
            // The first TotalDict entry is taken as the original's results, and the loop below
            // skips that same first entry so it never becomes a cluster; an empty TotalDict makes
            // First() throw.
            oryginalTestResult = totalDict.First().Value; //pobieramy wyniki testow na oryginale

           //tworzenie klastrów oddzielnych klastrów
            int i = 0;

            // The existing cluster list is kept between calls, so each call goes on merging from
            // the clusters left by the previous threshold instead of starting over. actTreshold is not
            // reset here, so it carries on from where it stopped.
            if (clusterList == null)
            {
                clusterList = new List<Cluster>();
              
                foreach (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> pair in totalDict)
                {
                    if (i == 0)    //nie wprowadzamy wyniku na oryginale jako mutanta
                    {
                        i++;
                        continue;
                    }
                    clusterList.Add( new Cluster(pair.Key, pair.Value));
                }
            }
            bool found =false;
            do
            {
                do
                {
                    // The count is read again each time the scan restarts, because each merge
                    // removes one cluster and the break starts the scan over from m = 0, so
                    // indices from before RemoveAt are never reused.
                    int clusterListCount = clusterList.Count;
                    found = false;
                    for (int m = 0; m < clusterListCount; m++)
                    {
                        for (int j = 0; j < clusterListCount; j++)
                        {
                            if (m == j) continue;

                            int distance = calculateDistance(clusterList[m], clusterList[j]);
                            
                            // The first qualifying pair is merged. Example: with actTreshold 1,
                            // clusters with test-name sets {A} and {A,B} (distance 1) merge, while
                            // {A} and {B} (distance 2) must wait for a later pass.
                            if (distance <= actTreshold)    
                            {                                            
                                mergeClusters(m, j, clusterList);
                                found = true;
                                break;
                            }
                        }
                        if (found)
                        {
                            break;
                        }
                    }
                } while (found);
            // Trace with actTreshold starting at 0, as GenerateCompleteReport does: treshold 0
            // gives one pass at 0, then actTreshold becomes 1; treshold 1 gives one pass at 1,
            // then 2. Each call therefore makes exactly one pass, at distance t.
            actTreshold++;

            } while (actTreshold < treshold);
        }

     

        /// <summary>
        /// Folds cluster j into cluster i and removes j; every element after j moves down one
        /// index, which is why the caller abandons its scan after a merge.
        /// </summary>
        private void mergeClusters(int i, int j, List<Cluster> clusterList)
        {
            clusterList[i].mergeWith(clusterList[j]);
            clusterList.RemoveAt(j);//usunięcie clustra ktory dodalismy
        }



        #region calclate Distance
        /// <summary>
        /// Counts the test names found in one cluster's mutants but not in the other's, in both
        /// directions (the size of the symmetric difference). Only dictionary keys are compared;
        /// the true/false results are not read. Example: {T1,T2,T3} and {T2,T4} give 2 + 1 = 3; two
        /// clusters with no test names give 0.
        /// </summary>
        private int calculateDistance(Cluster cluster1, Cluster cluster2)
        {
            HashSet<string> tmpElements1 = new HashSet<string>();
            HashSet<string> tmpElements2 = new HashSet<string>();

            int diff = 0;
            foreach (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> tmpMutant in cluster1.ClusterElements)
            {      
                foreach (KeyValuePair<string, bool> tmptestCase in tmpMutant.Value)
                {
                    tmpElements1.Add(tmptestCase.Key);
                }          
            }
            foreach (KeyValuePair<DiagnosticMutant, Dictionary<string, bool>> tmpMutant in cluster2.ClusterElements)
            {
                foreach (KeyValuePair<string, bool> tmptestCase in tmpMutant.Value)
                {
                    tmpElements2.Add(tmptestCase.Key);
                }
            }
            foreach (string item in tmpElements1)
            {
                if (!tmpElements2.Contains(item))
                    diff++;
            }
            foreach (string item in tmpElements2)
            {
                if(!tmpElements1.Contains(item))
                    diff++;
            }
            return diff;
        } 
        #endregion

        /// <summary>
        /// ClusterList must already be built, since a null list throws in the foreach. Each cluster
        /// adds just its representative mutant and that mutant's results, so the mutant count
        /// reported equals the cluster count; the all and killed counts from findMinTestSets are
        /// discarded.
        /// </summary>
        public override List<Dictionary<string,List<string>>> GenerateMinTestSet(MinTestSetFindType type, out int mutantsCountUsedInAnalysis)
        {
                   
                minTestSet = new List<Dictionary<string,List<string>>>();

                Dictionary<DiagnosticMutant, Dictionary<string, bool>> dict = new Dictionary<DiagnosticMutant, Dictionary<string, bool>>();

                foreach (Cluster cluster in ClusterList)
                {
                    // Dictionary.Add throws ArgumentException if two clusters return the same
                    // representative key.
                    dict.Add(cluster.getClusterRepresentant().Key, cluster.getClusterRepresentant().Value);
                  
                }
                mutantsCountUsedInAnalysis = ClusterList.Count;
                double allMutantsCount,killedMutantsCount; 
                minTestSet = Mtsf.findMinTestSets(dict, out allMutantsCount,out killedMutantsCount,type); //wylicz minimalny test set dla takiego zestawu

            return minTestSet;
        }

        #region "Generating Report"
        /// <summary>
        /// Writes one row per threshold from 0 to 20, which makes 21 rows; any exception is logged
        /// and the method returns false, skipping the final 100% progress report.
        /// </summary>
        public override bool GenerateCompleteReport(BackgroundWorker worker)
        {
            try
            {
            report = new CompleteReportH3(this.reportFilename);
            // Clusters start afresh from single mutants, whatever the settings page or an earlier
            // run left.
            clusterList = null;
            actTreshold = 0;
            int maxTreshold = 20;
            writeOverviewInformation(report as CompleteReportH3);
            (report as CompleteReportH3).changeWorksheet(2);
            for (int t = 0; t <= maxTreshold; t++)
            {
                if (worker != null)
                {
                    // Progress is t / 20 as a percentage, e.g. t = 5 reports 25.
                    worker.ReportProgress((int)(((double)t / maxTreshold) * 100.0));
                }
                // Minimums start at MaxValue and maximums at MinValue so the first set replaces
                // them; if no minimal test set is found, these starting values are written
                // unchanged and the averages stay 0.
                double maxMinimalTestSetCount = 0,          //max alest testset count
                    actClusterCount = 0,
                    minMSscore = Double.MaxValue,      //min mutation score i licze jako wynik test all
                    actMSscore = 0,            //act mutation score i licze jako wynik test all
                    maxMSscore = double.MinValue;      //max mutation score i licze jako wynik test all
                int minTestSetSize = int.MaxValue,            //min test set size 
                    actTestSetSize = 0,          //act test set size
                    maxTestSetSize = int.MinValue;       //max test set size
                TimeSpan minTestCaseExTimeSpan = TimeSpan.MaxValue;              //min czas wykonania test case'ów
                TimeSpan actTestCaseExTimeSpan = new TimeSpan();            //ilosc czasu spedzona na wykonaniu test casow    
                TimeSpan maxTestCaseExTimeSpan = TimeSpan.MinValue;              //max czas wykonania test case'ów

                TimeSpan actCodeCreationTime = new TimeSpan();
                TimeSpan actMutantsTime = new TimeSpan();

                // clusterList and actTreshold are not reset inside this loop, so each threshold
                // carries on merging from the clusters the previous threshold left.
                treshold = t;
                generateClusters();

                int tmpCounter = 0;
                int tempMutantsCountInAnalisys;
                // Each dictionary in the result is one minimal test set, whose keys are its test
                // names; Keys.Count is used as the set's size.
                List<Dictionary<string, List<string>>> tmpTestCases = GenerateMinTestSet(MinTestSetFindType.AllMinSubset, out tempMutantsCountInAnalisys);
                this.MutantsCountUsedInAnalysis = tempMutantsCountInAnalisys;
                foreach (Dictionary<string, List<string>> oneMinTestSet in tmpTestCases)
                {//for all min Test sets
                    int minimalTestSetCount = oneMinTestSet.Keys.Count;
                    actTestSetSize += oneMinTestSet.Keys.Count;
                    if (minimalTestSetCount > maxTestSetSize)
                        maxTestSetSize = minimalTestSetCount;
                    if (minimalTestSetCount < minTestSetSize)
                        minTestSetSize = minimalTestSetCount;

                    // Must be set before TestAllWithSelectedMinTestSet, which scores the minimal
                    // test set at this index.
                    this.SelectedMinTestSetIdx = tmpCounter;
                    int tmpTotalCaseCount, tmpMutantsCount, tmpKilledMutantsCount;
                    double mutationScore = TestAllWithSelectedMinTestSet(out tmpTotalCaseCount, out tmpMutantsCount, out tmpKilledMutantsCount);
                    actMSscore += mutationScore;

                    if (mutationScore > maxMSscore)
                        maxMSscore = mutationScore;
                    if (mutationScore < minMSscore)
                        minMSscore = mutationScore;

                    // clusterList does not change within this loop, so this list is the same for
                    // every set and actClusterCount averages back to clusterList.Count.
                    List<string> tmpMutants = new List<string>();
                    foreach (Cluster item in clusterList)
                    {
                        tmpMutants.Add(item.getClusterRepresentant().Key.ToString());
                    }
                    actClusterCount += tmpMutants.Count;

                    TimeSpan tempCodeCreationTime, tempMutantsTime;
                    // For the cluster representatives only, the mutants time comes back in the
                    // first out parameter and the code creation time in the second.
                    calculateTime(tmpMutants, out tempMutantsTime, out tempCodeCreationTime);

                    actMutantsTime = actMutantsTime.Add(tempMutantsTime);
                    actCodeCreationTime = actCodeCreationTime.Add(tempCodeCreationTime);

                    TimeSpan tmpTestCaseExTimeSpan;
                    calculateTestExecutionTimeForTestsList(oneMinTestSet.Keys.ToList(), out tmpTestCaseExTimeSpan);
                    actTestCaseExTimeSpan = actTestCaseExTimeSpan.Add(tmpTestCaseExTimeSpan);

                    if (tmpTestCaseExTimeSpan > maxTestCaseExTimeSpan)
                        maxTestCaseExTimeSpan = tmpTestCaseExTimeSpan;
                    if (tmpTestCaseExTimeSpan < minTestCaseExTimeSpan)
                        minTestCaseExTimeSpan = tmpTestCaseExTimeSpan;

                    tmpCounter++;
                }
                if (tmpCounter != 0)
                {
                    actMSscore = actMSscore / tmpCounter;
                    // Integer division truncates: set sizes 3 and 4 average to 3, while the double
                    // averages keep their fractions.
                    actTestSetSize = actTestSetSize / tmpCounter;
                    actClusterCount = actClusterCount / tmpCounter;
                    // A TimeSpan cannot be divided directly here, so its tick count is divided and
                    // converted back.
                    actTestCaseExTimeSpan = TimeSpan.FromTicks(actTestCaseExTimeSpan.Ticks / tmpCounter);
                    actCodeCreationTime = TimeSpan.FromTicks(actCodeCreationTime.Ticks / tmpCounter);
                    actMutantsTime = TimeSpan.FromTicks(actMutantsTime.Ticks / tmpCounter);
                }

                // Number of minimal test sets found at this threshold.
                maxMinimalTestSetCount = tmpTestCases.Count;   //hack

                // One line of cluster details per cluster goes into the same row as the
                // statistics.
                string clustersInfo = getClustersInfo(clusterList);
                (report as CompleteReportH3).writeRowToXls(
                treshold,
                clusterList.Count,
                maxMinimalTestSetCount,
                minMSscore,
                actMSscore,
                maxMSscore,
                minTestSetSize,
                actTestSetSize,
                maxTestSetSize,
                minTestCaseExTimeSpan,
                actTestCaseExTimeSpan,
                maxTestCaseExTimeSpan,
                actClusterCount,
                actCodeCreationTime,
                actMutantsTime,
                clustersInfo);

            }
            }
            catch (Exception e)
            {
                Utilities.LogException(e);
                return false;
            }
            if (worker != null)
            {
                worker.ReportProgress(100);
            }
            return true;
        }

        /// <summary>
        /// Numbers clusters from 1, producing lines such as "1;" followed by the first cluster's
        /// info string, then "2;" and so on.
        /// </summary>
        private string getClustersInfo(List<Cluster> list)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < list.Count; i++)
            {
                sb.Append((i + 1) + ";");
                sb.AppendLine(list[i].getInfoString());
            }                
            return sb.ToString();
        }


        /// <summary>
        /// Fills the overview sheet, which is written before the report switches to worksheet 2,
        /// using the results of running every test against every mutant. The project name comes
        /// from the first TotalDict key.
        /// </summary>
        private void writeOverviewInformation(CompleteReportH3 report)
        {
            List<string> mutants = new List<string>();
            TimeSpan codeCreationTime, mutantsCreationTime, testsDurationTime;
            int totalCaseCount, mutantsCount, killedMutantsCount;
            double mutationScore = TestAllWithAllTestSet(out totalCaseCount, out mutantsCount, out killedMutantsCount);
            
            report.writeProjectName(mtsf.TotalDict.First().Key.Name);
            report.writeDateToXls();
            report.writeMSForAllToXle(mutationScore);
            report.writeMutantsCountToXls(mutantsCount);
            report.writeTotalCaseCountToXle(totalCaseCount);

            // Unlike the per-threshold rows, this timing list holds every TotalDict key, including
            // the first entry.
            foreach (DiagnosticMutant mutant in mtsf.TotalDict.Keys)
            {
                mutants.Add(mutant.ToString());
            }
            //tutaj obliczamy czasy
            calculateTestExecutionTime(mtsf.TestsDurationTimeSpanDictionary, out testsDurationTime);
            calculateTime(mutants, out mutantsCreationTime, out codeCreationTime);
            report.writeCodeCreationTimeToXle(codeCreationTime);
            report.writeMutantsCreationTimeXle(mutantsCreationTime);
            report.writeTestsDurationTimeXle(testsDurationTime);
        }

        #endregion

    }
}
