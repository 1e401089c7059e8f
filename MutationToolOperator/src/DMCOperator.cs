using System;
using System.Collections.Generic;
using System.Reflection;
using ICSharpCode.NRefactory.Ast;
using MutationTool.Operator;

namespace MutationTool.Operator
{
    /// <summary>
    /// A class that provides the mutation operator DMC, which replaces a candidate with another compatible candidate
    /// </summary>
    public class DMCOperator : TypeExpertOperator
    {
        // Preserve old candidate values
        private LocalVariableDeclaration mutatedDeclaration = null;
        private AssignmentExpression mutatedAssignmentExpression = null;
        private Expression prevInitializer = null;

        // A table for the mutated function methods
        private MethodInfo[] methodTab = null;
       
        Dictionary<DelegateDeclaration, Type> allDelegatesDict = new Dictionary<DelegateDeclaration, Type>();

        // Ugly variables for delays on whether we can delete the initializer, not exactly what we want
        private bool finished = false;
        private Int32 mutantsForCandidates = 0;
        private Dictionary<Expression, Type> assignmentExpressionCandidates = new Dictionary<Expression, Type>();

        /// <summary>
        /// Must be implemented - the operator information
        /// </summary>
        public override string Information
        {
            get
            {
                return "Delegated method change";
            }
        }

        /// <summary>
        /// The enum type of the operator - can be fault or correct depending on the replacement of the candidate structure
        /// </summary>
        public override OperatorTypes OperatorType
        {
            get
            {
                return OperatorTypes.Object;
            }
        }

        /// <summary>
        /// Finds all the functions and methods in a Type, which are compatible with the parameters
        /// </summary>
        /// <param name="t">The Type sent</param>
        /// <param name="parameters">The array of types that gives the compatible parameters</param>
        /// <returns>The array of methods found inside the Type</returns>
        private MethodInfo[] findMethods(Type t, Type[] parameters)
        {
            List<MethodInfo> resultList = new List<MethodInfo>();

            if (t == null)
                return resultList.ToArray();

            BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            // Both instance and static methods of any visibility are searched, including inherited
            // public ones.
            MethodInfo[] methodTab = t.GetMethods(flags);

            foreach (MethodInfo m in methodTab)
            {
                ParameterInfo[] paramTab = m.GetParameters();
                if (paramTab.Length != parameters.Length)
                    continue;

                Boolean compatible = true;
                for (Int32 i = 0; i < parameters.Length && compatible; i++)
                    if (!Object.Equals(parameters[i], paramTab[i].ParameterType))
                        compatible = false;

                if (compatible)
                    resultList.Add(m);
            }
            return resultList.ToArray();
        }

        /// <summary>
        /// Visit a method declaration
        /// </summary>
        /// <param name="methodDeclaration">The method declaration node visited</param>
        /// <param name="data">Ignored</param>
        /// <returns>null</returns>
        public override object VisitMethodDeclaration(MethodDeclaration methodDeclaration, object data)
        {
            return base.VisitMethodDeclaration(methodDeclaration, data);
        }

        /// <summary>
        /// Visit a delegate declaration
        /// </summary>
        /// <param name="delegateDeclaration">The delegate declaration node visited</param>
        /// <param name="data">Ignored</param>
        /// <returns>null</returns>
        public override object VisitDelegateDeclaration(DelegateDeclaration delegateDeclaration, object data)
        {
            if (finished)
                return null;
            if (application)
                return null;
            // The same declaration may be seen on more than one pass; it is recorded once with the
            // type that encloses it.
            if (!allDelegatesDict.ContainsKey(delegateDeclaration))
            {
                allDelegatesDict.Add(delegateDeclaration, currentType);
            }
            return base.VisitDelegateDeclaration(delegateDeclaration, data);
        }

        /// <summary>
        /// Visit the assignment expressions of the tree
        /// </summary>
        /// <param name="assignmentExpression">The node visited</param>
        /// <param name="data">Ignored</param>
        /// <returns>null</returns>
        public override object VisitAssignmentExpression(AssignmentExpression assignmentExpression, object data)
        {
            if (finished)
                return null;
            if (application)
                return null;

            // Check for expressions, where a delegate was initialized 
            // e.g., f = met;
            if ((assignmentExpression.Left is IdentifierExpression) && (assignmentExpression.Right is IdentifierExpression))
            {
                Type type = base.findType(assignmentExpression.Left);

                // A delegate was changed - either a local var or a member was delegated
                if (type != null)
                {
                    Type scopeType = mutatedFile.project.findDelegate(type.Name, currentNamespace, currentTypeString);
                    if (scopeType != null)
                    {
                        // Add throws if the same node is visited twice, so this relies on finished
                        // or application stopping later passes.
                        assignmentExpressionCandidates.Add(assignmentExpression, scopeType);
                    }
                }
            }
            return base.VisitAssignmentExpression(assignmentExpression, data);
        }

        /// <summary>
        /// Visit the local variable declarations of the tree
        /// </summary>
        /// <param name="localVariableDeclaration">The node visited</param>
        /// <param name="data">Ignored</param>
        /// <returns>null</returns>
        public override object VisitLocalVariableDeclaration(LocalVariableDeclaration localVariableDeclaration, object data)
        {
            if (finished)
                return null;
            if (application)
                return null;

            string type = localVariableDeclaration.TypeReference.Type;
            Type scopeType = mutatedFile.project.findDelegate(type, currentNamespaceString, currentTypeString);
            // Only single-variable declarations initialized by a plain method name qualify, so
            // Variables[0] is always the mutated variable.
            if ((scopeType != null) && (localVariableDeclaration.Variables.Count == 1) && (localVariableDeclaration.Variables[0].Initializer is IdentifierExpression))
            {
                Candidates.Add(localVariableDeclaration);
            }
            return base.VisitLocalVariableDeclaration(localVariableDeclaration, data);
        }

        /// <summary>
        /// Transform the delegate
        /// </summary>
        /// <param name="ex">The candidate given which should be changed</param>
        /// <returns>A null expression</returns>
        public AbstractNode transform(AbstractNode ex)
        {
            // The recorded range is that of the enclosing statement lines, used to report where
            // the mutant lies.
            mutatedLineBegin = getRecursiveParentLineBegin(ex);
            mutatedLineEnd = getRecursiveParentLineEnd(ex);
            return Expression.Null;
        }

        /// <summary>
        /// Visit the compilation unit
        /// </summary>
        /// <param name="compilationUnit">The compilation unit node visited</param>
        /// <param name="data">Ignored</param>
        /// <returns>The result of the base visit</returns>
        public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
        {
            object result = base.VisitCompilationUnit(compilationUnit, data);

            // All candidates have been visited and checked
            if (candidateCounter == (Candidates.Count + assignmentExpressionCandidates.Count))
                return result;

            // Once set, the Visit methods stop adding candidates, so the lists and their order
            // stay fixed across later passes over the same tree.
            finished = true;

            // Mutate the local variable declarations
            if (candidateCounter < (Candidates.Count))
            {
                LocalVariableDeclaration local = null;

                // A count of zero marks the start of a new candidate: the previous candidate's
                // original initializer is written back before the next one is taken, so only one
                // change is ever present in the tree.
                if (mutantsForCandidates == 0)
                {
                    if (prevInitializer != null)
                    {
                        mutatedDeclaration.Variables[0].Initializer = prevInitializer;
                    }
                    local = Candidates[candidateCounter] as LocalVariableDeclaration;
                    mutatedDeclaration = local;
                    // A fresh node holding the original method name is kept so the declaration can
                    // be restored after its last mutant.
                    prevInitializer = new IdentifierExpression((local.Variables[0].Initializer as IdentifierExpression).Identifier);
                }
                local = Candidates[candidateCounter] as LocalVariableDeclaration;
                string type = local.TypeReference.Type;
                Type scopeType = null;
                List<Type> paramList = new List<Type>();

                // The scope type and parameter types come from the declared delegate whose name
                // matches; if several declarations share the name, their parameter lists are all
                // appended to the same list.
                foreach (DelegateDeclaration dd in allDelegatesDict.Keys)
                {
                    if (dd.Name == type)
                    {
                        scopeType = allDelegatesDict[dd];

                        // Create the parameter list
                        for (Int32 i = 0; i < dd.Parameters.Count; i++)
                        {
                            // Type.GetType returns null for names it cannot resolve, and such a
                            // parameter then matches no method in findMethods.
                            Type parameterType = Type.GetType(dd.Parameters[i].TypeReference.SystemType);
                            paramList.Add(parameterType);
                        }
                    }
                }
                // This should always be done for a candidate
                methodTab = findMethods(scopeType, paramList.ToArray());

                List<MethodInfo> methodList = new List<MethodInfo>();
                for (int i = 0; i < methodTab.Length; i++)
                {
                    // The method already assigned is removed, so each mutant names a different
                    // method; overloads sharing that name are removed with it.
                    if (methodTab[i].Name != (prevInitializer as IdentifierExpression).Identifier)
                        methodList.Add(methodTab[i]);
                }
                methodTab = methodList.ToArray();

                // One mutant per pass: with three other compatible methods, passes one to three
                // each set one of them, and the third pass moves on to the next candidate.
                if (mutantsForCandidates < methodTab.Length)
                {
                    mutatedDeclaration.Variables[0].Initializer = new IdentifierExpression(methodTab[mutantsForCandidates].Name);
                    mutantsForCandidates++;
                    application = true;
                    mutatedLineBegin = getRecursiveParentLineBegin(mutatedDeclaration);
                    mutatedLineEnd = getRecursiveParentLineEnd(mutatedDeclaration);

                    // When the last alternative is used the counter resets to zero, so the next
                    // pass restores this candidate before handling the next one.
                    if (mutantsForCandidates == methodTab.Length)
                    {
                        mutantsForCandidates = 0;
                        candidateCounter++;
                    }
                }
                else
                {
                    // A candidate with no other compatible method gives no mutant; this pass goes
                    // on to the next candidate.
                    candidateCounter++;
                    return VisitCompilationUnit(compilationUnit, data);
                }

            }
            else if (candidateCounter < (Candidates.Count + assignmentExpressionCandidates.Count))
            {
                Type delegateType = null;
                AssignmentExpression assignExpr = null;

                // Put back the previous delegate
                if (mutantsForCandidates == 0)
                {
                    if (prevInitializer != null)
                    {
                        // The first assignment candidate follows the last local declaration, so
                        // the value still pending restore belongs to that declaration rather than
                        // to an assignment.
                        if (candidateCounter == Candidates.Count)
                        {
                            mutatedDeclaration.Variables[0].Initializer = prevInitializer;
                        }
                        else
                        {
                            mutatedAssignmentExpression.Right = prevInitializer;
                        }
                    }
                    // Update the candidate values
                    Int32 position = 0;
                    foreach (KeyValuePair<Expression, Type> kvp in assignmentExpressionCandidates)
                    {
                        // Dictionary order is used as the candidate order; the same enumeration is
                        // repeated below and relies on the dictionary not changing between passes.
                        if (position == candidateCounter - Candidates.Count)
                        {
                            assignExpr = kvp.Key as AssignmentExpression;
                            delegateType = kvp.Value;
                            break;
                        }
                        position++;
                    }
                    mutatedAssignmentExpression = assignExpr;
                    // The assignment's original right-hand name is saved for restoring after its
                    // mutants and for excluding it from the replacements.
                    prevInitializer = new IdentifierExpression((assignExpr.Right as IdentifierExpression).Identifier);
                }
                // Update the candidate values
                Int32 index = 0;
                foreach (KeyValuePair<Expression, Type> kvp in assignmentExpressionCandidates)
                {
                    if (index == candidateCounter - Candidates.Count)
                    {
                        assignExpr = kvp.Key as AssignmentExpression;
                        delegateType = kvp.Value;
                        break;
                    }
                    index++;
                }
                // For assignments the stored type is the delegate type found by findDelegate; the
                // method scope is the recorded enclosing type of a matching declaration in this
                // file, and without one there is none.
                string type = delegateType.Name;
                Type scopeType = null;
                List<Type> paramList = new List<Type>();

                foreach (DelegateDeclaration dd in allDelegatesDict.Keys)
                {
                    if (dd.Name == type)
                    {
                        scopeType = allDelegatesDict[dd];

                        // Create the parameter list
                        for (Int32 i = 0; i < dd.Parameters.Count; i++)
                        {
                            Type parameterType = Type.GetType(dd.Parameters[i].TypeReference.SystemType);
                            paramList.Add(parameterType);
                        }
                    }
                }
                // This must always be done
                methodTab = findMethods(scopeType, paramList.ToArray());

                List<MethodInfo> methodList = new List<MethodInfo>();
                for (int i = 0; i < methodTab.Length; i++)
                {
                    // Filtering against the saved original, not the current right side, keeps the
                    // list identical on every pass even though the right side has already been
                    // replaced.
                    if (methodTab[i].Name != (prevInitializer as IdentifierExpression).Identifier)
                        methodList.Add(methodTab[i]);
                }
                methodTab = methodList.ToArray();

                if (mutantsForCandidates < methodTab.Length)
                {
                    mutatedAssignmentExpression.Right = new IdentifierExpression(methodTab[mutantsForCandidates].Name);
                    mutantsForCandidates++;
                    application = true;
                    mutatedLineBegin = getRecursiveParentLineBegin(mutatedAssignmentExpression);
                    mutatedLineEnd = getRecursiveParentLineEnd(mutatedAssignmentExpression);

                    if (mutantsForCandidates == methodTab.Length)
                    {
                        mutantsForCandidates = 0;
                        candidateCounter++;
                    }
                }
                else
                {
                    candidateCounter++;
                    return VisitCompilationUnit(compilationUnit, data);
                }
            }

            return result;
        }

        /// <summary>
        /// Clear the visits done during the parse
        /// </summary>
        protected override void clearVisits()
        {
            base.clearVisits();

            allDelegatesDict.Clear();
            Candidates.Clear();
            finished = false;

            // Resets all pass state so a new file starts collecting from scratch; without it old
            // nodes would be restored into the wrong tree.
            mutantsForCandidates = 0;
            candidateCounter = 0;
            currentType = null;
            assignmentExpressionCandidates.Clear();
            prevInitializer = null;
        }
    }
}
