using System.Collections.Generic;
using ICSharpCode.NRefactory.Ast;
using MutationTool.MutationManager;

namespace MutationTool.TreeAnalizer
{
    /// <summary>
    /// Builds the inheritance structure of the types declared in an object's source files.
    /// </summary>
    public class ClassHierarchyBuilder
    {
        public ClassHierarchyBuilder()
        {
        }

        /// <summary>
        /// One node per type declaration (nested types included) of every file, with the base
        /// types as written; InheritanceStructure links them by name.
        /// </summary>
        public InheritanceStructure buildClassHierarchy(MutatedObject mo)
        {
            List<InheritanceNode> nodes = new List<InheritanceNode>();
            foreach (MutatedFile file in mo.ListFiles())
            {
                if (file.Root != null)
                    collect(file.Root.Children, nodes);
            }
            return new InheritanceStructure(nodes);
        }

        private void collect(List<INode> children, List<InheritanceNode> nodes)
        {
            foreach (INode child in children)
            {
                TypeDeclaration td = child as TypeDeclaration;
                if (td != null)
                {
                    InheritanceNode node = new InheritanceNode(td);
                    node.ParentTypes.AddRange(td.BaseTypes);
                    nodes.Add(node);
                    collect(td.Children, nodes);
                }
                else if (child is NamespaceDeclaration)
                {
                    collect(((NamespaceDeclaration)child).Children, nodes);
                }
            }
        }
    }
}
