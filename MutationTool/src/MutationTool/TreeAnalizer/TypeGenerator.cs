using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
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
                        childAssemblies(asf);
                    }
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
            List<MemberInfo> members = new List<MemberInfo>();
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
                sb.Append(typeName(parents[i]));
                if (i < parents.Count - 1) sb.Append(", ");
                // Only interfaces get stub members; a class parent contributes only its name to
                // the base list.
                if (parents[i].IsInterface)
                {
                    // Members of inherited interfaces are stubbed too, each member once.
                    MemberInfo[] mai = parents[i].GetMembers().Concat(parents[i].GetInterfaces().SelectMany(t => t.GetMembers())).Except(members).ToArray();
                    members.AddRange(mai);

                    foreach ( MemberInfo m in mai)
                    {
                        // Property and event accessors are written with their property or event.
                        if (m is MethodInfo && !(m as MethodInfo).IsSpecialName)
                        {
                            point.Append("public "+typeName((m as MethodInfo).ReturnType)+" "+m.Name);
                            if ((m as MethodInfo).IsGenericMethod) point.Append("<" + string.Join(",", (m as MethodInfo).GetGenericArguments().Select(typeName)) + ">");
                            point.Append("(");
                            
                            ParameterInfo[] pi=(m as MethodInfo).GetParameters();
                            int ppp = 0;
                            foreach (ParameterInfo p in pi)
                            {

                                if (p.IsDefined(typeof(ParamArrayAttribute), false))
                                {
                                    point.AppendLine("params ");
                                
                                }
                                if (p.IsOut)
                                {
                                    point.Append("out ");
                                
                                }
                                if (p.ParameterType.IsByRef && !p.IsOut)
                                {
                                    point.Append("ref ");
                                
                                }
                                // A by-ref parameter is written as its element type after ref or out.
                                string fullName = typeName(p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType);
                                point.Append(fullName + " ");
                                point.Append(p.Name);
                                if (ppp < pi.Length -1) point.Append(",");
                                ppp++;
                            }
                            // Every generated method body throws, so the stub satisfies the
                            // interface but does nothing when called.
                            point.AppendLine("){throw new System.Exception();}");
                        }
                        else if (m is PropertyInfo)
                        {
                            PropertyInfo p = m as PropertyInfo;
                            point.Append("public ");
                            point.Append(typeName(p.PropertyType));
                            point.Append(" ");
                            point.Append(p.Name);
                            point.Append("{");
                            MethodInfo[] methodNames = p.GetAccessors();
                            foreach (MethodInfo pm in methodNames)
                            {
                                // Accessor names come from reflection (get_P, set_P); their first
                                // three letters are the accessor keyword.
                                point.AppendLine(pm.Name.Substring(0, 3)+"{ throw new System.Exception();}");
                            }
                            point.Append("}");
                        }
                        else if (m is EventInfo)
                        {
                            EventInfo e = m as EventInfo;
                            point.Append("public event ");
                            point.Append(typeName(e.EventHandlerType));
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
            CodeDomProvider provider1 = new Microsoft.CSharp.CSharpCodeProvider();
            results1 = provider1.CompileAssemblyFromSource(parameters1, code);

            if (results1.Errors.HasErrors)
            {
                return null;
            }

            else
            {string path=MutationTool.MutationManager.MutationManager.Me.ProgramPath;
                // Copies each referenced assembly next to the program, replacing any older copy,
                // so the generated DLL can be loaded from there; those already there stay.
                foreach (string al in referencedAssemblies)
                {
                    if (new System.IO.FileInfo(al).DirectoryName == path) continue;
                    if (System.IO.File.Exists(path +"\\"+ new System.IO.FileInfo(al).Name)) System.IO.File.Delete(path +"\\"+ new System.IO.FileInfo(al).Name);
                    System.IO.File.Copy(al, path + "\\" + new System.IO.FileInfo(al).Name);
                }


                return results1.CompiledAssembly;
            }



        }

        /// <summary>
        /// A type's name as written in C# source: void, generic arguments and generic parameters
        /// included.
        /// </summary>
        public static string typeName(Type t)
        {
            return new CSharpCodeProvider().GetTypeOutput(new CodeTypeReference(t));
        }

    }
}
