/*
 * Models a node in a tree of types, holding its type, a settable parent and a list of child nodes,
 * and gathers every type below it by recursing through the children.
 */
using System;
using System.Collections.Generic;

namespace MutationTool.TreeAnalizer
{
    public class TypeNode
    {

        private TypeNode parent;
        private Type currentType;

        public TypeNode Parent
        {
            get { return parent; }
            // Setting Parent does not add this node to the parent's Children list, so both links
            // must be kept in step by the caller.
            set { parent = value;}
        }

        public Type CurrentType
        {
            get { return currentType; }
        }

        internal List<TypeNode> Children
        {
            get { return children; }
        }


        private List<TypeNode> children = new List<TypeNode>();
   
        public TypeNode(Type t)
        {
            this.currentType = t;
        }

        public override string ToString()
        {
            return CurrentType.Name;
        }

        private List<Type> getChildTypes()
        {
            List<Type> types = new List<Type>();
            // Post-order walk: each child's own descendants come before the child's type, so root
            // A with child B over C yields [C, B]. A leaf yields an empty list.
            for (int i = 0; i < Children.Count; i++)
            {
                types.AddRange(Children[i].getChildTypes());
                types.Add(Children[i].CurrentType);
            }
            return types;
        }

        public List<Type> Descendants
        {
            get { 
                // A fresh list is built on each read, so callers may change it without touching
                // the tree.
                List<Type> types = new List<Type>();
                types.AddRange(getChildTypes());
                return types;
            }
        }
    }
}
