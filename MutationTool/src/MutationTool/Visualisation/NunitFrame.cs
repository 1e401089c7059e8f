namespace MutationTool.Visualisation
{
    /// <summary>
    /// The folder of the testing tool (nunit-console.exe); the caller stores it when the dialog ends with OK.
    /// </summary>
    public class NunitFrame : FolderFrame
    {
        public System.Windows.Forms.TextBox nunitPath;

        public NunitFrame()
            : base("NUnit path", "Folder of nunit-console.exe:", MutationManager.MutationManager.Me.MutationToolPath)
        {
            nunitPath = folderPath;
        }
    }
}
