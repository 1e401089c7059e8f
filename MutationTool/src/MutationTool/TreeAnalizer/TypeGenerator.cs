/*
 * Creates a Type at run time from C# source: a public class with a given name that derives from
 * the given parent types and stubs every member of its interface parents with bodies that throw.
 * generateType gathers the parents' namespaces, and childAssemblies collects the locations of
 * their assemblies and everything those reference. generateType then writes the source, and
 * compileCode compiles it to a separately named DLL in the program folder and copies the
 * referenced assemblies there. The result is the first exported type of the new assembly, or null
 * when compilation fails.
 */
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
    public static class TypeGenerator
    {
        private static List<string> assembliesGenerated = new List<string>();
        /// <summary>
        /// Shared by all calls and cleared at the start of each generateType, so it only describes
        /// the current call; it also serves as childAssemblies' visited set.
        /// </summary>
        private static List<string> assemblyLocations = new List<string>();
        /// <summary>
        /// Depth-first walk over the reference graph, keyed by file location so each assembly is
        /// visited once even when reached by several paths. A reference that fails to load is
        /// logged and skipped, and the walk goes on with the next one.
        /// </summary>
        private static void childAssemblies(Assembly assembly)
        {

            if (assemblyLocations.Contains(assembly.Location)) return;
            assemblyLocations.Add(assembly.Location);
            foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
            {

                try
                {
                    Assembly referencedAssembly = Assembly.Load(reference);
                    if (!assemblyLocations.Contains(referencedAssembly.Location)&&referencedAssembly.Location!=null )
                    {
                        
                        childAssemblies(referencedAssembly);
                    }
                }
                catch (Exception e)
                { 
                    
                    MutationTool.MutationManager.Utilities.LogException(e);
                }

            }
           

            
            
        }
        /// <summary>
        /// Parents are written in the given order, so a class parent must come first for the source
        /// to compile; only interface parents get stubs, and hasNew adds a public parameterless
        /// constructor.
        /// </summary>
        public static Type generateType(string name, List<Type> parents, bool hasNew)
        {
            List<string> nameSpaces = new List<string>();
            List<MemberInfo> members = new List<MemberInfo>();
            assemblyLocations.Clear();
            foreach (Type p in parents)
            {
                // Types without a namespace need no using directive; each namespace is added once.
                if (p.Namespace != null && !nameSpaces.Contains(p.Namespace))
                {
                    nameSpaces.Add(p.Namespace);
                }
                childAssemblies(p.Assembly);
              
            }
            StringBuilder sb = new StringBuilder();
            StringBuilder stubMembers = new StringBuilder();
            foreach (string namespaceStr in nameSpaces)
            {
                sb.Append("using ");
                sb.Append(namespaceStr);
                sb.AppendLine(";");
            }
            
            // The base list follows, comma separated, and the opening brace is written only after
            // the loop.
            sb.AppendLine(" public class " + name + " : ");
            for (int i = 0; i < parents.Count; i++)
            {
                sb.Append(typeName(parents[i]));
                if (i < parents.Count - 1) sb.Append(", ");
                // Class parents contribute no stubs; their members are inherited as compiled.
                if (parents[i].IsInterface)
                {
                    // Members of inherited interfaces are stubbed too, each member once.
                    MemberInfo[] newMembers = parents[i].GetMembers().Concat(parents[i].GetInterfaces().SelectMany(t => t.GetMembers())).Except(members).ToArray();
                    // members accumulates over all interface parents, so Except skips a member
                    // already stubbed for an earlier parent.
                    members.AddRange(newMembers);

                    foreach ( MemberInfo m in newMembers)
                    {
                        // Property and event accessors are written with their property or event.
                        if (m is MethodInfo && !(m as MethodInfo).IsSpecialName)
                        {
                            // For example, a method Count<T>(ref T x, out S y) returning R is
                            // written as public R Count<T>(ref T x,out S y) followed by a throwing
                            // body, with R, S and T as typeName renders them.
                            stubMembers.Append("public "+typeName((m as MethodInfo).ReturnType)+" "+m.Name);
                            if ((m as MethodInfo).IsGenericMethod) stubMembers.Append("<" + string.Join(",", (m as MethodInfo).GetGenericArguments().Select(typeName)) + ">");
                            stubMembers.Append("(");
                            
                            ParameterInfo[] parameters=(m as MethodInfo).GetParameters();
                            int parameterIndex = 0;
                            foreach (ParameterInfo p in parameters)
                            {

                                // params comes first, then out or ref; out parameters are by-ref
                                // too, which is why the ref test excludes them so they never get
                                // both.
                                if (p.IsDefined(typeof(ParamArrayAttribute), false))
                                {
                                    stubMembers.AppendLine("params ");
                                
                                }
                                if (p.IsOut)
                                {
                                    stubMembers.Append("out ");
                                
                                }
                                if (p.ParameterType.IsByRef && !p.IsOut)
                                {
                                    stubMembers.Append("ref ");
                                
                                }
                                // A by-ref parameter is written as its element type after ref or out.
                                string fullName = typeName(p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType);
                                stubMembers.Append(fullName + " ");
                                stubMembers.Append(p.Name);
                                if (parameterIndex < parameters.Length -1) stubMembers.Append(",");
                                parameterIndex++;
                            }
                            // Each stub body throws, so the class meets the interface, but any
                            // call to a stub fails at run time.
                            stubMembers.AppendLine("){throw new System.Exception();}");
                        }
                        else if (m is PropertyInfo)
                        {
                            PropertyInfo p = m as PropertyInfo;
                            stubMembers.Append("public ");
                            stubMembers.Append(typeName(p.PropertyType));
                            stubMembers.Append(" ");
                            stubMembers.Append(p.Name);
                            stubMembers.Append("{");
                            // GetAccessors() returns the public accessors only, so a get-only
                            // property gets only a get stub.
                            MethodInfo[] accessors = p.GetAccessors();
                            foreach (MethodInfo accessor in accessors)
                            {
                                // Accessor names come from reflection (get_P, set_P); their first
                                // three letters are the accessor keyword.
                                stubMembers.AppendLine(accessor.Name.Substring(0, 3)+"{ throw new System.Exception();}");
                            }
                            stubMembers.Append("}");
                        }
                        else if (m is EventInfo)
                        {
                            EventInfo e = m as EventInfo;
                            // Written as a field-like event so the compiler supplies add and
                            // remove; the add and remove methods themselves were skipped above as
                            // special names.
                            stubMembers.Append("public event ");
                            stubMembers.Append(typeName(e.EventHandlerType));
                            stubMembers.Append(" ");
                            stubMembers.Append(e.Name);
                            stubMembers.AppendLine(";");
                        }
                    }
                   
                
                    }
            }

            sb.Append(" {");
            if (hasNew)
            {
                // When hasNew is false no constructor is written, so the compiler's default
                // constructor applies.
                sb.AppendLine("public " + name + "(){}");
            }
            sb.AppendLine(stubMembers.ToString());
            sb.AppendLine("} ");
            // The code is compiled against every assembly location gathered in assemblyLocations.
            Assembly assembly = compileCode(sb.ToString(), assemblyLocations);
            // The source declares a single public class, so it is the first exported type.
            if (assembly == null) return null;
            else return assembly.GetExportedTypes()[0];

        }

        /// <summary>
        /// Compiles to a file rather than to memory, so each call leaves a DLL in the program
        /// folder.
        /// </summary>
        private static Assembly compileCode(string code, List<string> referencedAssemblies)
        {
            CompilerResults results;

            CompilerParameters parameters = new CompilerParameters();
            parameters.GenerateExecutable = false;
            parameters.GenerateInMemory = false;
            // The tick count in the file name gives each call its own output file.
            parameters.OutputAssembly = MutationTool.MutationManager.MutationManager.Me.ProgramPath + "\\tmp" + DateTime.Now.Ticks.ToString() + ".dll";
            parameters.ReferencedAssemblies.AddRange(referencedAssemblies.ToArray());
            CodeDomProvider provider = new Microsoft.CSharp.CSharpCodeProvider();
            results = provider.CompileAssemblyFromSource(parameters, code);

            // The compiler errors are discarded; the caller only sees null.
            if (results.Errors.HasErrors)
            {
                return null;
            }

            else
            {string path=MutationTool.MutationManager.MutationManager.Me.ProgramPath;
                // Copies each referenced assembly next to the program, replacing any older copy,
                // so the generated DLL can be loaded from there; those already there stay.
                foreach (string assemblyPath in referencedAssemblies)
                {
                    if (new System.IO.FileInfo(assemblyPath).DirectoryName == path) continue;
                    if (System.IO.File.Exists(path +"\\"+ new System.IO.FileInfo(assemblyPath).Name)) System.IO.File.Delete(path +"\\"+ new System.IO.FileInfo(assemblyPath).Name);
                    System.IO.File.Copy(assemblyPath, path + "\\" + new System.IO.FileInfo(assemblyPath).Name);
                }


                // The assembly comes from the output file written above.
                return results.CompiledAssembly;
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
