// Stand-in for the C# syntax-tree library (NRefactory 4 API): turns a Roslyn syntax tree into
// the nodes of this library. Constructs the callers name get their own nodes; other syntax
// becomes a general node (OtherNode, OtherStatement, OtherExpression) keeping its own tokens,
// with its sub-expressions, statements, types and members as child nodes.
using System.Collections.Generic;
using System.Text;
using ICSharpCode.NRefactory.Ast;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Text;
using AstAttribute = ICSharpCode.NRefactory.Ast.Attribute;

namespace ICSharpCode.NRefactory.Parser
{
    internal sealed class RoslynConverter
    {
        /// <summary>Thrown where a construct does not fit its node; the caller makes a general node.</summary>
        private sealed class Unsupported : System.Exception
        {
        }

        private readonly SourceText text;
        private readonly CompilationUnitSyntax root;

        public RoslynConverter(SyntaxTree tree)
        {
            text = tree.GetText();
            root = (CompilationUnitSyntax)tree.GetRoot();
        }

        #region positions

        private Location Loc(int position)
        {
            LinePosition lp = text.Lines.GetLinePosition(position);
            return new Location(lp.Character + 1, lp.Line + 1);
        }

        private T At<T>(T node, SyntaxNode syntax) where T : AbstractNode
        {
            if (node != null && !node.IsNullObject && syntax != null)
            {
                node.StartLocation = Loc(syntax.SpanStart);
                node.EndLocation = Loc(syntax.Span.End);
            }
            return node;
        }

        #endregion

        #region specials

        public List<ISpecial> CollectSpecials()
        {
            List<ISpecial> list = new List<ISpecial>();
            foreach (SyntaxTrivia trivia in root.DescendantTrivia(null, false))
            {
                Location start = Loc(trivia.SpanStart);
                Location end = Loc(trivia.Span.End);
                switch (trivia.Kind())
                {
                    case SyntaxKind.SingleLineCommentTrivia:
                        list.Add(new Comment(CommentType.SingleLine, trivia.ToString(), start, end));
                        break;
                    case SyntaxKind.MultiLineCommentTrivia:
                        list.Add(new Comment(CommentType.Block, trivia.ToString(), start, end));
                        break;
                    // Roslyn makes one trivia of a run of consecutive /// lines, so the whole run
                    // becomes one Documentation comment here. NRefactory 4's lexer gives one
                    // comment per line.
                    case SyntaxKind.SingleLineDocumentationCommentTrivia:
                    case SyntaxKind.MultiLineDocumentationCommentTrivia:
                        list.Add(new Comment(CommentType.Documentation, DocumentationText(trivia.ToFullString()), start, end));
                        break;
                    case SyntaxKind.DisabledTextTrivia:
                        list.Add(new PreprocessingDirective("", trivia.ToFullString(), start, end));
                        break;
                    default:
                        if (trivia.IsDirective)
                        {
                            string line = trivia.ToFullString().Trim();
                            int space = 0;
                            while (space < line.Length && !char.IsWhiteSpace(line[space]))
                                space++;
                            list.Add(new PreprocessingDirective(line.Substring(0, space), line.Substring(space).Trim(), start, end));
                        }
                        break;
                }
            }
            return list;
        }

        /// <summary>The lines of a documentation comment, each trimmed, joined with line breaks.</summary>
        private static string DocumentationText(string full)
        {
            List<string> lines = new List<string>();
            foreach (string line in full.Split('\n'))
            {
                string l = line.Trim();
                if (l.Length > 0)
                    lines.Add(l);
            }
            return string.Join("\n", lines.ToArray());
        }

        #endregion

        #region compilation unit and members

        public CompilationUnit ConvertCompilationUnit()
        {
            CompilationUnit unit = At(new CompilationUnit(), root);
            foreach (ExternAliasDirectiveSyntax e in root.Externs)
                unit.AddChild(GeneralNode(e));
            // Each directive goes into the unit as a Using node of its own. NRefactory 4 wraps the
            // Using of each directive in a UsingDeclaration node.
            foreach (UsingDirectiveSyntax u in root.Usings)
                unit.AddChild(ConvertUsing(u));
            foreach (AttributeListSyntax a in root.AttributeLists)
                unit.AddChild(ConvertTopAttributeSection(a));
            foreach (MemberDeclarationSyntax m in root.Members)
                AddMembers(unit, m);
            return unit;
        }

        private AbstractNode ConvertTopAttributeSection(AttributeListSyntax a)
        {
            try
            {
                return ConvertAttributeSection(a);
            }
            catch (System.Exception)
            {
                return GeneralNode(a);
            }
        }

        private AbstractNode ConvertUsing(UsingDirectiveSyntax u)
        {
            if (u.NamespaceOrType == null || u.NamespaceOrType.IsMissing)
                return GeneralNode(u);
            Using node = new Using(CompactText(u.NamespaceOrType), u.Alias == null ? null : u.Alias.Name.Identifier.Text);
            node.isStatic = u.StaticKeyword.IsKind(SyntaxKind.StaticKeyword);
            node.isGlobal = u.GlobalKeyword.IsKind(SyntaxKind.GlobalKeyword);
            return At(node, u);
        }

        private void AddMembers(AbstractNode parent, MemberDeclarationSyntax m)
        {
            foreach (AbstractNode node in ConvertMember(m))
                parent.AddChild(node);
        }

        private List<AbstractNode> ConvertMember(MemberDeclarationSyntax m)
        {
            try
            {
                return ConvertMemberCore(m);
            }
            catch (System.Exception)
            {
                // Unsupported, or a shape only broken source has: the member keeps its own text
                return new List<AbstractNode> { GeneralNode(m) };
            }
        }

        /// <summary>
        /// Operators, conversion operators and destructors reach the final throw and become general
        /// OtherNode members in this stub. NRefactory 4 gives them their own nodes, such as
        /// OperatorDeclaration and DestructorDeclaration.
        /// </summary>
        private List<AbstractNode> ConvertMemberCore(MemberDeclarationSyntax m)
        {
            List<AbstractNode> result = new List<AbstractNode>();
            if (m is BaseNamespaceDeclarationSyntax)
            {
                BaseNamespaceDeclarationSyntax ns = (BaseNamespaceDeclarationSyntax)m;
                NamespaceDeclaration node = new NamespaceDeclaration(CompactText(ns.Name));
                node.isFileScoped = ns is FileScopedNamespaceDeclarationSyntax;
                if (ns.AttributeLists.Count > 0 || ns.Modifiers.Count > 0)
                    throw new Unsupported();
                foreach (ExternAliasDirectiveSyntax e in ns.Externs)
                    node.AddChild(GeneralNode(e));
                foreach (UsingDirectiveSyntax u in ns.Usings)
                    node.AddChild(ConvertUsing(u));
                foreach (MemberDeclarationSyntax member in ns.Members)
                    AddMembers(node, member);
                result.Add(At(node, m));
            }
            else if (m is EnumDeclarationSyntax)
            {
                EnumDeclarationSyntax e = (EnumDeclarationSyntax)m;
                TypeDeclaration node = new TypeDeclaration(ConvertModifiers(e.Modifiers), ConvertAttributes(e.AttributeLists));
                node.Type = ClassType.Enum;
                node.Name = e.Identifier.Text;
                if (e.BaseList != null)
                    foreach (BaseTypeSyntax b in e.BaseList.Types)
                        node.BaseTypes.Add(ConvertType(b.Type));
                // Enum members become general OtherNode children here. NRefactory 4 gives each one
                // a FieldDeclaration inside the enum's TypeDeclaration.
                foreach (EnumMemberDeclarationSyntax member in e.Members)
                    node.AddChild(GeneralNode(member));
                result.Add(At(node, m));
            }
            else if (m is ClassDeclarationSyntax || m is StructDeclarationSyntax || m is InterfaceDeclarationSyntax)
            {
                TypeDeclarationSyntax t = (TypeDeclarationSyntax)m;
                foreach (SyntaxNode child in t.ChildNodes())
                    if (child is ParameterListSyntax)
                        throw new Unsupported();
                TypeDeclaration node = new TypeDeclaration(ConvertModifiers(t.Modifiers), ConvertAttributes(t.AttributeLists));
                node.Type = m is ClassDeclarationSyntax ? ClassType.Class : m is StructDeclarationSyntax ? ClassType.Struct : ClassType.Interface;
                node.Name = t.Identifier.Text;
                node.Templates = ConvertTypeParameters(t.TypeParameterList, t.ConstraintClauses);
                if (t.BaseList != null)
                    foreach (BaseTypeSyntax b in t.BaseList.Types)
                    {
                        if (!(b is SimpleBaseTypeSyntax))
                            throw new Unsupported();
                        node.BaseTypes.Add(ConvertType(b.Type));
                    }
                foreach (MemberDeclarationSyntax member in t.Members)
                    AddMembers(node, member);
                result.Add(At(node, m));
            }
            else if (m is MethodDeclarationSyntax)
            {
                MethodDeclarationSyntax md = (MethodDeclarationSyntax)m;
                MethodDeclaration node = new MethodDeclaration();
                node.Attributes = ConvertAttributes(md.AttributeLists);
                node.Modifier = ConvertModifiers(md.Modifiers);
                node.TypeReference = ConvertType(md.ReturnType);
                if (md.ExplicitInterfaceSpecifier != null)
                    node.InterfaceImplementations.Add(At(new InterfaceImplementation(ConvertType(md.ExplicitInterfaceSpecifier.Name), md.Identifier.Text), md.ExplicitInterfaceSpecifier));
                node.Name = md.Identifier.Text;
                node.Templates = ConvertTypeParameters(md.TypeParameterList, md.ConstraintClauses);
                node.Parameters = ConvertParameters(md.ParameterList);
                node.Body = ConvertBody(md.Body, md.ExpressionBody, ReturnsValue(md));
                result.Add(At(node, m));
            }
            else if (m is ConstructorDeclarationSyntax)
            {
                ConstructorDeclarationSyntax cd = (ConstructorDeclarationSyntax)m;
                ConstructorDeclaration node = new ConstructorDeclaration(cd.Identifier.Text, ConvertModifiers(cd.Modifiers),
                    ConvertParameters(cd.ParameterList), ConvertAttributes(cd.AttributeLists));
                if (cd.Initializer != null)
                {
                    ConstructorInitializer init = new ConstructorInitializer();
                    init.ConstructorInitializerType = cd.Initializer.ThisOrBaseKeyword.IsKind(SyntaxKind.ThisKeyword)
                        ? ConstructorInitializerType.This : ConstructorInitializerType.Base;
                    init.Arguments = ConvertArguments(cd.Initializer.ArgumentList.Arguments);
                    node.ConstructorInitializer = At(init, cd.Initializer);
                }
                node.Body = ConvertBody(cd.Body, cd.ExpressionBody, false);
                result.Add(At(node, m));
            }
            else if (m is FieldDeclarationSyntax)
            {
                FieldDeclarationSyntax fd = (FieldDeclarationSyntax)m;
                FieldDeclaration node = new FieldDeclaration(ConvertAttributes(fd.AttributeLists),
                    ConvertType(fd.Declaration.Type), ConvertModifiers(fd.Modifiers));
                node.Fields = ConvertDeclarators(fd.Declaration);
                result.Add(At(node, m));
            }
            else if (m is EventFieldDeclarationSyntax)
            {
                EventFieldDeclarationSyntax ef = (EventFieldDeclarationSyntax)m;
                Modifiers modifiers = ConvertModifiers(ef.Modifiers);
                foreach (VariableDeclaratorSyntax v in ef.Declaration.Variables)
                {
                    if (v.ArgumentList != null)
                        throw new Unsupported();
                    EventDeclaration node = new EventDeclaration();
                    node.Attributes = ConvertAttributes(ef.AttributeLists);
                    node.Modifier = modifiers;
                    node.TypeReference = ConvertType(ef.Declaration.Type);
                    node.Name = v.Identifier.Text;
                    if (v.Initializer != null)
                        node.Initializer = ConvertExpression(v.Initializer.Value);
                    result.Add(At(node, m));
                }
            }
            else if (m is EventDeclarationSyntax)
            {
                EventDeclarationSyntax ed = (EventDeclarationSyntax)m;
                EventDeclaration node = new EventDeclaration();
                node.Attributes = ConvertAttributes(ed.AttributeLists);
                node.Modifier = ConvertModifiers(ed.Modifiers);
                node.TypeReference = ConvertType(ed.Type);
                if (ed.ExplicitInterfaceSpecifier != null)
                    node.InterfaceImplementations.Add(At(new InterfaceImplementation(ConvertType(ed.ExplicitInterfaceSpecifier.Name), ed.Identifier.Text), ed.ExplicitInterfaceSpecifier));
                node.Name = ed.Identifier.Text;
                if (ed.AccessorList == null)
                    throw new Unsupported();
                foreach (AccessorDeclarationSyntax a in ed.AccessorList.Accessors)
                {
                    if (a.Modifiers.Count > 0)
                        throw new Unsupported();
                    if (a.Keyword.IsKind(SyntaxKind.AddKeyword))
                    {
                        EventAddRegion region = new EventAddRegion(ConvertAttributes(a.AttributeLists));
                        region.Block = ConvertBody(a.Body, a.ExpressionBody, false);
                        node.AddRegion = At(region, a);
                    }
                    else if (a.Keyword.IsKind(SyntaxKind.RemoveKeyword))
                    {
                        EventRemoveRegion region = new EventRemoveRegion(ConvertAttributes(a.AttributeLists));
                        region.Block = ConvertBody(a.Body, a.ExpressionBody, false);
                        node.RemoveRegion = At(region, a);
                    }
                    else
                        throw new Unsupported();
                }
                result.Add(At(node, m));
            }
            else if (m is PropertyDeclarationSyntax)
            {
                PropertyDeclarationSyntax pd = (PropertyDeclarationSyntax)m;
                PropertyDeclaration node = new PropertyDeclaration(ConvertModifiers(pd.Modifiers), ConvertAttributes(pd.AttributeLists), pd.Identifier.Text);
                node.TypeReference = ConvertType(pd.Type);
                if (pd.ExplicitInterfaceSpecifier != null)
                    node.InterfaceImplementations.Add(At(new InterfaceImplementation(ConvertType(pd.ExplicitInterfaceSpecifier.Name), pd.Identifier.Text), pd.ExplicitInterfaceSpecifier));
                if (pd.ExpressionBody != null)
                {
                    node.GetRegion = At(new PropertyGetRegion(ArrowBlock(pd.ExpressionBody, true), null), pd.ExpressionBody);
                }
                else
                {
                    foreach (AccessorDeclarationSyntax a in pd.AccessorList.Accessors)
                    {
                        if (a.Keyword.IsKind(SyntaxKind.GetKeyword))
                        {
                            PropertyGetRegion region = new PropertyGetRegion(ConvertBody(a.Body, a.ExpressionBody, true), ConvertAttributes(a.AttributeLists));
                            region.Modifier = ConvertModifiers(a.Modifiers);
                            node.GetRegion = At(region, a);
                        }
                        else if (a.Keyword.IsKind(SyntaxKind.SetKeyword) || a.Keyword.IsKind(SyntaxKind.InitKeyword))
                        {
                            PropertySetRegion region = new PropertySetRegion(ConvertBody(a.Body, a.ExpressionBody, false), ConvertAttributes(a.AttributeLists));
                            region.Modifier = ConvertModifiers(a.Modifiers);
                            region.isInit = a.Keyword.IsKind(SyntaxKind.InitKeyword);
                            node.SetRegion = At(region, a);
                        }
                        else
                            throw new Unsupported();
                    }
                }
                if (pd.Initializer != null)
                    node.Initializer = ConvertExpression(pd.Initializer.Value);
                result.Add(At(node, m));
            }
            else if (m is DelegateDeclarationSyntax)
            {
                DelegateDeclarationSyntax dd = (DelegateDeclarationSyntax)m;
                DelegateDeclaration node = new DelegateDeclaration(ConvertModifiers(dd.Modifiers), ConvertAttributes(dd.AttributeLists));
                node.ReturnType = ConvertType(dd.ReturnType);
                node.Name = dd.Identifier.Text;
                node.Templates = ConvertTypeParameters(dd.TypeParameterList, dd.ConstraintClauses);
                node.Parameters = ConvertParameters(dd.ParameterList);
                result.Add(At(node, m));
            }
            else
                throw new Unsupported();
            return result;
        }

        /// <summary>A method returns a value from an expression body unless it is void or an async Task.</summary>
        private static bool ReturnsValue(MethodDeclarationSyntax md)
        {
            PredefinedTypeSyntax predefined = md.ReturnType as PredefinedTypeSyntax;
            if (predefined != null && predefined.Keyword.IsKind(SyntaxKind.VoidKeyword))
                return false;
            if (md.Modifiers.Any(SyntaxKind.AsyncKeyword))
            {
                string name = md.ReturnType.ToString();
                if (name == "Task" || name == "ValueTask" || name.EndsWith(".Task") || name.EndsWith(".ValueTask"))
                    return false;
            }
            return true;
        }

        private BlockStatement ConvertBody(BlockSyntax body, ArrowExpressionClauseSyntax arrow, bool returnsValue)
        {
            if (body != null)
                return ConvertBlock(body);
            if (arrow != null)
                return ArrowBlock(arrow, returnsValue);
            return BlockStatement.Null;
        }

        /// <summary>=> e becomes { return e; } (or { e; } where no value is returned).</summary>
        private BlockStatement ArrowBlock(ArrowExpressionClauseSyntax arrow, bool returnsValue)
        {
            BlockStatement block = new BlockStatement();
            Statement statement;
            ThrowExpressionSyntax throwExpression = arrow.Expression as ThrowExpressionSyntax;
            if (throwExpression != null)
                statement = new ThrowStatement(ConvertExpression(throwExpression.Expression));
            else if (returnsValue)
                statement = new ReturnStatement(ConvertExpression(arrow.Expression));
            else
                statement = new ExpressionStatement(ConvertExpression(arrow.Expression));
            block.AddChild(At(statement, arrow));
            return At(block, arrow);
        }

        private Modifiers ConvertModifiers(SyntaxTokenList tokens)
        {
            Modifiers m = Modifiers.None;
            foreach (Microsoft.CodeAnalysis.SyntaxToken token in tokens)
            {
                switch (token.Kind())
                {
                    case SyntaxKind.PublicKeyword: m |= Modifiers.Public; break;
                    case SyntaxKind.PrivateKeyword: m |= Modifiers.Private; break;
                    case SyntaxKind.ProtectedKeyword: m |= Modifiers.Protected; break;
                    case SyntaxKind.InternalKeyword: m |= Modifiers.Internal; break;
                    case SyntaxKind.StaticKeyword: m |= Modifiers.Static; break;
                    case SyntaxKind.AbstractKeyword: m |= Modifiers.Abstract; break;
                    case SyntaxKind.VirtualKeyword: m |= Modifiers.Virtual; break;
                    case SyntaxKind.SealedKeyword: m |= Modifiers.Sealed; break;
                    case SyntaxKind.OverrideKeyword: m |= Modifiers.Override; break;
                    case SyntaxKind.ReadOnlyKeyword: m |= Modifiers.Readonly; break;
                    case SyntaxKind.ConstKeyword: m |= Modifiers.Const; break;
                    case SyntaxKind.NewKeyword: m |= Modifiers.New; break;
                    case SyntaxKind.PartialKeyword: m |= Modifiers.Partial; break;
                    case SyntaxKind.ExternKeyword: m |= Modifiers.Extern; break;
                    case SyntaxKind.VolatileKeyword: m |= Modifiers.Volatile; break;
                    case SyntaxKind.UnsafeKeyword: m |= Modifiers.Unsafe; break;
                    case SyntaxKind.AsyncKeyword: m |= Modifiers.Async; break;
                    case SyntaxKind.FixedKeyword: m |= Modifiers.Fixed; break;
                    case SyntaxKind.RefKeyword: m |= Modifiers.Ref; break;
                    default: throw new Unsupported();
                }
            }
            return m;
        }

        private List<AttributeSection> ConvertAttributes(SyntaxList<AttributeListSyntax> lists)
        {
            List<AttributeSection> result = new List<AttributeSection>();
            foreach (AttributeListSyntax list in lists)
                result.Add(ConvertAttributeSection(list));
            return result;
        }

        private AttributeSection ConvertAttributeSection(AttributeListSyntax list)
        {
            List<AstAttribute> attributes = new List<AstAttribute>();
            foreach (AttributeSyntax a in list.Attributes)
            {
                List<Expression> arguments = new List<Expression>();
                if (a.ArgumentList != null)
                    foreach (AttributeArgumentSyntax argument in a.ArgumentList.Arguments)
                    {
                        // Named attribute arguments (Name = value or name: value) become general
                        // nodes in the same argument list as the positional ones. NRefactory 4's
                        // Attribute keeps the named ones apart, as NamedArguments.
                        if (argument.NameEquals == null && argument.NameColon == null)
                            arguments.Add(ConvertExpression(argument.Expression));
                        else
                            arguments.Add(GeneralExpression(argument));
                    }
                AstAttribute attribute = new AstAttribute(CompactText(a.Name), arguments);
                attribute.hasArgumentList = a.ArgumentList != null;
                attributes.Add(At(attribute, a));
            }
            return At(new AttributeSection(list.Target == null ? null : list.Target.Identifier.Text, attributes), list);
        }

        private List<TemplateDefinition> ConvertTypeParameters(TypeParameterListSyntax list, SyntaxList<TypeParameterConstraintClauseSyntax> clauses)
        {
            List<TemplateDefinition> result = new List<TemplateDefinition>();
            if (list == null)
            {
                if (clauses.Count > 0)
                    throw new Unsupported();
                return result;
            }
            foreach (TypeParameterSyntax p in list.Parameters)
            {
                TemplateDefinition template = new TemplateDefinition(p.Identifier.Text, ConvertAttributes(p.AttributeLists));
                template.variance = p.VarianceKeyword.Text;
                result.Add(At(template, p));
            }
            foreach (TypeParameterConstraintClauseSyntax clause in clauses)
            {
                TemplateDefinition template = result.Find(t => t.Name == clause.Name.Identifier.Text);
                if (template == null)
                    throw new Unsupported();
                foreach (TypeParameterConstraintSyntax constraint in clause.Constraints)
                {
                    TypeConstraintSyntax typeConstraint = constraint as TypeConstraintSyntax;
                    if (typeConstraint != null)
                        template.Bases.Add(ConvertType(typeConstraint.Type));
                    else if (constraint is ClassOrStructConstraintSyntax || constraint is ConstructorConstraintSyntax || constraint is DefaultConstraintSyntax)
                        template.Bases.Add(At(new TypeReference(CompactText(constraint)), constraint));
                    else
                        throw new Unsupported();
                }
            }
            return result;
        }

        private List<ParameterDeclarationExpression> ConvertParameters(BaseParameterListSyntax list)
        {
            List<ParameterDeclarationExpression> result = new List<ParameterDeclarationExpression>();
            if (list != null)
                foreach (ParameterSyntax p in list.Parameters)
                    result.Add(ConvertParameter(p));
            return result;
        }

        private ParameterDeclarationExpression ConvertParameter(ParameterSyntax p)
        {
            if (p.Identifier.IsKind(SyntaxKind.ArgListKeyword))
                throw new Unsupported();
            ParameterModifiers modifiers = ParameterModifiers.None;
            foreach (Microsoft.CodeAnalysis.SyntaxToken token in p.Modifiers)
            {
                switch (token.Kind())
                {
                    case SyntaxKind.RefKeyword: modifiers |= ParameterModifiers.Ref; break;
                    case SyntaxKind.OutKeyword: modifiers |= ParameterModifiers.Out; break;
                    case SyntaxKind.InKeyword: modifiers |= ParameterModifiers.In; break;
                    case SyntaxKind.ParamsKeyword: modifiers |= ParameterModifiers.Params; break;
                    case SyntaxKind.ThisKeyword: modifiers |= ParameterModifiers.This; break;
                    default: throw new Unsupported();
                }
            }
            ParameterDeclarationExpression node = new ParameterDeclarationExpression(
                p.Type == null ? TypeReference.Null : ConvertType(p.Type), p.Identifier.Text, modifiers);
            node.Attributes = ConvertAttributes(p.AttributeLists);
            if (p.Default != null)
                node.DefaultValue = ConvertExpression(p.Default.Value);
            return At(node, p);
        }

        private List<VariableDeclaration> ConvertDeclarators(VariableDeclarationSyntax declaration)
        {
            List<VariableDeclaration> result = new List<VariableDeclaration>();
            foreach (VariableDeclaratorSyntax v in declaration.Variables)
            {
                if (v.ArgumentList != null)
                    throw new Unsupported();
                VariableDeclaration node = new VariableDeclaration(v.Identifier.Text);
                if (v.Initializer != null)
                    node.Initializer = ConvertExpression(v.Initializer.Value);
                result.Add(At(node, v));
            }
            return result;
        }

        #endregion

        #region types

        /// <summary>A type as written; forms without a structured node keep their text in Type.</summary>
        private TypeReference ConvertType(TypeSyntax t)
        {
            if (t == null)
                return TypeReference.Null;
            return At(ConvertTypeCore(t), t);
        }

        private TypeReference ConvertTypeCore(TypeSyntax t)
        {
            switch (t.Kind())
            {
                case SyntaxKind.PredefinedType:
                    return new TypeReference(((PredefinedTypeSyntax)t).Keyword.Text);
                case SyntaxKind.IdentifierName:
                    return new TypeReference(((IdentifierNameSyntax)t).Identifier.Text);
                case SyntaxKind.GenericName:
                    {
                        GenericNameSyntax g = (GenericNameSyntax)t;
                        return new TypeReference(g.Identifier.Text, ConvertTypeArguments(g.TypeArgumentList));
                    }
                case SyntaxKind.QualifiedName:
                    {
                        QualifiedNameSyntax q = (QualifiedNameSyntax)t;
                        // A qualified type with type arguments before its last part, such as
                        // A<int>.B, is kept here as one TypeReference holding its spaced text.
                        // NRefactory 4 builds an InnerClassTypeReference for it.
                        foreach (SyntaxNode n in q.Left.DescendantNodesAndSelf())
                            if (n is GenericNameSyntax)
                                return new TypeReference(SpacedText(t));
                        GenericNameSyntax g = q.Right as GenericNameSyntax;
                        string name = CompactText(q.Left) + "." + q.Right.Identifier.Text;
                        return g == null ? new TypeReference(name) : new TypeReference(name, ConvertTypeArguments(g.TypeArgumentList));
                    }
                case SyntaxKind.AliasQualifiedName:
                    {
                        AliasQualifiedNameSyntax a = (AliasQualifiedNameSyntax)t;
                        GenericNameSyntax g = a.Name as GenericNameSyntax;
                        // The alias and :: stay in Type, so global::X becomes "global::X".
                        // NRefactory 4 instead sets IsGlobal and keeps the name without the
                        // prefix.
                        string name = a.Alias.Identifier.Text + "::" + a.Name.Identifier.Text;
                        return g == null ? new TypeReference(name) : new TypeReference(name, ConvertTypeArguments(g.TypeArgumentList));
                    }
                case SyntaxKind.ArrayType:
                    {
                        ArrayTypeSyntax a = (ArrayTypeSyntax)t;
                        TypeReference element = ConvertType(a.ElementType);
                        List<int> ranks = new List<int>(element.RankSpecifier);
                        foreach (ArrayRankSpecifierSyntax rank in a.RankSpecifiers)
                        {
                            foreach (ExpressionSyntax size in rank.Sizes)
                                if (!(size is OmittedArraySizeExpressionSyntax))
                                    throw new Unsupported();
                            ranks.Add(rank.Rank - 1);
                        }
                        element.RankSpecifier = ranks.ToArray();
                        return element;
                    }
                case SyntaxKind.NullableType:
                    {
                        TypeReference nullable = new TypeReference("System.Nullable",
                            new List<TypeReference> { ConvertType(((NullableTypeSyntax)t).ElementType) });
                        nullable.isNullableShorthand = true;
                        return nullable;
                    }
                case SyntaxKind.PointerType:
                    {
                        TypeReference element = ConvertType(((PointerTypeSyntax)t).ElementType);
                        element.pointerNestingLevel++;
                        return element;
                    }
                case SyntaxKind.OmittedTypeArgument:
                    return new TypeReference("");
                default:
                    return new TypeReference(SpacedText(t));
            }
        }

        private List<TypeReference> ConvertTypeArguments(TypeArgumentListSyntax list)
        {
            List<TypeReference> result = new List<TypeReference>();
            foreach (TypeSyntax t in list.Arguments)
                result.Add(ConvertType(t));
            return result;
        }

        private static bool HasArraySizes(SyntaxNode t)
        {
            foreach (SyntaxNode n in t.DescendantNodesAndSelf())
            {
                ArrayRankSpecifierSyntax rank = n as ArrayRankSpecifierSyntax;
                if (rank != null)
                    foreach (ExpressionSyntax size in rank.Sizes)
                        if (!(size is OmittedArraySizeExpressionSyntax))
                            return true;
            }
            return false;
        }

        #endregion

        #region statements

        private BlockStatement ConvertBlock(BlockSyntax b)
        {
            BlockStatement block = new BlockStatement();
            foreach (StatementSyntax s in b.Statements)
                block.AddChild(ConvertStatement(s));
            return At(block, b);
        }

        private Statement ConvertStatement(StatementSyntax s)
        {
            if (s == null)
                return Statement.Null;
            try
            {
                return At(ConvertStatementCore(s), s);
            }
            catch (System.Exception)
            {
                return GeneralStatement(s);
            }
        }

        private Statement ConvertStatementCore(StatementSyntax s)
        {
            if (s.AttributeLists.Count > 0)
                throw new Unsupported();
            switch (s.Kind())
            {
                case SyntaxKind.Block:
                    return ConvertBlock((BlockSyntax)s);
                case SyntaxKind.ExpressionStatement:
                    return new ExpressionStatement(ConvertExpression(((ExpressionStatementSyntax)s).Expression));
                case SyntaxKind.LocalDeclarationStatement:
                    {
                        LocalDeclarationStatementSyntax ld = (LocalDeclarationStatementSyntax)s;
                        if (ld.UsingKeyword.IsKind(SyntaxKind.UsingKeyword) || ld.AwaitKeyword.IsKind(SyntaxKind.AwaitKeyword))
                            throw new Unsupported();
                        Modifiers modifiers = ConvertModifiers(ld.Modifiers);
                        if ((modifiers & ~Modifiers.Const) != 0)
                            throw new Unsupported();
                        return ConvertLocal(ld.Declaration, modifiers);
                    }
                case SyntaxKind.ReturnStatement:
                    return new ReturnStatement(ConvertExpression(((ReturnStatementSyntax)s).Expression));
                case SyntaxKind.ThrowStatement:
                    return new ThrowStatement(ConvertExpression(((ThrowStatementSyntax)s).Expression));
                case SyntaxKind.IfStatement:
                    {
                        IfStatementSyntax i = (IfStatementSyntax)s;
                        return new IfElseStatement(ConvertExpression(i.Condition), ConvertStatement(i.Statement),
                            i.Else == null ? Statement.Null : ConvertStatement(i.Else.Statement));
                    }
                case SyntaxKind.ForStatement:
                    {
                        ForStatementSyntax f = (ForStatementSyntax)s;
                        List<Statement> initializers = new List<Statement>();
                        if (f.Declaration != null)
                            initializers.Add(At(ConvertLocal(f.Declaration, Modifiers.None), f.Declaration));
                        foreach (ExpressionSyntax e in f.Initializers)
                            initializers.Add(At(new ExpressionStatement(ConvertExpression(e)), e));
                        List<Statement> iterators = new List<Statement>();
                        foreach (ExpressionSyntax e in f.Incrementors)
                            iterators.Add(At(new ExpressionStatement(ConvertExpression(e)), e));
                        return new ForStatement(initializers, f.Condition == null ? null : ConvertExpression(f.Condition),
                            iterators, ConvertStatement(f.Statement));
                    }
                case SyntaxKind.WhileStatement:
                    {
                        WhileStatementSyntax w = (WhileStatementSyntax)s;
                        return new DoLoopStatement(ConvertExpression(w.Condition), ConvertStatement(w.Statement), ConditionPosition.Start);
                    }
                case SyntaxKind.DoStatement:
                    {
                        DoStatementSyntax d = (DoStatementSyntax)s;
                        return new DoLoopStatement(ConvertExpression(d.Condition), ConvertStatement(d.Statement), ConditionPosition.End);
                    }
                case SyntaxKind.ForEachStatement:
                    {
                        ForEachStatementSyntax fe = (ForEachStatementSyntax)s;
                        if (fe.AwaitKeyword.IsKind(SyntaxKind.AwaitKeyword))
                            throw new Unsupported();
                        return new ForeachStatement(ConvertType(fe.Type), fe.Identifier.Text, ConvertExpression(fe.Expression), ConvertStatement(fe.Statement));
                    }
                case SyntaxKind.UsingStatement:
                    {
                        UsingStatementSyntax u = (UsingStatementSyntax)s;
                        if (u.AwaitKeyword.IsKind(SyntaxKind.AwaitKeyword))
                            throw new Unsupported();
                        Statement resource = u.Declaration != null
                            ? (Statement)At(ConvertLocal(u.Declaration, Modifiers.None), u.Declaration)
                            : At(new ExpressionStatement(ConvertExpression(u.Expression)), u.Expression);
                        return new UsingStatement(resource, ConvertStatement(u.Statement));
                    }
                case SyntaxKind.TryStatement:
                    {
                        TryStatementSyntax t = (TryStatementSyntax)s;
                        List<CatchClause> catches = new List<CatchClause>();
                        foreach (CatchClauseSyntax c in t.Catches)
                        {
                            CatchClause clause = new CatchClause(
                                c.Declaration == null ? TypeReference.Null : ConvertType(c.Declaration.Type),
                                c.Declaration == null || c.Declaration.Identifier.IsKind(SyntaxKind.None) ? null : c.Declaration.Identifier.Text,
                                ConvertBlock(c.Block));
                            if (c.Filter != null)
                                clause.Condition = ConvertExpression(c.Filter.FilterExpression);
                            catches.Add(At(clause, c));
                        }
                        return new TryCatchStatement(ConvertBlock(t.Block), catches,
                            t.Finally == null ? Statement.Null : ConvertBlock(t.Finally.Block));
                    }
                // Statements without a case above, such as switch, break, continue, goto, lock,
                // yield, checked, fixed and empty statements, make ConvertStatement build a
                // general OtherStatement. NRefactory 4 gives each of them its own node, such as
                // SwitchStatement or BreakStatement.
                default:
                    throw new Unsupported();
            }
        }

        private LocalVariableDeclaration ConvertLocal(VariableDeclarationSyntax declaration, Modifiers modifiers)
        {
            LocalVariableDeclaration node = new LocalVariableDeclaration(ConvertType(declaration.Type), modifiers);
            node.Variables = ConvertDeclarators(declaration);
            return node;
        }

        #endregion

        #region expressions

        private Expression ConvertExpression(ExpressionSyntax e)
        {
            if (e == null)
                return Expression.Null;
            try
            {
                return At(ConvertExpressionCore(e), e);
            }
            catch (System.Exception)
            {
                return GeneralExpression(e);
            }
        }

        private List<Expression> ConvertArguments(SeparatedSyntaxList<ArgumentSyntax> arguments)
        {
            List<Expression> result = new List<Expression>();
            foreach (ArgumentSyntax a in arguments)
                result.Add(ConvertArgument(a));
            return result;
        }

        /// <summary>A plain argument is its expression; ref/out/in or named ones are general nodes.</summary>
        private Expression ConvertArgument(ArgumentSyntax a)
        {
            if (IsPlain(a))
                return ConvertExpression(a.Expression);
            // NRefactory 4 gives ref and out arguments a DirectionExpression and named arguments a
            // NamedArgumentExpression. This stub has neither.
            return GeneralExpression(a);
        }

        private static bool IsPlain(ArgumentSyntax a)
        {
            return a.NameColon == null && a.RefKindKeyword.IsKind(SyntaxKind.None);
        }

        private Expression ConvertExpressionCore(ExpressionSyntax e)
        {
            switch (e.Kind())
            {
                case SyntaxKind.SimpleAssignmentExpression:
                case SyntaxKind.AddAssignmentExpression:
                case SyntaxKind.SubtractAssignmentExpression:
                case SyntaxKind.MultiplyAssignmentExpression:
                case SyntaxKind.DivideAssignmentExpression:
                case SyntaxKind.ModuloAssignmentExpression:
                case SyntaxKind.LeftShiftAssignmentExpression:
                case SyntaxKind.RightShiftAssignmentExpression:
                case SyntaxKind.AndAssignmentExpression:
                case SyntaxKind.OrAssignmentExpression:
                case SyntaxKind.ExclusiveOrAssignmentExpression:
                    {
                        AssignmentExpressionSyntax a = (AssignmentExpressionSyntax)e;
                        return new AssignmentExpression(ConvertExpression(a.Left), AssignmentOp(e.Kind()), ConvertExpression(a.Right));
                    }
                case SyntaxKind.AddExpression:
                case SyntaxKind.SubtractExpression:
                case SyntaxKind.MultiplyExpression:
                case SyntaxKind.DivideExpression:
                case SyntaxKind.ModuloExpression:
                case SyntaxKind.LogicalAndExpression:
                case SyntaxKind.LogicalOrExpression:
                case SyntaxKind.BitwiseAndExpression:
                case SyntaxKind.BitwiseOrExpression:
                case SyntaxKind.ExclusiveOrExpression:
                case SyntaxKind.EqualsExpression:
                case SyntaxKind.NotEqualsExpression:
                case SyntaxKind.GreaterThanExpression:
                case SyntaxKind.GreaterThanOrEqualExpression:
                case SyntaxKind.LessThanExpression:
                case SyntaxKind.LessThanOrEqualExpression:
                case SyntaxKind.LeftShiftExpression:
                case SyntaxKind.RightShiftExpression:
                case SyntaxKind.CoalesceExpression:
                    {
                        BinaryExpressionSyntax b = (BinaryExpressionSyntax)e;
                        return new BinaryOperatorExpression(ConvertExpression(b.Left), BinaryOp(e.Kind()), ConvertExpression(b.Right));
                    }
                case SyntaxKind.AsExpression:
                    {
                        BinaryExpressionSyntax b = (BinaryExpressionSyntax)e;
                        return new CastExpression(ConvertType((TypeSyntax)b.Right), ConvertExpression(b.Left), CastType.TryCast);
                    }
                case SyntaxKind.UnaryMinusExpression:
                case SyntaxKind.UnaryPlusExpression:
                case SyntaxKind.LogicalNotExpression:
                case SyntaxKind.BitwiseNotExpression:
                case SyntaxKind.PreIncrementExpression:
                case SyntaxKind.PreDecrementExpression:
                    return new UnaryOperatorExpression(ConvertExpression(((PrefixUnaryExpressionSyntax)e).Operand), UnaryOp(e.Kind()));
                case SyntaxKind.PostIncrementExpression:
                case SyntaxKind.PostDecrementExpression:
                    return new UnaryOperatorExpression(ConvertExpression(((PostfixUnaryExpressionSyntax)e).Operand), UnaryOp(e.Kind()));
                case SyntaxKind.NumericLiteralExpression:
                case SyntaxKind.StringLiteralExpression:
                case SyntaxKind.CharacterLiteralExpression:
                case SyntaxKind.TrueLiteralExpression:
                case SyntaxKind.FalseLiteralExpression:
                case SyntaxKind.NullLiteralExpression:
                    {
                        Microsoft.CodeAnalysis.SyntaxToken token = ((LiteralExpressionSyntax)e).Token;
                        return new PrimitiveExpression(e.IsKind(SyntaxKind.NullLiteralExpression) ? null : token.Value, token.Text);
                    }
                case SyntaxKind.IdentifierName:
                    return new IdentifierExpression(((IdentifierNameSyntax)e).Identifier.Text);
                case SyntaxKind.GenericName:
                    {
                        GenericNameSyntax g = (GenericNameSyntax)e;
                        IdentifierExpression node = new IdentifierExpression(g.Identifier.Text);
                        node.TypeArguments = ConvertTypeArguments(g.TypeArgumentList);
                        return node;
                    }
                case SyntaxKind.SimpleMemberAccessExpression:
                    {
                        MemberAccessExpressionSyntax m = (MemberAccessExpressionSyntax)e;
                        Expression target = m.Expression is PredefinedTypeSyntax
                            ? At(new TypeReferenceExpression(ConvertType((TypeSyntax)m.Expression)), m.Expression)
                            : ConvertExpression(m.Expression);
                        MemberReferenceExpression node = new MemberReferenceExpression(target, m.Name.Identifier.Text);
                        GenericNameSyntax g = m.Name as GenericNameSyntax;
                        if (g != null)
                            node.TypeArguments = ConvertTypeArguments(g.TypeArgumentList);
                        return node;
                    }
                case SyntaxKind.InvocationExpression:
                    {
                        InvocationExpressionSyntax i = (InvocationExpressionSyntax)e;
                        return new InvocationExpression(ConvertExpression(i.Expression), ConvertArguments(i.ArgumentList.Arguments));
                    }
                case SyntaxKind.ParenthesizedExpression:
                    return new ParenthesizedExpression(ConvertExpression(((ParenthesizedExpressionSyntax)e).Expression));
                case SyntaxKind.CastExpression:
                    {
                        CastExpressionSyntax c = (CastExpressionSyntax)e;
                        return new CastExpression(ConvertType(c.Type), ConvertExpression(c.Expression), CastType.Cast);
                    }
                case SyntaxKind.ObjectCreationExpression:
                    {
                        ObjectCreationExpressionSyntax o = (ObjectCreationExpressionSyntax)e;
                        ObjectCreateExpression node = new ObjectCreateExpression(ConvertType(o.Type),
                            o.ArgumentList == null ? new List<Expression>() : ConvertArguments(o.ArgumentList.Arguments));
                        // The object or collection initializer has no case in
                        // ConvertExpressionCore, so it becomes a general OtherExpression with its
                        // element expressions as children. In NRefactory 4, ObjectInitializer
                        // holds a CollectionInitializerExpression.
                        if (o.Initializer != null)
                            node.ObjectInitializer = ConvertExpression(o.Initializer);
                        return node;
                    }
                case SyntaxKind.ThisExpression:
                    return new ThisReferenceExpression();
                case SyntaxKind.BaseExpression:
                    return new BaseReferenceExpression();
                case SyntaxKind.PredefinedType:
                    return new TypeReferenceExpression(ConvertType((TypeSyntax)e));
                case SyntaxKind.SimpleLambdaExpression:
                    {
                        SimpleLambdaExpressionSyntax l = (SimpleLambdaExpressionSyntax)e;
                        LambdaExpression node = NewLambda(l);
                        node.hasParentheses = false;
                        node.Parameters.Add(ConvertParameter(l.Parameter));
                        return node;
                    }
                case SyntaxKind.ParenthesizedLambdaExpression:
                    {
                        ParenthesizedLambdaExpressionSyntax l = (ParenthesizedLambdaExpressionSyntax)e;
                        if (l.ReturnType != null)
                            throw new Unsupported();
                        LambdaExpression node = NewLambda(l);
                        node.Parameters = ConvertParameters(l.ParameterList);
                        return node;
                    }
                // Expressions without a case above become general OtherExpression nodes through
                // ConvertExpression's catch. These include ?:, is, typeof, default, sizeof,
                // indexers, array creation, anonymous methods, queries, pointer dereference and
                // address-of. NRefactory 4 has typed nodes for these, such as
                // ConditionalExpression, TypeOfIsExpression, IndexerExpression and
                // ArrayCreateExpression.
                default:
                    throw new Unsupported();
            }
        }

        private LambdaExpression NewLambda(LambdaExpressionSyntax l)
        {
            if (l.AttributeLists.Count > 0)
                throw new Unsupported();
            LambdaExpression node = new LambdaExpression();
            foreach (Microsoft.CodeAnalysis.SyntaxToken modifier in l.Modifiers)
            {
                if (modifier.IsKind(SyntaxKind.AsyncKeyword))
                    node.isAsync = true;
                else
                    throw new Unsupported();
            }
            if (l.Block != null)
                node.StatementBody = ConvertBlock(l.Block);
            else
                node.ExpressionBody = ConvertExpression(l.ExpressionBody);
            return node;
        }

        private static AssignmentOperatorType AssignmentOp(SyntaxKind kind)
        {
            switch (kind)
            {
                case SyntaxKind.SimpleAssignmentExpression: return AssignmentOperatorType.Assign;
                case SyntaxKind.AddAssignmentExpression: return AssignmentOperatorType.Add;
                case SyntaxKind.SubtractAssignmentExpression: return AssignmentOperatorType.Subtract;
                case SyntaxKind.MultiplyAssignmentExpression: return AssignmentOperatorType.Multiply;
                case SyntaxKind.DivideAssignmentExpression: return AssignmentOperatorType.Divide;
                case SyntaxKind.ModuloAssignmentExpression: return AssignmentOperatorType.Modulus;
                case SyntaxKind.LeftShiftAssignmentExpression: return AssignmentOperatorType.ShiftLeft;
                case SyntaxKind.RightShiftAssignmentExpression: return AssignmentOperatorType.ShiftRight;
                case SyntaxKind.AndAssignmentExpression: return AssignmentOperatorType.BitwiseAnd;
                case SyntaxKind.OrAssignmentExpression: return AssignmentOperatorType.BitwiseOr;
                case SyntaxKind.ExclusiveOrAssignmentExpression: return AssignmentOperatorType.ExclusiveOr;
                default: throw new Unsupported();
            }
        }

        private static BinaryOperatorType BinaryOp(SyntaxKind kind)
        {
            switch (kind)
            {
                case SyntaxKind.AddExpression: return BinaryOperatorType.Add;
                case SyntaxKind.SubtractExpression: return BinaryOperatorType.Subtract;
                case SyntaxKind.MultiplyExpression: return BinaryOperatorType.Multiply;
                case SyntaxKind.DivideExpression: return BinaryOperatorType.Divide;
                case SyntaxKind.ModuloExpression: return BinaryOperatorType.Modulus;
                case SyntaxKind.LogicalAndExpression: return BinaryOperatorType.LogicalAnd;
                case SyntaxKind.LogicalOrExpression: return BinaryOperatorType.LogicalOr;
                case SyntaxKind.BitwiseAndExpression: return BinaryOperatorType.BitwiseAnd;
                case SyntaxKind.BitwiseOrExpression: return BinaryOperatorType.BitwiseOr;
                case SyntaxKind.ExclusiveOrExpression: return BinaryOperatorType.ExclusiveOr;
                case SyntaxKind.EqualsExpression: return BinaryOperatorType.Equality;
                case SyntaxKind.NotEqualsExpression: return BinaryOperatorType.InEquality;
                case SyntaxKind.GreaterThanExpression: return BinaryOperatorType.GreaterThan;
                case SyntaxKind.GreaterThanOrEqualExpression: return BinaryOperatorType.GreaterThanOrEqual;
                case SyntaxKind.LessThanExpression: return BinaryOperatorType.LessThan;
                case SyntaxKind.LessThanOrEqualExpression: return BinaryOperatorType.LessThanOrEqual;
                case SyntaxKind.LeftShiftExpression: return BinaryOperatorType.ShiftLeft;
                case SyntaxKind.RightShiftExpression: return BinaryOperatorType.ShiftRight;
                case SyntaxKind.CoalesceExpression: return BinaryOperatorType.NullCoalescing;
                default: throw new Unsupported();
            }
        }

        private static UnaryOperatorType UnaryOp(SyntaxKind kind)
        {
            switch (kind)
            {
                case SyntaxKind.UnaryMinusExpression: return UnaryOperatorType.Minus;
                case SyntaxKind.UnaryPlusExpression: return UnaryOperatorType.Plus;
                case SyntaxKind.LogicalNotExpression: return UnaryOperatorType.Not;
                case SyntaxKind.BitwiseNotExpression: return UnaryOperatorType.BitNot;
                case SyntaxKind.PreIncrementExpression: return UnaryOperatorType.Increment;
                case SyntaxKind.PreDecrementExpression: return UnaryOperatorType.Decrement;
                case SyntaxKind.PostIncrementExpression: return UnaryOperatorType.PostIncrement;
                case SyntaxKind.PostDecrementExpression: return UnaryOperatorType.PostDecrement;
                default: throw new Unsupported();
            }
        }

        #endregion

        #region general nodes

        /// <summary>
        /// OtherNode, OtherStatement and OtherExpression have no counterpart in NRefactory 4, whose
        /// parser builds a typed node for each construct it knows.
        /// </summary>
        private OtherNode GeneralNode(SyntaxNode s)
        {
            OtherNode node = new OtherNode(s.Kind().ToString());
            Fill(node, node.text, s);
            return At(node, s);
        }

        private OtherStatement GeneralStatement(SyntaxNode s)
        {
            OtherStatement node = new OtherStatement(s.Kind().ToString());
            Fill(node, node.text, s);
            return At(node, s);
        }

        private OtherExpression GeneralExpression(SyntaxNode s)
        {
            OtherExpression node = new OtherExpression(s.Kind().ToString());
            Fill(node, node.text, s);
            return At(node, s);
        }

        /// <summary>
        /// Puts the tokens of s into the own text of owner; sub-nodes that map to nodes become its
        /// Children, the other sub-nodes are taken apart in turn.
        /// </summary>
        private void Fill(AbstractNode owner, OwnText own, SyntaxNode s)
        {
            foreach (SyntaxNodeOrToken child in s.ChildNodesAndTokens())
            {
                if (child.IsToken)
                {
                    Microsoft.CodeAnalysis.SyntaxToken token = child.AsToken();
                    if (token.IsMissing || token.IsKind(SyntaxKind.EndOfFileToken) || token.Text.Length == 0)
                        continue;
                    bool line;
                    bool space = SpaceBefore(token, out line);
                    own.Segments[own.Segments.Count - 1].Add(new TextToken(token.Text, Loc(token.SpanStart), space, line));
                    continue;
                }
                SyntaxNode childNode = child.AsNode();
                AbstractNode converted = ConvertChild(childNode);
                if (converted == null)
                {
                    Fill(owner, own, childNode);
                    continue;
                }
                bool childLine;
                bool childSpace = SpaceBefore(childNode.GetFirstToken(), out childLine);
                owner.AddChild(converted);
                own.ChildSpace.Add(childSpace);
                own.ChildLine.Add(childLine);
                own.Segments.Add(new List<TextToken>());
            }
        }

        /// <summary>The node a sub-node of a general node becomes, or null to take it apart.</summary>
        private AbstractNode ConvertChild(SyntaxNode c)
        {
            if (c.GetFirstToken().IsKind(SyntaxKind.None))
                return null;
            TypeSyntax type = c as TypeSyntax;
            if (type != null && SyntaxFacts.IsInNamespaceOrTypeContext(type))
            {
                if (HasArraySizes(type))
                    return null;
                return ConvertType(type);
            }
            if (c is ExpressionSyntax)
                return ConvertExpression((ExpressionSyntax)c);
            if (c is StatementSyntax)
                return ConvertStatement((StatementSyntax)c);
            if (c is AttributeListSyntax)
                return ConvertAttributeSection((AttributeListSyntax)c);
            if (c is ParameterSyntax)
            {
                try
                {
                    return ConvertParameter((ParameterSyntax)c);
                }
                catch (System.Exception)
                {
                    return null;
                }
            }
            ArgumentSyntax argument = c as ArgumentSyntax;
            if (argument != null && IsPlain(argument))
                return ConvertExpression(argument.Expression);
            MemberDeclarationSyntax member = c as MemberDeclarationSyntax;
            if (member != null)
            {
                List<AbstractNode> nodes = ConvertMember(member);
                return nodes.Count == 1 ? nodes[0] : GeneralNode(member);
            }
            return null;
        }

        /// <summary>Whether the source has white space (line: a line break) before the token.</summary>
        private static bool SpaceBefore(Microsoft.CodeAnalysis.SyntaxToken token, out bool line)
        {
            line = false;
            bool space = false;
            foreach (SyntaxTrivia t in token.GetPreviousToken().TrailingTrivia)
            {
                space = true;
                if (t.IsKind(SyntaxKind.EndOfLineTrivia))
                    line = true;
            }
            foreach (SyntaxTrivia t in token.LeadingTrivia)
            {
                space = true;
                if (t.IsKind(SyntaxKind.EndOfLineTrivia) || t.IsDirective || t.IsKind(SyntaxKind.DisabledTextTrivia))
                    line = true;
            }
            return space;
        }

        #endregion

        #region text of names

        /// <summary>The tokens of a name joined without white space (System.Collections.Generic).</summary>
        private static string CompactText(SyntaxNode node)
        {
            StringBuilder b = new StringBuilder();
            foreach (Microsoft.CodeAnalysis.SyntaxToken token in node.DescendantTokens())
            {
                if (b.Length > 0 && IsWordChar(b[b.Length - 1]) && token.Text.Length > 0 && IsWordChar(token.Text[0]))
                    b.Append(' ');
                b.Append(token.Text);
            }
            return b.ToString();
        }

        /// <summary>The tokens joined with one space wherever the source had white space.</summary>
        private static string SpacedText(SyntaxNode node)
        {
            StringBuilder b = new StringBuilder();
            foreach (Microsoft.CodeAnalysis.SyntaxToken token in node.DescendantTokens())
            {
                bool line;
                if (b.Length > 0 && (SpaceBefore(token, out line) || (IsWordChar(b[b.Length - 1]) && token.Text.Length > 0 && IsWordChar(token.Text[0]))))
                    b.Append(' ');
                b.Append(token.Text);
            }
            return b.ToString();
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '@';
        }

        #endregion
    }
}
