// Stand-in for the C# syntax-tree library (NRefactory 4 API): the parse entry. The parsing
// itself is done by Roslyn; RoslynConverter turns its syntax tree into the nodes of this library.
using System;
using System.Collections.Generic;
using ICSharpCode.NRefactory.Ast;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;

namespace ICSharpCode.NRefactory.Parser
{
    public static class CSharpParser
    {
        /// <summary>
        /// C# source in, CompilationUnit out (1-based lines, Parent on every node, null objects,
        /// typed literals, keyword types as CLR full names). Comments and preprocessor directives
        /// come out as specials. Roslyn diagnostics of severity Error are returned in errors
        /// (empty when the source is clean).
        /// </summary>
        public static CompilationUnit Parse(string source, out List<ISpecial> specials, out List<string> errors)
        {
            SyntaxTree tree = CSharpSyntaxTree.ParseText(source ?? "");
            errors = new List<string>();
            foreach (Diagnostic diagnostic in tree.GetDiagnostics())
            {
                if (diagnostic.Severity != DiagnosticSeverity.Error)
                    continue;
                var position = diagnostic.Location.GetLineSpan().StartLinePosition;
                errors.Add("(" + (position.Line + 1) + "," + (position.Character + 1) + "): " +
                    diagnostic.Id + ": " + diagnostic.GetMessage());
            }
            RoslynConverter converter = new RoslynConverter(tree);
            CompilationUnit unit = converter.ConvertCompilationUnit();
            specials = converter.CollectSpecials();
            ParentSetter.SetParents(unit);
            return unit;
        }
    }
}
