// Stand-in for the C# syntax-tree library (NRefactory 4 API): sets Parent on every node by
// walking the same public properties the callers walk by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using ICSharpCode.NRefactory.Ast;

namespace ICSharpCode.NRefactory.Parser
{
    internal static class ParentSetter
    {
        private static readonly Dictionary<Type, PropertyInfo[]> childProperties = new Dictionary<Type, PropertyInfo[]>();

        /// <summary>
        /// Parent is set only by this pass, after the tree is built, unlike NRefactory, where each
        /// child property setter sets Parent itself.
        /// </summary>
        public static void SetParents(AbstractNode root)
        {
            Stack<AbstractNode> todo = new Stack<AbstractNode>();
            todo.Push(root);
            while (todo.Count > 0)
            {
                AbstractNode node = todo.Pop();
                foreach (PropertyInfo property in ChildProperties(node.GetType()))
                {
                    object value = property.GetValue(node, null);
                    IList list = value as IList;
                    if (list != null)
                    {
                        foreach (object item in list)
                            Adopt(node, item as AbstractNode, todo);
                    }
                    else
                        Adopt(node, value as AbstractNode, todo);
                }
            }
        }

        private static void Adopt(AbstractNode parent, AbstractNode child, Stack<AbstractNode> todo)
        {
            if (child == null || child.IsNullObject)
                return;
            child.Parent = parent;
            todo.Push(child);
        }

        private static PropertyInfo[] ChildProperties(Type type)
        {
            PropertyInfo[] result;
            if (childProperties.TryGetValue(type, out result))
                return result;
            List<PropertyInfo> found = new List<PropertyInfo>();
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.Name == "Parent" || property.GetIndexParameters().Length > 0)
                    continue;
                if (typeof(INode).IsAssignableFrom(property.PropertyType) || typeof(IList).IsAssignableFrom(property.PropertyType))
                    found.Add(property);
            }
            result = found.ToArray();
            childProperties[type] = result;
            return result;
        }
    }
}
