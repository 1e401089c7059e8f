/*
 * A fixed record of three strings, set once by the constructor and read back only through getters;
 * no value is checked, so null or empty names pass through unchanged.
 */
namespace MutationTool.MutationManager
{
    /// <summary>
    /// Where a mutation candidate lies: namespace, type and method (with its parameters).
    /// </summary>
    public class MutantLocalization
    {
        private string namespaceName;
        private string typeName;
        private string methodName;

        /// <summary>
        /// All three parameters are strings, so passing them in the wrong order still compiles.
        /// </summary>
        public MutantLocalization(string namespaceName, string typeName, string methodName)
        {
            this.namespaceName = namespaceName;
            this.typeName = typeName;
            this.methodName = methodName;
        }

        public string NamespaceName
        {
            get { return namespaceName; }
        }

        public string TypeName
        {
            get { return typeName; }
        }

        public string MethodName
        {
            get { return methodName; }
        }
    }
}
