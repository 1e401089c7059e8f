/*
 * Computes an Alterm of Terms from a conjunction of Alterm clauses. It folds the clauses one at a
 * time into an accumulator R that starts as the single term "1". Each step splits R's terms by how
 * many of the clause's variables they contain (none, one, more), splits the clause's literals by
 * whether they appear in the one-variable group, then multiplies, filters and unions the pieces
 * into the next R. Between steps R is randomly thinned toward maxTestsSets terms, and an optional
 * BackgroundWorker can cancel the run or receive progress. The five- and six-argument findMinSets
 * store progress-mapping settings on the instance before delegating to the two- or three-argument
 * loops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BooleanValuedFunctionMinimumFinder
{
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq.Expressions;
    using System.Resources;



    internal class BooleanCNFExpression
    {
        /// <summary>
        /// The clauses, read in list order by findMinSets and joined by ToString; the setter stores
        /// the given list reference itself.
        /// </summary>
        private List<Alterm> altermList = new List<Alterm>();

        public BooleanCNFExpression()
        {
        }

        internal List<Alterm> AltermList
        {
            get
            {
                return this.altermList;
            }

            set
            {
                this.altermList = value;
            }
        }

        /// <summary>
        /// These three progress settings persist on the instance: the wrapper overloads overwrite
        /// them, and a later direct call to a two- or three-argument findMinSets reuses whatever
        /// was last stored, or unmapped 0–100 progress if nothing was.
        /// </summary>
        private bool BackgroundSupportInterval = false;

        private int BackgroundIntervalForSingleTest = 100;

        private int BackgroundValueForIntervalBegin = 0;

        /// <summary>
        /// Stores the progress mapping, then runs the loop that never calls clean; the arguments
        /// are passed on as (worker, maxTestsSets).
        /// </summary>
        internal Alterm findMinSets(int maxTestsSets, BackgroundWorker backgroundWorker, bool BackgroundSupportInterval, int BackgroundValueForIntervalBegin, int BackgroundIntervalForSingleTest)
        {
            this.BackgroundSupportInterval = BackgroundSupportInterval;
            this.BackgroundValueForIntervalBegin = BackgroundValueForIntervalBegin;
            this.BackgroundIntervalForSingleTest = BackgroundIntervalForSingleTest;
            return this.findMinSets(backgroundWorker, maxTestsSets);
        }

        /// <summary>
        /// Like the overload above, but routes to the loop that also calls clean(maxItemsCount) on
        /// R after every clause.
        /// </summary>
        internal Alterm findMinSets(int maxTestsSets, int maxItemsCount, BackgroundWorker backgroundWorker, bool BackgroundSupportInterval, int BackgroundValueForIntervalBegin, int BackgroundIntervalForSingleTest)
        {
            this.BackgroundSupportInterval = BackgroundSupportInterval;
            this.BackgroundValueForIntervalBegin = BackgroundValueForIntervalBegin;
            this.BackgroundIntervalForSingleTest = BackgroundIntervalForSingleTest;
            return this.findMinSets(maxItemsCount, backgroundWorker, maxTestsSets);
        }

        /// <summary>
        /// Returns null both for an empty clause list and on cancellation, so the result alone does
        /// not tell these cases apart.
        /// </summary>
        internal Alterm findMinSets(int maxItemsCount, BackgroundWorker w, int maxTestsSets)
        {
            if (this.altermList.Count == 0)
            {
                return null;
            }

            Alterm R = new Alterm();
            R.addTerm(new Term(new List<Literal>() { new Literal("1") }));

            for (int i = 0; i < this.altermList.Count; i++)
            {
                // Thins R before the clause is applied, so each step works on the previous step's
                // sampled terms rather than its full union.
                normalizeAlterm(maxTestsSets, R);
                Alterm d = this.altermList[i];
                // ruPrime, outputRu and ru take the terms of R whose count of d's variables is
                // exactly 1, above 1, and 0 respectively.
                Alterm ruPrime = this.calculateRuPrime(R, d);
                Alterm outputRu = this.calculateRuBis(R, d);
                Alterm ru = this.calculateRu(R, d);
                Alterm dPrime = new Alterm();
                Alterm dBis = new Alterm();
                // Literals of d whose name occurs among ruPrime's variables go to dPrime, the rest
                // to dBis; the empty Alterms created above are replaced by the out parameters.
                this.calculateDPrimeAndBis(ruPrime, d, out dPrime, out dBis);
                Alterm multDprimeRu = this.mult(ru, dPrime);
                Alterm multDbisRu = this.mult(ru, dBis);
                // The next R unites: ru times dPrime, minus products for which abs holds against
                // some ruPrime term; ru times dBis; and ruPrime and outputRu carried over
                // unchanged. Terms of ru survive only inside these products.
                R = new Alterm();
                R.addAlterm(this.debsrel(multDprimeRu, ruPrime));
                R.addAlterm(multDbisRu);
                R.addAlterm(ruPrime);
                R.addAlterm(outputRu);
                // Only this loop calls clean; the otherwise identical loop further down does not.
                R.clean(maxItemsCount);

                if (w != null)
                {
                    if (w.CancellationPending)
                    {
                        return null;
                    }

                    if (w.WorkerReportsProgress)
                    {
                        // Uses i before the step counts as done, so for 4 clauses the reports are
                        // 0, 25, 50 and 75, and 100 is never sent from here.
                        int progress = (int)((double)i / this.altermList.Count * 100);
                        if (this.BackgroundSupportInterval)
                        {
                            // Maps 0–100 into a sub-range; e.g. begin 200, interval 100, progress 25
                            // gives 225.
                            progress = (int)((progress / 100.0d) * this.BackgroundIntervalForSingleTest + this.BackgroundValueForIntervalBegin);
                        }

                        w.ReportProgress(progress);
                    }
                }
            }

            // A final thinning, since the union built for the last clause can exceed maxTestsSets
            // again.
            normalizeAlterm(maxTestsSets, R);
            return R;
        }

        /// <summary>
        /// Keeps every step-th term starting at a random phase. For 10 terms and limit 3, step is
        /// 3; with offset 1 the kept indices are 2, 5 and 8. Because step is an integer quotient,
        /// any count below twice the limit gives step 1 and keeps every term. A fresh Random means
        /// the choice differs between runs.
        /// </summary>
        private static void normalizeAlterm(int maxTestsSets, Alterm R)
        {
            if (R.TermlList.Count > maxTestsSets)
            {
                int step = R.TermlList.Count / maxTestsSets;
                Random chooser = new Random();
                int offset = chooser.Next(0, step);
                List<Term> newTermList = new List<Term>();
                for (int k = 0; k < R.TermlList.Count; k++)
                {
                    if ((k + offset) % step == 0)
                    {
                        newTermList.Add(R.TermlList[k]);
                    }
                }

                R.TermlList = newTermList;
            }
        }

        /// <summary>
        /// Same fold as the three-argument overload but without the clean call, so only the
        /// sampling bounds R.
        /// </summary>
        internal Alterm findMinSets(BackgroundWorker w, int maxTestSets)
        {
            if (this.altermList.Count == 0)
            {
                return null;
            }

            Alterm R = new Alterm();
            R.addTerm(new Term(new List<Literal>() { new Literal("1") }));

            for (int i = 0; i < this.altermList.Count; i++)
            {
                normalizeAlterm(maxTestSets, R);
                Alterm d = this.altermList[i];
                Alterm ruPrime = this.calculateRuPrime(R, d);
                Alterm outputRu = this.calculateRuBis(R, d);
                Alterm ru = this.calculateRu(R, d);
                Alterm dPrime = new Alterm();
                Alterm dBis = new Alterm();
                this.calculateDPrimeAndBis(ruPrime, d, out dPrime, out dBis);
                Alterm multDprimeRu = this.mult(ru, dPrime);
                Alterm multDbisRu = this.mult(ru, dBis);
                R = new Alterm();
                R.addAlterm(this.debsrel(multDprimeRu, ruPrime));
                R.addAlterm(multDbisRu);
                R.addAlterm(ruPrime);
                R.addAlterm(outputRu);

                if (w != null)
                {
                    if (w.CancellationPending)
                    {
                        return null;
                    }

                    if (w.WorkerReportsProgress)
                    {
                        int progress = (int)((double)i / this.altermList.Count * 100);
                        // Reads the instance's mapping fields as left by whichever wrapper
                        // overload ran last on this object.
                        if (this.BackgroundSupportInterval)
                        {
                            progress = (int)((progress / 100.0d) * this.BackgroundIntervalForSingleTest + this.BackgroundValueForIntervalBegin);
                        }

                        w.ReportProgress(progress);
                    }
                }
            }

            normalizeAlterm(maxTestSets, R);
            return R;
        }

        /// <summary>
        /// Returns, in order, the terms tx of x for which tx.abs(ty) is false for every term ty of
        /// y; with an empty y all of x comes back.
        /// </summary>
        private Alterm debsrel(Alterm x, Alterm y)
        {
            Alterm result = new Alterm();
            foreach (Term tx in x.TermlList)
            {
                bool abs = false;
                foreach (Term ty in y.TermlList)
                {
                    if (tx.abs(ty))
                    {
                        abs = true;
                        break;
                    }
                }

                if (!abs)
                {
                    result.addTerm(tx);
                }
            }

            return result;
        }

        /// <summary>
        /// One addTerm per pair, using Term's * operator, in Ru-major order: 2 terms by 3 terms
        /// gives 6 calls, and an empty side gives an empty result.
        /// </summary>
        private Alterm mult(Alterm Ru, Alterm dBis)
        {
            Alterm res = new Alterm();

            foreach (Term ru in Ru.TermlList)
            {
                foreach (Term dbs in dBis.TermlList)
                {
                    res.addTerm(ru * dbs);
                }
            }

            return res;
        }

        /// <summary>
        /// The parameter named R receives ruPrime from the fold. Matching is by Literal.Name alone,
        /// and each literal of d becomes its own one-literal term in exactly one of the two
        /// outputs.
        /// </summary>
        private void calculateDPrimeAndBis(Alterm R, Alterm d, out Alterm dPrime, out Alterm dBis)
        {
            dPrime = new Alterm();
            dBis = new Alterm();

            List<Literal> varlist = R.getVariableList();
            List<Literal> dLiterals = d.getVariableList();
            foreach (Literal l in dLiterals)
            {
                bool found = false;
                foreach (Literal v in varlist)
                {
                    if (v.Name == l.Name)
                    {
                        found = true;
                    }
                }

                if (found)
                {
                    dPrime.addTerm(new Term(new List<Literal>() { l }));
                }
                else
                {
                    dBis.addTerm(new Term(new List<Literal>() { l }));
                }
            }
        }

        /// <summary>
        /// Keeps R's terms whose count of d's variables is 0, in order; calculateRuBis and
        /// calculateRuPrime filter the same way for counts above 1 and exactly 1.
        /// </summary>
        private Alterm calculateRu(Alterm R, Alterm d)
        {
            Alterm Ru = new Alterm();
            foreach (Term r in R.TermlList)
            {
                int varCount = this.findVariableCount(r, d);
                if (varCount == 0)
                {
                    Ru.addTerm(r);
                }
            }

            return Ru;
        }

        private Alterm calculateRuBis(Alterm R, Alterm d)
        {
            Alterm Ru = new Alterm();
            foreach (Term r in R.TermlList)
            {
                int varCount = this.findVariableCount(r, d);
                if (varCount > 1)
                {
                    Ru.addTerm(r);
                }
            }

            return Ru;
        }

        private Alterm calculateRuPrime(Alterm R, Alterm d)
        {
            Alterm Ru = new Alterm();
            foreach (Term r in R.TermlList)
            {
                int varCount = this.findVariableCount(r, d);
                if (varCount == 1)
                {
                    Ru.addTerm(r);
                }
            }

            return Ru;
        }

        /// <summary>
        /// Rebuilds d's variable list on every call, which means once per term of R in each of the
        /// three filters.
        /// </summary>
        private int findVariableCount(Term t, Alterm d)
        {
            List<Literal> dLiterals = d.getVariableList();
            return t.getVariableOccuranceCount(dLiterals);
        }

        /// <summary>
        /// Tests each of d's literals on its own with a one-item list and keeps those found in t,
        /// in d's order; a literal that d lists twice is added twice.
        /// </summary>
        private List<Literal> findCommonLiterals(Term t, Alterm d)
        {
            List<Literal> l = new List<Literal>();

            List<Literal> dLiterals = d.getVariableList();
            foreach (Literal dLiteral in dLiterals)
            {
                List<Literal> ll = new List<Literal>();
                ll.Add(dLiteral);
                int varcount = t.getVariableOccuranceCount(ll);
                if (varcount > 0)
                {
                    l.Add(dLiteral);
                }
            }

            return l;
        }

        /// <summary>
        /// Joins the clauses with the " /\ " conjunction sign; an empty list gives an empty string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < this.altermList.Count; i++)
            {
                sb.Append(this.altermList[i].ToString());
                if (i != this.altermList.Count - 1)
                {
                    sb.Append(" /\\ ");
                }
            }

            return sb.ToString();
        }
    }
}
