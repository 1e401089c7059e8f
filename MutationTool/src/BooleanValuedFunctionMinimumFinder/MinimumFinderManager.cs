/*
 * Turns a test-by-mutant kill table into a CNF expression and asks that expression for minimal
 * sets of tests that together kill every mutant. Each mutant becomes one clause (Alterm), and the
 * terms of that clause are the single tests that kill it, so a choice of tests that satisfies all
 * clauses covers all mutants. The table comes either from a CSV file or from a dictionary keyed by
 * test name. The public tuning fields must be set before find is called, and find stores its
 * answer in lastFoundSubsets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.IO;

namespace BooleanValuedFunctionMinimumFinder
{
    class MinimumFinderManager
    {
        BooleanCNFExpression expr;
        Dictionary<String, List<bool>> testMutantTab;
        List<String> canBeKilledMutantsList;
        
        private BackgroundWorker actualWorker = null;
        List<List<String>> lastFoundSubsets = new List<List<string>>();

        /// <summary>
        /// These four settings are only forwarded to findMinSets, together with the worker, on each
        /// find call.
        /// </summary>
        public Boolean BackgroundSupportInterval = false;
        public int BackgroundIntervalForSingleTest = 100;
        public int BackgroundValueForIntervalBegin = 0;
        public int MaxTestsSets = 100;

        #region Konstruktory
        public MinimumFinderManager(System.Collections.Generic.Dictionary<String, List<bool>> testMutantTab, BackgroundWorker worker)
        {
        }
        /// <summary>
        /// Each file line is one test and each comma-separated column is one mutant, where "1"
        /// means that test kills that mutant; tests are named "O" plus their row index, so row 0
        /// becomes literal "O0".
        /// </summary>
        public MinimumFinderManager(String filename)
        {
            List<List<String>> testMutantTab = new List<List<string>>();
            using (StreamReader sr = new StreamReader(filename))
            {
                while (sr.Peek() >= 0)
                {
                    String line = sr.ReadLine();
                    testMutantTab.Add(line.Split(',').ToList());
                }
            }

            // The column count comes from the first row, so every later row needs at least that
            // many columns.
            int mutantCount = testMutantTab[0].Count;
            expr = new BooleanCNFExpression();

            for (int i = 0; i < mutantCount; i++)
            {
                Alterm at = new Alterm();
                for (int j = 0; j < testMutantTab.Count; j++)
                {
                    if (testMutantTab[j][i] == "1")
                    {
                        at.addTerm(new Term(new List<Literal> { new Literal("O" + j) }));
                    }
                }
                expr.AltermList.Add(at);
            }
        }

        public MinimumFinderManager(System.Collections.Generic.Dictionary<String, List<bool>> testMutantTab, List<String> canBeKilledMutantsList, BackgroundWorker worker)
        {
            this.actualWorker = worker;
            this.testMutantTab = testMutantTab;
            this.canBeKilledMutantsList = canBeKilledMutantsList;
            expr = new BooleanCNFExpression();
            
            int mutantCount = 0;
            // With an empty dictionary, mutantCount stays 0 and the expression gets no clauses.
            if(testMutantTab.Count > 0 )
                mutantCount = testMutantTab.First().Value.Count;

            // Example: {"T1": [true,false], "T2": [true,true]} yields the clauses (T1 or T2) and
            // (T2), so T2 alone satisfies both.
            for (int i = 0; i < mutantCount; i++)
            {
                Alterm at = new Alterm();
                foreach (KeyValuePair<String, List<bool>> elem in testMutantTab)
                {
                    if (elem.Value[i])
                        at.addTerm(new Term(new List<Literal> { new Literal(elem.Key) }));
                }
                expr.AltermList.Add(at);
            }
        }
        #endregion

        #region Metody
        internal List<List<string>> find()
        {
            Alterm minSets = expr.findMinSets(MaxTestsSets, actualWorker, BackgroundSupportInterval, BackgroundValueForIntervalBegin, BackgroundIntervalForSingleTest);
            // A null result becomes a fresh empty list and leaves lastFoundSubsets as it was.
            if (minSets == null)
                return new List<List<string>>();
            lastFoundSubsets = minSets.toList();

            return this.lastFoundSubsets;
        }

        internal List<List<string>> find(int maxItemsCount)
        {
            Alterm minSets = expr.findMinSets(MaxTestsSets, maxItemsCount, actualWorker, BackgroundSupportInterval, BackgroundValueForIntervalBegin, BackgroundIntervalForSingleTest);
            if (minSets == null)
                return new List<List<string>>();
            // Unlike the parameterless overload, this one keeps only the smallest sets (via
            // getOnlyMinimumSets), and maxItemsCount is also passed to the search.
            lastFoundSubsets = minSets.getOnlyMinimumSets();

            
            return this.lastFoundSubsets;
        }
        #endregion
    }
}
