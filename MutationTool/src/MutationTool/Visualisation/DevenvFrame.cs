namespace MutationTool.Visualisation
{
    /// <summary>
    /// The Visual Studio folder that holds devenv.exe; the caller stores it when the dialog ends with OK.
    /// </summary>
    public class DevenvFrame : FolderFrame
    {
        public System.Windows.Forms.TextBox devenvPath;

        public DevenvFrame()
            : base("Visual Studio path", "Folder of devenv.exe (Visual Studio):", MutationManager.MutationManager.Me.DevenvPath)
        {
            devenvPath = folderPath;
        }
    }
}
