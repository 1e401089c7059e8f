/*
 * xUnit tests of the mutation tool's core, run against the SampleSolution folder found above the
 * test binaries. They cover loading the built-in operators, copying an added solution into the
 * target folder, caching an NRefactory parse tree, writing to the temporary file path, looking up
 * generic types by their written name, reading a project whose reference cannot be fully loaded,
 * and one JTD run. Most tests go through the MutationManager.Me singleton, so values such as
 * TargetDirectory and the loaded operators stay set for later tests in the same process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.NRefactory.Ast;
using ICSharpCode.NRefactory.Visitors;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using MutationTool.MutationManager;
using Xunit;

public class CoreTests
{
    /// <summary>
    /// Walks up from the test assembly's base directory until a folder holds SampleSolution, then
    /// joins the relative path onto it; if no ancestor has it, dir.Parent eventually becomes null
    /// and the loop throws.
    /// </summary>
    static string Sample(string relative)
    {
        DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "SampleSolution")))
            dir = dir.Parent;
        return Path.Combine(dir.FullName, "SampleSolution", relative);
    }

    /// <summary>
    /// Maps every file below dir, outside bin and obj folders, to its text, so Assert.Equal on two
    /// snapshots compares both the set of paths and every file's content.
    /// </summary>
    static Dictionary<string, string> Snapshot(string dir)
    {
        return Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
            .Where(f => !f.Contains("/bin/") && !f.Contains("/obj/"))
            .ToDictionary(f => f, File.ReadAllText);
    }

    [Fact]
    public void OperatorsBesideTheProgramAreLoadedAndSplitByType()
    {
        MutationManager me = MutationManager.Me;
        me.loadBuiltInOperators();
        // Assert.Equal on sequences compares element by element, so the order in which the
        // operators are loaded is checked as well as the names.
        Assert.Equal(new[] { "ABS", "AOR", "ASR", "LCR", "LOR", "ROR", "UOI", "UOR" },
            me.StandardOperators.Select(o => o.Name));
        Assert.Equal(new[] { "DMC", "EHR", "EOA", "EOC", "IHD", "IHI", "IOD", "IOK", "IOP", "IPC",
            "ISK", "JID", "JTD", "OAO", "OMR", "PRM", "PRV" }, me.ObjectOperators.Select(o => o.Name));
        // EOA is index 2 of the object list and the lookup must return that same instance, while
        // the standard lookup returns null for it, so each list is searched on its own.
        Assert.Same(me.ObjectOperators[2], me.getClassOperatorByName("EOA"));
        Assert.Null(me.getStandardOperatorByName("EOA"));
    }

    [Fact]
    public void AddedSolutionIsCopiedUnderOriginalCodePathAndTheOriginalIsLeftAlone()
    {
        MutationManager me = MutationManager.Me;
        // A GUID-named folder under the temp path keeps runs apart, and the Delete at the end
        // removes only this test's output.
        me.TargetDirectory = Path.Combine(Path.GetTempPath(), "cream-core-" + Guid.NewGuid().ToString("N"));
        string sln = Sample("Sample.sln");
        // Taken before addAction so that the later write to the copy can be shown not to reach the
        // sample.
        Dictionary<string, string> before = Snapshot(Path.GetDirectoryName(sln));

        me.addAction(sln);

        MutatedSolution ms = (MutatedSolution)me.MutatedObjectList.Last();
        string copy = Path.Combine(me.OriginalCodePath, "Sample.sln");
        // The copy sits in a folder named after the solution file, so Sample.sln appears twice in
        // the path.
        Assert.Equal(Path.Combine(copy, "Sample.sln"), ms.Path);
        Assert.Equal(new[] { "SampleLib.csproj", "SampleLib.Tests.csproj" }, ms.projects.Select(p => p.Name));
        Assert.Equal(new[] { "Calculator.cs", "Numbers.cs", "Shapes.cs", "Dispatcher.cs", "CalculatorTests.cs", "MoreTests.cs" }, ms.ListFiles().Select(f => f.Name));
        MutatedFile calc = ms.ListFiles()[0];
        Assert.True(File.Exists(calc.Path));
        // what AbstractOperator does to place a mutant of the file in a mutant folder
        Assert.Equal(Path.Combine("MUT", "SampleLib", "Calculator.cs"),
            calc.Path.Replace(Path.Combine(me.OriginalCodePath, ms.Name), "MUT"));

        // Overwriting the copy leaves the sample unchanged only if calc.Path points into
        // OriginalCodePath; the snapshot comparison checks exactly that.
        File.WriteAllText(calc.Path, "// mutant");
        Assert.Equal(before, Snapshot(Path.GetDirectoryName(sln)));
        Directory.Delete(me.TargetDirectory, true);
    }

    /// <summary>
    /// Records each method name and each BinaryOperatorType with its 1-based start line; calling
    /// base keeps the walk going into children, so a method is recorded before the operators inside
    /// it.
    /// </summary>
    class MemberLines : AbstractAstVisitor
    {
        public List<string> Found = new List<string>();
        public override object VisitMethodDeclaration(MethodDeclaration m, object data)
        {
            Found.Add(m.Name + ":" + m.StartLocation.Line);
            return base.VisitMethodDeclaration(m, data);
        }
        public override object VisitBinaryOperatorExpression(BinaryOperatorExpression b, object data)
        {
            Found.Add(b.Op + ":" + b.StartLocation.Line);
            return base.VisitBinaryOperatorExpression(b, data);
        }
    }

    [Fact]
    public void FileIsParsedWithItsLinesOnceUntilMarkedUnparsed()
    {
        MutatedFile mf = new MutatedFile(new FileInfo(Sample("SampleLib/Calculator.cs")), "Calculator.cs", new MutatedProject());
        CompilationUnit root = mf.Root;
        MemberLines lines = new MemberLines();
        root.AcceptVisitor(lines, null);
        Assert.Equal(new[] { "Add:5", "Add:7", "Max:10", "GreaterThan:12" }, lines.Found);
        // While IsParsed stays true, Root returns the cached tree; clearing the flag makes the
        // next read parse the file again and return a new tree.
        Assert.True(mf.IsParsed);
        Assert.Same(root, mf.Root);
        mf.IsParsed = false;
        Assert.NotSame(root, mf.Root);
    }

    /// <summary>A temporary file name can be written to at once, before anything else made the data folder.</summary>
    [Fact]
    public void TemporaryFileNameLiesInAnExistingFolder()
    {
        // ApplicationDataFolder is static, so it is restored in finally for every other test.
        string old = Utilities.ApplicationDataFolder;
        Utilities.ApplicationDataFolder = Path.Combine(Path.GetTempPath(), "cream-data-" + Guid.NewGuid().ToString("N"));
        try
        {
            File.WriteAllText(Utilities.TmpFileName, "results");
        }
        finally
        {
            // The check is needed because Directory.Delete throws when the folder is absent.
            if (Directory.Exists(Utilities.ApplicationDataFolder))
                Directory.Delete(Utilities.ApplicationDataFolder, true);
            Utilities.ApplicationDataFolder = old;
        }
    }

    /// <summary>Generic types named with their namespace, with spaces after commas or with nested generic arguments are found.</summary>
    [Theory]
    [InlineData("System.Collections.Generic.List<int>", typeof(List<int>))]
    [InlineData("Dictionary<string, int>", typeof(Dictionary<string, int>))]
    [InlineData("Dictionary<string,Dictionary<int,int>>", typeof(Dictionary<string, Dictionary<int, int>>))]
    public void GenericTypesAreFoundByTheirWrittenName(string name, Type expected)
    {
        // The first case carries its namespace; the other two rely on the namespace passed as the
        // second argument.
        Assert.Equal(expected, new MutatedProject().findType(name, "System.Collections.Generic"));
    }

    /// <summary>A reference to an assembly whose types cannot all be loaded leaves the project's other items read.</summary>
    [Theory]
    [InlineData("<ItemGroup><Reference Include=\"CreamBroken\" /></ItemGroup>")]
    [InlineData("<References><Reference HintPath=\"BROKEN\" /></References>")]
    public void AReferenceWithUnloadableTypesDoesNotStopTheProjectBeingRead(string reference)
    {
        string dir = Path.Combine(Path.GetTempPath(), "cream-ref-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string broken = Path.Combine(dir, "CreamBroken.dll");
        // CreamBroken derives a type from CreamMissing, which is not there
        MetadataReference corlib = MetadataReference.CreateFromFile(typeof(object).Assembly.Location);
        CSharpCompilationOptions library = new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary);
        // CreamMissing is compiled only in memory and never written out, so the emitted
        // CreamBroken.dll references an assembly that does not exist on disk.
        CSharpCompilation missing = CSharpCompilation.Create("CreamMissing", new[] { CSharpSyntaxTree.ParseText("public class Base { }") }, new[] { corlib }, library);
        Assert.True(CSharpCompilation.Create("CreamBroken", new[] { CSharpSyntaxTree.ParseText("public class Derived : Base { }") },
            new[] { corlib, missing.ToMetadataReference() }, library).Emit(broken).Success);
        // Loading succeeds because the missing base is needed only when Derived is resolved, which
        // is what makes its types unloadable.
        System.Reflection.Assembly.LoadFrom(broken);   // as a referenced assembly the program has loaded
        string csproj = Path.Combine(dir, "Lib.csproj");
        // BROKEN is replaced by the DLL's path only in the HintPath case; the other case names the
        // assembly.
        File.WriteAllText(csproj, "<Project>" + reference.Replace("BROKEN", broken) + "<ItemGroup><Compile Include=\"A.cs\" /></ItemGroup></Project>");

        MutatedProject project = new MutatedProject(new FileInfo(csproj), "Lib.csproj");

        // The folder is deleted before the assertion, so the listed names come from what the
        // constructor has already read.
        Directory.Delete(dir, true);
        Assert.Equal(new[] { "A.cs" }, project.ListFiles().Select(f => f.Name));
    }

    /// <summary>A list member inside a generic class is mutated, beside a same-named test class.</summary>
    [Fact]
    public void MembersOfAGenericClassAreMutated()
    {
        List<string[]> mutants = OperatorRun.Mutate("JTD", "Box.cs",
            "namespace Microsoft.VisualStudio.TestTools.UnitTesting { public class TestClassAttribute : System.Attribute { } }\n" +
            "namespace OneLib {\n public class Box<T> { T held; public void Set(T v) { this.held = v; } }\n" +
            " [Microsoft.VisualStudio.TestTools.UnitTesting.TestClass] public class Box { int item; public void Set(int v) { this.item = v; } }\n" +
            " public class Cell { int item; public void Set(int v) { this.item = v; } }\n}\n");
        Assert.Equal(new[] { "this.held = v; => held = v;", "this.item = v; => item = v;" }, mutants.Select(m => m[1] + " => " + m[2]));
    }
}
