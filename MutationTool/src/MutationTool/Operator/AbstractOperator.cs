/*
 * Base class for mutation operators. It is a visitor over an NRefactory syntax tree, and apply
 * uses it to make mutants of each source file one at a time, write them out, optionally build them
 * and record them. For each file, apply resets the counters and then repeats walks of the file's
 * tree. When mutateAutomatically runs during a pass, its reflective viewSubtree walk first undoes
 * the previous pass's change and then replaces only the match whose ordinal equals the number of
 * mutants already made. After a pass that changed the tree, apply prints the tree and saves it
 * into a per-mutant solution copy, a repository working copy or a single output file, then may
 * build it, serializes a DiagnosticMutant and may commit it. CandidatesList holds the candidate
 * nodes, and a dictionary keeps the namespace, type and method each one was found in.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MutationTool.MutationManager;
using ICSharpCode.NRefactory.Ast;
using ICSharpCode.NRefactory.Visitors;
using svnLib.Repository;
using svnLib.Repository.Svn;
using System.Reflection;
using ICSharpCode.NRefactory.PrettyPrinter;
using System.Xml.Serialization;
using System.IO;
using MutationTool.Visualisation;

namespace MutationTool.Operator
{
    /// <summary>
    /// defines the operator as a visitor
    /// </summary>
    public abstract class AbstractOperator : AbstractAstVisitor
    {
        #region Fields

        /// <summary>
        /// Source line range of the applied mutant. apply reads it for the test coverage check and
        /// stores it as the mutant's start and end line.
        /// </summary>
        protected int mutatedLineBegin;
        protected int mutatedLineEnd;

        /// <summary>
        /// Plain-text names of the namespace, type and method being visited. candidates_OnAdd
        /// copies them into each candidate's MutantLocalization, and a local mutant's readme
        /// repeats the namespace and type. The type name is the simple name, without the generic
        /// suffix that reflectionName adds.
        /// </summary>
        protected string currentTypeString = "";
        protected string currentNamespaceString = "";
        protected string currentMethodString = "";
        /// <summary>
        /// No candidate marking the node is made.
        /// </summary>
        protected bool isAutomaticMutant = false;
        /// <summary>
        /// Set to the folder of the last local-disk mutant that apply wrote.
        /// </summary>
        protected string savePath = "";

        public MutantLocalization currentCandidateLocalization;
        /// <summary>
        /// Maps each candidate node to the location it was found in. candidates_OnAdd makes the
        /// entries and nothing here removes them, so a node added again has its location
        /// overwritten instead of raising a duplicate key error.
        /// </summary>
        public Dictionary<AbstractNode, MutantLocalization>
            candidatesLocalizationDict =
            new Dictionary<AbstractNode, MutantLocalization>();

        protected MutatedObject mutatedObject = null;
        /// <summary>
        /// File being mutated. viewSubtree resolves types through its project, and apply asks it
        /// whether the mutated lines are covered by tests.
        /// </summary>
        protected MutatedFile mutatedFile = null;

        /// <summary>
        /// These counters pick which match is mutated. appliedMutants counts mutants made so far in
        /// the current file; visits counts matches met during the current pass. A match is replaced
        /// only when the two are equal, so pass k changes match k, counting from zero.
        /// </summary>
        protected int appliedMutants = 0;
        private int visits = 0;
        /// <summary>
        /// True once a pass has changed the tree. It stops the walk at once and tells apply that
        /// there is a mutant to write.
        /// </summary>
        protected bool application = false;
        /// <summary>
        /// Original node removed by the last replacement; the next pass puts it back.
        /// </summary>
        protected object temporary = null;
        /// <summary>
        /// The constructor links this list to the operator so that Add can read currentType.
        /// </summary>
        protected CandidatesList<AbstractNode> candidates =
            new CandidatesList<AbstractNode>();
        protected int candidateCounter = 0;

        /// <summary>
        /// Namespace and reflection Type of the code being walked. They are saved and restored
        /// around each namespace or type node so that siblings see the enclosing context again.
        /// currentType is null when the project has no matching type, and then the list branch of
        /// viewSubtree matches nothing.
        /// </summary>
        protected string currentNamespace = null;
        public Type currentType = null;

        /// <summary>
        /// Where the last replacement went: newVal is the node placed in a single-valued property,
        /// and mutatedList and mutatedIndex identify the list slot. The next pass uses them to find
        /// the changed spot and put temporary back there.
        /// </summary>
        private AbstractNode newVal = null;
        private System.Collections.IList mutatedList = null;
        private int mutatedIndex = 0;

        /// <summary>
        /// Root of the file's tree, set by apply before each pass. mutateAutomatically walks from
        /// this root, not from the node being visited.
        /// </summary>
        private CompilationUnit currentCompilationUnit = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Two handlers subscribe to OnAdd. A bool-returning multicast delegate returns the result
        /// of the last handler invoked, so candidates_OnAdd decides whether Add keeps a node and
        /// the result of isCandidateCovered is discarded.
        /// </summary>
        public AbstractOperator()
        {
            candidates.Parent = this;
            candidates.OnAdd +=
                new CandidatesList<AbstractNode>.CheckCoverageDelegate(
                    isCandidateCovered);

            candidates.OnAdd +=
                new CandidatesList<AbstractNode>.CheckCoverageDelegate(
                    candidates_OnAdd);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Records the current namespace, type and method strings for a node that is about to be
        /// added. An exception is logged and yields false, and CandidatesList.Add then drops the
        /// node.
        /// </summary>
        private bool candidates_OnAdd(AbstractNode item)
        {
            try
            {
                if (!candidatesLocalizationDict.ContainsKey(item))
                {
                    candidatesLocalizationDict.Add(item, null);
                }
                candidatesLocalizationDict[item] =
                    new MutantLocalization(
                        currentNamespaceString,
                        currentTypeString,
                        currentMethodString);


            }
            catch (Exception ex)
            {

                Utilities.LogException(ex);
                return false;
            }
            return true;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Name of the operator - used as identifier, name of the mmutant etc.
        /// </summary>
        public string Name
        {
            // Identifier used in mutant folder and file names, logs and diagnostics. It is the
            // class name with every "Operator" removed, so a class SwapOperator gives "Swap".
            get
            {
                return this.GetType().Name.Replace("Operator", "");
            }
        }


        protected CandidatesList<AbstractNode> Candidates
        {
            get { return candidates; }
            set { candidates = value; }
        }

        #endregion

        #region Private and Protected Methods

        /// <summary>
        /// mutate the first node (from the first the candidates are annalysed) that do
        /// not meet the requirements of the checkNode function. Transform the node by applying
        /// the transform function
        /// </summary>
        /// <param name="checkNode"></param>
        /// <param name="transform"></param>
        protected void mutateAutomatically(CheckNodeFunction checkNode,
            TransformFunction transform)
        {
            // Marks the operator as automatic so that apply advances the candidate list after each
            // written mutant. The walk always starts at the compilation unit root, so the whole
            // file is searched whatever node is being visited.
            isAutomaticMutant = true;
            viewSubtree(currentCompilationUnit, checkNode, transform);
        }

        /// <summary>
        /// We want to mutate different point in the parsed code, so we sign the nodes of interracts (CandidateExpressions)
        /// these are deteceted in the member visit, and if they meet the requirements they derived from the abstractExperssion 
        /// node are placed as a candidates in the visited colllection. we can make this expressions different ways
        /// 1. we mutate all candidates in one process
        /// 2. we mutate only one candidate at time (MutateAllPossibleNodes) and for every candidate make a new
        /// process by instantiate a new mutated object, this crrent object can be visited as many times 
        /// as candidates are found for mutation
        /// 
        /// some variables and booleans are defined for keeping the markers, visits and subtree replacement.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="checkNode"></param>
        /// <param name="transform"></param>
        protected virtual void viewSubtree(AbstractNode parent,
            CheckNodeFunction checkNode,
            TransformFunction transform)
        {

            // Once a pass has made its mutant, every level of the recursion returns at once, so a
            // pass never makes more than one change.
            if (parent == null || application)
                return;


            // Children are found through reflection. Every public property of the node is read;
            // list values are walked item by item and any other value is handled as a single
            // child.
            PropertyInfo[] pi = parent.GetType().GetProperties();
            for (int i = 0; i < pi.Length; i++)
            {
                if (application)
                    return;
                // Skipping Parent stops the walk from climbing back to the node it came from and
                // recursing without end.
                if (pi[i].Name == "Parent")
                    continue;
                object o;
                o = pi[i].GetValue(parent, null);

                if (o != null)
                {


                    //if the subtree node is an ICollection
                    if (typeof(System.Collections.IList).IsAssignableFrom(o.GetType()))
                    {
                        // Only values that implement IList are walked as lists, which lets an item
                        // be replaced in place with RemoveAt and Insert. Any other value goes to
                        // the single-child branch below.
                        System.Collections.IList list =
                            o as System.Collections.IList;

                        // On a pass after a mutant was applied in this list, the previously
                        // mutated slot is restored to the original node kept in temporary, which
                        // is then counted like any other match, so each copy carries exactly one
                        // change.
                        if (list == mutatedList)
                        {
                            list.RemoveAt(mutatedIndex);
                            list.Insert(mutatedIndex, temporary);
                            mutatedList = null;
                        }

                        // Count stays the same during a pass, because each replacement removes one
                        // item and inserts one.
                        for (int j = 0; j < list.Count; ++j)
                        {
                            if (application)
                                return;
                            // Items that are not AbstractNode become null here, and null is still
                            // passed to checkNode.
                            AbstractNode node = list[j] as AbstractNode;
                            //namespace visiting
                            Type auxType = null;
                            string auxNamespace = null;
                            // The item's namespace is in effect for its subtree and is put back
                            // after the recursion below, so later siblings see the outer
                            // namespace.
                            if (node is NamespaceDeclaration)
                            {
                                auxNamespace = currentNamespace;
                                currentNamespace =
                                    (node as NamespaceDeclaration).Name;
                            }

                            //type visiting
                            if (node is TypeDeclaration)
                            {

                                // The type is resolved through the project by its reflection name
                                // in the current namespace, so a generic class Box<T> is looked up
                                // as Box`1.
                                auxType = currentType;

                                currentType =
                                    this.mutatedFile.project.findType(
                                      reflectionName(node as TypeDeclaration),
                                      this.currentNamespace);
                            }
                            // A type that carries the NUnit TestFixture or MSTest TestClass
                            // attribute, matched by the attribute's full type name, is neither
                            // mutated nor walked into. Nothing nested inside such a type is
                            // reached.
                            bool isATestClass = false;
                            if (currentType != null)
                            {
                                object[] typeAttributes = currentType.GetCustomAttributes(false);
                                for (int kk = 0; kk < typeAttributes.Length; kk++)
                                {
                                    object attribute = typeAttributes[kk];
                                    if (attribute.GetType().FullName == "NUnit.Framework.TestFixtureAttribute" ||
                                        attribute.GetType().FullName == "Microsoft.VisualStudio.TestTools.UnitTesting.TestClassAttribute"
                                        )
                                        isATestClass = true;
                                }
                            }

                            // As for single nodes below, only the match whose ordinal equals the
                            // number of mutants applied so far is replaced; the list and index are
                            // remembered so the next pass can undo the change.
                            bool match = currentType != null && checkNode(node)
                                && this.isCandidateCovered(node)
                                && !isATestClass;
                            // Example: with two mutants already made, the first two matches only
                            // raise visits to 1 and then 2. The third match is met with visits
                            // equal to appliedMutants and is replaced.
                            if (match && appliedMutants == visits)
                            {

                                AbstractNode newVal = null;

                                newVal = transform(node);

                                // The original node is kept for the restore on the next pass, and
                                // the transform's result takes its slot.
                                this.temporary = node;
                                list.RemoveAt(j);
                                list.Insert(j, newVal);

                                mutatedList = list;
                                mutatedIndex = j;


                                // Setting application ends this pass. visits is raised as well so
                                // that the counters stay in step with the single-valued branch.
                                application = true;
                                appliedMutants++;
                                visits++;
                            }
                            else if (match)
                                visits++;
                            // After a replacement, list[j] is the new node, but application makes
                            // this call return immediately.
                            if (!isATestClass)
                            {
                                viewSubtree(list[j] as AbstractNode, checkNode, transform);
                            }

                            // The outer type and namespace are restored after the item's subtree.
                            if (node is TypeDeclaration)
                            {
                                currentType = auxType;
                            }
                            if (node is NamespaceDeclaration)
                            {
                                currentNamespace = auxNamespace;
                            }


                        }
                    }
                    //if the subtree node is not a collection
                    else if ((o as AbstractNode) != parent)
                    {

                        // A single-valued property still holding the node inserted by the previous
                        // pass gets its original node back, which is then counted and walked like
                        // any other; appliedMutants being one ahead of visits marks that restore as
                        // still pending.
                        if (this.appliedMutants == this.visits + 1
                            && o == newVal)
                        {
                            pi[i].SetValue(
                            parent, this.temporary, null);
                            o = this.temporary;
                        }

                        // This branch gets every property value except a reference to the node
                        // itself. For a value that is not an AbstractNode, such as a string, child
                        // is null: checkNode is still called with null and the recursion below
                        // returns at once.
                        AbstractNode child = o as AbstractNode;
                        //namespace visiting
                        Type auxType = null;
                        string auxNamespace = null;
                        if (child is NamespaceDeclaration)
                        {
                            auxNamespace = currentNamespace;
                            currentNamespace =
                                (child as NamespaceDeclaration).Name;
                        }

                        //type visiting
                        if (child is TypeDeclaration)
                        {

                            auxType = currentType;

                            currentType =
                                this.mutatedFile.project.findType(
                                  reflectionName(child as TypeDeclaration),
                                  this.currentNamespace);
                        }
                        bool isATestClass = false;
                        // Unlike the list branch, a match here does not require currentType to be
                        // resolved; currentType is only used for the test class check.
                        if (parent != null && currentType != null)
                        {
                            object[] typeAttributes = currentType.GetCustomAttributes(false);
                            for (int kk = 0; kk < typeAttributes.Length; kk++)
                            {
                                object attribute = typeAttributes[kk];
                                if (attribute.GetType().FullName == "NUnit.Framework.TestFixtureAttribute" ||
                                    attribute.GetType().FullName == "Microsoft.VisualStudio.TestTools.UnitTesting.TestClassAttribute"
                                    )
                                    isATestClass = true;
                            }
                        }

                        if (checkNode(child) && this.isCandidateCovered(child) &&
                            !isATestClass)
                        {

                            // Only the match whose ordinal equals appliedMutants is replaced,
                            // through the property's setter. Unlike the list branch, visits is
                            // raised below for every match, including the replaced one.
                            if (appliedMutants == visits)
                            {

                                this.temporary = child;

                                // The new node is kept in the newVal field so that the next pass
                                // can recognise a property that still holds it.
                                this.newVal = transform(child);

                                pi[i].SetValue(
                                    parent, this.newVal, null);


                                application = true;
                                appliedMutants++;
                            }

                            this.visits++;
                        }

                        if(!isATestClass)
                        {
                            viewSubtree(o as AbstractNode, checkNode, transform);
                        }

                        if (child is TypeDeclaration)
                        {
                            currentType = auxType;
                        }
                        if (child is NamespaceDeclaration)
                        {
                            currentNamespace = auxNamespace;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true for every node, so coverage filters nothing here.
        /// </summary>
        private bool isCandidateCovered(AbstractNode cand)
        {

            return true;
        }
        /// <summary>
        /// Resets the per-file state before apply starts a file. application is set to true so that
        /// apply's while loop runs its first pass; apply clears it again right before walking.
        /// candidates.Clear also rewinds the list's read position.
        /// </summary>
        protected virtual void clearVisits()
        {
            appliedMutants = 0;
            visits = 0;
            application = true;
            temporary = null;
            candidates.Clear();
            candidateCounter = 0;

            currentCompilationUnit = null;
        }

        /// <summary>
        /// The name reflection gives the declared type: a generic one carries a backquote and the
        /// count of its type parameters, for example Box`1.
        /// </summary>
        protected static string reflectionName(TypeDeclaration typeDeclaration)
        {
            return typeDeclaration.Templates.Count > 0
                ? typeDeclaration.Name + "`" + typeDeclaration.Templates.Count
                : typeDeclaration.Name;
        }

        /// <summary>
        /// currentType points at the declared type while its members are visited, resolved the same
        /// way as in reflectionName. It is restored afterwards so that nested types leave the outer
        /// type in place. currentTypeString keeps the simple name and is not restored.
        /// </summary>
        public override object VisitTypeDeclaration(
            TypeDeclaration typeDeclaration, object data)
        {
            currentTypeString = typeDeclaration.Name;
            Type oldType = currentType;

            if (typeDeclaration.Templates.Count > 0)
            {
                currentType = this.mutatedFile.project.findType(
                    typeDeclaration.Name + "`" + typeDeclaration.Templates.Count,
                    currentNamespace);
            }
            else
                currentType = this.mutatedFile.project.findType(
                    typeDeclaration.Name, currentNamespace);

            // Cleared so that nodes found outside any method of this type are not tagged with a
            // method from an earlier type.
            currentMethodString = "";
            base.VisitTypeDeclaration(typeDeclaration, data);

            currentType = oldType;
            return null;
        }

        /// <summary>
        /// currentNamespace is restored after the children. currentNamespaceString keeps the last
        /// namespace entered.
        /// </summary>
        public override object VisitNamespaceDeclaration(
            NamespaceDeclaration namespaceDeclaration, object data)
        {
            currentNamespaceString = namespaceDeclaration.Name;
            string oldNamespace = currentNamespace;
            currentNamespace = namespaceDeclaration.Name;

            base.VisitNamespaceDeclaration(namespaceDeclaration, data);
            currentNamespace = oldNamespace;
            return null;
        }

        public override object VisitConstructorDeclaration(
            ConstructorDeclaration constructorDeclaration, object data)
        {
            // Signature text such as "Name(T a, U b)", used as the method part of each candidate's
            // location.
            currentMethodString = constructorDeclaration.Name + "(" +
                getParametersString(constructorDeclaration.Parameters) + ")";

            // A member with an attribute whose name is exactly Test is not visited, so none of its
            // nodes become candidates. currentMethodString keeps that member's signature when
            // returning early.
            foreach (ICSharpCode.NRefactory.Ast.AttributeSection attrSect
                    in constructorDeclaration.Attributes)
            {
                foreach (ICSharpCode.NRefactory.Ast.Attribute attr in attrSect.Attributes)
                {
                    if (attr.Name == "Test")
                        return null;
                }
            }

            base.VisitConstructorDeclaration(constructorDeclaration, data);
            currentMethodString = "";
            return null;
        }

        /// <summary>
        /// Joins the parameters as type text and name, separated by ", ". An empty list gives "",
        /// so a parameterless member appears as "Name()".
        /// </summary>
        protected string getParametersString(
        List<ParameterDeclarationExpression> paramList)
        {
            int i = 0;
            StringBuilder sb = new StringBuilder();
            foreach (ParameterDeclarationExpression p in paramList)
            {
                if (i != 0)
                    sb.Append(", ");
                sb.Append(p.TypeReference.Type + " " + p.ParameterName);
                i++;

            }
            return sb.ToString();
        }

        public override object VisitMethodDeclaration(
           MethodDeclaration methodDeclaration, object data)
        {
            // Members are visited with this signature set, and it is emptied afterwards so that
            // later nodes outside any method carry an empty method name.
            currentMethodString = methodDeclaration.Name + "(" +
                getParametersString(methodDeclaration.Parameters) + ")";


            //if this method has Test attribute we want to skip this,
            //we want to mutate only a code form the csProj
            foreach (ICSharpCode.NRefactory.Ast.AttributeSection attrSect
                   in methodDeclaration.Attributes)
            {
                foreach (ICSharpCode.NRefactory.Ast.Attribute attr in attrSect.Attributes)
                {
                    if (attr.Name == "Test")
                        return null;
                }
            }

            base.VisitMethodDeclaration(methodDeclaration, data);
            currentMethodString = "";
            return null;
        }
        #endregion

        #region internal functions
        /// <summary>
        ///  this method is the main unit in the mutator 
        ///  
        ///count -> mutated ojbect- contains the amount of mutatnts that can be produced for a specific object(project, solution or file)
        ///that de generator class need to proccess -> for each mutant an instance of the mutated object is made
        ///
        /// svnrepositoryproperty store the optional revision of the svn repository in wich the mutant is placed.
        ///
        /// GetType return the type of the current node in the visitor interface
        ///
        /// when a new object is created if it a possible mutant, or more later it is a compilable mutant the application start the log process
        ///listing with mutant or non mutant objects.
        ///
        ///Repository -> important
        /// if the target project is stored in the repository, the check out project is classified as file of type MutatedObject
        /// a project file can be storred in local disk or repository storage
        ///
        /// if repository storing speciffied -> the mutant is got through check-in using the Repos manager - comit method 
        /// the mutant - is produced step by step, there are nodes in the code with attached object with information like:
        /// the mutant name, the mutant number, begin time and end time and can be covered by tests.
        /// 
        /// </summary>
        /// <param name="mutatedObject"></param>
        public void apply(MutatedObject obj)
        {

            // One project property serves all files of this call, so its RevisionSummary collects
            // every committed mutant revision.
            SvnProjectProperty projectProperty = new SvnProjectProperty();
            // Numbers the mutants of this call across files. It is raised only in the solution
            // branch, after a mutant has been written.
            int mutantNumber = 1;
            mutatedObject = obj;
            List<MutatedFile> sourceFiles = obj.ListFiles();
            obj.ClearCounts();//set counts to 0
            obj.ClearParsed();
            // Interruption is checked before the files, before each file and before each pass. On
            // a pass, the file is also marked as not parsed.
            if (MutationManager.MutationManager.Me.interruptRequired)
                return;
            foreach (MutatedFile file in sourceFiles)
            {
                if (MutationManager.MutationManager.Me.interruptRequired)
                    return;
                // Per-file state is reset for every file, including files skipped below. This also
                // sets application so that the while loop starts.
                this.clearVisits();
                mutatedFile = file;
                SVNRevisionProperty rev = new SVNRevisionProperty();

                if (!file.Mutable)
                    continue;
                // Files that reached their own limit, or that may only be mutated where covered
                // but have no coverage file, get no mutants.
                if (file.LimitForEachFileFlag && file.mutationCount >=
                    file.MaxMutantNumber)
                    continue;

                if (file.MutateOnlyCoveredFile && file.HasCoverageFile == false)
                {
                    continue;
                }

                // Each pass restores the previous mutant and makes the next one. The loop ends
                // when a pass changes nothing and application stays false.
                while (application)
                {
                    if (MutationManager.MutationManager.Me.interruptRequired)
                    {
                        file.IsParsed = false;
                        return;
                    }
                    // Record for the mutant this pass may create. It is kept only if a mutant is
                    // made and not skipped as uncovered.
                    DiagnosticMutant diag = new DiagnosticMutant();
                    diag.Name = this.Name;
                    diag.Number = mutantNumber;
                    diag.TimeBegin = DateTime.Now;
                    diag.FileName = file.file.FullName;
                    if (obj.Repository == null)
                    {
                        diag.Storage = StoringTypes.LocalDisk;
                    }
                    else
                    {
                        diag.Storage = StoringTypes.SVNRepository;
                    }
                    diag.ProgramPath = obj.Path;//
                    // Reaching the solution-wide limit ends the whole call; the per-file limit
                    // below only moves on to the next file.
                    if (obj is MutatedSolution && obj.GeneralLimitFlag &&
                        ((MutatedSolution)obj).totalMutantsCount >= obj.GeneralMaxMutantNumber)
                    {
                        file.IsParsed = false;
                        return;
                    }
                    if ((file.LimitForEachFileFlag || file.LimitForCurrentFileFlag) &&
                        file.mutationCount >= file.MaxMutantNumber)
                    {
                        file.IsParsed = false;
                        break;
                    }
                    // application, visits and the root are reset for each pass. appliedMutants
                    // carries over, so the walk picks the next match.
                    application = false;
                    visits = 0;
                    currentCompilationUnit = file.Root;
                    file.Root.AcceptVisitor(
                     this,
                      null);

                    if (application)
                    {
                        // Coverage is judged on the line range stored in mutatedLineBegin and
                        // mutatedLineEnd.
                        if (mutatedFile.isLineCoveredByTests(mutatedLineBegin, mutatedLineEnd))
                        {
                            diag.IsCovered = true;
                        }
                        else
                        {
                            diag.IsCovered = false;
                            // When only covered code is to be mutated, an uncovered mutant is
                            // skipped (not written) and the next pass goes on to the next one.
                            if (file.MutateOnlyCoveredFile)
                            {
                                if (isAutomaticMutant)
                                    candidates.getNextNode();
                                continue;
                            }

                        }

                        diag.TimeEnd = DateTime.Now;

                        // The record is added to the session's latest run before its remaining
                        // fields are filled in; the same object receives the later values.
                        MutationManager.MutationManager.Me.Session.Runs[
                            MutationManager.MutationManager.Me.Session.Runs.Count - 1].Mutants.Add(diag);



                        // The changed tree is printed back to C#, and the file's Specials are
                        // passed to the printer through SpecialNodesInserter.
                        CSharpOutputVisitor output = new CSharpOutputVisitor();
                        SpecialNodesInserter inserter = SpecialNodesInserter.Install(file.Specials, output);
                        file.Root.AcceptVisitor(output, null);

                        if (obj is MutatedSolution)
                        {
                            MutatedSolution Sol = obj as MutatedSolution;
                            string path = file.Path;
                            file.mutationCount++;
                            Sol.totalMutantsCount++;
                            string localMutantDir = file.Path;
                            string svnDir = "";
                            string svnMutatedFile = "";
                            if (obj.Repository == null)
                            {
                                // Example: for solution App.sln, operator Swap and mutant 3, the
                                // folder is "App_Swap_3" under MutatedCodePath. An existing folder
                                // with that name is deleted first, and the whole solution is
                                // copied in so that the mutant can be built on its own.
                                localMutantDir = Path.Combine(MutationManager.MutationManager.Me.MutatedCodePath,
                                    Sol.Name.Replace(Sol.file.Extension, string.Empty) + "_" + Name + "_" + mutantNumber);
                                if (Directory.Exists(localMutantDir))
                                {
                                    IOManager.Instance.DeleteDirectory(new DirectoryInfo(localMutantDir));
                                }
                                // local disk
                                Directory.CreateDirectory(localMutantDir);     // important here we create all folders which we neeed
                                Sol.SelfCopyToDirectory(new DirectoryInfo(localMutantDir),
                                    CopyMode.COPY_ONLY);

                                // The file's path under the original code root is mapped into the
                                // copy, and the copied original is deleted so that the mutated
                                // text can be written in its place.
                                path = file.Path.Replace(Path.Combine(MutationManager.MutationManager.Me.OriginalCodePath, obj.Name), localMutantDir);
                                File.Delete(path);
                            }

                            // repository

                            if (obj.Repository != null)
                            {
                                // With a repository, the mutant goes into the working copy
                                // instead. The folder of obj.Path and the file path are both
                                // mapped from the original code root to the working copy root,
                                // while path itself stays the original file.
                                localMutantDir = new FileInfo(obj.Path).Directory.FullName.Replace(
                                    MutationManager.MutationManager.Me.OriginalCodePath,
                                        MutationManager.MutationManager.Me.RepositoryWorkingCopy);

                                svnMutatedFile = path.Replace(MutationManager.MutationManager.Me.OriginalCodePath,
                                    MutationManager.MutationManager.Me.RepositoryWorkingCopy);
                                if (File.Exists(svnMutatedFile))
                                {
                                    File.Delete(svnMutatedFile);
                                }
                            }

                            StreamWriter streamWriter = null;
                            try
                            {
                              
                                if (obj.Repository == null)
                                    streamWriter = File.CreateText(path);
                                if (obj.Repository != null)
                                    streamWriter = File.CreateText(svnMutatedFile);
                                streamWriter.Write(output.Text);
                                streamWriter.Close();
                            }
                            finally
                            {
                                streamWriter.Close();
                            }
                            MutationManager.MutationManager.Me.frame.Invoke(new MutationManager.MutationManager.LogHandler(MutationManager.MutationManager.Me.frame.setLogText), new Object[] {
                      Name+ "_"+ mutantNumber+ " - code reconstructed:  "+ file.file.FullName});


                            // Repository mode records the operator, the file path relative to the
                            // original root, the mutant number and the base revision. Local-disk
                            // mode writes a readme in the mutant folder with the original and
                            // mutant paths and the current namespace and type strings.
                            if (obj.Repository != null)
                            {
                                rev.OperatorName = Name;
                                rev.RepositoryPath = obj.Repository;
                                rev.Path = file.Path.Replace(MutationManager.MutationManager.Me.OriginalCodePath, "");
                                rev.Number = mutantNumber;
                                rev.Directory = localMutantDir;
                                rev.Revision = obj.Revision;
                                rev.AssignPropertyFile();
                            }
                            else
                            {
                                try
                                {
                                    streamWriter = File.CreateText(localMutantDir + "\\readme.txt");
                                    streamWriter.WriteLine("Original: " + file.Path);
                                    streamWriter.WriteLine("Mutant: " + path);
                                    streamWriter.WriteLine("Namespace: " + currentNamespaceString);
                                    streamWriter.WriteLine("Type: " + currentTypeString);
                                    savePath = localMutantDir;
                                    streamWriter.Close();
                                }
                                finally
                                {
                                    streamWriter.Close();
                                }
                            }

                            // An automatic operator moves its candidate read position forward for
                            // each written mutant; otherwise the list's current node (the last one
                            // indexed or added) is used. Every node that entered the list has an
                            // entry in candidatesLocalizationDict, so the lookups below find it.
                            AbstractNode curNode = null;
                            if (isAutomaticMutant)
                                curNode = candidates.getNextNode();
                            else
                                curNode = candidates.CurrentAbstractNode;


                            // The location stays unset when no candidate comes back, for example
                            // when the list is empty or has been read past its end.
                            if (curNode != null)
                            {
                                diag.MutNamespace = candidatesLocalizationDict[curNode].NamespaceName;
                                diag.MutClass = candidatesLocalizationDict[curNode].TypeName;
                                diag.MutMethod = candidatesLocalizationDict[curNode].MethodName;
                            }
                            diag.StartLine = mutatedLineBegin;
                            diag.EndLine = mutatedLineEnd;

                            //end of storing mutation information
                            int exitCode = 0;
                            // Builds the whole solution copy. A non-zero exit code, including 1
                            // when the build could not start, marks the mutant DEAD; zero marks it
                            // ALIVE.
                            if (MutationManager.MutationManager.Me.CompilationFlag == true)
                            {
                                // In repository mode localMutantDir is the working copy folder, so
                                // the solution is looked for there.
                                exitCode = CompileSolution(localMutantDir + "\\" + Sol.Name, file.project.Name);

                                if (exitCode != 0)
                                {
                                    MutationManager.MutationManager.Me.frame.Invoke(new MutationManager.MutationManager.LogHandler(MutationManager.MutationManager.Me.frame.setLogText), new Object[] {
                            Name+ "_"+ mutantNumber+ " is DEAD"});
                                    diag.IsAlive = false;
                                }
                                else
                                {
                                    MutationManager.MutationManager.Me.frame.Invoke(new MutationManager.MutationManager.LogHandler(MutationManager.MutationManager.Me.frame.setLogText), new Object[] {
                            Name+ "_"+ mutantNumber+ " is ALIVE"});
                                    diag.IsAlive = true;
                                }
                            }

                            diag.TimeEndProcess = DateTime.Now;
                            mutantNumber++;

                            // The diagnostic record is serialized as XML to mutant.mutInfo in the
                            // mutant folder. The file is added to the repository manager in both
                            // storage modes.
                            TextWriter writer = new StreamWriter(Path.Combine(localMutantDir, "mutant.mutInfo"));
                            try
                            {
                                XmlSerializer serializer
                                    = new XmlSerializer(typeof(DiagnosticMutant));
                                serializer.Serialize(writer, diag);
                                writer.Close();
                            }
                            finally
                            {
                                if (writer != null)
                                    writer.Dispose();
                            }
                            RepositoryManager.instance().add(Path.Combine(localMutantDir, "mutant.mutInfo"));


                            if (obj.Repository != null)
                            {
                                //commit the folder



                                RepositoryManager repos = RepositoryManager.instance();

                                // Example: working copy C:\wc and mutant folder C:\wc\Proj\src
                                // give "\Proj\src", then "Proj\src". The first backslash in that
                                // string sits at index 4, which cuts it to "Proj", the top folder
                                // to commit. A path with no further backslash is used whole.
                                string topFolder = localMutantDir.Replace(MutationManager.MutationManager.Me.RepositoryWorkingCopy,
                                    "");
                                int separatorIndex;
                                if (topFolder.Length > 0)
                                {
                                    separatorIndex = topFolder.Substring(1).IndexOf("\\");
                                    topFolder = topFolder.Substring(1);
                                    if (separatorIndex > 0)
                                        topFolder = topFolder.Substring(0, separatorIndex);
                                }
                                IOManager.Instance.SetFilesAttributes(
                                    new DirectoryInfo(
                                        MutationManager.MutationManager.Me.RepositoryWorkingCopy));
                                string committedRevision;

                                committedRevision = repos.commit(obj.Repository,
                                    Path.Combine(MutationManager.MutationManager.Me.RepositoryWorkingCopy, topFolder));

                                if (committedRevision != null)
                                {
                                    // The committed revision is stored under "Name_number" in the
                                    // shared project property and on the file's revision property.
                                    // diag.CurrentRevision is set after mutant.mutInfo was
                                    // written, so only the in-memory record holds it. A null
                                    // revision ends the call with an exception.
                                    projectProperty.RevisionSummary.Add(new RevisionDescriptor(Convert.ToInt32(committedRevision),
                                       Name + "_" + diag.Number));
                                    projectProperty.AssignProperty(obj.Repository, obj.Revision);
                                    rev.Revision = Convert.ToInt32(committedRevision);
                                    rev.AssignProperty();
                                    diag.CurrentRevision = committedRevision;
                                }
                                else
                                {
                                    throw new Exception("Committing a new revision failed");
                                }

                                // In repository mode, path is still the original file, so copying
                                // it back returns the working copy to the unmutated source before
                                // the next pass.
                                File.Delete(svnMutatedFile);
                                File.Copy(path, svnMutatedFile);
                            }
                        }
                        // Single-file target: the count is raised first, so the first mutant is
                        // numbered 1. Once the count passes MaxMutantNumber, the whole call
                        // returns.
                        if (obj == file)
                        {
                            try
                            {
                                file.mutationCount++;
                                if (file.LimitForEachFileFlag && file.mutationCount > file.MaxMutantNumber)
                                    return;

                                // Example: file Calc.cs, operator Swap and count 2 give
                                // "Calc_Swap2.cs" under MutatedCodePath. Only the part of the name
                                // before its first dot is kept.
                                string path = MutationManager.MutationManager.Me.MutatedCodePath + "\\" +
                                    file.Name.Split('.')[0] + "_" + Name + (file.mutationCount).ToString() + ".cs";

                                StreamWriter streamWriter = null;
                                try
                                {
                                    streamWriter = File.CreateText(path);
                                    streamWriter.Write(output.Text);
                                    streamWriter.Close();
                                }
                                finally
                                {
                                    streamWriter.Close();
                                }

                                // The single mutated file is compiled on its own through CodeDom
                                // rather than as part of a solution.
                                if (file.CompilationFlag)
                                {

                                    compileFile(path);
                                }

                            }
                            catch (Exception ex)
                            {
                                Utilities.LogException(ex);
                            }
                        }

                        // Called once for each pass that produced a mutant, after its output has
                        // been written.
                        inserter.Finish();

                    }
                }
            }

        }

        // escapes the recursion, so we will have mutants with all valid visited rakes
        protected int getRecursiveParentLineBegin(AbstractNode node)
        {
            int line = node.StartLocation.Line;
            if (line == 0)
            {
                if (node.Parent != null)
                    return getRecursiveParentLineBegin(node.Parent as AbstractNode);
                else
                    return 0;
            }
            else
                return line;
        }

        protected int getRecursiveParentLineEnd(AbstractNode node)
        {
            // Same ancestor search as getRecursiveParentLineBegin, applied to the end line.
            int line = node.EndLocation.Line;
            if (line == 0)
            {
                if (node.Parent != null)
                    return getRecursiveParentLineEnd(
                        node.Parent as AbstractNode);
                else
                    return 0;
            }
            else
                return line;

        }

        #endregion

        /// <summary>
        /// Compile the specified file at the path of its orgin.
        /// </summary>
        /// <param name="path"></param>
        private void compileFile(string path)
        {

            System.CodeDom.Compiler.CompilerResults result;
            System.CodeDom.Compiler.CompilerParameters param =
                new System.CodeDom.Compiler.CompilerParameters();
            // The output is named after the file name following the last backslash, cut at its
            // first dot. Calc_Swap2.cs becomes Calc_Swap2.exe under ProgramPath.
            string fileName = path.Split('\\')[path.Split('\\').Length - 1];
            string name = fileName.Split('.')[0];

            // An executable is requested, so the compiled file needs an entry point. No referenced
            // assemblies are added to param.
            param.GenerateExecutable = true;
            param.GenerateInMemory = false;
            param.OutputAssembly = MutationManager.MutationManager.Me.ProgramPath + "\\" + name + ".exe";

            Microsoft.CSharp.CSharpCodeProvider compiler =
            new Microsoft.CSharp.CSharpCodeProvider();
            result = compiler.CompileAssemblyFromFile(param, path);

            // Builds a message such as "2 Errors(Calc_Swap2):" followed by one line per entry; the
            // Errors count includes warnings. Invoke runs setLogText on the frame's UI thread.
            if (result.Errors.HasErrors)
            {
                string all = "";
                all = result.Errors.Count.ToString() + " Errors(" + name + "):";
                for (int i = 0; i < result.Errors.Count; i++)
                    all += "\nLine: " + result.Errors[i].Line.ToString() + " - " +
                        result.Errors[i].ErrorText;
                MutationManager.MutationManager.Me.frame.Invoke(new MutationManager.MutationManager.LogHandler(
                           MutationManager.MutationManager.Me.frame.setLogText), new Object[] {
                      all});
            }
            else
            {
                MutationManager.MutationManager.Me.frame.Invoke(new MutationManager.MutationManager.LogHandler(MutationManager.MutationManager.Me.frame.setLogText), new Object[]{
                      "Compiled " + path });
            }



        }

        /// <summary>
        /// Rebuild the specified solution with Visual Studio.
        /// Returns the exit code of the build, 1 if the build could not be started.
        /// </summary>
        /// <param name="solutionPath"></param>
        /// <param name="project"></param>
        private int CompileSolution(string solutionPath, string project)
        {
            MutationManager.MutationManager.Me.frame.Invoke(new MutationManager.MutationManager.LogHandler(MutationManager.MutationManager.Me.frame.setLogText), new Object[] {
                      "Compilation: " + solutionPath });

            int exitCode;
            try
            {
                // devenv.exe runs without a window and with redirected output, taking the quoted
                // solution path followed by /Rebuild Debug.
                System.Diagnostics.ProcessStartInfo startInfo =
                    new System.Diagnostics.ProcessStartInfo();
                startInfo.CreateNoWindow = true;
                startInfo.RedirectStandardOutput = true;
                startInfo.UseShellExecute = false;
                startInfo.FileName = MutationManager.MutationManager.Me.DevenvPath + "\\devenv.exe";
                startInfo.Arguments = "\"" + solutionPath + "\" /Rebuild Debug";

                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo = startInfo;
                process.Start();
                // The output is read to the end before WaitForExit, so a full output pipe cannot
                // block the build while it is being waited on. The text itself is not used.
                string buildOutput = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                exitCode = process.ExitCode;
            }
            catch (Exception ex)
            {
                // Any failure to start or run the build is logged, shown in a message box and
                // reported as exit code 1.
                Utilities.LogException(ex);
                System.Windows.Forms.MessageBox.Show("Error whilie compiling\n" + ex.Message, "Compilation error",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                exitCode = 1;
            }
            return exitCode;
        }

        /// <summary>
        /// Its Add, Clear and indexer hide List's members with new, so they take effect only when
        /// called through a CandidatesList reference. Reading an item by index also makes it the
        /// current node, and getNextNode keeps a read position that Clear rewinds to -1.
        /// </summary>
        public class CandidatesList<T> : List<T>
            where T : AbstractNode
        {
            ///<summary>
            ///Candidate represents a node of the code which can be 
            ///internal functions and methods
            ///which node can be accepted as a candidate node where mutants can be applied
            ///right withing the foractive production of opportunistic mutants
            /// or in the minimal available code, covered by test cases only
            ///</summary>
            #region Fields

            private AbstractNode currentAbstractNode;
            /// <summary>
            /// Owning operator. It is only set, and Add uses it to read currentType.
            /// </summary>
            private AbstractOperator parent;

            #endregion

            #region Properties
            public AbstractNode CurrentAbstractNode
            {
                get
                {
                    return currentAbstractNode;
                }
            }

            public AbstractOperator Parent
            {
                set { parent = value; }
            }

            #endregion

            #region public methods

            /// <summary>
            /// The handlers decide whether Add keeps an item; with several handlers, the last one's
            /// result counts.
            /// </summary>
            public delegate bool CheckCoverageDelegate(T item);
            public event CheckCoverageDelegate OnAdd;

            public new T this[int idx]
            {
                set
                {
                    base[idx] = value;
                }
                get
                {
                    // Reading an item by index also makes it the current node.
                    currentAbstractNode = base[idx];
                    return base[idx];
                }
            }

            /// <summary>
            /// Moves the read position forward and returns that item; since idx starts at -1, the
            /// first call returns item 0. Past the end, the indexer throws, the exception is logged
            /// and null is returned, while idx stays advanced.
            /// </summary>
            public AbstractNode getNextNode()
            {
                idx++;
                AbstractNode node = null;
                try
                {
                    node = this[idx];
                }
                catch (Exception ex)
                {
                    Utilities.LogException(ex);
                    node = null;
                }
                return node;
            }
            /// <summary>
            /// Reads the item at the current position without moving it. It returns null, after
            /// logging, when the position is -1 or past the end.
            /// </summary>
            private AbstractNode getCurrentNode()
            {
                AbstractNode node = null;
                try
                {
                    node = this[idx];
                }
                catch (Exception ex)
                {
                    Utilities.LogException(ex);
                    node = null;

                }
                return node;
            }
            /// <summary>
            /// Items met while currentType is an NUnit or MSTest test class are dropped. Otherwise
            /// the OnAdd result decides, and a kept item becomes the current node. OnAdd is called
            /// without a null check, so at least one handler must be subscribed.
            /// </summary>
            new public void Add(T item)
            {
                //should not add      
                if (parent != null && parent.currentType != null)
                {

                    object[] attributes = parent.currentType.GetCustomAttributes(false);
                    for (int i = 0; i < attributes.Length; i++)
                    {
                        object attribute = attributes[i];
                        if (attribute.GetType().FullName == "NUnit.Framework.TestFixtureAttribute" ||
                            attribute.GetType().FullName == "Microsoft.VisualStudio.TestTools.UnitTesting.TestClassAttribute"
                            )
                            return;
                    }
                }

                if (OnAdd(item))
                {
                    this.currentAbstractNode = item;
                    base.Add(item);
                }
            }

            new public void Clear()
            {
                // Rewinding the read position means the next getNextNode call returns item 0
                // again.
                this.idx = -1;

                base.Clear();
            }
            private int idx = -1; 
        }
        #endregion

        #region Properties
        public int MutatedLineBegin
        {
            get
            {
                return mutatedLineBegin;
            }
        }

        public int MutatedLineEnd
        {
            get
            {
                return mutatedLineEnd;
            }
        }
        #endregion

        #region Abstract Properties

        /// <summary>
        /// Each operator supplies its category and a description text.
        /// </summary>
        public abstract OperatorTypes OperatorType
        {
            get;
        }

        public abstract string Information
        {
            get;
        }

        #endregion

        #region Delegates

        /// <summary>
        /// checkNode decides whether a node is a mutation point and may receive null for property
        /// values that are not nodes. transform returns the node that takes the original's place.
        /// </summary>
        protected delegate bool CheckNodeFunction(AbstractNode obj);
        protected delegate AbstractNode TransformFunction(AbstractNode obj);

        #endregion



    }
}
