/*
 * Swaps reference comparison and content comparison in parsed C# syntax trees. An == expression
 * becomes a call to Equals that takes the right operand as its argument. A one-argument Equals
 * call becomes an == expression. When a compilation unit is visited, the base traversal runs
 * first, and the visit overrides here add every node that passes checkNode to Candidates.
 * checkNode and transform are then passed to mutateAutomatically, and transform records the
 * mutated node's source line range before it builds the replacement.
 */
namespace MutationTool.Operator
{
    using ICSharpCode.NRefactory.Ast;
    using System;
    using System.Collections.Generic;

    public class EOCOperator : TypeExpertOperator
    {
        public override object VisitBinaryOperatorExpression(BinaryOperatorExpression binaryOperatorExpression, object data)
        {
            if (checkNode(binaryOperatorExpression))
                Candidates.Add(binaryOperatorExpression);
            return base.VisitBinaryOperatorExpression(binaryOperatorExpression, data);
        }

        public override object VisitInvocationExpression(InvocationExpression invocationExpression, object data)
        {
            if (checkNode(invocationExpression))
                Candidates.Add(invocationExpression);
            return base.VisitInvocationExpression(invocationExpression, data);
        }

        /// <summary>
        /// This method will return whether the specified node could be mutated.
        /// </summary>
        private bool checkNode(AbstractNode node)
        {

            // Among binary operators only == qualifies. Operators such as != fall to the else
            // branch, where the as-cast gives null and the result is false.
            if (node != null && node is BinaryOperatorExpression && (node as BinaryOperatorExpression).Op == BinaryOperatorType.Equality) {

                BinaryOperatorExpression expr = node as BinaryOperatorExpression;
                // A null literal on the left is rejected because it cannot be the target of an
                // Equals call. A null on the right is accepted, so x == null can become
                // x.Equals(null).
                if (expr.Left is PrimitiveExpression && (expr.Left as PrimitiveExpression).Value == null)
                    return false;
                else
                    return true;
            }
            else {
                    
                InvocationExpression invo = node as InvocationExpression;
                if (invo != null && invo.Arguments.Count == 1 && invo.TargetObject is MemberReferenceExpression 
                    && (invo.TargetObject as MemberReferenceExpression).FieldName == "Equals")
                {
                    // base.Equals(y) is rejected because base cannot stand as an operand of ==.
                    if ((invo.TargetObject as MemberReferenceExpression).TargetObject is BaseReferenceExpression)
                        return false;
                    Type type = findType((invo.TargetObject as MemberReferenceExpression).TargetObject);
                    // If the receiver's type cannot be resolved, the call is not treated as a
                    // candidate.
                    if (type == null)
                    {
                        return false;
                    }
                    // A value type that declares a static method, public or non-public, under the
                    // name held for Equality in BinaryOperatorDictionary is rejected. Value types
                    // without that method, and all reference types, qualify.
                    if (type != null && type.IsValueType && type.GetMethod(BinaryOperatorDictionary[BinaryOperatorType.Equality],
                        System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public) != null)
                        return false;
                    else
                        return true;
                }
                else
                    return false;
            }
        }
        private AbstractNode transform(AbstractNode node)
        {
            // The line range is taken from the original node before its replacement is built.
            mutatedLineBegin = getRecursiveParentLineBegin(node);
            mutatedLineEnd = getRecursiveParentLineEnd(node);
            if (node is InvocationExpression)
            {
                return EOCtransform(node as InvocationExpression);
            }
            if (node is BinaryOperatorExpression)
            {
                return EOCtransform(node as BinaryOperatorExpression);
            }
            // Any other node kind yields null.
            return null;
        }
        private Expression EOCtransform(BinaryOperatorExpression expr)
        {
            Expression targetExpr = expr.Left;
            List<Expression> arguments = new List<Expression>();
            arguments.Add(expr.Right);
            // A unary left operand is parenthesized so the member access covers the whole operand:
            // -a == b becomes (-a).Equals(b), not -a.Equals(b).
            if (expr.Left is UnaryOperatorExpression)
                targetExpr = new ParenthesizedExpression(expr.Left);

            Expression target = new MemberReferenceExpression(targetExpr, "Equals");
            return new InvocationExpression(target, arguments);

        }

        private Expression EOCtransform(InvocationExpression expr)
        {
            // For candidates, checkNode has already ensured a member-reference target and exactly
            // one argument, so this cast and Arguments[0] hold.
            Expression targetobj = (expr.TargetObject as MemberReferenceExpression).TargetObject;



            BinaryOperatorExpression expression = new BinaryOperatorExpression(targetobj, BinaryOperatorType.Equality
                , expr.Arguments[0]);
            // Under a unary parent the new comparison is wrapped: !a.Equals(b) becomes !(a == b),
            // because !a == b would negate only a.
            if (expr.Parent is UnaryOperatorExpression)
            {
                
                return new ParenthesizedExpression(expression);
            }
            else
                return expression;        
        }
        public override string Information
        {
            get
            {
                return "Reference comparizon and content comparizor replacement";
            }
        }

        public override OperatorTypes OperatorType
        {
            get
            {
                return OperatorTypes.Object;
            }
        }
        public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
        {
            // The base traversal runs first so Candidates is filled before mutation starts.
            base.VisitCompilationUnit(compilationUnit, data);
            
            mutateAutomatically(checkNode, transform);
            return null;
        }
    }
}
