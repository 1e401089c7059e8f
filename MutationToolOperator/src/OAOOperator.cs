using System;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.NRefactory.Ast;
using System.Reflection;

namespace MutationTool.Operator
{
    public class OAOOperator : TypeExpertOperator
    {
        /// <summary>
        /// A helper variable that counts how many mutants for current candidate were already created.
        /// </summary>
        int mutantsForCandidate = 0;

        /// <summary>
        /// Dictionary of type: Key - expression with more than 1 argument, Value - list of the arguments lists (lists are used instead of arrays because of easier content manipulation).
        /// </summary>
        Dictionary<InvocationExpression, List<List<Expression>>> invocationExpressionToMutate = new Dictionary<InvocationExpression, List<List<Expression>>>();

        /// <summary>
        /// A list that serves to store the arguments list before the mutation. It is used to restore the original list after the mutation.
        /// </summary>
        List<Expression> argumentsListBeforeMutation = null;

        /// <summary>
        /// A helper variable that serves to mark, whether a mutation was already made in the current pass.
        /// </summary>
        bool finished = false;

        /// <summary>
        /// A helper variable that serves to store the InvocationExpression that is to be mutated. 
        /// </summary>
        InvocationExpression toMutateInvocationExpression;

        /// <summary>
        /// A helper variable that serves to store the list of possible new argument lists after the mutation.
        /// </summary>
        List<List<Expression>> argumentsListForCandidate;

        /// <summary>
        /// Short information about what the current operator does.
        /// </summary>
        override public string Information
        {
            get
            {
                return "Argument order change";
            }
        }

        override public OperatorTypes OperatorType
        {
            get { return OperatorTypes.Object; }
        }

        /// <summary>
        /// This method visits candidates for mutation and stores them in a list.
        /// Besides that, it adds the information about possible mutation to a dictionary (the one with info how to mutate the candidate)
        /// </summary>
        public override object VisitInvocationExpression(InvocationExpression invocationExpression, object data)
        {
            // After a mutation has been chosen in this pass, no further candidates are collected.
            if (finished) return null;

            // While the mutation is being applied, the visit must not record candidates again.
            if (application) return null;

            List<Type> invocationArgumentsTypeList = new List<Type>();

            List<Expression> invocationArgumentsExpressionList = new List<Expression>();

            Dictionary<Type, List<Expression>> multipleTypes = new Dictionary<Type, List<Expression>>();

            // Findind out, if there are at least two arguments of the same type
            foreach(Expression arg in invocationExpression.Arguments)
            {
                // The call is not mutated, but the base visit still runs, so invocations nested
                // inside it are still examined.
                if (arg is LambdaExpression)
                {
                    // We don't want to handle lambda expressions
                    return base.VisitInvocationExpression(invocationExpression, data);
                }

                Type arg_type = findType(arg);

                // Arguments without a known type are not compared, so such a call is never
                // mutated. Nested calls are still visited.
                if (arg_type == null)
                {
                    // I cannot find type of the argument, I don't want to mutate it
                    return base.VisitInvocationExpression(invocationExpression, data);
                }

                // Arguments are grouped by their resolved type. A group needs at least two entries
                // to produce a rotation.
                if (!multipleTypes.ContainsKey(arg_type))
                {
                    multipleTypes.Add(arg_type, new List<Expression>());
                }

                multipleTypes[arg_type].Add(arg);

                invocationArgumentsTypeList.Add(arg_type);

                invocationArgumentsExpressionList.Add(arg);
            }

            foreach(var typeList in multipleTypes)
            {
                if (typeList.Value.Count > 1)     // there are more arguments of the same type
                {
                    List<List<Expression>> allNewArgumentsLists;    // List of new argument lists

                    getNewArgumentsLists(invocationArgumentsExpressionList, invocationArgumentsTypeList, typeList.Key, out allNewArgumentsLists);


                    // The key is the expression node itself, so later lookups need the same node
                    // instance taken from Candidates.
                    if (!invocationExpressionToMutate.ContainsKey(invocationExpression))
                    {
                        invocationExpressionToMutate.Add(invocationExpression, new List<List<Expression>>());
                    }

                    // An invocation can have several types with repeated arguments. Each type adds
                    // its own rotations to the same entry, so one candidate gets every list from
                    // every such type, and each list permutes only one type.
                    invocationExpressionToMutate[invocationExpression].AddRange(allNewArgumentsLists);



                    // This guards against adding the same invocation again when more than one of
                    // its types qualifies, which would make it a candidate twice.
                    if (!Candidates.Contains(invocationExpression))
                    {
                        // Here all the candidates are stored
                        Candidates.Add(invocationExpression);
                    }

                }
            }


            return base.VisitInvocationExpression(invocationExpression, data);
        }

        /// <summary>
        /// Serves to create a list of possible argument lists using rotation.
        /// All the new orders of argument lists are stored in newArgsList.
        /// Arguments order changes only for arguments of specific type which is in other words argType. Other arguments stay where they are. 
        /// </summary>
        void getNewArgumentsLists(List<Expression> invocationArgumentsExpressionList, List<Type> invocationArgumentsTypeList, Type type, out List<List<Expression>> newArgsList)
        {
            newArgsList = new List<List<Expression>>();

            List<Expression> argsForOperator = new List<Expression>();

            // Copying arguments of type "type" from invocation expression to temporary list
            for (int i = 0; i < invocationArgumentsTypeList.Count; i++)
            {
                // The order in which arguments of this type appear in the call is kept, so each
                // rotation stays relative to the original order.
                if (invocationArgumentsTypeList[i] == type)
                    argsForOperator.Add(invocationArgumentsExpressionList[i]);
            }

            // With fewer than two arguments of the type this is zero or less, and no list is
            // produced.
            int counter = argsForOperator.Count - 1;

            // Changing of arguments order - rotation
            for (int i = 0; i < counter; i++)
            {
                // Rotates the same-typed arguments left by one each pass. With n such arguments
                // the loop makes n-1 lists and stops before the rotation that would give back the
                // original order. For example, (a, x, b, c) where a, b and c share a type gives
                // (b, x, c, a) and then (c, x, a, b).
                argsForOperator.Add(argsForOperator[0]);
                argsForOperator.RemoveAt(0);

                List<Expression> newArgumentsList = new List<Expression>();

                // Copying arguments into the rightful list
                for (int j = 0, argListIndex = 0; j < invocationArgumentsTypeList.Count; j++)
                {
                    if (invocationArgumentsTypeList[j] != type)
                    {
                        newArgumentsList.Add(invocationArgumentsExpressionList[j]);
                    }
                    else
                    {
                        newArgumentsList.Add(argsForOperator[argListIndex]);
                        argListIndex++;
                    }
                }

                newArgsList.Add(newArgumentsList);
            }
        }

        /// <summary>
        /// Method finds method with the given name, type (of a class where it is stored) and header given by the list of parameters (their types).
        /// </summary>
        /// <returns>List of appropriate methods in case there are more methods of the same name (but overloaded), default - an empty list</returns>
        private List<MethodInfo> findMethodsWithName(Type t, string name, Type[] parameters)
        {
            List<MethodInfo> result = new List<MethodInfo>();

            if (t == null)
                return result;

            BindingFlags bflags = BindingFlags.Default | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic; // defines where to look for methods

            // Public, non-public, instance and static methods are all searched.
            MethodInfo[] method_infos = t.GetMethods(bflags);

            foreach (var method in method_infos)
            {
                var args = method.GetParameters();

                // Only methods whose parameter count and exact parameter types match are
                // considered. Name comparison comes last.
                if (args.Length != parameters.Length)
                {
                    continue;
                }
                bool sameTypes = true;

                for (int i = 0; i < parameters.Length && sameTypes; ++i)
                {
                    if (!parameters[i].Equals(args[i].ParameterType))
                        sameTypes = false;
                }

                if (!sameTypes)
                    continue;

                if (method.Name == name)
                    result.Add(method);
            }

            if (result.Count == 0)
            {
                return result;
            }

            return result;
        }

        /// <summary>
        /// This method serves as a means to get more info about the current file with operators.
        /// It is used to set the rest of needed variables when mutant is created (to prepare the program to produce next mutant). 
        /// </summary>
        /// <param name="compilationUnit"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
        {
            object res = base.VisitCompilationUnit(compilationUnit, data);

            // When every candidate has been used up, nothing is mutated and the tree from this
            // pass is returned unchanged.
            if (candidateCounter == Candidates.Count)
            {
                return res;
            }

            // A mutation is made in this pass, no further candidates are searched
            finished = true;

            // If it is the first mutation for current candidate
            if (mutantsForCandidate == 0)
            {
                // If needed, restore the original list of arguments
                if (argumentsListBeforeMutation != null)
                {
                    // This puts back the arguments of the previous candidate before moving to the
                    // next one, so that each mutant carries only one change.
                    toMutateInvocationExpression.Arguments = argumentsListBeforeMutation;
                }

                // Takes the current candidate in order to change its arguments
                toMutateInvocationExpression = Candidates[candidateCounter] as InvocationExpression;
                // Stores the list of original arguments
                argumentsListBeforeMutation = toMutateInvocationExpression.Arguments;
                // Gets the list of possible new argument lists
                argumentsListForCandidate = invocationExpressionToMutate[toMutateInvocationExpression];
            }

            // Changes arguments of the current invocation expression
            toMutateInvocationExpression.Arguments = argumentsListForCandidate[mutantsForCandidate];

            // The next mutant for current candidate will use the next argument list 
            mutantsForCandidate++;

            // Candidate is mutated with every possible argument order
            if (mutantsForCandidate == argumentsListForCandidate.Count)
            {
                // Now it has to start at the beginning of argument list order
                mutantsForCandidate = 0;
                // Next call will use the next candidate
                candidateCounter++;
            }

            // Stores the lines affected by the mutation
            mutatedLineBegin = getRecursiveParentLineBegin(toMutateInvocationExpression);
            // The recorded line range covers the mutated invocation through its enclosing parents.
            mutatedLineEnd = getRecursiveParentLineEnd(toMutateInvocationExpression);

            // Serves to mark that the mutation was applied
            application = true;

            return res;
        }

        /// <summary>
        /// Method resets all the variables of the operator.
        /// </summary>
        protected override void clearVisits()
        {
            base.clearVisits();
            // This resets the candidate list and the counters so that a new file starts from its
            // first candidate and first argument list.
            Candidates.Clear();
            finished = false;
            mutantsForCandidate = 0;
            candidateCounter = 0;
            currentType = null;
            argumentsListBeforeMutation = null;
            toMutateInvocationExpression = null;
            argumentsListForCandidate = null;
        }
    }
}
