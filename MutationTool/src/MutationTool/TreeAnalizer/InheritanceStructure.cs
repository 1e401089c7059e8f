/*
 * Builds a parent/child graph over a list of InheritanceNode objects and answers name lookups on
 * it. The constructor keeps a name-sorted copy for binary search and links each node to every
 * other node whose type name appears among its ParentTypes. It then strips every node that got a
 * parent from the caller's list and keeps what remains as the top-level classes. findNodeByName
 * searches the sorted copy, which is fixed at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.NRefactory.Ast;
namespace MutationTool.TreeAnalizer
{
    public class InheritanceStructure
    {
        
        
          private List<InheritanceNode> topLevelClasses = new List<InheritanceNode>();
          private List<InheritanceNode> allSortedNodes = new List<InheritanceNode>();
          public  InheritanceStructure(List<InheritanceNode> nodes)
          {
              // The copy is made and sorted before the input list is pruned below, so it still
              // holds every node.
              allSortedNodes.AddRange(nodes);
              allSortedNodes.Sort(new Comparison<InheritanceNode>(CompareNodes));
              for (int i = 0; i < nodes.Count; i++)
              {
                  InheritanceNode node = nodes[i];
                  if (node.ParentTypes.Count > 0)
                  {
                      for (int j = 0; j < nodes.Count; j++)
                      {
                          if (j != i)
                          {
                              InheritanceNode possibleParent = nodes[j];
                              // Parents are matched by name alone: a TypeReference built from the
                              // candidate's name is compared on Type with each declared parent. A
                              // declared parent missing from the list links nothing, so such a
                              // node stays top-level.
                              if (hasType(node.ParentTypes, new TypeReference(possibleParent.NodeType.Name)))
                              {
                                  possibleParent.ChildrenNodes.Add(node);
                                  node.ParentNodes.Add(possibleParent);
                              }
                          }
                      }
                  }
              }
              // Removes linked children in place from the list passed in, so the caller's list
              // shrinks; i-- makes the loop revisit the index the next element slides into.
              for (int i = 0; i < nodes.Count; i++)
              {
                  if (nodes[i].ParentNodes.Count > 0)
                  {
                      nodes.RemoveAt(i);
                      i--;
                  }
              }
              
              topLevelClasses = nodes;
          }
             private int CompareNodes(InheritanceNode i1 ,InheritanceNode i2)
             {
               // Uses string.CompareTo, the same comparison the search relies on, so sort order
               // and search direction agree.
               return  i1.NodeType.Name.CompareTo(i2.NodeType.Name);
             }
             
                  private bool hasType(List<TypeReference> types , TypeReference wanted)
                  {
                      foreach (TypeReference type in types)
                      {
                          if (type.Type == wanted.Type)  return true;
                      }
                      return false;
                  }
                    public List<InheritanceNode> TopLevelClasses
                    {
                        get { return topLevelClasses; }
                    }
                    public InheritanceNode findNodeByName(string name)
                    {
                        return findNodeByName(name,0,allSortedNodes.Count);
                    }

                    /// <summary>
                    /// Binary search over the half-open range [from, to). For sorted names A, B, C,
                    /// D and name B: middle 2 is C, which compares greater, so the search moves to
                    /// [0, 2), where middle 1 matches.
                    /// </summary>
                    private InheritanceNode findNodeByName(string name, int from, int to)
                    {
                        if (from >= to)
                        {
                            if (allSortedNodes[from].NodeType.Name == name)
                            {
                                return allSortedNodes[from];
                            }
                            else return null;
                        }
                        // A one-element range; both checks look at the same index.
                        if (from + 1 == to)
                        {
                            if (allSortedNodes[from].NodeType.Name == name) return allSortedNodes[from];
                            else if (allSortedNodes[to-1].NodeType.Name == name) return allSortedNodes[to-1];
                            else return null;
                        }
                        // The right half keeps middle; with at least three elements middle is
                        // above from, so the range still shrinks.
                        int middle = from + (to - from) / 2;
                        if (allSortedNodes[middle].NodeType.Name == name) return allSortedNodes[middle];
                        else if (allSortedNodes[middle].NodeType.Name.CompareTo(name) > 0)
                        {
                            return findNodeByName(name, from, middle);
                        }
                        else return findNodeByName(name, middle, to);

                    }
              
              
              



        


    }
}
