/*
 * Standard is 0 and so the default value, while Object is 1.
 */
namespace MutationTool.Operator
{
    public enum OperatorTypes { Standard, Object }
}
