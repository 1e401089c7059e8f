/*
 * Tracks the locals and parameters in scope while the tree is visited, and works out the
 * System.Type of an expression from that state. Each visit of a method, constructor, property,
 * block, for, foreach, catch, using statement or lambda opens a scope, declares its names onto
 * per-name stacks, and closes the scope when the visit ends. findType passes the expression to
 * typeOf, which recurses on the expression kind. An identifier is looked up first in the scope
 * stacks, then in the declarations above the node, then among the members of the enclosing type
 * and its base types. Written type names are resolved through the project with the current
 * namespace and then the collected usings, and clearVisits resets all of this state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MutationTool.MutationManager;
using ICSharpCode.NRefactory.Ast;

namespace MutationTool.Operator
{
    /// <summary>
    /// Base of the operators that need the types of expressions. While the tree is visited it
    /// keeps the locals and parameters in scope (innermost declaration on top) and the file's
    /// usings, and findType resolves an expression to a System.Type through the project's types.
    /// </summary>
    public abstract class TypeExpertOperator : AbstractOperator
    {
        /// <summary>
        /// Locals and parameters in scope at the visit point; fields are not included. A key is
        /// removed when its stack empties.
        /// </summary>
        protected Dictionary<string, Stack<TypeReference>> IdentifierDictionary =
            new Dictionary<string, Stack<TypeReference>>();

        /// <summary>
        /// Operator to the name of the method that overloads it.
        /// </summary>
        protected Dictionary<BinaryOperatorType, string> BinaryOperatorDictionary =
            new Dictionary<BinaryOperatorType, string>
            {
                { BinaryOperatorType.Add, "op_Addition" },
                { BinaryOperatorType.Subtract, "op_Subtraction" },
                { BinaryOperatorType.Multiply, "op_Multiply" },
                { BinaryOperatorType.Divide, "op_Division" },
                { BinaryOperatorType.Modulus, "op_Modulus" },
                { BinaryOperatorType.BitwiseAnd, "op_BitwiseAnd" },
                { BinaryOperatorType.BitwiseOr, "op_BitwiseOr" },
                { BinaryOperatorType.ExclusiveOr, "op_ExclusiveOr" },
                { BinaryOperatorType.Equality, "op_Equality" },
                { BinaryOperatorType.InEquality, "op_Inequality" },
                { BinaryOperatorType.GreaterThan, "op_GreaterThan" },
                { BinaryOperatorType.GreaterThanOrEqual, "op_GreaterThanOrEqual" },
                { BinaryOperatorType.LessThan, "op_LessThan" },
                { BinaryOperatorType.LessThanOrEqual, "op_LessThanOrEqual" }
            };

        /// <summary>
        /// Namespaces of the file's using directives, kept across the passes over one file.
        /// </summary>
        private List<string> usingNamespaces = new List<string>();

        /// <summary>
        /// Names declared in each open scope, so that closing it removes exactly those.
        /// </summary>
        private Stack<List<string>> scopes = new Stack<List<string>>();

        /// <summary>
        /// FlattenHierarchy adds the public and protected static members of base classes to
        /// GetMember and GetMethods; private members of base classes still need the explicit
        /// BaseType walks below.
        /// </summary>
        private const BindingFlags AllMembers = BindingFlags.Public | BindingFlags.NonPublic |
            BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy;

        public TypeExpertOperator()
        {
        }

        #region Scopes

        private void openScope()
        {
            scopes.Push(new List<string>());
        }

        private void declare(string name, TypeReference type)
        {
            // A declaration made while no scope is open is dropped, because no closeScope would
            // ever remove it. A missing name (such as an unnamed catch) is dropped too, and so is
            // a missing type (null or TypeReference.Null).
            if (scopes.Count == 0 || string.IsNullOrEmpty(name) || type == null || type == TypeReference.Null)
                return;
            Stack<TypeReference> stack;
            // Shadowing works through the per-name stack: an int x in a method and then a string x
            // in a lambda gives the stack [int, string]. Peek then reads string, and closing the
            // lambda's scope leaves int again.
            if (!IdentifierDictionary.TryGetValue(name, out stack))
            {
                stack = new Stack<TypeReference>();
                IdentifierDictionary.Add(name, stack);
            }
            stack.Push(type);
            // Recording the name in the innermost scope is what lets closeScope undo this exact
            // push. A name declared twice in one scope is recorded twice and popped twice.
            scopes.Peek().Add(name);
        }

        private void closeScope()
        {
            // Closing a scope when none is open does nothing.
            if (scopes.Count == 0)
                return;
            // One entry is popped per recorded declaration. Removing an emptied key makes
            // identifierType's TryGetValue fail, so it falls back to declarationAbove and the
            // members of the type.
            foreach (string name in scopes.Pop())
            {
                Stack<TypeReference> stack;
                if (!IdentifierDictionary.TryGetValue(name, out stack))
                    continue;
                if (stack.Count > 0)
                    stack.Pop();
                if (stack.Count == 0)
                    IdentifierDictionary.Remove(name);
            }
        }

        /// <summary>
        /// Runs a visit in a scope of its own, so that the names it declares are gone afterwards.
        /// </summary>
        private object inScope(Func<object> visit)
        {
            // The scope is pushed before the visit, so anything the visit declares belongs to it.
            openScope();
            try
            {
                return visit();
            }
            finally
            {
                // Closing in finally keeps the scopes balanced even when the visit throws, so one
                // failed method's locals do not stay visible to the next.
                closeScope();
            }
        }

        private void declareParameters(List<ParameterDeclarationExpression> parameters)
        {
            // These declarations land in the scope the caller has just opened; with no open scope,
            // declare would drop them.
            if (parameters == null)
                return;
            foreach (ParameterDeclarationExpression p in parameters)
                declare(p.ParameterName, p.TypeReference);
        }

        /// <summary>
        /// A local declared with var gets the type of its initializer, where that is known.
        /// </summary>
        private TypeReference declaredType(TypeReference type, Expression initializer)
        {
            // Only a local written as var with a non-empty initializer is inferred. For example,
            // var s = "a" + 1 goes through binaryType's string rule and is declared as
            // System.String. When the initializer's type is unknown, the var reference is kept as
            // written.
            if (type != null && type.Type == "var" && initializer != null && !initializer.IsNull)
            {
                Type t = findType(initializer);
                if (t != null)
                    return new TypeReference(t.FullName);
            }
            return type;
        }

        #endregion

        #region Visits

        public override object VisitUsing(Using @using, object data)
        {
            // Each namespace is kept once, in the order met, and typeNamed tries them in that
            // order.
            if (!usingNamespaces.Contains(@using.Name))
                usingNamespaces.Add(@using.Name);
            return base.VisitUsing(@using, data);
        }

        public override object VisitMethodDeclaration(MethodDeclaration methodDeclaration, object data)
        {
            // The parameters are declared inside the new scope, so they are visible to the whole
            // body and gone once the method's visit returns.
            return inScope(() =>
            {
                declareParameters(methodDeclaration.Parameters);
                return base.VisitMethodDeclaration(methodDeclaration, data);
            });
        }

        public override object VisitConstructorDeclaration(ConstructorDeclaration constructorDeclaration, object data)
        {
            return inScope(() =>
            {
                declareParameters(constructorDeclaration.Parameters);
                return base.VisitConstructorDeclaration(constructorDeclaration, data);
            });
        }

        public override object VisitPropertyDeclaration(PropertyDeclaration propertyDeclaration, object data)
        {
            return inScope(() =>
            {
                // The setter's implicit parameter value gets the property's type, declared for the
                // whole property visit.
                declare("value", propertyDeclaration.TypeReference);
                return base.VisitPropertyDeclaration(propertyDeclaration, data);
            });
        }

        public override object VisitBlockStatement(BlockStatement blockStatement, object data)
        {
            // Names declared by statements of this block are pushed into this block's scope and
            // popped when it ends.
            return inScope(() => base.VisitBlockStatement(blockStatement, data));
        }

        public override object VisitLocalVariableDeclaration(LocalVariableDeclaration localVariableDeclaration, object data)
        {
            // The names are declared before the base visit. So they are in scope while the
            // initializers and the rest of the enclosing block are visited, and the enclosing
            // block's scope removes them.
            foreach (VariableDeclaration v in localVariableDeclaration.Variables)
                declare(v.Name, declaredType(localVariableDeclaration.TypeReference, v.Initializer));
            return base.VisitLocalVariableDeclaration(localVariableDeclaration, data);
        }

        public override object VisitForStatement(ForStatement forStatement, object data)
        {
            // Names declared while visiting the loop, header included, end with the loop.
            return inScope(() => base.VisitForStatement(forStatement, data));
        }

        public override object VisitForeachStatement(ForeachStatement foreachStatement, object data)
        {
            return inScope(() =>
            {
                TypeReference type = foreachStatement.TypeReference;
                // For foreach over var, the element type comes from the collection. For example,
                // List<string> gives string through IEnumerable<T>, and int[] gives int. A
                // collection without a generic IEnumerable keeps var as written.
                if (type != null && type.Type == "var")
                {
                    Type collection = findType(foreachStatement.Expression);
                    Type element = collection == null ? null : elementType(collection);
                    if (element != null)
                        type = new TypeReference(element.FullName);
                }
                declare(foreachStatement.VariableName, type);
                return base.VisitForeachStatement(foreachStatement, data);
            });
        }

        public override object VisitCatchClause(CatchClause catchClause, object data)
        {
            return inScope(() =>
            {
                // A catch with no variable name declares nothing, because declare ignores an empty
                // name.
                declare(catchClause.VariableName, catchClause.TypeReference);
                return base.VisitCatchClause(catchClause, data);
            });
        }

        public override object VisitUsingStatement(UsingStatement usingStatement, object data)
        {
            // Resources declared in the using header end with the statement.
            return inScope(() => base.VisitUsingStatement(usingStatement, data));
        }

        public override object VisitLambdaExpression(LambdaExpression lambdaExpression, object data)
        {
            return inScope(() =>
            {
                // A lambda parameter whose TypeReference is null or TypeReference.Null is not
                // declared.
                declareParameters(lambdaExpression.Parameters);
                return base.VisitLambdaExpression(lambdaExpression, data);
            });
        }

        protected override void clearVisits()
        {
            // The base state is reset first, then the scopes, their names and the usings, so
            // nothing from one file reaches the next.
            base.clearVisits();
            IdentifierDictionary.Clear();
            scopes.Clear();
            usingNamespaces.Clear();
        }

        #endregion

        #region Types of expressions

        /// <summary>
        /// The System.Type of an expression, or null when it cannot be told.
        /// </summary>
        protected Type findType(Expression expression)
        {
            // Every failure during resolution is logged and reported as null, so callers only need
            // to handle null.
            try
            {
                return typeOf(expression);
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return null;
            }
        }

        private Type typeOf(Expression e)
        {
            if (e == null || e.IsNull)
                return null;
            if (e is PrimitiveExpression)
            {
                // A literal's type is that of its value, for example 1 gives Int32 and 1.5 gives
                // Double; the null literal gives no type.
                object value = (e as PrimitiveExpression).Value;
                return value == null ? null : value.GetType();
            }
            if (e is IdentifierExpression)
                return identifierType((e as IdentifierExpression).Identifier, e);
            // this has the enclosing type, and base has that type's BaseType.
            if (e is ThisReferenceExpression)
                return enclosingType(e);
            if (e is BaseReferenceExpression)
            {
                Type t = enclosingType(e);
                return t == null ? null : t.BaseType;
            }
            if (e is MemberReferenceExpression)
            {
                MemberReferenceExpression m = e as MemberReferenceExpression;
                // For a member access, the owner is resolved first, either as a value or as a type
                // named directly, and then the member is looked up on it.
                Type owner = targetType(m.TargetObject);
                return owner == null ? null : memberType(owner, m.FieldName);
            }
            if (e is InvocationExpression)
                return invocationType(e as InvocationExpression);
            if (e is ParenthesizedExpression)
                return typeOf((e as ParenthesizedExpression).Expression);
            if (e is CastExpression)
                return resolve((e as CastExpression).CastTo, e);
            if (e is ObjectCreateExpression)
                return resolve((e as ObjectCreateExpression).CreateType, e);
            // An assignment has the type of its left side. For example, x += 1.5 with an int x
            // gives Int32.
            if (e is AssignmentExpression)
                return typeOf((e as AssignmentExpression).Left);
            if (e is BinaryOperatorExpression)
                return binaryType(e as BinaryOperatorExpression);
            if (e is UnaryOperatorExpression)
            {
                UnaryOperatorExpression u = e as UnaryOperatorExpression;
                // Logical not always yields bool, without looking at the operand.
                if (u.Op == UnaryOperatorType.Not)
                    return typeof(bool);
                Type t = typeOf(u.Expression);
                // Unary minus, plus and complement promote small operands, so -b with a byte b
                // gives Int32 through promote. The other unary operators, such as ++, keep the
                // operand's type.
                if (u.Op == UnaryOperatorType.Minus || u.Op == UnaryOperatorType.Plus || u.Op == UnaryOperatorType.BitNot)
                    return promote(t);
                return t;
            }
            if (e is TypeReferenceExpression)
                return resolve((e as TypeReferenceExpression).TypeReference, e);
            return null;
        }

        /// <summary>
        /// The type whose member a member access reads: the value's type, or a type named
        /// directly for a static member.
        /// </summary>
        private Type targetType(Expression target)
        {
            // In Math.Abs, Math is not a value: typeOf gives null through identifierType, and
            // typeNamed then resolves it as a type.
            Type t = typeOf(target);
            if (t == null && target is IdentifierExpression)
                t = typeNamed((target as IdentifierExpression).Identifier, target);
            return t;
        }

        private Type identifierType(string name, Expression node)
        {
            Stack<TypeReference> stack;
            // Lookup order is scope stacks, then declarations above the node, then members. So a
            // local or parameter shadows a field or property of the same name.
            if (IdentifierDictionary.TryGetValue(name, out stack) && stack.Count > 0)
                return resolve(stack.Peek(), node);

            TypeReference local = declarationAbove(name, node);
            if (local != null)
                return resolve(local, node);

            Type owner = enclosingType(node);
            // The explicit walk over base types also reaches members that GetMember does not
            // return from a base class, such as private instance ones.
            for (Type t = owner; t != null; t = t.BaseType)
            {
                Type member = memberType(t, name);
                if (member != null)
                    return member;
            }
            return null;
        }

        /// <summary>
        /// Finds a local or parameter by walking up from a node, for calls made outside the
        /// visitor's walk (the reflection walk of mutateAutomatically, or a detached node).
        /// </summary>
        private TypeReference declarationAbove(string name, Expression node)
        {
            INode previous = node;
            // The walk goes up through parents; previous is the child just left, which marks where
            // the node sits inside each block.
            for (INode n = node == null ? null : node.Parent; n != null; previous = n, n = (n as AbstractNode) == null ? null : (n as AbstractNode).Parent)
            {
                if (n is BlockStatement)
                {
                    foreach (INode child in (n as BlockStatement).Children)
                    {
                        // Only statements before the one holding the node are searched. In { y =
                        // x; int x; } the later x is not found here.
                        if (child == previous)
                            break;
                        LocalVariableDeclaration decl = child as LocalVariableDeclaration;
                        if (decl == null)
                            continue;
                        foreach (VariableDeclaration v in decl.Variables)
                            if (v.Name == name)
                                return declaredType(decl.TypeReference, v.Initializer);
                    }
                }
                else if (n is ForeachStatement && (n as ForeachStatement).VariableName == name)
                    return (n as ForeachStatement).TypeReference;
                else if (n is CatchClause && (n as CatchClause).VariableName == name)
                    return (n as CatchClause).TypeReference;
                else if (n is MethodDeclaration || n is ConstructorDeclaration)
                {
                    // A method or constructor ends the search: one of its parameters matches, or
                    // the result is null. The search never reaches an outer type, and a
                    // TypeDeclaration reached first also ends it with null.
                    List<ParameterDeclarationExpression> parameters = n is MethodDeclaration
                        ? (n as MethodDeclaration).Parameters : (n as ConstructorDeclaration).Parameters;
                    foreach (ParameterDeclarationExpression p in parameters)
                        if (p.ParameterName == name)
                            return p.TypeReference;
                    return null;
                }
                else if (n is TypeDeclaration)
                    return null;
            }
            return null;
        }

        /// <summary>
        /// The type being visited, or, outside the visitor's walk, the type declaration that
        /// holds the node.
        /// </summary>
        private Type enclosingType(INode node)
        {
            // currentType, when set, wins over the node's own position in the tree.
            if (currentType != null)
                return currentType;
            for (INode n = node; n != null; n = (n as AbstractNode) == null ? null : (n as AbstractNode).Parent)
            {
                TypeDeclaration td = n as TypeDeclaration;
                if (td != null && mutatedFile != null && mutatedFile.project != null)
                {
                    // The first TypeDeclaration going up is looked up in the project by its
                    // reflectionName and namespace; any result, null included, is returned without
                    // looking further up.
                    return mutatedFile.project.findType(reflectionName(td), namespaceOf(td));
                }
            }
            return null;
        }

        private string namespaceOf(INode node)
        {
            // currentNamespace, when set, wins over the namespace found by walking up from the
            // node.
            if (currentNamespace != null)
                return currentNamespace;
            for (INode n = node; n != null; n = (n as AbstractNode) == null ? null : (n as AbstractNode).Parent)
                if (n is NamespaceDeclaration)
                    return (n as NamespaceDeclaration).Name;
            return null;
        }

        /// <summary>
        /// Resolves a written type through the project's types, trying the current namespace and
        /// then each using.
        /// </summary>
        private Type resolve(TypeReference type, INode node)
        {
            if (type == null || type == TypeReference.Null)
                return null;
            // Project types are tried first. Failing that, a reference with a SystemType, as for a
            // keyword such as int, falls back to Type.GetType, which finds types of mscorlib from
            // a name without an assembly.
            return typeNamed(type.ToString(), node) ?? (type.SystemType == null ? null : Type.GetType(type.SystemType));
        }

        private Type typeNamed(string name, INode node)
        {
            if (string.IsNullOrEmpty(name) || mutatedFile == null || mutatedFile.project == null)
                return null;
            MutatedProject project = mutatedFile.project;
            Type t = project.findType(name, namespaceOf(node));
            // A project result is taken at once only when its simple or full name equals the
            // written name, or when the name is generic or an array. For those, the written form
            // differs from the reflection name. For example, Foo found as N.Foo with Name Foo is
            // accepted.
            if (t != null && (t.Name == name || t.FullName == name || name.Contains("<") || name.Contains("[")))
                return t;
            // Each using is tried with an exact full-name match. When none matches, the inexact
            // project result from above, possibly null, is returned.
            foreach (string ns in usingNamespaces)
            {
                Type u = project.findType(ns + "." + name, ns);
                if (u != null && u.FullName == ns + "." + name)
                    return u;
            }
            return t;
        }

        private static Type memberType(Type owner, string name)
        {
            // The first member of that name that is a field, property, event or nested type
            // decides the type, and methods are passed over. A nested type yields itself, so
            // Outer.Inner.X can resolve.
            foreach (MemberInfo member in owner.GetMember(name, AllMembers))
            {
                if (member is FieldInfo)
                    return (member as FieldInfo).FieldType;
                if (member is PropertyInfo)
                    return (member as PropertyInfo).PropertyType;
                if (member is EventInfo)
                    return (member as EventInfo).EventHandlerType;
                if (member is Type)
                    return member as Type;
            }
            // GetMember does not return members an interface inherits from its base interfaces, so
            // those are searched one by one.
            if (owner.IsInterface)
                foreach (Type i in owner.GetInterfaces())
                {
                    Type t = memberType(i, name);
                    if (t != null)
                        return t;
                }
            return null;
        }

        private Type invocationType(InvocationExpression invocation)
        {
            Type owner;
            string name;
            if (invocation.TargetObject is MemberReferenceExpression)
            {
                MemberReferenceExpression m = invocation.TargetObject as MemberReferenceExpression;
                owner = targetType(m.TargetObject);
                name = m.FieldName;
            }
            else if (invocation.TargetObject is IdentifierExpression)
            {
                owner = enclosingType(invocation);
                name = (invocation.TargetObject as IdentifierExpression).Identifier;
            }
            else
                return null;
            if (owner == null)
                return null;
            int count = invocation.Arguments.Count;
            List<MethodInfo> methods = new List<MethodInfo>();
            // Declared-only methods are collected from the owner down through its base types, so
            // the most derived declarations come first.
            for (Type t = owner; t != null; t = t.BaseType)
                methods.AddRange(t.GetMethods(AllMembers | BindingFlags.DeclaredOnly).Where(mi => mi.Name == name));
            if (owner.IsInterface)
                foreach (Type i in owner.GetInterfaces())
                    methods.AddRange(i.GetMethods().Where(mi => mi.Name == name));
            // Overloads are told apart only by argument count: the first method with as many
            // parameters as arguments wins, else the first of that name. With one argument,
            // Parse(string) is chosen over Parse(string, IFormatProvider).
            MethodInfo method = methods.FirstOrDefault(mi => mi.GetParameters().Length == count) ?? methods.FirstOrDefault();
            // When no method has the name, the name is treated as a delegate value. For example, a
            // field Func<int, string> f called as f(1) gives String through Func's Invoke.
            if (method == null)
            {
                // A delegate held in a field, property or local is invoked through its Invoke.
                Type delegateType = invocation.TargetObject is IdentifierExpression
                    ? identifierType(name, invocation.TargetObject) : memberType(owner, name);
                method = delegateType == null ? null : delegateType.GetMethod("Invoke");
            }
            return method == null ? null : method.ReturnType;
        }

        private Type binaryType(BinaryOperatorExpression b)
        {
            switch (b.Op)
            {
                // Comparisons, equality and the logical operators are bool without resolving
                // either operand.
                case BinaryOperatorType.Equality:
                case BinaryOperatorType.InEquality:
                case BinaryOperatorType.GreaterThan:
                case BinaryOperatorType.GreaterThanOrEqual:
                case BinaryOperatorType.LessThan:
                case BinaryOperatorType.LessThanOrEqual:
                case BinaryOperatorType.LogicalAnd:
                case BinaryOperatorType.LogicalOr:
                    return typeof(bool);
            }
            Type left = typeOf(b.Left);
            Type right = typeOf(b.Right);
            // An unresolved operand leaves the whole expression unresolved.
            if (left == null || right == null)
                return null;
            // Concatenation: with either side a string, + gives string, so "a" + 1 gives String.
            if (b.Op == BinaryOperatorType.Add && (left == typeof(string) || right == typeof(string)))
                return typeof(string);
            string opName;
            if (BinaryOperatorDictionary.TryGetValue(b.Op, out opName))
            {
                // Left is tried before right. A non-primitive, non-enum operand that declares a
                // public static two-parameter op_ method of that name gives that method's return
                // type. For example, decimal + decimal gives Decimal through op_Addition, since
                // decimal is not primitive.
                foreach (Type t in new[] { left, right })
                {
                    if (t.IsPrimitive || t.IsEnum)
                        continue;
                    MethodInfo op = t.GetMethods(BindingFlags.Public | BindingFlags.Static)
                        .FirstOrDefault(mi => mi.Name == opName && mi.GetParameters().Length == 2);
                    if (op != null)
                        return op.ReturnType;
                }
            }
            // Two bool operands of &, | or ^ give bool; an enum operand gives the enum type, so a
            // flags | flags expression keeps its enum.
            if (left == typeof(bool) && right == typeof(bool))
                return typeof(bool);
            if (left.IsEnum)
                return left;
            if (right.IsEnum)
                return right;
            return promote(left, right);
        }

        /// <summary>
        /// Ordered widest first, so the first type present among the operands is the result.
        /// </summary>
        private static readonly Type[] promotionOrder =
        {
            typeof(decimal), typeof(double), typeof(float), typeof(ulong), typeof(long), typeof(uint), typeof(int)
        };

        /// <summary>
        /// The type of a numeric operation on these operands: the wider of the two, at least int.
        /// </summary>
        private static Type promote(params Type[] operands)
        {
            // An unresolved operand gives no result.
            if (operands.Any(t => t == null))
                return null;
            // For example, int with long gives Int64, and float with double gives Double.
            foreach (Type wide in promotionOrder)
                if (operands.Contains(wide))
                    return wide;
            // With none of the listed types present, primitive non-bool operands such as byte,
            // short or char give int, so byte + byte is Int32. Any other operand gives null.
            foreach (Type t in operands)
                if (!(t.IsPrimitive && t != typeof(bool)))
                    return null;
            return typeof(int);
        }

        private static Type elementType(Type collection)
        {
            // An array gives its element type. Otherwise IEnumerable<T> itself, or the first such
            // interface the type implements, gives T; a type with neither gives null.
            if (collection.IsArray)
                return collection.GetElementType();
            Type enumerable = collection.IsGenericType && collection.GetGenericTypeDefinition() == typeof(IEnumerable<>)
                ? collection
                : collection.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return enumerable == null ? null : enumerable.GetGenericArguments()[0];
        }

        #endregion
    }
}
