/*
 * Reads a .csproj file into a list of compilable source files and a pool of reflection types taken
 * from mscorlib, referenced assemblies, referenced projects and the project's own build output,
 * then resolves type names written in source code against that pool. The parameterless constructor
 * adds mscorlib types first. The file constructor walks the XML once, keeping the enclosing
 * elements on a stack, and reverses the pool at the end so that types loaded later are found first
 * by List.Find. findType and findDelegate split a name with a regular expression and store the
 * search terms in private fields. They then pass List.Find a private predicate that reads those
 * fields, so the fields must be set right before each Find. findType calls itself for each generic
 * argument and then builds the generic and array types by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Xml;
using MutationTool.TreeAnalizer;
using System.Text.RegularExpressions;

namespace MutationTool.MutationManager
{
    /// <summary>
    /// Holds one project: its source files and the types its code can refer to, both filled by the
    /// .csproj constructor.
    /// </summary>
    public class MutatedProject : MutatedObject
    {
        /// <summary>
        /// Informacja o typach z mscorlib, Wizard.UI, etc. ktore sa dostepne w danym projekcie
        /// </summary>
        internal List<Type> availableTypes = new List<Type>();

        /// <summary>
        /// Cache for TypeStructure; it stays null until the property is first read.
        /// </summary>
        private TypeStructure _typeStructure = null;

        /// <summary>
        /// Built only once, on the first read, from availableTypes, so it should be read after the
        /// constructor has finished filling the pool.
        /// </summary>
        public TypeStructure TypeStructure
        {
            get
            {
                if (_typeStructure == null)
                {
                    _typeStructure = new TypeStructure(availableTypes);
                }
                return _typeStructure;
            }
        }

        /// <summary>
        /// Reference to file relative to solution file
        /// </summary>
        public string relatedPath = "";

        /// <summary>
        /// Source files added from File elements with BuildAction "Compile" and from Compile items,
        /// including those expanded from a wildcard Include.
        /// </summary>
        public List<MutatedFile> files = new List<MutatedFile>();

        #region FIND TYPE VARIABLES
        /// <summary>
        /// Search terms shared with predicate, predicate2 and predicateDelegate; findType and
        /// findDelegate assign them immediately before each List.Find call.
        /// </summary>
        private string searchName = "";
        private string searchNamespaceName = "";
        #endregion

        /// <summary>
        /// Wyszukanie delegate na podstawie nazwy i sciezki do parenta
        /// </summary>
        /// <param name="name">Nazwa delegate</param>
        /// <param name="namespaceName">namespace</param>
        /// <param name="className">nazwa parenta</param>
        /// <returns></returns>
        public Type findDelegate(string name, string namespaceName, string className)
        {
            // Group 1 is the leading run of characters other than brackets, commas and angle
            // brackets. Only that group is used to build the search name.
            Regex TypenameRegX = new Regex("([^\\[\\]\\,<>]*)(<[.]*>)*([\\[\\]\\,]*)");

            Match TypenameMatch = TypenameRegX.Match(name);
            string _name = "", generic_arguments = "", array_stuff = "";
            if (!TypenameRegX.Match(name).Success)
                return null;

            TypenameMatch = TypenameRegX.Match(name);
            // Text after a single quote is cut off, so "Handler'1" is searched as "Handler".
            _name = TypenameRegX.Match(name).Groups[1].Value.Split('\'')[0];         // removing ' - if this typename is generic one
            generic_arguments = TypenameRegX.Match(name).Groups[2].Value;
            array_stuff = TypenameRegX.Match(name).Groups[3].Value;

            // predicateDelegate reads these three fields, so they must hold the current request
            // before Find runs.
            searchNamespaceName = namespaceName;
            searchName = _name;
            searchClassName = className;


            // Returns the first matching type in pool order, or null when nothing matches.
            return availableTypes.Find(predicateDelegate);

        }

        /// <summary>
        /// Lista wszystkich typow postaci x deriveFrom t
        /// </summary>
        /// <param name="t">Szukany typ t</param>
        /// <returns></returns>
        public List<Type> findDerivedTypes(Type t)
        {
            // Only direct subclasses are collected: if C derives from B and B from A,
            // findDerivedTypes(A) returns B but not C. Interfaces are not considered.
            List<Type> result = new List<Type>();
            for (int i = 0; i < availableTypes.Count; i++)
            {
                // BaseType is null for interfaces and for object, so those entries are skipped.
                if (availableTypes[i].BaseType != null && availableTypes[i].BaseType.Equals(t))
                    result.Add(availableTypes[i]);
            }
            return result;
        }


        /// <summary>
        /// Wyszukiwanie typu na podstawie nazwy, nazwy namespace, nazwy parenta
        /// </summary>
        /// <param name="name">Nazwa typu</param>
        /// <param name="namespaceName">Nazwa namespace</param>
        /// <returns></returns>
        public Type findType(string name, string namespaceName)
        {
            // Any exception, including reflection errors from MakeGenericType or MakeArrayType, is
            // logged and turns into a null result.
            try
            {
                Type res = null;

                // For "Dictionary<string, List<int>>[]" the groups are type "Dictionary", generics
                // "<string, List<int>>" (the greedy match runs to the last '>') and array "[]".
                Regex TypenameRegX = new Regex("(?<type>[^\\[\\]\\,\\<\\>]+)(?<generics>\\<.*\\>)*(?<array>[\\[\\]]*)");
                Match TypenameMatch = TypenameRegX.Match(name);
                string _name = "", generic_arguments = "", array_stuff = "";    // _name - nazwa typu bez generic oznaczenia, np. 'List
                // The type group needs at least one character, so an empty name, or a name made
                // only of brackets, commas and angle brackets, returns null here.
                if (!TypenameRegX.Match(name).Success)
                    return null;

                TypenameMatch = TypenameRegX.Match(name);
                _name = TypenameRegX.Match(name).Groups["type"].Value.Split('\'')[0];         // removing ' - if this typename is generic one
                generic_arguments = TypenameRegX.Match(name).Groups["generics"].Value;
                array_stuff = TypenameRegX.Match(name).Groups["array"].Value;

                // C# keyword aliases map straight to their framework types; the namespace argument
                // plays no part for them.
                switch (_name)
                {
                    case "bool": res = typeof(bool); break;
                    case "byte": res = typeof(byte); break;
                    case "char": res = typeof(char); break;
                    case "decimal": res = typeof(decimal); break;
                    case "double": res = typeof(double); break;
                    case "float": res = typeof(float); break;
                    case "int": res = typeof(int); break;
                    case "long": res = typeof(long); break;
                    case "object": res = typeof(object); break;
                    case "sbyte": res = typeof(sbyte); break;
                    case "short": res = typeof(short); break;
                    case "string": res = typeof(string); break;
                    case "uint": res = typeof(uint); break;
                    case "ulong": res = typeof(ulong); break;
                    case "ushort": res = typeof(ushort); break;
                    default:
                        // generic case
                        searchNamespaceName = namespaceName;
                        searchName = _name;

                        // The qualified-name predicate is tried first; the looser simple-name
                        // predicate2 is used only when that finds nothing.
                        res = availableTypes.Find(predicate);
                        if (res == null)
                            res = availableTypes.Find(predicate2);

                        // An open generic definition found with no argument text is returned
                        // unbound. Argument text on a type that is not a generic definition is
                        // ignored.
                        if (res != null && res.IsGenericTypeDefinition)
                        {
                            if (generic_arguments != "")
                            {
                                // The outer angle brackets are removed and the rest is split on
                                // the commas outside nested brackets. For example,
                                // "<string, List<int>>" gives "string" and "List<int>", each
                                // resolved recursively.
                                string[] ga = Regex.Split(generic_arguments.Substring(1, generic_arguments.Length - 2), ",(?=(?:[^<>]|<(?<open>)|>(?<-open>))*$)");
                                List<Type> gat = new List<Type>();
                                foreach (string cg in ga)
                                {
                                    // The whole lookup fails as soon as one argument cannot be
                                    // resolved.
                                    if (cg == null)
                                        return null;
                                    // The recursive call overwrites searchName and
                                    // searchNamespaceName. This does no harm, because the outer
                                    // Find calls have already finished.
                                    Type argumentType = findType(cg.Trim(), namespaceName);
                                    if (argumentType != null)
                                        gat.Add(argumentType);
                                    else
                                        return null;
                                }

                                // If the number of resolved arguments differs from the
                                // definition's arity, MakeGenericType throws; the catch then
                                // returns null.
                                res = res.MakeGenericType(gat.ToArray());
                            }
                        }
                        break;
                }
                // field arrays
                if (res != null && array_stuff != "")
                {
                    // Strips the first and last bracket, so "[][]" becomes "][" and "[]" becomes
                    // "".
                    array_stuff = array_stuff.Substring(1, array_stuff.Length - 2);
                    // "][" splits into two empty parts, which gives two MakeArrayType calls and a
                    // jagged type such as int[][]. An empty string gives one part and one call,
                    // for a one-dimensional array.
                    string[] ar = array_stuff.Split(new string[] { "][" }, StringSplitOptions.None);
                    if (ar.Length == 0)
                    {
                        for (int j = 0; j < array_stuff.Length / 2; j++)
                        {
                            res = res.MakeArrayType();
                        }
                    }
                    else
                    {
                        for (int j = 0; j < ar.Length; j++)
                        {
                            // An empty part stands for a plain "[]" and produces a vector array.
                            if (ar[j].Length == 0)
                            {
                                res = res.MakeArrayType();
                            }
                            else
                            {
                                // A non-empty part is used by its character count as the array
                                // rank.
                                res = res.MakeArrayType(ar[j].Length);
                            }
                        }
                    }
                }
                return res;
            }
            catch (Exception e)
            {
                // Failures are logged rather than rethrown, so callers only ever see null.
                Utilities.LogException(e);
                return null;
            }
        }

        /// <summary>
        /// Predykat wyszukujacy delegate w zadanym namespace i zdefiniowanego w zadanej klasie
        /// </summary>
        /// <param name="t">Poszukiwane delegate</param>
        /// <returns>True jesli znalezllismy szukane delegate, w przeciwnym razie false</returns>
        private bool predicateDelegate(Type t)
        {
            // ReflectedType is set only for nested types, so only delegates declared inside a
            // class can match; types with no namespace are rejected.
            if (t.Namespace == null || t.ReflectedType == null)
                return false;
            if (t.Namespace == searchNamespaceName &&
                t.ReflectedType.Name == searchClassName &&
                t.Name == searchName)
            {
                // A match on namespace, enclosing class and name counts only if the type derives
                // from Delegate or MulticastDelegate.
                bool deleg = typeof(Delegate).IsAssignableFrom(t);
                bool mdleg = typeof(MulticastDelegate).IsAssignableFrom(t);
                return deleg || mdleg;
            }

            return false;
        }

        /// <summary>
        /// Predykat sprawdzajacy czy typ to odpowiednik typu Quailified Name - jeden typ syntaktyczny moze istniec w wielu klasach
        /// </summary>
        /// <param name="t">Sprawdzany typ</param>
        /// <returns>True </returns>
        private bool predicate(Type t)
        {
            // A match is either "namespace+name" as a nested-type FullName, namespace plus name,
            // or a full name. Generic definitions are matched by the prefix up to the backtick.
            if (t.FullName == searchNamespaceName + "+" + searchName)
                return true;
            else if ((t.Namespace == searchNamespaceName && t.Name == searchName) || t.FullName == searchName)
                return true;
            else if (t.IsGenericTypeDefinition && 
                    ((t.Namespace == searchNamespaceName && t.Name.StartsWith(searchName + "`")) || t.FullName.StartsWith(searchName + "`")))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Predykat sprawdzajacy czy typ to odpowiednik typu Simple Name (nazwa bez namespace).
        /// jeden typ syntaktyczny moze istniec w wielu klasach
        /// </summary>
        /// <param name="t">Sprawdzany typ</param>
        /// <returns>True </returns>
        private bool predicate2(Type t)
        {
            // Matches by simple name, by "Namespace.Name" text, by generic-definition prefix such
            // as "List`1" for "List", or by the first dot segment. With the last rule, searchName
            // "Outer.Inner" also matches a type named "Outer".
            if (t.Name == searchName || t.Namespace + "." + t.Name == searchName)
                return true;
            else if (t.IsGenericTypeDefinition && t.Name.StartsWith(searchName + "`"))  // backtick
                return true;
            else if (t.Name == searchName.Split(new string[]{"."}, StringSplitOptions.None)[0])
                return true;
            else
                return false;
        }

        /// <summary>
        /// Name of the enclosing class that predicateDelegate requires; set only by findDelegate.
        /// </summary>
        private string searchClassName = "";
        /// <summary>
        /// Output folder taken from the first OutputPath that follows a PropertyGroup matching the
        /// current configuration.
        /// </summary>
        private string outputPath = "";
        /// <summary>
        /// Text of the Configuration element. It stays empty until that element is read, and
        /// PropertyGroup conditions are tested against it.
        /// </summary>
        private string configuration = "";
        /// <summary>
        /// Used as the file-name prefix when loading the project's own built assemblies.
        /// </summary>
        private string assemblyName = "";
        /// <summary>
        /// Konstruktor obiektu projektu na podstawie pliku .csproj - tylko wybrane pliki.
        /// </summary>
        /// <param name="fi">FileInfo pliku .csproj</param>
        /// <param name="rel">Sciezka wzgledna do pliku SOLUTION (np. ..\ClassLibrary1\Class1.cs)</param>
        public MutatedProject(FileInfo fi, string rel) : this()
        {
            // With a wrong extension, a message is shown and the object keeps only the mscorlib
            // types that this() added. No file or path is set.
            if (fi.Extension != ".csproj")
            {
                MessageBox.Show("MutatedProject(FileInfo fi) - plik o blednym rozszerzeniu");
                return;
            }

            // Set before parsing, because relative HintPath values are resolved against
            // file.Directory.
            file = fi;
            relatedPath = rel;

            XmlTextReader xmlr = null;
            TextReader tr = new StreamReader(fi.FullName);
            // Names of the currently open non-empty elements; Peek gives the parent that decides
            // how Reference, HintPath and Name are read.
            Stack<string> parents = new Stack<string>();
            try
            {
                #region CONFIGURATION CHECK
                // Set by a PropertyGroup whose condition names the current configuration, and
                // cleared by the first OutputPath read after it. A later non-matching group does
                // not clear it.
                bool confCheck = false;
                #endregion

                xmlr = new XmlTextReader(tr);
                // With no resolver, external DTDs and entities are not fetched while reading.
                xmlr.XmlResolver = null;
                xmlr.WhitespaceHandling = WhitespaceHandling.None;
                while (xmlr.Read())
                {
                    switch (xmlr.NodeType)
                    {
                        case XmlNodeType.Element:                        // Subnode of currently pushed element
                            switch (xmlr.Name)
                            {
                                // Older project format: a File element carries RelPath and
                                // BuildAction attributes on the element itself.
                                case "File":                    ///////// Compile || None - zwyczajny dystans
                                    bool next = xmlr.MoveToFirstAttribute();
                                    bool onList = false;
                                    string rp = "";
                                    string include = "";
                                    string action = "";
                                    while (next)
                                    {
                                        if (xmlr.Name == "RelPath")
                                            rp = xmlr.Value;
                                        if (xmlr.Name == "BuildAction")
                                            action = xmlr.Value;
                                        // Only Compile items become mutable files; for example,
                                        // BuildAction "None" is skipped.
                                        if (xmlr.Name == "BuildAction" && xmlr.Value == "Compile")
                                            onList = true;
                                        next = xmlr.MoveToNextAttribute();
                                    }
                                    if (onList)
                                    {
                                        // RelPath is resolved against the folder that holds the
                                        // .csproj.
                                        string fullPath = getNonRelativePath(rp, fi.Directory);
                                        files.Add(new MutatedFile(new FileInfo(fullPath), rp, this));
                                    }
                                    break;
                                // ReadString leaves the reader on the end tag; see the push check
                                // at the bottom of the element case.
                                case "AssemblyName":            // Assembly name
                                    assemblyName = xmlr.ReadString();
                                    break;
                                // For example, "Debug" here makes a condition such as
                                // "'$(Configuration)|$(Platform)' == 'Debug|AnyCPU'" count as a
                                // match below.
                                case "Configuration":           // Checking configuration
                                    configuration = xmlr.ReadString();
                                    break;
                                case "PropertyGroup":           // Checking configuration
                                    bool otherConfiguration;
                                    // A group with no Condition attribute never sets confCheck.
                                    // While configuration is still empty, Contains("") is true for
                                    // any condition.
                                    if (xmlr.MoveToAttribute("Condition"))
                                    {
                                        otherConfiguration = !xmlr.Value.Contains(configuration);
                                    }
                                    else
                                    {
                                        otherConfiguration = true;
                                    }

                                    if (otherConfiguration == false)
                                    {
                                        confCheck = true;
                                    }
                                    break;
                                case "OutputPath":
                                    // Only the first matching OutputPath is used; later ones are
                                    // skipped until another matching PropertyGroup sets the flag
                                    // again.
                                    if (confCheck)                // Jesli jest juz wycentrowany na wlasciwa konfiguracje...
                                    {
                                        outputPath = xmlr.ReadString();            // Pierwszy outputPath po Condition z aktualna konfiguracja
                                        confCheck = false;                  // dalsze outputy sa pomijane
                                    }
                                    break;
                                // Only the first attribute is checked, and it must be Include for
                                // the reference to be followed.
                                case "ProjectReference":
                                    xmlr.MoveToFirstAttribute();
                                    if (xmlr.Name == "Include")
                                    {
                                        include = xmlr.Value;
                                        string fullPath = getNonRelativePath(include, fi.Directory);
                                        // Parses the referenced project completely, including its
                                        // files and assemblies, just to borrow its types; its
                                        // relative path is left empty.
                                        MutatedProject m = new MutatedProject(new FileInfo(fullPath), "");
                                        foreach (Type t in m.availableTypes)
                                        {
                                            // Types from referenced projects are merged without
                                            // duplicates, unlike the AddRange calls elsewhere,
                                            // which keep repeats.
                                            if (!availableTypes.Contains(t))
                                                availableTypes.Add(t);
                                        }
                                    }
                                    xmlr.MoveToElement();
                                    break;
                                case "Compile":                    ///////// Compile || None - zwyczajny dystans
                                    xmlr.MoveToFirstAttribute();
                                    if (xmlr.Name == "Include")
                                    {
                                        include = xmlr.Value;
                                        string fullPath = getNonRelativePath(include, fi.Directory);
                                        // A wildcard Include is expanded: "Src\*.cs" under C:\P
                                        // gives occur "C:\P\Src\" and ".cs", so every "*.cs" file
                                        // in that folder is added.
                                        if (fullPath.Contains("*"))
                                        {
                                            ////////////
                                            string[] occur = fullPath.Split(new char[] { '*' });
                                            string[] dir = Directory.GetFiles(occur[0], "*" + occur[1]);
                                            foreach (string s in dir)
                                            {
                                                // The relative path stored for an expanded file is
                                                // its path inside the wildcard folder, for example
                                                // "A.cs", not a path relative to the project.
                                                string relativePath = s.Substring(occur[0].Length);
                                                files.Add(new MutatedFile(new FileInfo(s), relativePath, this));
                                            }
                                            ////////////
                                        }
                                        else
                                        {
                                            files.Add(new MutatedFile(new FileInfo(fullPath), include, this));
                                        }
                                    }
                                    xmlr.MoveToElement();
                                    break;
                                case "Reference":
                                    // MSBuild format: a Reference inside an ItemGroup, named by
                                    // its Include attribute, for example "System.Xml".
                                    if (parents.Peek() == "ItemGroup")
                                    {
                                        if (xmlr.MoveToAttribute("Include"))       ///////// Reference - posiada atrybut Include
                                        {
                                            // A null result means the assembly was not found and
                                            // is skipped.
                                            Assembly ass = Assembly.LoadWithPartialName(xmlr.Value);
                                            if (ass != null)
                                            {
                                                try
                                                {
                                                    // If GetTypes throws, none of that assembly's types
                                                    // are added; the error is only logged.
                                                    Type[] types = ass.GetTypes();
                                                    availableTypes.AddRange(types);
                                                }
                                                catch (Exception e)
                                                {
                                                    Utilities.LogException(e);
                                                }
                                            }
                                            xmlr.MoveToElement();
                                            ass = null;
                                        }
                                    }
                                    // Older format: a Reference inside References carries HintPath
                                    // and Name as attributes, and both are tried.
                                    if (parents.Peek() == "References")
                                    {
                                        if (xmlr.MoveToAttribute("HintPath"))
                                        {
                                            string hintPath = xmlr.Value;
                                            // A relative hint path is resolved from the project's
                                            // folder by climbing one level for each leading "..\".
                                            if (!System.IO.Path.IsPathRooted(hintPath))
                                                hintPath = getNonRelativePath(hintPath, file.Directory);

                                            if (File.Exists(hintPath))
                                            {
                                                try
                                                {
                                                    Assembly ass = Assembly.LoadFrom(hintPath);
                                                    Type[] types = ass.GetTypes();
                                                    if (ass != null)
                                                        availableTypes.AddRange(types);
                                                }
                                                catch (Exception e)
                                                {
                                                    Utilities.LogException(e);
                                                }
                                            }
                                        }
                                        // The Name attribute is also loaded, so the same assembly
                                        // can add its types twice.
                                        if (xmlr.MoveToAttribute("Name"))
                                        {
                                            try
                                            {
                                                Assembly ass = Assembly.LoadWithPartialName(xmlr.Value);
                                                Type[] types = ass.GetTypes();
                                                if (ass != null)
                                                    availableTypes.AddRange(types);
                                            }
                                            catch (Exception e)
                                            {
                                                Utilities.LogException(e);
                                            }
                                        }
                                    }
                                    break;
                                case "HintPath":
                                    // MSBuild HintPath child element of a Reference; the file must
                                    // exist to be loaded.
                                    if (parents.Peek() == "Reference")
                                    {
                                        string hintPath = xmlr.ReadString();
                                        
                                        if (!System.IO.Path.IsPathRooted(hintPath))
                                            hintPath = getNonRelativePath(hintPath, file.Directory);

                                        if (File.Exists(hintPath))
                                        {
                                            try
                                            {
                                                Assembly ass = Assembly.LoadFrom(hintPath);
                                                Type[] types = ass.GetTypes();
                                                availableTypes.AddRange(types);
                                            }
                                            catch (Exception e)
                                            {
                                                Utilities.LogException(e);
                                            }
                                        }
                                    }
                                    break;
                                // Name child element of a Reference, loaded by partial assembly
                                // name.
                                case "Name":
                                    if (parents.Peek() == "Reference")
                                    {
                                        try
                                        {
                                            string name = xmlr.ReadString();
                                            Assembly ass = Assembly.LoadWithPartialName(name);
                                            if (ass != null)
                                            {
                                                Type[] types = ass.GetTypes();
                                                availableTypes.AddRange(types);
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            Utilities.LogException(e);
                                        }
                                    }
                                    break;
                            }
                            // An empty element produces no EndElement node, so pushing it would
                            // unbalance the stack. After ReadString the reader is already on the
                            // end tag, which the next Read moves past, so it is not pushed either.
                            if (!xmlr.IsEmptyElement && xmlr.NodeType != XmlNodeType.EndElement)
                                parents.Push(xmlr.Name);

                            break;
                        case XmlNodeType.EndElement:                        // Pop the parent
                            // Each EndElement closes the element pushed last.
                            parents.Pop();
                            break;
                    }

                }

                // The output folder path is built by replacing every occurrence of Name inside
                // Path with outputPath. If that folder does not exist, no built assembly is
                // loaded.
                string fullOutputPath = Path.Replace(Name, outputPath);
                if (Directory.Exists(fullOutputPath))
                {
                    // Picks files such as App.dll, App.exe and App.pdb; the next check keeps only
                    // those ending in dll or exe.
                    string[] outputFiles = Directory.GetFiles(fullOutputPath, assemblyName + ".*");
                    for (int i = 0; i < outputFiles.Length; i++)
                    {
                        try
                        {
                            string place = outputFiles[i];
                            // Files without a dll or exe ending, such as symbols or config files,
                            // are skipped.
                            if (!place.EndsWith("dll") && !place.EndsWith("exe"))
                            {
                                continue;
                            }
                            Assembly ass = Assembly.LoadFrom(place);
                            Type[] types = ass.GetTypes();
                            if (ass != null)
                                availableTypes.AddRange(types);
                            ass = null;
                        }
                        catch (Exception e)
                        {
                            Utilities.LogException(e);
                        }
                    }
                }


            }
            finally
            {
                // Runs even after an exception. After reversal, Find tries build output and
                // referenced assemblies before the mscorlib types added first.
                availableTypes.Reverse();
                xmlr.Close();
            }
        }


        /// <summary>
        /// Konstruktor worzacy listę wszystkich typów dostępnych w netframework
        /// </summary>
        public MutatedProject()
        {
            // mscorlib types go into the pool first; the .csproj constructor runs this before
            // parsing.
            Assembly a = Assembly.LoadWithPartialName("mscorlib");
            if (a != null)
                availableTypes.AddRange(a.GetTypes());
        }

        /// <summary>
        /// Returns the project's own list object, so changes made by a caller change the project.
        /// </summary>
        public override List<MutatedFile> ListFiles()
        {
            return files;
        }

        public override void ClearCounts()
        {
            // Delegates to each file; the project itself keeps no counts.
            foreach (MutatedFile file in files)
            {
                file.ClearCounts();
            }
        }

        /// <summary>
        /// Metoda kopiuje daną asembly do zadanego w parametrze folderu
        /// </summary>
        /// <param name="di">DirectoryInfo zadanego folderu</param>
        public override void SelfCopyToDirectory( DirectoryInfo di,CopyMode cm)
        {
            // NO USE
            MessageBox.Show("Mutated Project - improper call to SelfCopyToDirectory");
        }

        private string getNonRelativePath(string relpath, DirectoryInfo currentDir)
        {
            string top = "";
            DirectoryInfo di = currentDir;
            // Each leading "..\" removes three characters and moves up one folder. Only a prefix
            // written with backslashes is handled.
            while (relpath.StartsWith("..\\"))
            {
                relpath = relpath.Remove(0, 3);
                di = di.Parent;
            }
            // For example, "..\Lib\Lib.csproj" from C:\S\App gives "C:\S\Lib\Lib.csproj".
            return di.FullName + "\\" + relpath;
        }
    }
}
