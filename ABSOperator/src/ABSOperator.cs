/*
 * Implements a mutation operator that wraps the value assigned to a signed numeric target in
 * System.Math.Abs, and then in its negation. While no mutation is pending, assignment visits
 * collect candidates. Each compilation-unit visit then advances one step of a cycle for the
 * current candidate. Step 0 saves its original right-hand side and applies Abs, step 1 applies
 * (-1) * Abs, and step 2 restores the original, moves candidateCounter on and starts step 0 for
 * the next candidate. currentMutation, candidateCounter and assignExprRightTemp carry this state
 * from one visit to the next, and clearVisits resets the step counter along with the per-visit
 * flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.NRefactory.Ast;
using ICSharpCode.NRefactory.Visitors;
using MutationTool.Operator;

namespace ABSOperator
{
    public class ABSOperator : TypeExpertOperator
    {
        /// <summary>
        /// Original right-hand side or initializer of the candidate being mutated. It is saved at
        /// step 0 and reused as the Abs argument in both mutants, so the same node is put back when
        /// the candidate is reverted.
        /// </summary>
        private Expression assignExprRightTemp;
        private List<string> usings = new List<string>(); //store using clauses for ExpressionTypeFinder
        /// <summary>
        /// Set after every compilation-unit visit, so later assignment and using visits do nothing
        /// until clearVisits clears it.
        /// </summary>
        private bool finished = false; //TRUE = all mutations were applied because all matches were found
        /// <summary>
        /// Step within the current candidate's cycle. 0 means untouched, 1 means Abs applied, 2
        /// means the negated Abs applied and a revert is due on the next visit.
        /// </summary>
        private int currentMutation = 0;
        protected bool DebugMsgEnabled = false;

        public override OperatorTypes OperatorType
        {
            get { return OperatorTypes.Standard; }
        }

        public override String Information
        {
            get { return "Absolute Value Insertion"; }
        }

        public ABSOperator() : base()
        {
            // Overrides the field initializer, so debug messages are printed by default.
            this.DebugMsgEnabled = true;
        }

        public override object VisitAssignmentExpression(AssignmentExpression assignmentExpression, object data)
        {
            if(finished) return null;
            if (application) return null;   //don't continue with matching if a mutation was already applied - just do the infection


            // Assignments inside enum types are not collected.
            if (currentType != null && !currentType.IsEnum) //if currentType == null then we are processing subexpressions
            {
                Type leftHandType = findType(assignmentExpression.Left);

                // Only signed integer, floating-point and decimal targets qualify, the types for
                // which System.Math.Abs has overloads. Chained assignments such as a = b = c are
                // skipped.
                if (IsNumericWithSignType(leftHandType) && !(assignmentExpression.Right is AssignmentExpression))
                {
                    Candidates.Add(assignmentExpression);
                }

            }

            // The base visit still runs so that nested assignments are visited too.
            base.VisitAssignmentExpression(assignmentExpression, data);
            return null;
        }

        private Boolean IsNumericWithSignType(Type valueType)
        {
            // Unlike IsNumericType, this excludes byte, char and the unsigned types, since their
            // values are never negative.
            return (valueType == typeof(sbyte) ||
                     valueType == typeof(short) ||
                     valueType == typeof(int) ||
                     valueType == typeof(long) ||
                     valueType == typeof(float) ||
                     valueType == typeof(double) ||
                     valueType == typeof(decimal));
        }

        public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
        {
            // Candidates are gathered during this base traversal, before any mutation step is
            // taken.
            base.VisitCompilationUnit(compilationUnit, data); //go through all classes

            finished = true; //nothing more to do

            //revert original code
            if (currentMutation == 2)
            {
                // A candidate that is not an AssignmentExpression is handled as a
                // VariableDeclaration, whose Initializer plays the role of the right-hand side.
                AssignmentExpression currentCandidate = Candidates[candidateCounter] as AssignmentExpression;
                VariableDeclaration currentVarDeclarationCandidate = Candidates[candidateCounter] as VariableDeclaration;

                if (currentCandidate != null) //AssignmentExpression
                {
                    currentCandidate.Right = assignExprRightTemp;
                }
                else
                {
                    currentVarDeclarationCandidate.Initializer = assignExprRightTemp;
                }

                currentMutation = 0;
                // There is no return after the revert. The same visit falls through and applies
                // step 0 to the next candidate, if one exists.
                candidateCounter++;

                PrintDebugMsg("All mutations for this candidate were done.");
            }

            //end of visit
            //
            if (Candidates.Count == 0 || candidateCounter >= Candidates.Count)
            {
                return null;
            }

            //infect next candidate
            AssignmentExpression actualCandidate = Candidates[candidateCounter] as AssignmentExpression;
            VariableDeclaration actualVarDeclarationCandidate = Candidates[candidateCounter] as VariableDeclaration;

            //create a copy for reverting the original expression
            if (currentMutation == 0)
            {
                if (actualCandidate != null) //AssignmentExpression
                {
                    assignExprRightTemp = actualCandidate.Right;
                }
                else
                {
                    assignExprRightTemp = actualVarDeclarationCandidate.Initializer;
                }
            }

            //create Math.Abs invocation expression
            IdentifierExpression systemMath = new IdentifierExpression("System.Math");
            MemberReferenceExpression memberRef = new MemberReferenceExpression(systemMath, "Abs");

            List<Expression> methodParams = new List<Expression>();
            // Example for x = a - b: step 0 yields x = System.Math.Abs(a - b), step 1 yields x =
            // (-1) * System.Math.Abs(a - b), and step 2 restores x = a - b.
            methodParams.Add(assignExprRightTemp);
            InvocationExpression mathAbsMethodInv = new InvocationExpression(memberRef, methodParams);

            if (currentMutation == 0)
            {
                if (actualCandidate != null) //AssignmentExpression
                {
                    actualCandidate.Right = mathAbsMethodInv;
                }
                else
                {
                    actualVarDeclarationCandidate.Initializer = mathAbsMethodInv;
                }
            }
            else //negate
            {
                PrimitiveExpression oneExpression = new PrimitiveExpression(1, "1");
                UnaryOperatorExpression negOneExpression = new UnaryOperatorExpression(oneExpression, UnaryOperatorType.Minus);
                // The parentheses make the generated code read (-1) * System.Math.Abs(...) rather
                // than a bare unary minus.
                ParenthesizedExpression parenthesizedExpr = new ParenthesizedExpression(negOneExpression);
                BinaryOperatorExpression negMathAbsMethodInv = new BinaryOperatorExpression(parenthesizedExpr, BinaryOperatorType.Multiply, mathAbsMethodInv);

                if (actualCandidate != null) //AssignmentExpression
                {
                    actualCandidate.Right = negMathAbsMethodInv;
                }
                else
                {
                    actualVarDeclarationCandidate.Initializer = negMathAbsMethodInv;
                }
            }

            currentMutation++;
            appliedMutants++;


            if (actualCandidate != null) //AssignmentExpression
            {
                // The reported line range is taken from the candidate's enclosing nodes, so it
                // covers the whole statement that holds the change.
                mutatedLineBegin = getRecursiveParentLineBegin(actualCandidate);
                mutatedLineEnd = getRecursiveParentLineEnd(actualCandidate);
            }
            else
            {
                mutatedLineBegin = getRecursiveParentLineBegin(actualVarDeclarationCandidate);
                mutatedLineEnd = getRecursiveParentLineEnd(actualVarDeclarationCandidate);
            }

            // While this is set, VisitAssignmentExpression stops collecting further candidates.
            application = true; //don't continue with another match => wait for mutation application

            return null;
        }

        /// <summary>
        /// Only the five binary arithmetic operators count; comparison, logical and bitwise
        /// operators make an expression non-arithmetic.
        /// </summary>
        private bool IsArithmeticOperator(BinaryOperatorType binaryOperatorType)
        {
            return (binaryOperatorType == BinaryOperatorType.Subtract ||
                    binaryOperatorType == BinaryOperatorType.Divide ||
                    binaryOperatorType == BinaryOperatorType.Multiply ||
                    binaryOperatorType == BinaryOperatorType.Modulus ||
                    binaryOperatorType == BinaryOperatorType.Add);
        }

        /// <summary>
        /// Recursively checks that every leaf of a binary tree is numeric. For example, 2 * (n + 1)
        /// with an int n passes, while a + "x" fails because the string literal's type is not
        /// numeric.
        /// </summary>
        private Boolean IsArithmeticExpression(Expression expression)
        {
            if (expression is PrimitiveExpression)
            {
                PrimitiveExpression primitiveExpr = expression as PrimitiveExpression;
                if (primitiveExpr.Value != null)
                    return IsNumericType(primitiveExpr.Value.GetType());
                else
                    return false;
            }
            else if (expression is BinaryOperatorExpression) //recursion ...
            {
                BinaryOperatorExpression binaryOperatorExpr = expression as BinaryOperatorExpression;

                return (IsArithmeticOperator(binaryOperatorExpr.Op) && IsArithmeticExpression(binaryOperatorExpr.Left) && IsArithmeticExpression(binaryOperatorExpr.Right));
            }
            else if (expression is IdentifierExpression)
            {
                IdentifierExpression idenExpr = expression as IdentifierExpression;
                return IsNumericType(findType(idenExpr));
            }
            else if (expression is MemberReferenceExpression)
            {
                MemberReferenceExpression memRefExpr = expression as MemberReferenceExpression;
                // For a member reference, the type checked is that of the target object, not of
                // the member.
                return IsNumericType(findType(memRefExpr.TargetObject));
            }

            //everything else
            return IsNumericType(findType(expression));
        }

        /// <summary>
        /// Gives a rough static type. A null literal is reported as string, a non-arithmetic binary
        /// expression is also reported as string, and an arithmetic one is reported as int. For
        /// example, 2 * 3.5 yields int even though its value would be a double.
        /// </summary>
        private Type findTypeSimple(Expression expression)
        {
            if (expression is PrimitiveExpression)
            {
                PrimitiveExpression primitiveExpr = expression as PrimitiveExpression;
                if (primitiveExpr.Value != null)
                    return primitiveExpr.Value.GetType();
                else
                    return typeof(string);
            }
            else if (expression is BinaryOperatorExpression)
            {
                BinaryOperatorExpression binaryOperatorExpr = expression as BinaryOperatorExpression;

                if (IsArithmeticOperator(binaryOperatorExpr.Op) && IsArithmeticExpression(binaryOperatorExpr.Left) && IsArithmeticExpression(binaryOperatorExpr.Right))
                    return typeof(int); //arithmetic expressions are assumed to be integers
                else
                    return typeof(string);
            }
            else if (expression is IdentifierExpression)
            {
                IdentifierExpression idenExpr = expression as IdentifierExpression;
                return findType(idenExpr);
            }
            else if (expression is MemberReferenceExpression)
            {
                MemberReferenceExpression memRefExpr = expression as MemberReferenceExpression;
                return findType(memRefExpr.TargetObject);
            }

            //everything else
            return findType(expression);
        }

        private Boolean IsNumericType(Type valueType)
        {
            // This is broader than IsNumericWithSignType: byte, char and the unsigned types also
            // count here.
            return (valueType == typeof(byte) ||
                     valueType == typeof(char) ||
                     valueType == typeof(sbyte) ||
                     valueType == typeof(short) ||
                     valueType == typeof(int) ||
                     valueType == typeof(long) ||
                     valueType == typeof(ushort) ||
                     valueType == typeof(uint) ||
                     valueType == typeof(ulong) ||
                     valueType == typeof(float) ||
                     valueType == typeof(double) ||
                     valueType == typeof(decimal));
        }

        /**
         * This method just fetch all usings statements
         * IMPORTANT: this method should be in all operators that extended BaseCSharpOperator or Super-classes above
         */
        public override object VisitUsing(Using @using, object data)
        {
            // Skipped after a visit has finished. Otherwise the using's name is recorded and
            // traversal continues in the base class.
            if (finished) return null;

            this.usings = new List<string>();
            this.usings.Add(@using.Name);
            return base.VisitUsing(@using, data);
        }

        protected override void clearVisits()
        {
            // Besides the base reset, this clears finished, the using list and currentType. It
            // also sets currentMutation back to 0, which abandons any cycle in progress for the
            // current candidate.
            base.clearVisits();
            finished = false;
            usings = new List<string>();

            this.currentType = null;
            this.currentMutation = 0;
        }


        /**
         * Simple Debug Utilities
         */

        protected void PrintDebugMsg(String msg)
        {
            // Output goes to the console only when DebugMsgEnabled is true, which the constructor
            // sets.
            if (DebugMsgEnabled)
            {
                Console.WriteLine(msg);
            }
        }

    }
}
