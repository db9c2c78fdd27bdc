namespace TeamEXPRO
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem menuFile;
        private System.Windows.Forms.ToolStripMenuItem MenuWorkspaces;
        private System.Windows.Forms.ToolStripMenuItem MenuCreateWorkspace;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem MenuExit;
        private System.Windows.Forms.ToolStripMenuItem menuTools;
        private System.Windows.Forms.ToolStripMenuItem MenuOptions;
        private System.Windows.Forms.ToolStripMenuItem MenuClearLog;
        private System.Windows.Forms.ToolStripMenuItem menuHelpTop;
        private System.Windows.Forms.ToolStripMenuItem MenuHelp;
        private System.Windows.Forms.SplitContainer splitMain;
        private System.Windows.Forms.SplitContainer splitBrowse;
        private FolderControl folderControl;
        private ListViewEx fileList;
        private System.Windows.Forms.ColumnHeader clmHdrName;
        private System.Windows.Forms.ColumnHeader clmHdrType;
        private System.Windows.Forms.ColumnHeader clmHdrSize;
        private System.Windows.Forms.ColumnHeader clmHdrModified;
        private System.Windows.Forms.ColumnHeader clmHdrCheckedIn;
        private System.Windows.Forms.ImageList fileImages;
        private NodeContextMenuStrip fileContextMenu;
        private LogControl logControl;
        private LegendControl legendControl;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuWorkspaces = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuCreateWorkspace = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTools = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuClearLog = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHelpTop = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.splitMain = new System.Windows.Forms.SplitContainer();
            this.splitBrowse = new System.Windows.Forms.SplitContainer();
            this.folderControl = new TeamEXPRO.FolderControl();
            this.fileList = new TeamEXPRO.ListViewEx();
            this.clmHdrName = new System.Windows.Forms.ColumnHeader();
            this.clmHdrType = new System.Windows.Forms.ColumnHeader();
            this.clmHdrSize = new System.Windows.Forms.ColumnHeader();
            this.clmHdrModified = new System.Windows.Forms.ColumnHeader();
            this.clmHdrCheckedIn = new System.Windows.Forms.ColumnHeader();
            this.fileImages = new System.Windows.Forms.ImageList(this.components);
            this.fileContextMenu = new TeamEXPRO.NodeContextMenuStrip();
            this.logControl = new TeamEXPRO.LogControl();
            this.legendControl = new TeamEXPRO.LegendControl();
            this.mainMenu.SuspendLayout();
            this.splitMain.Panel1.SuspendLayout();
            this.splitMain.Panel2.SuspendLayout();
            this.splitMain.SuspendLayout();
            this.splitBrowse.Panel1.SuspendLayout();
            this.splitBrowse.Panel2.SuspendLayout();
            this.splitBrowse.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuTools,
            this.menuHelpTop});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "MainMenu";
            this.mainMenu.Size = new System.Drawing.Size(1000, 24);
            this.mainMenu.TabIndex = 0;
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuWorkspaces,
            this.MenuCreateWorkspace,
            this.toolStripSeparator1,
            this.MenuExit});
            this.menuFile.Name = "menuFile";
            this.menuFile.Size = new System.Drawing.Size(37, 20);
            this.menuFile.Text = "&File";
            // 
            // MenuWorkspaces
            // 
            this.MenuWorkspaces.Image = global::TeamEXPRO.Properties.Resources.serverpreview16x16;
            this.MenuWorkspaces.Name = "MenuWorkspaces";
            this.MenuWorkspaces.Size = new System.Drawing.Size(180, 22);
            this.MenuWorkspaces.Text = "&Workspaces...";
            this.MenuWorkspaces.Click += new System.EventHandler(this.MenuWorkspacesClick);
            // 
            // MenuCreateWorkspace
            // 
            this.MenuCreateWorkspace.Image = global::TeamEXPRO.Properties.Resources.addworkspace16x16;
            this.MenuCreateWorkspace.Name = "MenuCreateWorkspace";
            this.MenuCreateWorkspace.Size = new System.Drawing.Size(180, 22);
            this.MenuCreateWorkspace.Text = "&Create Workspace...";
            this.MenuCreateWorkspace.Click += new System.EventHandler(this.MenuCreateWorkspaceClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // MenuExit
            // 
            this.MenuExit.Name = "MenuExit";
            this.MenuExit.Size = new System.Drawing.Size(180, 22);
            this.MenuExit.Text = "E&xit";
            this.MenuExit.Click += new System.EventHandler(this.MenuExitClick);
            // 
            // menuTools
            // 
            this.menuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuOptions,
            this.MenuClearLog});
            this.menuTools.Name = "menuTools";
            this.menuTools.Size = new System.Drawing.Size(46, 20);
            this.menuTools.Text = "&Tools";
            // 
            // MenuOptions
            // 
            this.MenuOptions.Image = global::TeamEXPRO.Properties.Resources.generalsettings16x16;
            this.MenuOptions.Name = "MenuOptions";
            this.MenuOptions.Size = new System.Drawing.Size(180, 22);
            this.MenuOptions.Text = "&Options...";
            this.MenuOptions.Click += new System.EventHandler(this.MenuOptionsClick);
            // 
            // MenuClearLog
            // 
            this.MenuClearLog.Image = global::TeamEXPRO.Properties.Resources.delete16x16;
            this.MenuClearLog.Name = "MenuClearLog";
            this.MenuClearLog.Size = new System.Drawing.Size(180, 22);
            this.MenuClearLog.Text = "&Clear Log";
            this.MenuClearLog.Click += new System.EventHandler(this.MenuClearLogClick);
            // 
            // menuHelpTop
            // 
            this.menuHelpTop.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuHelp});
            this.menuHelpTop.Name = "menuHelpTop";
            this.menuHelpTop.Size = new System.Drawing.Size(44, 20);
            this.menuHelpTop.Text = "&Help";
            // 
            // MenuHelp
            // 
            this.MenuHelp.Image = global::TeamEXPRO.Properties.Resources.help16x16;
            this.MenuHelp.Name = "MenuHelp";
            this.MenuHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.MenuHelp.Size = new System.Drawing.Size(180, 22);
            this.MenuHelp.Text = "&Help";
            this.MenuHelp.Click += new System.EventHandler(this.MenuHelpClick);
            // 
            // splitMain
            // 
            this.splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMain.Location = new System.Drawing.Point(0, 24);
            this.splitMain.Name = "splitMain";
            this.splitMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitMain.Panel1
            // 
            this.splitMain.Panel1.Controls.Add(this.splitBrowse);
            // 
            // splitMain.Panel2
            // 
            this.splitMain.Panel2.Controls.Add(this.logControl);
            this.splitMain.Size = new System.Drawing.Size(1000, 651);
            this.splitMain.SplitterDistance = 460;
            this.splitMain.TabIndex = 1;
            // 
            // splitBrowse
            // 
            this.splitBrowse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitBrowse.Location = new System.Drawing.Point(0, 0);
            this.splitBrowse.Name = "splitBrowse";
            // 
            // splitBrowse.Panel1
            // 
            this.splitBrowse.Panel1.Controls.Add(this.folderControl);
            // 
            // splitBrowse.Panel2
            // 
            this.splitBrowse.Panel2.Controls.Add(this.fileList);
            this.splitBrowse.Size = new System.Drawing.Size(1000, 460);
            this.splitBrowse.SplitterDistance = 300;
            this.splitBrowse.TabIndex = 0;
            // 
            // folderControl
            // 
            this.folderControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.folderControl.LocalWorkspace = null;
            this.folderControl.Location = new System.Drawing.Point(0, 0);
            this.folderControl.LoggingControl = this.logControl;
            this.folderControl.Name = "FolderControl";
            this.folderControl.Size = new System.Drawing.Size(300, 460);
            this.folderControl.TabIndex = 0;
            this.folderControl.NodeClick += new TeamEXPRO.FolderControl.OnNodeClick(this.FolderControlNodeClick);
            this.folderControl.UnloadingWorkspace += new TeamEXPRO.FolderControl.OnUnloadingWorkspace(this.FolderControlUnloadingWorkspace);
            // 
            // fileList
            // 
            this.fileList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmHdrName,
            this.clmHdrType,
            this.clmHdrSize,
            this.clmHdrModified,
            this.clmHdrCheckedIn});
            this.fileList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileList.FullRowSelect = true;
            this.fileList.HideSelection = false;
            this.fileList.Location = new System.Drawing.Point(0, 0);
            this.fileList.Name = "FileList";
            this.fileList.Size = new System.Drawing.Size(696, 460);
            this.fileList.SmallImageList = this.fileImages;
            this.fileList.TabIndex = 0;
            this.fileList.UseCompatibleStateImageBehavior = false;
            this.fileList.View = System.Windows.Forms.View.Details;
            this.fileList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.FileListColumnClick);
            this.fileList.DoubleClick += new System.EventHandler(this.FileListDoubleClick);
            this.fileList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FileListMouseUp);
            // 
            // clmHdrName
            // 
            this.clmHdrName.Text = "Name";
            this.clmHdrName.Width = 220;
            // 
            // clmHdrType
            // 
            this.clmHdrType.Text = "Type";
            this.clmHdrType.Width = 100;
            // 
            // clmHdrSize
            // 
            this.clmHdrSize.Text = "Size";
            this.clmHdrSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.clmHdrSize.Width = 80;
            // 
            // clmHdrModified
            // 
            this.clmHdrModified.Text = "Modified";
            this.clmHdrModified.Width = 140;
            // 
            // clmHdrCheckedIn
            // 
            this.clmHdrCheckedIn.Text = "Checked In";
            this.clmHdrCheckedIn.Width = 140;
            // 
            // fileImages
            // 
            this.fileImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.fileImages.ImageSize = new System.Drawing.Size(16, 16);
            this.fileImages.TransparentColor = System.Drawing.Color.Transparent;
            this.fileImages.Images.Add("sccopenfolder16x16.ico", global::TeamEXPRO.Properties.Resources.sccclosedfolder16x16);
            this.fileImages.Images.Add("sccclosedfolder16x16.ico", global::TeamEXPRO.Properties.Resources.sccclosedfolder16x16);
            this.fileImages.Images.Add("deletedfile16x16.ico", global::TeamEXPRO.Properties.Resources.delete16x16);
            this.fileImages.Images.Add("file16x16.ico", global::TeamEXPRO.Properties.Resources.file16x16);
            this.fileImages.Images.Add("filecheckedout16x16.ico", global::TeamEXPRO.Properties.Resources.filecheckedout16x16);
            this.fileImages.Images.Add("fileimport16x16.ico", global::TeamEXPRO.Properties.Resources.fileimport16x16);
            this.fileImages.Images.Add("filemissing16x16.ico", global::TeamEXPRO.Properties.Resources.filemissing16x16);
            this.fileImages.Images.Add("foldermissing16x16.ico", global::TeamEXPRO.Properties.Resources.foldermissing16x16);
            this.fileImages.Images.Add("localclosedfolder16x16.ico", global::TeamEXPRO.Properties.Resources.sccclosedfolder16x16);
            this.fileImages.Images.Add("localopenfolder16x16.ico", global::TeamEXPRO.Properties.Resources.sccclosedfolder16x16);
            this.fileImages.Images.Add("createnewfolder16x16.ico", global::TeamEXPRO.Properties.Resources.createnewfolder16x16);
            this.fileImages.Images.Add("pendingchanges16x16.ico", global::TeamEXPRO.Properties.Resources.checkin16x16);
            this.fileImages.Images.Add("sccfiles16x16.ico", global::TeamEXPRO.Properties.Resources.sccclosedfolder16x16);
            this.fileImages.Images.Add("root16x16.ico", global::TeamEXPRO.Properties.Resources.serverpreview16x16);
            this.fileImages.Images.Add("unloadworkspace16x16.ico", global::TeamEXPRO.Properties.Resources.unloadworkspace16x16);
            this.fileImages.Images.Add("loadworkspace16x16.ico", global::TeamEXPRO.Properties.Resources.loadworkspace16x16);
            // 
            // fileContextMenu
            // 
            this.fileContextMenu.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.fileContextMenu.ItemNodeList = null;
            this.fileContextMenu.Name = "FileContextMenu";
            this.fileContextMenu.Workspace = null;
            this.fileContextMenu.RefreshItem += new TeamEXPRO.NodeContextMenuStrip.OnRefreshItem(this.FileContextMenuRefreshItem);
            this.fileContextMenu.RefreshContents += new TeamEXPRO.NodeContextMenuStrip.OnRefreshContents(this.FileContextMenuRefreshContents);
            // 
            // logControl
            // 
            this.logControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logControl.Location = new System.Drawing.Point(0, 0);
            this.logControl.Name = "LogControl";
            this.logControl.Size = new System.Drawing.Size(1000, 187);
            this.logControl.TabIndex = 0;
            // 
            // legendControl
            // 
            this.legendControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.legendControl.Location = new System.Drawing.Point(0, 675);
            this.legendControl.Name = "LegendControl";
            this.legendControl.Size = new System.Drawing.Size(1000, 25);
            this.legendControl.TabIndex = 2;
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.splitMain);
            this.Controls.Add(this.legendControl);
            this.Controls.Add(this.mainMenu);
            this.MainMenuStrip = this.mainMenu;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Team EXPRO";
            this.Load += new System.EventHandler(this.MainFormLoad);
            this.Shown += new System.EventHandler(this.MainFormShown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainFormClosed);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.splitMain.Panel1.ResumeLayout(false);
            this.splitMain.Panel2.ResumeLayout(false);
            this.splitMain.ResumeLayout(false);
            this.splitBrowse.Panel1.ResumeLayout(false);
            this.splitBrowse.Panel2.ResumeLayout(false);
            this.splitBrowse.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
