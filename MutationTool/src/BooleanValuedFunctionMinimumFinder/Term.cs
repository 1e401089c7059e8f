/*
 * A term is an ordered list of literals that are compared only by Name. It can be built literal by
 * literal, or by concatenating two terms with *. It can count how often given variables occur in
 * it, and it can test whether every literal of another term also appears in it. Constructors and
 * getLiteralsList copy the list itself but share the Literal objects, so callers never alias the
 * internal list.
 */
using System.Collections.Generic;
using System.Text;

namespace BooleanValuedFunctionMinimumFinder
{
    class Term
    {
        List<Literal> literalList = new List<Literal>();
        public Term()
        {
            literalList = new List<Literal>();
        }

        public Term(List<Literal> literalList)
        {
            // Copies the caller's list, so later changes to that list do not affect this term.
            this.literalList = new List<Literal>();
            this.literalList.AddRange(literalList);
        }

        //dodaje znak do literalu
        public void addLiteral(Literal l)
        {
            literalList.Add(l);
        }

        //usuwa wszystkie znaki
        public void clearLiteralList()
        {
            literalList.Clear();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Literal l in literalList)
            {
                sb.Append(l.Name);
            }
            return sb.ToString();
        }

        internal List<Literal> getLiteralsList()
        {
            List<Literal> newl = new List<Literal>();
            newl.AddRange(literalList);
            return newl;
        }

        /// <summary>
        /// Counts every matching pair, so duplicates on either side count each time: for variables
        /// [a, b] and literals [a, a, c] the result is 2.
        /// </summary>
        internal int getVariableOccuranceCount(List<Literal> variableList)
        {
            int count = 0;
            foreach (Literal vl in variableList)
            {
                foreach (Literal cl in literalList)
                {
                    if (cl.Name == vl.Name)
                        count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Returns true when every literal name of y occurs in this term, and true when y is empty:
        /// for x = ab, y = a gives true and y = ac gives false.
        /// </summary>
        public bool abs(Term y)
        {
            bool result = true;

            List<Literal> xList = getLiteralsList();
            List<Literal> yList = y.getLiteralsList();

            bool found;
            foreach (Literal ly in yList)
            {
                found = false;
                foreach (Literal lx in xList)
                {
                    if (ly.Name == lx.Name)
                    {
                        found = true;
                    }
                }
                if (found == false)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Keeps x's literals and then y's, with duplicates: ab * bc gives abbc.
        /// </summary>
        public static Term operator *(Term x, Term y)
        {
            Term product = new Term();

            foreach (Literal xl in x.getLiteralsList())
            {
                product.addLiteral(xl);
            }

            foreach (Literal yl in y.getLiteralsList())
            {
                product.addLiteral(yl);
            }

            return product;
        }

        internal int getLiteralCount()
        {
            return literalList.Count;
        }
    }
}
