// Stand-in for the C# syntax-tree library (NRefactory 4 API): puts comments and preprocessor
// directives back into the printed text at their original places.
using System;
using System.Collections.Generic;

namespace ICSharpCode.NRefactory.PrettyPrinter
{
    public class SpecialNodesInserter
    {
        private readonly List<ISpecial> specials;
        private readonly CSharpOutputVisitor outputVisitor;

        private SpecialNodesInserter(IEnumerable<ISpecial> specials, CSharpOutputVisitor outputVisitor)
        {
            this.specials = new List<ISpecial>(specials ?? new ISpecial[0]);
            this.outputVisitor = outputVisitor;
        }

        public static SpecialNodesInserter Install(IEnumerable<ISpecial> specials, CSharpOutputVisitor outputVisitor)
        {
            SpecialNodesInserter inserter = new SpecialNodesInserter(specials, outputVisitor);
            outputVisitor.inserter = inserter;
            return inserter;
        }

        public void Finish()
        {
            if (outputVisitor.inserter == this)
                outputVisitor.inserter = null;
        }
    }
}
