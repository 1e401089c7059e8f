/*
 * Local is 0 and therefore the default value, while SVN is 1.
 */
namespace MutationTool.Hypothesis
{
    public enum StorageType
    {
        Local, SVN
    }
}
