/*
 * Walks an NRefactory syntax tree and sorts every field, property, method, delegate, event and
 * constructor declaration it meets into a public list for that kind. A caller hands the finder to
 * a node's visitor entry point and then reads the lists. The lists are never cleared, so reusing
 * one finder adds to its earlier results.
 */
using System.Collections.Generic;
using ICSharpCode.NRefactory.Ast;
using ICSharpCode.NRefactory.Visitors;

namespace MutationTool.TreeAnalizer
{
    internal class MemberFinder : AbstractAstVisitor
    {
        /// <summary>
        /// Each list keeps declarations in the order their visits finish.
        /// </summary>
        public readonly List<FieldDeclaration> Fields = new List<FieldDeclaration>();
        public readonly List<MethodDeclaration> Methods = new List<MethodDeclaration>();
        public readonly List<PropertyDeclaration> Properties = new List<PropertyDeclaration>();
        public readonly List<DelegateDeclaration> Delegates = new List<DelegateDeclaration>();
        public readonly List<EventDeclaration> Events = new List<EventDeclaration>();
        public readonly List<ConstructorDeclaration> Constructors = new List<ConstructorDeclaration>();

        public override object VisitFieldDeclaration(FieldDeclaration fieldDeclaration, object data)
        {
            // The base call walks this node's children first, so any declarations found beneath it
            // are listed before the node itself. The result is always null because results live
            // only in the lists.
            base.VisitFieldDeclaration(fieldDeclaration, data);
            Fields.Add(fieldDeclaration);
            return null;
        }

        public override object VisitPropertyDeclaration(PropertyDeclaration propertyDeclaration, object data)
        {
            base.VisitPropertyDeclaration(propertyDeclaration, data);
            Properties.Add(propertyDeclaration);
            return null;
        }

        public override object VisitMethodDeclaration(MethodDeclaration methodDeclaration, object data)
        {
            base.VisitMethodDeclaration(methodDeclaration, data);
            Methods.Add(methodDeclaration);
            return null;
        }

        public override object VisitDelegateDeclaration(DelegateDeclaration delegateDeclaration, object data)
        {
            base.VisitDelegateDeclaration(delegateDeclaration, data);
            Delegates.Add(delegateDeclaration);
            return null;
        }

        public override object VisitEventDeclaration(EventDeclaration eventDeclaration, object data)
        {
            base.VisitEventDeclaration(eventDeclaration, data);
            Events.Add(eventDeclaration);
            return null;
        }

        public override object VisitConstructorDeclaration(ConstructorDeclaration constructorDeclaration, object data)
        {
            base.VisitConstructorDeclaration(constructorDeclaration, data);
            Constructors.Add(constructorDeclaration);
            return null;
        }
    }
}
