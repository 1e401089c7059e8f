/*
 * SELF_UPDATE is 0, so an unassigned CopyMode field starts with that value.
 */
namespace MutationTool.MutationManager
{
    public enum CopyMode { SELF_UPDATE, COPY_ONLY }
}
