// Stand-in for the C# syntax-tree library (NRefactory 4 API): general nodes for the syntax
// the callers never name (switch, lock, indexers, operators, conditional expressions, ...).
// Such a node keeps its own tokens and holds its sub-nodes as Children, so candidates inside
// are still visited and mutated, and it prints back with its (possibly mutated) children.
using System;
using System.Collections.Generic;

namespace ICSharpCode.NRefactory.Ast
{
    /// <summary>One token of a general node's own text.</summary>
    internal struct TextToken
    {
        public string Text;
        public Location Start;
        /// <summary>The source had white space (or a line break) before it.</summary>
        public bool SpaceBefore;
        public bool LineBefore;

        public TextToken(string text, Location start, bool spaceBefore, bool lineBefore)
        {
            Text = text;
            Start = start;
            SpaceBefore = spaceBefore;
            LineBefore = lineBefore;
        }
    }

    /// <summary>
    /// The own text of a general node: Segments[i] is printed before child i, the last
    /// segment after the last child. Comments and directives are not in it (they are specials).
    /// </summary>
    internal sealed class OwnText
    {
        public readonly List<List<TextToken>> Segments = new List<List<TextToken>>();
        /// <summary>Per child: the source had white space / a line break before it.</summary>
        public readonly List<bool> ChildSpace = new List<bool>();
        public readonly List<bool> ChildLine = new List<bool>();

        public OwnText()
        {
            Segments.Add(new List<TextToken>());
        }
    }

    /// <summary>A general node in a member or list position (indexer, operator, enum member, switch section...).</summary>
    public class OtherNode : AbstractNode
    {
        private string kind;
        internal OwnText text = new OwnText();

        public OtherNode(string kind)
        {
            this.kind = kind;
        }

        /// <summary>The kind of syntax it holds, such as "IndexerDeclaration".</summary>
        public string Kind { get { return kind; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitOtherNode(this, data);
        }

        public override string ToString()
        {
            return "[OtherNode " + kind + "]";
        }
    }

    /// <summary>A general statement (switch, lock, break, yield, ...).</summary>
    public class OtherStatement : Statement
    {
        private string kind;
        internal OwnText text = new OwnText();

        public OtherStatement(string kind)
        {
            this.kind = kind;
        }

        public string Kind { get { return kind; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitOtherStatement(this, data);
        }

        public override string ToString()
        {
            return "[OtherStatement " + kind + "]";
        }
    }

    /// <summary>A general expression (a ? b : c, a[i], typeof(T), x is T, ...).</summary>
    public class OtherExpression : Expression
    {
        private string kind;
        internal OwnText text = new OwnText();

        public OtherExpression(string kind)
        {
            this.kind = kind;
        }

        public string Kind { get { return kind; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitOtherExpression(this, data);
        }

        public override string ToString()
        {
            return "[OtherExpression " + kind + "]";
        }
    }
}
