// Stand-in for the C# syntax-tree library (NRefactory 4 API): the statement nodes.
// Properties are declared in the order the visitor walks them.
using System;
using System.Collections.Generic;

namespace ICSharpCode.NRefactory.Ast
{
    /// <summary>{ ... }; the statements are its Children. BlockStatement.Null stands for no body.</summary>
    public class BlockStatement : Statement
    {
        public static new readonly BlockStatement Null = new NullBlockStatement();

        public BlockStatement()
        {
        }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitBlockStatement(this, data);
        }
    }

    internal sealed class NullBlockStatement : BlockStatement
    {
        internal override bool IsNullObject { get { return true; } }
        public override bool IsNull { get { return true; } }
        public override object AcceptVisitor(IAstVisitor visitor, object data) { return null; }
        public override string ToString() { return "[NullBlockStatement]"; }
    }

    public class ExpressionStatement : Statement
    {
        private Expression expression;

        public ExpressionStatement(Expression expression)
        {
            Expression = expression;
        }

        /// <summary>
        /// These setters turn null into the null object, as the library's do. Unlike the library's,
        /// they never set the child's Parent.
        /// </summary>
        public Expression Expression { get { return expression; } set { expression = value ?? Expression.Null; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitExpressionStatement(this, data);
        }
    }

    /// <summary>A local variable or constant declaration (Modifier holds Const).</summary>
    public class LocalVariableDeclaration : Statement
    {
        private Modifiers modifier;
        private TypeReference typeReference = TypeReference.Null;
        private List<VariableDeclaration> variables = new List<VariableDeclaration>();

        public LocalVariableDeclaration(TypeReference typeReference)
        {
            TypeReference = typeReference;
        }

        public LocalVariableDeclaration(TypeReference typeReference, Modifiers modifier)
        {
            TypeReference = typeReference;
            this.modifier = modifier;
        }

        public Modifiers Modifier { get { return modifier; } set { modifier = value; } }
        public TypeReference TypeReference { get { return typeReference; } set { typeReference = value ?? TypeReference.Null; } }
        public List<VariableDeclaration> Variables { get { return variables; } set { variables = value ?? new List<VariableDeclaration>(); } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitLocalVariableDeclaration(this, data);
        }
    }

    /// <summary>return expr; Expression is Expression.Null for a bare return.</summary>
    public class ReturnStatement : Statement
    {
        private Expression expression;

        public ReturnStatement(Expression expression)
        {
            Expression = expression;
        }

        public Expression Expression { get { return expression; } set { expression = value ?? Expression.Null; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitReturnStatement(this, data);
        }
    }

    /// <summary>throw expr; Expression is Expression.Null for a rethrow.</summary>
    public class ThrowStatement : Statement
    {
        private Expression expression;

        public ThrowStatement(Expression expression)
        {
            Expression = expression;
        }

        public Expression Expression { get { return expression; } set { expression = value ?? Expression.Null; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitThrowStatement(this, data);
        }
    }

    /// <summary>if (Condition) TrueStatement else FalseStatement; FalseStatement is Statement.Null without else.</summary>
    public class IfElseStatement : Statement
    {
        private Expression condition;
        private Statement trueStatement;
        private Statement falseStatement = Statement.Null;

        public IfElseStatement(Expression condition, Statement trueStatement)
        {
            Condition = condition;
            TrueStatement = trueStatement;
        }

        public IfElseStatement(Expression condition, Statement trueStatement, Statement falseStatement)
            : this(condition, trueStatement)
        {
            FalseStatement = falseStatement;
        }

        public Expression Condition { get { return condition; } set { condition = value ?? Expression.Null; } }
        /// <summary>
        /// The library holds TrueStatement and FalseStatement as List&lt;Statement&gt;, with a
        /// separate list of else-if sections. Here each is a single Statement, and
        /// HasElseStatements tests for the null object rather than for an empty list.
        /// </summary>
        public Statement TrueStatement { get { return trueStatement; } set { trueStatement = value ?? Statement.Null; } }
        public Statement FalseStatement { get { return falseStatement; } set { falseStatement = value ?? Statement.Null; } }
        public bool HasElseStatements { get { return !falseStatement.IsNull; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitIfElseStatement(this, data);
        }
    }

    /// <summary>
    /// for (Initializers; Condition; Iterator) EmbeddedStatement. Condition is null for "for (;;)".
    /// Initializers hold one LocalVariableDeclaration or several ExpressionStatements.
    /// </summary>
    public class ForStatement : Statement
    {
        private List<Statement> initializers;
        private Expression condition;
        private List<Statement> iterator;
        private Statement embeddedStatement;

        public ForStatement(List<Statement> initializers, Expression condition, List<Statement> iterator, Statement embeddedStatement)
        {
            Initializers = initializers;
            this.condition = condition;
            Iterator = iterator;
            EmbeddedStatement = embeddedStatement;
        }

        public List<Statement> Initializers { get { return initializers; } set { initializers = value ?? new List<Statement>(); } }
        /// <summary>
        /// The library's setter turns null into Expression.Null. This setter stores null as given,
        /// so "for (;;)" leaves Condition null and callers must test for null rather than IsNull.
        /// </summary>
        public Expression Condition { get { return condition; } set { condition = value; } }
        public List<Statement> Iterator { get { return iterator; } set { iterator = value ?? new List<Statement>(); } }
        public Statement EmbeddedStatement { get { return embeddedStatement; } set { embeddedStatement = value ?? Statement.Null; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitForStatement(this, data);
        }
    }

    /// <summary>while (Condition) ... (ConditionPosition.Start) or do ... while (Condition); (End).</summary>
    public class DoLoopStatement : Statement
    {
        private Expression condition;
        private Statement embeddedStatement;
        private ConditionPosition conditionPosition;

        /// <summary>
        /// The library's DoLoopStatement also takes a ConditionType (while or until) besides the
        /// position. This stub records only the position, so a loop's kind comes from
        /// ConditionPosition alone.
        /// </summary>
        public DoLoopStatement(Expression condition, Statement embeddedStatement, ConditionPosition conditionPosition)
        {
            Condition = condition;
            EmbeddedStatement = embeddedStatement;
            this.conditionPosition = conditionPosition;
        }

        public Expression Condition { get { return condition; } set { condition = value ?? Expression.Null; } }
        public Statement EmbeddedStatement { get { return embeddedStatement; } set { embeddedStatement = value ?? Statement.Null; } }
        public ConditionPosition ConditionPosition { get { return conditionPosition; } set { conditionPosition = value; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitDoLoopStatement(this, data);
        }
    }

    /// <summary>foreach (TypeReference VariableName in Expression) EmbeddedStatement</summary>
    public class ForeachStatement : Statement
    {
        private TypeReference typeReference;
        private string variableName;
        private Expression expression;
        private Statement embeddedStatement;

        public ForeachStatement(TypeReference typeReference, string variableName, Expression expression, Statement embeddedStatement)
        {
            TypeReference = typeReference;
            this.variableName = variableName;
            Expression = expression;
            EmbeddedStatement = embeddedStatement;
        }

        public TypeReference TypeReference { get { return typeReference; } set { typeReference = value ?? TypeReference.Null; } }
        public string VariableName { get { return variableName; } set { variableName = value; } }
        public Expression Expression { get { return expression; } set { expression = value ?? Expression.Null; } }
        public Statement EmbeddedStatement { get { return embeddedStatement; } set { embeddedStatement = value ?? Statement.Null; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitForeachStatement(this, data);
        }
    }

    /// <summary>using (ResourceAcquisition) EmbeddedStatement; the resource is a LocalVariableDeclaration or an ExpressionStatement.</summary>
    public class UsingStatement : Statement
    {
        private Statement resourceAcquisition;
        private Statement embeddedStatement;

        public UsingStatement(Statement resourceAcquisition, Statement embeddedStatement)
        {
            ResourceAcquisition = resourceAcquisition;
            EmbeddedStatement = embeddedStatement;
        }

        public Statement ResourceAcquisition { get { return resourceAcquisition; } set { resourceAcquisition = value ?? Statement.Null; } }
        public Statement EmbeddedStatement { get { return embeddedStatement; } set { embeddedStatement = value ?? Statement.Null; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitUsingStatement(this, data);
        }
    }

    /// <summary>try StatementBlock catch... finally FinallyBlock; FinallyBlock is Statement.Null when absent.</summary>
    public class TryCatchStatement : Statement
    {
        private Statement statementBlock;
        private List<CatchClause> catchClauses;
        private Statement finallyBlock;

        public TryCatchStatement(Statement statementBlock, List<CatchClause> catchClauses, Statement finallyBlock)
        {
            StatementBlock = statementBlock;
            CatchClauses = catchClauses;
            FinallyBlock = finallyBlock;
        }

        public Statement StatementBlock { get { return statementBlock; } set { statementBlock = value ?? Statement.Null; } }
        public List<CatchClause> CatchClauses { get { return catchClauses; } set { catchClauses = value ?? new List<CatchClause>(); } }
        public Statement FinallyBlock { get { return finallyBlock; } set { finallyBlock = value ?? Statement.Null; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitTryCatchStatement(this, data);
        }
    }

    /// <summary>
    /// catch (TypeReference VariableName) when (Condition) StatementBlock. TypeReference is
    /// TypeReference.Null for a bare catch, VariableName null without a name, Condition
    /// Expression.Null without a filter.
    /// </summary>
    public class CatchClause : AbstractNode
    {
        private TypeReference typeReference;
        private string variableName;
        private Expression condition = Expression.Null;
        private Statement statementBlock;

        public CatchClause(TypeReference typeReference, string variableName, Statement statementBlock)
        {
            TypeReference = typeReference;
            this.variableName = variableName;
            StatementBlock = statementBlock;
        }

        public TypeReference TypeReference { get { return typeReference; } set { typeReference = value ?? TypeReference.Null; } }
        public string VariableName { get { return variableName; } set { variableName = value; } }
        public Expression Condition { get { return condition; } set { condition = value ?? Expression.Null; } }
        public Statement StatementBlock { get { return statementBlock; } set { statementBlock = value ?? Statement.Null; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitCatchClause(this, data);
        }
    }
}
