/*
 * A right-click menu for source-control tree nodes that acts on whatever items the host has placed
 * in ItemNodeList. Each time the menu opens, GetNodesState scans that list and enables or disables
 * each menu entry. Each click handler then calls a public Command method (or works inline) to run
 * the operation on every listed item, often behind a confirmation dialog. Afterwards it raises
 * RefreshItem or RefreshContents so the host can redraw. Workspace load/unload and new-folder
 * requests are not carried out here; they are forwarded to the host through events. The host must
 * set ItemNodeList before the menu opens or a command is called, because most commands index or
 * iterate it without a null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.TeamFoundation.VersionControl.Client;

using TeamEXPRO.Dialogs;
using TeamEXPRO.Properties;

namespace TeamEXPRO
{
    public class NodeContextMenuStrip : ContextMenuStrip
    {
        public delegate void OnUnloadingWorkspace(object sender, EventArgs e);

        public delegate void OnLoadWorkspace(object sender, NodeClickEventArgs e);

        public delegate void OnRefreshItem(SourceControlItem item, ActionType action);

        public delegate void OnRefreshContents();

        public delegate void OnCreatingFolder();

        private IContainer components;

        /// <summary>
        /// The current selection. Every command and the Opening handler read it, and only code
        /// outside this class sets it.
        /// </summary>
        public List<SourceControlItem> ItemNodeList { get; set; }

        public Workspace Workspace { get; set; }

        public event OnUnloadingWorkspace UnloadingWorkspace;
        public event OnLoadWorkspace LoadWorkspace;
        public event OnRefreshItem RefreshItem;
        public event OnRefreshContents RefreshContents;

        public NodeContextMenuStrip()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The dialog is built from the first item only, and its Recursive and UserFolder choices
        /// are then applied to every item, so the list must be non-empty. All downloads finish
        /// before any RefreshItem is raised, and then one GetLatest notification goes out per item.
        /// </summary>
        public void CommandGetLatest()
        {
            GetLatestForm dlg = new GetLatestForm(ItemNodeList[0]);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                foreach (SourceControlItem itemNode in ItemNodeList)
                {
                    itemNode.GetLatest(dlg.Recursive, dlg.UserFolder, false);
                }

                foreach (SourceControlItem itemNode in ItemNodeList)
                {
                    if(RefreshItem!=null )
                        RefreshItem(itemNode, ActionType.GetLatest);
                }


            }
            // Reached on both the OK and the cancel path.
            dlg.Dispose();
        }

        private void GetLatestClick(object sender, EventArgs e)
        {
            CommandGetLatest();
        }

        /// <summary>
        /// Checks out each item without a dialog and then raises one RefreshContents for the whole
        /// list. An empty list still raises the refresh.
        /// </summary>
        public void CommandCheckOut()
        {
            foreach (SourceControlItem itemNode in ItemNodeList)
            {
                itemNode.CheckOut();
            }

            if (RefreshContents != null)
                RefreshContents();
        }

        private void CheckOutClick(object sender, EventArgs e)
        {
            CommandCheckOut();
        }

        /// <summary>
        /// Does nothing for an empty list. The workspace comes from the first item, and the whole
        /// list goes to it in one CheckIn call together with the four comments from the dialog.
        /// </summary>
        public void CommandCheckIn()
        {
            if (ItemNodeList.Count > 0)
            {
                SourceControlWorkspace workspace = ItemNodeList[0].Workspace;
                CheckInForm dlg = new CheckInForm(workspace);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    workspace.CheckIn(ItemNodeList, dlg.Comment, dlg.CodeReviewerComment,
                        dlg.PerformanceReviewerComment, dlg.SecurityReviewerComment);

                    if (RefreshContents != null)
                        RefreshContents();
                }
                dlg.Dispose();
            }
        }

        private void CheckInClick(object sender, EventArgs e)
        {
            CommandCheckIn();
        }

        /// <summary>
        /// The dialog's DeleteServer and DeleteLocal flags are independent. For example, with both
        /// set, each non-null item loses its server copy first and then its local copy; with
        /// neither set, nothing is deleted but the refresh still fires.
        /// </summary>
        public void CommandDeleteItems()
        {
            if (ItemNodeList.Count > 0)
            {
                DeleteForm dlg = new DeleteForm();
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    foreach (SourceControlItem itemNode in ItemNodeList.Where(itemNode => itemNode != null))
                    {
                        if (dlg.DeleteServer)
                            itemNode.DeleteServerCopy();
                        if (dlg.DeleteLocal)
                            itemNode.DeleteLocalCopy();
                    }

                    if (RefreshContents != null)
                        RefreshContents();
                }
                dlg.Dispose();
            }
        }

        private void DeleteItemClick(object sender, EventArgs e)
        {
            CommandDeleteItems();
        }

        public event OnCreatingFolder CreatingFolder;

        /// <summary>
        /// Only raises CreatingFolder for the host to handle; nothing is created here.
        /// </summary>
        private void CreateNewFolderClick(object sender, EventArgs e)
        {
            if (CreatingFolder != null)
                CreatingFolder();
        }

        public void CommandUndo()
        {
        }

        public void CommandCreateNewFolder()
        {
        }

        /// <summary>
        /// nonImportableExist is true when any item is not a LocalItem or already has a pending
        /// change, and the dialog receives that flag. The Aggregate below uses the
        /// non-short-circuiting &amp;, so Import runs on every item even after one fails. For
        /// example, results true, false, true give false, and no refresh is raised.
        /// </summary>
        public void CommandImportItems()
        {
            if (ItemNodeList != null && ItemNodeList.Count > 0)
            {
                SourceControlWorkspace workspace = ItemNodeList[0].Workspace;
                bool nonImportableExist = ItemNodeList.Any(itemNode => !(itemNode is LocalItem) || itemNode.PendingChange != null);
                var dlg = new ImportForm(workspace, nonImportableExist);

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    bool allItemsImported = ItemNodeList.Aggregate(true, (current, itemNode) =>
                            current & itemNode.Import(dlg.Comment, dlg.Recursive));

                    if (allItemsImported && RefreshContents != null)
                        RefreshContents();
                }
                dlg.Dispose();
            }
        }

        private void ImportItemClick(object sender, EventArgs e)
        {
            CommandImportItems();
        }

        /// <summary>
        /// ContextMenuStrip.Opening event handler: Determines which menu items should be enabled
        /// based on the state of "this.ItemNodeList".
        /// </summary>

        private void NodeContextMenuStripOpening(object sender, CancelEventArgs e)
        {
            // Recomputed on every opening so the enabled entries follow the current selection.
            // ShowProperties is never set here and keeps its designer default.
            NodesState s = GetNodesState(ItemNodeList);

            GetLatest.Enabled = s.CanGetLatest;
            CheckIn.Enabled = s.CanCheckIn;
            CheckOut.Enabled = s.CanCheckOut;
            DeleteItem.Enabled = s.CanDelete;
            ViewHistory.Enabled = s.CanViewHistory;
            LoadTheWorkspace.Enabled = s.CanLoadWorkspace;
            DeleteWorkspace.Enabled = s.CanUnloadWorkspace;
            CreateNewFolder.Enabled = s.CanCreateNewFolder;
            ImportItem.Enabled = s.CanImportItem;
            ViewFile.Enabled = s.CanViewFile;
            Undo.Enabled = s.CanUndo;
        }

        /// <summary>
        /// Plain flags that all default to false, so an empty or null selection disables every
        /// entry this class controls.
        /// </summary>
        public class NodesState
        {
            public bool CanGetLatest;
            public bool CanCheckIn;
            public bool CanCheckOut;
            public bool CanDelete;
            public bool CanViewHistory;
            public bool CanLoadWorkspace;
            public bool CanUnloadWorkspace;
            public bool CanCreateNewFolder;
            public bool CanImportItem;
            public bool CanViewFile;
            public bool CanUndo;
        }

        /// <summary>
        /// For a root first item, only the two workspace flags are set and the rest of the list is
        /// ignored; Connect is allowed only while that server is disconnected. Otherwise every flag
        /// but import starts true, and any item can clear it, so the result holds only what the
        /// whole selection allows.
        /// </summary>
        public static NodesState GetNodesState(List<SourceControlItem> itemNodeList)
        {
            NodesState s = new NodesState();
            if (itemNodeList == null || itemNodeList.Count == 0)
                return s;

            if (itemNodeList[0].IsRoot == true)
            {
                s.CanUnloadWorkspace = true;
                s.CanLoadWorkspace = (itemNodeList[0].Server.IsConnected == false);
                return s;
            }

            bool canGetLatest = true;
            bool canCheckIn = true;
            bool canCheckOut = true;
            bool canDelete = true;
            // canImportItem starts false, and each LocalItem sets it either way, so the last
            // LocalItem in the list decides it. For example, [local with pending change, local
            // without] gives true, and the reverse order gives false.
            bool canImportItem = false;
            bool canViewFile = true;
            bool canViewHistory = true;
            bool canUndo = true;
            bool canCreateNewFolder = true;

            foreach (SourceControlItem itemNode in itemNodeList)
            {
                // A TFS node with no pending change and no backing Item blocks get-latest,
                // check-in and check-out.
                if ((itemNode is TfsSourceControlItem) && itemNode.PendingChange == null &&
                    (((TfsSourceControlItem) itemNode).Item == null))
                {
                    canGetLatest = false;
                    canCheckIn = false;
                    canCheckOut = false;
                }

                // Local items never allow check-out, get-latest or history. A local item without a
                // pending change allows import but blocks check-in.
                if (itemNode is LocalItem)
                {
                    canCheckOut = false;
                    canGetLatest = false;
                    canViewHistory = false;

                    if (itemNode.PendingChange != null)
                        canImportItem = false;
                    else
                    {
                        canCheckIn = false;
                        canImportItem = true;
                    }
                }

                // Any folder blocks View and View History, and any file blocks New Folder, so a
                // mixed selection disables all three.
                if (itemNode.ItemType == SourceControlItemType.Folder)
                {
                    canViewFile = false;
                    canViewHistory = false;
                }
                else
                    canCreateNewFolder = false;

                // One item without a pending change is enough to block check-in and undo for the
                // whole selection.
                if (itemNode.PendingChange == null)
                {
                    canCheckIn = false;
                    canUndo = false;
                }

                //
                // You cannot delete an item with a pending change.
                //

                if ((itemNode is TfsSourceControlItem) && itemNode.PendingChange != null)
                    canDelete = false;

                //
                // You cannot check out an item with a pending change.
                //

                if (itemNode.PendingChange != null)
                    canCheckOut = false;
            }

            s.CanGetLatest = canGetLatest;
            s.CanCheckIn = canCheckIn;
            s.CanCheckOut = canCheckOut;
            s.CanDelete = canDelete;
            s.CanImportItem = canImportItem;
            s.CanViewFile = canViewFile;
            s.CanViewHistory = canViewHistory;
            s.CanUndo = canUndo;
            s.CanCreateNewFolder = canCreateNewFolder;

            return s;
        }

        /// <summary>
        /// The sender is this menu and no item is passed, so the host decides which workspace is
        /// meant.
        /// </summary>
        private void UnloadWorkspaceClick(object sender, EventArgs e)
        {
            if (UnloadingWorkspace != null)
                UnloadingWorkspace(this, new EventArgs());
        }

        /// <summary>
        /// Raised only when exactly one item is selected; that item is passed to the host.
        /// </summary>
        private void LoadWorkspaceClick(object sender, EventArgs e)
        {
            if (LoadWorkspace != null && ItemNodeList.Count == 1)
                LoadWorkspace(this, new NodeClickEventArgs(ItemNodeList[0]));
        }

        /// <summary>
        /// Shows one modal history dialog per item in turn, disposing each before the next opens,
        /// then refreshes once after all of them.
        /// </summary>
        public void CommandViewHistory()
        {
            foreach (SourceControlItem item in ItemNodeList)
            {
                using (var dlg = new ViewHistoryForm(item))
                    dlg.ShowDialog();
            }
            if (RefreshContents != null)
                RefreshContents();
        }

        private void ViewHistoryClick(object sender, EventArgs e)
        {
            CommandViewHistory();
        }

        /// <summary>
        /// Opens each item in the program registered for it. No refresh follows.
        /// </summary>
        public void CommandViewFile()
        {
            foreach (SourceControlItem itemNode in ItemNodeList)
            {
                itemNode.ViewInRegisteredProgram();
            }
        }

        private void ViewFileClick(object sender, EventArgs e)
        {
            CommandViewFile();
        }

        /// <summary>
        /// Undoes each item's pending change and then refreshes once.
        /// </summary>
        private void Undo_Click(object sender, EventArgs e)
        {
            foreach (SourceControlItem itemNode in ItemNodeList)
            {
                itemNode.Undo();
            }

            if (RefreshContents != null)
                RefreshContents();
        }

        private void ShowPropertiesClick(object sender, EventArgs e)
        {
            foreach(SourceControlItem itemNode in ItemNodeList)
                itemNode.ShowProperties();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>

        protected override void Dispose(bool disposing)
        {
            // Standard dispose pattern: owned components are released only on an explicit Dispose,
            // not during finalization.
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
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.LoadTheWorkspace = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteWorkspace = new System.Windows.Forms.ToolStripMenuItem();
            this.ViewFile = new System.Windows.Forms.ToolStripMenuItem();
            this.GetLatest = new System.Windows.Forms.ToolStripMenuItem();
            this.ViewHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.ImportItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CheckOut = new System.Windows.Forms.ToolStripMenuItem();
            this.CheckIn = new System.Windows.Forms.ToolStripMenuItem();
            this.Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.CreateNewFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.SuspendLayout();
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(186, 6);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(186, 6);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(186, 6);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(186, 6);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(186, 6);
            // 
            // LoadTheWorkspace
            // 
            this.LoadTheWorkspace.Image = global::TeamEXPRO.Properties.Resources.loadworkspace16x16;
            this.LoadTheWorkspace.Name = "LoadTheWorkspace";
            this.LoadTheWorkspace.Size = new System.Drawing.Size(189, 22);
            this.LoadTheWorkspace.Text = "&Connect Workspace...";
            this.LoadTheWorkspace.Click += new System.EventHandler(this.LoadWorkspaceClick);
            // 
            // DeleteWorkspace
            // 
            this.DeleteWorkspace.Image = global::TeamEXPRO.Properties.Resources.unloadworkspace16x16;
            this.DeleteWorkspace.Name = "DeleteWorkspace";
            this.DeleteWorkspace.Size = new System.Drawing.Size(189, 22);
            this.DeleteWorkspace.Text = "&Delete Workspace...";
            this.DeleteWorkspace.Click += new System.EventHandler(this.UnloadWorkspaceClick);
            // 
            // ViewFile
            // 
            this.ViewFile.Image = global::TeamEXPRO.Properties.Resources.viewfile16x16;
            this.ViewFile.Name = "ViewFile";
            this.ViewFile.Size = new System.Drawing.Size(189, 22);
            this.ViewFile.Text = "&View...";
            this.ViewFile.Click += new System.EventHandler(this.ViewFileClick);
            // 
            // GetLatest
            // 
            this.GetLatest.Image = global::TeamEXPRO.Properties.Resources.getlatest16x16;
            this.GetLatest.Name = "GetLatest";
            this.GetLatest.Size = new System.Drawing.Size(189, 22);
            this.GetLatest.Text = "&Get Latest...";
            this.GetLatest.Click += new System.EventHandler(this.GetLatestClick);
            // 
            // ViewHistory
            // 
            this.ViewHistory.Image = global::TeamEXPRO.Properties.Resources.viewhistory16x16;
            this.ViewHistory.Name = "ViewHistory";
            this.ViewHistory.Size = new System.Drawing.Size(189, 22);
            this.ViewHistory.Text = "&View History...";
            this.ViewHistory.Click += new System.EventHandler(this.ViewHistoryClick);
            // 
            // ImportItem
            // 
            this.ImportItem.Image = global::TeamEXPRO.Properties.Resources.import16x16;
            this.ImportItem.Name = "ImportItem";
            this.ImportItem.Size = new System.Drawing.Size(189, 22);
            this.ImportItem.Text = "&Import...";
            this.ImportItem.Click += new System.EventHandler(this.ImportItemClick);
            // 
            // CheckOut
            // 
            this.CheckOut.Image = global::TeamEXPRO.Properties.Resources.checkout16x16;
            this.CheckOut.Name = "CheckOut";
            this.CheckOut.Size = new System.Drawing.Size(189, 22);
            this.CheckOut.Text = "&Check Out...";
            this.CheckOut.Click += new System.EventHandler(this.CheckOutClick);
            // 
            // CheckIn
            // 
            this.CheckIn.Image = global::TeamEXPRO.Properties.Resources.checkin16x16;
            this.CheckIn.Name = "CheckIn";
            this.CheckIn.Size = new System.Drawing.Size(189, 22);
            this.CheckIn.Text = "Check &In...";
            this.CheckIn.Click += new System.EventHandler(this.CheckInClick);
            // 
            // Undo
            // 
            this.Undo.Image = global::TeamEXPRO.Properties.Resources.undo16x16;
            this.Undo.Name = "Undo";
            this.Undo.Size = new System.Drawing.Size(189, 22);
            this.Undo.Text = "&Undo";
            this.Undo.Click += new System.EventHandler(this.Undo_Click);
            // 
            // CreateNewFolder
            // 
            this.CreateNewFolder.Image = global::TeamEXPRO.Properties.Resources.createnewfolder16x16;
            this.CreateNewFolder.Name = "CreateNewFolder";
            this.CreateNewFolder.Size = new System.Drawing.Size(189, 22);
            this.CreateNewFolder.Text = "&New Folder...";
            this.CreateNewFolder.Click += new System.EventHandler(this.CreateNewFolderClick);
            // 
            // DeleteItem
            // 
            this.DeleteItem.Image = global::TeamEXPRO.Properties.Resources.delete16x16;
            this.DeleteItem.Name = "DeleteItem";
            this.DeleteItem.Size = new System.Drawing.Size(189, 22);
            this.DeleteItem.Text = "&Delete...";
            this.DeleteItem.Click += new System.EventHandler(this.DeleteItemClick);
            // 
            // ShowProperties
            // 
            this.ShowProperties.Image = global::TeamEXPRO.Properties.Resources.properties16x16;
            this.ShowProperties.Name = "ShowProperties";
            this.ShowProperties.Size = new System.Drawing.Size(189, 22);
            this.ShowProperties.Text = "Properties";
            this.ShowProperties.Click += new System.EventHandler(this.ShowPropertiesClick);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 6);
            // 
            // NodeContextMenuStrip
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LoadTheWorkspace,
            this.DeleteWorkspace,
            this.toolStripSeparator4,
            this.ViewFile,
            this.toolStripSeparator5,
            this.GetLatest,
            this.ViewHistory,
            this.toolStripSeparator1,
            this.ImportItem,
            this.CheckOut,
            this.CheckIn,
            this.Undo,
            this.toolStripSeparator2,
            this.CreateNewFolder,
            this.toolStripSeparator3,
            this.DeleteItem,
            this.toolStripSeparator6,
            this.ShowProperties});
            this.Size = new System.Drawing.Size(190, 298);
            this.Opening += new System.ComponentModel.CancelEventHandler(this.NodeContextMenuStripOpening);
            this.ResumeLayout(false);

        }

        #endregion

        private ToolStripMenuItem GetLatest;
        private ToolStripMenuItem CheckOut;
        private ToolStripMenuItem CheckIn;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem DeleteItem;
        private ToolStripMenuItem CreateNewFolder;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem ImportItem;
        private ToolStripMenuItem ViewHistory;
        /// <summary>
        /// Labelled "Delete Workspace..." but wired to UnloadWorkspaceClick and enabled by
        /// CanUnloadWorkspace.
        /// </summary>
        private ToolStripMenuItem DeleteWorkspace;
        private ToolStripSeparator toolStripSeparator4;
        /// <summary>
        /// Labelled "Connect Workspace..." and enabled only while the root's server is
        /// disconnected.
        /// </summary>
        private ToolStripMenuItem LoadTheWorkspace;
        private ToolStripMenuItem ViewFile;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem Undo;
        private ToolStripMenuItem ShowProperties;
        private ToolStripSeparator toolStripSeparator6;
    }
}
