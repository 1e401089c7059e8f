/*
 * Finds increment and decrement operators applied to numeric operands and swaps each one, in turn,
 * for every other increment or decrement form, applying one mutation per traversal. While the tree
 * is walked, VisitUnaryOperatorExpression collects candidates. After the walk,
 * VisitCompilationUnit picks the candidate at candidateCounter and sets its next replacement
 * operator from opQueue. It then records the affected line range and sets application. The fields
 * finished, currentMutation, opQueue and unaryOperTemp carry the mutation progress between calls,
 * and clearVisits resets them.
 */
using System;
using System.Collections.Generic;
using ICSharpCode.NRefactory.Ast;
using MutationTool.Operator;

namespace UOROperator
{
    public class UOROperator : TypeExpertOperator
    {
        /// <summary>
        /// Holds only the most recent using name, because VisitUsing replaces the list before
        /// adding to it.
        /// </summary>
        private List<string> usings = new List<string>();
        private bool finished = false;
        /// <summary>
        /// Counts how many replacements have been applied to the current candidate, from 0 to 3.
        /// </summary>
        private int currentMutation = 0;
        private Queue<UnaryOperatorType> opQueue = new Queue<UnaryOperatorType>();
        /// <summary>
        /// Saves the candidate's original operator so it can be restored once all its replacements
        /// are done.
        /// </summary>
        private UnaryOperatorType unaryOperTemp;

        public override OperatorTypes OperatorType
        {
            get { return OperatorTypes.Standard; }
        }

        public override string Information
        {
            get { return "Unary Operator Replacement"; }
        }
        
        public override Object VisitUnaryOperatorExpression(UnaryOperatorExpression unaryOperatorExpression, object data)
        {
            // Once the compilation unit has been visited, or a mutation is already applied, no
            // further candidates are collected until clearVisits resets these flags.
            if (finished)return null;
            if (application)return null;

            // Visiting children first adds nested unary expressions to Candidates before the
            // expression that contains them.
            base.VisitUnaryOperatorExpression(unaryOperatorExpression, data);
         
            // For example, `i++` with `i` an int is a PostIncrement on a numeric identifier, so it
            // becomes a candidate.
            if (IsArithmeticOperator(unaryOperatorExpression.Op) && IsArithmeticExpression(unaryOperatorExpression.Expression))
            {
                PrintDebugMsg("++ " + findType(unaryOperatorExpression.Expression) + " " + unaryOperatorExpression.Op);
                Candidates.Add(unaryOperatorExpression);
            }
            else
            {
                if (IsArithmeticOperator(unaryOperatorExpression.Op))
                {
                    PrintDebugMsg("--  " + findTypeSimple(unaryOperatorExpression.Expression) + " " + unaryOperatorExpression.Op);
                }
            }

            return null;
        }

        public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
        {
            base.VisitCompilationUnit(compilationUnit, data);
            finished = true;

            // A count of 3 means the three queued replacements are used up, so the original
            // operator is put back before moving on to the next candidate.
            if(currentMutation == 3)
            {
                UnaryOperatorExpression candidate = Candidates[candidateCounter] as UnaryOperatorExpression;
                candidate.Op = unaryOperTemp;
                currentMutation = 0;
                candidateCounter++;
                PrintDebugMsg("All mutations for this candidate were done.");
            }           
           
            // When no candidate is left, application stays unset and no mutant is produced.
            if(Candidates.Count ==0 || Candidates.Count <=  candidateCounter)
            {
                return null;
            }

            UnaryOperatorExpression op = Candidates[candidateCounter] as UnaryOperatorExpression;

            // The queue is filled only on a candidate's first mutation. For example, a
            // PostIncrement original queues Increment, Decrement and PostDecrement, so this call
            // applies Increment and sets currentMutation to 1.
            if(currentMutation == 0)
            {
                PrepareMutationQueue(op.Op);
                unaryOperTemp = op.Op;
            }
            op.Op = opQueue.Dequeue();
            currentMutation++;

            PrintDebugMsg("Performing mutation with operator " + op.Op);

            // The reported line range comes from the enclosing parent nodes rather than the unary
            // expression alone.
            mutatedLineBegin = getRecursiveParentLineBegin(op);
            mutatedLineEnd = getRecursiveParentLineEnd(op);
            appliedMutants++;           
            application = true;

            return null;
        }

        private bool IsArithmeticOperator(UnaryOperatorType unaryOperatorType)
        {
            return unaryOperatorType == UnaryOperatorType.Decrement || 
                unaryOperatorType == UnaryOperatorType.PostDecrement || 
                unaryOperatorType == UnaryOperatorType.Increment ||
                unaryOperatorType == UnaryOperatorType.PostIncrement;
        }

        /// <summary>
        /// Checks the known node shapes first and falls back to findType on the whole expression.
        /// For a member reference, the type checked is that of the target object, not the member. A
        /// null literal skips straight to the fallback.
        /// </summary>
        private bool IsArithmeticExpression(Expression expression)
        {
            bool result = false;

            if (expression is PrimitiveExpression)
            {
                PrimitiveExpression primitive = expression as PrimitiveExpression;

                if (primitive.Value != null)
                    result = IsNumericType(primitive.Value.GetType());
            }
            else if (expression is UnaryOperatorExpression)
            {
                UnaryOperatorExpression unaryOperator = expression as UnaryOperatorExpression;
                // A nested unary counts only if it is itself an increment or decrement on a
                // numeric operand, checked recursively.
                result = IsArithmeticOperator(unaryOperator.Op) && IsArithmeticExpression(unaryOperator.Expression);
            }
            else if (expression is IdentifierExpression)
            {
                IdentifierExpression identifier = expression as IdentifierExpression;
                result = IsNumericType(findType(identifier));
            }
            else if (expression is MemberReferenceExpression)
            {
                MemberReferenceExpression memberReference = expression as MemberReferenceExpression;
                result = IsNumericType(findType(memberReference.TargetObject));
            }

            if (result)
                return true;

            return IsNumericType(findType(expression));
        }
        /// <summary>
        /// Gives the operand type used only in the debug message for rejected operators. It returns
        /// typeof(int) for an arithmetic nested unary and typeof(string) for a null literal or any
        /// other unary.
        /// </summary>
        private Type findTypeSimple(Expression expression)
        {

            if (expression is PrimitiveExpression)
            {
                PrimitiveExpression primitive = expression as PrimitiveExpression;

                if (primitive.Value != null)
                    return primitive.Value.GetType();
                else return typeof(string);
            }
            else if (expression is UnaryOperatorExpression)
            {
                UnaryOperatorExpression unaryOperator = expression as UnaryOperatorExpression;

                if (IsArithmeticOperator(unaryOperator.Op) && IsArithmeticExpression(unaryOperator.Expression))
                    return typeof(int);
                else
                    return typeof(string);
            }
            else if (expression is IdentifierExpression)
            {
                IdentifierExpression identifier = expression as IdentifierExpression;
                return findType(identifier);
            }
            else if (expression is MemberReferenceExpression)
            {
                MemberReferenceExpression memberReference = expression as MemberReferenceExpression;
                return findType(memberReference.TargetObject);
            }
            else return findType(expression);
        }

        /// <summary>
        /// Enqueues the three forms that differ from baseOperator, in the fixed order Increment,
        /// Decrement, PostIncrement, PostDecrement. Since candidates always hold one of these four,
        /// exactly three entries are queued.
        /// </summary>
        private void PrepareMutationQueue(UnaryOperatorType baseOperator)
        {
            if (baseOperator != UnaryOperatorType.Increment)
                opQueue.Enqueue(UnaryOperatorType.Increment);
            if (baseOperator != UnaryOperatorType.Decrement)
                opQueue.Enqueue(UnaryOperatorType.Decrement);
            if (baseOperator != UnaryOperatorType.PostIncrement)
                opQueue.Enqueue(UnaryOperatorType.PostIncrement);
            if (baseOperator != UnaryOperatorType.PostDecrement)
                opQueue.Enqueue(UnaryOperatorType.PostDecrement);
        }

        /// <summary>
        /// Treats char as numeric along with the integral, floating and decimal types. Bool, string
        /// and a null Type all return false.
        /// </summary>
        private bool IsNumericType(Type valueType)
        {
            return  (valueType == typeof(byte) || 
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

        public override object VisitUsing(Using @using, object data)
        {
            if (finished)
                return null;
            usings = new List<string>();
            usings.Add(@using.Name);
            return base.VisitUsing(@using, data);
        }

        /// <summary>
        /// Resets the mutation progress, the finished flag, the operator queue and the type context
        /// so collection can start again.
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

        protected bool DebugMsgEnabled = false;

        /// <summary>
        /// Turns debug output on for every instance, overriding the field's false initializer.
        /// </summary>
        public UOROperator()
        {
            DebugMsgEnabled = true;
        }

        /// <summary>
        /// Writes to the console only while DebugMsgEnabled is true.
        /// </summary>
        protected void PrintDebugMsg(string msg)
        {
            if (DebugMsgEnabled)
            {
                Console.WriteLine(msg);
            }
        }
    }
}
