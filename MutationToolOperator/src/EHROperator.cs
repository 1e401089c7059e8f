/*
 * Removes one catch clause per pass from a try statement, producing one mutant for each catch
 * clause of each eligible try. A first traversal collects candidates in VisitTryCatchStatement.
 * VisitCompilationUnit then marks collection finished, puts back the clause removed on the
 * previous call, and removes the next one, advancing clauseIndex and candidateCounter across
 * calls. State in clauseIndex, removedClause and the inherited temporary carries between calls, so
 * each call undoes the prior mutation before applying the next.
 */
using System;


using MutationTool.Operator;
using ICSharpCode.NRefactory.Ast;

namespace MutationTool.Operator {
    public class EHROperator : AbstractOperator {
        #region Properties
        /// <summary>
        /// Position, within the current candidate's catch list, of the clause removed on the latest
        /// call.
        /// </summary>
        int clauseIndex;
        CatchClause removedClause;
        bool finished;
        Statement finallyBlock;
        #region MutationTool.Operator.AbstractOperator interface implementation

        public override string Information {
            get {
                return "Exception Handler Removal";
            }
        }

        public override OperatorTypes OperatorType {
            get {
                return OperatorTypes.Object;
            }
        }
        #endregion

        #endregion

        #region Inherited override methods

        public override object VisitTryCatchStatement(ICSharpCode.NRefactory.Ast.TryCatchStatement tryCatchStatement, object data) {
            if (!finished) {
                // Visits nested statements first, so an inner try is added to Candidates before
                // the try that encloses it.
                base.VisitTryCatchStatement(tryCatchStatement, data);
                // A sole catch is eligible only with a finally block, since removing it still
                // leaves a valid try/finally; with two or more catches, one always remains.
                if (tryCatchStatement.CatchClauses.Count > 1 || (tryCatchStatement.CatchClauses.Count == 1 && !tryCatchStatement.FinallyBlock.IsNull)) {
                    Candidates.Add(tryCatchStatement);
                }
            }
            return null;
        }

        public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data) {
            base.VisitCompilationUnit(compilationUnit, data);
            // Stops later traversals from adding the same try statements to Candidates again.
            finished = true;
            #region validate candidates
            if (Candidates.Count == 0 ||
                candidateCounter >= Candidates.Count) {
                return null;
            }
            #endregion

            // reinsert the erased catch clause of the current candidate
            if (temporary != null) {
                (temporary as TryCatchStatement).CatchClauses.Insert(clauseIndex, removedClause);
                clauseIndex++;
            }

            // no candidate left
            if (Candidates.Count <= candidateCounter) {
                return null;
            }

            // select current candidate
            TryCatchStatement tryCatchStatement = Candidates[candidateCounter] as TryCatchStatement;

            // candidate completed, move to next candidate
            if (tryCatchStatement.CatchClauses.Count < clauseIndex + 1) {
                candidateCounter++;
                clauseIndex = 0;

                if (Candidates.Count <= candidateCounter) {
                    return null;
                }

                tryCatchStatement = Candidates[candidateCounter] as TryCatchStatement;
            }
            temporary = tryCatchStatement;
            // remove current catch clause
            removedClause = tryCatchStatement.CatchClauses[clauseIndex];
            tryCatchStatement.CatchClauses.RemoveAt(clauseIndex);

            // Records the line range for this mutant through the inherited helpers.
            mutatedLineBegin = getRecursiveParentLineBegin(tryCatchStatement);
            mutatedLineEnd = getRecursiveParentLineEnd(tryCatchStatement);

            application = true;
            appliedMutants++;

            return null;
        }
        #endregion

        #region Additional override methods

        protected override void clearVisits() {
            base.clearVisits();
            // Restores the constructor's starting state so a new collection pass can run.
            clauseIndex = 0;
            removedClause = null;
            finished = false;
            finallyBlock = Statement.Null;
        }
        #endregion

        #region Ctor

        public EHROperator() {
            clauseIndex = 0;
            removedClause = null;
            finished = false;
            finallyBlock = Statement.Null;
        }
        #endregion
    }
}
