using System;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.NRefactory.Ast;

namespace MutationTool.Operator
{
  /// <summary>
  /// Mutation operator that removes the initial value of non-constant fields, producing one variant
  /// per initialised field across repeated visits of the same tree.
  /// </summary>
  class JIDOperator : AbstractOperator
  {
    private bool finished;
    private List<VariableDeclaration> variables;
    private List<VariableDeclaration> toMutate;
    private int currentMut;

    public override OperatorTypes OperatorType
    {
      get { return OperatorTypes.Object; }
    }

    public override string Information
    {
      get { return "Deletes fields initialisation"; }
    }

    protected override void clearVisits()
    {
      base.clearVisits();
      finished = false;
      variables.Clear();
      toMutate.Clear();
      currentMut = 0;
    }

    /// <summary>
    /// vérifie si une variableDeclaration appartenant à la liste des variables de classe doit être mutée
    /// si oui, on l'ajoute aux candidats.
    /// </summary>
    public override object VisitVariableDeclaration(VariableDeclaration variableDeclaration, Object data)
    {

      // After the whole unit is visited, later declaration visits add nothing, which keeps
      // candidate indexes stable.
      if (finished)
        return null;

      base.VisitVariableDeclaration(variableDeclaration, data);

      if (variables.Contains(variableDeclaration) && variableDeclaration.Initializer != Expression.Null)
      {
        base.Candidates.Add(variableDeclaration);
        if (Candidates.Contains(variableDeclaration))
          toMutate.Add(variableDeclaration);
      }

      return null;

    }
    /// <summary>
    /// ajoute les variables de classe non constantes a la liste variables.
    /// </summary>
    public override object VisitFieldDeclaration(FieldDeclaration fieldDeclaration, Object data)
    {

      // A field whose only modifier is ReadOnly is not recorded, so its declarators never become
      // candidates.
      if (fieldDeclaration.Modifier == Modifiers.ReadOnly)
        return base.VisitFieldDeclaration(fieldDeclaration, data);

      if (finished)
        return null;

      for (int i = 0; i < fieldDeclaration.Fields.Count; i++)
      {

        if ((fieldDeclaration.Modifier & Modifiers.Const) == 0)
        {
          variables.Add(fieldDeclaration.Fields[i]);
        }

      }

      base.VisitFieldDeclaration(fieldDeclaration, data);


      return null;

    }

    public override object VisitCompilationUnit(CompilationUnit compilationUnit, Object data)
    {

      base.VisitCompilationUnit(compilationUnit, data);//visite tous les noeuds.

      finished = true;

      // Candidates keeps growing on each pass, so the check holds once any field has been found.
      if (Candidates.Count >= currentMut)//si la liste des candidats couvre au moins les mutants déjà appliqués.
      {
        // The saved initializer is restored first so that each variant differs from the source by
        // exactly one field; without this, removals would accumulate.
        if (currentMut > 0)//si currentMut est supérieur à 0, on restaure l'initialisation de la variable mutée précédente avant de muter la suivante.

          (Candidates[currentMut - 1] as VariableDeclaration).Initializer = temporary as Expression;

        if (toMutate.Count > currentMut)
        {

          // Line range is taken before the initializer is replaced, because Expression.Null
          // carries no position.
          mutatedLineBegin = getRecursiveParentLineBegin((Candidates[currentMut] as VariableDeclaration).Initializer);
          mutatedLineEnd = getRecursiveParentLineEnd((Candidates[currentMut] as VariableDeclaration).Initializer);
          // Kept so the next pass can put this value back.
          temporary = (Candidates[currentMut] as VariableDeclaration).Initializer;
          (Candidates[currentMut] as VariableDeclaration).Initializer = Expression.Null;

          application = true;
          appliedMutants++;
          // Advancing here moves the next pass on to the following candidate; once it reaches
          // toMutate.Count, no further variant is produced.
          currentMut++;

        }
      }


      return null;

    }

    public JIDOperator()
    {

      variables = new List<VariableDeclaration>();
      toMutate = new List<VariableDeclaration>();
      finished = false;
      currentMut = 0;

    }

  }

}
