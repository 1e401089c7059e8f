// Stand-in for the C# syntax-tree library (NRefactory 4 API): a reference to a type as written.
using System;
using System.Collections.Generic;
using System.Text;

namespace ICSharpCode.NRefactory.Ast
{
    /// <summary>
    /// A type as written. Keyword types are held by their CLR full name ("int" is "System.Int32",
    /// "void" is "System.Void"); the printer writes the keyword back. Type is the name without
    /// type arguments, which are in GenericTypes; RankSpecifier holds one entry per array rank
    /// (the number of commas in it).
    /// </summary>
    public class TypeReference : AbstractNode
    {
        private static readonly Dictionary<string, string> keywordToClr = new Dictionary<string, string>
        {
            { "bool", "System.Boolean" }, { "byte", "System.Byte" }, { "sbyte", "System.SByte" },
            { "char", "System.Char" }, { "decimal", "System.Decimal" }, { "double", "System.Double" },
            { "float", "System.Single" }, { "int", "System.Int32" }, { "uint", "System.UInt32" },
            { "long", "System.Int64" }, { "ulong", "System.UInt64" }, { "object", "System.Object" },
            { "short", "System.Int16" }, { "ushort", "System.UInt16" }, { "string", "System.String" },
            { "void", "System.Void" },
        };
        private static readonly Dictionary<string, string> clrToKeyword = new Dictionary<string, string>();

        // declared after the keyword table, which its constructor reads
        public static readonly TypeReference Null = new NullTypeReference();

        static TypeReference()
        {
            foreach (KeyValuePair<string, string> pair in keywordToClr)
                clrToKeyword[pair.Value] = pair.Key;
        }

        private string type = "";
        private List<TypeReference> genericTypes = new List<TypeReference>();
        private int[] rankSpecifier = new int[0];
        internal int pointerNestingLevel;
        internal bool isNullableShorthand;

        public TypeReference(string type)
        {
            Type = type;
        }

        public TypeReference(string type, List<TypeReference> genericTypes)
            : this(type)
        {
            if (genericTypes != null)
                this.genericTypes = genericTypes;
        }

        internal TypeReference(string type, int[] rankSpecifier)
            : this(type)
        {
            RankSpecifier = rankSpecifier;
        }

        /// <summary>The name without type arguments; a C# keyword is stored as its CLR name.</summary>
        public string Type
        {
            get { return type; }
            set
            {
                string t = value ?? "";
                string clr;
                type = keywordToClr.TryGetValue(t, out clr) ? clr : t;
            }
        }

        public List<TypeReference> GenericTypes
        {
            get { return genericTypes; }
            set { genericTypes = value ?? new List<TypeReference>(); }
        }

        internal int[] RankSpecifier
        {
            get { return rankSpecifier; }
            set { rankSpecifier = value ?? new int[0]; }
        }

        public bool IsArrayType { get { return rankSpecifier.Length > 0; } }

        public virtual bool IsNull { get { return false; } }

        /// <summary>The reflection name: type arguments counted as `N, array ranks as [] / [,].</summary>
        public string SystemType
        {
            get
            {
                StringBuilder b = new StringBuilder(type);
                if (genericTypes.Count > 0)
                    b.Append('`').Append(genericTypes.Count);
                AppendRanks(b);
                return b.ToString();
            }
        }

        /// <summary>The C# keyword for a CLR name of a keyword type, or null.</summary>
        public static string GetKeyword(string clrName)
        {
            string k;
            return clrName != null && clrToKeyword.TryGetValue(clrName, out k) ? k : null;
        }

        internal void AppendRanks(StringBuilder b)
        {
            for (int i = 0; i < pointerNestingLevel; i++)
                b.Append('*');
            foreach (int rank in rankSpecifier)
                b.Append('[').Append(',', rank).Append(']');
        }

        /// <summary>The type as a C# name: Name, Name&lt;A,B&gt;, Name[] (CLR names for keywords).</summary>
        public override string ToString()
        {
            StringBuilder b = new StringBuilder(type);
            if (genericTypes.Count > 0)
            {
                b.Append('<');
                for (int i = 0; i < genericTypes.Count; i++)
                {
                    if (i > 0)
                        b.Append(',');
                    b.Append(genericTypes[i]);
                }
                b.Append('>');
            }
            AppendRanks(b);
            return b.ToString();
        }

        public override object AcceptVisitor(IAstVisitor visitor, object data)
        {
            return visitor.VisitTypeReference(this, data);
        }
    }

    internal sealed class NullTypeReference : TypeReference
    {
        public NullTypeReference() : base("") { }
        internal override bool IsNullObject { get { return true; } }
        public override bool IsNull { get { return true; } }
        public override object AcceptVisitor(IAstVisitor visitor, object data) { return null; }
        public override string ToString() { return "[NullTypeReference]"; }
    }
}
