// Stand-in for the C# syntax-tree library (NRefactory 4 API): the visitor interface, one
// method per node kind.
using ICSharpCode.NRefactory.Ast;

namespace ICSharpCode.NRefactory
{
    /// <summary>
    /// NRefactory 4's IAstVisitor has a method for each of its many node kinds, such as
    /// VisitSwitchStatement, VisitBreakStatement and VisitArrayCreateExpression. This stub declares
    /// only these. VisitOtherNode, VisitOtherStatement and VisitOtherExpression are for the general
    /// nodes and have no counterpart there.
    /// </summary>
    public interface IAstVisitor
    {
        object VisitCompilationUnit(CompilationUnit compilationUnit, object data);
        object VisitUsing(Using @using, object data);
        object VisitNamespaceDeclaration(NamespaceDeclaration namespaceDeclaration, object data);
        object VisitAttributeSection(AttributeSection attributeSection, object data);
        object VisitAttribute(Attribute attribute, object data);
        object VisitTemplateDefinition(TemplateDefinition templateDefinition, object data);
        object VisitTypeDeclaration(TypeDeclaration typeDeclaration, object data);
        object VisitInterfaceImplementation(InterfaceImplementation interfaceImplementation, object data);
        object VisitMethodDeclaration(MethodDeclaration methodDeclaration, object data);
        object VisitConstructorInitializer(ConstructorInitializer constructorInitializer, object data);
        object VisitConstructorDeclaration(ConstructorDeclaration constructorDeclaration, object data);
        object VisitFieldDeclaration(FieldDeclaration fieldDeclaration, object data);
        object VisitVariableDeclaration(VariableDeclaration variableDeclaration, object data);
        object VisitPropertyDeclaration(PropertyDeclaration propertyDeclaration, object data);
        object VisitPropertyGetRegion(PropertyGetRegion propertyGetRegion, object data);
        object VisitPropertySetRegion(PropertySetRegion propertySetRegion, object data);
        object VisitEventDeclaration(EventDeclaration eventDeclaration, object data);
        object VisitEventAddRegion(EventAddRegion eventAddRegion, object data);
        object VisitEventRemoveRegion(EventRemoveRegion eventRemoveRegion, object data);
        object VisitDelegateDeclaration(DelegateDeclaration delegateDeclaration, object data);
        object VisitParameterDeclarationExpression(ParameterDeclarationExpression parameterDeclarationExpression, object data);
        object VisitTypeReference(TypeReference typeReference, object data);
        object VisitBlockStatement(BlockStatement blockStatement, object data);
        object VisitExpressionStatement(ExpressionStatement expressionStatement, object data);
        object VisitLocalVariableDeclaration(LocalVariableDeclaration localVariableDeclaration, object data);
        object VisitReturnStatement(ReturnStatement returnStatement, object data);
        object VisitThrowStatement(ThrowStatement throwStatement, object data);
        object VisitIfElseStatement(IfElseStatement ifElseStatement, object data);
        object VisitForStatement(ForStatement forStatement, object data);
        object VisitDoLoopStatement(DoLoopStatement doLoopStatement, object data);
        object VisitForeachStatement(ForeachStatement foreachStatement, object data);
        object VisitUsingStatement(UsingStatement usingStatement, object data);
        object VisitTryCatchStatement(TryCatchStatement tryCatchStatement, object data);
        object VisitCatchClause(CatchClause catchClause, object data);
        object VisitAssignmentExpression(AssignmentExpression assignmentExpression, object data);
        object VisitBinaryOperatorExpression(BinaryOperatorExpression binaryOperatorExpression, object data);
        object VisitUnaryOperatorExpression(UnaryOperatorExpression unaryOperatorExpression, object data);
        object VisitPrimitiveExpression(PrimitiveExpression primitiveExpression, object data);
        object VisitIdentifierExpression(IdentifierExpression identifierExpression, object data);
        object VisitMemberReferenceExpression(MemberReferenceExpression memberReferenceExpression, object data);
        object VisitInvocationExpression(InvocationExpression invocationExpression, object data);
        object VisitParenthesizedExpression(ParenthesizedExpression parenthesizedExpression, object data);
        object VisitCastExpression(CastExpression castExpression, object data);
        object VisitObjectCreateExpression(ObjectCreateExpression objectCreateExpression, object data);
        object VisitTypeReferenceExpression(TypeReferenceExpression typeReferenceExpression, object data);
        object VisitLambdaExpression(LambdaExpression lambdaExpression, object data);
        object VisitBaseReferenceExpression(BaseReferenceExpression baseReferenceExpression, object data);
        object VisitThisReferenceExpression(ThisReferenceExpression thisReferenceExpression, object data);
        object VisitOtherNode(OtherNode otherNode, object data);
        object VisitOtherStatement(OtherStatement otherStatement, object data);
        object VisitOtherExpression(OtherExpression otherExpression, object data);
    }
}
