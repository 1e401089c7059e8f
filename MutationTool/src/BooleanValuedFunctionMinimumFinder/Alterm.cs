/*
 * Holds an ordered list of Term objects read as a disjunction, printed as the terms joined by " \/
 * " inside parentheses. Terms come in through the list constructor, addTerm or addAlterm, and
 * IsEmpty is set by those calls and by clearLiteralList rather than worked out from Count. toList
 * turns each term into the names of its literals, leaving out any named "1". getOnlyMinimumSets
 * and clean then use those sizes or literal counts to keep only the shortest term lists or to drop
 * long terms.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace BooleanValuedFunctionMinimumFinder
{
    internal class Alterm
    {
        internal List<Term> TermlList
        {
            get { return termlList; }
            set { termlList = value; }
        }
        private List<Term> termlList = new List<Term>();
        private bool isEmpty = true;
        public bool IsEmpty
        {
            get { return isEmpty; }
            set { isEmpty = value; }
        }

        public Alterm()
        {
            isEmpty = true;
            termlList = new List<Term>();
        }

        public Alterm(List<Term> termList)
        {
            termlList = new List<Term>();
            termlList.AddRange(termList);
            // Marked non-empty even when termList has no items, so IsEmpty reflects how the
            // instance was built, not Count.
            isEmpty = false;
        }

        public void addTerm(Term t)
        {
            termlList.Add(t);
            isEmpty = false;
        }

        public void clearLiteralList()
        {
            termlList.Clear();
            isEmpty = true;
        }

        public override string ToString()
        {
            StringBuilder alterm = new StringBuilder();
            alterm.Append("(");
            // The separator goes only between terms, so an empty list prints "()" and a single
            // term prints without any separator.
            for (int i = 0; i < termlList.Count; i++)
            {
                alterm.Append(termlList[i].ToString());
                if (i != termlList.Count - 1)
                    alterm.Append(" \\/ ");
            }
            alterm.Append(")");
            return alterm.ToString();
        }

        /// <summary>
        /// Flattens the literals of every term in order, so a literal that appears in several terms
        /// appears that many times here.
        /// </summary>
        internal List<Literal> getVariableList()
        {
            List<Literal> variableList = new List<Literal>();
            foreach (Term t in termlList)
            {
                variableList.AddRange(t.getLiteralsList());
            }
            return variableList;
        }

        /// <summary>
        /// Shares the same Term instances with alterm rather than copying them. IsEmpty changes only
        /// if alterm has at least one term.
        /// </summary>
        internal void addAlterm(Alterm alterm)
        {
            foreach (Term t in alterm.TermlList)
            {
                addTerm(t);
            }
        }

        internal List<List<string>> toList()
        {
            List<List<string>> termList = new List<List<string>>();
            foreach (Term t in termlList)
            {
                List<string> newTerm = new List<string>();
                foreach (Literal l in t.getLiteralsList())
                {
                    // Literals named "1" are dropped, so a term made only of them becomes an empty
                    // list, which getOnlyMinimumSets then treats as size zero.
                    if (l.Name != "1")
                        newTerm.Add(l.Name);
                }
                termList.Add(newTerm);
            }
            return termList;
        }

        internal List<List<string>> getOnlyMinimumSets()
        {

            List<List<string>> termList = toList();
            // With no terms, minCount stays int.MaxValue and an empty list is returned. Ties are
            // all kept: sizes 2, 3, 2 return both size-2 lists.
            int minCount = int.MaxValue;
            foreach (List<string> term in termList)
            {
                if (minCount > term.Count)
                    minCount = term.Count;
            }
            List<List<string>> onlyMinimalTermList = new List<List<string>>();
            foreach (List<string> term in termList)
            {
                if (term.Count == minCount)
                    onlyMinimalTermList.Add(term);
            }
            return onlyMinimalTermList;
        }

        internal void clean(int maxItemsCount)
        {
            for (int i = 0; i < termlList.Count; i++)
            {
                // Counts every literal, including any named "1". With maxItemsCount 2, a term of 3
                // literals stays and a term of 4 is removed.
                if (termlList[i].getLiteralCount() > maxItemsCount + 1)
                {
                    termlList.Remove(termlList[i]);
                    // Removal shifts the next term into index i, so stepping back makes the loop
                    // check that term instead of skipping it.
                    i--;
                }

            }
        }
    }
}
