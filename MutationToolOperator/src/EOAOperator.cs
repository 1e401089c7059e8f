/*
 * Builds mutants that turn a plain reference copy `a = b` into a cast clone call `a =
 * (T)b.Clone()` when the type of b has an ICloneable interface and a non-void Clone method.
 * Walking the tree collects such assignments into Candidates and stores the type of the left side
 * at the same index in candidateTypes. After the whole compilation unit is walked,
 * VisitCompilationUnit puts back the previous mutant's original right side from temporary and
 * applies the candidate at candidateCounter, so each call yields the next mutant. The finished
 * flag stops the collecting visitors from acting again after the first full walk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.NRefactory.Ast;
using System.Reflection;

namespace MutationTool.Operator
{
	class EOAOperator : TypeExpertOperator
	{
		/// <summary>
		/// Holds the type each clone is cast back to. Index i matches Candidates[i] for entries
		/// this class adds, because each added assignment either gets a type here or is removed
		/// again.
		/// </summary>
		List<TypeReference> candidateTypes = new List<TypeReference>();
		Expression lastMutatedExpression = null;
		BlockStatement currentBlock = null;
		List<String> usings = new List<string>();
		/// <summary>
		/// Set when the walk of the compilation unit ends; from then on the visitors below return
		/// at once.
		/// </summary>
		bool finished = false;
		public override string Information
		{
			get
			{
				return "Reference assignment and content assignment replacement";
			}
		}

		public EOAOperator()	//constructor
		{
		}

		public override OperatorTypes OperatorType
		{
			get
			{
				return OperatorTypes.Object;
			}
		}

		public override object VisitUsing(ICSharpCode.NRefactory.Ast.Using @using, object data)
		{
			if (finished)
				return null;
			usings = new List<string>();
			usings.Add(@using.Name);
			return base.VisitUsing(@using, data);
		}

		protected override void clearVisits()
		{
			base.clearVisits();
			candidateTypes.Clear();
			finished = false;
			lastMutatedExpression = null;
			currentBlock = null;
			usings = new List<string>();
			currentType = null;
		}

		/// <summary>
		/// Passes the declaration to the base visitor but adds no candidate, so an initializer such
		/// as `T a = b;` is not mutated by this visitor.
		/// </summary>
		public override object VisitVariableDeclaration(VariableDeclaration variableDeclaration, object data)
		{
			if (finished)
				return null;
			if (application)
				return null;
			base.VisitVariableDeclaration(variableDeclaration, data);
			if (variableDeclaration.Initializer is IdentifierExpression)
			{
				return null;
			}
			return null;
		}

		public override object VisitAssignmentExpression(AssignmentExpression assignmentExpression, object data)
		{
			if (finished)
				return null;
			if (application)
				return null;
			base.VisitAssignmentExpression(assignmentExpression, data);
			// Keeps only plain `=` between two bare identifiers, so `a += b` and `x.a = b` are
			// skipped.
			if (!(assignmentExpression.Left is IdentifierExpression && assignmentExpression.Right is IdentifierExpression && assignmentExpression.Op == AssignmentOperatorType.Assign))
				return null;
			IdentifierExpression left = assignmentExpression.Left as IdentifierExpression;
			IdentifierExpression right = assignmentExpression.Right as IdentifierExpression;

			if (hasICloneable(right.Identifier))
			{
				Candidates.Add(assignmentExpression);
				if (Candidates.Count == 0 || Candidates[Candidates.Count - 1] != assignmentExpression)
					return null;
				// Takes the type of the left side from the top of the identifier stack first;
				// otherwise looks for a field or property of that name on the enclosing type by
				// reflection.
				if (IdentifierDictionary.ContainsKey(left.Identifier))
				{
					candidateTypes.Add(IdentifierDictionary[left.Identifier].Peek());
				}
				else if (currentType != null)
				{
					MemberInfo member = currentType.GetProperty(left.Identifier);
					MemberInfo[] members = currentType.GetMember(left.Identifier, BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					// No match means an unknown name, and several matches leave the type unclear,
					// so in both cases the candidate just added is dropped.
					if (members.Length != 1)
					{
						Candidates.RemoveAt(Candidates.Count - 1);
						return null;
					}
					else
					{
						if (members[0] is FieldInfo)
						{
							candidateTypes.Add(new TypeReference((members[0] as FieldInfo).FieldType.Name));
						}
						else if (members[0] is PropertyInfo)
						{
							candidateTypes.Add(new TypeReference((members[0] as PropertyInfo).PropertyType.Name));
						}
						else
						{
							// A matched member that is neither a field nor a property has no value
							// type to cast to, so the candidate is dropped.
							Candidates.RemoveAt(Candidates.Count - 1);
						}
					}
				}
				else
				{
					Candidates.RemoveAt(Candidates.Count - 1);
				}
			}
			return null;
		}

		/// <summary>
		/// Finds the type of the identifier the same two ways as the left side and checks for an
		/// interface named ICloneable and a Clone method that returns a value the cast can use.
		/// </summary>
		private bool hasICloneable(String key)
		{
			if (IdentifierDictionary.ContainsKey(key))
			{
				TypeReference typeReference = IdentifierDictionary[key].Peek();
				// Resolves the declared type name against the project in the current namespace; if
				// the name does not resolve, the identifier does not count as cloneable.
				Type type = mutatedFile.project.findType(typeReference.ToString(), currentNamespace);
				if (type == null)
					return false;
				Type inter = type.GetInterface("ICloneable");
				MethodInfo clone = type.GetMethod("Clone");
				if (inter != null && clone != null && !(clone.ReturnType.Equals(typeof(void))))
				{
					return true;
				}
				return false;
			}
			else
			{
				if (this.currentType == null)
					return false;
				// Exactly one member with this name is needed; fields and properties are checked
				// the same way below.
				MemberInfo[] members = this.currentType.GetMember(key, BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (members.Length != 1)
					return false;
				else
				{
					if (members[0] is FieldInfo)
					{
						Type type = (members[0] as FieldInfo).FieldType;
						Type inter = type.GetInterface("ICloneable");
						MethodInfo clone = type.GetMethod("Clone");
						if (inter != null && clone != null && !(clone.ReturnType.Equals(typeof(void))))
						{
							return true;
						}
					}
					else if (members[0] is PropertyInfo)
					{
						Type type = (members[0] as PropertyInfo).PropertyType;
						Type inter = type.GetInterface("ICloneable");
						MethodInfo clone = type.GetMethod("Clone");
						if (inter != null && clone != null && !(clone.ReturnType.Equals(typeof(void))))
						{
							return true;
						}
					}
					return false;
				}
			}
		}
		/// <summary>
		/// Each call walks the tree and then swaps in one mutant. With two candidates: counter 0
		/// mutates Candidates[0] and becomes 1; counter 1 restores Candidates[0] and mutates
		/// Candidates[1]; counter 2 only restores Candidates[1] and stops at the equality check.
		/// </summary>
		public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
		{
			base.VisitCompilationUnit(compilationUnit, data);
			finished = true;
			// When there are no candidates or the counter is past the end, nothing is restored or
			// mutated.
			if (Candidates.Count == 0 || candidateCounter > Candidates.Count)
				return null;
			if (candidateCounter > 0)
			{
				AbstractNode oldCandidate = Candidates[candidateCounter - 1];
				if (oldCandidate is AssignmentExpression)
				{
					(oldCandidate as AssignmentExpression).Right = temporary as Expression;
				}
				if (oldCandidate is VariableDeclaration)
				{
					(oldCandidate as VariableDeclaration).Initializer = temporary as Expression;
				}
			}
			if (candidateCounter == Candidates.Count)
				return null;
			AbstractNode candidate = Candidates[candidateCounter];
			IdentifierExpression left = null;
			IdentifierExpression right = null;
			if (candidate is AssignmentExpression)
			{
				AssignmentExpression assignment = candidate as AssignmentExpression;
				left = assignment.Left as IdentifierExpression;
				right = assignment.Right as IdentifierExpression;
			}
			if (candidate is VariableDeclaration)
			{
				VariableDeclaration declaration = candidate as VariableDeclaration;
				left = new IdentifierExpression(declaration.Name);
				right = declaration.Initializer as IdentifierExpression;
			}
			if (left == null || right == null)
			{
				return null;
			}
			// Types found by reflection hold only the simple Name without a namespace, so the cast
			// uses that short name.
			String type = candidateTypes[candidateCounter].ToString();
			Expression cloneCall = new InvocationExpression(new MemberReferenceExpression(right, "Clone"), new List<Expression>());
			CastExpression cast = new CastExpression(new TypeReference(type), cloneCall, CastType.Cast);
			lastMutatedExpression = cast;
			if (candidate is AssignmentExpression)
			{
				// Keeps the original right side in temporary so the next call can put it back.
				temporary = (candidate as AssignmentExpression).Right;
				(candidate as AssignmentExpression).Right = cast;
			}
			if (candidate is VariableDeclaration)
			{
				temporary = (candidate as VariableDeclaration).Initializer;
				(candidate as VariableDeclaration).Initializer = cast;
			}

			// Counts the mutant, sets application so the collecting visitors stop, records where
			// the mutated code begins and ends, and moves on to the next candidate.
			appliedMutants++;
			application = true;
			mutatedLineBegin = getRecursiveParentLineBegin(candidate);
			mutatedLineEnd = getRecursiveParentLineEnd(candidate);
			candidateCounter++;
			return null;
		}
	}
}
