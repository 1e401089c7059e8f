/*
 * Finds methods marked override whose base-type counterpart is virtual and non-abstract, and
 * prepares them for mutation. Visiting a compilation unit first walks the whole tree, adding each
 * method declaration that passes checkNode to Candidates. It then passes checkNode and transform
 * to mutateAutomatically. checkNode resolves parameter types through reflection and looks the
 * method up in currentType and then in its base type. transform records the mutated line range and
 * returns Expression.Null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.NRefactory.Ast;
using ICSharpCode.NRefactory.Parser;
using ICSharpCode.NRefactory.Visitors;
using System.Reflection;

namespace MutationTool.Operator
{
    public class IODOperator : TypeExpertOperator
    {
        public override string Information
        {
            get { return "Overriding method deletion"; }
        }

        public override OperatorTypes OperatorType
        {
            get
            {
                return OperatorTypes.Object;
            }
        }

        #region checkNode

        public override object VisitMethodDeclaration(MethodDeclaration methodDeclaration, object data)
        {
            // The base visit runs first, so nested nodes are visited before this declaration is
            // checked and added.
            object returnValue = base.VisitMethodDeclaration(methodDeclaration, data);
            if (checkNode(methodDeclaration))
                Candidates.Add(methodDeclaration);
            return returnValue;
        }

        /// <summary>
        /// Returns the first virtual method with the given name whose parameter types equal the
        /// given types in order, or null if there is none; for example, parameters [Int32] match
        /// Foo(Int32) but neither Foo(Int64) nor Foo(Int32, Int32).
        /// </summary>
        private MethodInfo findMethod(Type t, string name, Type[] parameters)
        {
            BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            MethodInfo[] methods = t.GetMethods(bindingFlags);
            foreach (MethodInfo m in methods)
            {
                if (m.IsVirtual)
                {
                    ParameterInfo[] parameterInfos = m.GetParameters();
                    if (m.Name == name && parameterInfos.Length == parameters.Length)
                    {
                        bool matchesParameters = true;
                        // The loop stops at the first parameter type that differs.
                        for (int i = 0; i < parameters.Length && matchesParameters; i++)
                            if (!parameters[i].Equals(parameterInfos[i].ParameterType))
                                matchesParameters = false;
                        if (matchesParameters)
                            return m;
                    }
                }
            }
            return null;
        }

        public bool checkNode(AbstractNode ex)
        {
            if (!(ex is MethodDeclaration)) return false;

            MethodDeclaration methodDeclaration = ex as MethodDeclaration;

            #region get types of parameters

            List<ParameterDeclarationExpression> parameters = methodDeclaration.Parameters;
            List<Type> types = new List<Type>();
            foreach (ParameterDeclarationExpression par in parameters)
            {
                // If any parameter type name cannot be resolved to a Type, the method is not a
                // candidate.
                Type t = Type.GetType(par.TypeReference.Type);
                if (t == null)
                {
                    return false;
                }
                types.Add(t);
            }
            #endregion

            // Only declarations carrying the override modifier can qualify.
            if ((methodDeclaration.Modifier & Modifiers.Override) != 0)
            {
                MethodInfo thisMethod = findMethod(currentType, methodDeclaration.Name, types.ToArray());
                if (thisMethod == null)
                {
                    return false;
                }
                // A sealed override is rejected.
                if (thisMethod.IsFinal)
                    return false;
                // The same signature must also be found as a virtual method on the base type, and
                // it must not be abstract.
                MethodInfo method = findMethod(currentType.BaseType, methodDeclaration.Name, types.ToArray());
                if (method == null)
                {
                    return false;
                }
                if (method.IsAbstract)
                    return false;

                return true;
            }
            else
                return false;
        }
        #endregion

        #region transform

        public AbstractNode transform(AbstractNode ex)
        {
            if (ex is MethodDeclaration)
            {
                // For a method declaration, the recorded line range comes from its body.
                mutatedLineBegin = getRecursiveParentLineBegin((ex as MethodDeclaration).Body);
                mutatedLineEnd = getRecursiveParentLineEnd((ex as MethodDeclaration).Body);
            }
            else
            {
                mutatedLineBegin = getRecursiveParentLineBegin(ex);
                mutatedLineEnd = getRecursiveParentLineEnd(ex);
            }
            return Expression.Null;
        }

        #endregion

        #region mutateAutomatically

        public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
        {
            base.VisitCompilationUnit(compilationUnit, data);
            // This runs after the full visit, so Candidates holds every qualifying method in the
            // unit.
            mutateAutomatically(checkNode, transform);
            return null;
        }
        #endregion
    }
}
