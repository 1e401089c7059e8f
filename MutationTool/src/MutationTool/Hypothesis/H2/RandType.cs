/*
 * Members take implicit values from 0 (FullyRandom) to 5 (PerNamespace).
 */
using MutationTool.Hypothesis;

namespace MutationTool.Hypothesis.H2
{
    public enum RandType {
        FullyRandom,
        PerFile,
        PerClass,
        PerMethod,
        PerMutationOperator,
        PerNamespace
    }
}
