/*
 * Removes an explicit call to the parent's constructor that passes arguments, producing one mutant
 * per traversal of the syntax tree. The first traversal after clearVisits collects candidate
 * constructors; later traversals skip collection because finished is set. Each
 * VisitCompilationUnit call puts back the initializer removed on the previous call from temporary,
 * then removes the next candidate's initializer and advances candidateCounter, so mutants are
 * applied one at a time in candidate order.
 */
using ICSharpCode.NRefactory.Ast;
namespace MutationTool.Operator
{
    /// <summary>
    /// Operatorom sa odoberá konštruktor rodiča.
    /// </summary>
    class IPCOperator : AbstractOperator
    {
        /// <summary>
        /// Popis operátora.
        /// </summary>
        public override string Information
        {
            get { return "Explicit call of parent's constructor deletion"; }
        }

        /// <summary>
        /// Typ operátora.
        /// </summary>
        public override OperatorTypes OperatorType
        {
            get { return OperatorTypes.Object; }
        }

        /// <summary>
        /// Indikátor toho, či už sa uskutočnila kompletná prehliadka stromu.
        /// </summary>
        private bool finished = false;

        /// <summary>
        /// Vyčistí potrebné nastavenia pre visitor.
        /// </summary>
        protected override void clearVisits()
        {
            base.clearVisits();
            // Reset so the next traversal runs candidate collection again.
            finished = false;
        }

        /// <summary>
        /// Visitor pre konštruktor. Nájde zoznam kandidátov.
        /// </summary>
        /// <param name="constructorDeclaration">Deklarácia konštruktora.</param>
        /// <param name="data">Dáta.</param>
        /// <returns>Výsledok.</returns>
        public override object VisitConstructorDeclaration(ConstructorDeclaration constructorDeclaration, object data)
        {
            // After the first full traversal the candidate list is fixed, so later passes must not
            // add duplicates.
            if (finished) return null;
            base.VisitConstructorDeclaration(constructorDeclaration, data);

            // Only base(...) calls with at least one argument qualify; this(...) calls and
            // argument-less base() are skipped.
            if (
                (constructorDeclaration.ConstructorInitializer != ConstructorInitializer.Null) &&
                (constructorDeclaration.ConstructorInitializer.ConstructorInitializerType == ConstructorInitializerType.Base) &&
                (constructorDeclaration.ConstructorInitializer.Arguments.Count != 0)
                ) 
            {
                var parentNode = mutatedFile.project.TypeStructure.findNode(constructorDeclaration.Name);
                if (parentNode != null && parentNode.Parent != null)
                {
                    // Without the explicit call, C# chains to the parent's public parameterless
                    // constructor, so a parent lacking one would make the mutant fail to compile.
                    if (parentNode.Parent.CurrentType.GetConstructor(new System.Type[] { }) == null) return null;
                    else Candidates.Add(constructorDeclaration);
                }
            }

            return null;
        }

        /// <summary>
        /// Visitor pre jednotku kompilácie. Pri jeho prechode sa už uskutočnia redukcie danej triedy.
        /// </summary>
        public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
        {
            base.VisitCompilationUnit(compilationUnit, data);
            finished = true;

            // Example: on the second pass candidateCounter is 1, so Candidates[0] gets back its
            // saved initializer before Candidates[1] loses its own.
            if (candidateCounter > 0)
            {
                (Candidates[candidateCounter - 1] as ConstructorDeclaration).ConstructorInitializer = this.temporary as ConstructorInitializer;
            }

            // Once every candidate has been used, only the restore above runs and no mutant is
            // marked as applied.
            if (candidateCounter < Candidates.Count)
            {
                var candidate = Candidates[candidateCounter] as ConstructorDeclaration;
                this.temporary = candidate.ConstructorInitializer;
                candidate.ConstructorInitializer = ConstructorInitializer.Null;

                mutatedLineBegin = getRecursiveParentLineBegin(candidate);
                mutatedLineEnd = getRecursiveParentLineEnd(candidate);

                application = true;
                appliedMutants++;
                candidateCounter++;
            } 

            return null;

        }
    }
}
