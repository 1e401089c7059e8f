// Stand-in for the C# syntax-tree library (NRefactory 4 API): puts comments, preprocessor
// directives and inactive source text back into the printed text. Each special is written
// before the first node or token printed that followed it in the source; the rest at the end
// of the compilation unit. The list of specials is not changed, so it serves every printing.
using System;
using System.Collections.Generic;

namespace ICSharpCode.NRefactory.PrettyPrinter
{
    public class SpecialNodesInserter
    {
        private readonly List<ISpecial> specials;
        private readonly CSharpOutputVisitor outputVisitor;
        private int next;

        private SpecialNodesInserter(IEnumerable<ISpecial> specials, CSharpOutputVisitor outputVisitor)
        {
            this.specials = new List<ISpecial>(specials ?? new ISpecial[0]);
            this.outputVisitor = outputVisitor;
        }

        public static SpecialNodesInserter Install(IEnumerable<ISpecial> specials, CSharpOutputVisitor outputVisitor)
        {
            if (outputVisitor == null)
                throw new ArgumentNullException("outputVisitor");
            SpecialNodesInserter inserter = new SpecialNodesInserter(specials, outputVisitor);
            outputVisitor.inserter = inserter;
            return inserter;
        }

        /// <summary>Writes the specials not yet written and detaches from the output visitor.</summary>
        public void Finish()
        {
            if (outputVisitor.inserter != this)
                return;
            FlushAll();
            outputVisitor.inserter = null;
        }

        /// <summary>Writes every special that starts before the given position (unknown positions write none).</summary>
        internal void Flush(Location before)
        {
            if (before.Line <= 0)
                return;
            while (next < specials.Count && specials[next].StartPosition < before)
                Write(specials[next++]);
        }

        internal void FlushAll()
        {
            while (next < specials.Count)
                Write(specials[next++]);
        }

        private void Write(ISpecial special)
        {
            OutputWriter w = outputVisitor.w;
            Comment comment = special as Comment;
            if (comment != null)
            {
                switch (comment.CommentType)
                {
                    case CommentType.SingleLine:
                        w.Space();
                        w.Write(comment.CommentText);
                        w.NewLine();
                        break;
                    case CommentType.Documentation:
                        w.EnsureLineStart();
                        foreach (string line in comment.CommentText.Split('\n'))
                        {
                            w.Write(line);
                            w.NewLine();
                        }
                        break;
                    default:
                        w.Space();
                        w.Write(comment.CommentText);
                        if (comment.CommentText.IndexOf('\n') >= 0)
                            w.NewLine();
                        else
                            w.Space();
                        break;
                }
                return;
            }
            PreprocessingDirective directive = special as PreprocessingDirective;
            if (directive != null)
            {
                w.EnsureLineStart();
                if (directive.IsInactiveText)
                    w.WriteRaw(directive.Arg);
                else
                    w.WriteRaw(directive.ToString());
                w.EnsureLineStart();
                return;
            }
            w.EnsureLineStart();
            w.WriteRaw(special.ToString());
            w.EnsureLineStart();
        }
    }
}
