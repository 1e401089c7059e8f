// Stand-in for the C# syntax-tree library (NRefactory 4 API): the compilation unit and the
// declaration nodes. Properties are declared in the order the visitor walks them.
using System;
using System.Collections.Generic;

namespace ICSharpCode.NRefactory.Ast
{
    /// <summary>The root; usings, namespaces, types and assembly attributes are its Children.</summary>
    public class CompilationUnit : AbstractNode
    {
        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitCompilationUnit(this, data);
        }
    }

    /// <summary>One using directive: Name is the namespace or type; Alias is set for "using A = B;".</summary>
    public class Using : AbstractNode
    {
        private string name;
        private string alias;
        /// <summary>
        /// The isStatic and isGlobal flags mark "using static" and "global using" directives.
        /// NRefactory's Using has no such members. Because they are internal fields and not public
        /// properties, callers outside this assembly cannot see them, and a walk over public
        /// properties does not reach them.
        /// </summary>
        internal bool isStatic;
        internal bool isGlobal;

        public Using(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Alias here is a plain string, and IsAlias only checks it against null. In NRefactory the
        /// alias of a Using is a TypeReference, not a string.
        /// </summary>
        public Using(string name, string alias)
        {
            this.name = name;
            this.alias = alias;
        }

        public string Name { get { return name; } set { name = value; } }
        public string Alias { get { return alias; } set { alias = value; } }
        public bool IsAlias { get { return alias != null; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitUsing(this, data);
        }
    }

    /// <summary>A namespace; Name is dotted; its contents are Children.</summary>
    public class NamespaceDeclaration : AbstractNode
    {
        private string name;
        /// <summary>
        /// NRefactory's NamespaceDeclaration has no notion of a file-scoped namespace, so this
        /// internal flag has no public counterpart. Both forms of namespace look the same through
        /// the public properties.
        /// </summary>
        internal bool isFileScoped;

        public NamespaceDeclaration(string name)
        {
            this.name = name;
        }

        public string Name { get { return name; } set { name = value; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitNamespaceDeclaration(this, data);
        }
    }

    /// <summary>[target: A, B(...)]</summary>
    public class AttributeSection : AbstractNode
    {
        private string attributeTarget;
        private List<Attribute> attributes;

        public AttributeSection()
            : this(null, new List<Attribute>())
        {
        }

        public AttributeSection(string attributeTarget, List<Attribute> attributes)
        {
            this.attributeTarget = attributeTarget;
            this.attributes = attributes ?? new List<Attribute>();
        }

        public string AttributeTarget { get { return attributeTarget; } set { attributeTarget = value; } }
        public List<Attribute> Attributes { get { return attributes; } set { attributes = value ?? new List<Attribute>(); } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitAttributeSection(this, data);
        }
    }

    /// <summary>
    /// One attribute; Name as written. Arguments keep their order; a named argument
    /// (X = 1) is a general node holding its value expression.
    /// </summary>
    public class Attribute : AbstractNode
    {
        private string name;
        private List<Expression> arguments;
        internal bool hasArgumentList;

        /// <summary>
        /// NRefactory's Attribute keeps PositionalArguments and NamedArguments as separate lists.
        /// This stub has a single Arguments list in source order, with a named argument kept as a
        /// general node inside it.
        /// </summary>
        public Attribute(string name, List<Expression> arguments)
        {
            this.name = name;
            this.arguments = arguments ?? new List<Expression>();
        }

        public string Name { get { return name; } set { name = value; } }
        public List<Expression> Arguments { get { return arguments; } set { arguments = value ?? new List<Expression>(); } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitAttribute(this, data);
        }
    }

    /// <summary>A type parameter; Bases are its constraints (class, struct, new() as written).</summary>
    public class TemplateDefinition : AbstractNode
    {
        private List<AttributeSection> attributes = new List<AttributeSection>();
        private string name;
        private List<TypeReference> bases = new List<TypeReference>();
        internal string variance = "";

        public TemplateDefinition(string name, List<AttributeSection> attributes)
        {
            this.name = name;
            if (attributes != null)
                this.attributes = attributes;
        }

        public List<AttributeSection> Attributes { get { return attributes; } set { attributes = value ?? new List<AttributeSection>(); } }
        public string Name { get { return name; } set { name = value; } }
        public List<TypeReference> Bases { get { return bases; } set { bases = value ?? new List<TypeReference>(); } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitTemplateDefinition(this, data);
        }
    }

    /// <summary>A class, struct, interface or enum; its members are Children.</summary>
    public class TypeDeclaration : AbstractNode
    {
        private List<AttributeSection> attributes = new List<AttributeSection>();
        private Modifiers modifier;
        private ClassType type;
        private string name = "";
        private List<TemplateDefinition> templates = new List<TemplateDefinition>();
        private List<TypeReference> baseTypes = new List<TypeReference>();

        public TypeDeclaration(Modifiers modifier, List<AttributeSection> attributes)
        {
            this.modifier = modifier;
            if (attributes != null)
                this.attributes = attributes;
        }

        public List<AttributeSection> Attributes { get { return attributes; } set { attributes = value ?? new List<AttributeSection>(); } }
        public Modifiers Modifier { get { return modifier; } set { modifier = value; } }
        public ClassType Type { get { return type; } set { type = value; } }
        public string Name { get { return name; } set { name = value ?? ""; } }
        public List<TemplateDefinition> Templates { get { return templates; } set { templates = value ?? new List<TemplateDefinition>(); } }
        public List<TypeReference> BaseTypes { get { return baseTypes; } set { baseTypes = value ?? new List<TypeReference>(); } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitTypeDeclaration(this, data);
        }
    }

    /// <summary>The interface part of an explicit implementation (void IFoo.Bar()).</summary>
    public class InterfaceImplementation : AbstractNode
    {
        private TypeReference interfaceType;
        private string memberName;

        public InterfaceImplementation(TypeReference interfaceType, string memberName)
        {
            this.interfaceType = interfaceType ?? TypeReference.Null;
            this.memberName = memberName;
        }

        public TypeReference InterfaceType { get { return interfaceType; } set { interfaceType = value ?? TypeReference.Null; } }
        public string MemberName { get { return memberName; } set { memberName = value; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitInterfaceImplementation(this, data);
        }
    }

    /// <summary>A method; Body is BlockStatement.Null when it has none (abstract, extern, interface).</summary>
    public class MethodDeclaration : AbstractNode
    {
        private List<AttributeSection> attributes = new List<AttributeSection>();
        private Modifiers modifier;
        private TypeReference typeReference = TypeReference.Null;
        private List<InterfaceImplementation> interfaceImplementations = new List<InterfaceImplementation>();
        private string name = "";
        private List<TemplateDefinition> templates = new List<TemplateDefinition>();
        private List<ParameterDeclarationExpression> parameters = new List<ParameterDeclarationExpression>();
        private List<string> handlesClause = new List<string>();
        private BlockStatement body = BlockStatement.Null;

        public MethodDeclaration()
        {
        }

        public List<AttributeSection> Attributes { get { return attributes; } set { attributes = value ?? new List<AttributeSection>(); } }
        public Modifiers Modifier { get { return modifier; } set { modifier = value; } }
        public TypeReference TypeReference { get { return typeReference; } set { typeReference = value ?? TypeReference.Null; } }
        public List<InterfaceImplementation> InterfaceImplementations { get { return interfaceImplementations; } set { interfaceImplementations = value ?? new List<InterfaceImplementation>(); } }
        public string Name { get { return name; } set { name = value ?? ""; } }
        public List<TemplateDefinition> Templates { get { return templates; } set { templates = value ?? new List<TemplateDefinition>(); } }
        public List<ParameterDeclarationExpression> Parameters { get { return parameters; } set { parameters = value ?? new List<ParameterDeclarationExpression>(); } }
        /// <summary>Kept for the API; C# has no handles clause, so it stays empty.</summary>
        public List<string> HandlesClause { get { return handlesClause; } set { handlesClause = value ?? new List<string>(); } }
        public BlockStatement Body { get { return body; } set { body = value ?? BlockStatement.Null; } }
        public bool IsExtensionMethod
        {
            get { return parameters.Count > 0 && (parameters[0].ParamModifier & ParameterModifiers.This) != 0; }
        }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitMethodDeclaration(this, data);
        }
    }

    /// <summary>: base(...) or : this(...); ConstructorInitializer.Null when absent.</summary>
    public class ConstructorInitializer : AbstractNode
    {
        public static readonly ConstructorInitializer Null = new NullConstructorInitializer();

        private ConstructorInitializerType constructorInitializerType;
        private List<Expression> arguments = new List<Expression>();

        public ConstructorInitializer()
        {
        }

        public ConstructorInitializerType ConstructorInitializerType { get { return constructorInitializerType; } set { constructorInitializerType = value; } }
        public List<Expression> Arguments { get { return arguments; } set { arguments = value ?? new List<Expression>(); } }
        public virtual bool IsNull { get { return false; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitConstructorInitializer(this, data);
        }
    }

    internal sealed class NullConstructorInitializer : ConstructorInitializer
    {
        internal override bool IsNullObject { get { return true; } }
        public override bool IsNull { get { return true; } }
        public override object AcceptVisitor(IAstVisitor visitor, object data) { return null; }
        public override string ToString() { return "[NullConstructorInitializer]"; }
    }

    public class ConstructorDeclaration : AbstractNode
    {
        private List<AttributeSection> attributes = new List<AttributeSection>();
        private Modifiers modifier;
        private string name = "";
        private List<ParameterDeclarationExpression> parameters = new List<ParameterDeclarationExpression>();
        private ConstructorInitializer constructorInitializer = ConstructorInitializer.Null;
        private BlockStatement body = BlockStatement.Null;

        public ConstructorDeclaration(string name, Modifiers modifier, List<ParameterDeclarationExpression> parameters, List<AttributeSection> attributes)
        {
            Name = name;
            this.modifier = modifier;
            Parameters = parameters;
            Attributes = attributes;
        }

        public List<AttributeSection> Attributes { get { return attributes; } set { attributes = value ?? new List<AttributeSection>(); } }
        public Modifiers Modifier { get { return modifier; } set { modifier = value; } }
        public string Name { get { return name; } set { name = value ?? ""; } }
        public List<ParameterDeclarationExpression> Parameters { get { return parameters; } set { parameters = value ?? new List<ParameterDeclarationExpression>(); } }
        public ConstructorInitializer ConstructorInitializer { get { return constructorInitializer; } set { constructorInitializer = value ?? ConstructorInitializer.Null; } }
        public BlockStatement Body { get { return body; } set { body = value ?? BlockStatement.Null; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitConstructorDeclaration(this, data);
        }
    }

    /// <summary>A field declaration; the type is on the declaration, the names in Fields.</summary>
    public class FieldDeclaration : AbstractNode
    {
        private List<AttributeSection> attributes = new List<AttributeSection>();
        private Modifiers modifier;
        private TypeReference typeReference = TypeReference.Null;
        private List<VariableDeclaration> fields = new List<VariableDeclaration>();

        public FieldDeclaration(List<AttributeSection> attributes)
        {
            Attributes = attributes;
        }

        public FieldDeclaration(List<AttributeSection> attributes, TypeReference typeReference, Modifiers modifier)
        {
            Attributes = attributes;
            TypeReference = typeReference;
            this.modifier = modifier;
        }

        public List<AttributeSection> Attributes { get { return attributes; } set { attributes = value ?? new List<AttributeSection>(); } }
        public Modifiers Modifier { get { return modifier; } set { modifier = value; } }
        public TypeReference TypeReference { get { return typeReference; } set { typeReference = value ?? TypeReference.Null; } }
        public List<VariableDeclaration> Fields { get { return fields; } set { fields = value ?? new List<VariableDeclaration>(); } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitFieldDeclaration(this, data);
        }
    }

    /// <summary>One declared name of a field or local; Initializer is Expression.Null when absent.</summary>
    public class VariableDeclaration : AbstractNode
    {
        private string name;
        private Expression initializer = Expression.Null;

        public VariableDeclaration(string name)
        {
            this.name = name;
        }

        public VariableDeclaration(string name, Expression initializer)
        {
            this.name = name;
            Initializer = initializer;
        }

        public string Name { get { return name; } set { name = value; } }
        public Expression Initializer { get { return initializer; } set { initializer = value ?? Expression.Null; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitVariableDeclaration(this, data);
        }
    }

    /// <summary>get accessor; Block is BlockStatement.Null for "get;".</summary>
    public class PropertyGetRegion : AbstractNode
    {
        public static readonly PropertyGetRegion Null = new NullPropertyGetRegion();

        private List<AttributeSection> attributes = new List<AttributeSection>();
        private Modifiers modifier;
        private BlockStatement block = BlockStatement.Null;

        public PropertyGetRegion(BlockStatement block, List<AttributeSection> attributes)
        {
            Block = block;
            Attributes = attributes;
        }

        public List<AttributeSection> Attributes { get { return attributes; } set { attributes = value ?? new List<AttributeSection>(); } }
        public Modifiers Modifier { get { return modifier; } set { modifier = value; } }
        public BlockStatement Block { get { return block; } set { block = value ?? BlockStatement.Null; } }
        public virtual bool IsNull { get { return false; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitPropertyGetRegion(this, data);
        }
    }

    internal sealed class NullPropertyGetRegion : PropertyGetRegion
    {
        public NullPropertyGetRegion() : base(null, null) { }
        internal override bool IsNullObject { get { return true; } }
        public override bool IsNull { get { return true; } }
        public override object AcceptVisitor(IAstVisitor visitor, object data) { return null; }
    }

    /// <summary>set (or init) accessor; Block is BlockStatement.Null for "set;".</summary>
    public class PropertySetRegion : AbstractNode
    {
        public static readonly PropertySetRegion Null = new NullPropertySetRegion();

        private List<AttributeSection> attributes = new List<AttributeSection>();
        private Modifiers modifier;
        private BlockStatement block = BlockStatement.Null;
        /// <summary>
        /// NRefactory has no init accessor. This stub models "init" as a PropertySetRegion and
        /// marks it only with this internal flag, so callers see init and set accessors as the same
        /// kind of node.
        /// </summary>
        internal bool isInit;

        public PropertySetRegion(BlockStatement block, List<AttributeSection> attributes)
        {
            Block = block;
            Attributes = attributes;
        }

        public List<AttributeSection> Attributes { get { return attributes; } set { attributes = value ?? new List<AttributeSection>(); } }
        public Modifiers Modifier { get { return modifier; } set { modifier = value; } }
        public BlockStatement Block { get { return block; } set { block = value ?? BlockStatement.Null; } }
        public virtual bool IsNull { get { return false; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitPropertySetRegion(this, data);
        }
    }

    internal sealed class NullPropertySetRegion : PropertySetRegion
    {
        public NullPropertySetRegion() : base(null, null) { }
        internal override bool IsNullObject { get { return true; } }
        public override bool IsNull { get { return true; } }
        public override object AcceptVisitor(IAstVisitor visitor, object data) { return null; }
    }

    /// <summary>A property; an expression-bodied one has a get region holding a return.</summary>
    public class PropertyDeclaration : AbstractNode
    {
        private List<AttributeSection> attributes = new List<AttributeSection>();
        private Modifiers modifier;
        private TypeReference typeReference = TypeReference.Null;
        private List<InterfaceImplementation> interfaceImplementations = new List<InterfaceImplementation>();
        private string name = "";
        private PropertyGetRegion getRegion = PropertyGetRegion.Null;
        private PropertySetRegion setRegion = PropertySetRegion.Null;
        private Expression initializer = Expression.Null;

        public PropertyDeclaration(Modifiers modifier, List<AttributeSection> attributes, string name)
        {
            this.modifier = modifier;
            Attributes = attributes;
            Name = name;
        }

        public List<AttributeSection> Attributes { get { return attributes; } set { attributes = value ?? new List<AttributeSection>(); } }
        public Modifiers Modifier { get { return modifier; } set { modifier = value; } }
        public TypeReference TypeReference { get { return typeReference; } set { typeReference = value ?? TypeReference.Null; } }
        public List<InterfaceImplementation> InterfaceImplementations { get { return interfaceImplementations; } set { interfaceImplementations = value ?? new List<InterfaceImplementation>(); } }
        public string Name { get { return name; } set { name = value ?? ""; } }
        public PropertyGetRegion GetRegion { get { return getRegion; } set { getRegion = value ?? PropertyGetRegion.Null; } }
        public PropertySetRegion SetRegion { get { return setRegion; } set { setRegion = value ?? PropertySetRegion.Null; } }
        /// <summary>The initializer of an auto-property (= value;), Expression.Null when absent.</summary>
        public Expression Initializer { get { return initializer; } set { initializer = value ?? Expression.Null; } }
        public bool HasGetRegion { get { return !getRegion.IsNull; } }
        public bool HasSetRegion { get { return !setRegion.IsNull; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitPropertyDeclaration(this, data);
        }
    }

    /// <summary>add or remove accessor of an event.</summary>
    public class EventAddRegion : AbstractNode
    {
        public static readonly EventAddRegion Null = new NullEventAddRegion();

        private List<AttributeSection> attributes = new List<AttributeSection>();
        private BlockStatement block = BlockStatement.Null;

        public EventAddRegion(List<AttributeSection> attributes)
        {
            Attributes = attributes;
        }

        public List<AttributeSection> Attributes { get { return attributes; } set { attributes = value ?? new List<AttributeSection>(); } }
        public BlockStatement Block { get { return block; } set { block = value ?? BlockStatement.Null; } }
        public virtual bool IsNull { get { return false; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitEventAddRegion(this, data);
        }
    }

    internal sealed class NullEventAddRegion : EventAddRegion
    {
        public NullEventAddRegion() : base(null) { }
        internal override bool IsNullObject { get { return true; } }
        public override bool IsNull { get { return true; } }
        public override object AcceptVisitor(IAstVisitor visitor, object data) { return null; }
    }

    public class EventRemoveRegion : AbstractNode
    {
        public static readonly EventRemoveRegion Null = new NullEventRemoveRegion();

        private List<AttributeSection> attributes = new List<AttributeSection>();
        private BlockStatement block = BlockStatement.Null;

        public EventRemoveRegion(List<AttributeSection> attributes)
        {
            Attributes = attributes;
        }

        public List<AttributeSection> Attributes { get { return attributes; } set { attributes = value ?? new List<AttributeSection>(); } }
        public BlockStatement Block { get { return block; } set { block = value ?? BlockStatement.Null; } }
        public virtual bool IsNull { get { return false; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitEventRemoveRegion(this, data);
        }
    }

    internal sealed class NullEventRemoveRegion : EventRemoveRegion
    {
        public NullEventRemoveRegion() : base(null) { }
        internal override bool IsNullObject { get { return true; } }
        public override bool IsNull { get { return true; } }
        public override object AcceptVisitor(IAstVisitor visitor, object data) { return null; }
    }

    /// <summary>An event: a field-like one (event T a = x;) or one with add/remove accessors.</summary>
    public class EventDeclaration : AbstractNode
    {
        private List<AttributeSection> attributes = new List<AttributeSection>();
        private Modifiers modifier;
        private TypeReference typeReference = TypeReference.Null;
        private List<InterfaceImplementation> interfaceImplementations = new List<InterfaceImplementation>();
        private string name = "";
        private Expression initializer = Expression.Null;
        private EventAddRegion addRegion = EventAddRegion.Null;
        private EventRemoveRegion removeRegion = EventRemoveRegion.Null;

        public EventDeclaration()
        {
        }

        public List<AttributeSection> Attributes { get { return attributes; } set { attributes = value ?? new List<AttributeSection>(); } }
        public Modifiers Modifier { get { return modifier; } set { modifier = value; } }
        public TypeReference TypeReference { get { return typeReference; } set { typeReference = value ?? TypeReference.Null; } }
        public List<InterfaceImplementation> InterfaceImplementations { get { return interfaceImplementations; } set { interfaceImplementations = value ?? new List<InterfaceImplementation>(); } }
        public string Name { get { return name; } set { name = value ?? ""; } }
        public Expression Initializer { get { return initializer; } set { initializer = value ?? Expression.Null; } }
        public EventAddRegion AddRegion { get { return addRegion; } set { addRegion = value ?? EventAddRegion.Null; } }
        public EventRemoveRegion RemoveRegion { get { return removeRegion; } set { removeRegion = value ?? EventRemoveRegion.Null; } }
        public bool HasAddRegion { get { return !addRegion.IsNull; } }
        public bool HasRemoveRegion { get { return !removeRegion.IsNull; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitEventDeclaration(this, data);
        }
    }

    public class DelegateDeclaration : AbstractNode
    {
        private List<AttributeSection> attributes = new List<AttributeSection>();
        private Modifiers modifier;
        private TypeReference returnType = TypeReference.Null;
        private string name = "";
        private List<TemplateDefinition> templates = new List<TemplateDefinition>();
        private List<ParameterDeclarationExpression> parameters = new List<ParameterDeclarationExpression>();

        public DelegateDeclaration(Modifiers modifier, List<AttributeSection> attributes)
        {
            this.modifier = modifier;
            Attributes = attributes;
        }

        public List<AttributeSection> Attributes { get { return attributes; } set { attributes = value ?? new List<AttributeSection>(); } }
        public Modifiers Modifier { get { return modifier; } set { modifier = value; } }
        public TypeReference ReturnType { get { return returnType; } set { returnType = value ?? TypeReference.Null; } }
        public string Name { get { return name; } set { name = value ?? ""; } }
        public List<TemplateDefinition> Templates { get { return templates; } set { templates = value ?? new List<TemplateDefinition>(); } }
        public List<ParameterDeclarationExpression> Parameters { get { return parameters; } set { parameters = value ?? new List<ParameterDeclarationExpression>(); } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitDelegateDeclaration(this, data);
        }
    }

    /// <summary>
    /// A parameter. In a lambda with untyped parameters TypeReference is TypeReference.Null.
    /// DefaultValue is Expression.Null when absent.
    /// </summary>
    public class ParameterDeclarationExpression : Expression
    {
        private List<AttributeSection> attributes = new List<AttributeSection>();
        private ParameterModifiers paramModifier;
        private TypeReference typeReference = TypeReference.Null;
        private string parameterName;
        private Expression defaultValue = Expression.Null;

        public ParameterDeclarationExpression(TypeReference typeReference, string parameterName)
        {
            TypeReference = typeReference;
            this.parameterName = parameterName;
        }

        public ParameterDeclarationExpression(TypeReference typeReference, string parameterName, ParameterModifiers paramModifier)
            : this(typeReference, parameterName)
        {
            this.paramModifier = paramModifier;
        }

        public List<AttributeSection> Attributes { get { return attributes; } set { attributes = value ?? new List<AttributeSection>(); } }
        public ParameterModifiers ParamModifier { get { return paramModifier; } set { paramModifier = value; } }
        public TypeReference TypeReference { get { return typeReference; } set { typeReference = value ?? TypeReference.Null; } }
        public string ParameterName { get { return parameterName; } set { parameterName = value; } }
        public Expression DefaultValue { get { return defaultValue; } set { defaultValue = value ?? Expression.Null; } }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitParameterDeclarationExpression(this, data);
        }
    }
}
