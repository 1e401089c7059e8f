/*
 * Inserts unary operators into a syntax tree to make mutants, at most one for each call of
 * VisitCompilationUnit. The first traversal after clearVisits collects candidates into three
 * dictionaries. These hold the operands of assignments to signed numeric targets, the operands of
 * signed numeric variable initializers, and the operands of if, for and do conditions. Each later
 * call first undoes the previous mutant by swapping its inserted node back for the original
 * object, then wraps the next leaf. Every arithmetic leaf gets -, + and ~ in turn, and after that
 * every condition operand gets !(...). Progress is kept in candidateCounter, currentMutation and
 * appliedMutants across calls, and prevChangedExprFrom/To hold the one live change so the next
 * call can undo it.
 */
using System;
using System.Collections.Generic;

using ICSharpCode.NRefactory;
using ICSharpCode.NRefactory.Ast;
using ICSharpCode.NRefactory.Parser;

using MutationTool.Operator;

namespace UOIOperator {
    /// <summary>
    /// Holds the whole stepping state between calls, so one instance walks one tree from its first
    /// mutant to its last. candidateCounter, appliedMutants, application, Candidates and the
    /// line-range fields come from the base class and are shared with it.
    /// </summary>
    public class UOIOperator : TypeExpertOperator {
        /// <summary>
        /// Number of unary operators tried on each arithmetic leaf. It must equal how many
        /// operators PrepareArithMutationQueueAllUnaryOperators enqueues, because the queue is
        /// refilled only when currentMutation is a multiple of this value and each mutant dequeues
        /// one. With 3, a candidate with two leaves takes six mutants: indices 0 to 2 on the first
        /// leaf and 3 to 5 on the second.
        /// </summary>
        private int maxArithOpCount = 3;
        /// <summary>
        /// Mutants per condition operand; it sets both the per-statement count and the operand
        /// index in the condition phase.
        /// </summary>
        private int maxConditionalOpCount = 1;
        /// <summary>
        /// Period of the condition queue refill; it pairs with the single ! that
        /// PrepareConditionMutationQueueAllUnaryOperators enqueues.
        /// </summary>
        private int maxLogicalOpCount = 1;

        private bool doneArithmeticMutation = false;
        private bool doneConditionMutation = false;
        /// <summary>
        /// Replaced on every using directive, so it ends up holding only the most recent name.
        /// </summary>
        private System.Collections.Generic.List<string> usings = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Set once the collecting traversal is over; while it is true, every Visit override
        /// returns at once without descending.
        /// </summary>
        private bool finished = false;

        /// <summary>
        /// Position within the current candidate's mutants. The leaf index is currentMutation
        /// divided by the per-leaf operator count, and the operator comes from the queue.
        /// </summary>
        private int currentMutation = 0;

        /// <summary>
        /// Operators still to apply to the current arithmetic leaf; it is refilled with three
        /// entries at the start of each leaf.
        /// </summary>
        private Queue<UnaryOperatorType> opArithQueue = new Queue<UnaryOperatorType>();
        private Queue<UnaryOperatorType> opConditionQueue = new Queue<UnaryOperatorType>();

        private Dictionary<AssignmentExpression, List<Expression>> actualCandidatesDict = new Dictionary<AssignmentExpression, List<Expression>>();

        /// <summary>
        /// Maps each assignment expression to its right-hand leaves. These entries come first in
        /// the combined arithmetic index, before those of variableDeclarationDict.
        /// </summary>
        private Dictionary<Expression, List<Expression>> arithmNodesCandidatesDict = new Dictionary<Expression, List<Expression>>();
        /// <summary>
        /// Maps each if, for and do statement to the condition operands to negate.
        /// </summary>
        private Dictionary<Statement, List<Expression>> conditionNodesCandidatesDict = new Dictionary<Statement, List<Expression>>();
        /// <summary>
        /// Maps each declaration with a signed numeric initializer to that initializer's leaves;
        /// these are indexed after arithmNodesCandidatesDict.
        /// </summary>
        private Dictionary<VariableDeclaration, List<Expression>> variableDeclarationDict = new Dictionary<VariableDeclaration, List<Expression>>();

        /// <summary>
        /// Tell which dictionary candidateCounter points into during the arithmetic phase; both are
        /// false once the index is past both dictionaries.
        /// </summary>
        private bool isArithmMutation = false;
        private bool isVariableDeclarationMutation = false;

        /// <summary>
        /// The original node that the live mutant replaced; the next call puts this exact object
        /// back.
        /// </summary>
        private Expression prevChangedExprFrom;
        /// <summary>
        /// The inserted unary node now in the tree. The revert finds it by reference, so it must be
        /// the very object that was spliced in.
        /// </summary>
        private Expression prevChangedExprTo;

        protected bool DebugMsgEnabled = false;

        /// <summary>
        /// Every instance built through this constructor prints its progress messages to the
        /// console.
        /// </summary>
        public UOIOperator() {
            DebugMsgEnabled = true;
        }


        protected void PrintDebugMsg(string msg) {
            if (DebugMsgEnabled) {
                Console.WriteLine(msg);
            }
        }

        public override OperatorTypes OperatorType {
            get { return MutationTool.Operator.OperatorTypes.Standard; }
        }

        public override String Information {
            get {
                return "Unary Operator Insertion";
            }
        }

        /// <summary>
        /// Records the initializer's leaves as arithmetic candidates when findType reports a signed
        /// numeric type. If the declaration is seen again, its list is cleared and refilled, so the
        /// key is never added twice.
        /// </summary>
        public override object VisitVariableDeclaration(VariableDeclaration variableDeclaration, object data) {
            if (finished) return null;
            if (application) return null;
            if (variableDeclaration.Initializer != null) {
                if (IsNumericWithSignType(findType(variableDeclaration.Initializer))) {
                    if (!variableDeclaration.Initializer.IsNull) {
                        if (variableDeclarationDict.ContainsKey(variableDeclaration)) {
                            variableDeclarationDict[variableDeclaration].Clear();
                        } else {
                            variableDeclarationDict.Add(variableDeclaration, new List<Expression>());
                        }
                        processVariableDeclaration(variableDeclaration, variableDeclarationDict[variableDeclaration]);
                    }
                }
            }
            return base.VisitVariableDeclaration(variableDeclaration, data);
        }

        /// <summary>
        /// Unwraps parentheses and, for a binary initializer, collects all its non-unary leaves. A
        /// single non-binary initializer becomes the only candidate, unless it is unary, which
        /// leaves the list empty: int x = y; gives [y], while int x = -y; gives no leaves.
        /// </summary>
        private void processVariableDeclaration(VariableDeclaration variableDeclaration, List<Expression> list) {
            Expression actExpr = variableDeclaration.Initializer;
            if (!IsNumericWithSignType(findType(actExpr))) return;
            while (actExpr is ParenthesizedExpression) {
                actExpr = (actExpr as ParenthesizedExpression).Expression;
            }
            if (actExpr is BinaryOperatorExpression) {
                processBinaryOperatorExpression(actExpr, list);
            } else {
                if (!(actExpr is UnaryOperatorExpression)) list.Add(actExpr);
            }
        }

        public override object VisitDoLoopStatement(DoLoopStatement doLoopStatement, object data) {
            if (finished) return null;
            if (application) return null;
            
            Statement statementTemp = doLoopStatement;
            // The statement node itself is the key, so a second visit of the same node refills its
            // list instead of adding a duplicate key or a second Candidates entry.
            if (conditionNodesCandidatesDict.ContainsKey(statementTemp)) {
                conditionNodesCandidatesDict[statementTemp].Clear();
            } else {
                conditionNodesCandidatesDict.Add(statementTemp, new List<Expression>());
                Candidates.Add(statementTemp);
            }

            processStatement(doLoopStatement, conditionNodesCandidatesDict[statementTemp]);

            return base.VisitDoLoopStatement(doLoopStatement, data);
        }

        /// <summary>
        /// Registers the for statement the same way as the do loop above, then rebuilds its operand
        /// list.
        /// </summary>
        public override object VisitForStatement(ForStatement forStatement, object data) {
            if (finished) return null;
            if (application) return null;

            Statement statementTemp = forStatement;
            if (conditionNodesCandidatesDict.ContainsKey(statementTemp)) {
                conditionNodesCandidatesDict[statementTemp].Clear();
            } else {
                conditionNodesCandidatesDict.Add(statementTemp, new List<Expression>());
                Candidates.Add(statementTemp);
            }

            processStatement(forStatement, conditionNodesCandidatesDict[statementTemp]);
            return base.VisitForStatement(forStatement, data);
        }

        /// <summary>
        /// Registers the if statement the same way as the loops, then rebuilds its operand list.
        /// </summary>
        public override object VisitIfElseStatement(IfElseStatement ifElseStatement, object data) {
            if (finished) return null;
            if (application) return null;

            Statement statementTemp = ifElseStatement;
            if (conditionNodesCandidatesDict.ContainsKey(statementTemp)) {
                conditionNodesCandidatesDict[statementTemp].Clear();
            } else {
                conditionNodesCandidatesDict.Add(statementTemp, new List<Expression>());
                Candidates.Add(statementTemp);
            }

            processStatement(ifElseStatement, conditionNodesCandidatesDict[statementTemp]);
            return base.VisitIfElseStatement(ifElseStatement, data);
        }

        /// <summary>
        /// Takes the condition of the statement and unwraps its outer parentheses. A top-level
        /// &amp;&amp; or || is split into operands by the walk below. Any other condition, such as
        /// a &lt; b or a method call, becomes one candidate for a single !(...) mutant.
        /// </summary>
        private void processStatement(Statement statement, List<Expression> list) {
            Expression actExpr = null;
            if (statement is IfElseStatement) {
                IfElseStatement ifStatement = statement as IfElseStatement;
                actExpr = ifStatement.Condition;
            }
            if (statement is ForStatement) {
                ForStatement forStatement = statement as ForStatement;
                actExpr = forStatement.Condition;
            }
            if (statement is DoLoopStatement) {
                DoLoopStatement doLoopStatement = statement as DoLoopStatement;
                actExpr = doLoopStatement.Condition;
            }

            if (actExpr != null) {
                while (actExpr is ParenthesizedExpression) {
                    actExpr = (actExpr as ParenthesizedExpression).Expression;
                }
                if (actExpr is BinaryOperatorExpression) {
                    BinaryOperatorExpression binOpExpr;
                    binOpExpr = actExpr as BinaryOperatorExpression;
                    if (binOpExpr.Op == BinaryOperatorType.LogicalAnd || binOpExpr.Op == BinaryOperatorType.LogicalOr)
                        processBinaryOperatorExpressionForConditionalCandidates(actExpr, list);
                    else
                        list.Add(actExpr);
                } else {
                    list.Add(actExpr);
                }
            }
        }

        /// <summary>
        /// Collects condition candidates from an &amp;&amp; / || tree. A side that is
        /// parenthesized, or is itself &amp;&amp; / ||, is walked into; any other side of an
        /// &amp;&amp; / || node is added as it is. Example: a&lt;b &amp;&amp; c&gt;d yields
        /// [a&lt;b, c&gt;d, a&lt;b &amp;&amp; c&gt;d], which is three mutants.
        /// </summary>
        private void processBinaryOperatorExpressionForConditionalCandidates(Expression expression, List<Expression> list) {
            // A parenthesized node is walked through. If its content is not a binary expression
            // nothing is added, so in (flag) && z only z becomes a candidate.
            if (expression is ParenthesizedExpression) processBinaryOperatorExpressionForConditionalCandidates((expression as ParenthesizedExpression).Expression, list);
            if (expression is BinaryOperatorExpression) {
                bool isLeftConditionalExpr = false;
                bool isRightConditionalExpr = false;
                BinaryOperatorExpression binExpr = expression as BinaryOperatorExpression;
                if (binExpr.Left is ParenthesizedExpression 
                    || (binExpr.Left is BinaryOperatorExpression 
                        && ((binExpr.Left as BinaryOperatorExpression).Op == BinaryOperatorType.LogicalAnd 
                        || (binExpr.Left as BinaryOperatorExpression).Op == BinaryOperatorType.LogicalOr)))
                {
                    processBinaryOperatorExpressionForConditionalCandidates(binExpr.Left, list);
                    isLeftConditionalExpr = true;
                }
                else
                {
                    if (binExpr.Op == BinaryOperatorType.LogicalAnd || binExpr.Op == BinaryOperatorType.LogicalOr) {
                        list.Add(binExpr.Left);
                    }
                }

                if (binExpr.Right is ParenthesizedExpression 
                    || (binExpr.Right is BinaryOperatorExpression 
                        && ((binExpr.Right as BinaryOperatorExpression).Op == BinaryOperatorType.LogicalAnd 
                        || (binExpr.Right as BinaryOperatorExpression).Op == BinaryOperatorType.LogicalOr)))
                {
                    processBinaryOperatorExpressionForConditionalCandidates(binExpr.Right, list);
                    isRightConditionalExpr = true;
                }
                else
                {
                    if (binExpr.Op == BinaryOperatorType.LogicalAnd || binExpr.Op == BinaryOperatorType.LogicalOr) {
                        list.Add(binExpr.Right);
                    }
                }
                // Reached when neither side was walked into. This also covers a comparison inside
                // parentheses: its sides are not added, because its operator is not && or ||, but
                // the comparison itself is, so (x<y) && z yields [x<y, z].
                if (!isLeftConditionalExpr && !isRightConditionalExpr) list.Add(binExpr);
            }
        }

        /// <summary>
        /// This is the same walk as the collection above. It replaces by reference, so from must be
        /// the very node that was collected or inserted earlier. A nested &amp;&amp;/|| node is
        /// compared before the walk goes into it, since the collection can add it as a candidate.
        /// </summary>
        private void replaceInBinaryOperatorExpressionForConditionalCandidates(Expression expression, Expression from, Expression to) {
            if (expression is ParenthesizedExpression) {
                // The content of a parenthesized node is matched here, which is how a collected
                // x<y inside (x<y) && z is swapped while the parentheses stay in place.
                if ((expression as ParenthesizedExpression).Expression == from) {
                    (expression as ParenthesizedExpression).Expression = to;
                }
                else replaceInBinaryOperatorExpressionForConditionalCandidates((expression as ParenthesizedExpression).Expression, from, to);
            }
            if (expression is BinaryOperatorExpression) {
                bool isLeftConditionalExpr = false;
                bool isRightConditionalExpr = false;
                BinaryOperatorExpression binExpr = expression as BinaryOperatorExpression;
                if (binExpr.Left is ParenthesizedExpression 
                    || (binExpr.Left is BinaryOperatorExpression 
                        && ((binExpr.Left as BinaryOperatorExpression).Op == BinaryOperatorType.LogicalAnd 
                        || (binExpr.Left as BinaryOperatorExpression).Op == BinaryOperatorType.LogicalOr)))
                {
                    if (binExpr.Left == from) binExpr.Left = to;
                    else replaceInBinaryOperatorExpressionForConditionalCandidates(binExpr.Left, from, to);
                }
                else
                {
                    isLeftConditionalExpr = true;
                    // A side that the collection added whole is only compared, not searched, so a
                    // deeper node such as the c in a<b && c>d is never replaced by this walk.
                    if (binExpr.Left == from) {
                        binExpr.Left = to;
                    }
                }

                if (binExpr.Right is ParenthesizedExpression 
                    || (binExpr.Right is BinaryOperatorExpression 
                        && ((binExpr.Right as BinaryOperatorExpression).Op == BinaryOperatorType.LogicalAnd 
                        || (binExpr.Right as BinaryOperatorExpression).Op == BinaryOperatorType.LogicalOr)))
                {
                    if (binExpr.Right == from) binExpr.Right = to;
                    else replaceInBinaryOperatorExpressionForConditionalCandidates(binExpr.Right, from, to);
                }
                else
                {
                    isRightConditionalExpr = true;
                    if (binExpr.Right == from) {
                        binExpr.Right = to;
                    }
                }
            }
        }



        /// <summary>
        /// Collects arithmetic candidates from assignments whose target has a signed numeric type,
        /// compound ones such as x += a included. An assignment whose right side is itself an
        /// assignment, as in x = y = 1, is not collected for x.
        /// </summary>
        public override object VisitAssignmentExpression(AssignmentExpression assignmentExpression, object data) {
            if (finished) return null;
            if (application) return null;

            System.Type leftHandType = findType(assignmentExpression.Left);
            if (IsNumericWithSignType(leftHandType) && !(assignmentExpression.Right is AssignmentExpression)) {
                if (arithmNodesCandidatesDict.ContainsKey(assignmentExpression)) {
                    arithmNodesCandidatesDict[assignmentExpression].Clear();
                } else {
                    arithmNodesCandidatesDict.Add(assignmentExpression, new List<Expression>());
                    Candidates.Add(assignmentExpression);
                }
                processAssignmentExpression(assignmentExpression, arithmNodesCandidatesDict[assignmentExpression]);
            }
            return base.VisitAssignmentExpression(assignmentExpression, data);
        }

        /// <summary>
        /// Unwraps parentheses on the right side. A binary right side is split into leaves;
        /// anything else, a unary expression included, is the single candidate.
        /// </summary>
        private void processAssignmentExpression(AssignmentExpression assignmentExpression, List<Expression> list) {
            Expression actExpr = assignmentExpression.Right;
            while (actExpr is ParenthesizedExpression) {
                actExpr = (actExpr as ParenthesizedExpression).Expression;
            }
            if (actExpr is BinaryOperatorExpression) {
                processBinaryOperatorExpression(actExpr, list);
            } else {
                list.Add(actExpr);
            }
        }

        /// <summary>
        /// Gathers every leaf under any binary operator, comparisons and bit operators included, in
        /// left-to-right order, and skips leaves that are already unary. Example: a * (b + -c)
        /// gives [a, b].
        /// </summary>
        private void processBinaryOperatorExpression(Expression expression, List<Expression> list) {
            //Get mutable
            if (expression is ParenthesizedExpression) processBinaryOperatorExpression((expression as ParenthesizedExpression).Expression, list);
            else {
                if (expression is BinaryOperatorExpression) {
                    BinaryOperatorExpression binExpr = expression as BinaryOperatorExpression;
                    processBinaryOperatorExpression(binExpr.Left, list);
                    processBinaryOperatorExpression(binExpr.Right, list);
                } else {
                    if (!(expression is UnaryOperatorExpression)) list.Add(expression);
                }
            }
        }

        /// <summary>
        /// Builds at most one mutant per call and returns null on every path. A call that finds
        /// nothing left to mutate returns before application is set.
        /// </summary>
        public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data) {
            // The base traversal can reach the Visit overrides, which collect only while finished
            // is false, so collecting happens once for each clearVisits.
            base.VisitCompilationUnit(compilationUnit, data);
            finished = true;

            // The arithmetic phase lasts while appliedMutants is below the leaf count times three.
            // Example: two assignment leaves and one declaration leaf give 9 mutants before the
            // condition phase starts.
            if (appliedMutants < getAllArithCandCount()) { //arithmetical
                // First call: start at candidate 0 and pick which dictionary that index lies in.
                if (appliedMutants == 0) {
                    currentMutation = 0;
                    candidateCounter = 0;                    
                    if (candidateCounter < arithmNodesCandidatesDict.Keys.Count) {
                        isArithmMutation = true;
                        isVariableDeclarationMutation = false;
                    } else {
                        if (candidateCounter < arithmNodesCandidatesDict.Keys.Count + variableDeclarationDict.Keys.Count) {
                            isVariableDeclarationMutation = true;
                            isArithmMutation = false;
                        }
                    }
                    if (arithmNodesCandidatesDict.Keys.Count == 0 && variableDeclarationDict.Keys.Count == 0) {
                        return null;
                    }
                }
                // All operators have been applied to every leaf of this candidate. The last mutant
                // is undone before candidateCounter moves on, so that two mutants are never live
                // together. A candidate without leaves (an initialiser that is already unary) is
                // passed over the same way.
                while (currentMutation == getCurrentArithmMutationCandidateCandCount(candidateCounter)) { // check if all mutation for current candidate 
                    // The revert targets the candidate being left, which still holds its last
                    // mutant. For a candidate that does not contain prevChangedExprTo, the replace
                    // helpers return the unchanged root, so nothing is altered.
                    if (prevChangedExprFrom != null && prevChangedExprTo != null) { // change back to primar state
                        if (isArithmMutation) {
                            Expression assignmentCandidate;
                            assignmentCandidate = getCurrentArithmAssignmentMutationCandidate(candidateCounter);
                            if (assignmentCandidate is AssignmentExpression) {
                                // Right is reassigned with the returned root. That root is the
                                // same node when the match was deeper, and the restored leaf when
                                // the whole right side was the mutant.
                                Expression changeExpr = replaceInAssignmentExpr(assignmentCandidate as AssignmentExpression, prevChangedExprTo, prevChangedExprFrom);
                                (assignmentCandidate as AssignmentExpression).Right = changeExpr;
                            }
                        } else {
                            if (isVariableDeclarationMutation) {
                                VariableDeclaration variableDeclarationCandidate;
                                variableDeclarationCandidate = getCurrentArithmVariableDeclarationMutationCandidate(candidateCounter);
                                if (variableDeclarationCandidate != null) {
                                    Expression changeExpr = replaceInVariableDeclaration(variableDeclarationCandidate, prevChangedExprTo, prevChangedExprFrom);
                                    variableDeclarationCandidate.Initializer = changeExpr;
                                }
                            }
                        }
                    }
                    currentMutation = 0;
                    candidateCounter++;
                    
                    // The combined index covers assignments first, then declarations. With 2
                    // assignments and 1 declaration, index 2 is the declaration and index 3 ends
                    // the phase.
                    if (candidateCounter < arithmNodesCandidatesDict.Keys.Count) {
                        isArithmMutation = true;
                        isVariableDeclarationMutation = false;
                    } else {
                        if (candidateCounter < arithmNodesCandidatesDict.Keys.Count + variableDeclarationDict.Keys.Count) {
                            isArithmMutation = false;
                            isVariableDeclarationMutation = true;
                        } else {
                            isArithmMutation = false;
                            isVariableDeclarationMutation = false;
                        }
                    }
                    if (!isArithmMutation && !isVariableDeclarationMutation) {
                        return null;
                    }
                    PrintDebugMsg("All mutations for this candidate were done.");
                }

                // Looks up the owner of the current candidate, an assignment or a declaration, by
                // the shared index; the other variable stays null.
                Expression previousExpression = null; //assignment expr.
                VariableDeclaration previousVariableDeclaration = null;
                if (isArithmMutation) previousExpression = getCurrentArithmAssignmentMutationCandidate(candidateCounter);
                else if (isVariableDeclarationMutation) previousVariableDeclaration = getCurrentArithmVariableDeclarationMutationCandidate(candidateCounter);
                

                // Undoes the previous mutant of the same candidate before the next one is built,
                // so each mutant differs from the source in one place only. At currentMutation 0
                // any earlier mutant was already undone by the loop above.
                if (prevChangedExprFrom != null && prevChangedExprTo != null && currentMutation > 0) { // change back to primar state
                    if (previousExpression != null && previousExpression is AssignmentExpression) {
                        Expression changeExpr = replaceInAssignmentExpr(previousExpression as AssignmentExpression, prevChangedExprTo, prevChangedExprFrom);
                        (previousExpression as AssignmentExpression).Right = changeExpr;
                    }
                    else {
                        if (previousVariableDeclaration != null && previousVariableDeclaration != null) {
                            Expression changeExpr = replaceInVariableDeclaration(previousVariableDeclaration, prevChangedExprTo, prevChangedExprFrom);
                            previousVariableDeclaration.Initializer = changeExpr;
                        }
                    }
                }
                // At the start of each leaf the queue is refilled with -, + and ~; the three
                // dequeues for that leaf empty it again.
                if (currentMutation % maxArithOpCount == 0) PrepareArithMutationQueueAllUnaryOperators();
                // The leaf index is currentMutation / 3: at currentMutation 4 the second leaf is
                // mutated, and the queue refilled at 3 hands it its second operator, +.
                Expression currentExpression = getCurrentArithmMutationCandidateCand(candidateCounter, currentMutation);

                // Fetched again with the same indices, so this is the same object as
                // currentExpression; it is what the revert puts back.
                prevChangedExprFrom = getCurrentArithmMutationCandidateCand(candidateCounter, currentMutation);
                // The mutant wraps the original leaf object as its operand, so a revert only has
                // to put that object back into the parent's slot.
                UnaryOperatorExpression unaryExpr = new UnaryOperatorExpression(
                    currentExpression,
                    opArithQueue.Dequeue());
                ParenthesizedExpression paraExpr = new ParenthesizedExpression(unaryExpr);
                prevChangedExprTo = unaryExpr;

                // Splices the unary node in where the leaf was and records the owner's line range
                // for this mutant.
                if (isArithmMutation && previousExpression is AssignmentExpression) { 
                    Expression currentExpr = replaceInAssignmentExpr(previousExpression as AssignmentExpression, currentExpression, unaryExpr);
                    mutatedLineBegin = getRecursiveParentLineBegin(previousExpression);
                    mutatedLineEnd = getRecursiveParentLineEnd(previousExpression);
                }
                if (isVariableDeclarationMutation) {
                    Expression currentExpr = replaceInVariableDeclaration(previousVariableDeclaration, currentExpression, unaryExpr);
                    mutatedLineBegin = getRecursiveParentLineBegin(previousVariableDeclaration);
                    mutatedLineEnd = getRecursiveParentLineEnd(previousVariableDeclaration);
                }

                // One mutant per call: both counters advance once for each mutant built.
                currentMutation++;
                appliedMutants++;
                // The complement queued after + does not compile on a float, double or decimal
                // leaf, so for such a leaf that mutant is passed over.
                System.Type leafType = findType(currentExpression);
                if (unaryExpr.Op == UnaryOperatorType.Plus && (leafType == typeof(float) || leafType == typeof(Double) || leafType == typeof(Decimal))) {
                    // Drops the queued ~ and counts it as done, so each leaf still adds up to
                    // three. For a double leaf, mutants 0 and 1 are - and +, currentMutation then
                    // jumps to 3, and the next call refills the queue for the next leaf.
                    opArithQueue.Dequeue();
                    currentMutation++;
                    appliedMutants++;
                }
                // Marks that a mutant is in the tree; while this is set, the Visit overrides
                // collect nothing.
                application = true;
                
            } else {
                // Condition phase: one mutant for each collected condition operand, counted after
                // the arithmetic total.
                if (appliedMutants < getAllArithCandCount() + getAllConditionCandCount()) { //conditional
                    // First condition call after arithmetic mutants. The last arithmetic mutant is
                    // still in the tree, because the arithmetic branch undoes a mutant only when
                    // it is entered again, so it is undone here before the indices restart at 0.
                    if (appliedMutants > 0 && appliedMutants == getAllArithCandCount()) {
                        //Change back to the initial state after the arithmetic mutations
                        if (prevChangedExprFrom != null && prevChangedExprTo != null) {
                            Expression previousExpression = null;
                            VariableDeclaration previousVariableDeclaration = null;
                            if (isArithmMutation) {
                                previousExpression = getCurrentArithmAssignmentMutationCandidate(candidateCounter);
                            } else {
                                if (isVariableDeclarationMutation) {
                                    previousVariableDeclaration = getCurrentArithmVariableDeclarationMutationCandidate(candidateCounter);
                                }
                            }
                            if (previousExpression is AssignmentExpression) {
                                Expression changeExpr = replaceInAssignmentExpr(previousExpression as AssignmentExpression, prevChangedExprTo, prevChangedExprFrom);
                                (previousExpression as AssignmentExpression).Right = changeExpr;
                            } else {
                                if (previousVariableDeclaration != null && previousVariableDeclaration != null) {
                                    Expression changeExpr = replaceInVariableDeclaration(previousVariableDeclaration, prevChangedExprTo, prevChangedExprFrom);
                                    previousVariableDeclaration.Initializer = changeExpr;
                                }
                            }
                            
                        }
                        currentMutation = 0;
                        candidateCounter = 0;
                    }
                    // No arithmetic mutants were made, so the condition phase begins on the very
                    // first call.
                    if (appliedMutants == 0) {
                        currentMutation = 0;
                        candidateCounter = 0;
                    }                    

                    if (conditionNodesCandidatesDict.Keys.Count == 0) {
                        //no candidates found
                        return null;
                    }

                    // This is checked before the next mutant is built. The last mutant of the
                    // finished statement is reverted against that statement's own condition slot.
                    // A loop without a condition has nothing to negate and is passed over.
                    while (currentMutation == getCurrentConditionMutationCandidateCandCount(candidateCounter)) { // check if all mutation for current candidate 
                        if (prevChangedExprFrom != null && prevChangedExprTo != null) { // change back to primar state
                            Statement changedStatement = getCurrentConditionMutationCandidate(candidateCounter);
                            Expression changeExpr = replaceInStatement(changedStatement, prevChangedExprTo, prevChangedExprFrom);
                            // For a for or do statement, replaceInStatement already writes the
                            // condition slot itself when the whole condition is the match. For an
                            // if statement the returned root is also assigned back.
                            if (changedStatement is IfElseStatement) {
                                (changedStatement as IfElseStatement).Condition = changeExpr;
                            }
                        }
                        currentMutation = 0;
                        candidateCounter++;
                  
                        // Past the last statement no mutant is built on this call.
                        if (candidateCounter >= conditionNodesCandidatesDict.Keys.Count) {
                            return null;
                        }
                        PrintDebugMsg("All mutations for this candidate were done.");
                    }

                    Statement currentStatement = getCurrentConditionMutationCandidate(candidateCounter);
                    // Undoes the previous operand's mutant in the same statement.
                    // replaceInStatement changes the tree in place, so its return value is not
                    // needed here.
                    if (prevChangedExprFrom != null && prevChangedExprTo != null && currentMutation > 0) { // change back to primary state
                        Expression changeExpr = replaceInStatement(currentStatement, prevChangedExprTo, prevChangedExprFrom);
                    }
                    // With both counts at 1, each call enqueues one ! and then dequeues it.
                    if (currentMutation % maxLogicalOpCount == 0) PrepareConditionMutationQueueAllUnaryOperators();
                    Expression mutationCondition = getCurrentConditionMutationCandidateCand(candidateCounter, currentMutation);

                    prevChangedExprFrom = getCurrentConditionMutationCandidateCand(candidateCounter, currentMutation);
                    // The operand is wrapped in parentheses before ! is applied, so a<b becomes
                    // !(a<b) rather than !a<b. The revert puts back the original operand and
                    // discards this parenthesized node.
                    ParenthesizedExpression paraExpr = new ParenthesizedExpression(mutationCondition);
                    UnaryOperatorExpression unaryExpr = new UnaryOperatorExpression(
                        paraExpr,
                        opConditionQueue.Dequeue());
                    prevChangedExprTo = unaryExpr;

                    Expression currentExpr = replaceInStatement(currentStatement, mutationCondition, unaryExpr);
                    currentMutation++;

                    mutatedLineBegin = getRecursiveParentLineBegin(currentStatement);
                    mutatedLineEnd = getRecursiveParentLineEnd(currentStatement);

                    appliedMutants++;
                    application = true;
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces a node in the condition of an if, for or do statement and returns the condition
        /// root after the change. When the whole condition is the target, its slot is overwritten.
        /// Otherwise outer parentheses are skipped, and the &amp;&amp; / || walk searches the
        /// children, leaving the root unchanged if nothing matches. Other statement kinds give
        /// null.
        /// </summary>
        private Expression replaceInStatement(Statement where, Expression from, Expression to) {
            Expression changeExpr = null;
            if (where is IfElseStatement) {
                IfElseStatement ifStatement = where as IfElseStatement;
                changeExpr = ifStatement.Condition;
            }
            if (where is ForStatement) {
                ForStatement forStatement = where as ForStatement;
                changeExpr = forStatement.Condition;
            }
            if (where is DoLoopStatement) {
                DoLoopStatement doLoopStatement = where as DoLoopStatement;
                changeExpr = doLoopStatement.Condition;
            }

            if (changeExpr != null) {
                if (changeExpr == from) {
                    if (where is IfElseStatement) {
                        (where as IfElseStatement).Condition = to;
                        return (where as IfElseStatement).Condition;
                    }
                    if (where is ForStatement) {
                        (where as ForStatement).Condition = to;
                        return (where as ForStatement).Condition;
                    }
                    if (where is DoLoopStatement) {
                        (where as DoLoopStatement).Condition = to;
                        return (where as DoLoopStatement).Condition;
                    }
                } else {
                    Expression deeperExpr = changeExpr;
                    while (deeperExpr is ParenthesizedExpression) {
                        deeperExpr = (deeperExpr as ParenthesizedExpression).Expression;
                    }
                    replaceInBinaryOperatorExpressionForConditionalCandidates(deeperExpr, from, to);
                    return changeExpr;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the statement at position idx in the dictionary's enumeration, or null past the
        /// end. All index helpers walk the same dictionaries in the same way, so one index names
        /// the same candidate everywhere while the dictionaries are unchanged.
        /// </summary>
        private Statement getCurrentConditionMutationCandidate(int idx) {
            int counter = 0;
            foreach (KeyValuePair<Statement, List<Expression>> entry in conditionNodesCandidatesDict) {
                if (counter == idx) {
                    int i;
                    for (i = 0; i < Candidates.Count; i++) {
                        if (Candidates[i] == entry.Key) break;

                    }
                    return entry.Key;
                }
                counter++;
            }

            return null;
        }

        /// <summary>
        /// Mutant count of one statement, its operands times maxConditionalOpCount; 0 for an index
        /// past the end.
        /// </summary>
        private int getCurrentConditionMutationCandidateCandCount(int candidateCounter) {
            int counter = 0;
            foreach (KeyValuePair<Statement, List<Expression>> entry in conditionNodesCandidatesDict) {
                if (counter == candidateCounter) {
                    return maxConditionalOpCount * entry.Value.Count;
                }
                counter++;
            }
            return 0;
        }

        /// <summary>
        /// Total condition operands over all statements. Since each operand gets one mutant, this
        /// is also the length of the condition phase.
        /// </summary>
        private int getAllConditionCandCount() {
            int counter = 0;
            foreach (KeyValuePair<Statement, List<Expression>> entry in conditionNodesCandidatesDict) {
                foreach (Expression item in entry.Value) {
                    counter++;
                }
            }
            return counter;
        }

        /// <summary>
        /// Arithmetic phase length: all assignment and declaration leaves times maxArithOpCount, so
        /// each leaf counts as three mutants even when its ~ is skipped.
        /// </summary>
        private int getAllArithCandCount() {
            int counter = 0;
            foreach (KeyValuePair<Expression, List<Expression>> entry in arithmNodesCandidatesDict) {
                foreach (Expression item in entry.Value) {
                    counter++;
                }
            }
            foreach (KeyValuePair<VariableDeclaration, List<Expression>> entry in variableDeclarationDict) {
                foreach (Expression item in entry.Value) {
                    counter++;
                }
            }
            return counter * maxArithOpCount;
        }
        
        /// <summary>
        /// Swaps from for to in a declaration's initializer and returns the initializer root after
        /// the change. If from is not found, the same initializer object comes back.
        /// </summary>
        private Expression replaceInVariableDeclaration(VariableDeclaration where, Expression from, Expression to) {
            Expression res = where.Initializer;
            if (res == from) {
                where.Initializer = to;
                res = to;
            } else {
                Expression deepExpr = replaceInBinaryExpression(res, from, to);
                if (deepExpr != null) res = deepExpr;
            }
            return res;
        }

        /// <summary>
        /// Same as the declaration version, but on the right side of an assignment.
        /// </summary>
        private Expression replaceInAssignmentExpr(AssignmentExpression where, Expression from, Expression to) {
            Expression res = where.Right;
            if (res == from) {
                where.Right = to;
                res = to;
            } else {
                Expression deepExpr = replaceInBinaryExpression(res, from, to);
                if (deepExpr != null) res = deepExpr;
            }
            return res;
        }

        /// <summary>
        /// Searches parentheses and binary nodes depth-first, left before right, for the object
        /// from and returns the subtree with it replaced, or null if it is not found. Only the
        /// first match is replaced. Unary and other nodes are compared but not entered, which is
        /// why an inserted mutant is found as a leaf. Example: in a + (b * c) with from = c, the
        /// parenthesized side's content gets Right = to and the whole sum comes back.
        /// </summary>
        private Expression replaceInBinaryExpression(Expression expression, Expression from, Expression to) {
            if (expression is ParenthesizedExpression) {
                Expression deepExpr = (expression as ParenthesizedExpression).Expression;
                deepExpr = replaceInBinaryExpression(deepExpr, from, to);
                if (deepExpr != null) {
                    (expression as ParenthesizedExpression).Expression = deepExpr;
                    return expression;
                } else return null;
            }
            if (expression is BinaryOperatorExpression) {
                Expression ret = expression;
                Expression expLeft = null;
                expLeft = replaceInBinaryExpression((ret as BinaryOperatorExpression).Left, from, to);
                if (expLeft != null) {
                    (ret as BinaryOperatorExpression).Left = expLeft;
                    return ret;
                } else {
                    Expression expRight = null;
                    expRight = replaceInBinaryExpression((ret as BinaryOperatorExpression).Right, from, to);
                    if (expRight != null) {
                        (ret as BinaryOperatorExpression).Right = expRight;
                        return ret;
                    } else return null;
                }
            } else {
                if (expression == from) {
                    return to;
                } else {
                    return null;
                }                
            }
        }

        private Expression getCurrentConditionMutationCandidateCand(int candidateCounter, int currentMutation) {
            int counter = 0;
            // This divides by maxConditionalOpCount, while the condition queue refill is
            // keyed on maxLogicalOpCount. Both are 1 here.
            int itemIndex = currentMutation / maxConditionalOpCount;
            foreach (KeyValuePair<Statement, List<Expression>> entry in conditionNodesCandidatesDict) {
                if (counter == candidateCounter) {
                    int itemCounter = 0;
                    foreach (Expression item in entry.Value) {
                        if (itemCounter == itemIndex) {
                            return item;
                        }
                        itemCounter++;
                    }

                }
                counter++;
            }
            return null;
        }

        /// <summary>
        /// Returns the leaf for the given candidate and mutation, counting assignment entries first
        /// and declaration entries after; null if either index is out of range.
        /// </summary>
        private Expression getCurrentArithmMutationCandidateCand(int candidateCounter, int currentMutation) {
            int counter = 0;
            int itemIndex = currentMutation / maxArithOpCount;
            foreach (KeyValuePair<Expression, List<Expression>> entry in arithmNodesCandidatesDict) {
                if (counter == candidateCounter) {
                    int itemCounter = 0;
                    foreach (Expression item in entry.Value) {
                        if (itemCounter == itemIndex) {
                            return item;
                        }
                        itemCounter++;
                    }
                    
                }
                counter++;
            }

            foreach (KeyValuePair<VariableDeclaration, List<Expression>> entry in variableDeclarationDict) {
                if (counter == candidateCounter) {
                    int itemCounter = 0;
                    foreach (Expression item in entry.Value) {
                        if (itemCounter == itemIndex) {
                            return item;
                        }
                        itemCounter++;
                    }

                }
                counter++;
            }

            return null;
        }


        /// <summary>
        /// Mutant count of one arithmetic candidate, its leaves times three, using the same
        /// combined index; 0 for an index past the end.
        /// </summary>
        private int getCurrentArithmMutationCandidateCandCount(int candidateCounter) {
            int counter = 0;
            foreach (KeyValuePair<Expression, List<Expression>> entry in arithmNodesCandidatesDict) {
                if (counter == candidateCounter) { 
                    return maxArithOpCount * entry.Value.Count;                    
                }
                counter++;
            }
            foreach (KeyValuePair<VariableDeclaration, List<Expression>> entry in variableDeclarationDict) {
                if (counter == candidateCounter) {
                    return maxArithOpCount * entry.Value.Count;
                }
                counter++;
            }
            return 0;
        }

        /// <summary>
        /// Returns the declaration at idx in the combined order, or null when idx falls among the
        /// assignment entries or past the end; this and the assignment lookup together tell which
        /// kind owns an index.
        /// </summary>
        private VariableDeclaration getCurrentArithmVariableDeclarationMutationCandidate(int idx) {
            int counter = 0;
            foreach (KeyValuePair<Expression, List<Expression>> entry in arithmNodesCandidatesDict) {
                if (counter == idx) {
                    return null;
                }
                counter++;
            }
            foreach (KeyValuePair<VariableDeclaration, List<Expression>> entry in variableDeclarationDict) {
                if (counter == idx) {
                    for (int i = 0; i < Candidates.Count; i++) {
                        if (Candidates[i] == entry.Key) break;
                    }
                    return entry.Key;
                }
                counter++;
            }
            return null;
        }


        /// <summary>
        /// Returns the assignment at idx, or null for indices in the declaration range.
        /// </summary>
        private Expression getCurrentArithmAssignmentMutationCandidate(int idx) {
            int counter = 0;
            foreach (KeyValuePair<Expression, List<Expression>> entry in arithmNodesCandidatesDict) {
                if (counter == idx) {
                    for (int i = 0; i < Candidates.Count; i++) {
                        if (Candidates[i] == entry.Key) break;
                    }
                    return entry.Key;
                }
                counter++;
            }
            return null;
        }

        /// <summary>
        /// True only for ++ and -- in prefix or postfix form.
        /// </summary>
        private bool IsArithmeticOperator(UnaryOperatorType unaryOperatorType) {
            return unaryOperatorType == UnaryOperatorType.Increment
                || unaryOperatorType == UnaryOperatorType.Decrement
                || unaryOperatorType == UnaryOperatorType.PostIncrement
                || unaryOperatorType == UnaryOperatorType.PostDecrement;
        }

        /// <summary>
        /// Decides whether an expression is numeric. Literals are judged by the runtime type of
        /// their value, ++/-- by their operand, identifiers by findType, and member references by
        /// findType of their target object. When none of these says yes, findType on the whole
        /// expression decides.
        /// </summary>
        private bool IsArithmeticExpression(Expression expression) {
            bool result = false;
            if (expression is PrimitiveExpression) {
                PrimitiveExpression primExpr = expression as PrimitiveExpression;
                if (primExpr.Value != null) result = IsNumericWithSignType(primExpr.Value.GetType());
            }
            else if (expression is UnaryOperatorExpression) {
                UnaryOperatorExpression unaryExpr = expression as UnaryOperatorExpression;
                result = IsArithmeticOperator(unaryExpr.Op) && IsArithmeticExpression(unaryExpr.Expression);
            }
            else if (expression is IdentifierExpression) {
                IdentifierExpression idExpr = expression as IdentifierExpression;
                result = IsNumericWithSignType(findType(idExpr));
            } else if (expression is MemberReferenceExpression) {
                MemberReferenceExpression memRefExpr = expression as MemberReferenceExpression;
                result = IsNumericWithSignType(findType(memRefExpr.TargetObject));
            }
            //unknown
            if (result == true) return result;
            return IsNumericWithSignType(findType(expression));
        }

        /// <summary>
        /// Gives a type for simple expressions using the same cases. It returns typeof(string) as a
        /// non-numeric result for a null literal or for any unary operator other than ++/-- on a
        /// numeric operand, and reports ++/-- on a numeric operand as int whatever the operand's
        /// type.
        /// </summary>
        private System.Type findTypeSimple(Expression expression) {
            if (expression is PrimitiveExpression) {
                PrimitiveExpression primExpr = expression as PrimitiveExpression;
                if (primExpr.Value != null) return primExpr.Value.GetType();
                else return typeof(string);
            }
            if (expression is UnaryOperatorExpression) {
                UnaryOperatorExpression unaryExpr = expression as UnaryOperatorExpression;
                if (IsArithmeticOperator(unaryExpr.Op) && IsArithmeticExpression(unaryExpr.Expression)) return typeof(int);
                else return typeof(string);
            }
            if (expression is IdentifierExpression) {
                IdentifierExpression idExpr = expression as IdentifierExpression;
                return findType(idExpr);
            }
            if (expression is MemberReferenceExpression) {
                MemberReferenceExpression memRefExpr = expression as MemberReferenceExpression;
                return findType(memRefExpr.TargetObject);
            }
            return findType(expression); //unknown
        }

        /// <summary>
        /// The order matters: - is applied first, then +, then ~. The float skip in
        /// VisitCompilationUnit relies on ~ coming straight after +.
        /// </summary>
        private void PrepareArithMutationQueueAllUnaryOperators() {
            opArithQueue.Enqueue(UnaryOperatorType.Minus); //-
            opArithQueue.Enqueue(UnaryOperatorType.Plus); //+
            opArithQueue.Enqueue(UnaryOperatorType.BitNot); //~
            
        }

        /// <summary>
        /// Condition mutants use only logical negation.
        /// </summary>
        private void PrepareConditionMutationQueueAllUnaryOperators() {
            opConditionQueue.Enqueue(UnaryOperatorType.Not); //!
        }

        private bool IsNumericWithSignType(TypeReference typeReference) { 
            return IsNumericWithSignType(typeReference.GetType());
        }

        /// <summary>
        /// The seven signed numeric types. byte, ushort, uint, ulong and char are not in the set,
        /// so assignments and declarations of those types give no arithmetic candidates.
        /// </summary>
        private bool IsNumericWithSignType(System.Type valueType) { 
            return valueType == typeof(sbyte)  /*sbyte sb = 10;*/
                || valueType == typeof(Int16)  /*Int16 i = 1;*/
                || valueType == typeof(Int32)  /*Int32 i = 1;*/
                || valueType == typeof(Int64)  /*Int64 i = 1;*/
                || valueType == typeof(float)  /*float d = 0.1f;*/
                || valueType == typeof(Double) /*Double d = 0.1;*/
                || valueType == typeof(Decimal); /*decimal dec = 0.2m;*/
        }


        /// <summary>
        /// Does nothing once finished. Otherwise the list is replaced, so only the latest using
        /// name is kept.
        /// </summary>
        public override object VisitUsing(Using @using, object data) {
            if (finished) return null;
            usings = new List<string>();
            usings.Add(@using.Name);
            return base.VisitUsing(@using, data);
        }

        /// <summary>
        /// Prepares a new collecting pass. finished is cleared so the next VisitCompilationUnit
        /// traverses again, and the three dictionaries are emptied so entries from an earlier tree
        /// do not remain as candidates.
        /// </summary>
        protected override void clearVisits() {
            base.clearVisits();
            finished = false;
            usings = new List<string>();
            currentType = null;
            arithmNodesCandidatesDict.Clear();
            conditionNodesCandidatesDict.Clear();
            variableDeclarationDict.Clear();
        }
    }
}
