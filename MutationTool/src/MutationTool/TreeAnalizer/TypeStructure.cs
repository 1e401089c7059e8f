/*
 * Builds an inheritance forest from the given types. Each type is wrapped in a TypeNode, and two
 * nodes are linked when one's BaseType is the other. A synthetic object node becomes the parent of
 * the types that derive directly from object. allTypes keeps every node for lookups, while
 * TopLevelTypes is pruned to the nodes that have no parent.
 */
using System;
using System.Collections.Generic;

namespace MutationTool.TreeAnalizer
{
    public class TypeStructure
    {
        public List<TypeNode> TopLevelTypes { get { return topLevelTypes; } }
        private List<TypeNode> topLevelTypes = new List<TypeNode>();
        private List<TypeNode> allTypes = new List<TypeNode>();

        public TypeStructure(List<Type> list)
        {
            for (int i = 0; i < list.Count; i++) topLevelTypes.Add(new TypeNode(list[i]));

            for (int i = 0; i < topLevelTypes.Count; i++)
            {
                // Because j starts at i, each pair is checked once in both directions, which
                // avoids duplicate child links for distinct input types.
                for (int j = i; j < topLevelTypes.Count; j++)
                {
                    TypeNode n1 = topLevelTypes[i];
                    TypeNode n2 = topLevelTypes[j];
                    if (n1.CurrentType.BaseType == n2.CurrentType) { n2.Children.Add(n1); n1.Parent = n2; }
                    if (n2.CurrentType.BaseType == n1.CurrentType) { n1.Children.Add(n2); n2.Parent = n1; }
                }
            }
            TypeNode objectNode = new TypeNode(typeof(object));
            for (int i = 0; i < topLevelTypes.Count; i++)
            {
                if (topLevelTypes[i].CurrentType.BaseType == typeof(object)) { objectNode.Children.Add(topLevelTypes[i]); topLevelTypes[i].Parent = objectNode; }
            }
            topLevelTypes.Add(objectNode);
            // Captured before pruning, so lookups also find nodes that end up nested under a
            // parent.
            allTypes.AddRange(topLevelTypes);

            // The i-- rechecks the element that shifts into index i after a removal. A type whose
            // base is neither in the list nor object stays a root.
            for (int i = 0; i < topLevelTypes.Count; i++)
            {
                if (topLevelTypes[i].Parent != null) { topLevelTypes.RemoveAt(i); i--; }
            }
        }

        /// <summary>
        /// Matches either the short Type.Name or the type that Type.GetType resolves from name. The
        /// first match in allTypes order wins, so a short name shared by several types returns the
        /// earliest one, and the result is null when nothing matches.
        /// </summary>
        public TypeNode findNode(string name)
        {
            Type type = Type.GetType(name);
            for (int i = 0; i < allTypes.Count; i++)
            {
                if (allTypes[i].CurrentType.Name == name || type != null && allTypes[i].CurrentType == type) { return allTypes[i]; }
            }
            return null;
        }

        public TypeNode findNodeFast(string name)
        {
            Type type = Type.GetType(name);
            // Same match as findNode; null when nothing matches.
            return allTypes.Find(tn => tn.CurrentType.Name == name || type != null && tn.CurrentType == type);
        }
    }
}
