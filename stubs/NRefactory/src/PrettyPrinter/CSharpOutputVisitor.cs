// Stand-in for the C# syntax-tree library (NRefactory 4 API): prints the current tree as C#.
// Null objects print nothing; parentheses are printed only where a ParenthesizedExpression is.
// With a SpecialNodesInserter installed, comments and directives are put back before the
// first node or token that followed them in the source.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using ICSharpCode.NRefactory.Ast;
using ICSharpCode.NRefactory.Visitors;
using AstAttribute = ICSharpCode.NRefactory.Ast.Attribute;

namespace ICSharpCode.NRefactory.PrettyPrinter
{
    public class CSharpOutputVisitor : AbstractAstVisitor
    {
        internal readonly OutputWriter w = new OutputWriter();
        internal SpecialNodesInserter inserter;

        /// <summary>The C# text printed so far.</summary>
        public string Text
        {
            get { return w.ToString(); }
        }

        #region helpers

        private void Flush(Location location)
        {
            if (inserter != null)
                inserter.Flush(location);
        }

        private void Begin(AbstractNode node)
        {
            if (node != null)
                Flush(node.StartLocation);
        }

        /// <summary>Starts a statement or member on its own line, after the specials before it.</summary>
        private void BeginLine(AbstractNode node)
        {
            w.EnsureLineStart();
            Begin(node);
            w.EnsureLineStart();
        }

        private void Print(INode node)
        {
            if (node != null)
                node.AcceptVisitor(this, null);
        }

        private static bool IsNullNode(INode node)
        {
            AbstractNode n = node as AbstractNode;
            return n == null || n.IsNullObject;
        }

        private void PrintList<T>(List<T> list, string separator) where T : INode
        {
            bool first = true;
            foreach (T node in list)
            {
                if (IsNullNode(node))
                    continue;
                if (!first)
                    w.Write(separator);
                first = false;
                Print(node);
            }
        }

        private void PrintMembers(AbstractNode container)
        {
            foreach (INode child in container.Children)
            {
                if (IsNullNode(child))
                    continue;
                w.EnsureLineStart();
                Print(child);
                w.EnsureLineStart();
            }
        }

        private void OpenBrace()
        {
            w.EnsureLineStart();
            w.Write("{");
            w.NewLine();
            w.Indent++;
        }

        private void CloseBrace(AbstractNode node)
        {
            w.EnsureLineStart();
            Flush(node.EndLocation);
            w.EnsureLineStart();
            w.Indent--;
            w.Write("}");
            w.NewLine();
        }

        private void PrintAttributes(List<AttributeSection> sections, bool inline)
        {
            foreach (AttributeSection section in sections)
            {
                if (IsNullNode(section))
                    continue;
                if (!inline)
                    w.EnsureLineStart();
                Print(section);
                if (inline)
                    w.Space();
                else
                    w.NewLine();
            }
        }

        private static readonly KeyValuePair<Modifiers, string>[] modifierWords =
        {
            new KeyValuePair<Modifiers, string>(Modifiers.New, "new"),
            new KeyValuePair<Modifiers, string>(Modifiers.Public, "public"),
            new KeyValuePair<Modifiers, string>(Modifiers.Protected, "protected"),
            new KeyValuePair<Modifiers, string>(Modifiers.Internal, "internal"),
            new KeyValuePair<Modifiers, string>(Modifiers.Private, "private"),
            new KeyValuePair<Modifiers, string>(Modifiers.Static, "static"),
            new KeyValuePair<Modifiers, string>(Modifiers.Abstract, "abstract"),
            new KeyValuePair<Modifiers, string>(Modifiers.Virtual, "virtual"),
            new KeyValuePair<Modifiers, string>(Modifiers.Sealed, "sealed"),
            new KeyValuePair<Modifiers, string>(Modifiers.Override, "override"),
            new KeyValuePair<Modifiers, string>(Modifiers.Readonly, "readonly"),
            new KeyValuePair<Modifiers, string>(Modifiers.Const, "const"),
            new KeyValuePair<Modifiers, string>(Modifiers.Volatile, "volatile"),
            new KeyValuePair<Modifiers, string>(Modifiers.Extern, "extern"),
            new KeyValuePair<Modifiers, string>(Modifiers.Unsafe, "unsafe"),
            new KeyValuePair<Modifiers, string>(Modifiers.Fixed, "fixed"),
            new KeyValuePair<Modifiers, string>(Modifiers.Async, "async"),
            new KeyValuePair<Modifiers, string>(Modifiers.Ref, "ref"),
            new KeyValuePair<Modifiers, string>(Modifiers.Partial, "partial"),
        };

        private void PrintModifiers(Modifiers modifiers)
        {
            foreach (KeyValuePair<Modifiers, string> pair in modifierWords)
            {
                if ((modifiers & pair.Key) != 0)
                {
                    w.Write(pair.Value);
                    w.Write(" ");
                }
            }
        }

        private void PrintTypeParameters(List<TemplateDefinition> templates)
        {
            if (templates.Count == 0)
                return;
            w.Write("<");
            bool first = true;
            foreach (TemplateDefinition t in templates)
            {
                if (IsNullNode(t))
                    continue;
                if (!first)
                    w.Write(", ");
                first = false;
                Begin(t);
                PrintAttributes(t.Attributes, true);
                if (!string.IsNullOrEmpty(t.variance))
                    w.Write(t.variance + " ");
                w.Write(t.Name);
            }
            w.Write(">");
        }

        private void PrintConstraints(List<TemplateDefinition> templates)
        {
            foreach (TemplateDefinition t in templates)
            {
                if (IsNullNode(t) || t.Bases.Count == 0)
                    continue;
                w.Write(" where " + t.Name + " : ");
                PrintList(t.Bases, ", ");
            }
        }

        private void PrintInterfacePrefix(List<InterfaceImplementation> implementations)
        {
            foreach (InterfaceImplementation i in implementations)
            {
                if (IsNullNode(i) || i.InterfaceType.IsNull)
                    continue;
                Print(i.InterfaceType);
                w.Write(".");
                break;
            }
        }

        private void PrintBody(BlockStatement body)
        {
            if (IsNullNode(body))
            {
                w.Write(";");
                w.NewLine();
            }
            else
                Print(body);
        }

        /// <summary>An embedded statement: a block on the next line, anything else indented.</summary>
        private void PrintEmbedded(Statement statement)
        {
            if (IsNullNode(statement))
            {
                w.Write(";");
                w.NewLine();
                return;
            }
            if (statement is BlockStatement)
            {
                Print(statement);
                return;
            }
            w.NewLine();
            w.Indent++;
            Print(statement);
            w.Indent--;
        }

        /// <summary>A statement inside for (...) or using (...): no semicolon, no line break.</summary>
        private void PrintInlineStatement(Statement statement)
        {
            if (IsNullNode(statement))
                return;
            LocalVariableDeclaration local = statement as LocalVariableDeclaration;
            ExpressionStatement expression = statement as ExpressionStatement;
            if (local != null)
            {
                Begin(local);
                PrintLocal(local);
            }
            else if (expression != null)
            {
                Begin(expression);
                Print(expression.Expression);
            }
            else
                Print(statement);
        }

        private void PrintLocal(LocalVariableDeclaration local)
        {
            PrintModifiers(local.Modifier);
            Print(local.TypeReference);
            w.Write(" ");
            PrintList(local.Variables, ", ");
        }

        private void PrintArguments(List<Expression> arguments)
        {
            w.Write("(");
            PrintList(arguments, ", ");
            w.Write(")");
        }

        /// <summary>Prints a general node: its own tokens with its children between them.</summary>
        private void PrintOwnText(AbstractNode node, OwnText own)
        {
            List<INode> children = node.Children;
            int last = own.Segments.Count - 1;
            for (int i = 0; i <= children.Count; i++)
            {
                if (i < children.Count)
                {
                    if (i < last)
                        PrintTokens(own.Segments[i]);
                }
                else
                    PrintTokens(own.Segments[last]);
                if (i < children.Count && !IsNullNode(children[i]))
                {
                    if (i < own.ChildLine.Count && own.ChildLine[i])
                        w.EnsureLineStart();
                    else if (i < own.ChildSpace.Count && own.ChildSpace[i])
                        w.Space();
                    Print(children[i]);
                }
            }
        }

        private void PrintTokens(List<TextToken> tokens)
        {
            foreach (TextToken token in tokens)
            {
                Flush(token.Start);
                if (token.LineBefore)
                    w.EnsureLineStart();
                else if (token.SpaceBefore)
                    w.Space();
                if (token.Text == "}" && w.Indent > 0)
                    w.Indent--;
                w.Write(token.Text);
                if (token.Text == "{")
                    w.Indent++;
            }
        }

        #endregion

        #region literals

        internal static string FormatValue(object value)
        {
            if (value == null)
                return "null";
            if (value is bool)
                return (bool)value ? "true" : "false";
            if (value is string)
                return QuoteString((string)value);
            if (value is char)
                return "'" + Escape(value.ToString(), '\'') + "'";
            IFormattable f = value as IFormattable;
            if (value is float)
                return FormatReal(((float)value).ToString("R", CultureInfo.InvariantCulture), "F");
            if (value is double)
                return FormatReal(((double)value).ToString("R", CultureInfo.InvariantCulture), "D");
            if (value is decimal)
                return ((decimal)value).ToString(CultureInfo.InvariantCulture) + "M";
            if (value is long)
                return ((long)value).ToString(CultureInfo.InvariantCulture) + "L";
            if (value is uint)
                return ((uint)value).ToString(CultureInfo.InvariantCulture) + "U";
            if (value is ulong)
                return ((ulong)value).ToString(CultureInfo.InvariantCulture) + "UL";
            if (f != null)
                return f.ToString(null, CultureInfo.InvariantCulture);
            return value.ToString();
        }

        private static string FormatReal(string text, string suffix)
        {
            if (text == "NaN" || text.Contains("Infinity"))
                return (suffix == "F" ? "float." : "double.") +
                    (text == "NaN" ? "NaN" : text.StartsWith("-") ? "NegativeInfinity" : "PositiveInfinity");
            return text + suffix;
        }

        private static string QuoteString(string s)
        {
            return "\"" + Escape(s, '"') + "\"";
        }

        private static string Escape(string s, char quote)
        {
            StringBuilder b = new StringBuilder();
            foreach (char c in s)
            {
                switch (c)
                {
                    case '\\': b.Append("\\\\"); break;
                    case '\0': b.Append("\\0"); break;
                    case '\a': b.Append("\\a"); break;
                    case '\b': b.Append("\\b"); break;
                    case '\f': b.Append("\\f"); break;
                    case '\n': b.Append("\\n"); break;
                    case '\r': b.Append("\\r"); break;
                    case '\t': b.Append("\\t"); break;
                    case '\v': b.Append("\\v"); break;
                    default:
                        if (c == quote)
                            b.Append('\\').Append(c);
                        else if (char.IsControl(c) || char.IsSurrogate(c))
                            b.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            b.Append(c);
                        break;
                }
            }
            return b.ToString();
        }

        private static string BinaryOperatorText(BinaryOperatorType op)
        {
            switch (op)
            {
                case BinaryOperatorType.Add: return "+";
                case BinaryOperatorType.Subtract: return "-";
                case BinaryOperatorType.Multiply: return "*";
                case BinaryOperatorType.Divide: return "/";
                case BinaryOperatorType.Modulus: return "%";
                case BinaryOperatorType.LogicalAnd: return "&&";
                case BinaryOperatorType.LogicalOr: return "||";
                case BinaryOperatorType.BitwiseAnd: return "&";
                case BinaryOperatorType.BitwiseOr: return "|";
                case BinaryOperatorType.ExclusiveOr: return "^";
                case BinaryOperatorType.Equality: return "==";
                case BinaryOperatorType.InEquality: return "!=";
                case BinaryOperatorType.GreaterThan: return ">";
                case BinaryOperatorType.GreaterThanOrEqual: return ">=";
                case BinaryOperatorType.LessThan: return "<";
                case BinaryOperatorType.LessThanOrEqual: return "<=";
                case BinaryOperatorType.ShiftLeft: return "<<";
                case BinaryOperatorType.ShiftRight: return ">>";
                case BinaryOperatorType.NullCoalescing: return "??";
                default: throw new InvalidOperationException("no C# operator for " + op);
            }
        }

        private static string AssignmentOperatorText(AssignmentOperatorType op)
        {
            switch (op)
            {
                case AssignmentOperatorType.Assign: return "=";
                case AssignmentOperatorType.Add: return "+=";
                case AssignmentOperatorType.Subtract: return "-=";
                case AssignmentOperatorType.Multiply: return "*=";
                case AssignmentOperatorType.Divide: return "/=";
                case AssignmentOperatorType.Modulus: return "%=";
                case AssignmentOperatorType.ShiftLeft: return "<<=";
                case AssignmentOperatorType.ShiftRight: return ">>=";
                case AssignmentOperatorType.BitwiseAnd: return "&=";
                case AssignmentOperatorType.BitwiseOr: return "|=";
                case AssignmentOperatorType.ExclusiveOr: return "^=";
                default: throw new InvalidOperationException("no C# operator for " + op);
            }
        }

        private static string UnaryOperatorText(UnaryOperatorType op)
        {
            switch (op)
            {
                case UnaryOperatorType.Not: return "!";
                case UnaryOperatorType.BitNot: return "~";
                case UnaryOperatorType.Minus: return "-";
                case UnaryOperatorType.Plus: return "+";
                case UnaryOperatorType.Increment:
                case UnaryOperatorType.PostIncrement: return "++";
                case UnaryOperatorType.Decrement:
                case UnaryOperatorType.PostDecrement: return "--";
                // Any operator not listed throws here, including the pointer operators, which
                // NRefactory 4 prints as * and &.
                default: throw new InvalidOperationException("no C# operator for " + op);
            }
        }

        #endregion

        #region declarations

        public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
        {
            PrintMembers(compilationUnit);
            w.EnsureLineStart();
            if (inserter != null)
                inserter.FlushAll();
            w.EnsureLineStart();
            return null;
        }

        public override object VisitUsing(Using @using, object data)
        {
            BeginLine(@using);
            if (@using.isGlobal)
                w.Write("global ");
            w.Write("using ");
            if (@using.isStatic)
                w.Write("static ");
            if (@using.Alias != null)
                w.Write(@using.Alias + " = ");
            w.Write(@using.Name + ";");
            w.NewLine();
            return null;
        }

        public override object VisitNamespaceDeclaration(NamespaceDeclaration namespaceDeclaration, object data)
        {
            BeginLine(namespaceDeclaration);
            w.Write("namespace " + namespaceDeclaration.Name);
            if (namespaceDeclaration.isFileScoped)
            {
                w.Write(";");
                w.NewLine();
                PrintMembers(namespaceDeclaration);
                return null;
            }
            OpenBrace();
            PrintMembers(namespaceDeclaration);
            CloseBrace(namespaceDeclaration);
            return null;
        }

        public override object VisitAttributeSection(AttributeSection attributeSection, object data)
        {
            Begin(attributeSection);
            w.Write("[");
            if (!string.IsNullOrEmpty(attributeSection.AttributeTarget))
                w.Write(attributeSection.AttributeTarget + ": ");
            PrintList(attributeSection.Attributes, ", ");
            w.Write("]");
            if (attributeSection.Parent is CompilationUnit || attributeSection.Parent is NamespaceDeclaration)
                w.NewLine();
            return null;
        }

        public override object VisitAttribute(AstAttribute attribute, object data)
        {
            Begin(attribute);
            w.Write(attribute.Name);
            if (attribute.hasArgumentList || attribute.Arguments.Count > 0)
                PrintArguments(attribute.Arguments);
            return null;
        }

        public override object VisitTemplateDefinition(TemplateDefinition templateDefinition, object data)
        {
            Begin(templateDefinition);
            w.Write(templateDefinition.Name);
            return null;
        }

        public override object VisitTypeDeclaration(TypeDeclaration typeDeclaration, object data)
        {
            BeginLine(typeDeclaration);
            PrintAttributes(typeDeclaration.Attributes, false);
            PrintModifiers(typeDeclaration.Modifier);
            switch (typeDeclaration.Type)
            {
                case ClassType.Struct: w.Write("struct "); break;
                case ClassType.Interface: w.Write("interface "); break;
                case ClassType.Enum: w.Write("enum "); break;
                default: w.Write("class "); break;
            }
            w.Write(typeDeclaration.Name);
            PrintTypeParameters(typeDeclaration.Templates);
            if (typeDeclaration.BaseTypes.Count > 0)
            {
                w.Write(" : ");
                PrintList(typeDeclaration.BaseTypes, ", ");
            }
            PrintConstraints(typeDeclaration.Templates);
            OpenBrace();
            if (typeDeclaration.Type == ClassType.Enum)
            {
                List<INode> members = typeDeclaration.Children.FindAll(n => !IsNullNode(n));
                for (int i = 0; i < members.Count; i++)
                {
                    w.EnsureLineStart();
                    Print(members[i]);
                    if (i < members.Count - 1)
                        w.Write(",");
                }
            }
            else
                PrintMembers(typeDeclaration);
            CloseBrace(typeDeclaration);
            return null;
        }

        public override object VisitInterfaceImplementation(InterfaceImplementation interfaceImplementation, object data)
        {
            Print(interfaceImplementation.InterfaceType);
            w.Write("." + interfaceImplementation.MemberName);
            return null;
        }

        public override object VisitMethodDeclaration(MethodDeclaration methodDeclaration, object data)
        {
            w.EnsureLineStart();
            if (methodDeclaration.StartLocation.IsEmpty)
                Flush(methodDeclaration.Attributes.Count > 0 ? methodDeclaration.Attributes[0].StartLocation : methodDeclaration.TypeReference.StartLocation);
            else
                Begin(methodDeclaration);
            w.EnsureLineStart();
            PrintAttributes(methodDeclaration.Attributes, false);
            PrintModifiers(methodDeclaration.Modifier);
            Print(methodDeclaration.TypeReference);
            w.Write(" ");
            PrintInterfacePrefix(methodDeclaration.InterfaceImplementations);
            w.Write(methodDeclaration.Name);
            PrintTypeParameters(methodDeclaration.Templates);
            w.Write("(");
            PrintList(methodDeclaration.Parameters, ", ");
            w.Write(")");
            PrintConstraints(methodDeclaration.Templates);
            PrintBody(methodDeclaration.Body);
            return null;
        }

        public override object VisitConstructorInitializer(ConstructorInitializer constructorInitializer, object data)
        {
            if (constructorInitializer.ConstructorInitializerType == ConstructorInitializerType.None)
                return null;
            Begin(constructorInitializer);
            w.Write(constructorInitializer.ConstructorInitializerType == ConstructorInitializerType.This ? "this" : "base");
            PrintArguments(constructorInitializer.Arguments);
            return null;
        }

        public override object VisitConstructorDeclaration(ConstructorDeclaration constructorDeclaration, object data)
        {
            BeginLine(constructorDeclaration);
            PrintAttributes(constructorDeclaration.Attributes, false);
            PrintModifiers(constructorDeclaration.Modifier);
            w.Write(constructorDeclaration.Name + "(");
            PrintList(constructorDeclaration.Parameters, ", ");
            w.Write(")");
            ConstructorInitializer initializer = constructorDeclaration.ConstructorInitializer;
            if (!IsNullNode(initializer) && initializer.ConstructorInitializerType != ConstructorInitializerType.None)
            {
                w.Write(" : ");
                Print(initializer);
            }
            PrintBody(constructorDeclaration.Body);
            return null;
        }

        public override object VisitFieldDeclaration(FieldDeclaration fieldDeclaration, object data)
        {
            BeginLine(fieldDeclaration);
            PrintAttributes(fieldDeclaration.Attributes, false);
            PrintModifiers(fieldDeclaration.Modifier);
            Print(fieldDeclaration.TypeReference);
            w.Write(" ");
            PrintList(fieldDeclaration.Fields, ", ");
            w.Write(";");
            w.NewLine();
            return null;
        }

        public override object VisitVariableDeclaration(VariableDeclaration variableDeclaration, object data)
        {
            Begin(variableDeclaration);
            w.Write(variableDeclaration.Name);
            if (!IsNullNode(variableDeclaration.Initializer))
            {
                w.Write(" = ");
                Print(variableDeclaration.Initializer);
            }
            return null;
        }

        public override object VisitPropertyDeclaration(PropertyDeclaration propertyDeclaration, object data)
        {
            BeginLine(propertyDeclaration);
            PrintAttributes(propertyDeclaration.Attributes, false);
            PrintModifiers(propertyDeclaration.Modifier);
            Print(propertyDeclaration.TypeReference);
            w.Write(" ");
            PrintInterfacePrefix(propertyDeclaration.InterfaceImplementations);
            w.Write(propertyDeclaration.Name);
            OpenBrace();
            Print(propertyDeclaration.GetRegion);
            Print(propertyDeclaration.SetRegion);
            w.EnsureLineStart();
            Flush(propertyDeclaration.EndLocation);
            w.EnsureLineStart();
            w.Indent--;
            w.Write("}");
            if (!IsNullNode(propertyDeclaration.Initializer))
            {
                w.Write(" = ");
                Print(propertyDeclaration.Initializer);
                w.Write(";");
            }
            w.NewLine();
            return null;
        }

        private void PrintAccessor(AbstractNode region, List<AttributeSection> attributes, Modifiers modifiers, string keyword, BlockStatement block)
        {
            BeginLine(region);
            PrintAttributes(attributes, false);
            PrintModifiers(modifiers);
            w.Write(keyword);
            PrintBody(block);
        }

        public override object VisitPropertyGetRegion(PropertyGetRegion propertyGetRegion, object data)
        {
            PrintAccessor(propertyGetRegion, propertyGetRegion.Attributes, propertyGetRegion.Modifier, "get", propertyGetRegion.Block);
            return null;
        }

        public override object VisitPropertySetRegion(PropertySetRegion propertySetRegion, object data)
        {
            PrintAccessor(propertySetRegion, propertySetRegion.Attributes, propertySetRegion.Modifier, propertySetRegion.isInit ? "init" : "set", propertySetRegion.Block);
            return null;
        }

        public override object VisitEventDeclaration(EventDeclaration eventDeclaration, object data)
        {
            BeginLine(eventDeclaration);
            PrintAttributes(eventDeclaration.Attributes, false);
            PrintModifiers(eventDeclaration.Modifier);
            w.Write("event ");
            Print(eventDeclaration.TypeReference);
            w.Write(" ");
            PrintInterfacePrefix(eventDeclaration.InterfaceImplementations);
            w.Write(eventDeclaration.Name);
            if (eventDeclaration.HasAddRegion || eventDeclaration.HasRemoveRegion)
            {
                OpenBrace();
                Print(eventDeclaration.AddRegion);
                Print(eventDeclaration.RemoveRegion);
                CloseBrace(eventDeclaration);
                return null;
            }
            if (!IsNullNode(eventDeclaration.Initializer))
            {
                w.Write(" = ");
                Print(eventDeclaration.Initializer);
            }
            w.Write(";");
            w.NewLine();
            return null;
        }

        public override object VisitEventAddRegion(EventAddRegion eventAddRegion, object data)
        {
            PrintAccessor(eventAddRegion, eventAddRegion.Attributes, Modifiers.None, "add", eventAddRegion.Block);
            return null;
        }

        public override object VisitEventRemoveRegion(EventRemoveRegion eventRemoveRegion, object data)
        {
            PrintAccessor(eventRemoveRegion, eventRemoveRegion.Attributes, Modifiers.None, "remove", eventRemoveRegion.Block);
            return null;
        }

        public override object VisitDelegateDeclaration(DelegateDeclaration delegateDeclaration, object data)
        {
            BeginLine(delegateDeclaration);
            PrintAttributes(delegateDeclaration.Attributes, false);
            PrintModifiers(delegateDeclaration.Modifier);
            w.Write("delegate ");
            Print(delegateDeclaration.ReturnType);
            w.Write(" " + delegateDeclaration.Name);
            PrintTypeParameters(delegateDeclaration.Templates);
            w.Write("(");
            PrintList(delegateDeclaration.Parameters, ", ");
            w.Write(")");
            PrintConstraints(delegateDeclaration.Templates);
            w.Write(";");
            w.NewLine();
            return null;
        }

        public override object VisitParameterDeclarationExpression(ParameterDeclarationExpression parameterDeclarationExpression, object data)
        {
            Begin(parameterDeclarationExpression);
            PrintAttributes(parameterDeclarationExpression.Attributes, true);
            ParameterModifiers m = parameterDeclarationExpression.ParamModifier;
            if ((m & ParameterModifiers.This) != 0) w.Write("this ");
            if ((m & ParameterModifiers.Params) != 0) w.Write("params ");
            if ((m & ParameterModifiers.Ref) != 0) w.Write("ref ");
            if ((m & ParameterModifiers.Out) != 0) w.Write("out ");
            if ((m & ParameterModifiers.In) != 0) w.Write("in ");
            if (!IsNullNode(parameterDeclarationExpression.TypeReference))
            {
                Print(parameterDeclarationExpression.TypeReference);
                w.Write(" ");
            }
            w.Write(parameterDeclarationExpression.ParameterName);
            if (!IsNullNode(parameterDeclarationExpression.DefaultValue))
            {
                w.Write(" = ");
                Print(parameterDeclarationExpression.DefaultValue);
            }
            return null;
        }

        public override object VisitTypeReference(TypeReference typeReference, object data)
        {
            Begin(typeReference);
            string keyword = TypeReference.GetKeyword(typeReference.Type);
            if (typeReference.isNullableShorthand && typeReference.GenericTypes.Count == 1)
            {
                Print(typeReference.GenericTypes[0]);
                w.Write("?");
            }
            else
            {
                w.Write(keyword ?? typeReference.Type);
                if (typeReference.GenericTypes.Count > 0)
                {
                    w.Write("<");
                    for (int i = 0; i < typeReference.GenericTypes.Count; i++)
                    {
                        if (i > 0)
                            w.Write(", ");
                        Print(typeReference.GenericTypes[i]);
                    }
                    w.Write(">");
                }
            }
            StringBuilder suffix = new StringBuilder();
            typeReference.AppendRanks(suffix);
            if (suffix.Length > 0)
                w.Write(suffix.ToString());
            return null;
        }

        #endregion

        #region statements

        public override object VisitBlockStatement(BlockStatement blockStatement, object data)
        {
            w.EnsureLineStart();
            Begin(blockStatement);
            OpenBrace();
            foreach (INode child in blockStatement.Children)
            {
                if (IsNullNode(child))
                    continue;
                Print(child);
                w.EnsureLineStart();
            }
            CloseBrace(blockStatement);
            return null;
        }

        public override object VisitExpressionStatement(ExpressionStatement expressionStatement, object data)
        {
            BeginLine(expressionStatement);
            Print(expressionStatement.Expression);
            w.Write(";");
            w.NewLine();
            return null;
        }

        public override object VisitLocalVariableDeclaration(LocalVariableDeclaration localVariableDeclaration, object data)
        {
            BeginLine(localVariableDeclaration);
            PrintLocal(localVariableDeclaration);
            w.Write(";");
            w.NewLine();
            return null;
        }

        public override object VisitReturnStatement(ReturnStatement returnStatement, object data)
        {
            return PrintKeywordStatement(returnStatement, "return", returnStatement.Expression);
        }

        public override object VisitThrowStatement(ThrowStatement throwStatement, object data)
        {
            return PrintKeywordStatement(throwStatement, "throw", throwStatement.Expression);
        }

        /// <summary>
        /// "keyword;" or "keyword expression;" on a line of its own.
        /// </summary>
        private object PrintKeywordStatement(Statement statement, string keyword, Expression expression)
        {
            BeginLine(statement);
            w.Write(keyword);
            if (!IsNullNode(expression))
            {
                w.Write(" ");
                Print(expression);
            }
            w.Write(";");
            w.NewLine();
            return null;
        }

        public override object VisitIfElseStatement(IfElseStatement ifElseStatement, object data)
        {
            BeginLine(ifElseStatement);
            PrintIf(ifElseStatement);
            return null;
        }

        private void PrintIf(IfElseStatement ifElseStatement)
        {
            w.Write("if (");
            Print(ifElseStatement.Condition);
            w.Write(")");
            PrintEmbedded(ifElseStatement.TrueStatement);
            Statement falseStatement = ifElseStatement.FalseStatement;
            if (IsNullNode(falseStatement))
                return;
            w.EnsureLineStart();
            w.Write("else");
            IfElseStatement elseIf = falseStatement as IfElseStatement;
            if (elseIf != null)
            {
                w.Write(" ");
                Begin(elseIf);
                PrintIf(elseIf);
            }
            else
                PrintEmbedded(falseStatement);
        }

        public override object VisitForStatement(ForStatement forStatement, object data)
        {
            BeginLine(forStatement);
            w.Write("for (");
            bool first = true;
            foreach (Statement s in forStatement.Initializers)
            {
                if (IsNullNode(s))
                    continue;
                if (!first)
                    w.Write(", ");
                first = false;
                PrintInlineStatement(s);
            }
            w.Write("; ");
            if (forStatement.Condition != null && !forStatement.Condition.IsNull)
                Print(forStatement.Condition);
            w.Write("; ");
            first = true;
            foreach (Statement s in forStatement.Iterator)
            {
                if (IsNullNode(s))
                    continue;
                if (!first)
                    w.Write(", ");
                first = false;
                PrintInlineStatement(s);
            }
            w.Write(")");
            PrintEmbedded(forStatement.EmbeddedStatement);
            return null;
        }

        public override object VisitDoLoopStatement(DoLoopStatement doLoopStatement, object data)
        {
            BeginLine(doLoopStatement);
            if (doLoopStatement.ConditionPosition == ConditionPosition.End)
            {
                w.Write("do");
                PrintEmbedded(doLoopStatement.EmbeddedStatement);
                w.EnsureLineStart();
                w.Write("while (");
                Print(doLoopStatement.Condition);
                w.Write(");");
                w.NewLine();
                return null;
            }
            w.Write("while (");
            Print(doLoopStatement.Condition);
            w.Write(")");
            PrintEmbedded(doLoopStatement.EmbeddedStatement);
            return null;
        }

        public override object VisitForeachStatement(ForeachStatement foreachStatement, object data)
        {
            BeginLine(foreachStatement);
            w.Write("foreach (");
            Print(foreachStatement.TypeReference);
            w.Write(" " + foreachStatement.VariableName + " in ");
            Print(foreachStatement.Expression);
            w.Write(")");
            PrintEmbedded(foreachStatement.EmbeddedStatement);
            return null;
        }

        public override object VisitUsingStatement(UsingStatement usingStatement, object data)
        {
            BeginLine(usingStatement);
            w.Write("using (");
            PrintInlineStatement(usingStatement.ResourceAcquisition);
            w.Write(")");
            PrintEmbedded(usingStatement.EmbeddedStatement);
            return null;
        }

        public override object VisitTryCatchStatement(TryCatchStatement tryCatchStatement, object data)
        {
            BeginLine(tryCatchStatement);
            w.Write("try");
            PrintEmbedded(tryCatchStatement.StatementBlock);
            foreach (CatchClause c in tryCatchStatement.CatchClauses)
            {
                if (!IsNullNode(c))
                    Print(c);
            }
            if (!IsNullNode(tryCatchStatement.FinallyBlock))
            {
                w.EnsureLineStart();
                w.Write("finally");
                PrintEmbedded(tryCatchStatement.FinallyBlock);
            }
            return null;
        }

        public override object VisitCatchClause(CatchClause catchClause, object data)
        {
            BeginLine(catchClause);
            w.Write("catch");
            if (!IsNullNode(catchClause.TypeReference))
            {
                w.Write(" (");
                Print(catchClause.TypeReference);
                if (!string.IsNullOrEmpty(catchClause.VariableName))
                    w.Write(" " + catchClause.VariableName);
                w.Write(")");
            }
            if (!IsNullNode(catchClause.Condition))
            {
                w.Write(" when (");
                Print(catchClause.Condition);
                w.Write(")");
            }
            PrintEmbedded(catchClause.StatementBlock);
            return null;
        }

        #endregion

        #region expressions

        public override object VisitAssignmentExpression(AssignmentExpression assignmentExpression, object data)
        {
            Begin(assignmentExpression);
            Print(assignmentExpression.Left);
            w.Write(" " + AssignmentOperatorText(assignmentExpression.Op) + " ");
            Print(assignmentExpression.Right);
            return null;
        }

        public override object VisitBinaryOperatorExpression(BinaryOperatorExpression binaryOperatorExpression, object data)
        {
            Begin(binaryOperatorExpression);
            Print(binaryOperatorExpression.Left);
            w.Write(" " + BinaryOperatorText(binaryOperatorExpression.Op) + " ");
            Print(binaryOperatorExpression.Right);
            return null;
        }

        public override object VisitUnaryOperatorExpression(UnaryOperatorExpression unaryOperatorExpression, object data)
        {
            Begin(unaryOperatorExpression);
            UnaryOperatorType op = unaryOperatorExpression.Op;
            if (op == UnaryOperatorType.PostIncrement || op == UnaryOperatorType.PostDecrement)
            {
                Print(unaryOperatorExpression.Expression);
                w.Write(UnaryOperatorText(op));
            }
            else
            {
                w.Write(UnaryOperatorText(op));
                Print(unaryOperatorExpression.Expression);
            }
            return null;
        }

        public override object VisitPrimitiveExpression(PrimitiveExpression primitiveExpression, object data)
        {
            Begin(primitiveExpression);
            if (!string.IsNullOrEmpty(primitiveExpression.StringValue) && Equals(primitiveExpression.Value, primitiveExpression.valueOfString))
                w.Write(primitiveExpression.StringValue);
            else
                w.Write(FormatValue(primitiveExpression.Value));
            return null;
        }

        private void PrintTypeArguments(List<TypeReference> typeArguments)
        {
            if (typeArguments.Count == 0)
                return;
            w.Write("<");
            PrintList(typeArguments, ", ");
            w.Write(">");
        }

        public override object VisitIdentifierExpression(IdentifierExpression identifierExpression, object data)
        {
            Begin(identifierExpression);
            w.Write(identifierExpression.Identifier);
            PrintTypeArguments(identifierExpression.TypeArguments);
            return null;
        }

        public override object VisitMemberReferenceExpression(MemberReferenceExpression memberReferenceExpression, object data)
        {
            Begin(memberReferenceExpression);
            if (!IsNullNode(memberReferenceExpression.TargetObject))
            {
                Print(memberReferenceExpression.TargetObject);
                w.Write(".");
            }
            w.Write(memberReferenceExpression.FieldName);
            PrintTypeArguments(memberReferenceExpression.TypeArguments);
            return null;
        }

        public override object VisitInvocationExpression(InvocationExpression invocationExpression, object data)
        {
            Begin(invocationExpression);
            Print(invocationExpression.TargetObject);
            PrintArguments(invocationExpression.Arguments);
            return null;
        }

        public override object VisitParenthesizedExpression(ParenthesizedExpression parenthesizedExpression, object data)
        {
            Begin(parenthesizedExpression);
            w.Write("(");
            Print(parenthesizedExpression.Expression);
            w.Write(")");
            return null;
        }

        public override object VisitCastExpression(CastExpression castExpression, object data)
        {
            Begin(castExpression);
            if (castExpression.CastType == CastType.TryCast)
            {
                Print(castExpression.Expression);
                w.Write(" as ");
                Print(castExpression.CastTo);
                return null;
            }
            w.Write("(");
            Print(castExpression.CastTo);
            w.Write(")");
            Print(castExpression.Expression);
            return null;
        }

        public override object VisitObjectCreateExpression(ObjectCreateExpression objectCreateExpression, object data)
        {
            Begin(objectCreateExpression);
            w.Write("new ");
            Print(objectCreateExpression.CreateType);
            PrintArguments(objectCreateExpression.Parameters);
            if (!IsNullNode(objectCreateExpression.ObjectInitializer))
            {
                w.Write(" ");
                Print(objectCreateExpression.ObjectInitializer);
            }
            return null;
        }

        public override object VisitTypeReferenceExpression(TypeReferenceExpression typeReferenceExpression, object data)
        {
            Begin(typeReferenceExpression);
            Print(typeReferenceExpression.TypeReference);
            return null;
        }

        public override object VisitLambdaExpression(LambdaExpression lambdaExpression, object data)
        {
            Begin(lambdaExpression);
            if (lambdaExpression.isAsync)
                w.Write("async ");
            List<ParameterDeclarationExpression> parameters = lambdaExpression.Parameters;
            bool bare = !lambdaExpression.hasParentheses && parameters.Count == 1 && parameters[0].TypeReference.IsNull
                && parameters[0].ParamModifier == ParameterModifiers.None && parameters[0].Attributes.Count == 0;
            if (bare)
                Print(parameters[0]);
            else
            {
                w.Write("(");
                PrintList(parameters, ", ");
                w.Write(")");
            }
            w.Write(" => ");
            if (!IsNullNode(lambdaExpression.StatementBody))
                Print(lambdaExpression.StatementBody);
            else
                Print(lambdaExpression.ExpressionBody);
            return null;
        }

        public override object VisitBaseReferenceExpression(BaseReferenceExpression baseReferenceExpression, object data)
        {
            Begin(baseReferenceExpression);
            w.Write("base");
            return null;
        }

        public override object VisitThisReferenceExpression(ThisReferenceExpression thisReferenceExpression, object data)
        {
            Begin(thisReferenceExpression);
            w.Write("this");
            return null;
        }

        #endregion

        #region general nodes

        public override object VisitOtherNode(OtherNode otherNode, object data)
        {
            Begin(otherNode);
            PrintOwnText(otherNode, otherNode.text);
            return null;
        }

        public override object VisitOtherStatement(OtherStatement otherStatement, object data)
        {
            BeginLine(otherStatement);
            PrintOwnText(otherStatement, otherStatement.text);
            w.EnsureLineStart();
            return null;
        }

        public override object VisitOtherExpression(OtherExpression otherExpression, object data)
        {
            Begin(otherExpression);
            PrintOwnText(otherExpression, otherExpression.text);
            return null;
        }

        #endregion
    }

    /// <summary>
    /// The text being printed: indents lines and keeps tokens apart (a - -b, never a --b).
    /// </summary>
    internal sealed class OutputWriter
    {
        private readonly StringBuilder b = new StringBuilder();
        private bool lineStart = true;
        private int indent;

        public int Indent
        {
            get { return indent; }
            set { indent = value < 0 ? 0 : value; }
        }

        public bool AtLineStart { get { return lineStart; } }

        public void Write(string s)
        {
            if (string.IsNullOrEmpty(s))
                return;
            if (lineStart)
            {
                s = s.TrimStart(' ');
                if (s.Length == 0)
                    return;
                // Each indent level is four spaces here, while NRefactory 4 by default indents
                // with tab characters, as set in its PrettyPrintOptions.
                b.Append(' ', indent * 4);
            }
            else if (b.Length > 0 && NeedsSpace(b[b.Length - 1], s[0]))
                b.Append(' ');
            b.Append(s);
            lineStart = s[s.Length - 1] == '\n';
        }

        /// <summary>Text written as it is (inactive source text), starting on its own line.</summary>
        public void WriteRaw(string s)
        {
            if (string.IsNullOrEmpty(s))
                return;
            EnsureLineStart();
            b.Append(s);
            lineStart = s[s.Length - 1] == '\n';
        }

        public void Space()
        {
            if (!lineStart && b.Length > 0 && b[b.Length - 1] != ' ')
                b.Append(' ');
        }

        public void NewLine()
        {
            while (b.Length > 0 && b[b.Length - 1] == ' ')
                b.Length--;
            b.Append("\r\n");
            lineStart = true;
        }

        public void EnsureLineStart()
        {
            if (!lineStart)
                NewLine();
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '@';
        }

        private static bool NeedsSpace(char last, char next)
        {
            if (IsWordChar(last) && IsWordChar(next))
                return true;
            if (last == next && "+-&|=<>:?".IndexOf(last) >= 0)
                return true;
            if (last == '/' && (next == '/' || next == '*'))
                return true;
            return false;
        }

        public override string ToString()
        {
            return b.ToString();
        }
    }
}
