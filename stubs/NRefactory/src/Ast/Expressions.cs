// Stand-in for the C# syntax-tree library (NRefactory 4 API): the expression nodes.
// Properties are declared in the order the visitor walks them.
using System;
using System.Collections.Generic;

namespace ICSharpCode.NRefactory.Ast
{
    /// <summary>Left Op Right, where x += 1 has Op Add.</summary>
    public class AssignmentExpression : Expression
    {
        private Expression left;
        private AssignmentOperatorType op;
        private Expression right;

        public AssignmentExpression(Expression left, AssignmentOperatorType op, Expression right)
        {
            Left = left;
            this.op = op;
            Right = right;
        }

        /// <summary>
        /// As in the library, a null child becomes Expression.Null. Unlike the library, whose
        /// setters also point the child's Parent at this node, this stub's setters never set
        /// Parent.
        /// </summary>
        public Expression Left { get { return left; } set { left = value ?? Expression.Null; } }
        public AssignmentOperatorType Op { get { return op; } set { op = value; } }
        public Expression Right { get { return right; } set { right = value ?? Expression.Null; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitAssignmentExpression(this, data);
        }
    }

    public class BinaryOperatorExpression : Expression
    {
        private Expression left;
        private BinaryOperatorType op;
        private Expression right;

        public BinaryOperatorExpression()
        {
            left = Expression.Null;
            right = Expression.Null;
        }

        public BinaryOperatorExpression(Expression left, BinaryOperatorType op, Expression right)
        {
            Left = left;
            this.op = op;
            Right = right;
        }

        public Expression Left { get { return left; } set { left = value ?? Expression.Null; } }
        public BinaryOperatorType Op { get { return op; } set { op = value; } }
        public Expression Right { get { return right; } set { right = value ?? Expression.Null; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitBinaryOperatorExpression(this, data);
        }
    }

    /// <summary>Op Expression; x++ has Op PostIncrement, ++x has Increment.</summary>
    public class UnaryOperatorExpression : Expression
    {
        private Expression expression;
        private UnaryOperatorType op;

        public UnaryOperatorExpression(UnaryOperatorType op)
        {
            expression = Expression.Null;
            this.op = op;
        }

        public UnaryOperatorExpression(Expression expression, UnaryOperatorType op)
        {
            Expression = expression;
            this.op = op;
        }

        public Expression Expression { get { return expression; } set { expression = value ?? Expression.Null; } }
        public UnaryOperatorType Op { get { return op; } set { op = value; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitUnaryOperatorExpression(this, data);
        }
    }

    /// <summary>
    /// A literal: Value is typed (null for null, bool, the numeric CLR type, string, char);
    /// StringValue is the literal as written, printed back when set.
    /// </summary>
    public class PrimitiveExpression : Expression
    {
        private object val;
        private string stringValue;
        // the value StringValue was written for; a changed Value is printed from the value
        internal object valueOfString;

        public PrimitiveExpression(object val, string stringValue)
        {
            this.val = val;
            this.stringValue = stringValue;
            valueOfString = val;
        }

        public object Value { get { return val; } set { val = value; } }
        public string StringValue { get { return stringValue; } set { stringValue = value; valueOfString = val; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitPrimitiveExpression(this, data);
        }
    }

    /// <summary>A simple name (it may hold a dotted name such as "System.Math", printed as is).</summary>
    public class IdentifierExpression : Expression
    {
        private string identifier;
        private List<TypeReference> typeArguments = new List<TypeReference>();

        public IdentifierExpression(string identifier)
        {
            this.identifier = identifier;
        }

        public string Identifier { get { return identifier; } set { identifier = value; } }
        public List<TypeReference> TypeArguments { get { return typeArguments; } set { typeArguments = value ?? new List<TypeReference>(); } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitIdentifierExpression(this, data);
        }
    }

    /// <summary>TargetObject.FieldName (FieldName is any member name).</summary>
    public class MemberReferenceExpression : Expression
    {
        private Expression targetObject;
        private string fieldName;
        private List<TypeReference> typeArguments = new List<TypeReference>();

        public MemberReferenceExpression(Expression targetObject, string fieldName)
        {
            TargetObject = targetObject;
            this.fieldName = fieldName;
        }

        public Expression TargetObject { get { return targetObject; } set { targetObject = value ?? Expression.Null; } }
        /// <summary>
        /// The library names this property MemberName, not FieldName, so code written against this
        /// stub uses a different member name.
        /// </summary>
        public string FieldName { get { return fieldName; } set { fieldName = value; } }
        public List<TypeReference> TypeArguments { get { return typeArguments; } set { typeArguments = value ?? new List<TypeReference>(); } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitMemberReferenceExpression(this, data);
        }
    }

    /// <summary>TargetObject(Arguments); x.M(a) targets a MemberReferenceExpression, M() an IdentifierExpression.</summary>
    public class InvocationExpression : Expression
    {
        private Expression targetObject;
        private List<Expression> arguments;

        public InvocationExpression(Expression targetObject)
            : this(targetObject, null)
        {
        }

        public InvocationExpression(Expression targetObject, List<Expression> arguments)
        {
            TargetObject = targetObject;
            Arguments = arguments;
        }

        public Expression TargetObject { get { return targetObject; } set { targetObject = value ?? Expression.Null; } }
        public List<Expression> Arguments { get { return arguments; } set { arguments = value ?? new List<Expression>(); } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitInvocationExpression(this, data);
        }
    }

    public class ParenthesizedExpression : Expression
    {
        private Expression expression;

        public ParenthesizedExpression(Expression expression)
        {
            Expression = expression;
        }

        public Expression Expression { get { return expression; } set { expression = value ?? Expression.Null; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitParenthesizedExpression(this, data);
        }
    }

    /// <summary>(CastTo)Expression, or Expression as CastTo (CastType.TryCast).</summary>
    public class CastExpression : Expression
    {
        private TypeReference castTo;
        private Expression expression;
        private CastType castType;

        public CastExpression(TypeReference castTo, Expression expression, CastType castType)
        {
            CastTo = castTo;
            Expression = expression;
            this.castType = castType;
        }

        public TypeReference CastTo { get { return castTo; } set { castTo = value ?? TypeReference.Null; } }
        public Expression Expression { get { return expression; } set { expression = value ?? Expression.Null; } }
        public CastType CastType { get { return castType; } set { castType = value; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitCastExpression(this, data);
        }
    }

    /// <summary>new CreateType(Parameters) ObjectInitializer; the initializer is Expression.Null when absent.</summary>
    public class ObjectCreateExpression : Expression
    {
        private TypeReference createType;
        private List<Expression> parameters;
        private Expression objectInitializer = Expression.Null;

        public ObjectCreateExpression(TypeReference createType, List<Expression> parameters)
        {
            CreateType = createType;
            Parameters = parameters;
        }

        public TypeReference CreateType { get { return createType; } set { createType = value ?? TypeReference.Null; } }
        public List<Expression> Parameters { get { return parameters; } set { parameters = value ?? new List<Expression>(); } }
        /// <summary>
        /// In the library this property is typed CollectionInitializerExpression and falls back to
        /// that type's own null object. This stub accepts any Expression and falls back to
        /// Expression.Null.
        /// </summary>
        public Expression ObjectInitializer { get { return objectInitializer; } set { objectInitializer = value ?? Expression.Null; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitObjectCreateExpression(this, data);
        }
    }

    /// <summary>A type used as an expression, such as int in int.Parse(s).</summary>
    public class TypeReferenceExpression : Expression
    {
        private TypeReference typeReference;

        public TypeReferenceExpression(TypeReference typeReference)
        {
            TypeReference = typeReference;
        }

        public TypeReference TypeReference { get { return typeReference; } set { typeReference = value ?? TypeReference.Null; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitTypeReferenceExpression(this, data);
        }
    }

    /// <summary>
    /// (Parameters) => ExpressionBody or (Parameters) => StatementBody; the unused body is a
    /// null object.
    /// </summary>
    public class LambdaExpression : Expression
    {
        private List<ParameterDeclarationExpression> parameters = new List<ParameterDeclarationExpression>();
        private Expression expressionBody = Expression.Null;
        private BlockStatement statementBody = BlockStatement.Null;
        internal bool isAsync;
        internal bool hasParentheses = true;

        public LambdaExpression()
        {
        }

        public List<ParameterDeclarationExpression> Parameters { get { return parameters; } set { parameters = value ?? new List<ParameterDeclarationExpression>(); } }
        public Expression ExpressionBody { get { return expressionBody; } set { expressionBody = value ?? Expression.Null; } }
        public BlockStatement StatementBody { get { return statementBody; } set { statementBody = value ?? BlockStatement.Null; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitLambdaExpression(this, data);
        }
    }

    public class BaseReferenceExpression : Expression
    {
        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitBaseReferenceExpression(this, data);
        }
    }

    public class ThisReferenceExpression : Expression
    {
        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitThisReferenceExpression(this, data);
        }
    }
}
