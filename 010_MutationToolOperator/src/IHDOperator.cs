using ICSharpCode.NRefactory;
using ICSharpCode.NRefactory.PrettyPrinter;
using ICSharpCode.NRefactory.Ast;
using System.Collections.Generic;

namespace MutationTool.Operator
{
	public class IHDOperator : AbstractOperator /* IHD: Hiding Variable Deletion */
	{
		/// <summary>
		/// Exposes the live list, not a copy.
		/// </summary>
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
				return OperatorTypes.IHD;
			}
		}

		/// <summary>
		/// Resets the removal state and collection so a new run starts with an empty list and
		/// nothing removed.
		/// </summary>
		protected override void clearVisits()
		{
			base.clearVisits();

			originalPosition = 0;
			removedParent = null;
			removedField = null;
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
			// Once finished is set, later visits leave typeDeclNodes as it is, so the collected
			// list matches a single pass over the tree.
			if (!finished) typeDeclNodes.Add((AbstractNode)typeDeclaration);

			// Calling the base visitor walks into the type's members, so nested class declarations
			// are also reached and recorded.
			base.VisitTypeDeclaration(typeDeclaration, data);
			return null;
		}
	}
}
