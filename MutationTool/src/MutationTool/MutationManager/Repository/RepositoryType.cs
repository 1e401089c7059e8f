/*
 * Has no access modifier, so it is internal. SVN is 0 and Local is 1.
 */
namespace MutationTool.MutationManager.Repository
{
    enum RepositoryType { SVN, Local }
}
