using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.NRefactory.Ast;
using ICSharpCode.NRefactory.Visitors;
using MutationTool.MutationManager;
using Xunit;

public class CoreTests
{
    static string Sample(string relative)
    {
        DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "SampleSolution")))
            dir = dir.Parent;
        return Path.Combine(dir.FullName, "SampleSolution", relative);
    }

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
        Assert.Equal(new[] { "ABS", "AOR", "ASR", "LCR", "LOR", "ROR", "UOI", "UOR" },
            me.StandardOperators.Select(o => o.Name));
        Assert.Equal(new[] { "DMC", "EHR", "EOA", "EOC", "IHD", "IHI", "IOD", "IOK", "IOP", "IPC",
            "ISK", "JID", "JTD", "OAO", "OMR", "PRM", "PRV" }, me.ObjectOperators.Select(o => o.Name));
        Assert.Same(me.ObjectOperators[2], me.getClassOperatorByName("EOA"));
        Assert.Null(me.getStandardOperatorByName("EOA"));
    }

    [Fact]
    public void AddedSolutionIsCopiedUnderOriginalCodePathAndTheOriginalIsLeftAlone()
    {
        MutationManager me = MutationManager.Me;
        me.TargetDirectory = Path.Combine(Path.GetTempPath(), "cream-core-" + Guid.NewGuid().ToString("N"));
        string sln = Sample("Sample.sln");
        Dictionary<string, string> before = Snapshot(Path.GetDirectoryName(sln));

        me.addAction(sln);

        MutatedSolution ms = (MutatedSolution)me.MutatedObjectList.Last();
        string copy = Path.Combine(me.OriginalCodePath, "Sample.sln");
        Assert.Equal(Path.Combine(copy, "Sample.sln"), ms.Path);
        Assert.Equal(new[] { "SampleLib.csproj", "SampleLib.Tests.csproj" }, ms.projects.Select(p => p.Name));
        Assert.Equal(new[] { "Calculator.cs", "Numbers.cs", "Shapes.cs", "Dispatcher.cs", "CalculatorTests.cs", "MoreTests.cs" }, ms.ListFiles().Select(f => f.Name));
        MutatedFile calc = ms.ListFiles()[0];
        Assert.True(File.Exists(calc.Path));
        // what AbstractOperator does to place a mutant of the file in a mutant folder
        Assert.Equal(Path.Combine("MUT", "SampleLib", "Calculator.cs"),
            calc.Path.Replace(Path.Combine(me.OriginalCodePath, ms.Name), "MUT"));

        File.WriteAllText(calc.Path, "// mutant");
        Assert.Equal(before, Snapshot(Path.GetDirectoryName(sln)));
        Directory.Delete(me.TargetDirectory, true);
    }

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
        Assert.True(mf.IsParsed);
        Assert.Same(root, mf.Root);
        mf.IsParsed = false;
        Assert.NotSame(root, mf.Root);
    }
}
