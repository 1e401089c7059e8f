using System;
using System.Collections.Generic;

//local imports
using ICSharpCode.NRefactory.Ast;
using MutationTool.Operator;


namespace LOROperator
{
    /// <summary>
    /// <para>Implementation of Logical Operator Replacement</para>
    /// </summary>
    public class LOROperator : TypeExpertOperator
    {
        /// <summary>
        /// A list of using namespaces references found in the code.
        /// </summary>
        private List<string> usings = new List<string>();

        /// <summary>
        /// Indicates if the input was fully visited by our operator.
        /// </summary>
        bool finished = false;

        /// <summary>
        /// Keeps track of mutations. Represents a state machine.
        /// </summary>
        private int currentMutation = 0;

        /// <summary>
        /// The queue containing all operatos to test.
        /// </summary>
        private Queue<BinaryOperatorType> opQueue = new Queue<BinaryOperatorType>();

        /// <summary>
        /// Used to store the original operator.
        /// </summary>
        private BinaryOperatorType binaryOperTemp;

        #region public properties

        /// <summary>
        /// Always returns OperatorTypes.Standard.
        /// </summary>
        public override OperatorTypes OperatorType
        {
            get { return OperatorTypes.Standard; }
        }

        /// <summary>
        /// Always return a simple informational/description string.
        /// </summary>
        public override string Information
        {
            get { return "Logical Operator Replacement"; }
        }

        #endregion

        /// <summary>
        /// Takes a BinaryOperatorExpression node of the source code,
        /// and visit it. Invoked by the visitor pattern.
        /// </summary>
        /// <param name="binaryOperatorExpression">The node</param>
        /// <param name="data">A possible object data</param>
        /// <returns></returns>
        public override object VisitBinaryOperatorExpression(BinaryOperatorExpression binaryOperatorExpression, object data)
        {
            if (finished)
                return null;
            // While a mutant is applied, the tree holds a changed operator, so no further
            // candidates are collected.
            if (application)
                return null;

            // The children are visited before this node is checked, so nested expressions are
            // added to Candidates ahead of the expressions that contain them.
            base.VisitBinaryOperatorExpression(binaryOperatorExpression, data);

            if (IsLogicalOperator(binaryOperatorExpression.Op) &&
                IsLogicalExpression(binaryOperatorExpression.Left) &&
                IsLogicalExpression(binaryOperatorExpression.Right))
            {
                // "++" marks an expression that was accepted as a candidate, and "--" marks a
                // logical operator whose operands were rejected.
                PrintDebugMsg("++ " + findType(binaryOperatorExpression.Left) + " " +
                    binaryOperatorExpression.Op + " " + findType(binaryOperatorExpression.Right));
                Candidates.Add(binaryOperatorExpression);
            }
            else
            {
                if (IsLogicalOperator(binaryOperatorExpression.Op))
                {
                    PrintDebugMsg("--  " + findType(binaryOperatorExpression.Left) + " " +
                        binaryOperatorExpression.Op + " " + findType(binaryOperatorExpression.Right));
                }
            }
            return null;
        }

        /// <summary>
        /// Takes a Expression type that is the parameter of a BinaryOperatorExpression
        /// and checks if it is a Logical expression.
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        private bool IsLogicalExpression(Expression expression)
        {
            bool resultAux = false;
            if (expression is PrimitiveExpression)
            {
                PrimitiveExpression primitiveExp = (expression as PrimitiveExpression);
                // A null literal has no type to test, so it is judged only by the findType
                // fallback below.
                if (primitiveExp.Value != null)
                    resultAux = IsLogicalType(primitiveExp.Value.GetType());
            }
            else if (expression is BinaryOperatorExpression)
            {
                BinaryOperatorExpression binExp = (expression as BinaryOperatorExpression);
                // A nested bit operation counts as logical only if its operator and both of its
                // operands are logical.
                resultAux = IsLogicalOperator(binExp.Op) &&
                    IsLogicalExpression(binExp.Left) && IsLogicalExpression(binExp.Right);
            }
            else if (expression is IdentifierExpression)
            {
                IdentifierExpression idExpression = (expression as IdentifierExpression);
                resultAux = IsLogicalType(findType(idExpression));
            }
            else if (expression is MemberReferenceExpression)
            {
                MemberReferenceExpression memberExpression =
                    (expression as MemberReferenceExpression);
                // For a member access, the type of the target object is tested.
                resultAux = IsLogicalType(findType(memberExpression.TargetObject));
            }

            if (resultAux)
                return true;

            // If no specific rule above matched, the type found for the whole expression decides.
            return IsLogicalType(findType(expression));
        }

        /// <summary>
        /// Takes a Type and checks if it is a numeric or boolean type.
        /// </summary>
        /// <param name="valueType"></param>
        /// <returns></returns>
        private bool IsLogicalType(Type valueType)
        {
            // Returns true for the integral types, char, float, double and bool.
            if ((valueType != typeof(byte)) && (valueType != typeof(char)) &&
           (valueType != typeof(sbyte)) && (valueType != typeof(short)) &&
           (valueType != typeof(int)) && (valueType != typeof(long)) &&
           (valueType != typeof(ushort)) && (valueType != typeof(uint)) &&
           (valueType != typeof(ulong)) && (valueType != typeof(float)) &&
           (valueType != typeof(double)) && (valueType != typeof(bool)))
                return (valueType == typeof(bool));
            return true;
        }

        /// <summary>
        /// Checks if an BinaryOperatorType is a logical operator.
        /// </summary>
        /// <param name="binaryOperatorType"></param>
        /// <returns></returns>
        private bool IsLogicalOperator(BinaryOperatorType binaryOperatorType)
        {
            // Only the bitwise forms are matched. The short-circuit && and || operators are not
            // candidates.
            return binaryOperatorType == BinaryOperatorType.BitwiseAnd ||
                binaryOperatorType == BinaryOperatorType.BitwiseOr ||
                binaryOperatorType == BinaryOperatorType.ExclusiveOr;
        }

        /// <summary>
        /// Takes a CompilationUnit node (the root node) and visit it.
        /// </summary>
        /// <param name="compilationUnit"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
        {
            base.VisitCompilationUnit(compilationUnit, data);
            finished = true;

            //sets the last binary operator changed to its original value
            if (currentMutation == 2)
            {
                BinaryOperatorExpression mutatedCandidate =
                    Candidates[candidateCounter] as BinaryOperatorExpression;
                mutatedCandidate.Op = binaryOperTemp;
                currentMutation = 0;
                candidateCounter++;
                PrintDebugMsg("All mutations for this candidate were done.");
            }

            // If there are no candidates, or all of them are done, no mutant is applied and
            // application stays false.
            if (Candidates.Count == 0 || candidateCounter >= Candidates.Count)
            {
                return null;
            }

            BinaryOperatorExpression candidate =
                    Candidates[candidateCounter] as BinaryOperatorExpression;

            //gets the original Binary operator and fill the queue
            if (currentMutation == 0)
            {
                PrepareMutationList(candidate.Op);
                // The original operator is kept so it can be restored once both mutants for this
                // candidate are done.
                binaryOperTemp = candidate.Op;
            }

            //change current binary operator
            candidate.Op = opQueue.Dequeue();
            currentMutation++;
            PrintDebugMsg("Performing mutation with operator " + candidate.Op);

            // The recorded lines come from the enclosing parent nodes, so they cover the whole
            // statement that holds the changed operator.
            mutatedLineBegin = getRecursiveParentLineBegin(candidate);
            mutatedLineEnd = getRecursiveParentLineEnd(candidate);

            // application is set so that visits during this pass collect nothing more until the
            // mutant has been used.
            appliedMutants++;
            application = true;
            return null;
        }

        /// <summary>
        /// Gets the original Binary operator,
        /// and enqueues all operators expect the current one.
        /// </summary>
        /// <param name="baseOperator"></param>
        private void PrepareMutationList(BinaryOperatorType baseOperator)
        {
            // Every operator except the original is queued in the order and, or, exclusive or,
            // which gives two entries for any logical base operator.
            if (baseOperator != BinaryOperatorType.BitwiseAnd)
                opQueue.Enqueue(BinaryOperatorType.BitwiseAnd);
            if (baseOperator != BinaryOperatorType.BitwiseOr)
                opQueue.Enqueue(BinaryOperatorType.BitwiseOr);
            if (baseOperator != BinaryOperatorType.ExclusiveOr)
                opQueue.Enqueue(BinaryOperatorType.ExclusiveOr);
        }

        /// <summary>
        /// Takes a Using node and visit it.
        /// </summary>
        /// <param name="using"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public override object VisitUsing(ICSharpCode.NRefactory.Ast.Using @using, object data)
        {
            if (finished)
                return null;
            usings = new List<string>();

            usings.Add(@using.Name);
            return base.VisitUsing(@using, data);
        }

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
        /// Enabled or disables the console printing.
        /// </summary>
        protected bool DebugMsgEnabled = false;

        /// <summary>
        /// Constructor. Sets the Debug Flag as enabled.
        /// </summary>
        public LOROperator()
        {
            // Debug output is switched on for every new instance.
            DebugMsgEnabled = true;
        }

        /// <summary>
        /// Controlls the console printing.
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
