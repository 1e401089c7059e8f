// Stand-in for the C# syntax-tree library (NRefactory 4 API): the node base classes and null
// objects. Written from the callers' use; the callers walk nodes through their public
// properties by reflection, so every child is reachable through exactly one public property,
// child lists are the live List<T>, and Parent is declared as INode.
using System;
using System.Collections.Generic;

namespace ICSharpCode.NRefactory.Ast
{
    public interface INode
    {
        INode Parent { get; set; }
        List<INode> Children { get; set; }
        Location StartLocation { get; set; }
        Location EndLocation { get; set; }
        object AcceptChildren(IAstVisitor visitor, object data);
        object AcceptVisitor(IAstVisitor visitor, object data);
    }

    /// <summary>
    /// Base of every node. Nodes keep reference identity (Equals is not overridden).
    /// Children holds the contents of the compilation unit, namespaces, types, blocks and
    /// general nodes; other nodes hold their children in their own properties.
    /// </summary>
    public abstract class AbstractNode : INode
    {
        private INode parent;
        private List<INode> children = new List<INode>();
        private Location startLocation;
        private Location endLocation;

        public INode Parent
        {
            get { return parent; }
            set { if (!IsNullObject) parent = value; }
        }

        public List<INode> Children
        {
            get { return children; }
            set { if (!IsNullObject) children = value; }
        }

        public Location StartLocation
        {
            get { return startLocation; }
            set { if (!IsNullObject) startLocation = value; }
        }

        public Location EndLocation
        {
            get { return endLocation; }
            set { if (!IsNullObject) endLocation = value; }
        }

        /// <summary>Null objects are shared, so they take no parent, children or location.</summary>
        internal virtual bool IsNullObject { get { return false; } }

        public virtual void AddChild(INode childNode)
        {
            if (childNode == null || IsNullObject)
                return;
            children.Add(childNode);
        }

        public abstract object AcceptVisitor(IAstVisitor visitor, object data);

        public virtual object AcceptChildren(IAstVisitor visitor, object data)
        {
            foreach (INode child in children.ToArray())
            {
                if (child != null)
                    child.AcceptVisitor(visitor, data);
            }
            return data;
        }

        public override string ToString()
        {
            return "[" + GetType().Name + "]";
        }
    }

    public abstract class Expression : AbstractNode
    {
        public static readonly Expression Null = new NullExpression();

        public virtual bool IsNull { get { return false; } }

        public static Expression CheckNull(Expression expression)
        {
            return expression == null ? Null : expression;
        }
    }

    internal sealed class NullExpression : Expression
    {
        internal override bool IsNullObject { get { return true; } }
        public override bool IsNull { get { return true; } }
        public override object AcceptVisitor(IAstVisitor visitor, object data) { return null; }
        public override string ToString() { return "[NullExpression]"; }
    }

    public abstract class Statement : AbstractNode
    {
        public static readonly Statement Null = new NullStatement();

        public virtual bool IsNull { get { return false; } }

        public static Statement CheckNull(Statement statement)
        {
            return statement == null ? Null : statement;
        }
    }

    internal sealed class NullStatement : Statement
    {
        internal override bool IsNullObject { get { return true; } }
        public override bool IsNull { get { return true; } }
        public override object AcceptVisitor(IAstVisitor visitor, object data) { return null; }
        public override string ToString() { return "[NullStatement]"; }
    }
}
