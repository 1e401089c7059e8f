// Stand-in for the C# syntax-tree library (NRefactory 4 API): the depth-first visitor base.
// Each VisitX dispatches every child of the node, in the order of its properties, through
// child.AcceptVisitor(this, data); null children and null objects are skipped.
using System.Collections.Generic;
using ICSharpCode.NRefactory.Ast;

namespace ICSharpCode.NRefactory.Visitors
{
    /// <summary>
    /// Every VisitX returns null after passing the node's children back through AcceptVisitor, so
    /// an override that does not call the base method stops the walk below its node. NRefactory 4's
    /// generated visitor Debug.Asserts that nodes and child lists are not null and relies on Null
    /// objects such as TypeReference.Null; this stub skips nulls instead.
    /// </summary>
    public abstract class AbstractAstVisitor : IAstVisitor
    {
        protected void VisitChild(INode node, object data)
        {
            if (node != null)
                node.AcceptVisitor(this, data);
        }

        /// <summary>Visits a copy of the list, so a visit may change the list itself.</summary>
        protected void VisitList<T>(List<T> list, object data) where T : class, INode
        {
            if (list == null)
                return;
            // NRefactory 4 enumerates the live list here, so in the library a visit that adds or
            // removes items makes the List<T> enumerator throw InvalidOperationException.
            foreach (T node in list.ToArray())
                VisitChild(node, data);
        }

        public virtual object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
        {
            // Returns null where NRefactory 4 returns the result of AcceptChildren, which is the
            // data argument; VisitBlockStatement differs from the library in the same way.
            compilationUnit.AcceptChildren(this, data);
            return null;
        }

        public virtual object VisitUsing(Using @using, object data)
        {
            // Visits nothing, whereas NRefactory 4 visits the using's Alias type reference.
            return null;
        }

        public virtual object VisitNamespaceDeclaration(NamespaceDeclaration namespaceDeclaration, object data)
        {
            namespaceDeclaration.AcceptChildren(this, data);
            return null;
        }

        public virtual object VisitAttributeSection(AttributeSection attributeSection, object data)
        {
            VisitList(attributeSection.Attributes, data);
            return null;
        }

        public virtual object VisitAttribute(Attribute attribute, object data)
        {
            VisitList(attribute.Arguments, data);
            return null;
        }

        public virtual object VisitTemplateDefinition(TemplateDefinition templateDefinition, object data)
        {
            VisitList(templateDefinition.Attributes, data);
            VisitList(templateDefinition.Bases, data);
            return null;
        }

        public virtual object VisitTypeDeclaration(TypeDeclaration typeDeclaration, object data)
        {
            VisitList(typeDeclaration.Attributes, data);
            VisitList(typeDeclaration.Templates, data);
            VisitList(typeDeclaration.BaseTypes, data);
            typeDeclaration.AcceptChildren(this, data);
            return null;
        }

        public virtual object VisitInterfaceImplementation(InterfaceImplementation interfaceImplementation, object data)
        {
            VisitChild(interfaceImplementation.InterfaceType, data);
            return null;
        }

        public virtual object VisitMethodDeclaration(MethodDeclaration methodDeclaration, object data)
        {
            VisitList(methodDeclaration.Attributes, data);
            VisitChild(methodDeclaration.TypeReference, data);
            VisitList(methodDeclaration.InterfaceImplementations, data);
            VisitList(methodDeclaration.Templates, data);
            VisitList(methodDeclaration.Parameters, data);
            VisitChild(methodDeclaration.Body, data);
            return null;
        }

        public virtual object VisitConstructorInitializer(ConstructorInitializer constructorInitializer, object data)
        {
            VisitList(constructorInitializer.Arguments, data);
            return null;
        }

        public virtual object VisitConstructorDeclaration(ConstructorDeclaration constructorDeclaration, object data)
        {
            VisitList(constructorDeclaration.Attributes, data);
            VisitList(constructorDeclaration.Parameters, data);
            VisitChild(constructorDeclaration.ConstructorInitializer, data);
            VisitChild(constructorDeclaration.Body, data);
            return null;
        }

        public virtual object VisitFieldDeclaration(FieldDeclaration fieldDeclaration, object data)
        {
            VisitList(fieldDeclaration.Attributes, data);
            VisitChild(fieldDeclaration.TypeReference, data);
            VisitList(fieldDeclaration.Fields, data);
            return null;
        }

        public virtual object VisitVariableDeclaration(VariableDeclaration variableDeclaration, object data)
        {
            VisitChild(variableDeclaration.Initializer, data);
            return null;
        }

        public virtual object VisitPropertyDeclaration(PropertyDeclaration propertyDeclaration, object data)
        {
            VisitList(propertyDeclaration.Attributes, data);
            VisitChild(propertyDeclaration.TypeReference, data);
            VisitList(propertyDeclaration.InterfaceImplementations, data);
            VisitChild(propertyDeclaration.GetRegion, data);
            VisitChild(propertyDeclaration.SetRegion, data);
            VisitChild(propertyDeclaration.Initializer, data);
            return null;
        }

        public virtual object VisitPropertyGetRegion(PropertyGetRegion propertyGetRegion, object data)
        {
            VisitList(propertyGetRegion.Attributes, data);
            VisitChild(propertyGetRegion.Block, data);
            return null;
        }

        public virtual object VisitPropertySetRegion(PropertySetRegion propertySetRegion, object data)
        {
            VisitList(propertySetRegion.Attributes, data);
            VisitChild(propertySetRegion.Block, data);
            return null;
        }

        public virtual object VisitEventDeclaration(EventDeclaration eventDeclaration, object data)
        {
            VisitList(eventDeclaration.Attributes, data);
            VisitChild(eventDeclaration.TypeReference, data);
            VisitList(eventDeclaration.InterfaceImplementations, data);
            VisitChild(eventDeclaration.Initializer, data);
            VisitChild(eventDeclaration.AddRegion, data);
            VisitChild(eventDeclaration.RemoveRegion, data);
            return null;
        }

        public virtual object VisitEventAddRegion(EventAddRegion eventAddRegion, object data)
        {
            VisitList(eventAddRegion.Attributes, data);
            VisitChild(eventAddRegion.Block, data);
            return null;
        }

        public virtual object VisitEventRemoveRegion(EventRemoveRegion eventRemoveRegion, object data)
        {
            VisitList(eventRemoveRegion.Attributes, data);
            VisitChild(eventRemoveRegion.Block, data);
            return null;
        }

        public virtual object VisitDelegateDeclaration(DelegateDeclaration delegateDeclaration, object data)
        {
            VisitList(delegateDeclaration.Attributes, data);
            VisitChild(delegateDeclaration.ReturnType, data);
            VisitList(delegateDeclaration.Templates, data);
            VisitList(delegateDeclaration.Parameters, data);
            return null;
        }

        public virtual object VisitParameterDeclarationExpression(ParameterDeclarationExpression parameterDeclarationExpression, object data)
        {
            VisitList(parameterDeclarationExpression.Attributes, data);
            VisitChild(parameterDeclarationExpression.TypeReference, data);
            VisitChild(parameterDeclarationExpression.DefaultValue, data);
            return null;
        }

        public virtual object VisitTypeReference(TypeReference typeReference, object data)
        {
            VisitList(typeReference.GenericTypes, data);
            return null;
        }

        public virtual object VisitBlockStatement(BlockStatement blockStatement, object data)
        {
            blockStatement.AcceptChildren(this, data);
            return null;
        }

        public virtual object VisitExpressionStatement(ExpressionStatement expressionStatement, object data)
        {
            VisitChild(expressionStatement.Expression, data);
            return null;
        }

        public virtual object VisitLocalVariableDeclaration(LocalVariableDeclaration localVariableDeclaration, object data)
        {
            VisitChild(localVariableDeclaration.TypeReference, data);
            VisitList(localVariableDeclaration.Variables, data);
            return null;
        }

        public virtual object VisitReturnStatement(ReturnStatement returnStatement, object data)
        {
            VisitChild(returnStatement.Expression, data);
            return null;
        }

        public virtual object VisitThrowStatement(ThrowStatement throwStatement, object data)
        {
            VisitChild(throwStatement.Expression, data);
            return null;
        }

        public virtual object VisitIfElseStatement(IfElseStatement ifElseStatement, object data)
        {
            VisitChild(ifElseStatement.Condition, data);
            VisitChild(ifElseStatement.TrueStatement, data);
            VisitChild(ifElseStatement.FalseStatement, data);
            return null;
        }

        public virtual object VisitForStatement(ForStatement forStatement, object data)
        {
            VisitList(forStatement.Initializers, data);
            VisitChild(forStatement.Condition, data);
            VisitList(forStatement.Iterator, data);
            VisitChild(forStatement.EmbeddedStatement, data);
            return null;
        }

        public virtual object VisitDoLoopStatement(DoLoopStatement doLoopStatement, object data)
        {
            VisitChild(doLoopStatement.Condition, data);
            VisitChild(doLoopStatement.EmbeddedStatement, data);
            return null;
        }

        public virtual object VisitForeachStatement(ForeachStatement foreachStatement, object data)
        {
            VisitChild(foreachStatement.TypeReference, data);
            VisitChild(foreachStatement.Expression, data);
            VisitChild(foreachStatement.EmbeddedStatement, data);
            return null;
        }

        public virtual object VisitUsingStatement(UsingStatement usingStatement, object data)
        {
            VisitChild(usingStatement.ResourceAcquisition, data);
            VisitChild(usingStatement.EmbeddedStatement, data);
            return null;
        }

        public virtual object VisitTryCatchStatement(TryCatchStatement tryCatchStatement, object data)
        {
            VisitChild(tryCatchStatement.StatementBlock, data);
            VisitList(tryCatchStatement.CatchClauses, data);
            VisitChild(tryCatchStatement.FinallyBlock, data);
            return null;
        }

        public virtual object VisitCatchClause(CatchClause catchClause, object data)
        {
            VisitChild(catchClause.TypeReference, data);
            VisitChild(catchClause.Condition, data);
            VisitChild(catchClause.StatementBlock, data);
            return null;
        }

        public virtual object VisitAssignmentExpression(AssignmentExpression assignmentExpression, object data)
        {
            VisitChild(assignmentExpression.Left, data);
            VisitChild(assignmentExpression.Right, data);
            return null;
        }

        public virtual object VisitBinaryOperatorExpression(BinaryOperatorExpression binaryOperatorExpression, object data)
        {
            VisitChild(binaryOperatorExpression.Left, data);
            VisitChild(binaryOperatorExpression.Right, data);
            return null;
        }

        public virtual object VisitUnaryOperatorExpression(UnaryOperatorExpression unaryOperatorExpression, object data)
        {
            VisitChild(unaryOperatorExpression.Expression, data);
            return null;
        }

        public virtual object VisitPrimitiveExpression(PrimitiveExpression primitiveExpression, object data)
        {
            return null;
        }

        public virtual object VisitIdentifierExpression(IdentifierExpression identifierExpression, object data)
        {
            VisitList(identifierExpression.TypeArguments, data);
            return null;
        }

        public virtual object VisitMemberReferenceExpression(MemberReferenceExpression memberReferenceExpression, object data)
        {
            VisitChild(memberReferenceExpression.TargetObject, data);
            VisitList(memberReferenceExpression.TypeArguments, data);
            return null;
        }

        public virtual object VisitInvocationExpression(InvocationExpression invocationExpression, object data)
        {
            VisitChild(invocationExpression.TargetObject, data);
            VisitList(invocationExpression.Arguments, data);
            return null;
        }

        public virtual object VisitParenthesizedExpression(ParenthesizedExpression parenthesizedExpression, object data)
        {
            VisitChild(parenthesizedExpression.Expression, data);
            return null;
        }

        public virtual object VisitCastExpression(CastExpression castExpression, object data)
        {
            VisitChild(castExpression.CastTo, data);
            VisitChild(castExpression.Expression, data);
            return null;
        }

        public virtual object VisitObjectCreateExpression(ObjectCreateExpression objectCreateExpression, object data)
        {
            VisitChild(objectCreateExpression.CreateType, data);
            VisitList(objectCreateExpression.Parameters, data);
            VisitChild(objectCreateExpression.ObjectInitializer, data);
            return null;
        }

        public virtual object VisitTypeReferenceExpression(TypeReferenceExpression typeReferenceExpression, object data)
        {
            VisitChild(typeReferenceExpression.TypeReference, data);
            return null;
        }

        public virtual object VisitLambdaExpression(LambdaExpression lambdaExpression, object data)
        {
            VisitList(lambdaExpression.Parameters, data);
            VisitChild(lambdaExpression.ExpressionBody, data);
            VisitChild(lambdaExpression.StatementBody, data);
            return null;
        }

        public virtual object VisitBaseReferenceExpression(BaseReferenceExpression baseReferenceExpression, object data)
        {
            return null;
        }

        public virtual object VisitThisReferenceExpression(ThisReferenceExpression thisReferenceExpression, object data)
        {
            return null;
        }

        public virtual object VisitOtherNode(OtherNode otherNode, object data)
        {
            otherNode.AcceptChildren(this, data);
            return null;
        }

        public virtual object VisitOtherStatement(OtherStatement otherStatement, object data)
        {
            otherStatement.AcceptChildren(this, data);
            return null;
        }

        public virtual object VisitOtherExpression(OtherExpression otherExpression, object data)
        {
            otherExpression.AcceptChildren(this, data);
            return null;
        }
    }
}
