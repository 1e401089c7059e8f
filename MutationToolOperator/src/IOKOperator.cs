/*
 * Swaps the override and new modifiers on method declarations as a mutation operator.
 * VisitCompilationUnit first walks the whole unit, during which VisitMethodDeclaration runs
 * checkNode on each method and adds those that pass to Candidates. It then hands checkNode and
 * transform to mutateAutomatically. checkNode resolves each parameter type by name and uses
 * reflection, through findMethod on currentType and its base type, to keep only methods whose
 * modifier can be flipped. transform builds a new declaration with the same parts and the opposite
 * keyword.
 */
namespace MutationTool.Operator
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using ICSharpCode.NRefactory.Ast;
    using CompilationUnit = ICSharpCode.NRefactory.Ast.CompilationUnit;

// UOI_IOK - Insert/delete overload keyword.
	internal class IOKOperator : TypeExpertOperator
	{
        /// <summary>
        /// Description text reported for this operator.
        /// </summary>
        public override string Information
        {
            get
            {
                return "Override/New keyword substitution";
            }
        }

        /// <summary>
        /// Reports this operator under the Object operator type.
        /// </summary>
        public override OperatorTypes OperatorType
        {
            get
            {
                return OperatorTypes.Object;
            }
        }

        /// <summary>
        /// Returns the first method of t, instance or static, public or not, whose name, parameter
        /// count and parameter types in order match and whose IsVirtual equals mustBeVirtual, or
        /// null if none does. DeclaredOnly is not set, so methods inherited from base types can
        /// match as well.
        /// </summary>
        private MethodInfo findMethod(Type t, string name, Type[] parameters, bool mustBeVirtual)
        {
            BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static;
            MethodInfo[] methods = t.GetMethods(bindingFlags);
            foreach (MethodInfo method in methods)
            {
                // Together with the next check, this keeps only methods whose virtualness equals
                // mustBeVirtual.
                if (mustBeVirtual == true && method.IsVirtual == false)
                {
                    continue;
                }
                if (mustBeVirtual == false && method.IsVirtual == true)
                {
                    continue;
                }

                ParameterInfo[] inParameters = method.GetParameters();
                if (method.Name != name || inParameters.Length != parameters.Length)
                    continue;
                bool equal = true;
                // Types are compared position by position, and the loop stops at the first
                // mismatch. For example, (int, string) against (int, object) fails at index 1.
                for (int i = 0; i < parameters.Length && equal; i++)
                {
                    if (!parameters[i].Equals(inParameters[i].ParameterType))
                        equal = false;
                }
                if (equal)
                    return method;
            }
            return null;
        }

		public override object VisitMethodDeclaration(MethodDeclaration methodDeclaration, object data)
		{
            string methodStr = methodDeclaration.Name + "(" + getParametersString(methodDeclaration.Parameters) + ")";
			object result = base.VisitMethodDeclaration(methodDeclaration, data);

            // The signature string is set only while the method is checked and added, and is reset
            // to empty afterwards.
            currentMethodString = methodStr;
            if (checkNode(methodDeclaration))
					base.Candidates.Add(methodDeclaration);
            currentMethodString = "";

            return result;
		}

		public bool checkNode(AbstractNode ex)
		{
			//method should be override
            if (!(ex is MethodDeclaration))
                return false;

            MethodDeclaration methodDeclaration = (ex as MethodDeclaration);
            List<ParameterDeclarationExpression> parameters = methodDeclaration.Parameters;

            // find if method is override
            List<Type> tParameters = new List<Type>();
            foreach (ParameterDeclarationExpression parameter in parameters)
            {
                // Type.GetType receives the reference's type name string. Any parameter it cannot
                // resolve makes the whole method ineligible. A method with no parameters gives an
                // empty array.
                Type t = Type.GetType(parameter.TypeReference.Type);
                if (t == null)
                {
                    return false;
                }

                tParameters.Add(t);
            }

            if ((methodDeclaration.Modifier & Modifiers.Override) != 0)
            {
                MethodInfo methodInfo = findMethod(base.currentType, methodDeclaration.Name, tParameters.ToArray(), true);
                // A non-virtual method with the same signature in the type makes the method
                // ineligible, even when a virtual match exists.
                MethodInfo notVirtual = findMethod(base.currentType, methodDeclaration.Name, tParameters.ToArray(), false);
                if (notVirtual != null)
                    return false;// Compiler error
                            
                if (methodInfo == null)
                {
                    return false;
                }

                if (methodInfo.IsFinal)
                    return false; // cannot override final method

                // The same signature is searched again in the base type, and without a virtual
                // match there the method is skipped.
                MethodInfo baseMethodInfo = findMethod(base.currentType.BaseType, methodDeclaration.Name, tParameters.ToArray(), true);
                if (baseMethodInfo == null)
                {
                    return false;
                }

                if (baseMethodInfo.IsAbstract)
                    return false; // cannot override abstract methods

                return true;
            }
            else
            {
                // A method marked new is taken only when it is not virtual itself and the base
                // type has a virtual, not sealed method with the same signature.
                if ((methodDeclaration.Modifier & Modifiers.New) != 0)
                {
                    // find other method with same signature
                    //      if found no non-virtual
                    MethodInfo notVirtual = findMethod(base.currentType, methodDeclaration.Name, tParameters.ToArray(), false);
                    // The base type is searched only when the type has a non-virtual match.
                    // Otherwise virtualMethodInfo stays null and the method is rejected.
                    MethodInfo virtualMethodInfo = notVirtual == null ? null : findMethod(base.currentType.BaseType, methodDeclaration.Name, tParameters.ToArray(), true);
                    if (virtualMethodInfo != null && !virtualMethodInfo.IsFinal)
                        return true; // we can change new to override
                    else
                        return false;
                }
                else
                    return false;
            }
		}

		public AbstractNode transform(AbstractNode ex)
		{
            // The mutated line range is taken from the method body and stored before the
            // replacement node is built.
            mutatedLineBegin = getRecursiveParentLineBegin((ex as MethodDeclaration).Body);
            mutatedLineEnd = getRecursiveParentLineEnd((ex as MethodDeclaration).Body);

            MethodDeclaration originalMethod = (ex as MethodDeclaration);
            MethodDeclaration newMethodDeclaration = new MethodDeclaration();

            // Each part is assigned from the original, so the new node shares the original's
            // Parameters and Children lists rather than copies of them.
            newMethodDeclaration.Name = originalMethod.Name;
            newMethodDeclaration.Modifier = originalMethod.Modifier;
            newMethodDeclaration.TypeReference = originalMethod.TypeReference;
            newMethodDeclaration.Parameters = originalMethod.Parameters;
            newMethodDeclaration.Attributes = originalMethod.Attributes;
            newMethodDeclaration.Body = originalMethod.Body;
            newMethodDeclaration.Children = originalMethod.Children;
            newMethodDeclaration.HandlesClause = originalMethod.HandlesClause;
            newMethodDeclaration.InterfaceImplementations = originalMethod.InterfaceImplementations;
            newMethodDeclaration.Parent = originalMethod.Parent;
            newMethodDeclaration.Templates = originalMethod.Templates;
            
            // Example: Public | Override becomes Public | New, and a method carrying New gets
            // Override instead. A method with neither keyword keeps its modifiers unchanged.
            if ((originalMethod.Modifier & Modifiers.Override) > 0)
            {
                newMethodDeclaration.Modifier = newMethodDeclaration.Modifier & ~Modifiers.Override;
                newMethodDeclaration.Modifier = newMethodDeclaration.Modifier | Modifiers.New;
            }
            else if ((originalMethod.Modifier & Modifiers.New) > 0)
            {
                newMethodDeclaration.Modifier = (newMethodDeclaration.Modifier & ~Modifiers.New) | Modifiers.Override;
            }

            return newMethodDeclaration;
		}

        /// <summary>
        /// Candidates are gathered by the full visit before mutateAutomatically receives checkNode
        /// and transform as delegates. The method always returns null.
        /// </summary>
        public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
        {
            base.VisitCompilationUnit(compilationUnit, data);
            base.mutateAutomatically(new CheckNodeFunction(checkNode), new TransformFunction(transform));

            return null;
        }
    }

}
