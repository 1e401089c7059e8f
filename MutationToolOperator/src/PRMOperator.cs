using System;
using System.Collections.Generic;
using ICSharpCode.NRefactory.Ast;
using PropertyDeclaration = ICSharpCode.NRefactory.Ast.PropertyDeclaration;
using Node = ICSharpCode.NRefactory.Ast.AbstractNode;
using ICSharpCode.NRefactory.Parser;
using System.CodeDom.Compiler;
using Microsoft.CSharp;


namespace MutationTool.Operator
{
    /// <summary>
    /// Mutation operator that swaps an assignment target between a property and the member of the
    /// same name differing only in first-letter case.
    /// </summary>
    public class PRMOperator : TypeExpertOperator
    {
        private bool isFirstCharLower = false;
        private string actualProperty = "";
        /// <summary>
        /// Keys are the property names with the first letter lowered (FirstName gives firstName);
        /// when names repeat, only the first declaration seen is kept.
        /// </summary>
        private Dictionary<string, PropertyDeclaration> allPropertyDict = new Dictionary<string, PropertyDeclaration>();
        /// <summary>
        /// Only properties with a setter go here, so a field is only swapped for a property that
        /// can be assigned.
        /// </summary>
        private Dictionary<string, PropertyDeclaration> allPropertyDictWithSetRegion = new Dictionary<string, PropertyDeclaration>();
        private Dictionary<string, AssignmentExpression> allAssignmentExpressionOutsidePropertySet = new Dictionary<string, AssignmentExpression>();
        private Dictionary<string, AssignmentExpression> allAssignmentExpressionInsidePropertySet = new Dictionary<string, AssignmentExpression>();
        private List<MethodDeclaration> staticMethodList = new List<MethodDeclaration>();
        protected bool isCurrentMethodStatic = false;


        public override string Information
        {
            get
            { return @"Property replacement with member field"; }
        }

        public override OperatorTypes OperatorType
        {
            get { return OperatorTypes.Object; }
        }

        public override object VisitPropertyDeclaration(ICSharpCode.NRefactory.Ast.PropertyDeclaration propertyDeclaration, object data)
        {
            // During the application pass the collection visitors return at once and do not
            // descend.
            if (application)
                return null;

            object result;
            string key = Char.ToLower(propertyDeclaration.Name[0]) + propertyDeclaration.Name.Substring(1);
            
            #region set region recognition
            if (propertyDeclaration.HasSetRegion)                       // go through all property with set region for point out usefull
                if (!allPropertyDictWithSetRegion.ContainsKey(key))
                {
                    allPropertyDictWithSetRegion.Add(key, propertyDeclaration);
                }
            #endregion

            #region  all property list
            if (!allPropertyDict.ContainsKey(key))
            {
                allPropertyDict.Add(key, propertyDeclaration);
            }
            #endregion

            // A non-empty value means the walk is inside this property's body, so its assignments
            // are sorted into the inside-property dictionary.
            actualProperty = propertyDeclaration.Name; 

            result = base.VisitPropertyDeclaration(propertyDeclaration, data);

            // Reset after the body so later assignments count as outside any property.
            actualProperty = "";
            return result;
        }

        public override object VisitAssignmentExpression(AssignmentExpression assignmentExpression, object data)
        {
            if (application)
                return null;

            // Candidates are checked while walking; on the first pass the unit is visited twice,
            // so every property of the unit is in the dictionaries when candidates are kept.
            if (checkNode(assignmentExpression))                            //add allowed AE as mutation candidat
                base.Candidates.Add(assignmentExpression);


#region assignmentAll
            if (actualProperty != "")                            // for prevnet against recursive property using
            {
                if (assignmentExpression.Left is IdentifierExpression)          // all AE in PD without indexer
                {
                    if (!allAssignmentExpressionInsidePropertySet.ContainsKey((assignmentExpression.Left as IdentifierExpression).Identifier))
                    {
                        allAssignmentExpressionInsidePropertySet.Add((assignmentExpression.Left as IdentifierExpression).Identifier, assignmentExpression);
                    }
                }
            }
            else
                {
                    if (assignmentExpression.Left is IdentifierExpression)          // all AE in MethodDeclaration without indexer
                    {
                        if (!allAssignmentExpressionOutsidePropertySet.ContainsKey((assignmentExpression.Left as IdentifierExpression).Identifier))
                        {
                            allAssignmentExpressionOutsidePropertySet.Add((assignmentExpression.Left as IdentifierExpression).Identifier, assignmentExpression);
                        }
                    }
                }
#endregion

            return base.VisitAssignmentExpression(assignmentExpression, data);
        }

        public override object VisitMethodDeclaration(MethodDeclaration methodDeclaration, object data)    // we must see wheter it is static method or not
        {
            if (application)
                return null;
            // Recorded before descending into the body, so the method is already listed when its
            // assignments are visited.
            if ((methodDeclaration.Modifier & Modifiers.Static) == Modifiers.Static)
                staticMethodList.Add(methodDeclaration);

            return base.VisitMethodDeclaration(methodDeclaration, data);
        }

        public bool checkNode(Node ex)              // its allowed node for mutation if it is not in static method
        {                                           // so first check wheter it is (conrete) AE

            // isCurrentMethodStatic tells whether an assignment lies in a static method, found by
            // going up from the assignment, so it holds in the visit and in the automatic walk.
            isCurrentMethodStatic = false;
            for (INode node = ex as AssignmentExpression; node != null; node = node.Parent)
            {
                foreach(MethodDeclaration mDecl in staticMethodList)
                {
                    if(mDecl == node)
                        isCurrentMethodStatic = true;
                }

            }
            if (!(ex is AssignmentExpression))
                return false;
            AssignmentExpression aExp = ex as AssignmentExpression;
            if (!(aExp.Left is IdentifierExpression))
                return false;
            if(isCurrentMethodStatic)
                return false;

            string identifier = (aExp.Left as IdentifierExpression).Identifier;

            if (identifier[0] >= 'a' && identifier[0] <= 'z')
            {
                // This flag is not passed to transform directly; transform reads whatever value
                // the latest checkNode call left here.
                isFirstCharLower = true;                     // will be used in transform method for replace with upper or lower

                Char lower = identifier[0];
                lower = Char.ToLower(lower);
                string rest = identifier.Substring(1);
                string key = lower + rest;

                // Keys have only their first letter lowered, so "name" matches property Name and
                // "firstName" matches FirstName.
                if (allPropertyDictWithSetRegion.ContainsKey(key))
                    return true;                  // ok i gerneratin candidat
                return false;
            }
            else
            {
                isFirstCharLower = false;

                Char lower = identifier[0];
                lower = Char.ToLower(lower);
                string rest = identifier.Substring(1);
                string key = lower + rest;               // because indexer is here prohibited we need only to search variable, pointeer, constant





                IdentifierExpression desIdent = new IdentifierExpression(key);

                // Uses the type lookup to reject names that cannot be resolved, such as constants.
                Type findIdentType = findType(desIdent);

                if (findIdentType == null)          // maybe theid tifier is constant which not allowed for mutation
                    return false;
                if (allPropertyDict.ContainsKey(key))
                    return true;                                    // ok i gerneratin candidat
                return false;
            }


        }

        public override object VisitIdentifierExpression(IdentifierExpression identifierExpression, object data)
        {
            Type TIdentExp = findType(identifierExpression); 
            return base.VisitIdentifierExpression(identifierExpression, data);
        }



        /// <summary>
        /// Flips the case of the first letter of the target and keeps the operator and right side.
        /// For example, "count = 5" becomes "Count = 5", and "Count = x" becomes "count = x".
        /// </summary>
        public Node transform(Node ex)
        {
            string identifier = ((ex as AssignmentExpression).Left as IdentifierExpression).Identifier; 

           if (isFirstCharLower)
            {
                char upper = identifier[0];
                upper = Char.ToUpper(upper);
                string rest = identifier.Substring(1);
                identifier = upper + rest;
            }
            else
           {
                if (!isFirstCharLower)
                {
                    char lower = identifier[0];
                    lower = Char.ToLower(lower);
                    string rest = identifier.Substring(1);
                    identifier = lower + rest;
                }
            }

            

            IdentifierExpression desIdent = new IdentifierExpression(identifier);
            
            // The right-hand node from the original expression is passed into the new expression
            // as the same object.
            AssignmentExpression desExp = new AssignmentExpression(desIdent, ((ex as AssignmentExpression).Op), ((ex as AssignmentExpression).Right));

            // Records the source line span of the mutated statement for reporting.
            mutatedLineBegin = getRecursiveParentLineBegin(ex);
            mutatedLineEnd = getRecursiveParentLineEnd(ex);

            return desExp;
        }

        public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
        {
            // The full visit must come first so the candidates and dictionaries are filled before
            // mutants are produced. The first pass visits twice: the first visit fills the property
            // dictionaries, so the second also takes assignments written above their property.
            if (appliedMutants == 0)
            {
                base.VisitCompilationUnit(compilationUnit, data);
                Candidates.Clear();
            }
            base.VisitCompilationUnit(compilationUnit, data);

            mutateAutomatically(checkNode, transform);

            return null;

        }


        /// <summary>
        /// Resets the per-unit lookups so properties from one compilation unit do not match
        /// assignments in the next.
        /// </summary>
        protected override void clearVisits()
        {
            base.clearVisits();
            currentType = null;
            allPropertyDict.Clear();     
            allPropertyDictWithSetRegion.Clear();
            allAssignmentExpressionInsidePropertySet.Clear();
            allAssignmentExpressionOutsidePropertySet.Clear();

        }

    }
}
