/*
 * Fills in missing source positions in an NRefactory syntax tree by walking it through reflection.
 * Complete starts viewSubtree at the compilation unit. viewSubtree descends through list elements
 * and through Statement or Expression properties, and hands each node whose start is not (0,0) to
 * transform. transform copies that node's start and end onto any descendant whose own start or end
 * equals (0,0), and recurses so the values flow downward. The tree is changed in place.
 */
using System;
using System.Collections.Generic;
using ICSharpCode.NRefactory.Ast;
using System.Collections;
using System.Reflection;

namespace MutationTool.TreeAnalizer
{
    public static class ParseTreeCompleter
    {
        private delegate bool CheckNodeFunction(AbstractNode obj);
        private delegate void TransformFunction(AbstractNode obj);

        /// <summary>
        /// A node counts as anchored when it is non-null and its start location does not equal
        /// point (0,0). Only anchored nodes are passed to transform.
        /// </summary>
        private static bool checkNode(AbstractNode n)
        {
            if (n != null && !n.StartLocation.Equals(new System.Drawing.Point(0, 0)))
            { return true; }
            else return false;
        }

        private static void transform(AbstractNode n)
        {
            // Every public property is inspected, so both child lists and single child nodes are
            // reached without knowing the concrete node type.
            PropertyInfo[] properties = n.GetType().GetProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                // Each AbstractNode element of a list takes the parent's bounds for whichever of
                // start or end is zero. For example, with a parent at (3,1)-(3,20), a child with a
                // known start but zero end keeps its start and receives end (3,20).
                if (typeof(IList).IsAssignableFrom(properties[i].PropertyType))
                {
                    IList list = (properties[i].GetValue(n, null) as IList);
                    if (list != null)
                        foreach (var item in list)
                        {
                            if (item is AbstractNode)
                            {
                                var child = item as AbstractNode;
                                if (child.StartLocation.Equals(new System.Drawing.Point(0,0)))
                                {
                                    child.StartLocation = n.StartLocation;
                                }
                                if (child.EndLocation.Equals(new System.Drawing.Point(0,0)))
                                {
                                    child.EndLocation = n.EndLocation;
                                }

                                // Recursing after the copy lets grandchildren inherit the value
                                // the child has just received.
                                transform(child);
                            }
                        }
                }
                    else
                        if (typeof(AbstractNode).IsAssignableFrom(properties[i].PropertyType))
                        {
                            AbstractNode child = properties[i].GetValue(n, null) as AbstractNode;
                            // Skipping a property that returns the node itself prevents endless
                            // recursion, and skipping null avoids dereferencing a missing child.
                            if (child != n && child != null)
                            {
                                ICSharpCode.NRefactory.Location tempLoc = child.StartLocation;
                                if (tempLoc.Equals(new System.Drawing.Point()))
                                    child.StartLocation = n.StartLocation;
                                tempLoc = child.EndLocation;
                                if (tempLoc.Equals(new System.Drawing.Point()))
                                    child.EndLocation = n.EndLocation;
                                transform(child);
                            }
                        }

            }
        }

        /// <summary>
        /// Depth-first walk over the tree. A value that is neither a list nor a Statement or
        /// Expression is not descended into.
        /// </summary>
        private static void viewSubtree(AbstractNode parent, CheckNodeFunction checkNode, TransformFunction transform)
        {
            if (parent == null) return;
            PropertyInfo[] properties = parent.GetType().GetProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                // Following Parent would climb back up the tree and recurse without end, so that
                // property is ignored.
                if (properties[i].Name == "Parent")
                { ; }
                else
                {
                    object obj = properties[i].GetValue(parent, null);
                    if (obj != null)
                        if (typeof(IList).IsAssignableFrom(obj.GetType()))
                        {
                            IList list = obj as IList;
                            for (int k = 0; k < list.Count; k++)
                            {
                                // Elements that are not AbstractNode become null here. checkNode
                                // rejects null, and the recursive call returns at once for null.
                                var child = list[k] as AbstractNode;
                                if (checkNode(child))
                                {
                                    transform(child);
                                }
                                // The walk continues below every element, even unanchored ones, so
                                // anchored nodes deeper in the tree are still found.
                                viewSubtree((list[k] as AbstractNode), checkNode, transform);
                            }
                        }
                        else if ((typeof(Statement).IsAssignableFrom(obj.GetType())
                            || typeof(Expression).IsAssignableFrom(obj.GetType()))
                            && (obj as AbstractNode) != parent)
                        {
                            var child = obj as AbstractNode;
                            if (checkNode(child))
                            {
                                transform(child);
                            }
                            viewSubtree((obj as AbstractNode), checkNode, transform);
                        }
                }
            }

        }

        /// <summary>
        /// Entry point. It returns nothing, and the positions are written directly onto the nodes
        /// of the given compilation unit.
        /// </summary>
        public static void Complete(CompilationUnit compilationUnit)
        {
            viewSubtree(compilationUnit, checkNode, transform);
        }
    }
}
