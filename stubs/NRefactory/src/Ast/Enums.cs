// Stand-in for the C# syntax-tree library (NRefactory 4 API): the enumerations of the tree.
using System;

namespace ICSharpCode.NRefactory.Ast
{
    [Flags]
    public enum Modifiers
    {
        None = 0,
        Private = 0x0001,
        Internal = 0x0002,
        Protected = 0x0004,
        Public = 0x0008,
        Abstract = 0x0010,
        Virtual = 0x0020,
        Sealed = 0x0040,
        Static = 0x0080,
        Override = 0x0100,
        Readonly = 0x0200,
        ReadOnly = Readonly,
        Const = 0x0400,
        New = 0x0800,
        Partial = 0x1000,
        Extern = 0x2000,
        Volatile = 0x4000,
        Unsafe = 0x8000,
        Async = 0x10000,
        Fixed = 0x20000,
        Ref = 0x40000,
    }

    public enum ClassType { Class, Module, Interface, Struct, Enum }

    /// <summary>
    /// The library's BinaryOperatorType also has Visual Basic operators such as Power, Concat and
    /// Like, so the numeric values of these members need not match the library's.
    /// </summary>
    public enum BinaryOperatorType
    {
        None,
        Add,
        Subtract,
        Multiply,
        Divide,
        Modulus,
        LogicalAnd,
        LogicalOr,
        BitwiseAnd,
        BitwiseOr,
        ExclusiveOr,
        Equality,
        InEquality,
        GreaterThan,
        GreaterThanOrEqual,
        LessThan,
        LessThanOrEqual,
        ShiftLeft,
        ShiftRight,
        NullCoalescing,
    }

    public enum AssignmentOperatorType
    {
        None,
        Assign,
        Add,
        Subtract,
        Multiply,
        Divide,
        Modulus,
        ShiftLeft,
        ShiftRight,
        BitwiseAnd,
        BitwiseOr,
        ExclusiveOr,
    }

    public enum UnaryOperatorType
    {
        None,
        Not,
        BitNot,
        Minus,
        Plus,
        Increment,
        Decrement,
        PostIncrement,
        PostDecrement,
    }

    public enum CastType { Cast, TryCast }

    public enum ConstructorInitializerType { None, Base, This }

    [Flags]
    public enum ParameterModifiers
    {
        None = 0,
        In = 1,
        Out = 2,
        Ref = 4,
        Params = 8,
        This = 16,
    }

    /// <summary>Where a loop tests its condition: Start for while, End for do...while.</summary>
    public enum ConditionPosition { None, Start, End }
}
