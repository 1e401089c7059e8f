/*
 * Deletes, one at a time, field declarations that hide a non-private field inherited from the base
 * type, producing one mutant per candidate. The first walk of the compilation unit gathers type
 * declarations, and each type is looked up through the project so reflection on its base type can
 * pick the hiding fields as candidates. Each later call to VisitCompilationUnit puts back the
 * previously removed field at its old index before removing the next candidate, so the
 * removed-field state carries over between passes.
 */
using ICSharpCode.NRefactory;
using ICSharpCode.NRefactory.PrettyPrinter;
using ICSharpCode.NRefactory.Ast;
using System.Collections.Generic;
using System.Reflection;

namespace MutationTool.Operator
{
	public class IHDOperator : AbstractOperator /* IHD: Hiding Variable Deletion */
	{
		private int originalPosition;
		private AbstractNode removedParent;
		private AbstractNode removedField;
		private List<AbstractNode> typeDeclNodes;
		private bool finished;

		public List<AbstractNode> TypeDeclNodes
		{
			get
			{
				return typeDeclNodes;
			}
		}

		public override string Information
		{
			get
			{
				return "Hiding variable deletion";
			}
		}

		public override OperatorTypes OperatorType
		{
			get
			{
				return OperatorTypes.Object;
			}
		}

		protected override void clearVisits()
		{
			base.clearVisits();

			originalPosition = 0;
			removedParent = null;
			removedField = null;
			// Resetting here lets a fresh walk collect types and candidates again from scratch.
			typeDeclNodes = new List<AbstractNode>();
			finished = false;
		}

		public IHDOperator()
		{
			removedParent = null;
			removedField = null;
			originalPosition = 0;
			typeDeclNodes = new List<AbstractNode>();
			finished = false;
		}

		public override object VisitTypeDeclaration(TypeDeclaration typeDeclaration, object data)
		{
			/* Add all TypeDeclaration to array */
			if (application) return null;
			// Types are gathered only during the first walk; once finished is set, later walks add
			// no duplicate entries.
			if (!finished) typeDeclNodes.Add(typeDeclaration);

			base.VisitTypeDeclaration(typeDeclaration, data);
			return null;
		}

		public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
		{
			// The types are collected on the first walk of the file; later passes reuse the
			// candidates found from them.
			if (!finished)
			{
				base.VisitCompilationUnit(compilationUnit, data);
				finished = true;
				foreach (AbstractNode node in typeDeclNodes)
					addHidingFields(node as TypeDeclaration);
			}
			// The field deleted by the previous pass is put back first, so each mutant lacks
			// exactly one field.
			if (removedField != null)
			{
				removedParent.Children.Insert(originalPosition, removedField);
				removedField = null;
			}
			// Once every candidate has been used, the previous field has already been restored, so
			// the tree is left unmutated.
			if (candidateCounter >= Candidates.Count)
				return null;

			removedField = Candidates[candidateCounter];
			removedParent = removedField.Parent as AbstractNode;
			// The index is recorded before RemoveAt so the reinsert above returns the field to the
			// same spot, e.g. removed from index 2 and later inserted back at 2.
			originalPosition = removedParent.Children.IndexOf(removedField);
			mutatedLineBegin = getRecursiveParentLineBegin(removedField);
			mutatedLineEnd = getRecursiveParentLineEnd(removedField);
			removedParent.Children.RemoveAt(originalPosition);
			candidateCounter++;
			application = true;
			appliedMutants++;
			return null;
		}

		/// <summary>
		/// Adds as candidates the field declarations of the type that hide a non-private field
		/// inherited from its base type.
		/// </summary>
		private void addHidingFields(TypeDeclaration typeDeclaration)
		{
			string namespaceName = null;
			// Walks up Parent links to the nearest enclosing namespace; namespaceName stays null
			// for a type outside any namespace.
			for (INode n = typeDeclaration.Parent; n != null && namespaceName == null; n = (n as AbstractNode) == null ? null : (n as AbstractNode).Parent)
				if (n is NamespaceDeclaration)
					namespaceName = (n as NamespaceDeclaration).Name;
			System.Type type = mutatedFile.project.findType(reflectionName(typeDeclaration), namespaceName);
			if (type == null || type.BaseType == null)
				return;
			foreach (INode child in typeDeclaration.Children)
			{
				FieldDeclaration field = child as FieldDeclaration;
				if (field == null)
					continue;
				foreach (VariableDeclaration variable in field.Fields)
				{
					// Static plus FlattenHierarchy also finds public and protected static fields
					// declared further up the base chain.
					FieldInfo inherited = type.BaseType.GetField(variable.Name, BindingFlags.Public |
						BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy);
					// The lookup can return private fields declared on the base type itself, which
					// the derived field does not hide, so they are excluded.
					if (inherited != null && !inherited.IsPrivate)
					{
						Candidates.Add(field);
						// The declaration is added once even if several of its variables hide
						// inherited fields.
						break;
					}
				}
			}
		}
	}
}
