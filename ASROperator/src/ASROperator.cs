using System;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.NRefactory;
using ICSharpCode.NRefactory.Ast;


namespace ASROperator
{
    public class ASROperator : MutationTool.Operator.TypeExpertOperator
    {
        List<string> usings = new List<string>();
        bool finished = false;
        int currentMutation = 0;
        private Queue<AssignmentOperatorType> opQueue = new Queue<AssignmentOperatorType>();
        AssignmentOperatorType assignmentOperTemp;

        public override MutationTool.Operator.OperatorTypes OperatorType
        {
            get { return MutationTool.Operator.OperatorTypes.Standard; }
        }

        public override string Information
        {
            get { return "Assignment Operator Replacement"; }
        }

        public override object VisitAssignmentExpression(AssignmentExpression assignmentExpression, object data)
        {
            if (finished)
                return null;
            
            if (application)
            {
                return null;
            }
            
            base.VisitAssignmentExpression(assignmentExpression, data);
            
            if (IsArithmeticOperator(assignmentExpression.Op) && IsArithmeticExpression(assignmentExpression.Left) && IsArithmeticExpression(assignmentExpression.Right))
            {
                PrintDebugMsg("++ " + findType(assignmentExpression.Left) + " " + 
                    assignmentExpression.Op + " " + findType(assignmentExpression.Right));

                this.Candidates.Add(assignmentExpression);
            }
            else
            {
                if (IsArithmeticOperator(assignmentExpression.Op))
                {
                    PrintDebugMsg("--  " + findTypeSimple(assignmentExpression.Left) + " " + 
                        assignmentExpression.Op + " " + findTypeSimple(assignmentExpression.Right));

                }
            }
            
            return null;
        }

        public override object VisitCompilationUnit(CompilationUnit compilationUnit, object data)
        {
            base.VisitCompilationUnit(compilationUnit, data);

            finished = true;

            if (currentMutation == 4)
            {
                AssignmentExpression candidateNode = this.Candidates[candidateCounter] as AssignmentExpression;
                candidateNode.Op = assignmentOperTemp;
                currentMutation = 0;
                candidateCounter++;
                PrintDebugMsg("All mutations for this candidate were done.");
            }

            if (this.Candidates.Count == 0 || candidateCounter >= this.Candidates.Count)
            {
                return null;
            }
            else
            {
                AssignmentExpression candidateNode = this.Candidates[candidateCounter] as AssignmentExpression;
                
                if (currentMutation == 0)
                {
                    PrepareMutationQueue(candidateNode.Op);
                    assignmentOperTemp = candidateNode.Op;
                }

                candidateNode.Op = opQueue.Dequeue();
                currentMutation++;
                PrintDebugMsg("Performing mutation with operator " + candidateNode.Op);
                appliedMutants++;

                mutatedLineBegin = getRecursiveParentLineBegin(candidateNode);
                mutatedLineEnd = getRecursiveParentLineEnd(candidateNode);

                application = true;
            }

            return null;
        }

        private bool IsArithmeticOperator(AssignmentOperatorType assignmentOperatorType)
        {
            if (assignmentOperatorType == AssignmentOperatorType.Add || assignmentOperatorType == AssignmentOperatorType.Subtract || 
                assignmentOperatorType == AssignmentOperatorType.Assign || assignmentOperatorType == AssignmentOperatorType.Multiply || 
                assignmentOperatorType == AssignmentOperatorType.Divide)
                return true;
            else
                return false;
        }

        private bool IsArithmeticExpression(Expression expression)
        {
            bool result = false;

            // Se for um valor, verifica se é de tipo numérico.
            if (expression is PrimitiveExpression)
            {
                PrimitiveExpression primitive = expression as PrimitiveExpression;

                if (primitive.Value != null)
                    result = IsNumericType(primitive.Value.GetType());

            }
            // Se for uma operação aritmética, verifica se os operandos de cima são aritméticos.
            else if (expression is AssignmentExpression)
            {
                AssignmentExpression assignment = expression as AssignmentExpression;

                result = IsArithmeticOperator(assignment.Op) && IsArithmeticExpression(assignment.Left) && IsArithmeticExpression(assignment.Right);
            }
            // Se for um identificador, verifica se a variável é de tipo numérico.
            else if (expression is IdentifierExpression)
            {
                IdentifierExpression identifier = expression as IdentifierExpression;

                result = IsNumericType(findType(identifier));
            }
            // Se for uma referência a um membro de uma classe, verifica se o membro é de tipo numérica.
            else if (expression is MemberReferenceExpression)
            {
                MemberReferenceExpression memberReference = expression as MemberReferenceExpression;

                result = IsNumericType(findType(memberReference.TargetObject));
            }

            if (result)
                return true;

            // Verifica se resultado da expressão é de tipo numérico.
            return IsNumericType(findType(expression));
        }
        
        private Type findTypeSimple(Expression expression)
        {
            // Se for um valor.
            if (expression is PrimitiveExpression)
            {
                PrimitiveExpression primitive = expression as PrimitiveExpression;
                if (primitive.Value != null)
                    return primitive.Value.GetType();
                else
                    return typeof(string);
            }
            // Se for uma operação aritmética, verifica qual é o tipo dos seus operandos.
            else if (expression is AssignmentExpression)
            {
                AssignmentExpression assignment = expression as AssignmentExpression;
                
                if (IsArithmeticOperator(assignment.Op) && IsArithmeticExpression(assignment.Left) && IsArithmeticExpression(assignment.Right))
                    return typeof(int);
                else
                    return typeof(string);
            }
            // Se for um identificado não tem como definitir o seu tipo sem analise semântica.
            else if (expression is IdentifierExpression)
            {
                IdentifierExpression identifier = expression as IdentifierExpression;
                return null;
            }
            // Se for uma referência a um membro de uma classe idem ao descrito acima.
            else if (expression is MemberReferenceExpression)
            {
                MemberReferenceExpression memberReference = expression as MemberReferenceExpression;
                return null;
            }
            else
                return null;
        }

        private void PrepareMutationQueue(AssignmentOperatorType baseOperator)
        {
            if (baseOperator != AssignmentOperatorType.Add)
                opQueue.Enqueue(AssignmentOperatorType.Add);

            if (baseOperator != AssignmentOperatorType.Subtract)
                opQueue.Enqueue(AssignmentOperatorType.Subtract);

            if (baseOperator != AssignmentOperatorType.Assign)
                opQueue.Enqueue(AssignmentOperatorType.Assign);

            if (baseOperator != AssignmentOperatorType.Multiply)
                opQueue.Enqueue(AssignmentOperatorType.Multiply);

            if (baseOperator != AssignmentOperatorType.Divide)
                opQueue.Enqueue(AssignmentOperatorType.Divide);      

        }

        private bool IsNumericType(Type valueType)
        {
            return (valueType == typeof(byte) ||
                    valueType == typeof(char) ||
                    valueType == typeof(sbyte) ||
                    valueType == typeof(short) ||
                    valueType == typeof(int) ||
                    valueType == typeof(long) ||
                    valueType == typeof(ushort) ||
                    valueType == typeof(uint) ||
                    valueType == typeof(ulong) ||
                    valueType == typeof(float) ||
                    valueType == typeof(double) ||
                    valueType == typeof(decimal));
        }

        public override object VisitUsing(Using @using, object data)
        {
            if(finished)
                return null;

            usings = new List<string>();
            usings.Add(@using.Name);
            return base.VisitUsing(@using, data);
        }
        
#if DEBUG
        protected bool DebugMsgEnabled = false;

#endif
        public ASROperator()
        {
#if DEBUG
            DebugMsgEnabled = true;
#endif
        }

        protected void PrintDebugMsg(string msg)
        {
#if DEBUG
            if (DebugMsgEnabled)
            {
                Console.WriteLine(msg);
            }
#endif
        }

        protected override void clearVisits()
        {
            base.clearVisits();
            currentMutation = 0;
            opQueue.Clear();

            finished = false;
            usings = new List<string>();
            currentType = null;
        }
    }
}
