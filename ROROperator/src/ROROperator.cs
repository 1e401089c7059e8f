/*
 * Implements relational operator replacement as a one-change-per-pass mutation operator. Each
 * traversal first collects comparisons whose two operands resolve to numeric types as candidates.
 * VisitCompilationUnit then swaps one candidate's operator for the next of its five alternatives
 * and records the affected line range. After the fifth alternative, a later pass restores the
 * original operator and moves to the next candidate. The fields finished, currentMutation,
 * binaryOperTemp and opQueue carry this progress between passes, and clearVisits resets them.
 */
using System;
using System.Collections.Generic;
using ICSharpCode.NRefactory.Ast;
using MutationTool.Operator;

namespace ROROperator
{
    public class ROROperator : TypeExpertOperator
    {
        List<string> usings = new List<string>();
        
        bool finished = false;
        /// <summary>
        /// Counts how many alternatives have been applied to the current candidate; 5 means all of
        /// them have been tried.
        /// </summary>
        int currentMutation = 0;
        
        public override OperatorTypes OperatorType
        {
            get { return OperatorTypes.Standard; }
        }

        public override string Information
        {
            get { return "Relational Operator Replacement"; }
        }

        /// <summary>
        /// Calls the base visitor first, so nested comparisons are added to Candidates before the
        /// expression that contains them.
        /// </summary>
        public override object VisitBinaryOperatorExpression(BinaryOperatorExpression binaryOperatorExpression, object data)
        {
            // Once the compilation unit has been visited, or a mutation has already been applied,
            // no more candidates are collected.
            if (finished)
                return null;

            if (application)
                return null;

            base.VisitBinaryOperatorExpression(binaryOperatorExpression, data);

            // For example, a < b with two int operands is added; s == t with two strings is only
            // logged with "--".
            if (IsRelationalOperator(binaryOperatorExpression.Op) && IsRelationalExpression(binaryOperatorExpression.Left)
                && IsRelationalExpression(binaryOperatorExpression.Right))
            {
                PrintDebugMsg("++ " + findType(binaryOperatorExpression.Left) + " " + binaryOperatorExpression.Op + " " + findType(binaryOperatorExpression.Right));
                Candidates.Add(binaryOperatorExpression);
                
                return null;
            }
            
            if (IsRelationalOperator(binaryOperatorExpression.Op))
                PrintDebugMsg("--  " + findType(binaryOperatorExpression.Left) + " " + binaryOperatorExpression.Op + " " + findType(binaryOperatorExpression.Right));
            
            return null;
        }

        /// <summary>
        /// Returns true when the expression is judged to have a numeric type. A literal is judged
        /// by its runtime value, a nested comparison by its own operands, and a member reference by
        /// the type of its target object. Any other case falls back to findType on the whole
        /// expression.
        /// </summary>
        bool IsRelationalExpression(Expression expression)
        {
            bool identified = false;

            if (expression is PrimitiveExpression)
            {
                PrimitiveExpression primitiveExpression = expression as PrimitiveExpression;
                // A null literal has no value type here, so it is decided only by the findType
                // fallback below.
                if (primitiveExpression.Value != null)
                    identified = IsRelationalType(primitiveExpression.Value.GetType());
            }
            else if (expression is BinaryOperatorExpression)
            {
                BinaryOperatorExpression binaryOperatorExpression = expression as BinaryOperatorExpression;

                identified = IsRelationalOperator(binaryOperatorExpression.Op) &&
                        IsRelationalExpression(binaryOperatorExpression.Left) &&
                        IsRelationalExpression(binaryOperatorExpression.Right);
            }
            else if (expression is IdentifierExpression)
            {
                IdentifierExpression identifierExpression = expression as IdentifierExpression;
                identified = IsRelationalType(findType(identifierExpression));
            }
            else if (expression is MemberReferenceExpression)
            {
                MemberReferenceExpression memberReferenceExpression = expression as MemberReferenceExpression;
                identified = IsRelationalType(findType(memberReferenceExpression.TargetObject));
            }

            if (identified)
                return true;

            return IsRelationalType(findType(expression));
        }

        /// <summary>
        /// Accepts the twelve numeric types listed here, char included; bool, string and a null
        /// Type give false.
        /// </summary>
        bool IsRelationalType(Type valueType)
        {
            return
                valueType == typeof(byte) ||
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
                valueType == typeof(decimal);
        }

        bool IsRelationalOperator(BinaryOperatorType binaryOperatorType)
        {
            return  binaryOperatorType == BinaryOperatorType.GreaterThan ||
                    binaryOperatorType == BinaryOperatorType.GreaterThanOrEqual ||
                    binaryOperatorType == BinaryOperatorType.Equality ||
                    binaryOperatorType == BinaryOperatorType.InEquality ||
                    binaryOperatorType == BinaryOperatorType.LessThan ||
                    binaryOperatorType == BinaryOperatorType.LessThanOrEqual;
        }

        /// <summary>
        /// Holds the candidate's original operator, so it can be put back after all its
        /// alternatives have been applied.
        /// </summary>
        BinaryOperatorType binaryOperTemp;
        /// <summary>
        /// Holds the operators not yet applied to the current candidate.
        /// </summary>
        Queue<BinaryOperatorType> opQueue = new Queue<BinaryOperatorType>();

        /// <summary>
        /// The base visit runs first, so Candidates is filled before a candidate is chosen for this
        /// pass.
        /// </summary>
        public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
        {
            base.VisitCompilationUnit(compilationUnit, data);
            finished = true;

            // All five alternatives for this candidate have been applied, so its original operator
            // is restored and the next candidate is taken up in the same call.
            if (currentMutation == 5)
            {
                BinaryOperatorExpression binaryOp = Candidates[candidateCounter] as BinaryOperatorExpression;
                binaryOp.Op = binaryOperTemp;
                currentMutation = 0;
                candidateCounter++;
                PrintDebugMsg("All mutations for this candidate were done.");
            }

            // All locations have been mutated
            if (Candidates.Count == 0 || candidateCounter >= Candidates.Count)
            {
                return null;
            }
            
            BinaryOperatorExpression binaryOperator = Candidates[candidateCounter] as BinaryOperatorExpression;

            // On a new candidate, the queue is filled and the original operator is saved before
            // the first swap.
            if (currentMutation == 0)
            {
                PrepareMutationQueue(binaryOperator.Op);
                binaryOperTemp = binaryOperator.Op;
            }

            // For example, an original LessThan gives Equality, GreaterThan, GreaterThanOrEqual,
            // InEquality and LessThanOrEqual, one per pass and in that order.
            binaryOperator.Op = opQueue.Dequeue();
            currentMutation++;

            PrintDebugMsg("Performing mutation with operator " + binaryOperator.Op);

            // Records the line span of the enclosing statement so the mutated region can be
            // reported.
            mutatedLineBegin = getRecursiveParentLineBegin(binaryOperator);
            mutatedLineEnd = getRecursiveParentLineEnd(binaryOperator);

            appliedMutants++;
            // Setting application makes later visits in this pass skip further collection.
            application = true;

            return null;
        }

        /// <summary>
        /// Enqueues every relational operator except the original one, so each candidate gets
        /// exactly five replacements.
        /// </summary>
        private void PrepareMutationQueue(BinaryOperatorType baseOperator)
        {
            if (baseOperator != BinaryOperatorType.Equality)
                opQueue.Enqueue(BinaryOperatorType.Equality);

            if (baseOperator != BinaryOperatorType.GreaterThan)
                opQueue.Enqueue(BinaryOperatorType.GreaterThan);

            if (baseOperator != BinaryOperatorType.GreaterThanOrEqual)
                opQueue.Enqueue(BinaryOperatorType.GreaterThanOrEqual);

            if (baseOperator != BinaryOperatorType.InEquality)
                opQueue.Enqueue(BinaryOperatorType.InEquality);

            if (baseOperator != BinaryOperatorType.LessThan)
                opQueue.Enqueue(BinaryOperatorType.LessThan);

            if (baseOperator != BinaryOperatorType.LessThanOrEqual)
                opQueue.Enqueue(BinaryOperatorType.LessThanOrEqual);
        }

        public override object VisitUsing(Using @using, object data)
        {
            if (finished)
                return null;

            // The list is replaced on every using, so it holds only the most recent name.
            usings = new List<string>();
            usings.Add(@using.Name);
            return base.VisitUsing(@using, data);
        }

        /// <summary>
        /// Resets the pass state: the mutation counter, the pending operator queue, the finished
        /// flag and currentType.
        /// </summary>
        protected override void clearVisits()
        {
            base.clearVisits();
            currentMutation = 0;
            opQueue.Clear();
            finished = false;
            usings = new List<string>();
            currentType = null;
        }

        /// <summary>
        /// Debug
        /// </summary>
        protected bool DebugMsgEnabled = false;

        /// <summary>
        /// Debug
        /// </summary>
        public ROROperator()
        {
            // Overrides the field's initial false, so debug output is on for every instance.
            DebugMsgEnabled = true;
        }

        /// <summary>
        /// Debug
        /// </summary>
        /// <param name="msg"></param>
        protected void PrintDebugMsg(string msg)
        {
            if (DebugMsgEnabled)
            {
                Console.WriteLine(msg);
            }
        }
    }
}
