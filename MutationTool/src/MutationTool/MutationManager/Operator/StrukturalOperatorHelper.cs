/*
 * Declares an internal class whose only member is an empty parameterless constructor.
 */
using System.CodeDom;

namespace MutationTool.MutationManager.Operator
{
    class StrukturalOperatorHelper
    {
        public StrukturalOperatorHelper()
        {

        }
    }
}
