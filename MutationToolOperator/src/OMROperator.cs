/*
 * Generates mutants that replace a method's body with a call to a same-named overload taking fewer
 * leading parameters. During the tree walk, VisitMethodDeclaration resolves each eligible method's
 * parameter types, drops parameters from the end and uses reflection on currentType to find exact
 * matches, storing them in allMethodsDict and the method in Candidates. VisitCompilationUnit then
 * mutates the candidate at candidateCounter, producing one new body per stored overload and
 * restoring the saved original body before moving to the next candidate. The finished and
 * application flags stop collection once a mutant is built, and clearVisits resets the collection
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.NRefactory.Ast;
using ICSharpCode.NRefactory.Visitors;
using ICSharpCode.NRefactory;
using System.Reflection;
using MutationTools;

namespace MutationTool.Operator
{
    public class OMROperator : TypeExpertOperator
    {
        public override string Information
        {
            get { return "Overloading method contents change"; }
        }

        public override OperatorTypes OperatorType
        {
            get { return OperatorTypes.Object; }
        }

        /// <summary>
        /// Returns the non-generic methods of t, public or not, static or instance, whose name
        /// equals name and whose parameter types equal parameters in order; an empty list when t is
        /// null.
        /// </summary>
        private List<MethodInfo> findMethodsWithName(Type t, string name, Type[] parameters)
        {
            List<MethodInfo> methods = new List<MethodInfo>();

            if (t == null) return methods;

            BindingFlags bf = BindingFlags.Public |
                              BindingFlags.NonPublic |
                              BindingFlags.Static |
                              BindingFlags.Instance;

            MethodInfo[] allMethods = t.GetMethods(bf);
            foreach (MethodInfo mi in allMethods)
            {
                if (mi.IsGenericMethod || mi.IsGenericMethodDefinition)
                    continue;
                ParameterInfo[] parameterInfos = mi.GetParameters();

                // The count check comes first so the index loop below stays inside both arrays.
                if (parameterInfos.Length != parameters.Length) continue;


                bool sameParams = true;
                for (int count = 0; count < parameters.Length && sameParams; count++)
                {
                    // Matching uses Type equality, so a derived or convertible parameter type does
                    // not count as a match.
                    if (!parameters[count].Equals(parameterInfos[count].ParameterType))
                        sameParams = false;
                }

                if (!sameParams) continue;
                if(mi.Name == name)
                    methods.Add(mi);
            }

            return methods;
        }

        /// <summary>
        /// Index of the next overload to use for the current candidate; zero means a new candidate
        /// must be loaded first.
        /// </summary>
        private int mutantsForCandidate = 0;

        /// <summary>
        /// Source line span of the candidate's original body, reported as the mutated range for
        /// each of its mutants.
        /// </summary>
        private int lineBeginMutation = 0;
        private int lineEndMutation = 0;
        /// <summary>
        /// Set when VisitCompilationUnit has reached a candidate to mutate; later method visits
        /// then skip collection.
        /// </summary>
        private bool finished = false;
        /// <summary>
        /// Maps each method that passed the filters to the overloads found for its shortened
        /// parameter lists; the list may be empty.
        /// </summary>
        Dictionary<MethodDeclaration, List<MethodInfo>> allMethodsDict =
            new Dictionary<MethodDeclaration, List<MethodInfo>>();
        private MethodDeclaration toMutateMethodDeclaration = null;
        List<MethodInfo> newMethodsForCandidate = null;
        /// <summary>
        /// The candidate's original body, kept so it can be put back before the next candidate is
        /// mutated.
        /// </summary>
        private BlockStatement blockStatementBeforeMutation = null;
        
        
        public override object VisitMethodDeclaration(MethodDeclaration methodDeclaration, object data)
        {
            if (finished) return null;
            if (application) return null;

            // Interface methods have no body to replace, so they are passed through unchanged.
            if (methodDeclaration.Parent is TypeDeclaration && (methodDeclaration.Parent as TypeDeclaration).Type == ICSharpCode.NRefactory.Ast.ClassType.Interface)
                return base.VisitMethodDeclaration(methodDeclaration, data);

            currentMethodString = methodDeclaration.Name + "("+ base.getParametersString(methodDeclaration.Parameters) + ")";
            // Static and abstract methods are skipped; an abstract method has no body to swap.
            if ((methodDeclaration.Modifier & ICSharpCode.NRefactory.Ast.Modifiers.Static) == ICSharpCode.NRefactory.Ast.Modifiers.Static ||
                (methodDeclaration.Modifier & ICSharpCode.NRefactory.Ast.Modifiers.Abstract) == ICSharpCode.NRefactory.Ast.Modifiers.Abstract)
                return base.VisitMethodDeclaration(methodDeclaration, data);


            // if one of the method parameters is a out parameter - skip
            foreach (ParameterDeclarationExpression param in methodDeclaration.Parameters)
            {
                if(param.ParamModifier == ParameterModifiers.Out)
                    return base.VisitMethodDeclaration(methodDeclaration, data);
            }


            // Every parameter must resolve to a runtime Type, because the reflection lookup needs
            // the exact list; one unresolved name abandons the method.
            List<Type> parameterTypes = new List<Type>();
            foreach (ParameterDeclarationExpression param in methodDeclaration.Parameters)
            {
                string typeName = param.TypeReference.Type;
                // Generic parameter types get their arguments appended before lookup, e.g. List
                // with argument int is looked up as "List<int>".
                if (param.TypeReference.GenericTypes.Count > 0)
                {
                    string genericArguments = getStringFromTypeReferenceList(param.TypeReference.GenericTypes);
                    if(genericArguments == null)
                        return base.VisitMethodDeclaration(methodDeclaration, data);
                    typeName += genericArguments;
                }
                Type t = mutatedFile.project.findType(typeName, currentNamespaceString);
                if(t != null)
                    parameterTypes.Add(t);
                else
                    return base.VisitMethodDeclaration(methodDeclaration, data);
            }

            // Each pass removes the last parameter, so Foo(int a, string b) is checked against
            // Foo(int) and then Foo(); matches from all passes accumulate in that order.
            while (parameterTypes.Count > 0)
            {
                parameterTypes.RemoveAt(parameterTypes.Count - 1);
                List<MethodInfo> newMethods = findMethodsWithName(currentType, methodDeclaration.Name, parameterTypes.ToArray());
                if (!allMethodsDict.ContainsKey(methodDeclaration))
                {
                    allMethodsDict.Add(methodDeclaration, new List<MethodInfo>());
                }

                allMethodsDict[methodDeclaration].AddRange(newMethods);
                
                if (newMethods.Count > 0)
                {
                    // searching for the existing parameter-decreased methods
                    if (!Candidates.Contains(methodDeclaration))
                    {
                        Candidates.Add(methodDeclaration);
                    }
                }
            }

            return base.VisitMethodDeclaration(methodDeclaration, data);
        }

        /// <summary>
        /// Builds a bracketed, comma-separated list of the type names as the references hold them,
        /// recursing into nested arguments: one argument Dictionary with string and int yields
        /// "&lt;Dictionary&lt;string,int&gt;&gt;".
        /// </summary>
        private string getStringFromTypeReferenceList(List<TypeReference> list)
        {
            string res = "";
            res += "<";
            bool first = true;
            foreach (TypeReference tr in list)
            {
                if (!first)
                {
                    res += ",";
                }
                else first = false;
                if (tr.GenericTypes.Count > 0)
                {
                    res += tr.Type;
                    res += getStringFromTypeReferenceList(tr.GenericTypes);
                }
                else
                {
                    res += tr.Type;
                }
            }
            res += ">";
            return res;
        }
        public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
        {
            // The full walk runs first so Candidates and allMethodsDict are filled; when
            // candidateCounter equals the count, every candidate is used up and nothing is
            // mutated.
            object res = base.VisitCompilationUnit(compilationUnit, data);
            if (candidateCounter == Candidates.Count) return res;

            finished = true;
            // At the start of a new candidate, the previous candidate's body is restored so each
            // mutant changes one method, then the next candidate's line span, overloads and body
            // are saved.
            if (mutantsForCandidate == 0)
            {
                if (blockStatementBeforeMutation != null)
                    toMutateMethodDeclaration.Body = blockStatementBeforeMutation;
                toMutateMethodDeclaration = Candidates[candidateCounter] as MethodDeclaration;
                lineBeginMutation = getRecursiveParentLineBegin(toMutateMethodDeclaration.Body);
                lineEndMutation = getRecursiveParentLineEnd(toMutateMethodDeclaration.Body);
                newMethodsForCandidate = allMethodsDict[toMutateMethodDeclaration];
                blockStatementBeforeMutation = toMutateMethodDeclaration.Body;
            }

            if (mutantsForCandidate < newMethodsForCandidate.Count)
            {
                MethodInfo mi = newMethodsForCandidate[mutantsForCandidate];
                // The call passes the candidate's first N parameter names, N being the overload's
                // parameter count; this lines up because the overload's types equal a prefix of
                // the candidate's types.
                int paramscount = mi.GetParameters().Length;
                List<Expression> paramsList = new List<Expression>();
                for (int i = 0; i < paramscount; i++)
                {
                    paramsList.Add(new IdentifierExpression(toMutateMethodDeclaration.Parameters[i].ParameterName));
                }

                Expression inv = new InvocationExpression(new IdentifierExpression(mi.Name), paramsList);
                BlockStatement bs = null;
                // A method whose return type is not the literal "System.Void" returns the
                // overload's result; otherwise the call becomes a plain statement.
                if (toMutateMethodDeclaration.TypeReference.Type != "System.Void")
                {
                    ReturnStatement returnStatement = new ReturnStatement(inv);
                    bs = new BlockStatement();    
                    bs.Children.Add(returnStatement);
                }
                else
                {
                    bs = new BlockStatement();
                    bs.Children.Add(new ExpressionStatement(inv));
                }

                mutatedLineBegin = lineBeginMutation;
                mutatedLineEnd = lineEndMutation;

                toMutateMethodDeclaration.Body = bs;
                // After this candidate's last overload the index wraps to zero and
                // candidateCounter advances, so the next call restores this body and loads the
                // next candidate.
                mutantsForCandidate++;
                if (mutantsForCandidate == newMethodsForCandidate.Count)
                {
                    mutantsForCandidate = 0;
                    candidateCounter++;
                }
                // Marks that a mutant was applied, which also makes VisitMethodDeclaration ignore
                // later visits.
                application = true;
            }

            return res;
        }


        /// <summary>
        /// Empties the candidate list and overload map and zeros the counters so the next walk
        /// collects candidates from scratch.
        /// </summary>
        protected override void clearVisits()
        {
            base.clearVisits();
            Candidates.Clear();
            finished = false;
            allMethodsDict.Clear();
            mutantsForCandidate = 0;
            candidateCounter = 0;
            currentType = null;
        }
    }
}
