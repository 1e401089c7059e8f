/*
 * Wraps one parsed type declaration and answers questions about which members it has, counting
 * members inherited from linked parent nodes. The parent, child and base-type lists are exposed
 * for callers to fill, and nothing here links nodes itself. Each member list is built on its first
 * read: it walks the parent nodes, which build their own lists the same way, keeps the parents'
 * public, protected or internal members, and then appends what MemberFinder collects from this
 * declaration. Because each list is cached, all parent links must be in place before any member
 * list or has-query is first used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.NRefactory;
using ICSharpCode.NRefactory.Ast;
using ICSharpCode.NRefactory.PrettyPrinter;

namespace MutationTool.TreeAnalizer
{
    /// <summary>
    /// One parsed type in the inheritance graph. Member lists are built lazily and combine the
    /// non-private members of parent nodes with the members this type declares.
    /// </summary>
    public class InheritanceNode
    {
        /// <summary>
        /// Base types as they appear on this node; IsCloneable compares their Type strings by
        /// simple name.
        /// </summary>
        private List<TypeReference> parentTypes = new List<TypeReference>();
        private Dictionary<string,Stack<TypeReference>> fieldDictionary = null;
        /// <summary>
        /// The four member lists stay null until their getter first runs; null means not built yet.
        /// </summary>
        private List<MethodDeclaration> methods = null;
        private List<FieldDeclaration> fields = null;
        private List<PropertyDeclaration> properties = null;
        private List<ConstructorDeclaration> constructors = null;
        /// <summary>
        /// Other nodes taken as this node's parents; the member getters and IsCloneable recurse
        /// through them.
        /// </summary>
        private List<InheritanceNode> parentNodes=new List<InheritanceNode>();
        private TypeDeclaration nodeType = null;
        /// <summary>
        /// The reverse links of parentNodes; this class stores them but does not read them.
        /// </summary>
        private List<InheritanceNode> childrenNodes = new List<InheritanceNode>();

        public InheritanceNode(TypeDeclaration typedecl)
        {
            nodeType = typedecl;
        }
        public List<ConstructorDeclaration> Constructors
        {
            get
            {
                // Computed once and cached; parents added after the first read are not reflected.
                if (constructors == null)
                {
                    constructors = new List<ConstructorDeclaration>();
                    // Parents are visited in list order, so inherited constructors appear grouped
                    // by parent in that order.
                    foreach (InheritanceNode parentNode in parentNodes)
                    {
                        // Reading parentNode.Constructors builds and caches the parent's list
                        // first, so a grandparent's non-private constructors arrive through the
                        // parent.
                        foreach (ConstructorDeclaration constructorInner in parentNode.Constructors)
                        {
                            // Private members and members with no access modifier (which default
                            // to private) are not inherited.
                            if ((constructorInner.Modifier & (Modifiers.Public | Modifiers.Protected | Modifiers.Internal)) != Modifiers.None)
                                constructors.Add(constructorInner);
                        }
                    }
                    // A fresh MemberFinder is run over this node's own declaration; its
                    // Constructors list supplies the constructors written in this type, appended
                    // after the inherited ones.
                    MemberFinder mf = new MemberFinder();
                    NodeType.AcceptVisitor( mf, System.DBNull.Value);
                    constructors.AddRange(mf.Constructors);
                }
                return constructors;
            }

        }
        public List<MethodDeclaration> Methods
        {
            get
            {
                // Built like Constructors: inherited non-private methods from each parent in
                // order, then this declaration's own methods. Unlike Properties, no name-based
                // replacement is done, so equal names from several sources all stay.
                if (methods == null)
                {
                    methods = new List<MethodDeclaration>();
                    foreach (InheritanceNode parentNode in parentNodes)
                    {
                        foreach (MethodDeclaration methodInner in parentNode.Methods)
                        {
                            if ((methodInner.Modifier & (Modifiers.Public | Modifiers.Protected | Modifiers.Internal)) != Modifiers.None)
                                methods.Add(methodInner);
                        }
                    }
                    MemberFinder mf = new MemberFinder();
                    NodeType.AcceptVisitor( mf, System.DBNull.Value);
                    methods.AddRange(mf.Methods);
                }
                return methods;
            }

        }

        public List<FieldDeclaration> Fields
        {
            get
            {
                // Holds FieldDeclaration nodes, each of which may declare several variables;
                // hasField looks inside them.
                if (fields == null)
                {
                    fields = new List<FieldDeclaration>();
                    foreach (InheritanceNode parentNode in parentNodes)
                    {
                        foreach (FieldDeclaration fieldInner in parentNode.Fields)
                        {
                            if ((fieldInner.Modifier & (Modifiers.Public | Modifiers.Protected | Modifiers.Internal)) != Modifiers.None)
                                fields.Add(fieldInner);
                        }
                    }
                    MemberFinder mf = new MemberFinder();
                    NodeType.AcceptVisitor(mf, System.DBNull.Value);
                    fields.AddRange(mf.Fields);
                }
                return fields;
            }

        }
        public List<PropertyDeclaration> Properties
        {
            get
            {
                if (properties == null)
                {
                    properties = new List<PropertyDeclaration>();
                    // For parent A with public P and parent B with public override P, A's P is
                    // added first, then removed when B's P arrives, leaving only B's.
                    foreach (InheritanceNode parentNode in parentNodes)
                    {
                        foreach (PropertyDeclaration propertyInner in parentNode.Properties)
                        {
                            // Tested with a bit mask because property modifiers can combine flags
                            // such as Public | Override.
                            if ((propertyInner.Modifier & (Modifiers.Public | Modifiers.Protected | Modifiers.Internal)) != Modifiers.None)
                            {
                                // An override or new property replaces any inherited property of
                                // the same name collected so far.
                                if ((propertyInner.Modifier & Modifiers.Override) == Modifiers.Override || (propertyInner.Modifier & Modifiers.New) == Modifiers.New)
                                {
                                    for (int i = 0; i < properties.Count; i++)
                                    {
                                        if (properties[i].Name == propertyInner.Name)
                                        {
                                            properties.RemoveAt(i);
                                            // Steps back after removal so the element that shifted
                                            // into index i is not skipped.
                                            i--;
                                        }

                                    }

                                }
                                // A property without override or new is added even if one with the
                                // same name is already in the list.
                                properties.Add(propertyInner);
                            }
                        }
                    }
                    MemberFinder mf = new MemberFinder();
                    NodeType.AcceptVisitor(mf, System.DBNull.Value);
                    // Own declarations are appended as found, without the name-based replacement
                    // applied to inherited ones.
                    properties.AddRange(mf.Properties);
                }
                return properties;
            }

        }
        /// <summary>
        /// Searches the combined list, so an inherited non-private constructor with n parameters
        /// also counts; for n = 0 the result matches hasConstructorWithZeroParams.
        /// </summary>
        public bool hasConstructorWithParams(int n)
        {
            foreach (ConstructorDeclaration node in this.Constructors)
            {
                if (node.Parameters.Count == n)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Only the parameter count of the given constructor is compared; parameter types and
        /// modifiers are ignored, so (int) and (string) count as compatible.
        /// </summary>
        public bool hasCompatibleConstructor(ConstructorDeclaration constructor)
        {
            foreach (ConstructorDeclaration node in this.Constructors)
            {
                if (node.Parameters.Count == constructor.Parameters.Count)
                {
                    return true;
                }
            }
            return false;
        }
        public bool hasMethod(string name, List<string> types)
        {
            foreach (MethodDeclaration node in this.Methods)
            {
                // Matches on name and parameter count only; the parameter type names are not
                // compared.
                if (node.Parameters.Count != types.Count) continue;
                if (node.Name == name)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// A declaration such as "int a, b;" is one FieldDeclaration with two VariableDeclarations,
        /// so both a and b are found by name.
        /// </summary>
        public bool hasField(string name)
        {
            foreach (FieldDeclaration node in this.Fields)
            {
                foreach (VariableDeclaration variable in node.Fields)
                {
                    if (variable.Name == name) return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Properties already reflects inheritance, so a name supplied by a parent's public,
        /// protected or internal property returns true.
        /// </summary>
        public bool hasProperty(string name)
        {
            foreach (PropertyDeclaration node in this.Properties)
            {
                if (node.Name == name) return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true as soon as any constructor, own or inherited, has an empty parameter list;
        /// with no constructors in the list at all it returns false.
        /// </summary>
        public bool hasConstructorWithZeroParams()
        {
            foreach (ConstructorDeclaration node in this.Constructors)
            {
                if (node.Parameters.Count == 0) return true;
            }
            return false;
        }
        

        /// <summary>
        /// Returned by reference; callers add to it, and changes show up in IsCloneable on its next
        /// call.
        /// </summary>
        public List<TypeReference> ParentTypes
        {
            get { return parentTypes; }
        }
        /// <summary>
        /// Returned by reference so a caller can link parents; member lists already cached do not
        /// change when links are added later.
        /// </summary>
        public List<InheritanceNode> ParentNodes
        {
            get { return parentNodes; }

        }
        public TypeDeclaration  NodeType
        {
            get { return nodeType; }
        }
        public List<InheritanceNode> ChildrenNodes
        {
            get { return childrenNodes; }
        }
        /// <summary>
        /// This node's own base types are checked before any ancestor, and the first match ends the
        /// search with true.
        /// </summary>
        public bool IsCloneable()
        {
            for (int i = 0; i < ParentTypes.Count; i++) 
            {
                // Matched by simple name, so a fully qualified System.ICloneable reference does
                // not match here.
                if (ParentTypes[i].Type == "ICloneable") return true;
            }
            // Searches up through all ancestors recursively.
            for (int i = 0; i < ParentNodes.Count; i++)
            {
                if (ParentNodes[i].IsCloneable()) return true;
            }
            return false ;
        }
    }
}
