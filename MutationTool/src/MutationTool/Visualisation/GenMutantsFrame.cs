/*
 * Main window of a mutation testing tool: the user collects solution files from disk or from a
 * repository, picks standard and object mutation operators and mutant limits, then starts mutant
 * generation. Nearly all settings and project state live in the MutationManager.Me singleton,
 * which this form reads operator lists from in update and writes limit flags and numbers to in
 * updateGeneralSettings. The files list is kept index-aligned with the manager's
 * MutatedObjectList, so adding and removing must touch both in the same order. Project loading
 * runs on two BackgroundWorkers whose DoWork methods call addAction and whose completed handlers
 * re-enable controls and fill the list. Generation runs the manager's mutate on mainThread, while
 * changePicture animates an image on pictureThread until mainThread ends; Stop only sets
 * interruptRequired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using MutationTool.MutationManager;
using MutationTool.Operator;
using System.Threading;
using MutationTool.Visualisation.Compare;
using System.Resources;
using System.Reflection;
using Microsoft.VisualStudio.Coverage.Analysis;
using svnLib.Repository;
using MutationTool.MutationManager.Visualisation;

namespace MutationTool.Visualisation
{
    /// <summary>
    /// Form that edits and mirrors the manager's settings; logBox, stop, the status label and the
    /// enable/disable methods are public so that other code can drive the window during long
    /// operations.
    /// </summary>
    public class GenMutantsFrame : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button dodaj;
        private System.Windows.Forms.Button usun;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.OpenFileDialog dodajPlik;
        private System.Windows.Forms.CheckedListBox standardOpers;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckedListBox classOpers;
        private System.Windows.Forms.Button clOpAll;
        private System.Windows.Forms.Button stOpAll;
        private System.Windows.Forms.Button start;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.FolderBrowserDialog sciezka;
        private System.Windows.Forms.CheckBox kompilacja;
        /// <summary>
        /// Public, so code outside the form can append to it, normally through setLogText.
        /// </summary>
        public System.Windows.Forms.RichTextBox logBox;
        private System.Windows.Forms.Button wyniki;
        private System.Windows.Forms.GroupBox optionBox;
        private System.Windows.Forms.CheckBox maxMutCheck;
        /// <summary>
        /// Starts hidden; updateGeneralSettings enables it together with maxMutNum, but no value
        /// from it is read in this class.
        /// </summary>
        private System.Windows.Forms.ComboBox lokalizacja;
        /// <summary>
        /// Per-file mutant limit, range 1 to 10000; it is enabled only while maxMutCheck is
        /// checked, and its value is sent to MutantsLimitForEachFileMaxNumber.
        /// </summary>
        private System.Windows.Forms.NumericUpDown maxMutNum;
        private System.Windows.Forms.GroupBox compareOptions;
        private System.Windows.Forms.CheckBox prezentacjaWsz;
        private System.Windows.Forms.CheckBox prezentacjaBiez;
        private System.Windows.Forms.Button czysc;
        private System.Windows.Forms.ToolTip classTip;
        private System.Windows.Forms.Button buttonAdvanced;
        private System.Windows.Forms.MenuStrip menu;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem advancedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem inputDirectoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem runTestsToolStripMenuItem;
        /// <summary>
        /// Global mutant limit, same 1 to 10000 range; enabled by maxMutProg and sent to
        /// MutantsLimitGeneralMaxNumber.
        /// </summary>
        private System.Windows.Forms.NumericUpDown generalNumber;
        private System.Windows.Forms.CheckBox maxMutProg;
        private System.Windows.Forms.ToolStripMenuItem helpTopicsToolStripMenuItem;
        private System.Windows.Forms.Button btn_add_svn;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ListBox files;
        private System.Windows.Forms.StatusStrip status;
        private System.Windows.Forms.PictureBox lisc;
        private System.Windows.Forms.ToolStripMenuItem prepareTestingInputDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testHToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testH1ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem testH2ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem testH3ToolStripMenuItem;
        private System.Windows.Forms.CheckBox checkBoxOffutOperators;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sVNManagerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testingDataViewerToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Diagnostics.EventLog eventLog1;
        /// <summary>
        /// Public status text; the load handlers set it while a worker runs and clear it when it
        /// completes.
        /// </summary>
        public System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelMainOperations;
        /// <summary>
        /// Loads local solution files chosen in the open dialog; its argument is the dialog's
        /// FileNames array.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorkerLoadProject;
        /// <summary>
        /// Checks out and loads a project chosen in a RepositoryBrowser, which is passed as the
        /// argument.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorkerLoadProjectFromRepo;
        public System.Windows.Forms.Button stop;
        /// <summary>
        /// Thread that runs the manager's mutate; it stays null until the first Start, and both
        /// button3_Click and changePicture read it.
        /// </summary>
        private Thread mainThread;
        /// <summary>
        /// Thread that runs changePicture for the duration of one generation run.
        /// </summary>
        private Thread pictureThread;

        /// <summary>
        /// Holds the ToolTip component so that Dispose releases it with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds every control and wires the events; several handlers below are reached only
        /// through this wiring, for example stOpAll to button1_Click, clOpAll to button2_Click,
        /// start to button3_Click, stop to button4_Click and the Statistics button to
        /// button2_Click_1. Start and Stop begin disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager componentResources = new System.ComponentModel.ComponentResourceManager(typeof(GenMutantsFrame));
            this.dodaj = new System.Windows.Forms.Button();
            this.usun = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.files = new System.Windows.Forms.ListBox();
            this.btn_add_svn = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxOffutOperators = new System.Windows.Forms.CheckBox();
            this.clOpAll = new System.Windows.Forms.Button();
            this.stOpAll = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.classOpers = new System.Windows.Forms.CheckedListBox();
            this.standardOpers = new System.Windows.Forms.CheckedListBox();
            this.kompilacja = new System.Windows.Forms.CheckBox();
            this.dodajPlik = new System.Windows.Forms.OpenFileDialog();
            this.start = new System.Windows.Forms.Button();
            this.stop = new System.Windows.Forms.Button();
            this.logBox = new System.Windows.Forms.RichTextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.czysc = new System.Windows.Forms.Button();
            this.sciezka = new System.Windows.Forms.FolderBrowserDialog();
            this.wyniki = new System.Windows.Forms.Button();
            this.optionBox = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.maxMutProg = new System.Windows.Forms.CheckBox();
            this.lisc = new System.Windows.Forms.PictureBox();
            this.generalNumber = new System.Windows.Forms.NumericUpDown();
            this.maxMutNum = new System.Windows.Forms.NumericUpDown();
            this.maxMutCheck = new System.Windows.Forms.CheckBox();
            this.buttonAdvanced = new System.Windows.Forms.Button();
            this.lokalizacja = new System.Windows.Forms.ComboBox();
            this.compareOptions = new System.Windows.Forms.GroupBox();
            this.prezentacjaWsz = new System.Windows.Forms.CheckBox();
            this.prezentacjaBiez = new System.Windows.Forms.CheckBox();
            this.classTip = new System.Windows.Forms.ToolTip(this.components);
            this.menu = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.advancedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inputDirectoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runTestsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.prepareTestingInputDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testHToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testH1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.testH2ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.testH3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sVNManagerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testingDataViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpTopicsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.button2 = new System.Windows.Forms.Button();
            this.status = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelMainOperations = new System.Windows.Forms.ToolStripStatusLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.eventLog1 = new System.Diagnostics.EventLog();
            this.backgroundWorkerLoadProject = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerLoadProjectFromRepo = new System.ComponentModel.BackgroundWorker();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.optionBox.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lisc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.generalNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxMutNum)).BeginInit();
            this.compareOptions.SuspendLayout();
            this.menu.SuspendLayout();
            this.status.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).BeginInit();
            this.SuspendLayout();
            // 
            // dodaj
            // 
            this.dodaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dodaj.Location = new System.Drawing.Point(93, 140);
            this.dodaj.Name = "dodaj";
            this.dodaj.Size = new System.Drawing.Size(75, 23);
            this.dodaj.TabIndex = 1;
            this.dodaj.Text = "Add";
            this.dodaj.UseVisualStyleBackColor = true;
            this.dodaj.Click += new System.EventHandler(this.dodaj_Click);
            // 
            // usun
            // 
            this.usun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.usun.Location = new System.Drawing.Point(12, 140);
            this.usun.Name = "usun";
            this.usun.Size = new System.Drawing.Size(75, 23);
            this.usun.TabIndex = 3;
            this.usun.Text = "Remove";
            this.usun.UseVisualStyleBackColor = true;
            this.usun.Click += new System.EventHandler(this.usun_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.files);
            this.groupBox1.Controls.Add(this.btn_add_svn);
            this.groupBox1.Controls.Add(this.usun);
            this.groupBox1.Controls.Add(this.dodaj);
            this.groupBox1.Location = new System.Drawing.Point(9, 145);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(340, 169);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Solutions";
            this.groupBox1.MouseHover += new System.EventHandler(this.MyszkaNad);
            // 
            // files
            // 
            this.files.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.files.FormattingEnabled = true;
            this.files.Location = new System.Drawing.Point(12, 36);
            this.files.Name = "files";
            this.files.Size = new System.Drawing.Size(311, 95);
            this.files.TabIndex = 0;
            this.files.MouseEnter += new System.EventHandler(this.MyszkaNad);
            // 
            // btn_add_svn
            // 
            this.btn_add_svn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_add_svn.Location = new System.Drawing.Point(206, 140);
            this.btn_add_svn.Name = "btn_add_svn";
            this.btn_add_svn.Size = new System.Drawing.Size(128, 23);
            this.btn_add_svn.TabIndex = 2;
            this.btn_add_svn.Text = "Add from repository";
            this.btn_add_svn.UseVisualStyleBackColor = true;
            this.btn_add_svn.Click += new System.EventHandler(this.btn_add_svn_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.checkBoxOffutOperators);
            this.groupBox2.Controls.Add(this.clOpAll);
            this.groupBox2.Controls.Add(this.stOpAll);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.classOpers);
            this.groupBox2.Controls.Add(this.standardOpers);
            this.groupBox2.Location = new System.Drawing.Point(355, 37);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(324, 356);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Operators";
            this.groupBox2.MouseHover += new System.EventHandler(this.MyszkaNad);
            // 
            // checkBoxOffutOperators
            // 
            this.checkBoxOffutOperators.AutoSize = true;
            this.checkBoxOffutOperators.Location = new System.Drawing.Point(15, 292);
            this.checkBoxOffutOperators.Name = "checkBoxOffutOperators";
            this.checkBoxOffutOperators.Size = new System.Drawing.Size(141, 17);
            this.checkBoxOffutOperators.TabIndex = 6;
            this.checkBoxOffutOperators.Text = "Offut selective operators";
            this.checkBoxOffutOperators.UseVisualStyleBackColor = true;
            this.checkBoxOffutOperators.CheckedChanged += new System.EventHandler(this.checkBoxOffutOperators_CheckedChanged);
            // 
            // clOpAll
            // 
            this.clOpAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.clOpAll.Location = new System.Drawing.Point(243, 330);
            this.clOpAll.Name = "clOpAll";
            this.clOpAll.Size = new System.Drawing.Size(75, 23);
            this.clOpAll.TabIndex = 5;
            this.clOpAll.Text = "Mark all";
            this.clOpAll.UseVisualStyleBackColor = true;
            this.clOpAll.Click += new System.EventHandler(this.button2_Click);
            // 
            // stOpAll
            // 
            this.stOpAll.Location = new System.Drawing.Point(11, 324);
            this.stOpAll.Name = "stOpAll";
            this.stOpAll.Size = new System.Drawing.Size(75, 23);
            this.stOpAll.TabIndex = 2;
            this.stOpAll.Text = "Mark all";
            this.stOpAll.UseVisualStyleBackColor = true;
            this.stOpAll.Click += new System.EventHandler(this.button1_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(164, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Object operators";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Standard operators";
            // 
            // classOpers
            // 
            this.classOpers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.classOpers.FormattingEnabled = true;
            this.classOpers.Location = new System.Drawing.Point(167, 36);
            this.classOpers.Name = "classOpers";
            this.classOpers.Size = new System.Drawing.Size(151, 289);
            this.classOpers.TabIndex = 4;
            this.classTip.SetToolTip(this.classOpers, "ABS");
            this.classOpers.MouseEnter += new System.EventHandler(this.MyszkaNad);
            this.classOpers.MouseHover += new System.EventHandler(this.classOpers_MouseHover);
            this.classOpers.MouseMove += new System.Windows.Forms.MouseEventHandler(this.classOpers_MouseMove);
            // 
            // standardOpers
            // 
            this.standardOpers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.standardOpers.Location = new System.Drawing.Point(11, 36);
            this.standardOpers.Name = "standardOpers";
            this.standardOpers.Size = new System.Drawing.Size(146, 244);
            this.standardOpers.TabIndex = 1;
            this.standardOpers.MouseEnter += new System.EventHandler(this.MyszkaNad);
            // 
            // kompilacja
            // 
            this.kompilacja.AutoSize = true;
            this.kompilacja.Location = new System.Drawing.Point(20, 96);
            this.kompilacja.Name = "kompilacja";
            this.kompilacja.Size = new System.Drawing.Size(80, 17);
            this.kompilacja.TabIndex = 4;
            this.kompilacja.Text = "Compilation";
            this.kompilacja.UseVisualStyleBackColor = true;
            this.kompilacja.CheckedChanged += new System.EventHandler(this.updateGeneralSettings);
            // 
            // dodajPlik
            // 
            this.dodajPlik.Filter = "Solution files (*.sln)|*.sln|All files|*.*";
            this.dodajPlik.Multiselect = true;
            this.dodajPlik.Title = "Choose programs to be mutated";
            // 
            // start
            // 
            this.start.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.start.Enabled = false;
            this.start.Location = new System.Drawing.Point(518, 538);
            this.start.Name = "start";
            this.start.Size = new System.Drawing.Size(75, 23);
            this.start.TabIndex = 2;
            this.start.Text = "Start";
            this.start.UseVisualStyleBackColor = true;
            this.start.Click += new System.EventHandler(this.button3_Click);
            // 
            // stop
            // 
            this.stop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.stop.Enabled = false;
            this.stop.Location = new System.Drawing.Point(599, 538);
            this.stop.Name = "stop";
            this.stop.Size = new System.Drawing.Size(75, 23);
            this.stop.TabIndex = 3;
            this.stop.Text = "Stop";
            this.stop.UseVisualStyleBackColor = true;
            this.stop.Click += new System.EventHandler(this.button4_Click);
            // 
            // logBox
            // 
            this.logBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.logBox.Location = new System.Drawing.Point(11, 15);
            this.logBox.Name = "logBox";
            this.logBox.ReadOnly = true;
            this.logBox.Size = new System.Drawing.Size(645, 60);
            this.logBox.TabIndex = 0;
            this.logBox.Text = "";
            this.logBox.MouseEnter += new System.EventHandler(this.MyszkaNad);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.logBox);
            this.groupBox3.Location = new System.Drawing.Point(12, 451);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(662, 81);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Logs";
            this.groupBox3.Enter += new System.EventHandler(this.groupBox3_Enter);
            this.groupBox3.MouseHover += new System.EventHandler(this.MyszkaNad);
            // 
            // czysc
            // 
            this.czysc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.czysc.Location = new System.Drawing.Point(11, 538);
            this.czysc.Name = "czysc";
            this.czysc.Size = new System.Drawing.Size(117, 23);
            this.czysc.TabIndex = 5;
            this.czysc.Text = "Clear";
            this.czysc.UseVisualStyleBackColor = true;
            this.czysc.Click += new System.EventHandler(this.czysc_Click);
            // 
            // wyniki
            // 
            this.wyniki.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.wyniki.Location = new System.Drawing.Point(238, 13);
            this.wyniki.Name = "wyniki";
            this.wyniki.Size = new System.Drawing.Size(75, 23);
            this.wyniki.TabIndex = 2;
            this.wyniki.Text = "Show";
            this.wyniki.UseVisualStyleBackColor = true;
            this.wyniki.Click += new System.EventHandler(this.wyniki_Click);
            // 
            // optionBox
            // 
            this.optionBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.optionBox.Controls.Add(this.groupBox4);
            this.optionBox.Controls.Add(this.buttonAdvanced);
            this.optionBox.Controls.Add(this.kompilacja);
            this.optionBox.Controls.Add(this.lokalizacja);
            this.optionBox.Location = new System.Drawing.Point(9, 320);
            this.optionBox.Name = "optionBox";
            this.optionBox.Size = new System.Drawing.Size(340, 125);
            this.optionBox.TabIndex = 0;
            this.optionBox.TabStop = false;
            this.optionBox.Text = "General options";
            this.optionBox.MouseHover += new System.EventHandler(this.MyszkaNad);
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.maxMutProg);
            this.groupBox4.Controls.Add(this.lisc);
            this.groupBox4.Controls.Add(this.generalNumber);
            this.groupBox4.Controls.Add(this.maxMutNum);
            this.groupBox4.Controls.Add(this.maxMutCheck);
            this.groupBox4.Location = new System.Drawing.Point(14, 19);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(320, 64);
            this.groupBox4.TabIndex = 16;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Limits for each operator";
            // 
            // maxMutProg
            // 
            this.maxMutProg.AutoSize = true;
            this.maxMutProg.Location = new System.Drawing.Point(6, 43);
            this.maxMutProg.Name = "maxMutProg";
            this.maxMutProg.Size = new System.Drawing.Size(119, 17);
            this.maxMutProg.TabIndex = 2;
            this.maxMutProg.Text = "Global mutation limit";
            this.maxMutProg.UseVisualStyleBackColor = true;
            this.maxMutProg.CheckedChanged += new System.EventHandler(this.updateGeneralSettings);
            // 
            // lisc
            // 
            this.lisc.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lisc.Location = new System.Drawing.Point(150, 13);
            this.lisc.Name = "lisc";
            this.lisc.Size = new System.Drawing.Size(56, 47);
            this.lisc.TabIndex = 15;
            this.lisc.TabStop = false;
            // 
            // generalNumber
            // 
            this.generalNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.generalNumber.Enabled = false;
            this.generalNumber.Location = new System.Drawing.Point(260, 40);
            this.generalNumber.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.generalNumber.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.generalNumber.Name = "generalNumber";
            this.generalNumber.Size = new System.Drawing.Size(50, 20);
            this.generalNumber.TabIndex = 3;
            this.generalNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.generalNumber.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.generalNumber.ValueChanged += new System.EventHandler(this.updateGeneralSettings);
            // 
            // maxMutNum
            // 
            this.maxMutNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.maxMutNum.Enabled = false;
            this.maxMutNum.Location = new System.Drawing.Point(260, 16);
            this.maxMutNum.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.maxMutNum.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.maxMutNum.Name = "maxMutNum";
            this.maxMutNum.Size = new System.Drawing.Size(50, 20);
            this.maxMutNum.TabIndex = 1;
            this.maxMutNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.maxMutNum.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.maxMutNum.ValueChanged += new System.EventHandler(this.updateGeneralSettings);
            // 
            // maxMutCheck
            // 
            this.maxMutCheck.AutoSize = true;
            this.maxMutCheck.Location = new System.Drawing.Point(6, 19);
            this.maxMutCheck.Name = "maxMutCheck";
            this.maxMutCheck.Size = new System.Drawing.Size(123, 17);
            this.maxMutCheck.TabIndex = 0;
            this.maxMutCheck.Text = "Mutation limit for files";
            this.maxMutCheck.UseVisualStyleBackColor = true;
            this.maxMutCheck.CheckedChanged += new System.EventHandler(this.updateGeneralSettings);
            // 
            // buttonAdvanced
            // 
            this.buttonAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAdvanced.Location = new System.Drawing.Point(259, 90);
            this.buttonAdvanced.Name = "buttonAdvanced";
            this.buttonAdvanced.Size = new System.Drawing.Size(75, 23);
            this.buttonAdvanced.TabIndex = 5;
            this.buttonAdvanced.Text = "Advanced";
            this.buttonAdvanced.UseVisualStyleBackColor = true;
            this.buttonAdvanced.Click += new System.EventHandler(this.openOptions);
            // 
            // lokalizacja
            // 
            this.lokalizacja.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lokalizacja.DisplayMember = "nnjn";
            this.lokalizacja.Enabled = false;
            this.lokalizacja.FormattingEnabled = true;
            this.lokalizacja.Items.AddRange(new object[] {
            "Random",
            "Begining",
            "Ending"});
            this.lokalizacja.Location = new System.Drawing.Point(137, 85);
            this.lokalizacja.Name = "lokalizacja";
            this.lokalizacja.Size = new System.Drawing.Size(61, 21);
            this.lokalizacja.TabIndex = 9;
            this.lokalizacja.Text = "Random";
            this.lokalizacja.Visible = false;
            // 
            // compareOptions
            // 
            this.compareOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.compareOptions.Controls.Add(this.prezentacjaWsz);
            this.compareOptions.Controls.Add(this.prezentacjaBiez);
            this.compareOptions.Controls.Add(this.wyniki);
            this.compareOptions.Location = new System.Drawing.Point(355, 392);
            this.compareOptions.Name = "compareOptions";
            this.compareOptions.Size = new System.Drawing.Size(319, 53);
            this.compareOptions.TabIndex = 7;
            this.compareOptions.TabStop = false;
            this.compareOptions.Text = "Show mutants";
            this.compareOptions.MouseHover += new System.EventHandler(this.MyszkaNad);
            // 
            // prezentacjaWsz
            // 
            this.prezentacjaWsz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.prezentacjaWsz.AutoSize = true;
            this.prezentacjaWsz.Location = new System.Drawing.Point(149, 19);
            this.prezentacjaWsz.Name = "prezentacjaWsz";
            this.prezentacjaWsz.Size = new System.Drawing.Size(37, 17);
            this.prezentacjaWsz.TabIndex = 1;
            this.prezentacjaWsz.Text = "All";
            this.prezentacjaWsz.UseVisualStyleBackColor = true;
            this.prezentacjaWsz.CheckedChanged += new System.EventHandler(this.prezentacja_CheckedChanged);
            // 
            // prezentacjaBiez
            // 
            this.prezentacjaBiez.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.prezentacjaBiez.AutoSize = true;
            this.prezentacjaBiez.Checked = true;
            this.prezentacjaBiez.CheckState = System.Windows.Forms.CheckState.Checked;
            this.prezentacjaBiez.Location = new System.Drawing.Point(35, 19);
            this.prezentacjaBiez.Name = "prezentacjaBiez";
            this.prezentacjaBiez.Size = new System.Drawing.Size(98, 17);
            this.prezentacjaBiez.TabIndex = 0;
            this.prezentacjaBiez.Text = "Current session";
            this.prezentacjaBiez.UseVisualStyleBackColor = true;
            this.prezentacjaBiez.CheckedChanged += new System.EventHandler(this.prezentacja_CheckedChanged);
            // 
            // classTip
            // 
            this.classTip.AutomaticDelay = 100;
            this.classTip.IsBalloon = true;
            this.classTip.OwnerDraw = true;
            this.classTip.ShowAlways = true;
            this.classTip.Tag = "";
            this.classTip.ToolTipTitle = "toolTip";
            // 
            // menu
            // 
            this.menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.testsToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menu.Location = new System.Drawing.Point(0, 0);
            this.menu.Name = "menu";
            this.menu.Size = new System.Drawing.Size(686, 24);
            this.menu.TabIndex = 17;
            this.menu.Text = "menuStrip1";
            this.menu.MenuActivate += new System.EventHandler(this.menu_MenuActivate);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.advancedToolStripMenuItem,
            this.inputDirectoryToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(61, 20);
            this.toolStripMenuItem1.Text = "Options";
            // 
            // advancedToolStripMenuItem
            // 
            this.advancedToolStripMenuItem.Name = "advancedToolStripMenuItem";
            this.advancedToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.advancedToolStripMenuItem.Text = "Advanced";
            this.advancedToolStripMenuItem.Click += new System.EventHandler(this.openOptions);
            // 
            // inputDirectoryToolStripMenuItem
            // 
            this.inputDirectoryToolStripMenuItem.Name = "inputDirectoryToolStripMenuItem";
            this.inputDirectoryToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.inputDirectoryToolStripMenuItem.Text = "CREAM Settings";
            this.inputDirectoryToolStripMenuItem.Click += new System.EventHandler(this.inputDirectoryToolStripMenuItem_Click);
            // 
            // testsToolStripMenuItem
            // 
            this.testsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.runTestsToolStripMenuItem,
            this.prepareTestingInputDataToolStripMenuItem,
            this.testHToolStripMenuItem});
            this.testsToolStripMenuItem.Name = "testsToolStripMenuItem";
            this.testsToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.testsToolStripMenuItem.Text = "Tests";
            // 
            // runTestsToolStripMenuItem
            // 
            this.runTestsToolStripMenuItem.Name = "runTestsToolStripMenuItem";
            this.runTestsToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.runTestsToolStripMenuItem.Text = "Run Tests old";
            this.runTestsToolStripMenuItem.Visible = false;
            this.runTestsToolStripMenuItem.Click += new System.EventHandler(this.runTests);
            // 
            // prepareTestingInputDataToolStripMenuItem
            // 
            this.prepareTestingInputDataToolStripMenuItem.Name = "prepareTestingInputDataToolStripMenuItem";
            this.prepareTestingInputDataToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.prepareTestingInputDataToolStripMenuItem.Text = "Run Tests";
            this.prepareTestingInputDataToolStripMenuItem.Click += new System.EventHandler(this.prepareTestingInputDataToolStripMenuItem_Click);
            // 
            // testHToolStripMenuItem
            // 
            this.testHToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.testH1ToolStripMenuItem1,
            this.testH2ToolStripMenuItem1,
            this.testH3ToolStripMenuItem});
            this.testHToolStripMenuItem.Name = "testHToolStripMenuItem";
            this.testHToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.testHToolStripMenuItem.Text = "Test hypothesis";
            // 
            // testH1ToolStripMenuItem1
            // 
            this.testH1ToolStripMenuItem1.Name = "testH1ToolStripMenuItem1";
            this.testH1ToolStripMenuItem1.Size = new System.Drawing.Size(178, 22);
            this.testH1ToolStripMenuItem1.Text = "Selective mutation";
            this.testH1ToolStripMenuItem1.Click += new System.EventHandler(this.testH1ToolStripMenuItem1_Click);
            // 
            // testH2ToolStripMenuItem1
            // 
            this.testH2ToolStripMenuItem1.Name = "testH2ToolStripMenuItem1";
            this.testH2ToolStripMenuItem1.Size = new System.Drawing.Size(178, 22);
            this.testH2ToolStripMenuItem1.Text = "Mutation sampling";
            this.testH2ToolStripMenuItem1.Click += new System.EventHandler(this.testH2ToolStripMenuItem1_Click);
            // 
            // testH3ToolStripMenuItem
            // 
            this.testH3ToolStripMenuItem.Name = "testH3ToolStripMenuItem";
            this.testH3ToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.testH3ToolStripMenuItem.Text = "Mutation clustering";
            this.testH3ToolStripMenuItem.Click += new System.EventHandler(this.testH3ToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sVNManagerToolStripMenuItem,
            this.testingDataViewerToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // sVNManagerToolStripMenuItem
            // 
            this.sVNManagerToolStripMenuItem.Name = "sVNManagerToolStripMenuItem";
            this.sVNManagerToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.sVNManagerToolStripMenuItem.Text = "SVN Repository Creator";
            this.sVNManagerToolStripMenuItem.Click += new System.EventHandler(this.sVNManagerToolStripMenuItem_Click);
            // 
            // testingDataViewerToolStripMenuItem
            // 
            this.testingDataViewerToolStripMenuItem.Name = "testingDataViewerToolStripMenuItem";
            this.testingDataViewerToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.testingDataViewerToolStripMenuItem.Text = "Testing Data Viewer";
            this.testingDataViewerToolStripMenuItem.Click += new System.EventHandler(this.testingDataViewerToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpTopicsToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // helpTopicsToolStripMenuItem
            // 
            this.helpTopicsToolStripMenuItem.Name = "helpTopicsToolStripMenuItem";
            this.helpTopicsToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.helpTopicsToolStripMenuItem.Text = "Help Topics";
            this.helpTopicsToolStripMenuItem.Click += new System.EventHandler(this.helpTopicsToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button2.Location = new System.Drawing.Point(146, 538);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(122, 23);
            this.button2.TabIndex = 6;
            this.button2.Text = "Statistics";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // status
            // 
            this.status.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelMainOperations});
            this.status.Location = new System.Drawing.Point(0, 574);
            this.status.Name = "status";
            this.status.Size = new System.Drawing.Size(686, 22);
            this.status.TabIndex = 20;
            this.status.Text = "statusStrip1";
            // 
            // toolStripStatusLabelMainOperations
            // 
            this.toolStripStatusLabelMainOperations.Name = "toolStripStatusLabelMainOperations";
            this.toolStripStatusLabelMainOperations.Size = new System.Drawing.Size(0, 17);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pictureBox1.Image = ((System.Drawing.Image)(componentResources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(21, 37);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(322, 102);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 21;
            this.pictureBox1.TabStop = false;
            // 
            // eventLog1
            // 
            this.eventLog1.SynchronizingObject = this;
            // 
            // backgroundWorkerLoadProject
            // 
            this.backgroundWorkerLoadProject.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerLoadProject_DoWork);
            this.backgroundWorkerLoadProject.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerLoadProject_RunWorkerCompleted);
            // 
            // backgroundWorkerLoadProjectFromRepo
            // 
            this.backgroundWorkerLoadProjectFromRepo.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerLoadProjectFromRepo_DoWork);
            this.backgroundWorkerLoadProjectFromRepo.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerLoadProjectFromRepo_RunWorkerCompleted);
            // 
            // GenMutantsFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(686, 596);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.status);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.czysc);
            this.Controls.Add(this.compareOptions);
            this.Controls.Add(this.optionBox);
            this.Controls.Add(this.stop);
            this.Controls.Add(this.start);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.menu);
            this.Icon = ((System.Drawing.Icon)(componentResources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menu;
            this.MinimumSize = new System.Drawing.Size(700, 600);
            this.Name = "GenMutantsFrame";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CREAM";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.GenMutantsFrame_FormClosed);
            this.MouseEnter += new System.EventHandler(this.MyszkaNad);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.optionBox.ResumeLayout(false);
            this.optionBox.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lisc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.generalNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxMutNum)).EndInit();
            this.compareOptions.ResumeLayout(false);
            this.compareOptions.PerformLayout();
            this.menu.ResumeLayout(false);
            this.menu.PerformLayout();
            this.status.ResumeLayout(false);
            this.status.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Manages resources of this form.
        /// </summary>
        private ResourceManager resources = new ResourceManager("MutationTool.MutationManager.liscie", Assembly.GetExecutingAssembly());
        /// <summary>
        /// Last mouse position over classOpers in the list's client coordinates, written by
        /// MouseMove and read by MouseHover.
        /// </summary>
        private int x = 0;
        private int y = 0;
        /// <summary>
        /// Resource keys in the liscie resource set; the animation shows the ten images in this
        /// order.
        /// </summary>
        private string[] pictures = { "WB01237_", "WB01238_", "WB01239_", "WB01240_", "WB01241_", "WB01242_", "WB01243_", "WB01244_", "WB01245_", "WB01246_" };
        /// <summary>
        /// Index of the image shown; changed only on the picture thread and read by changePic on
        /// the UI thread.
        /// </summary>
        private int picIndex = 1;
        /// <summary>
        /// Pause between animation frames, in milliseconds.
        /// </summary>
        private int picInterval = 300;

        public GenMutantsFrame()
        {
            InitializeComponent();

            // Binding Checked and Enabled to the manager singleton keeps these controls in step
            // with CompilationFlag and HasMutatedObject.
            kompilacja.DataBindings.Add("Checked", MutationManager.MutationManager.Me, "CompilationFlag");
            buttonAdvanced.DataBindings.Add("Enabled", MutationManager.MutationManager.Me, "HasMutatedObject");

            // Shows pictures[1], which matches the starting value of picIndex.
            lisc.Image = (Image)resources.GetObject(pictures[1]);
            // Fills both operator lists, so the form shows the manager's operators as soon as it
            // opens.
            update();
        }

        /// <summary>
        /// Runs on the UI thread through Invoke and shows the image for the current picIndex.
        /// </summary>
        private void changePic()
        {
            lisc.Image = (Image)resources.GetObject(pictures[picIndex]);
        }

        #region PICTURES
        public void changePicture()
        {
            // Runs on its own thread and cycles the images every picInterval milliseconds,
            // wrapping around at the end of the array, until the generation thread ends. The image
            // is changed through Invoke because the control belongs to the UI thread.
            try
            {
                // mainThread is already assigned and started by button3_Click before this thread
                // starts, so it is never null here.
                while (mainThread.IsAlive)
                {
                    // Invoke waits until the UI thread has run changePic, so while this lock is
                    // held the shown image always matches the index just set.
                    lock (this)
                    {
                        picIndex++;
                        // With ten keys, index 9 becomes 10 and wraps to 0, so the sequence
                        // repeats without end until generation stops.
                        if (picIndex >= pictures.Length)
                            picIndex = 0;
                        this.Invoke(new MutationManager.MutationManager.ControlHandler(changePic));
                    }
                    Thread.Sleep(picInterval);
                }
                // After the loop the image goes back to pictures[1], the same image the constructor
                // shows.
                picIndex = 1;
                lock (this)
                {
                    this.Invoke(new MutationManager.MutationManager.ControlHandler(changePic));
                }
            }
            catch (Exception ex)
            {
                // The window was closed while generation still ran: the animation just ends.
                Utilities.LogException(ex);
            }
        }
        #endregion

        /// <summary>
        /// Updates GUI.
        /// </summary>
        public void update()
        {
            // standardowe operatory
            standardOpers.Items.Clear();
            // Items are the operator names in StandardOperators order; Clear comes first so
            // repeated calls do not duplicate entries, and it also drops any check marks.
            foreach (AbstractOperator op in MutationTool.MutationManager.MutationManager.Me.StandardOperators)
            {
                standardOpers.Items.Add(op.Name);
            }

            // operatory klasowe
            classOpers.Items.Clear();
            // classOpers positions must equal ObjectOperators positions, because
            // classOpers_MouseHover indexes ObjectOperators with the list index.
            foreach (AbstractOperator op in MutationTool.MutationManager.MutationManager.Me.ObjectOperators)
            {
                classOpers.Items.Add(op.Name);
            }

            // kompilacja
            kompilacja.Checked = MutationManager.MutationManager.Me.CompilationFlag;
        }
        public void setLogText(string s)
        {
            if (s == null)
                return;

            // Appends a line and scrolls to the end. A null text is ignored.
            logBox.AppendText(s + "\n");
            logBox.ScrollToCaret();
        }

        /// <summary>
        /// Turns the whole form on or off, unlike disableControls, which leaves the log, Clear,
        /// Statistics and Stop usable.
        /// </summary>
        public void setEnabled(bool enabled)
        {
            this.Enabled = enabled;
        }

        private void dodajAction(object name)
        {
        }

        /// <summary>
        /// Handler of the Add button; the dialog allows several selections and opens in the
        /// manager's SourceDirectory.
        /// </summary>
        private void dodaj_Click(object sender, EventArgs e)
        {
            try
            {
                dodajPlik.InitialDirectory = MutationManager.MutationManager.Me.SourceDirectory;
                if (dodajPlik.ShowDialog(this) == DialogResult.OK)
                {
                    // If a load is already running, the chosen files are silently ignored.
                    if (!this.backgroundWorkerLoadProject.IsBusy)
                    {
                        toolStripStatusLabelMainOperations.Text = "Loading project...";
                        disableControls();
                        // The selected paths become e.Argument in
                        // backgroundWorkerLoadProject_DoWork; the list itself is filled later by
                        // the completed handler.
                        this.backgroundWorkerLoadProject.RunWorkerAsync(dodajPlik.FileNames);
                    }

                    // While the worker loads, the controls stay disabled; the completed handler
                    // enables them again when loading finishes.
                    if (!this.backgroundWorkerLoadProject.IsBusy)
                        checkButtonAdvancedAndStartEnabled();

                    this.Refresh();
                }
            }
            catch(Exception ex)
            {
                // Catches failures from the dialog or from starting the worker; errors during
                // loading are handled inside DoWork.
                Utilities.LogException(ex);
                MessageBox.Show("Error while project loading", "Project loading", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Start and Advanced depend only on whether the manager holds any mutated object; an empty
        /// list disables both.
        /// </summary>
        private void checkButtonAdvancedAndStartEnabled()
        {
            if (MutationManager.MutationManager.Me.MutatedObjectList.Count > 0)
            {
                buttonAdvanced.Enabled = true;
                start.Enabled = true;
            }
            else
            {
                buttonAdvanced.Enabled = false;
                start.Enabled = false;
            }
        }

        private void usun_Click(object sender, EventArgs e)
        {
            while (files.SelectedIndices.Count > 0)
            {
                // The files list and the manager's MutatedObjectList are kept in step by index.
                // Removing the same index from both keeps them aligned. SelectedIndex is always
                // the first remaining selection, so the loop ends once nothing is selected.
                int index = files.SelectedIndex;
                files.Items.RemoveAt(index);
                MutationManager.MutationManager.Me.MutatedObjectList.RemoveAt(index);
            }

            // Removing the last entry disables Start and Advanced again.
            checkButtonAdvancedAndStartEnabled();
        }

        /// <summary>
        /// Handler of the standard operators' Mark all button (stOpAll). With an empty list, 0 &gt;
        /// 0 is false, so it tries to check all and the loop does nothing.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            bool checkAll; 
            // Works as a toggle: if more than half the items are checked, all are cleared;
            // otherwise all are checked. For example, with 7 items, 4 checked clears them all and
            // 3 checked checks them all.
            if (standardOpers.CheckedItems.Count > (standardOpers.Items.Count / 2))
                checkAll = false;
            else
                checkAll = true;
            for (int i = 0; i < standardOpers.Items.Count; ++i)
                standardOpers.SetItemChecked(i, checkAll);
        }

        /// <summary>
        /// Handler of the object operators' Mark all button (clOpAll).
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            bool checkAll;
            // Uses the same majority toggle as the standard operators. The integer half means 5
            // checked out of 10 still checks all.
            if (classOpers.CheckedItems.Count > (classOpers.Items.Count / 2))
                checkAll = false;
            else
                checkAll = true;
            for (int i = 0; i < classOpers.Items.Count; ++i)
                classOpers.SetItemChecked(i, checkAll);
        }

        /// <summary>
        /// Handler of the Start button. tryCreateTargetDirectory runs only when the directory is
        /// missing, so an existing directory starts generation at once and a missing one is created
        /// first.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            // Generation starts only if the target directory exists or can be created.
            if (!checkCorrectOutputDirectory() && !tryCreateTargetDirectory())
            {
                MessageBox.Show("Incorrect mutants output directory. Check CREAM settings!", 
                    "Mutants generation", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {

                // A new run is allowed only when there is no thread yet or the previous one has
                // stopped or been aborted.
                if (this.mainThread != null && mainThread.ThreadState != ThreadState.Stopped && mainThread.ThreadState != ThreadState.Aborted)
                {
                    MessageBox.Show("Thread running. Can't start", "Mutants generation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // The animation thread polls mainThread.IsAlive, so mainThread must be started
                    // before the picture thread. Otherwise the animation loop could exit at once.
                    this.mainThread = new Thread(MutationManager.MutationManager.Me.mutate);
                    this.pictureThread = new Thread(this.changePicture);
                    try
                    {
                        this.mainThread.Start();
                        this.pictureThread.Start();
                    }
                    catch (Exception ex)
                    {
                        Utilities.LogException(ex);
                        // Shows the message and stack trace if either thread fails to start.
                        MessageBox.Show(ex.Message + '\n' + ex.StackTrace, "Mutants generation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

            }
        }

        /// <summary>
        /// Returns true when the directory already exists or has just been created; any exception,
        /// such as a path DirectoryInfo rejects, gives false.
        /// </summary>
        private bool tryCreateTargetDirectory()
        {
            try
            {
                DirectoryInfo info = new DirectoryInfo(MutationManager.MutationManager.Me.TargetDirectory);
                if (!info.Exists)
                    info.Create();
                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Plain existence test of TargetDirectory with no side effects.
        /// </summary>
        private bool checkCorrectOutputDirectory()
        {
            DirectoryInfo info = new DirectoryInfo(MutationManager.MutationManager.Me.TargetDirectory);
            if (info.Exists)
                return true;
            return false;
        }

        /// <summary>
        /// Disables everything that could change the project list or settings while a load runs;
        /// Stop, Clear, Statistics and the log stay usable.
        /// </summary>
        public void disableControls()
        {
            files.Enabled = false;
            standardOpers.Enabled = false;
            classOpers.Enabled = false;
            stOpAll.Enabled = false;
            clOpAll.Enabled = false;
            dodaj.Enabled = false;
            usun.Enabled = false;
            kompilacja.Enabled = false;
            wyniki.Enabled = false;
            start.Enabled = false;
            maxMutCheck.Enabled = false;
            maxMutProg.Enabled = false;
            buttonAdvanced.Enabled = false;
            compareOptions.Enabled = false;
            menu.Enabled = false;
            generalNumber.Enabled = false;
            maxMutNum.Enabled = false;
            btn_add_svn.Enabled = false;
        }

        /// <summary>
        /// Start and Advanced are not set directly; the last call derives them from the object list
        /// count.
        /// </summary>
        public void enableControls()
        {
            files.Enabled = true;
            standardOpers.Enabled = true;
            classOpers.Enabled = true;
            stOpAll.Enabled = true;
            clOpAll.Enabled = true;
            dodaj.Enabled = true;
            usun.Enabled = true;
            kompilacja.Enabled = true;
            wyniki.Enabled = true;
            maxMutCheck.Enabled = true;
            maxMutProg.Enabled = true;
            compareOptions.Enabled = true;
            menu.Enabled = true;
            generalNumber.Enabled = true;
            maxMutNum.Enabled = true;
            btn_add_svn.Enabled = true;
            checkButtonAdvancedAndStartEnabled();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // Stopping only sets a flag that the generation code reads. The thread is not aborted
            // here, so the stop takes effect when mutate next checks the flag.
            MutationTool.MutationManager.MutationManager.Me.interruptRequired = true;
            toolStripStatusLabelMainOperations.Text = "Stopping mutants generation...";
        }

        /// <summary>
        /// Handler of the Show button; prezentacjaBiez chooses between the current session and all
        /// results, and the dialog opens only when the frame reports that data loaded.
        /// </summary>
        private void wyniki_Click(object sender, EventArgs e)
        {
            NewCompareFrame compareFrame = new NewCompareFrame(prezentacjaBiez.Checked);
            if (compareFrame.DataLoaded)
            {
                compareFrame.ShowDialog();
            }
        }

        /// <summary>
        /// Live collection of the checked names from standardOpers, so callers see the current
        /// selection each time they read it.
        /// </summary>
        public System.Windows.Forms.CheckedListBox.CheckedItemCollection StandardCheckedOperators
        {
            get
            {
                return standardOpers.CheckedItems;
            }
        }

        /// <summary>
        /// Live collection of the checked names from classOpers.
        /// </summary>
        public System.Windows.Forms.CheckedListBox.CheckedItemCollection ClassCheckedOperators
        {
            get
            {
                return classOpers.CheckedItems;
            }
        }

       private void prezentacja_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb == prezentacjaBiez)
            {
                // Keeps the two display checkboxes mutually exclusive. Each change sets the other
                // to the opposite value, and the nested event stops once the values agree.
                prezentacjaWsz.Checked = !prezentacjaBiez.Checked;
            }
            else if (cb == prezentacjaWsz)
            {
                // Example: checking All sets Current session to false, whose own event sets All to
                // true again; it is already true, so no further change fires.
                prezentacjaBiez.Checked = !prezentacjaWsz.Checked;
            }
        }

        private void czysc_Click(object sender, EventArgs e)
        {
            logBox.Text = "";
        }

        private void classOpers_MouseHover(object sender, EventArgs e)
        {
            // The coordinates come from the last MouseMove, because MouseHover carries no
            // position. The list index is used directly on ObjectOperators, which update() loads
            // in the same order.
            int itemUnderMouse = classOpers.IndexFromPoint(new System.Drawing.Point(x, y));
            // IndexFromPoint returns -1 when the point is below the last item, which clears the
            // tooltip text.
            if (itemUnderMouse >= 0)
            {
                classTip.ToolTipTitle = MutationManager.MutationManager.Me.ObjectOperators[itemUnderMouse].Name;
                classTip.SetToolTip(classOpers,
                        MutationManager.MutationManager.Me.ObjectOperators[itemUnderMouse].Information);
            }
            else
            {
                classTip.SetToolTip(classOpers, ""); 
            }
        }

        private void classOpers_MouseMove(object sender, MouseEventArgs e)
        {
            this.x = e.X;
            this.y = e.Y;
        }

        /// <summary>
        /// Shared by the Advanced button and the Options menu item; the options window opens
        /// modally.
        /// </summary>
        private void openOptions(object sender, EventArgs e)
        {
            OptionsFrame of = new OptionsFrame();
            of.ShowDialog();
        }

        /// <summary>
        /// Handler of the CREAM Settings item; on OK the source directory and statistics flag are
        /// always copied, the target and repository paths only when their boxes are enabled.
        /// </summary>
        private void inputDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WorkingDirectories wd = new WorkingDirectories();
            if (wd.ShowDialog() == DialogResult.OK)
            {
                MutationManager.MutationManager.Me.SourceDirectory = wd.input.Text;
                if (wd.target.Enabled)
                {
                    MutationManager.MutationManager.Me.TargetDirectory = wd.target.Text;
                }
                if (wd.tbSvnPath.Enabled)
                {
                    MutationManager.MutationManager.Me.DefaultRepositoryPath = wd.tbSvnPath.Text;
                }
                MutationManager.MutationManager.Me.GenerateAutomaticStatistics = wd.cbStatistics.Checked;
            }
        }

        /// <summary>
        /// Wired to MouseEnter and MouseHover of several lists, group boxes and the form; its body
        /// is empty.
        /// </summary>
        private void MyszkaNad(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shared handler for kompilacja, maxMutCheck, maxMutProg, maxMutNum and generalNumber; the
        /// sender chooses the branch, first as a CheckBox and then as a NumericUpDown.
        /// </summary>
        private void updateGeneralSettings(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            // Compilation is data-bound to CompilationFlag in the constructor, so this branch
            // needs no code.
            if (cb != null && cb == kompilacja)
            {
            }
            else if (cb != null && cb == maxMutCheck)
            {
                if (maxMutCheck.Checked)
                {
                    maxMutNum.Enabled = true;
                    lokalizacja.Enabled = true;
                }
                else
                {
                    maxMutNum.Enabled = false;
                    lokalizacja.Enabled = false;
                }
                // The current number is pushed together with the flag, so the manager holds a
                // valid value even if the spinner was never changed.
                MutationManager.MutationManager.Me.MutantsLimitForEachFileFlag = maxMutCheck.Checked;
                MutationManager.MutationManager.Me.MutantsLimitForEachFileMaxNumber = maxMutNum.Value;
            }
            else if (cb != null && cb == maxMutProg)
            {
                if (maxMutProg.Checked)
                {
                    generalNumber.Enabled = true;
                }
                else
                {
                    generalNumber.Enabled = false;
                }
                // The flag and the current number are sent together, matching the per-file branch
                // above.
                MutationManager.MutationManager.Me.MutantsLimitGeneralFlag = maxMutProg.Checked;
                MutationManager.MutationManager.Me.MutantsLimitGeneralMaxNumber = generalNumber.Value;
            }
            else
            {
                // The NumericUpDown minimum is 1, so the limits sent to the manager are always
                // between 1 and 10000.
                NumericUpDown nd = sender as NumericUpDown;
                if (nd != null && nd == maxMutNum)
                { 
                    MutationManager.MutationManager.Me.MutantsLimitForEachFileMaxNumber = maxMutNum.Value;
                }
                else if (nd != null && nd == generalNumber)
                {
                    MutationManager.MutationManager.Me.MutantsLimitGeneralMaxNumber = generalNumber.Value;
                }

            }
        }
        /// <summary>
        /// Shows NunitFrame and, on OK, stores its nunitPath text as the manager's
        /// MutationToolPath.
        /// </summary>
        private void nunitPath(object sender, EventArgs e)
        {
            NunitFrame nf = new NunitFrame();
            if (nf.ShowDialog() == DialogResult.OK)
            {
                MutationManager.MutationManager.Me.MutationToolPath = nf.nunitPath.Text;
            }
        }

        /// <summary>
        /// Wired to the hidden Run Tests old menu item; its body is empty.
        /// </summary>
        private void runTests(object sender, EventArgs e)
        {
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Program: CREAM 3.0\nAuthors: Jane Doe & John Roe\nJune 2011\t", "About", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        /// <summary>
        /// Process.Start with a web address opens it through the shell's default handler.
        /// </summary>
        private void helpTopicsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://docs.example/CREAM/tutorial3.php");
        }

        /// <summary>
        /// Shows DevenvFrame and, on OK, stores its devenvPath text as the manager's DevenvPath.
        /// </summary>
        private void visualStudio2005PathToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DevenvFrame devenvFrame = new DevenvFrame();
            if (devenvFrame.ShowDialog() == DialogResult.OK)
            {
                MutationManager.MutationManager.Me.DevenvPath = devenvFrame.devenvPath.Text;
            }
        }

        /// <summary>
        /// Handler of Add from repository; the browser object itself is passed to the worker, and
        /// if a repository load is already running, the selection is dropped.
        /// </summary>
        private void btn_add_svn_Click(object sender, EventArgs e)
        {
            RepositoryBrowser repoBrowser = new RepositoryBrowser(false);
            if (repoBrowser.ShowDialog() == DialogResult.OK)
            {
                if (!this.backgroundWorkerLoadProjectFromRepo.IsBusy)
                {
                    toolStripStatusLabelMainOperations.Text = "Loading project...";
                    disableControls();
                    this.backgroundWorkerLoadProjectFromRepo.RunWorkerAsync(repoBrowser);
                }
            }
        }

        private void button2_Click_1(object sender, EventArgs e)
        {
            // This logs an exception with the text "test" each time the statistics window is
            // opened.
            Utilities.LogException(new StackOverflowException("test"));
            DiagnosticFrame df = new DiagnosticFrame();
            df.Show();
        }

        private void GenMutantsFrame_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (MutationManager.MutationManager.Me.GenerateAutomaticStatistics)
            {
                // The file name uses the current time, so each closing writes a new statistics
                // file. The "H" and "s" formats have no leading zeros, so two different times can
                // produce the same name.
                MutationManager.MutationManager.Me.Session.saveToFile(
                    MutationManager.MutationManager.Me.TargetDirectory +
                    "\\statistics" + DateTime.Now.ToString("yyyyMMddHms") + ".csv");
            }
        }

        /// <summary>
        /// Each hypothesis item opens its wizard modally at the default window position and without
        /// a taskbar entry.
        /// </summary>
        private void testH1ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            var wizardTestHipo1 = new TestWizard.TestWizardSheetHipo1()
            {
                StartPosition = FormStartPosition.WindowsDefaultLocation,
                ShowInTaskbar = false
            };
            wizardTestHipo1.ShowDialog();
        }

        private void testH2ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            var wizardTestHipo2 = new TestWizard.TestWizardSheetHipo2()
            {
                StartPosition = FormStartPosition.WindowsDefaultLocation,
                ShowInTaskbar = false
            };
            wizardTestHipo2.ShowDialog();
        }

        private void testH3ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var wizardTestHipo3 = new TestWizard.TestWizardSheetHipo3()
            {
                StartPosition = FormStartPosition.WindowsDefaultLocation,
                ShowInTaskbar = false
            };
            wizardTestHipo3.ShowDialog();
        }

        private void prepareTestingInputDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var wizardTestPrepareData = new TestWizard.TestWizardSheetPrepareData()
            {
                StartPosition = FormStartPosition.WindowsDefaultLocation,
                ShowInTaskbar = false
            };
            wizardTestPrepareData.ShowDialog();
        }

        private void groupBox3_Enter(object sender, EventArgs e)
        {

        }

        private void checkBoxOffutOperators_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            bool check;
            // Checking selects only the five listed operators and clears all others. Unchecking
            // clears every standard operator.
            if (cb.CheckState == CheckState.Unchecked)
                check = false;
            else
                check = true;
            for (int i = 0; i < standardOpers.Items.Count; ++i)
            {
                // Matching uses the item text, which is the operator Name that update added to the
                // list.
                if (standardOpers.Items[i].ToString() == "ABS" ||
                    standardOpers.Items[i].ToString() == "AOR" ||
                    standardOpers.Items[i].ToString() == "LCR" ||
                    standardOpers.Items[i].ToString() == "UOI" ||
                    standardOpers.Items[i].ToString() == "ROR")
                {
                    standardOpers.SetItemChecked(i, check);
                }
                else
                {
                    standardOpers.SetItemChecked(i, false);
                }
            }
        }

        /// <summary>
        /// Opens the repository creator only when the configured SVN executable passes
        /// checkForSvnConfiguration.
        /// </summary>
        private void sVNManagerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!checkForSvnConfiguration())
            {
                MessageBox.Show("Cannot find svn Tool. Check CREAM settings!", 
                    "SVN Repository creator", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                FormSVNReposCreator f = new FormSVNReposCreator();
                f.ShowDialog(this);
            }
        }

        private bool checkForSvnConfiguration()
        {
            FileInfo execFile = new FileInfo(MutationManager.MutationManager.Me.SVNExecFilePath);
            // The check passes only for an existing file named svn.exe, in any letter case.
            if (execFile.Exists == true && execFile.Name.ToUpper() == "SVN.EXE")
                return true;

            return false;
        }

        private void testingDataViewerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                // The viewer is found in the program's folder (a file dialog may have moved the
                // current directory).
                System.Diagnostics.ProcessStartInfo processStartInfo =
                    new System.Diagnostics.ProcessStartInfo(
                            System.IO.Path.Combine(Application.StartupPath, "TestingDataViewer.exe"));

                process.StartInfo = processStartInfo;
                // Process.Start throws when the viewer executable cannot be started, for example
                // when it is missing; the catch below logs it and warns the user.
                process.Start();
            }
            catch(Exception ex)
            {
                Utilities.LogException(ex);
                MessageBox.Show("Error while DataViewer launching", "DataViewer Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void menu_MenuActivate(object sender, EventArgs e)
        {
            // The menu item state is refreshed every time the menu opens, because the item has no
            // binding of its own.
            advancedToolStripMenuItem.Enabled = MutationManager.MutationManager.Me.HasMutatedObject;
        }

        private void backgroundWorkerLoadProject_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // The argument is the FileNames array from the open dialog, so it holds at least
                // one path when the dialog returned OK.
                string[] fileNames = e.Argument as string[];
                // The result names the files that made an object in the manager's list, also when
                // a later one fails, so the UI list stays in step with it.
                List<string> loaded = new List<string>();
                e.Result = loaded;

                foreach (var fileName in fileNames)
                {
                    // Success is judged by list growth: with 2 objects before the call and 3
                    // after, the file name is recorded; if addAction adds nothing, the name is
                    // skipped.
                    int count = MutationManager.MutationManager.Me.MutatedObjectList.Count;
                    MutationManager.MutationManager.Me.addAction(fileName);
                    if (MutationManager.MutationManager.Me.MutatedObjectList.Count > count)
                        loaded.Add(fileName);
                }
            }
            catch(Exception ex)
            {
                Utilities.LogException(ex);
                // This message box is shown from the worker thread, not the UI thread.
                MessageBox.Show("Error while project loading", "Project loading",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork; because DoWork catches every exception, reading
        /// e.Result does not rethrow here.
        /// </summary>
        private void backgroundWorkerLoadProject_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            toolStripStatusLabelMainOperations.Text = "";
            enableControls();

            // Names are added in load order, which matches the order addAction appended objects,
            // so list and MutatedObjectList stay aligned by index.
            List<string> projectsLoaded = e.Result as List<string>;
            if (projectsLoaded != null)
            {
                foreach(var loadedProject in projectsLoaded)
                    files.Items.Add(loadedProject);
            }
        }

        private void backgroundWorkerLoadProjectFromRepo_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // The argument is the RepositoryBrowser from btn_add_svn_Click; its Root,
                // RelativePath, FileName and CurrentRevision describe what to check out.
                RepositoryBrowser browser = e.Argument as RepositoryBrowser;

                string repoPath;
                // A non-empty RelativePath selects a subfolder of the repository; otherwise the
                // repository root itself is used as the folder name.
                if (browser.RelativePath.Length > 0)
                {
                    // For a relative path ending in a separator, the last character is dropped
                    // before the final segment is taken. For example "trunk/App/" becomes
                    // "trunk\App", which yields the folder name "App". A path without a trailing
                    // separator loses its last real character instead.
                    repoPath = browser.RelativePath.Replace("/", "\\").Remove(browser.RelativePath.Length - 1);
                }
                else
                {
                    // Example: a root ending in "/repo" becomes "\repo", and the segment step
                    // below takes "repo" from it.
                    repoPath = browser.Root.Replace("/", "\\");
                }

                // process filename to get its name only
                repoPath = repoPath.Substring(repoPath.LastIndexOf("\\") + 1);

                // generate destination path for files
                string workingCopyPath = MutationManager.MutationManager.Me.RepositoryWorkingCopy + "\\" + repoPath;
                // The same folder name is used under two places, the working copy root and the
                // original code path.
                string destPath = Path.Combine(MutationManager.MutationManager.Me.OriginalCodePath, repoPath);

                // reinitialize working copy directory
                if (Directory.Exists(workingCopyPath))
                {
                    // The working copy and download folders are deleted and recreated. Loading the
                    // same repository folder twice therefore replaces its earlier files instead of
                    // merging with them.
                    Utilities.DeleteDirectory(workingCopyPath);
                }
                // The working copy folder is created empty, ready for the copy made after the
                // checkout.
                Directory.CreateDirectory(workingCopyPath);

                // reinitialize download directory
                if (Directory.Exists(destPath))
                {
                    Utilities.DeleteDirectory(destPath);
                }
                // The checkout target starts empty, so only files from the requested revision end
                // up in it.
                Directory.CreateDirectory(destPath);

                // get source files
                RepositoryManager.instance().checkout(browser.Root + "/" + browser.downloadedDir.Text, destPath, browser.CurrentRevision);

                // set attributes of files
                IOManager.Instance.SetFilesAttributes(new DirectoryInfo(destPath));

                // copy file to working copy
                MutationManager.Utilites.IOUtilities.copyDirectory(destPath, workingCopyPath);

                // set attributes of files
                IOManager.Instance.SetFilesAttributes(new DirectoryInfo(workingCopyPath));

                // add project to list
                if (browser.RelativePath.Length > 0)
                    MutationManager.MutationManager.Me.addAction(
                        destPath + "\\" + browser.FileName, 
                        browser.Root + "/" + browser.RelativePath.Remove(browser.RelativePath.Length - 1),
                        Convert.ToInt32(browser.CurrentRevision),
                        browser.Root);
                else MutationManager.MutationManager.Me.addAction(
                            destPath + "\\" + browser.FileName,
                            browser.Root + "/",
                            Convert.ToInt32(browser.CurrentRevision),
                            browser.Root);

                // Only a non-empty string here counts as success in the completed handler. The
                // list shows the working copy path, not the solution file path.
                e.Result = workingCopyPath;
            }
            catch(Exception ex)
            {
                // Failures are passed back as the result, not thrown. The completed handler treats
                // any result that is not a non-empty string as an error and shows the exception
                // text if there is one.
                e.Result = ex;
            }
        }

        /// <summary>
        /// Runs on the UI thread; a non-empty string result means success, anything else means
        /// failure.
        /// </summary>
        private void backgroundWorkerLoadProjectFromRepo_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            toolStripStatusLabelMainOperations.Text = "";
            // enableControls below runs the same check again, so the enabled state of Start and
            // Advanced ends up based on the updated object list.
            checkButtonAdvancedAndStartEnabled();
            enableControls();

            // An Exception result gives null here and falls into the error branch.
            string workingCopyPath = e.Result as string;
            if (!string.IsNullOrEmpty(workingCopyPath))
            {
                files.Items.Add(workingCopyPath);
            }
            else
            {
                var errorText = new StringBuilder();
                errorText.AppendLine("Error while loading project from repository");
                // A null result, such as from a cancelled worker, still shows the generic message,
                // only without exception text.
                var error = e.Result as Exception;
                if (error != null)
                {
                    Utilities.LogException(error);
                    errorText.AppendLine();
                    errorText.AppendLine(error.Message);
                }
                MessageBox.Show(errorText.ToString(), "Error while project loading",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
