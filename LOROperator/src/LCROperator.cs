/*
 * Generates logical-connector mutants by swapping && and ||, producing one mutant per traversal of
 * a compilation unit. During a traversal, logical binary expressions are collected as candidates.
 * When the whole unit has been visited, VisitCompilationUnit replaces the current candidate's
 * operator with the next one from a queue, records the mutated line span and sets application. On
 * the following traversal it first restores the saved operator and moves to the next candidate.
 * clearVisits resets per-traversal flags between traversals but keeps the candidate position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MutationTool.Operator;
using ICSharpCode.NRefactory.Ast;

namespace LOROperator
{
    public class LCROperator : TypeExpertOperator
    {
        private List<string> usings = new List<string>();
        private bool finished = false;
        /// <summary>
        /// Number of mutations applied to the current candidate; 1 means a mutant is in place and
        /// must be undone before advancing.
        /// </summary>
        private int currentMutation = 0;
        /// <summary>
        /// Replacement operators still to try for the current candidate.
        /// </summary>
        private Queue<BinaryOperatorType> opQueue = new Queue<BinaryOperatorType>();
        /// <summary>
        /// Original operator of the current candidate, kept so it can be restored.
        /// </summary>
        private BinaryOperatorType binaryOperTemp;
        protected bool DebugMsgEnabled = false;

        public LCROperator()
        { 
            DebugMsgEnabled = true;
        }

        public override OperatorTypes OperatorType
        {
            get { return OperatorTypes.Standard; }
        }

        public override string Information
        {
            get { return "Logical Connector Replacement"; }
        }

        public override object VisitBinaryOperatorExpression(BinaryOperatorExpression binaryOperatorExpression, object data)
        {
            if (finished)
                return null;

            if (application)
                return null;

            // Children are visited before the parent is added, so nested operators come first: in
            // (a && b) || c, the && is a candidate before the ||.
            base.VisitBinaryOperatorExpression(binaryOperatorExpression, data);
            

            if (IsLogicalOperator(binaryOperatorExpression.Op))
                Candidates.Add(binaryOperatorExpression);

            return null;
        }

        private Boolean IsLogicalOperator(BinaryOperatorType binaryOperatorType)
        {
            return (
                    (binaryOperatorType == BinaryOperatorType.LogicalAnd) ||
                    (binaryOperatorType == BinaryOperatorType.LogicalOr)
                   );
        }

        public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
        {
            base.VisitCompilationUnit(compilationUnit, data);
            // Set after the traversal so that any further binary-expression or using visits return
            // at once until clearVisits runs.
            finished = true;

            // Each logical operator has exactly one alternative, so one applied mutation exhausts
            // the candidate.
            if (currentMutation == 1)
            {
                var mutatedCandidate = Candidates[candidateCounter] as BinaryOperatorExpression;
                mutatedCandidate.Op = binaryOperTemp;
                currentMutation = 0;
                candidateCounter++;
                PrintDebugMsg("All mutations for this candidate were done.");
            }

            // With no candidates, or all of them used, the tree is left unmutated.
            if (Candidates.Count == 0 || candidateCounter >= Candidates.Count)
                return null;

            var candidate = Candidates[candidateCounter] as BinaryOperatorExpression;

            // First mutation of this candidate: fill the queue and remember the original operator.
            if (currentMutation == 0)
            {
                PrepareMutationList(candidate.Op);
                binaryOperTemp = candidate.Op;
            }

            candidate.Op = opQueue.Dequeue();
            currentMutation++;
            PrintDebugMsg("Performing mutation with operator " + candidate.Op.ToString());
            mutatedLineBegin = getRecursiveParentLineBegin(candidate);
            mutatedLineEnd = getRecursiveParentLineEnd(candidate);
            appliedMutants++;
            // Makes VisitBinaryOperatorExpression stop collecting while the mutant is applied.
            application = true;

            return null;
        }

        private void PrepareMutationList(BinaryOperatorType baseOperator)
        {
            // Enqueues every logical operator except the current one, so LogicalAnd yields only
            // LogicalOr.
            if (baseOperator != BinaryOperatorType.LogicalAnd)
                opQueue.Enqueue(BinaryOperatorType.LogicalAnd);
            if (baseOperator != BinaryOperatorType.LogicalOr)
                opQueue.Enqueue(BinaryOperatorType.LogicalOr);
        }

        public override object VisitUsing(Using @using, object data)
        {
            if (finished)
                return null;
            // The list is rebuilt on every using, so it holds only the most recent name.
            usings = new List<string>();
            usings.Add(@using.Name);
            return base.VisitUsing(@using, data);

        }

        protected override void clearVisits()
        {
            base.clearVisits();
            // candidateCounter and binaryOperTemp are not reset here, so the next traversal can
            // still restore and advance.
            finished = false;
            usings = new List<string>();
            currentType = null;
            currentMutation = 0;
        }

        protected void PrintDebugMsg(string msg)
        {
            if (DebugMsgEnabled)
            {
                Console.WriteLine(msg);
            }
        }
    }
}
