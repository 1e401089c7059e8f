/*
 * Tests the analysis of parsed source and of reflected types. A snippet is written to a temporary
 * file and registered in a MutatedProject; the hierarchy is read from ClassHierarchies. It is then
 * queried for inherited methods, fields, properties and constructors. TypeStructure lookup is
 * checked by exact name. TypeGenerator builds a stub for each fixture interface and then a class
 * derived from that stub, all inside a fresh target directory set on the MutationManager
 * singleton.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.NRefactory.Ast;
using MutationTool.MutationManager;
using MutationTool.TreeAnalizer;
using Xunit;

public interface IStubVoid { void Run(); }
public interface IStubProperty { int Size { get; set; } }
public interface IStubEvent { event EventHandler Changed; }
public interface IStubByRef { void Swap(ref int a, out string b); }
public interface IStubOptional { void Log(string text = "", params int[] codes); }
public interface IStubGeneric { Dictionary<string, List<int>> Table(Func<int, int, bool> test); }
public interface IStubGenericMethod { T Echo<T>(T x, ref T y); }
public interface IStubDerived : IStubVoid { }
/// <summary>
/// The parameter type comes from TestWizard, so the stub has to refer to a type outside this file.
/// </summary>
public interface IStubIndirect { int Next(TestWizard.WelcomePage page); }

public class TreeAnalizerTests
{
    /// <summary>The class hierarchy of one file with the given source, as the main window builds it.</summary>
    static InheritanceStructure Hierarchy(string source)
    {
        // The "N" format gives a 32-digit hex GUID without hyphens, keeping the file name unique
        // per call.
        string file = Path.Combine(Path.GetTempPath(), "cream-tree-" + Guid.NewGuid().ToString("N") + ".cs");
        File.WriteAllText(file, source);
        MutatedProject project = new MutatedProject();
        project.files.Add(new MutatedFile(new FileInfo(file), "Types.cs", project));
        // The hierarchy is read while the file still exists; the file is deleted only afterwards.
        InheritanceStructure hierarchy = project.ClassHierarchies;
        File.Delete(file);
        return hierarchy;
    }

    /// <summary>
    /// Base mixes access and static/readonly modifiers: Implicit and Count have no access modifier
    /// and so are private by default. Child's constructors have zero and three parameters.
    /// </summary>
    const string Types = @"
class Base
{
    public Base(int a, int b) { }
    protected Base(string s) : this(s.Length, 0) { }
    private static void Hidden() { }
    static void Implicit() { }
    public static void Shown() { }
    private static int secret;
    private readonly int kept;
    protected int open;
    static int Count { get { return 0; } }
}
class Child : Base
{
    public Child() : base(1, 2) { }
    Child(int a, int b, int c) { }
}";

    // a child inherits the parent's non-private members only, however the modifiers combine
    [Fact]
    public void ChildInheritsNoPrivateStaticOrReadonlyMembers()
    {
        // Of Base's members, only the public Shown and the protected open are expected to be
        // visible through Child.
        InheritanceNode child = Hierarchy(Types).findNodeByName("Child");
        Assert.True(child.hasMethod("Shown", new List<string>()));
        Assert.False(child.hasMethod("Hidden", new List<string>()));
        Assert.False(child.hasMethod("Implicit", new List<string>()));
        Assert.True(child.hasField("open"));
        Assert.False(child.hasField("secret"));
        Assert.False(child.hasField("kept"));
        // Count, Base's only property, is private by default, so no property reaches Child.
        Assert.Equal(new string[0], child.Properties.Select(p => p.Name));
    }

    // constructors are matched by their own parameter count, not by their initializer's arguments
    [Fact]
    public void ConstructorsAreMatchedByTheirParameters()
    {
        InheritanceStructure hierarchy = Hierarchy(Types);
        InheritanceNode parent = hierarchy.findNodeByName("Base");
        List<ConstructorDeclaration> child = hierarchy.findNodeByName("Child").Constructors;
        // Base declares only an (int, int) constructor and a (string) constructor, so there is no
        // match for zero parameters and one match for one.
        Assert.False(parent.hasConstructorWithParams(0));
        Assert.True(parent.hasConstructorWithParams(1));
        Assert.True(parent.hasCompatibleConstructor(child.Single(c => c.Parameters.Count == 2)));
        Assert.False(parent.hasCompatibleConstructor(child.Single(c => c.Parameters.Count == 3)));
    }

    // the fast lookup finds the type of that name, not one whose name contains it
    [Fact]
    public void FastLookupFindsTheTypeOfThatName()
    {
        // ArgumentNullException comes first, and its name contains "Exception". A substring match
        // would therefore return it, and Assert.Same rules that out.
        TypeStructure structure = new TypeStructure(new List<Type> { typeof(ArgumentNullException), typeof(Exception) });
        Assert.Same(typeof(Exception), structure.findNodeFast("Exception").CurrentType);
    }

    // a stub class is generated for each kind of interface member, and for a stub of a stub
    [Theory]
    [InlineData(typeof(IStubVoid))]
    [InlineData(typeof(IStubProperty))]
    [InlineData(typeof(IStubEvent))]
    [InlineData(typeof(IStubByRef))]
    [InlineData(typeof(IStubOptional))]
    [InlineData(typeof(IStubGeneric))]
    [InlineData(typeof(IStubGenericMethod))]
    [InlineData(typeof(IStubDerived))]
    [InlineData(typeof(IStubIndirect))]
    public void StubIsGeneratedForAnInterface(Type parent)
    {
        // The target directory is a fresh unique path. The recursive delete at the end throws if
        // generation never created it.
        MutationManager me = MutationManager.Me;
        me.TargetDirectory = Path.Combine(Path.GetTempPath(), "cream-tree-" + Guid.NewGuid().ToString("N"));
        Type stub = TypeGenerator.generateType(parent.Name + "Stub", new List<Type> { parent }, true);
        Assert.NotNull(stub);
        // IsAssignableFrom confirms the generated class really implements the interface.
        Assert.True(parent.IsAssignableFrom(stub));
        // Passing the stub as the parent makes the new type derive from it. BaseType being the
        // very same Type object shows that the stub was reused.
        Type child = TypeGenerator.generateType(parent.Name + "Child", new List<Type> { stub }, true);
        Assert.NotNull(child);
        Assert.Same(stub, child.BaseType);
        Directory.Delete(me.TargetDirectory, true);
    }
}
