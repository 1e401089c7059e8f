// Stand-in for the C# syntax-tree library (NRefactory 4 API): the parse entry. The parsing
// itself is done by Roslyn; this file turns its syntax tree into the nodes of this library.
using System;
using System.Collections.Generic;
using ICSharpCode.NRefactory.Ast;

namespace ICSharpCode.NRefactory.Parser
{
    public static class CSharpParser
    {
        /// <summary>
        /// C# source in, CompilationUnit out (1-based lines, Parent on every node, null objects,
        /// typed literals, keyword types as CLR full names). Comments and preprocessor directives
        /// come out as specials. Roslyn diagnostics of severity Error are returned in errors.
        /// </summary>
        public static CompilationUnit Parse(string source, out List<ISpecial> specials, out List<string> errors)
        {
            throw new NotImplementedException();
        }
    }
}
