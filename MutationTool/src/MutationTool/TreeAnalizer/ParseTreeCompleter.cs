using System;
using System.Collections.Generic;
using ICSharpCode.NRefactory.Ast;
using System.Collections;
using System.Reflection;

namespace MutationTool.TreeAnalizer
{
    /// <summary>
    /// Fills in missing source locations in an NRefactory tree by copying them down from the
    /// parent, so every statement and expression has a usable position.
    /// </summary>
    public static class ParseTreeCompleter
    {
        private delegate bool CheckNodeFunction(AbstractNode obj);
        private delegate void TransformFunction(AbstractNode obj);

        /// <summary>
        /// A node at (0,0) carries no location of its own; only nodes with a real start are used as
        /// sources for their children.
        /// </summary>
        private static bool checkNode(AbstractNode n)
        {
            if (n != null && !n.StartLocation.Equals(new System.Drawing.Point(0, 0)))
            { return true; }
            else return false;
        }

        /// <summary>
        /// Walks every list and node property by reflection; each child still at (0,0) takes its
        /// parent's start or end, then the same is done below it, so positions flow down from the
        /// nearest located ancestor.
        /// </summary>
        private static void transform(AbstractNode n)
        {
            PropertyInfo[] properties = n.GetType().GetProperties();
            for (int i = 0; i < properties.Length; i++)
            {
                if (typeof(IList).IsAssignableFrom(properties[i].PropertyType))
                {
                    IList temp = (properties[i].GetValue(n, null) as IList);
                    if (temp != null)
                        foreach (var obj in temp)
                        {
                            if (obj is AbstractNode)
                            {
                                var temp1 = obj as AbstractNode;
                                if (temp1.StartLocation.Equals(new System.Drawing.Point(0,0)))
                                {
                                    temp1.StartLocation = n.StartLocation;
                                }
                                if (temp1.EndLocation.Equals(new System.Drawing.Point(0,0)))
                                {
                                    temp1.EndLocation = n.EndLocation;
                                }

                                transform(temp1);
                            }
                        }
                }
                    else
                        if (typeof(AbstractNode).IsAssignableFrom(properties[i].PropertyType))
                        {
                            AbstractNode temp = properties[i].GetValue(n, null) as AbstractNode;
                            // Skips a property that returns the node itself, which would otherwise
                            // recurse forever.
                            if (temp != n && temp != null)
                            {
                                ICSharpCode.NRefactory.Location tempLoc = temp.StartLocation;
                                if (tempLoc.Equals(new System.Drawing.Point()))
                                    temp.StartLocation = n.StartLocation;
                                tempLoc = temp.EndLocation;
                                if (tempLoc.Equals(new System.Drawing.Point()))
                                    temp.EndLocation = n.EndLocation;
                                transform(temp);
                            }
                        }

            }
        }

        /// <summary>
        /// Visits the whole tree and applies transform from each located node; the Parent property
        /// is skipped so the walk goes only downward and cannot loop back up.
        /// </summary>
        private static void viewSubtree(AbstractNode parent, CheckNodeFunction checkNode, TransformFunction transform)
        {
            if (parent == null) return;
            Type parentType = parent.GetType();
            PropertyInfo[] p = parentType.GetProperties();
            for (int i = 0; i < p.Length; i++)
            {
                if (p[i].Name == "Parent")
                { ; }
                else
                {
                    object obj = p[i].GetValue(parent, null);
                    if (obj != null)
                        if (typeof(IList).IsAssignableFrom(obj.GetType()))
                        {
                            int j = 0;
                            IList l = obj as IList;
                            for (int k = j; k < l.Count; k++)
                            {
                                var n1 = l[k] as AbstractNode;
                                // Non-node list items become null here; checkNode rejects null and
                                // the recursive call returns on it.
                                if (checkNode(n1))
                                {
                                    transform(n1);
                                }
                                viewSubtree((l[k] as AbstractNode), checkNode, transform);
                            }
                        }
                        else if ((typeof(Statement).IsAssignableFrom(obj.GetType())
                            || typeof(Expression).IsAssignableFrom(obj.GetType()))
                            && (obj as AbstractNode) != parent)
                        {
                            var n = obj as AbstractNode;
                            if (checkNode(n))
                            {
                                transform(n);
                            }
                            viewSubtree((obj as AbstractNode), checkNode, transform);
                        }
                }
            }

        }

        public static void Complete(CompilationUnit compilationUnit)
        {
            viewSubtree(compilationUnit, checkNode, transform);
        }
    }
}
