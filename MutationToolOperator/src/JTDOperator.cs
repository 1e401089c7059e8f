/*
 * Removes the explicit `this.` qualifier from member accesses in parsed C# source to produce
 * mutants. The visitor first walks the whole compilation unit, tracking whether it is inside a
 * struct and inside a struct constructor, and records each qualifying `this.` member reference in
 * Candidates. Only after that walk does it pass its check and rewrite callbacks to the inherited
 * automatic mutation step.
 */
namespace MutationTool.Operator
{
    using ICSharpCode.NRefactory.Ast;
    using ICSharpCode.NRefactory.Visitors;

    class JTDOperator : TypeExpertOperator
    {
        /// <summary>
        /// Set from the most recently visited type declaration; interfaces, enums and other kinds
        /// leave the previous value unchanged.
        /// </summary>
        private bool isStruct;
        /// <summary>
        /// Becomes true on entering a struct constructor and stays true until a method declaration
        /// is visited inside a struct, so references in that span are not candidates.
        /// </summary>
        private bool isStructConstructor;

        public JTDOperator():base()
        {
            isStruct = false;
            isStructConstructor = false;
        }
        
        public override object VisitTypeDeclaration(TypeDeclaration typeDeclaration, object data)
        {
            if (typeDeclaration.Type == ClassType.Struct)
                isStruct = true;
            else if (typeDeclaration.Type == ClassType.Class)
                isStruct = false;
            return base.VisitTypeDeclaration(typeDeclaration, data);
        }
        public override object VisitConstructorDeclaration(ConstructorDeclaration constructorDeclaration, object data)
        {
            if (isStruct)
                isStructConstructor = true;
            return base.VisitConstructorDeclaration(constructorDeclaration, data);
        }
        
        public override object VisitMethodDeclaration(MethodDeclaration methodDeclaration, object data)
        {
            if (isStruct)
                isStructConstructor = false;
            return base.VisitMethodDeclaration(methodDeclaration, data);
        }
        
        public override object VisitMemberReferenceExpression(MemberReferenceExpression memberReferenceExpression, object data)
        {
            if (checkNode(memberReferenceExpression))
                Candidates.Add(memberReferenceExpression);
            return base.VisitMemberReferenceExpression(memberReferenceExpression, data);
        }

        private bool checkNode(AbstractNode node)
        {
            if (node is MemberReferenceExpression)
            {
                MemberReferenceExpression candidateNode = node as MemberReferenceExpression;
                // Matches only a direct `this` target: `this.count` qualifies, while `other.count`
                // does not, and neither does the outer access of `this.a.b`.
                if (candidateNode.TargetObject is ThisReferenceExpression && !isStructConstructor)
                    return true;
            }
            return false;
        }
        public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
        {
            // The base walk must finish first so Candidates is filled before mutation runs; null
            // is returned instead of the base result.
            base.VisitCompilationUnit(compilationUnit, data);
            this.mutateAutomatically(new CheckNodeFunction(this.checkNode), new TransformFunction(this.transform));
            return null;
        }

        private AbstractNode transform(AbstractNode node)
        {
            if (node is MemberReferenceExpression)
            {
                // The line range is read from the node's ancestors before the node is replaced.
                this.mutatedLineBegin = getRecursiveParentLineBegin(node);
                this.mutatedLineEnd = getRecursiveParentLineEnd(node);
                MemberReferenceExpression candidateNode = node as MemberReferenceExpression;
                // Keeps only the member name, so `this.count` becomes `count`; any other node kind
                // yields null.
                return new IdentifierExpression(candidateNode.FieldName);
            }
            return null;
        }

        public override string Information
        {
            get { return "Base keyword deletion"; }
        }

        public override OperatorTypes OperatorType
        {
            get { return OperatorTypes.Object; }
        }
    }
}
