/*
 * Finds binary arithmetic expressions whose operands both look numeric and, one pass at a time,
 * swaps a candidate's operator for each of the other four arithmetic operators in turn. In a pass,
 * VisitCompilationUnit first walks the tree, so VisitBinaryOperatorExpression fills Candidates,
 * and then it applies one mutation and sets application. From pass to pass, candidateCounter,
 * currentMutation, opQueue and binaryOperTemp hold the progress through the current candidate and
 * its original operator. clearVisits resets the per-pass flags together with currentMutation and
 * the queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MutationTool.Operator;
using ICSharpCode.NRefactory;
using ICSharpCode.NRefactory.Ast;
using ICSharpCode.NRefactory.Visitors;
using ICSharpCode.NRefactory.PrettyPrinter;


namespace AOROperator
{
    using BinaryOper = ICSharpCode.NRefactory.Ast.BinaryOperatorType;

    public class AOROperator : TypeExpertOperator
    {
        private List<String>                usings             = new List<String>();
        /// <summary>
        /// Set once the compilation unit's children have been visited, so later visits in the same
        /// pass do nothing.
        /// </summary>
        private bool                        finished           = false;
        /// <summary>
        /// Counts how many replacement operators have been applied to the current candidate, from 0
        /// to 4.
        /// </summary>
        private int                         currentMutation    = 0;
        /// <summary>
        /// Holds the replacement operators still to be tried for the current candidate.
        /// </summary>
        private Queue<BinaryOper>           opQueue            = new Queue<BinaryOper>();
        /// <summary>
        /// Keeps the candidate's original operator so it can be put back after its last mutation.
        /// </summary>
        private BinaryOper                  binaryOperTemp;

        protected bool DebugMsgEnabled = true;

        public AOROperator()
        {
            DebugMsgEnabled = true;
        }

        public override OperatorTypes OperatorType
        {
            get { return OperatorTypes.Standard; }
        }

        public override string Information
        {
            get
            {
                return "Arithmetic Operator Replacement";
            }
        }
         
        public override object VisitBinaryOperatorExpression(BinaryOperatorExpression binaryOperatorExpression, object data)
        {
            if (finished) return null;
            if (application) return null;

            // Children are visited first, so a nested arithmetic expression is added to Candidates
            // before the expression that contains it.
            base.VisitBinaryOperatorExpression(binaryOperatorExpression, data);  
            // Only operators whose both operands are judged numeric become candidates.
            if (IsArithmeticOperator(binaryOperatorExpression.Op) && 
                IsArithmeticExpression(binaryOperatorExpression.Left) &&
                IsArithmeticExpression(binaryOperatorExpression.Right))
            {
                PrintDebugMsg("++ " + findType(binaryOperatorExpression.Left) + 
                    " " + binaryOperatorExpression.Op + " " + 
                    findType(binaryOperatorExpression.Right));


                Candidates.Add(binaryOperatorExpression);
            }
            else if (IsArithmeticOperator(binaryOperatorExpression.Op))
            {
                // An arithmetic operator with a non-numeric operand, such as a string on one side
                // of Add, is only logged and never mutated.
                PrintDebugMsg("--  " + findTypeSimple(binaryOperatorExpression.Left) +
                    " " + binaryOperatorExpression.Op + " " +
                    findTypeSimple(binaryOperatorExpression.Right));
            }
            return null;
        }

        public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
        {
            // child visits
            base.VisitCompilationUnit(compilationUnit, data);

            finished = true;

            // restore last changed
            if (currentMutation == 4)
            {
                // A value of 4 means every other operator has been used. For an original Add,
                // passes one to four set Subtract, Multiply, Divide and Modulus. On the fifth
                // pass, Add is restored, the next candidate is chosen, and its first mutation is
                // applied in that same pass.
                BinaryOperatorExpression binaryExpression =
                    Candidates[candidateCounter] as BinaryOperatorExpression;
                binaryExpression.Op = binaryOperTemp;

                currentMutation = 0;
                candidateCounter++;
                PrintDebugMsg("All mutations for this candidate were done.");
            }

            // With no candidates left, the pass makes no mutation.
            if (Candidates.Count == 0 || candidateCounter >= Candidates.Count)
                return null;

            // Mutating candidates
            BinaryOperatorExpression candidate =
                    Candidates[candidateCounter] as BinaryOperatorExpression;

            if (currentMutation == 0) // if it's the first mutation of a new node
            {
                // For a new candidate the queue is filled, and the original operator is saved
                // before it is overwritten.
                PrepareMutationQueue(candidate.Op);
                binaryOperTemp = candidate.Op;
            }

            candidate.Op = opQueue.Dequeue();
            currentMutation++;
            PrintDebugMsg("Performing mutation with operator " + candidate.Op);

            // Records the mutation and the source line span of its enclosing statement, and sets
            // application so no further candidates are collected in this pass.
            appliedMutants++;
            mutatedLineBegin = getRecursiveParentLineBegin(candidate);
            mutatedLineEnd = getRecursiveParentLineEnd(candidate);
            application = true;

            return null;
        }

        /// <summary>
        /// Treats exactly the five operators Add, Subtract, Multiply, Divide and Modulus as
        /// arithmetic.
        /// </summary>
        private bool IsArithmeticOperator(BinaryOperatorType binaryOperatorType)
        {
            return (binaryOperatorType == BinaryOperatorType.Add ||
                    binaryOperatorType == BinaryOperatorType.Subtract ||
                    binaryOperatorType == BinaryOperatorType.Multiply ||
                    binaryOperatorType == BinaryOperatorType.Divide ||
                    binaryOperatorType == BinaryOperatorType.Modulus);
        }

        /// <summary>
        /// Decides recursively whether an expression is numeric. A literal is judged by the runtime
        /// type of its value, and a null literal counts as non-numeric. A member reference is
        /// judged by the type findType gives for its target object, so for p.X the type of p is
        /// checked.
        /// </summary>
        private bool IsArithmeticExpression(Expression expression)
        {
            if (expression is PrimitiveExpression)
            {
                PrimitiveExpression primitive = (PrimitiveExpression)expression;
                if (primitive.Value != null)
                    return IsNumericType(primitive.Value.GetType());
                else 
                    return false;
            }
            else if (expression is BinaryOperatorExpression)
            {
                BinaryOperatorExpression binary = (BinaryOperatorExpression)expression;
                return (IsArithmeticOperator(binary.Op) &&
                        IsArithmeticExpression(binary.Left) &&
                        IsArithmeticExpression(binary.Right));
            }
            else if (expression is IdentifierExpression)
            {
                IdentifierExpression identifier = (IdentifierExpression)expression;
                return IsNumericType(findType(identifier));
            }
            else if (expression is MemberReferenceExpression)
            {
                MemberReferenceExpression exp = (MemberReferenceExpression) expression;
                return IsNumericType(findType(exp.TargetObject));
            }
            else
                return IsNumericType(findType(expression));
        }

        /// <summary>
        /// Gives a type only for debug output. A null literal or a non-arithmetic binary is
        /// reported as string, and an arithmetic binary is reported as Int32 whatever its operand
        /// types are.
        /// </summary>
        private Type findTypeSimple(Expression expression)
        {
            if (expression is PrimitiveExpression)
            {
                PrimitiveExpression primitive = (PrimitiveExpression)expression;
                if (primitive.Value != null) return primitive.Value.GetType();
                else
                    return typeof(string);
            }
            else if (expression is BinaryOperatorExpression)
            {
                BinaryOperatorExpression binary = (BinaryOperatorExpression)expression;
                if (IsArithmeticOperator(binary.Op) &&
                    IsArithmeticExpression(binary.Left) &&
                    IsArithmeticExpression(binary.Right)) 
                    return typeof(Int32);
                return typeof(string);
            }
            else if (expression is IdentifierExpression)
            {
                IdentifierExpression identifier = (IdentifierExpression)expression;
                return findType(identifier);
            }
            else if (expression is MemberReferenceExpression)
            {
                MemberReferenceExpression exp = (MemberReferenceExpression)expression;
                return findType(exp.TargetObject);
            }
            else
            return findType(expression);
        }

        /// <summary>
        /// Enqueues the four arithmetic operators that differ from the original, in a fixed order.
        /// For Multiply the queue is Add, Subtract, Divide, Modulus, and these four entries match
        /// the limit of 4 checked in VisitCompilationUnit.
        /// </summary>
        private void PrepareMutationQueue(BinaryOperatorType baseOperator)
        {
            if (baseOperator != BinaryOperatorType.Add)
                opQueue.Enqueue(BinaryOperatorType.Add);
            if (baseOperator != BinaryOperatorType.Subtract)
                opQueue.Enqueue(BinaryOperatorType.Subtract);
            if (baseOperator != BinaryOperatorType.Multiply)
                opQueue.Enqueue(BinaryOperatorType.Multiply);
            if (baseOperator != BinaryOperatorType.Divide)
                opQueue.Enqueue(BinaryOperatorType.Divide);
            if (baseOperator != BinaryOperatorType.Modulus)
                opQueue.Enqueue(BinaryOperatorType.Modulus);
        }

        /// <summary>
        /// Includes char among the numeric types, so character literals and identifiers can take
        /// part in candidate expressions.
        /// </summary>
        private bool IsNumericType(Type valueType)
        {
            return (valueType == typeof(byte) ||
                    valueType == typeof(char) ||
                    valueType == typeof(sbyte) ||
                    valueType == typeof(Int16) ||
                    valueType == typeof(Int32) ||
                    valueType == typeof(Int64) ||
                    valueType == typeof(UInt16) ||
                    valueType == typeof(UInt32) ||
                    valueType == typeof(UInt64) ||
                    valueType == typeof(float) ||
                    valueType == typeof(double) ||
                    valueType == typeof(decimal));
        }

        public override object VisitUsing(Using using_, object data)
        {

            // Once finished, usings met after the tree walk are ignored.
            if (finished) return null;

            // Place the different usings into the list.
            usings = new List<String>();
            // The list is recreated just before this line, so after the walk it holds only the
            // name of the last using visited.
            usings.Add(using_.Name);
            return base.VisitUsing(using_, data);
        }

        /// <summary>
        /// Resets the per-pass state so the next visit can collect and mutate again.
        /// </summary>
        protected override void clearVisits()
        {
            base.clearVisits();
            // Resetting the counter and queue here also drops any progress through the current
            // candidate's operators.
            currentMutation = 0;
            opQueue.Clear();
            finished = false;
            usings = new List<String>();
            currentType = null;
        }

        /// <summary>
        /// Writes debug messages when enabled.
        /// </summary>
        /// <param name="msg">Message of Debug</param>
        protected void PrintDebugMsg(String msg)
        {
            // DebugMsgEnabled starts as true and the constructor sets it to true again, so
            // messages print unless a subclass changes it.
            if (DebugMsgEnabled)
            {
                Console.WriteLine(msg);
            }
        }
    }
}
