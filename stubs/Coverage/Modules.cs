// Stand-in for the coverage reader's per-module view (Microsoft.VisualStudio.Coverage.Analysis);
// see CoverageInfo.cs. Declared for callers only: the stand-in's files hold no modules.
namespace Microsoft.VisualStudio.Coverage.Analysis
{
    using System;
    using System.Collections.Generic;

    public interface ICoverageModule
    {
        byte[] GetCoverageBuffer(string symbolPath);

        ICoverageSymbols Symbols { get; }
    }

    public interface ICoverageSymbols
    {
        ISymbolReader CreateReader();
    }

    public interface ISymbolReader : IDisposable
    {
        bool GetNextMethod(out uint methodToken, out string methodName, out string undecoratedMethodName, out string className, out string namespaceName, IList<BlockLineRange> lines);
    }

    /// <summary>
    /// The source lines of one code block.
    /// </summary>
    public class BlockLineRange
    {
    }

    public struct CoverageStatistics
    {
    }
}
