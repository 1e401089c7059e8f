/*
 * Generates mutants that replace the identifier on the right of an identifier-to-identifier
 * assignment with another variable whose type is the same as, or derived from, the left side's
 * type. The first traversal of a compilation unit collects each such assignment into Candidates,
 * with a parallel list of replacement names that leaves out variables still declared without any
 * value. Each later call to VisitCompilationUnit undoes the previous replacement and applies the
 * next one, walking candidateIndex and replacementIndex in order. clearVisits must run before a
 * fresh collection, because finished blocks the assignment visitor after the first pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.NRefactory.Ast;

namespace MutationTool.Operator
{
    //Reference assignment with other compatible type
    internal class PRVOperator : TypeExpertOperator
    {
        /// <summary>
        /// Name of the class whose uninitialized names are being tracked; entering a class with
        /// another name clears the list.
        /// </summary>
        private string currentClass = null;
        /// <summary>
        /// Names declared without an initializer and not yet assigned; they are never offered as
        /// replacements.
        /// </summary>
        private List<string> uninitializedVariables = new List<string>();

        /// <summary>
        /// identCandidates[i] holds the replacement names for Candidates[i]; both lists are added
        /// to and trimmed together, so their indexes stay aligned.
        /// </summary>
        private List<List<string>> identCandidates = new List<List<string>>();
        /// <summary>
        /// Set after the first full traversal, so later traversals, which apply mutants, do not
        /// collect candidates again.
        /// </summary>
        private bool finished = false;
        /// <summary>
        /// candidateIndex indexes the candidate assignment and replacementIndex the replacement
        /// within identCandidates[candidateIndex]; together they are the cursor of the next mutant.
        /// </summary>
        private int candidateIndex = 0;
        private int replacementIndex = 0;

        public override string Information
        {
            get
            {
                return "Reference assignment with other compatible type";
            }
        }

        public override OperatorTypes OperatorType
        {
            get
            {
                return OperatorTypes.Object;
            }
        }

        /// <summary>
        /// Resets the replacement lists and the cursor, so the next traversal collects afresh and
        /// starts from the first mutant.
        /// </summary>
        protected override void clearVisits()
        {
            base.clearVisits();
            identCandidates.Clear();
            finished = false;
            candidateIndex = 0;
            replacementIndex = 0;
        }

        public override object VisitTypeDeclaration(TypeDeclaration typeDeclaration, object data)
        {
            // Only class declarations switch the tracking; struct or interface declarations leave
            // the list as it is.
            if (typeDeclaration.Type == ClassType.Class)
            {
                if (currentClass == null)
                {
                    currentClass = typeDeclaration.Name;
                }
                if (typeDeclaration.Name != currentClass)
                {
                    uninitializedVariables.Clear();
                    currentClass = typeDeclaration.Name;
                }
            }
            return base.VisitTypeDeclaration(typeDeclaration, data);
        }

        public override object VisitVariableDeclaration(VariableDeclaration variableDeclaration, object data)
        {
            // A declaration such as "Foo f;" records f as not yet holding a value.
            if (variableDeclaration.Initializer.IsNull)
            {
                uninitializedVariables.Add(variableDeclaration.Name);
            }
            return base.VisitVariableDeclaration(variableDeclaration, data);
        }

        public override object VisitAssignmentExpression(AssignmentExpression assignmentExpression, object data)
        {
            if (finished)
                return null;

            // Visits the operands first, so assignments nested inside them are handled before this
            // one.
            base.VisitAssignmentExpression(assignmentExpression, data);

            // Any assignment to a plain identifier counts as initializing it, which makes it
            // eligible as a replacement from here on.
            if (assignmentExpression.Left is IdentifierExpression)
            {
                IdentifierExpression left = assignmentExpression.Left as IdentifierExpression;
                string removalString = null;
                bool removal = false;
                foreach (string str in uninitializedVariables)
                {
                    if (str == left.Identifier)
                    {
                        removal = true;
                        removalString = str;
                    }
                }
                // Only one entry is removed, so a name that was recorded twice stays listed once.
                if (removal)
                {
                    uninitializedVariables.Remove(removalString);
                }
            }

            if (assignmentExpression.Left is IdentifierExpression && assignmentExpression.Right is IdentifierExpression)
            {
                string leftIdentifier = (assignmentExpression.Left as IdentifierExpression).Identifier;
                string rightIdentifier = (assignmentExpression.Right as IdentifierExpression).Identifier;

                Candidates.Add(assignmentExpression);
                if (!(Candidates.Count != 0 && Candidates[Candidates.Count - 1] == assignmentExpression))
                    return null;

                identCandidates.Add(new List<string>());
                Type leftType = findType(assignmentExpression.Left);
                // Derived types come from the project, so a left side of a base type also accepts
                // variables of its subclasses.
                var derived = mutatedFile.project.findDerivedTypes(leftType);

                foreach (var identDec in IdentifierDictionary)
                {
                    string ident = identDec.Key;
                    Stack<TypeReference> declarations = identDec.Value;
                    // Resolves the innermost declaration of each name, the top of its stack,
                    // against the current namespace; names whose type is not found are skipped.
                    Type iType = mutatedFile.project.findType(declarations.Peek().ToString(), currentNamespace);

                    // Accepts variables of the same or a derived type that are neither side of
                    // the assignment, so the mutant differs from the source.
                    if (iType != null && ident != leftIdentifier && ident != rightIdentifier && (derived.Contains(iType) || iType.Equals(leftType)))
                    {
                        bool uninitialized = false;
                        foreach (string str in uninitializedVariables)
                        {
                            if (str == ident)
                                uninitialized = true;
                        }
                        if (!uninitialized)
                            identCandidates[identCandidates.Count - 1].Add(ident);
                    }

                }

                // An assignment with no usable replacement is dropped from both lists.
                if (identCandidates[identCandidates.Count - 1].Count == 0)
                {
                    Candidates.RemoveAt(Candidates.Count - 1);
                    identCandidates.RemoveAt(identCandidates.Count - 1);
                }


            }
            return null;
        }

        /// <summary>
        /// Maps a flat mutant number (from 0) to a candidate index and an offset, e.g. list sizes
        /// 2 and 3 with mut 4 give index 1, remaining 2, and with mut 2 index 1, remaining 0.
        /// </summary>
        public bool findDecl(int mut, out int index, out int remaining)
        {
            index = 0;
            int sum = 0;
            bool result = true;
            while (index < identCandidates.Count && sum + identCandidates[index].Count <= mut)
            {
                sum += identCandidates[index].Count;
                index++;
            }
            remaining = mut - sum;
            // Returns false once mut reaches the total count; for example, sizes 2 and 3 with mut
            // 5 end with index 2, which equals the list count.
            if (index == identCandidates.Count || identCandidates[index].Count <= remaining)
                result = false;
            return result;
        }
        public override object VisitCompilationUnit(CompilationUnit cu, object data)
        {
            base.VisitCompilationUnit(cu, data);
            // From here on, assignment visits return at once and the candidate lists stay fixed.
            finished = true;

            // The previous mutant sits at replacementIndex - 1, or at the last entry of the prior
            // candidate when replacementIndex wrapped to 0.
            int prevReplacementIndex = replacementIndex - 1;
            int prevCandidateIndex = candidateIndex;

            if (prevReplacementIndex < 0 && prevCandidateIndex > 0)
            {
                prevCandidateIndex--;
                prevReplacementIndex = identCandidates[prevCandidateIndex].Count - 1;
            }

            // On the first call the previous position is candidate 0, replacement -1, so nothing
            // is restored.
            if (prevCandidateIndex >= 0 && prevReplacementIndex >= 0)
            {
                (Candidates[prevCandidateIndex] as AssignmentExpression).Right = temporary as Expression;
            }

            // Once every pair has been used, no change is made and neither application nor
            // appliedMutants is updated.
            if (candidateIndex >= identCandidates.Count)
                return null;

            // The original right side is kept in temporary so the next call can put it back before
            // mutating again.
            temporary = (Candidates[candidateIndex] as AssignmentExpression).Right;
            mutatedLineBegin = getRecursiveParentLineBegin(Candidates[candidateIndex] as AssignmentExpression);
            mutatedLineEnd = getRecursiveParentLineEnd(Candidates[candidateIndex] as AssignmentExpression);
            (Candidates[candidateIndex] as AssignmentExpression).Right = new IdentifierExpression(identCandidates[candidateIndex][replacementIndex]);
            replacementIndex++;
            // With two replacements, applying the second one moves the cursor to the next
            // candidate at replacement 0.
            if (replacementIndex >= identCandidates[candidateIndex].Count)
            {
                candidateIndex++;
                replacementIndex = 0;
            }
            application = true;
            appliedMutants++;

            return null;
        }
    }

}
