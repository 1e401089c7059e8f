/*
 * Moves a call of the form base.M(...) to a new position within its block, where M is the name of
 * the enclosing override method, and produces one mutant per call. The first VisitCompilationUnit
 * call walks the tree to collect each qualifying block together with its base-call statement and
 * original index, then sets finished. Each later call puts the previous mutant's statement back
 * and moves the current one to the next position, skipping its original index. When every position
 * of every candidate has been used, no mutation is applied.
 */
using System;
using System.Collections.Generic;
using ICSharpCode.NRefactory.Ast;

namespace MutationTool.Operator
{
	class IOPOperator : AbstractOperator
	{	
		public override string Information
		{
			get
			{
				return "Overridden method's calling position change";
			}
		}
		
		public override OperatorTypes OperatorType
		{
			get
			{
				return OperatorTypes.Object;
			}
		}
		
		/// <summary>
		/// Resets the shared position state so the operator can start over on a fresh tree.
		/// </summary>
		protected override void clearVisits()
		{
			base.clearVisits();
			methodName = null;
			finished = false;
			lastPos = 0;
			bases.Clear();
			origPoses.Clear();
		}
		
		/// <summary>
		/// Records a candidate only when the statement is a base call to the current override
		/// method inside a block that has other statements to swap with.
		/// </summary>
		public override object VisitExpressionStatement(ExpressionStatement expressionStatement, object data)
		{
			if (finished == true)
				return null;			
			if (!(expressionStatement.Expression is InvocationExpression))
				return null;
			InvocationExpression expr = expressionStatement.Expression as InvocationExpression;
			if (!(expr.TargetObject is MemberReferenceExpression))
				return null;
			MemberReferenceExpression memberRef = expr.TargetObject as MemberReferenceExpression;
			if (!(memberRef.TargetObject is BaseReferenceExpression))
				return null;
			if (memberRef.FieldName != methodName)
				return null;
			if ((expressionStatement.Parent is BlockStatement) && (expressionStatement.Parent.Children.Count > 1))
			{
				int previousCount = Candidates.Count;
				Candidates.Add(expressionStatement.Parent as AbstractNode);
				// Only when the add grew Candidates are the statement and its original index
				// recorded, which keeps bases and origPoses aligned with Candidates by index.
				if (Candidates.Count == previousCount + 1)
				{
					bases.Add(expressionStatement);
					origPoses.Add(expressionStatement.Parent.Children.IndexOf(expressionStatement));
				}
				base.VisitExpressionStatement(expressionStatement, data);
			}
			return null;
		}
		
		/// <summary>
		/// The name is cleared first, so base calls are matched only within override methods.
		/// </summary>
		public override object VisitMethodDeclaration(MethodDeclaration methodDeclaration, object data)
		{
			if (finished == true)
				return null;
			methodName = null;
			if ((methodDeclaration.Modifier & Modifiers.Override) == Modifiers.None)
				return null;
			methodName = methodDeclaration.Name;
			base.VisitMethodDeclaration(methodDeclaration, data);
			return null;
		}
		
		public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
		{
			if(finished == false)
			{
				base.VisitCompilationUnit(compilationUnit, data);
				finished = true;
			}
			if (Candidates.Count == 0)
				return null;
			// Rebuilds the candidate and position used by the previous call and moves that
			// statement back to its original index, so only one mutation is present at a time.
			if ((candidateCounter >= 0) && (lastPos -1 >= 0) || (candidateCounter - 1 >=0))
			{
				int tempCounter = 0;
				int tempPos = 0;
				if ((candidateCounter >= 0) && (lastPos - 1 >= 0))
				{
					tempCounter = candidateCounter;
					tempPos = lastPos - 1;
					if (tempPos == origPoses[tempCounter])
					{
						tempPos -= 1;
						if (tempPos < 0)
						{
							tempCounter = candidateCounter - 1;
							tempPos = Candidates[tempCounter].Children.Count - 1;
							if (origPoses[tempCounter] == tempPos)
								tempPos -= 1;
						}
					}
				}
				else
				{
					tempCounter = candidateCounter - 1;
					tempPos = Candidates[tempCounter].Children.Count - 1;
					if (origPoses[tempCounter] == tempPos)
						tempPos -= 1;
				}
				Candidates[tempCounter].Children.Remove(bases[tempCounter]);
				Candidates[tempCounter].Children.Insert(origPoses[tempCounter], bases[tempCounter]);
			}
			if (candidateCounter >= Candidates.Count)
				return null;
			// The original position is skipped because moving a statement there leaves the block
			// unchanged.
			if (lastPos == origPoses[candidateCounter])
			{
				if (Candidates[candidateCounter].Children.Count - 1 != lastPos)
				{
					lastPos += 1;
				}
			}
			Candidates[candidateCounter].Children.Remove(bases[candidateCounter]);
			Candidates[candidateCounter].Children.Insert(lastPos, bases[candidateCounter]);
			this.mutatedLineBegin = getRecursiveParentLineBegin(Candidates[candidateCounter]);
			this.mutatedLineEnd = getRecursiveParentLineEnd(Candidates[candidateCounter]);
			this.application = true;
			this.appliedMutants += 1;
			// Example: three statements with the base call at index 1 give two mutants, at indexes
			// 0 and 2, after which the counter moves to the next candidate.
			if (Candidates[candidateCounter].Children.Count - 1 == lastPos || ((Candidates[candidateCounter].Children.Count - 2 == lastPos) && (Candidates[candidateCounter].Children.Count -1 == origPoses[candidateCounter])))
			{
				lastPos = 0;
				candidateCounter += 1;
				// If the next candidate's original index is 0, it starts at index 1 instead.
				if ((candidateCounter < origPoses.Count) && (origPoses[candidateCounter] == 0))
					lastPos += 1;
			}
			else
			{
				lastPos += 1;
			}
			return null;
		}

		string methodName = null;
		bool finished = false;
		int lastPos = 0;
		/// <summary>
		/// Parallel to Candidates: the moved statement and its original child index for each entry.
		/// </summary>
		List<ExpressionStatement> bases = new List<ExpressionStatement>();
		List<int> origPoses = new List<int>();
	}
}
