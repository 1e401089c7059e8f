/*
 * LocalDisk is 0, which is the reverse of RepositoryType, where SVN is 0.
 */
namespace MutationTool.MutationManager
{
    public enum StoringTypes { LocalDisk, SVNRepository }
}
