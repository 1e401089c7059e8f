/*
 * A Windows Forms dialog for browsing a Subversion repository through RepositoryManager and
 * picking a file or project from it. The revision combo splits the repository's revision list into
 * ranges of partSize entries, and the tree shows one top-level node per SvnProject returned for
 * the chosen range. Index 0 of the tree is always a "..." node, so the top-level node at index i
 * matches projects[i-1]. Selecting a node writes its url into urlTextBox, and OnSelect derives
 * SelectedFile, RelativePath and currentRevision from that url and enables OK for the right file
 * endings. Folder add, import, remove and checkout act on the url in urlTextBox and then reload
 * the newest revision range. The loaders reschedule themselves with BeginInvoke when called from
 * the import worker thread.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Threading;
using System.Collections.Generic;
using svnLib.Repository.Structures;
using MutationTool.MutationManager;

namespace svnLib.Repository.Visualisation
{
    /// <summary>
    /// Repository Explorer.
    /// </summary>
	public class RepoBrowser : Form
	{
        private TextBox urlTextBox;
        private Label urlLabel;
        private Button goButton;
        private TreeView repoTreeView;
        private ComboBox revisionCombo;
        private Label reviosionLabel;
        private ToolStrip repoBrowserTools;
        private ToolStripButton addFolder;
        private ToolStripButton delButton;
        private ToolStripButton importFolder;
        private FolderBrowserDialog folderBrowser;
        private ContextMenuStrip treeViewContext;
        private ToolStripMenuItem addToSelectedToolStripMenuItem;
        private Button closeButton;
        private ToolStripMenuItem insertNewFolderToolStripMenuItem;
        private ToolStripMenuItem importLocalFolderToolStripMenuItem;
        private ToolStripMenuItem removeFolderToolStripMenuItem;
        private ToolStripMenuItem addNewProjectToolStripMenuItem;
        private ToolStripMenuItem checkoutToolStripMenuItem;
        private ToolStripMenuItem addProjectsRangeToolStripMenuItem;
        private Label label1;
        private NumericUpDown numericUpDown1;
        /// <summary>
        /// Read-only box that OnSelect fills with RelativePath minus its trailing '/'.
        /// </summary>
        public TextBox downloadedDir;

        RepositoryManager repoManager;
        private IContainer components = null;
        /// <summary>
        /// Revision number read from the digits of the selected or expanded top-level node;
        /// ExpandLastNode uses it to choose which node to open.
        /// </summary>
        int currentRevision = 0;
        /// <summary>
        /// These three delegates let the loaders post themselves back to the UI thread through
        /// BeginInvoke.
        /// </summary>
        private delegate void ExpandLastNodeDelegate();
        private delegate void LoadRevisionComboDelegate();
        private delegate void LoadTreeViewDelegate(int k);
        private Button btnOK;

        /// <summary>
        /// A double-click reloads the tree only while this is true; AfterSelect clears it when a
        /// top-level project node is selected.
        /// </summary>
        bool reloadRequired = true;
        /// <summary>
        /// Number of revisions per combo range; numericUpDown1 changes it and keeps it at least 1.
        /// </summary>
        int partSize = 2;
        string selectedFile = "";
        /// <summary>
        /// Collects the entries added through "Add to selection" and returns them from
        /// getSelectedProjects.
        /// </summary>
        private SelectionList list = new SelectionList();

		#region IDispose workaround
		/// <summary>
		/// Disposes the designer container and the components it holds before the base form is
		/// disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RepoBrowser));
            this.urlTextBox = new System.Windows.Forms.TextBox();
            this.urlLabel = new System.Windows.Forms.Label();
            this.goButton = new System.Windows.Forms.Button();
            this.repoTreeView = new System.Windows.Forms.TreeView();
            this.treeViewContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addNewProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addProjectsRangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertNewFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importLocalFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.revisionCombo = new System.Windows.Forms.ComboBox();
            this.reviosionLabel = new System.Windows.Forms.Label();
            this.repoBrowserTools = new System.Windows.Forms.ToolStrip();
            this.addFolder = new System.Windows.Forms.ToolStripButton();
            this.delButton = new System.Windows.Forms.ToolStripButton();
            this.importFolder = new System.Windows.Forms.ToolStripButton();
            this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.closeButton = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.downloadedDir = new System.Windows.Forms.TextBox();
            this.treeViewContext.SuspendLayout();
            this.repoBrowserTools.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.SuspendLayout();
            // 
            // urlTextBox
            // 
            this.urlTextBox.Location = new System.Drawing.Point(61, 12);
            this.urlTextBox.Name = "urlTextBox";
            this.urlTextBox.Size = new System.Drawing.Size(424, 20);
            this.urlTextBox.TabIndex = 0;
            this.urlTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.urlTextBox_KeyDown);
            // 
            // urlLabel
            // 
            this.urlLabel.AutoSize = true;
            this.urlLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.urlLabel.Location = new System.Drawing.Point(11, 12);
            this.urlLabel.Name = "urlLabel";
            this.urlLabel.Size = new System.Drawing.Size(32, 16);
            this.urlLabel.TabIndex = 1;
            this.urlLabel.Text = "Url:";
            // 
            // goButton
            // 
            this.goButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.goButton.Location = new System.Drawing.Point(491, 12);
            this.goButton.Name = "goButton";
            this.goButton.Size = new System.Drawing.Size(41, 20);
            this.goButton.TabIndex = 2;
            this.goButton.Text = "Go";
            this.goButton.UseVisualStyleBackColor = true;
            this.goButton.Click += new System.EventHandler(this.goButton_Click);
            // 
            // repoTreeView
            // 
            this.repoTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.repoTreeView.ContextMenuStrip = this.treeViewContext;
            this.repoTreeView.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.repoTreeView.FullRowSelect = true;
            this.repoTreeView.Location = new System.Drawing.Point(12, 103);
            this.repoTreeView.Name = "repoTreeView";
            this.repoTreeView.Size = new System.Drawing.Size(520, 307);
            this.repoTreeView.TabIndex = 3;
            this.repoTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.repoTreeView_BeforeExpand);
            this.repoTreeView.DoubleClick += new System.EventHandler(this.repoTreeView_DoubleClick);
            this.repoTreeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.repoTreeView_AfterLabelEdit);
            this.repoTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.repoTreeView_AfterSelect);
            // 
            // treeViewContext
            // 
            this.treeViewContext.ImeMode = System.Windows.Forms.ImeMode.On;
            this.treeViewContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addNewProjectToolStripMenuItem,
            this.addProjectsRangeToolStripMenuItem,
            this.addToSelectedToolStripMenuItem,
            this.checkoutToolStripMenuItem,
            this.insertNewFolderToolStripMenuItem,
            this.importLocalFolderToolStripMenuItem,
            this.removeFolderToolStripMenuItem});
            this.treeViewContext.Name = "treeViewContext";
            this.treeViewContext.Size = new System.Drawing.Size(190, 158);
            // 
            // addNewProjectToolStripMenuItem
            // 
            this.addNewProjectToolStripMenuItem.Name = "addNewProjectToolStripMenuItem";
            this.addNewProjectToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.addNewProjectToolStripMenuItem.Text = "Add new project...";
            this.addNewProjectToolStripMenuItem.Click += new System.EventHandler(this.addNewProjectToolStripMenuItem_Click);
            // 
            // addProjectsRangeToolStripMenuItem
            // 
            this.addProjectsRangeToolStripMenuItem.Name = "addProjectsRangeToolStripMenuItem";
            this.addProjectsRangeToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.addProjectsRangeToolStripMenuItem.Text = "Add projects range...";
            this.addProjectsRangeToolStripMenuItem.Click += new System.EventHandler(this.addProjectsRangeToolStripMenuItem_Click);
            // 
            // addToSelectedToolStripMenuItem
            // 
            this.addToSelectedToolStripMenuItem.Name = "addToSelectedToolStripMenuItem";
            this.addToSelectedToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.addToSelectedToolStripMenuItem.Text = "Add to selection...";
            this.addToSelectedToolStripMenuItem.Click += new System.EventHandler(this.addToSelectedToolStripMenuItem_Click);
            // 
            // checkoutToolStripMenuItem
            // 
            this.checkoutToolStripMenuItem.Name = "checkoutToolStripMenuItem";
            this.checkoutToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.checkoutToolStripMenuItem.Text = "Checkout...";
            this.checkoutToolStripMenuItem.Click += new System.EventHandler(this.checkoutToolStripMenuItem_Click);
            // 
            // insertNewFolderToolStripMenuItem
            // 
            this.insertNewFolderToolStripMenuItem.Name = "insertNewFolderToolStripMenuItem";
            this.insertNewFolderToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.insertNewFolderToolStripMenuItem.Text = "Insert new folder...";
            this.insertNewFolderToolStripMenuItem.Click += new System.EventHandler(this.insertNewFolderToolStripMenuItem_Click);
            // 
            // importLocalFolderToolStripMenuItem
            // 
            this.importLocalFolderToolStripMenuItem.Name = "importLocalFolderToolStripMenuItem";
            this.importLocalFolderToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.importLocalFolderToolStripMenuItem.Text = "Import local folder...";
            this.importLocalFolderToolStripMenuItem.Click += new System.EventHandler(this.importLocalFolderToolStripMenuItem_Click);
            // 
            // removeFolderToolStripMenuItem
            // 
            this.removeFolderToolStripMenuItem.Name = "removeFolderToolStripMenuItem";
            this.removeFolderToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.removeFolderToolStripMenuItem.Text = "Remove item...";
            this.removeFolderToolStripMenuItem.Click += new System.EventHandler(this.removeFolderToolStripMenuItem_Click);
            // 
            // revisionCombo
            // 
            this.revisionCombo.FormattingEnabled = true;
            this.revisionCombo.Location = new System.Drawing.Point(61, 43);
            this.revisionCombo.Name = "revisionCombo";
            this.revisionCombo.Size = new System.Drawing.Size(471, 21);
            this.revisionCombo.TabIndex = 4;
            this.revisionCombo.SelectedIndexChanged += new System.EventHandler(this.revisionCombo_SelectedIndexChanged);
            // 
            // reviosionLabel
            // 
            this.reviosionLabel.AutoSize = true;
            this.reviosionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.reviosionLabel.Location = new System.Drawing.Point(11, 43);
            this.reviosionLabel.Name = "reviosionLabel";
            this.reviosionLabel.Size = new System.Drawing.Size(44, 16);
            this.reviosionLabel.TabIndex = 5;
            this.reviosionLabel.Text = "Rev.:";
            // 
            // repoBrowserTools
            // 
            this.repoBrowserTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addFolder,
            this.delButton,
            this.importFolder});
            this.repoBrowserTools.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.repoBrowserTools.Location = new System.Drawing.Point(0, 0);
            this.repoBrowserTools.Name = "repoBrowserTools";
            this.repoBrowserTools.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.repoBrowserTools.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.repoBrowserTools.Size = new System.Drawing.Size(544, 23);
            this.repoBrowserTools.TabIndex = 6;
            this.repoBrowserTools.Text = "toolStrip1";
            this.repoBrowserTools.Visible = false;
            // 
            // addFolder
            // 
            this.addFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.addFolder.Image = ((System.Drawing.Image)(resources.GetObject("addFolder.Image")));
            this.addFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.addFolder.Name = "addFolder";
            this.addFolder.Size = new System.Drawing.Size(23, 20);
            this.addFolder.Text = "Add a new folder.";
            this.addFolder.Click += new System.EventHandler(this.addFolder_Click);
            // 
            // delButton
            // 
            this.delButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.delButton.Image = ((System.Drawing.Image)(resources.GetObject("delButton.Image")));
            this.delButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.delButton.Name = "delButton";
            this.delButton.Size = new System.Drawing.Size(23, 20);
            this.delButton.Text = "Delete selected folder.";
            this.delButton.Click += new System.EventHandler(this.delButton_Click);
            // 
            // importFolder
            // 
            this.importFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.importFolder.Image = ((System.Drawing.Image)(resources.GetObject("importFolder.Image")));
            this.importFolder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.importFolder.Name = "importFolder";
            this.importFolder.Size = new System.Drawing.Size(23, 20);
            this.importFolder.Text = "toolStripButton1";
            this.importFolder.Click += new System.EventHandler(this.importFolder_Click);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(457, 419);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 8;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(376, 419);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(11, 74);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(154, 16);
            this.label1.TabIndex = 10;
            this.label1.Text = "Revisions displayed:";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(171, 70);
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(53, 20);
            this.numericUpDown1.TabIndex = 11;
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // downloadedDir
            // 
            this.downloadedDir.Location = new System.Drawing.Point(12, 421);
            this.downloadedDir.Name = "downloadedDir";
            this.downloadedDir.ReadOnly = true;
            this.downloadedDir.Size = new System.Drawing.Size(358, 20);
            this.downloadedDir.TabIndex = 12;
            // 
            // RepoBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 454);
            this.Controls.Add(this.downloadedDir);
            this.Controls.Add(this.numericUpDown1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.repoBrowserTools);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.repoTreeView);
            this.Controls.Add(this.reviosionLabel);
            this.Controls.Add(this.revisionCombo);
            this.Controls.Add(this.goButton);
            this.Controls.Add(this.urlLabel);
            this.Controls.Add(this.urlTextBox);
            this.Name = "RepoBrowser";
            this.Text = "RepoBrowser";
            this.treeViewContext.ResumeLayout(false);
            this.repoBrowserTools.ResumeLayout(false);
            this.repoBrowserTools.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

		#region RGUI
		/// <summary>
		/// Constructor method of this form.
		/// </summary>
		public RepoBrowser()
		{
			// Required designer initialisation.
			InitializeComponent();
            
            repoManager = new RepositoryManager();     
            // The starting url comes from the MutationManager singleton's default repository path.
            urlTextBox.Text = MutationManager.Me.DefaultRepositoryPath;
            // Make images for icons in Tree View.
            ImageList imglst = new ImageList();
            // Image.FromFile resolves "Images" against the current working directory and throws if
            // a file is missing; the order of the three adds fixes the image indices 0, 1 and 2.
            imglst.Images.Add(Image.FromFile(System.IO.Path.Combine("Images", "plik.gif")));
            imglst.Images.Add(Image.FromFile(System.IO.Path.Combine("Images", "dir.gif")));
            imglst.Images.Add(Image.FromFile(System.IO.Path.Combine("Images", "openedDir.gif")));
            repoTreeView.ImageList = imglst;
            // Label editing stays off until InsertNewFolder turns it on for the placeholder node.
            repoTreeView.LabelEdit = false;
            history = new List<string>();
            projects = new List<SvnProject>();
            // instance() returns whichever browser was constructed most recently.
            me = this;
		}

        /// <summary>
        /// With showTools the folder tool bar is offered (the tree's context menu always is).
        /// </summary>
        public RepoBrowser(bool showTools) : this()
        {
            // Sets RepoPath from the default url so that OnSelect and Root work before Go is
            // pressed.
            RepoPath = urlTextBox.Text;
            // The designer creates the toolbar hidden, so only a true argument shows it.
            repoBrowserTools.Visible = showTools;
        }

        public RepoBrowser(string url) : this()
        {
            urlTextBox.Text = url;
            RepoPath = url;
        }

        private List<string> history;

        private static RepoBrowser me;
        /// <summary>
        /// Returns null until a RepoBrowser has been constructed.
        /// </summary>
        public static RepoBrowser instance()
        {
            return me;
        }
        #endregion

        /// <summary>
        /// Load all Repository information and update the tree view and all related components.
        /// </summary>
        public void update()
        {
            // Fills the combo, loads the default revision into the tree and then expands the
            // matching node.
            LoadRevisionComboBox();
            LoadLastRevisionTreeView();
            ExpandLastNode();
        }
        public string CurrentRevision
        {
            get { return currentRevision.ToString(); }
        }
        /// <summary>
        /// The repository url browsed from (RepoPath), without a trailing '/'.
        /// </summary>
        public string Root
        {
            get { return RepoPath.TrimEnd('/'); }
        }
        /// <summary>
        /// The folder of the selected item below Root: empty or ending in '/'.
        /// </summary>
        public string RelativePath
        {
            get
            {
                // Example: SelectedFile "/trunk/src/a.cs" becomes "trunk/src/a.cs" and then
                // "trunk/src/". With no '/' left, LastIndexOf gives -1 and the result is "".
                string relative = SelectedFile.TrimStart('/');
                return relative.Substring(0, relative.LastIndexOf('/') + 1);
            }
        }
        /// <summary>
        /// The name of the selected item.
        /// </summary>
        public string FileName
        {
            // "/trunk/a.cs" gives "a.cs"; a value with no '/' is returned whole.
            get { return SelectedFile.Substring(SelectedFile.LastIndexOf('/') + 1); }
        }
        /// <summary>
        /// The ending OK accepts (e.g. ".sln"); null accepts .sln, .cs, .csproj and .exe.
        /// </summary>
        public string FileFilter
        {
            // Write-only; OnSelect tests the selected node's text against it with EndsWith.
            set { fileFilter = value; }
        }
        string fileFilter = null;

        /// <summary>
        /// Fills the tree with the url's content at the given revision only.
        /// </summary>
        public void getOneRevisionAndFillTree(int revision)
        {
            // The "..." node is added first so that the single project lands at tree index 1,
            // which matches the projects[index-1] lookup in AfterSelect.
            RepoPath = urlTextBox.Text;
            LoadRevisionComboBox();
            repoTreeView.Nodes.Clear();
            repoTreeView.Nodes.Add("...");
            projects.Clear();
            projects.Add(repoManager.getProject(urlTextBox.Text, new Revision(revision)));
            repoTreeView.Nodes.Add(projects[0].getTreeNode());
            // Set before ExpandLastNode so that the node whose text starts with this revision is
            // the one opened.
            currentRevision = revision;
            ExpandLastNode();
        }

        /// <summary>
        /// Fills the tree with the url's content for the revision range at the given combo index
        /// (0 all revisions, 1 the first range).
        /// </summary>
        public void getRevisionAndFillTree(int revisionComboIndex)
        {
            RepoPath = urlTextBox.Text;
            LoadRevisionTreeView(revisionComboIndex);
        }
       /// <summary>
       /// Set from urlTextBox by Go, Enter, the numeric box and the fill methods; OnSelect strips
       /// it from the url to form SelectedFile.
       /// </summary>
       public string RepoPath
       {
            get { return repoPath; }
            set { repoPath = value; }
       }
        public string RelativeRepoPath
       {
            get
            {
                Regex schemeDelim=new Regex("[^/]*//[^/]*/");
                string scheme = schemeDelim.Match(repoPath).Value;
                
                return scheme.Length > 0 ? repoPath.Replace(scheme, "") : repoPath;
                
            }
        }
        public string SelectedFile
        {
            get {return selectedFile;}
            set {selectedFile = value;}
        }

        /// <summary>
        /// Parallel to the tree's top-level nodes after "...": tree index i is projects[i-1].
        /// </summary>
        List<SvnProject> projects;
        /// <summary>
        /// Revision list behind the combo ranges; the 1-based numbers in each range item index into
        /// it.
        /// </summary>
        List<Revision> revisions;
        /// <summary>
        /// Set by ImportFolder on the UI thread and read by RunImport on the worker thread it
        /// starts.
        /// </summary>
        string sourceFolder;
        string repoPath;

        #region TreeViewControl
        /// <summary>
        /// Load treeBrowserView Combo Box.
        /// </summary>
        private void LoadRevisionComboBox()
        {
            // When called from another thread the method only posts itself and returns, so
            // revisions is not yet refreshed on that thread when it returns.
            if (!revisionCombo.InvokeRequired) // One of adding threads with the repoBrowserDialog form.
            {

                revisionCombo.Items.Clear();
                revisionCombo.Items.Add("All revisions");

                
                revisions = repoManager.getRevisionsList(urlTextBox.Text, 0);

                // With 5 revisions and partSize 2, the items after "All revisions" are "1 - 2", "3
                // - 4" and "5 - 6". The last range can run past the list, and LoadRevisionTreeView
                // clamps it. Item count is 1 + ceil(count / partSize).
                int i = 0;
                while (i < revisions.Count)
                {
                    revisionCombo.Items.Add("" + (i + 1) + " - " + (i + partSize));
                    i += partSize;
                }
                
            }
            else // This is a thread which collides with the main process. 
            {
                LoadRevisionComboDelegate loadRevCmbDlgt = new LoadRevisionComboDelegate(LoadRevisionComboBox);
                BeginInvoke(loadRevCmbDlgt, null);
            }
        }

        /// <summary>
        /// Load the repository content for lest revisions.
        /// The lest item is loaded as a default.
        /// </summary>
        private void LoadLastRevisionTreeView()
        {
            LoadRevisionComboBox();
            repoTreeView.Nodes.Clear();
            if (revisions.Count == 0)
                return;

            // Picks the third revision from the end when there are at least three: for 5
            // revisions, last goes 4 → 3 and fromRev is revisions[2]. With one or two revisions it
            // takes revisions[0].
            int last = revisions.Count - 1;
            if(last>1)
                last--;
            Revision fromRev;
            if(last>0)
                fromRev = revisions[last - 1];
            else
                fromRev = revisions[last];
            repoTreeView.Nodes.Add("...");
            SvnProject proj = repoManager.getProject(urlTextBox.Text, fromRev);
            projects.Clear();
            projects.Add(proj);
            repoTreeView.Nodes.Add(proj.getTreeNode());
            ExpandLastNode();
        }

        /// <summary>
        /// Load the repository content for the selected revisions.
        /// The lest item is loaded as a default.
        /// </summary>
        /// <param name="revisionComboIndex">The index over the selected revision.</param>
        private void LoadRevisionTreeView(int revisionComboIndex)
        {
            // Checks all three controls before touching them; otherwise the call is posted to the
            // UI thread with the same index.
            if (!revisionCombo.InvokeRequired && !urlTextBox.InvokeRequired && !repoTreeView.InvokeRequired) // One of adding threads with the repoBrowserDialog form.
            {
                // Reloading first keeps revisions and the combo item count current before the
                // index is used.
                LoadRevisionComboBox();
                
                // If we want to load them all.
                if (revisionComboIndex == 0)
                {
                    LoadAllRepoTreeView();
                    ExpandLastNode();
                    return;
                }

                repoTreeView.Nodes.Clear();
                repoTreeView.Nodes.Add("...");

                // Retrieve revisions
                string[] items = null;
                // An index past the last item leaves the tree holding only the "..." node.
                if (revisionComboIndex > revisionCombo.Items.Count - 1)
                    return;
                if (revisionComboIndex > 0)
                    items = revisionCombo.Items[revisionComboIndex].ToString().Split('-');
                // For item "3 - 4", Split('-') gives "3 " and " 4", so fromRev is revisions[2] and
                // toKey is 3.
                Revision fromRev = revisions[int.Parse(items[0].Trim()) - 1];
                int toKey = int.Parse(items[1].Trim()) - 1;
                // For "5 - 6" with 5 revisions, toKey 5 is clamped to 4.
                if (toKey > revisions.Count - 1)
                    toKey = revisions.Count - 1;
                Revision toRev = revisions[toKey];
                
                projects.Clear();
                // The returned list replaces projects, keeping tree index i in step with
                // projects[i-1].
                projects = repoManager.getProjectList(urlTextBox.Text, fromRev, toRev);

                foreach (SvnProject proj in projects)
                    repoTreeView.Nodes.Add(proj.getTreeNode());

                ExpandLastNode();
            }
            else // This is a thread which collides with the main process.
            {
                LoadTreeViewDelegate loadTvDlgt = new LoadTreeViewDelegate(LoadRevisionTreeView);
                BeginInvoke(loadTvDlgt, new object[] { revisionComboIndex });
            }
        }

        /// <summary>
        /// Load the repository content for all revisions.
        /// </summary>
        private void LoadAllRepoTreeView()
        {
            LoadRevisionComboBox();
            repoTreeView.Nodes.Clear();
            // The "..." node is added after the list is fetched but before any project node, so it
            // still sits at index 0.
            projects = repoManager.getProjectsList(urlTextBox.Text);
            repoTreeView.Nodes.Add("...");
            foreach (SvnProject proj in projects)
                repoTreeView.Nodes.Add(proj.getTreeNode());
        }
        #endregion

        #region UrlPanelControl
        /// <summary>
        /// Load TreeView with the repository content for the specified Url and revision.
        /// </summary>
        private void goButton_Click(object sender, EventArgs e)
        {
            LoadRevisionComboBox();
            // The last combo item is the newest revision range.
            LoadRevisionTreeView(revisionCombo.Items.Count-1);
            RepoPath = urlTextBox.Text;
            // When partSize differs from the box's current value, ValueChanged runs and reloads
            // the tree with that range size.
            numericUpDown1.Value = partSize;
        }
        
        /// <summary>
        /// Load treeBrowserView Tree Node to show the contets in the repository.
        /// </summary>
        private void repoTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (repoTreeView.SelectedNode == null)
                return;

            // Get parent and check if it is not root.
            TreeNode treeNodeParent = repoTreeView.SelectedNode.Parent;
            
            // If we are inside the revision branch.
            int index = -1;
            // A child node: its url is the parent project's Name joined to the node text, and the
            // parent's Index minus one skips the "..." node.
            if (treeNodeParent != null)
            {
                index = treeNodeParent.Index;
                if(index>0)
                    urlTextBox.Text = projects[index-1].Name + repoTreeView.SelectedNode.Text;

                reloadRequired = true;
            }
            // Otherwise we are on the revision list.
            else
            {
                index = repoTreeView.SelectedNode.Index;
                // The "..." node leaves the url alone so that a double-click can move up one
                // level.
                if (index == 0)
                {
                    reloadRequired = true;
                }
                else
                {
                    // Selecting a project node sets the url from the project list and blocks
                    // reloading on double-click.
                    urlTextBox.Text = projects[0].Name;
                    reloadRequired = false;
                }
            }
            // Runs after urlTextBox is updated, since OnSelect derives everything from that url.
            OnSelect();
        }
        /// <summary>
        ///  Handle the event on keyDown form.
        /// </summary>
        /// 
        private void urlTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)     
            {
                RepoPath = urlTextBox.Text;
                // Enter sets the root and loads the newest revision range, like Go but without
                // touching partSize.
                LoadLastItemRange();
            }
        }
        /// <summary>
        /// Load the repository content as TreeView for the next revisions.
        /// When double click an element, the folder content is loading into the browser window. 
        /// </summary>
        private void repoTreeView_DoubleClick(object sender, EventArgs e)
        {

            if (reloadRequired)
            {
                if (repoTreeView.SelectedNode == null)
                    return;

                int index = repoTreeView.SelectedNode.Index;
                // If we go up by control left key.
                if (index == 0 && repoTreeView.SelectedNode.Parent == null)
                {
                    string url = urlTextBox.Text;
                    if (url[url.Length - 1] == '/')
                        url = url.Substring(0, url.Length - 1);
                    url = url.Substring(0, url.LastIndexOf('/'));
                    urlTextBox.Text = url;
                }
                LoadRevisionComboBox();
                // Reloading the combo clears its selection, so the tree is reloaded with the
                // newest revision range.
                LoadRevisionTreeView(revisionCombo.Items.Count - 1);
                repoTreeView.Select();
            }
        }
        #endregion

        private void revisionCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex 0 loads every revision; higher values load that range.
            LoadRevisionTreeView(revisionCombo.SelectedIndex);
            repoTreeView.Select();
        }

        private void addFolder_Click(object sender, EventArgs e)
        {
            InsertNewFolder();
        }

        private void repoTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {

            // Validate input text.
            if (e.Label != null && e.Label.Length > 0)
            {
                // A name holding '@', '.', ',' or '!' is rejected and the placeholder node is
                // removed.
                if (e.Label.IndexOfAny(new char[] { '@', '.', ',', '!' }) == -1)
                {
                    e.Node.EndEdit(false);
                    string url = urlTextBox.Text;
                    if (url[url.Length - 1] == '/')
                        url = url.Substring(0, url.Length - 1);
                    if (repoTreeView.SelectedNode.Parent != null)
                    {
                        url = url.Substring(0, url.LastIndexOf('/'));
                        urlTextBox.Text = url;
                    }
                    url = url + "/" + e.Label;
                    repoManager.AddFolder(url);
                    LoadRevisionComboBox(); //updating revisions combo box
                    LoadRevisionTreeView(revisionCombo.Items.Count - 1);
                    //Expand tree view were the changes occured
                    repoTreeView.LabelEdit = false;
                    ExpandLastNode();
                }
                else
                {
                    e.CancelEdit = true;
                    //Remove wors node
                    if (e.Node.Parent != null)
                    {
                        e.Node.Parent.Nodes.Remove(e.Node);
                    }
                    else
                        repoTreeView.Nodes.Remove(e.Node);
                }
            }
            else
            {
                e.CancelEdit = true;
                //Remove wors node
                if (e.Node.Parent != null)
                {
                    e.Node.Parent.Nodes.Remove(e.Node);
                }
                else
                repoTreeView.Nodes.Remove(e.Node);
            }

        }

        private void delButton_Click(object sender, EventArgs e)
        {
            RemoveFolder();
        }

        private void LoadLastItemRange()
        {
            LoadRevisionComboBox();
            LoadRevisionTreeView(revisionCombo.Items.Count - 1);
        }

        private void importFolder_Click(object sender, EventArgs e)
        {
            ImportFolder();
        }

        private void RunImport()
        {
            string url = urlTextBox.Text;
            // Together with the Substring below, this leaves the url with exactly one trailing
            // '/'.
            if (!(url[url.Length - 1] == '/'))
                url += '/';
            url = url.Substring(0, url.LastIndexOf('/') + 1);
            if (sourceFolder[sourceFolder.Length - 1] == System.IO.Path.DirectorySeparatorChar)
                sourceFolder = sourceFolder.Substring(0, sourceFolder.Length - 1);
            // Takes the last local folder name: "C:\work\proj\" gives "proj", so the import target
            // is url + "proj/".
            string folderName = sourceFolder.Substring(sourceFolder.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);            
            url = url + folderName + '/';
            RepositoryManager.instance().importFolder(url, sourceFolder);
            // Runs on the import thread, so these loaders post themselves to the UI thread through
            // BeginInvoke.
            LoadRevisionComboBox(); //updating revisions combo box
            LoadRevisionTreeView(revisionCombo.Items.Count - 1);
            ExpandLastNode();
        }

        private void addToSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TreeNode node = repoTreeView.SelectedNode;
            if (node == null)
                return;
            // The "..." node is not a project and is skipped.
            if (node.Parent == null && node.Index == 0)
                return;

            list.Show();

            if (node.Parent == null)
            {
                string s = "" + node.Text.Split(':')[0].Trim();
                s = s + "| " + urlTextBox.Text;
                list.AddProject(s);
            }
            else
            {
                string s = "" + node.Parent.Text.Split(':')[0].Trim();
                s = s + "| " + urlTextBox.Text;
                list.AddProject(s);
            }
        }
        public List<string> getSelectedProjects()
        {
            return list.getSelectedProjects();
        }
        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void insertNewFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InsertNewFolder();
        }

        private void ImportFolder()
        {
            TreeNode node = repoTreeView.SelectedNode;
            if (node == null)
                return;
            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                sourceFolder = folderBrowser.SelectedPath;
                // The import runs on its own thread so the dialog stays responsive; sourceFolder
                // carries the chosen path across.
                Thread thread = new Thread(RunImport);
                thread.Start();
            }
        }

        private void RemoveFolder()
        {
            TreeNode node = repoTreeView.SelectedNode;
            if (node == null)
                return;
            //For deleting a folder we must be sure that we aren't inside the root folder
            if (repoTreeView.Nodes.IndexOf(node) != 0)
            {
                // Deletes the url AfterSelect wrote for the selected node, then moves the url up
                // one segment and reloads.
                repoManager.delFolder(urlTextBox.Text);
                string url = urlTextBox.Text;
                if (url[url.Length - 1] == '/')
                    url = url.Substring(0, url.Length - 1);
                url = url.Substring(0, url.LastIndexOf('/'));
                urlTextBox.Text = url;
                LoadLastItemRange();
                ExpandLastNode();
            }
        }

        private void ExpandLastNode()
        {
            if (!repoTreeView.InvokeRequired)
            {
                if (repoTreeView.Nodes.Count > 0)
                {
                    for (int i = 0; i < repoTreeView.Nodes.Count; i++)
                    {
                        // Spaces are removed before the test, so with currentRevision 12 a node
                        // "12 : x" becomes "12:x" and matches, while "120:" does not. With no
                        // match the last node is expanded.
                        if (repoTreeView.Nodes[i].Text.Replace(" ", "").StartsWith("" + currentRevision + ":"))
                        {
                            repoTreeView.Nodes[i].Expand();
                            return;
                        }
                    }
                    repoTreeView.Nodes[repoTreeView.Nodes.Count - 1].Expand();
                }
            }
            else
            {
                ExpandLastNodeDelegate expLstNdDlgt = new ExpandLastNodeDelegate(ExpandLastNode);
                BeginInvoke(expLstNdDlgt, null);
            }
        }

        private void InsertNewFolder()
        {
            repoTreeView.LabelEdit = true;
            TreeNode node = repoTreeView.SelectedNode;
            TreeNode newNode = new TreeNode();
            if (node == null)
                return;
            //If the project folder is selected we shouln't create a new subfolder
            if (repoTreeView.Nodes.IndexOf(node) == 0)
            {
                return;
            }
            // A project node gets the new folder as a child and is expanded so the edit box is
            // visible; a deeper node gets a sibling. AfterLabelEdit commits or removes the
            // placeholder.
            if (node.Parent == null)
            {
                node.Nodes.Add(newNode);
                node.Expand();
                newNode.BeginEdit();
            }
            if (node.Parent != null)
            {
                node.Parent.Nodes.Add(newNode);
                newNode.BeginEdit();
            }
        }

        private void importLocalFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ImportFolder();
        }

        private void removeFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveFolder();
        }

        private void addNewProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (repoTreeView.Nodes.Count == 0)
                return; 
            MessageBox.Show("Not implemented");
 

        }

        private void checkoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            runCheckout();
        }

        public void OnSelect()
        {
            TreeNode node = repoTreeView.SelectedNode;
            btnOK.Enabled = true;

            SelectedFile = urlTextBox.Text.Replace(RepoPath, "");
            downloadedDir.Text = RelativePath.TrimEnd('/');

            TreeNode nd = node;
            Regex regExp = new Regex("[0-9]+");
            // Climbs to the top-level ancestor, whose text carries the revision number.
            while(!repoTreeView.Nodes.Contains(nd)&&nd.Parent!=null)
                nd=nd.Parent;

            if ( repoTreeView.Nodes.Contains(nd)&&  regExp.IsMatch(nd.Text))
            {                
                // Uses the first run of digits, so "12 : x" gives 12; "..." has no digits and
                // leaves currentRevision unchanged.
                currentRevision = Convert.ToInt32(regExp.Match(nd.Text).Value);
            }

            if (node == null)
            {
                btnOK.Enabled = false;

            }
            else if (fileFilter != null ? !node.Text.EndsWith(fileFilter) : !node.Text.EndsWith(".sln") && !node.Text.EndsWith(".cs") && !node.Text.EndsWith(".csproj") && !node.Text.EndsWith(".exe"))
            {
                btnOK.Enabled = false;
            }
        }

        private void runCheckout()
        {
            TreeNode node = repoTreeView.SelectedNode;
            if (node == null)
                return;
            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                string destinationFolder = folderBrowser.SelectedPath;
                
                
                string url = urlTextBox.Text;

                while (url[url.Length - 1] == '/')
                    url = url.Substring(0, url.Length - 1);
                
                string folderName = url.Substring(url.LastIndexOf('/')+1);
                
                RepositoryManager.instance().checkout(url, System.IO.Path.Combine(destinationFolder, folderName));
            }
        }

        private void addProjectsRangeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (repoTreeView.Nodes.Count == 0)
                return; 
            MessageBox.Show("Not implemented");
        }

        private void repoTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            TreeView view = sender as TreeView;
            if (view == null)
                return;
            // Only events whose Action is Expand on top-level nodes update currentRevision, using
            // the same digit rule as OnSelect.
            if (e.Action != TreeViewAction.Expand)
                return;
            if(!view.Nodes.Contains(e.Node))
                return;

            Regex regExp = new Regex("[0-9]+");
            if (regExp.IsMatch(e.Node.Text))
            {
                currentRevision = Convert.ToInt32(regExp.Match(e.Node.Text).Value);
            }
        }
        //Hide on OK
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Hide keeps the form undisposed, so SelectedFile, FileName and the selection list
            // stay readable through the instance.
            this.Hide();
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            // The floor of 1 keeps LoadRevisionComboBox's loop advancing; a box value of 0 would
            // otherwise never end it.
            partSize = Math.Max(1, (int)numericUpDown1.Value);
            RepoPath = urlTextBox.Text;

            string relPath = RelativeRepoPath;
            LoadRevisionComboBox();
            LoadRevisionTreeView(revisionCombo.Items.Count - 1);
        }

    }
}
