/*
 * Finds member accesses made through the base keyword and rewrites each into a bare identifier, so
 * a call or field read on the base class becomes an unqualified one. Visiting the compilation unit
 * walks the whole tree, and each base-qualified member reference is added to Candidates along the
 * way. Once the walk ends, checkNode and transform are passed to mutateAutomatically.
 */
using ICSharpCode.NRefactory.Ast;
using ICSharpCode.NRefactory.Visitors;
using MutationTool.Operator;

namespace MutationTool.Operator
{
    class ISKOperator : TypeExpertOperator
    {

        public override object VisitMethodDeclaration(MethodDeclaration methodDeclaration, object data)
        {
            return base.VisitMethodDeclaration(methodDeclaration, data);
        }
        public override object VisitConstructorDeclaration(ConstructorDeclaration constructorDeclaration, object data)
        {
            return base.VisitConstructorDeclaration(constructorDeclaration, data);
        }
        public override object VisitMemberReferenceExpression(MemberReferenceExpression memberReferenceExpression, object data)
        {
            if (checkNode(memberReferenceExpression))
                base.Candidates.Add(memberReferenceExpression);

            // The base visit still runs after a match, so nested references inside the node are
            // also examined.
            return base.VisitMemberReferenceExpression(memberReferenceExpression, data);
        }

        private bool checkNode(AbstractNode node)
        {
            if (node is MemberReferenceExpression)
            {
                MemberReferenceExpression candidateNode = node as MemberReferenceExpression;
                // For example, base.Count qualifies, while this.Count or list.Count does not.
                if (candidateNode.TargetObject is BaseReferenceExpression)
                    return true;
            }
            return false;
        }

        private AbstractNode transform(AbstractNode node)
        {
            if (node is MemberReferenceExpression)
            {
                // The line range comes from the enclosing parent nodes and is stored in inherited
                // fields as a side effect.
                mutatedLineBegin = getRecursiveParentLineBegin(node);
                mutatedLineEnd = getRecursiveParentLineEnd(node);
                MemberReferenceExpression candidateNode = node as MemberReferenceExpression;
                // base.Count becomes Count, which then binds through ordinary name lookup,
                // possibly to a derived override or a local.
                return new IdentifierExpression(candidateNode.FieldName);
            }
            return null;
        }

        #region Override Properties
        public override string Information
        {
            get { return "Base keyword deletion"; }
        }

        public override OperatorTypes OperatorType
        {
            get { return OperatorTypes.Object; }
        }
        #endregion

        public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
        {
            // The full traversal comes first, so candidates are gathered before
            // mutateAutomatically is called.
            base.VisitCompilationUnit(compilationUnit, data);
            mutateAutomatically(checkNode, transform);
            return null;
        }

    }
}
