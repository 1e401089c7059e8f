using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Microsoft.CSharp;

namespace MutationTool.TreeAnalizer
{
    /// <summary>
    /// Builds stub classes at run time from reflected parent types by emitting C# source and
    /// compiling it with CodeDOM into a DLL under the program path.
    /// </summary>
    public static class TypeGenerator
    {
        /// <summary>
        /// Not read anywhere in this class.
        /// </summary>
        private static List<string> assembliesGenerated = new List<string>();
        /// <summary>
        /// Shared across calls and holds assembly locations; it is both the visited set for the
        /// recursive walk and the reference list passed to the compiler.
        /// </summary>
        private static List<string> l = new List<string>();
        private static void childAssemblies(Assembly ass)
        {

            // Stops the recursion on cycles or shared dependencies, so each assembly is walked
            // once.
            if (l.Contains(ass.Location)) return;
            l.Add(ass.Location);
            int n=0;
            foreach (AssemblyName an in ass.GetReferencedAssemblies())
            {

                // A referenced assembly that fails to load is logged and skipped, so the walk goes
                // on with the remaining references.
                try
                {
                    Assembly asf = Assembly.Load(an);
                    if (!l.Contains(asf.Location)&&asf.Location!=null )
                    {
                        
                        n++;
                        l.Add(asf.Location);
                    }
                    childAssemblies(asf);
                }
                catch (Exception e)
                { 
                    
                    MutationTool.MutationManager.Utilities.LogException(e);
                }

            }
           

            
            
        }
        public static Type generateType(string name, List<Type> parents, bool hasNew)
        {
            List<string> nameSpaces = new List<string>();
            // r names the same list as l, not a copy, so Clear empties both.
            List<string> r = l;
            // Reset so references from an earlier generated type do not carry over into this
            // compilation.
            l.Clear();
            foreach (Type p in parents)
            {
                if (p.Namespace != null && !nameSpaces.Contains(p.Namespace))
                {
                    nameSpaces.Add(p.Namespace);
                }
                // Collects the parent's assembly and everything it transitively references, so the
                // compiler can resolve all of the parent's member types.
                childAssemblies(p.Assembly);
              
            }
            StringBuilder sb = new StringBuilder();
            StringBuilder point = new StringBuilder();
            foreach (string namespaceStr in nameSpaces)
            {
                sb.Append("using ");
                sb.Append(namespaceStr);
                sb.AppendLine(";");
            }
            
            // The base list follows this line, so the class header is written as "public class
            // Name : A, B".
            sb.AppendLine(" public class " + name + " : ");
            for (int i = 0; i < parents.Count; i++)
            {
                sb.Append(parents[i].FullName);
                if (i < parents.Count - 1) sb.Append(", ");
                // Only interfaces get stub members; a class parent contributes only its name to
                // the base list.
                if (parents[i].IsInterface)
                {
                    MemberInfo[] mai = parents[i].GetMembers();

                    foreach ( MemberInfo m in mai)
                    {
                        if (m is MethodInfo)
                        {
                            point.Append("public "+(m as MethodInfo).ReturnType.FullName+" "+m.Name+"(");
                            
                            ParameterInfo[] pi=(m as MethodInfo).GetParameters();
                            int ppp = 0;
                            foreach (ParameterInfo p in pi)
                            {

                                if (p.IsOptional)
                                {
                                    point.AppendLine("params ");
                                
                                }
                                if (p.IsOut)
                                {
                                    point.Append("out ");
                                
                                }
                                if (p.IsRetval)
                                {
                                    point.Append("ref");
                                
                                }
                                string fullName = p.ParameterType.FullName;
                                // FullName is null for generic parameters and some constructed
                                // types, so the base type's name is used instead.
                                if (fullName == null) fullName = p.ParameterType.BaseType.FullName;
                                point.Append(fullName + " ");
                                point.Append(p.Name);
                                if (ppp < pi.Length -1) point.Append(",");
                                ppp++;
                            }
                            // Every generated method body throws, so the stub satisfies the
                            // interface but does nothing when called.
                            point.AppendLine("){throw new Exception();}");
                        }
                        else if (m is PropertyInfo)
                        {
                            PropertyInfo p = m as PropertyInfo;
                            point.Append("public ");
                            point.Append( p.PropertyType.FullName);
                            point.Append(" ");
                            point.Append(p.Name);
                            point.Append("{");
                            MethodInfo[] methodNames = p.GetAccessors();
                            foreach (MethodInfo pm in methodNames)
                            {
                                // Accessor names come from reflection, so a property P yields
                                // get_P and set_P here.
                                point.AppendLine(pm.Name+"{ throw new Exception();}");
                            }
                            point.Append("}");
                        }
                        else if (m is EventInfo)
                        {
                            EventInfo e = m as EventInfo;
                            point.Append("public event ");
                            point.Append(e.EventHandlerType.FullName);
                            point.Append(" ");
                            point.Append(e.Name);
                            point.AppendLine(";");
                        }
                    }
                   
                
                    }
            }

            // The opening brace goes right after the base list, and the stub members follow it.
            sb.Append(" {");
            if (hasNew)
            {
                sb.AppendLine("public " + name + "(){}");
            }
            sb.AppendLine(point.ToString());
            sb.AppendLine("} ");
            // The code is compiled against every assembly location gathered in l.
            Assembly ass = compileCode(sb.ToString(), l);
            // Null means compilation failed. Otherwise the generated class is the only public
            // type, so index 0 is taken.
            if (ass == null) return null;
            else return ass.GetExportedTypes()[0];

        }

        private static Assembly compileCode(string code, List<string> referencedAssemblies)
        {
            CompilerResults results1;

            CompilerParameters parameters1 = new CompilerParameters();
            parameters1.GenerateExecutable = false;
            parameters1.GenerateInMemory = false;
            // The tick count makes each output file name unique across calls.
            parameters1.OutputAssembly = MutationTool.MutationManager.MutationManager.Me.ProgramPath + "\\tmp" + DateTime.Now.Ticks.ToString() + ".dll";
            parameters1.ReferencedAssemblies.AddRange(referencedAssemblies.ToArray());
            // Removes the arity suffix that reflection adds to generic type names, e.g. "List`1".
            code = code.Replace("`1", " ");
            CodeDomProvider provider1 = new Microsoft.CSharp.CSharpCodeProvider();
            results1 = provider1.CompileAssemblyFromSource(parameters1, code);

            if (results1.Errors.HasErrors)
            {
                return null;
            }

            else
            {string path=MutationTool.MutationManager.MutationManager.Me.ProgramPath;
                // Copies each referenced assembly next to the program, replacing any older copy,
                // so the generated DLL can be loaded from there.
                foreach (string al in referencedAssemblies)
                {
                    if (System.IO.File.Exists(path +"\\"+ new System.IO.FileInfo(al).Name)) System.IO.File.Delete(path +"\\"+ new System.IO.FileInfo(al).Name);
                    System.IO.File.Copy(al, path + "\\" + new System.IO.FileInfo(al).Name);
                }


                return results1.CompiledAssembly;
            }



        }

    }
}
