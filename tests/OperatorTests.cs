using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ICSharpCode.NRefactory.PrettyPrinter;
using MutationTool.MutationManager;
using MutationTool.Operator;
using MutationTool.Visualisation;
using Xunit;

// the manager is one instance shared by every test
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the sample solution, adds it and runs every operator on it as Start does (one run of
/// the session, op.apply on the added solution), then keeps, per operator, the change each mutant
/// makes to the printed original: file, old lines, new lines.
/// </summary>
public class OperatorRun : IDisposable
{
    public Dictionary<string, List<string[]>> Mutants = new Dictionary<string, List<string[]>>();
    public Dictionary<string, List<string[]>> Limited = new Dictionary<string, List<string[]>>();
    string target = Path.Combine(Path.GetTempPath(), "cream-ops-" + Guid.NewGuid().ToString("N"));

    public OperatorRun()
    {
        DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "SampleSolution")))
            dir = dir.Parent;
        string sln = Path.Combine(dir.FullName, "SampleSolution", "Sample.sln");
        using (Process build = Process.Start(new ProcessStartInfo("xbuild", "/nologo /v:quiet \"" + sln + "\"") { UseShellExecute = false }))
        {
            build.WaitForExit();
            Assert.Equal(0, build.ExitCode);
        }

        MutationManager me = MutationManager.Me;
        me.TargetDirectory = target;
        me.CompilationFlag = false;
        me.loadBuiltInOperators();
        me.frame = new GenMutantsFrame();
        IntPtr handle = me.frame.Handle;   // apply logs through frame.Invoke, run here on its thread
        me.addAction(sln);
        MutatedSolution ms = (MutatedSolution)me.MutatedObjectList.Last();
        me.Session.Runs.Add(new DiagnosticRun());
        string root = Path.Combine(me.OriginalCodePath, ms.Name);
        Dictionary<string, string[]> printed = Printed(ms, root);
        try
        {
            foreach (AbstractOperator op in me.StandardOperators.Concat(me.ObjectOperators))
                Mutants[op.Name] = Apply(op, ms, root, printed);
            // with at most two mutants of each file, a file may stop in the middle of a candidate
            me.MutantsLimitForEachFileFlag = true;
            me.MutantsLimitForEachFileMaxNumber = 2;
            foreach (string name in new[] { "AOR", "ASR", "LOR", "ROR", "UOR" })
                try
                {
                    Limited[name] = Apply(me.getStandardOperatorByName(name), ms, root, printed);
                }
                catch (Exception e)
                {
                    Limited[name] = new List<string[]> { new[] { e.Message } };
                }
        }
        finally
        {
            me.MutantsLimitForEachFileFlag = false;
            me.MutatedObjectList.Remove(ms);
            me.frame.Dispose();
            me.frame = null;
        }
    }

    /// <summary>Each file of the solution as the operators print it, by its path in the solution.</summary>
    static Dictionary<string, string[]> Printed(MutatedSolution ms, string root)
    {
        Dictionary<string, string[]> printed = new Dictionary<string, string[]>();
        foreach (MutatedFile f in ms.ListFiles())
        {
            f.IsParsed = false;
            CSharpOutputVisitor output = new CSharpOutputVisitor();
            SpecialNodesInserter.Install(f.Specials, output);
            f.Root.AcceptVisitor(output, null);
            printed[f.Path.Substring(root.Length + 1)] = output.Text.Split('\n');
        }
        return printed;
    }

    static List<string[]> Apply(AbstractOperator op, MutatedSolution ms, string root, Dictionary<string, string[]> printed, string name = "Sample")
    {
        string mutants = MutationManager.Me.MutatedCodePath;
        Directory.Delete(mutants, true);
        op.apply(ms);
        List<string[]> found = new List<string[]>();
        string mutant;
        for (int i = 1; Directory.Exists(mutant = Path.Combine(mutants, name + "_" + op.Name + "_" + i)); i++)
            foreach (KeyValuePair<string, string[]> p in printed)
            {
                string text = File.ReadAllText(Path.Combine(mutant, p.Key));
                if (text != File.ReadAllText(Path.Combine(root, p.Key)))
                    found.Add(Change(Path.GetFileName(p.Key), p.Value, text.Split('\n')));
            }
        // each mutant changes exactly one file
        Assert.Equal(Directory.GetDirectories(mutants).Length, found.Count);
        return found;
    }

    /// <summary>The lines between the common head and the common tail, trimmed and joined.</summary>
    static string[] Change(string file, string[] before, string[] after)
    {
        int head = 0, tail = 0;
        while (head < before.Length && head < after.Length && before[head] == after[head])
            head++;
        while (tail < before.Length - head && tail < after.Length - head &&
            before[before.Length - 1 - tail] == after[after.Length - 1 - tail])
            tail++;
        Func<string[], string> middle = lines => string.Join(" ", lines.Skip(head).Take(lines.Length - head - tail)
            .Select(l => l.Trim()).Where(l => l.Length > 0));
        return new[] { file, middle(before), middle(after) };
    }

    /// <summary>
    /// Writes a one-project solution holding the given files (name, source) into a new folder,
    /// builds it with xbuild, adds it as Add does and applies the named operator to it as Start
    /// does; gives each mutant's change (file, old lines, new lines).
    /// </summary>
    public static List<string[]> Mutate(string opName, params string[] files)
    {
        string folder = Path.Combine(Path.GetTempPath(), "cream-one-" + Guid.NewGuid().ToString("N"));
        string source = Path.Combine(folder, "One"), project = Path.Combine(source, "OneLib");
        Directory.CreateDirectory(project);
        string sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "SampleSolution");
        string sln = File.ReadAllText(Path.Combine(sample, "Sample.sln"));
        sln = sln.Remove(sln.IndexOf("Project(", sln.IndexOf("EndProject")), sln.IndexOf("Global") - sln.IndexOf("Project(", sln.IndexOf("EndProject")));
        File.WriteAllText(Path.Combine(source, "One.sln"), sln.Replace("SampleLib", "OneLib"));
        string items = "";
        for (int i = 0; i < files.Length; i += 2)
        {
            File.WriteAllText(Path.Combine(project, files[i]), files[i + 1]);
            items += "<Compile Include=\"" + files[i] + "\" />";
        }
        // each call builds an assembly of its own name, since one already loaded is not loaded again
        string csproj = File.ReadAllText(Path.Combine(sample, "SampleLib", "SampleLib.csproj")).Replace("SampleLib", "OneLib")
            .Replace("<AssemblyName>OneLib", "<AssemblyName>" + Path.GetFileName(folder));
        int start = csproj.IndexOf("<Compile "), end = csproj.LastIndexOf("/>", csproj.IndexOf("</ItemGroup>", start)) + 2;
        File.WriteAllText(Path.Combine(project, "OneLib.csproj"), csproj.Substring(0, start) + items + csproj.Substring(end));
        MutationManager me = MutationManager.Me;
        string oldTarget = me.TargetDirectory;
        me.TargetDirectory = Path.Combine(folder, "target");
        try
        {
            using (Process build = Process.Start(new ProcessStartInfo("xbuild", "/nologo /v:quiet \"" + Path.Combine(source, "One.sln") + "\"") { UseShellExecute = false }))
            {
                build.WaitForExit();
                Assert.Equal(0, build.ExitCode);
            }
            me.CompilationFlag = false;
            me.loadBuiltInOperators();
            me.frame = new GenMutantsFrame();
            IntPtr handle = me.frame.Handle;
            me.addAction(Path.Combine(source, "One.sln"));
            MutatedSolution ms = (MutatedSolution)me.MutatedObjectList.Last();
            me.Session.Runs.Add(new DiagnosticRun());
            string root = Path.Combine(me.OriginalCodePath, ms.Name);
            try
            {
                Directory.CreateDirectory(me.MutatedCodePath);
                AbstractOperator op = me.getStandardOperatorByName(opName) ?? me.getClassOperatorByName(opName);
                return Apply(op, ms, root, Printed(ms, root), "One");
            }
            finally
            {
                me.MutatedObjectList.Remove(ms);
                me.frame.Dispose();
                me.frame = null;
            }
        }
        finally
        {
            me.TargetDirectory = oldTarget;
            Directory.Delete(folder, true);
        }
    }

    public void Dispose()
    {
        if (Directory.Exists(target))
            Directory.Delete(target, true);
    }
}

public class OperatorTests : IClassFixture<OperatorRun>
{
    OperatorRun run;

    public OperatorTests(OperatorRun run)
    {
        this.run = run;
    }

    /// <summary>
    /// The operator gives count mutants in the files added for the operators, and the given
    /// changes are, in this order, the whole difference of some of them from the original: a
    /// change of a later candidate shows that the earlier one was restored.
    /// </summary>
    [Theory]
    [InlineData("ABS", 14, "total += result; => total += System.Math.Abs(result);", "sides = 4; => sides = (-1) * System.Math.Abs(4);")]
    [InlineData("AOR", 28, "result = value * factor; => result = value - factor;", "return a % b; => return a + b;")]
    [InlineData("ASR", 28, "result = value * factor; => result /= value * factor;", "total += result; => total = result;")]
    [InlineData("LCR", 2, "return x >= low && x <= high; => return x >= low || x <= high;", "return a || b; => return a && b;")]
    [InlineData("LOR", 6, "flags = a & b; => flags = a ^ b;", "return flags | 1; => return flags & 1;")]
    [InlineData("ROR", 25, "return x >= low && x <= high; => return x >= low && x < high;", "if (x < 0) => if (x != 0)")]
    [InlineData("UOI", 40, "result = value * factor; => result = value * ~factor;", "int steps = 0; => int steps = -0;", "if (first == null) => if (!(first == null))")]
    [InlineData("UOR", 9, "for (int i = 0; i < n; i++) => for (int i = 0; i < n; --i)", "calls++; => calls--;")]
    [InlineData("DMC", 6, "Operation op = Area; => Operation op = Minus;", "Operation op = Area; => Operation op = Run;", "current = Minus; => current = Plus;")]
    [InlineData("EHR", 3, "catch (OverflowException) { return -2; } => ", "catch (IOException) { return \"\"; } => ")]
    [InlineData("EOA", 4, "previous = last; => previous = (Shape)last.Clone();", "first = shape; => first = (Shape)shape.Clone();")]
    [InlineData("EOC", 4, "if (shape.Equals(last)) => if (shape == last)", "return previous == first; => return previous.Equals(first);")]
    [InlineData("IHD", 2, "new protected int sides = 4; => ", "new protected string label = \"square\"; => ")]
    [InlineData("IHI", 2, " => new protected string label;", " => new protected int sides;")]
    [InlineData("IOD", 4, "public override int Corners() { return sides; } => ", "public override void Reset() { base.Reset(); sides = 3; } => ")]
    [InlineData("IOK", 4, "public override int Corners() => new public int Corners()", "public override void Reset() => new public void Reset()", "public override void Reset() => new public void Reset()")]
    [InlineData("IOP", 2, "base.Reset(); sides = 4; => sides = 4; base.Reset();", "base.Reset(); sides = 3; => sides = 3; base.Reset();")]
    [InlineData("IPC", 2, "public Square() : base(\"square\") => public Square()", "public Triangle(string label) : base(label) => public Triangle(string label)")]
    [InlineData("ISK", 4, "return \"square \" + base.Describe(); => return \"square \" + Describe();", "return base.Corners(); => return Corners();")]
    [InlineData("JID", 4, "protected string label = \"shape\"; => protected string label;", "private string lastMessage = \"\"; => private string lastMessage;")]
    [InlineData("JTD", 3, "this.label = label; => label = label;", "return this.label + \": \" + this.sides; => return this.label + \": \" + sides;")]
    [InlineData("OAO", 2, "return op(a, b) * current(a, b); => return op(b, a) * current(a, b);", "return op(a, b) * current(a, b); => return op(a, b) * current(b, a);")]
    [InlineData("OMR", 2, "return width * height; => return Area(width);", "lastMessage = level + \": \" + message; => Log(message);")]
    [InlineData("PRM", 2, "label = value; => Label = value;", "label = \"shape\"; => Label = \"shape\";")]
    [InlineData("PRV", 5, "total += result; => total += factor;", "last = shape; => last = previous;")]
    public void OperatorWritesOneChangePerMutant(string op, int count, params string[] changes)
    {
        List<string> mutants = run.Mutants[op].Where(m => !m[0].StartsWith("Calculator"))
            .Select(m => m[1] + " => " + m[2]).ToList();
        Assert.Equal(count, mutants.Count);
        int at = 0;
        foreach (string change in changes)
        {
            at = mutants.IndexOf(change, at) + 1;
            Assert.True(at > 0, op + ": no mutant " + change + " in order among\n" + string.Join("\n", mutants));
        }
    }

    [Fact]
    public void AFileStoppedByThePerFileLimitDoesNotCarryItsStateIntoTheNext()
    {
        foreach (string op in run.Limited.Keys)
            Assert.Equal(run.Mutants[op].GroupBy(m => m[0]).SelectMany(g => g.Take(2)).Select(m => string.Join(" | ", m)),
                run.Limited[op].Select(m => string.Join(" | ", m)));
    }
}

public class ObjectOperatorCaseTests
{
    const string Painter = @"namespace OneLib
{
    public class Shape { }
    public partial class Painter
    {
        public delegate int Paint(Shape s);
        public delegate int Step(int n);
        public delegate string Name(string s);
        public int Fill(Shape s) { return 1; }
        public string Same(string s) { return s; }
        public int Next(int n) { return n + 1; }
        public int Back(int n) { return n - 1; }
        public int Draw(Shape s, int n)
        {
            FIRST
            Step q = Next;
            return q(n);
        }
    }
}";

    /// <summary>
    /// DMC steps over a candidate it has no other method for (a delegate parameter type it cannot
    /// resolve, no compatible method but the current one, a delegate declared in another file) and
    /// still mutates the next candidate.
    /// </summary>
    [Theory]
    [InlineData("Paint p = Fill;")]
    [InlineData("Name m = Same;")]
    [InlineData("Far f = Next;")]
    [InlineData("Far f = null; f = Next;")]
    public void DmcGoesOnPastACandidateWithoutAlternatives(string first)
    {
        List<string[]> mutants = OperatorRun.Mutate("DMC", "Painter.cs", Painter.Replace("FIRST", first),
            "Far.cs", "namespace OneLib { public partial class Painter { public delegate int Far(int n); } }");
        Assert.Equal(new[] { "Step q = Next; => Step q = Back;" }, mutants.Select(m => m[1] + " => " + m[2]));
    }

    /// <summary>
    /// IHI hides the inherited fields of the first type of a file and the internal and protected
    /// internal ones of its own assembly (not those of System.Exception), and writes a field's type
    /// as a declaration that compiles without the file's usings.
    /// </summary>
    [Theory]
    [InlineData("public class Derived : Base { } public class Base { protected int a; }", " => new protected int a;")]
    [InlineData("public class Base { internal int b; protected internal int c; } public class Derived : Base { } public class Failure : System.Exception { }",
        " => new internal int b;", " => new protected internal int c;")]
    [InlineData("public class Base { protected System.Collections.Generic.List<System.Text.StringBuilder> d; } public class Derived : Base { }",
        " => new protected System.Collections.Generic.List<System.Text.StringBuilder> d;")]
    public void IhiHidesEachAccessibleInheritedField(string types, params string[] changes)
    {
        List<string[]> mutants = OperatorRun.Mutate("IHI", "Types.cs", "namespace OneLib { " + types + " }");
        Assert.Equal(changes, mutants.Select(m => m[1] + " => " + m[2]));
    }

    /// <summary>IOK turns new into override only where a base method can be overridden.</summary>
    [Fact]
    public void IokOverridesOnlyAnOverridableBaseMethod()
    {
        List<string[]> mutants = OperatorRun.Mutate("IOK", "Types.cs", @"namespace OneLib
{
    public class Base { public virtual int Size() { return 1; } public virtual int Fixed() { return 2; } public virtual int Other() { return 3; } }
    public class Mid : Base { public sealed override int Fixed() { return 4; } }
    public class Derived : Mid
    {
        public new int Size() { return 5; }
        public new int Count() { return 6; }
        public new int Fixed() { return 7; }
        public new virtual int Other() { return 8; }
    }
}");
        Assert.Equal(new[] { "new public int Size() => public override int Size()" }, mutants.Select(m => m[1] + " => " + m[2]));
    }
}

/// <summary>
/// Cases of PRM, PRV and UOI on small sources of their own.
/// </summary>
public class OperatorSourceTests
{
    /// <summary>The changes (old lines => new lines) of the operator's mutants of A.cs holding the source.</summary>
    static List<string> Changes(string op, string source)
    {
        return OperatorRun.Mutate(op, "A.cs", source).Select(m => m[1] + " => " + m[2]).ToList();
    }

    /// <summary>The operator's mutants make these changes, in this order, and no others.</summary>
    [Theory]
    // UOI negates a && nested in || as a whole too, not only its operands
    [InlineData("UOI", "public class A { public bool F(int a, int b, int c) { if (a < 0 || b > 0 && c > 0) return true; return false; } }",
        "if (a < 0 || b > 0 && c > 0) => if (!(a < 0) || b > 0 && c > 0)", "if (a < 0 || b > 0 && c > 0) => if (a < 0 || !(b > 0) && c > 0)",
        "if (a < 0 || b > 0 && c > 0) => if (a < 0 || b > 0 && !(c > 0))", "if (a < 0 || b > 0 && c > 0) => if (a < 0 || !(b > 0 && c > 0))")]
    // UOI passes over an initialiser that is already unary and a for without condition, and goes on after them
    [InlineData("UOI", "public class A { public int F(int y, bool c) { int w = y; int x = -y; int v = y; if (c) return x; for (;;) { if (c) break; } return w + v; } }",
        "int w = y; => int w = -y;", "int w = y; => int w = +y;", "int w = y; => int w = ~y;",
        "int v = y; => int v = -y;", "int v = y; => int v = +y;", "int v = y; => int v = ~y;", "if (c) => if (!(c))", "if (c) => if (!(c))")]
    // UOI puts no ~ before a double leaf
    [InlineData("UOI", "public class A { public double F(double y, int i) { double x = y * i; return x; } }",
        "double x = y * i; => double x = -y * i;", "double x = y * i; => double x = +y * i;",
        "double x = y * i; => double x = y * -i;", "double x = y * i; => double x = y * +i;", "double x = y * i; => double x = y * ~i;")]
    // PRM mutates members after a static method, and names of several words both ways
    [InlineData("PRM", "public class A { string firstName; static A Make() { return new A(); } public A() { firstName = \"x\"; } public string FirstName { get { return firstName; } set { firstName = value; } } public void Set() { FirstName = \"y\"; } }",
        "firstName = \"x\"; => FirstName = \"x\";", "firstName = value; => FirstName = value;", "FirstName = \"y\"; => firstName = \"y\";")]
    // PRV does not offer the right side itself when it is of a derived type
    [InlineData("PRV", "public class B { } public class D : B { } public class A { public void F() { B b; D d = new D(); D e = new D(); b = d; } }",
        "b = d; => b = e;")]
    public void OperatorMakesTheseChanges(string op, string source, params string[] changes)
    {
        Assert.Equal(changes, Changes(op, source));
    }

    /// <summary>PRM records the method of each mutant's own assignment, also of one above its property.</summary>
    [Fact]
    public void PrmRecordsTheMethodOfEachMutant()
    {
        Changes("PRM", "public class A { string name; public A() { name = \"x\"; } public string Name { get { return name; } set { name = value; } } public void Set() { name = \"y\"; } }");
        Assert.Equal(new[] { "A()", "", "Set()" }, MutationManager.Me.Session.Runs.Last().Mutants.Select(m => m.MutMethod));
    }

    /// <summary>PRV's findDecl takes the mutant number just past the first list to the start of the next.</summary>
    [Fact]
    public void PrvFindDeclStartsTheNextList()
    {
        object prv = Activator.CreateInstance(Type.GetType("MutationTool.Operator.PRVOperator, MutationToolOperator"), true);
        prv.GetType().GetField("identCandidates", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(prv, new List<List<string>> { new List<string> { "a", "b" }, new List<string> { "c" } });
        object[] args = { 2, 0, 0 };
        Assert.True((bool)prv.GetType().GetMethod("findDecl").Invoke(prv, args));
        Assert.Equal(new object[] { 2, 1, 0 }, args);
    }
}
