// Stand-in for the C# syntax-tree library (NRefactory 4 API): prints a tree as C#.
using System;
using System.Text;
using ICSharpCode.NRefactory.Ast;
using ICSharpCode.NRefactory.Visitors;

namespace ICSharpCode.NRefactory.PrettyPrinter
{
    public class CSharpOutputVisitor : AbstractAstVisitor
    {
        private readonly StringBuilder text = new StringBuilder();
        internal SpecialNodesInserter inserter;

        /// <summary>The C# text printed so far.</summary>
        public string Text
        {
            get { return text.ToString(); }
        }
    }
}
