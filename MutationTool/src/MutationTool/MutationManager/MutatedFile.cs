using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ICSharpCode.NRefactory;
using ICSharpCode.NRefactory.Ast;
using ICSharpCode.NRefactory.Parser;

namespace MutationTool.MutationManager
{
    /// <summary>
    /// One C# source file under mutation: its syntax tree, its coverage lines and its limits.
    /// </summary>
    public class MutatedFile : MutatedObject
    {
        /// <summary>
        /// Path of the file as written in its project (e.g. "Calc\Calculator.cs").
        /// </summary>
        public string relatedPath = "";
        public MutatedProject project;
        public int mutationCount = 0;

        private bool mutable = true;
        private bool isParsed = false;
        private bool? compilationFlag = null;
        private bool hasCoverageFile = false;
        private bool hasNotCoverageFile = false;
        private bool limitForCurrentFileFlag = false;
        private bool mutateOnlyCoveredFile = false;
        private bool treatUnknownCovLinesAsCov = false;
        private decimal maxMutantNumber = MutationManager.Me.MutantsLimitForEachFileMaxNumber;
        private List<Coverage> lineCoverage = new List<Coverage>();
        private List<Coverage> lineNotCoverage = new List<Coverage>();
        private CompilationUnit root = null;
        private List<ISpecial> specials = new List<ISpecial>();
        private List<string> parseErrors = new List<string>();

        public MutatedFile(FileInfo fi, string relatedPath, MutatedProject project)
        {
            this.file = fi;
            this.relatedPath = relatedPath;
            this.project = project;
        }

        #region flags

        /// <summary>
        /// Whether the operators mutate this file (the file lists of the Advanced options).
        /// </summary>
        public bool Mutable
        {
            get { return mutable; }
            set { mutable = value; }
        }

        /// <summary>
        /// False until Root has been parsed from the file; set to false to parse it again.
        /// </summary>
        public bool IsParsed
        {
            get { return isParsed; }
            set { isParsed = value; }
        }

        /// <summary>
        /// Whether mutants of this single file are compiled; follows the manager's Compilation
        /// flag unless set for this file.
        /// </summary>
        public bool CompilationFlag
        {
            get { return compilationFlag ?? MutationManager.Me.CompilationFlag; }
            set { compilationFlag = value; }
        }

        public bool HasCoverageFile
        {
            get { return hasCoverageFile; }
            set { hasCoverageFile = value; }
        }

        public bool HasNotCoverageFile
        {
            get { return hasNotCoverageFile; }
            set { hasNotCoverageFile = value; }
        }

        /// <summary>
        /// The mutant limit set for this file alone (Advanced options).
        /// </summary>
        public bool LimitForCurrentFileFlag
        {
            get { return limitForCurrentFileFlag; }
            set { limitForCurrentFileFlag = value; }
        }

        /// <summary>
        /// The mutant limit for each file set in the main window.
        /// </summary>
        public bool LimitForEachFileFlag
        {
            get { return MutationManager.Me.MutantsLimitForEachFileFlag; }
        }

        public bool MutateOnlyCoveredFile
        {
            get { return mutateOnlyCoveredFile; }
            set { mutateOnlyCoveredFile = value; }
        }

        /// <summary>
        /// Whether lines the coverage file says nothing about count as covered.
        /// </summary>
        public bool TreatUnknownCovLinesAsCov
        {
            get { return treatUnknownCovLinesAsCov; }
            set { treatUnknownCovLinesAsCov = value; }
        }

        /// <summary>
        /// Most mutants made from this file when a limit applies (1..10000): the file's own
        /// number while its own limit is on, otherwise the main window's limit for each file.
        /// </summary>
        public decimal MaxMutantNumber
        {
            get { return limitForCurrentFileFlag ? maxMutantNumber : MutationManager.Me.MutantsLimitForEachFileMaxNumber; }
            set { maxMutantNumber = value; }
        }

        #endregion

        #region coverage

        public List<Coverage> LineCoverage
        {
            get { return lineCoverage; }
            set { lineCoverage = value ?? new List<Coverage>(); }
        }

        public List<Coverage> LineNotCoverage
        {
            get { return lineNotCoverage; }
            set { lineNotCoverage = value ?? new List<Coverage>(); }
        }

        /// <summary>
        /// Whether the lines [begin, end] of a mutant are run by the tests: true without a
        /// coverage file, or when any of them is covered; false when one of them is known not
        /// to be covered; otherwise TreatUnknownCovLinesAsCov.
        /// </summary>
        public bool isLineCoveredByTests(int begin, int end)
        {
            if (!hasCoverageFile)
                return true;
            foreach (Coverage c in lineCoverage)
            {
                if (c.overlaps(begin, end))
                    return true;
            }
            foreach (Coverage c in lineNotCoverage)
            {
                if (c.overlaps(begin, end))
                    return false;
            }
            return treatUnknownCovLinesAsCov;
        }

        #endregion

        #region syntax tree

        /// <summary>
        /// The file's syntax tree, parsed from the file on first use after IsParsed was cleared
        /// and then the same tree (carrying the current mutant) until it is cleared again.
        /// </summary>
        public CompilationUnit Root
        {
            get
            {
                if (!isParsed)
                    parse();
                return root;
            }
        }

        /// <summary>
        /// Comments and preprocessor directives of the parsed file, for the printer.
        /// </summary>
        public List<ISpecial> Specials
        {
            get
            {
                if (!isParsed)
                    parse();
                return specials;
            }
        }

        private void parse()
        {
            string source = File.ReadAllText(file.FullName);
            root = CSharpParser.Parse(source, out specials, out parseErrors);
            isParsed = true;
        }

        /// <summary>
        /// Shows the file's syntax tree in a window: one tree node per syntax node, with its
        /// kind, its name or operator and its lines.
        /// </summary>
        public void showTree()
        {
            TreeView tv = new TreeView();
            tv.Dock = DockStyle.Fill;
            TreeNode top = new TreeNode(Name);
            tv.Nodes.Add(top);
            try
            {
                CompilationUnit cu = Root;
                addTreeNodes(cu, top, new HashSet<object>());
                if (parseErrors.Count > 0)
                    top.Nodes.Add(new TreeNode("Errors: " + string.Join("; ", parseErrors.ToArray())));
            }
            catch (Exception e)
            {
                Utilities.LogException(e);
                top.Nodes.Add(new TreeNode("Cannot parse: " + e.Message));
            }
            tv.ExpandAll();

            Form f = new Form();
            f.Text = "Parse tree - " + Path;
            f.Size = new System.Drawing.Size(500, 600);
            f.Controls.Add(tv);
            f.Show();
        }

        /// <summary>
        /// Adds node under parent, then its children: every node held by a public property
        /// other than Parent, directly or in a list.
        /// </summary>
        private static void addTreeNodes(INode node, TreeNode parent, HashSet<object> seen)
        {
            if (node == null || !seen.Add(node))
                return;
            TreeNode tn = new TreeNode(describe(node));
            parent.Nodes.Add(tn);
            foreach (PropertyInfo pi in node.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (pi.Name == "Parent" || pi.GetIndexParameters().Length > 0)
                    continue;
                object value = pi.GetValue(node, null);
                if (value is INode)
                {
                    addTreeNodes((INode)value, tn, seen);
                }
                else if (value is IList && !(value is string))
                {
                    foreach (object item in (IList)value)
                    {
                        if (item is INode)
                            addTreeNodes((INode)item, tn, seen);
                    }
                }
            }
        }

        private static string describe(INode node)
        {
            string text = node.GetType().Name;
            foreach (string prop in new string[] { "Name", "Identifier", "FieldName", "ParameterName", "Type", "Op", "Value" })
            {
                PropertyInfo pi = node.GetType().GetProperty(prop, BindingFlags.Public | BindingFlags.Instance);
                if (pi == null || pi.GetIndexParameters().Length > 0)
                    continue;
                object value = pi.GetValue(node, null);
                if (value != null && !(value is INode))
                {
                    text += " " + value;
                    break;
                }
            }
            AbstractNode an = node as AbstractNode;
            if (an != null && an.StartLocation.Line > 0)
                text += "  [" + an.StartLocation.Line + "-" + an.EndLocation.Line + "]";
            return text;
        }

        #endregion

        #region MutatedObject

        public override List<MutatedFile> ListFiles()
        {
            List<MutatedFile> res = new List<MutatedFile>();
            res.Add(this);
            return res;
        }

        public override void ClearCounts()
        {
            mutationCount = 0;
        }

        /// <summary>
        /// Copies the file into di; in SELF_UPDATE mode the object then stands for the copy.
        /// </summary>
        public override void SelfCopyToDirectory(DirectoryInfo di, CopyMode cm)
        {
            string target = System.IO.Path.Combine(di.FullName, file.Name);
            if (!file.FullName.Equals(target))
                file.CopyTo(target, true);
            if (cm == CopyMode.SELF_UPDATE)
                file = new FileInfo(target);
        }

        #endregion
    }
}
