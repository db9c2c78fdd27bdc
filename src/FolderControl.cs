/*
 * Shows source-control workspaces as a tree. Each server gets a root node with "Pending Changes"
 * and "Workspace" children, its server folders below, and folders found only on disk beside them.
 * _nodeList indexes items by lowercased server path and ties the pieces together:
 * PopulateRootItems and AddLocalDirectory fill it, and parent lookup, selection and the folder
 * watchers read it. Loading a workspace runs in order: connect the server, open its default
 * workspace, read pending changes, set up a FileSystemWatcher for the server, rebuild its nodes,
 * then scan the disk. Selecting a node and the menu's refresh both raise NodeClick, and the public
 * commands are passed to the context menu strip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Ribbon;
namespace TeamEXPRO
{
    public class FolderControl : UserControl, ISCCNavigator
    {
        #region Private Variables

        /// <summary>
        /// Keys are lowercased on every add and lookup, so "$/Proj" and "$/proj" share one entry.
        /// PopulateRootItems adds items that have a non-empty server path, and AddLocalDirectory
        /// adds every folder it creates; GetLocalDirectories adds none of its items.
        /// </summary>
        private readonly Dictionary<string, SourceControlItem> _nodeList = new Dictionary<string, SourceControlItem>();
        /// <summary>
        /// One watcher per server. It is created on the server's first load, pointed at a new path
        /// on later loads, and disposed with the control.
        /// </summary>
        private readonly Dictionary<SourceControlServer,FileSystemWatcher> _fileSystemWatchers = new Dictionary<SourceControlServer, FileSystemWatcher>();
        /// <summary>
        /// Pending changes of the most recently loaded workspace, replaced on each load;
        /// GetLocalDirectories compares folder paths against them.
        /// </summary>
        private List<SourceControlPendingChange> _pendingChangeList;

        private IContainer components;
        private TreeViewEx treeView1;
        private ImageList imageList1;
        private NodeContextMenuStrip nodeContextMenuStrip1;

        #endregion

        #region Constructors and Destructors

        public FolderControl()
        {
            InitializeComponent();
       
            nodeContextMenuStrip1.UnloadingWorkspace += NodeContextMenuStrip1UnloadingWorkspace;
            nodeContextMenuStrip1.CreatingFolder += NodeContextMenuStrip1CreatingFolder;
            nodeContextMenuStrip1.LoadWorkspace += NodeContextMenuStrip1LoadWorkspace;
            // RefreshItem's arguments are dropped, so both refresh events end in the same
            // NodeClick for the selected node.
            nodeContextMenuStrip1.RefreshItem += (item, action) => NodeContextMenuStrip1RefreshContents();
            nodeContextMenuStrip1.RefreshContents += NodeContextMenuStrip1RefreshContents;
        }

        /// <summary>
        /// Designer components are disposed first, then each server's watcher, and only when
        /// disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                foreach (var watcher in _fileSystemWatchers.Values)
                    watcher.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Public Properties

        public LogControl LoggingControl { get; set; }


        #endregion

        #region Public Members

        /// <summary>
        /// Loads the workspace of the selected item through the same handler as the menu's load
        /// command. SelectedNodes is null when nothing is selected, so the checks stop there.
        /// </summary>
        public void Connect()
        {
            var selectedNodes = SelectedNodes;
            if(selectedNodes == null)return;
            if (selectedNodes.Count == 0) return;
            var item = SelectedNodes[0];
            if (item == null) return;

            NodeContextMenuStrip1LoadWorkspace(this,new NodeClickEventArgs(item));
        }

        public void Disconnect()
        {
        }

        public void Undo()
        {
        }

        public void UpdateGui()
        {
           
        }

        /// <summary>
        /// True only for a root node whose server is not yet connected. SelectedNodes is either
        /// null or a one-item list, so after the null check nodes[0] exists.
        /// </summary>
        public bool CanConnectWorkspace
        {
            get
            {
                var nodes = SelectedNodes;
                if (nodes == null) return false;
                var node = nodes[0];
                if (!node.IsRoot) return false;
                return !node.Server.IsConnected;
            }
        }

        public bool CanDisconnectWorkspace
        {
            get
            {
                return false;
            }

        }

        /// <summary>
        /// These commands are forwarded to the context menu strip, which runs them.
        /// </summary>
        public void GetLatest()
        {
            nodeContextMenuStrip1.CommandGetLatest();
        }

        public void CheckOut()
        {
            nodeContextMenuStrip1.CommandCheckOut();
        }

        public void CheckIn()
        {
            nodeContextMenuStrip1.CommandCheckIn();
        }

        public void ViewHistory()
        {
            nodeContextMenuStrip1.CommandViewHistory();
        }

        public void CreateNewFolder()
        {

        }

        public void ImportItem()
        {

        }

        public void DeleteItem()
        {

        }

        #endregion

        #region Private Members

        /// <summary>
        /// Picks the first free name "New Folder N", counting from 1. If "New Folder 1" and "New
        /// Folder 2" exist, index ends at 3. It then creates the folder, shows it and opens its
        /// label for editing.
        /// </summary>
        private void NodeContextMenuStrip1CreatingFolder()
        {
            var selectedNodes = SelectedNodes;
            if(selectedNodes == null)return;
            var node = selectedNodes[0];
            var index = 1;
            while (Directory.Exists(Path.Combine(node.FullLocalPath, "New Folder " + index)))
            {
                index++;
            }
        
            // This server's watcher, if it has one, is paused so the folder created below does not
            // also reach WatcherCreated, which would add a second node for it.
            FileSystemWatcher fsw;
            if (_fileSystemWatchers.TryGetValue(node.Server, out fsw))
                fsw.EnableRaisingEvents = false;

            var item = node.CreateFolder("New Folder " + index);
            if (item != null)
            {
                // The node goes under the parent's own Node, and the new item is not added to
                // _nodeList.
                item.Node = node.Node.Nodes.Add(item.LocalFileNameOnly);
                node.Node.Expand();
                item.Node.EnsureVisible();
                treeView1.SelectedNode = item.Node;
                item.Node.ImageKey = item.Node.SelectedImageKey = "localclosedfolder16x16.ico";
                item.Node.Tag = item;
                // Starting the edit lets the user name the folder at once; AfterLabelEdit then
                // moves the directory on disk.
                item.Node.BeginEdit();
            }


            // fsw is null when the server had no watcher. Otherwise it is re-enabled whether or
            // not CreateFolder returned an item.
            if (fsw != null)
                fsw.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Hands the menu's refresh on as a click on the selected node, so the view reloads it.
        /// </summary>
        private void NodeContextMenuStrip1RefreshContents()
        {
            if (treeView1.SelectedNode != null && NodeClick != null)
                NodeClick(this, new NodeClickEventArgs((SourceControlItem)treeView1.SelectedNode.Tag));
        }

        #endregion

        #region Events
        /// <summary>
        /// Raised with the server just before it connects.
        /// </summary>
        public delegate void OnConnectingToWorkspace(SourceControlServer server);
        public event OnConnectingToWorkspace ConnectingToWorkspace;

        /// <summary>
        /// Raised once per root item while a server's nodes are built, with a 1-based position and
        /// the item count.
        /// </summary>
        public delegate void OnActionProgress(String action,int position,int maximum);
        public event OnActionProgress ActionProgress;

        /// <summary>
        /// Raised once a load has finished, after the disk scan.
        /// </summary>
        public delegate void OnConnectedToWorkspace();
        public event OnConnectedToWorkspace ConnectedToWorkspace;

        /// <summary>
        /// Raised only after the user confirms removing a root node.
        /// </summary>
        public delegate void OnUnloadingWorkspace(SourceControlServer server);
        public event OnUnloadingWorkspace UnloadingWorkspace;

        /// <summary>
        /// Handles the menu's load command and Connect(). A null item skips loading, but the top
        /// node is still selected and ConnectedToWorkspace is still raised.
        /// </summary>
        private void NodeContextMenuStrip1LoadWorkspace(object sender,NodeClickEventArgs e)
        {

            if (e.Item != null)
            {
                // Listeners hear of the connection before Connect runs.
                if (ConnectingToWorkspace != null) ConnectingToWorkspace(e.Item.Server);
                e.Item.Server.Connect();
                var workspace = e.Item.Server.GetWorkspace();

                // Nothing is loaded or watched unless the default workspace opens; otherwise the
                // server's node stays as it was.
                if (workspace.OpenDefaultWorkspace())
                {
                    // The first item of the root set supplies the server and local path that the
                    // watcher covers.
                    var itemSet = e.Item.Server.RootItemSet;
                    var item = itemSet[0];
                    
                    _pendingChangeList = workspace.GetPendingChanges();

                    if (_fileSystemWatchers.ContainsKey(item.Server))
                    {
                        // A reused watcher keeps its handlers; only its Path changes.
                        _fileSystemWatchers[item.Server].Path = item.FullLocalPath;
                    }
                    else
                    {
                        // DirectoryName filter means only folder create, delete and rename raise
                        // events, including in subfolders. They are handled on the tree's thread,
                        // which alone reads and changes _nodeList.
                        var fsw = new FileSystemWatcher(item.FullLocalPath)
                                             {
                                                 SynchronizingObject = treeView1,
                                                 EnableRaisingEvents = true,
                                                 IncludeSubdirectories = true,
                                                 NotifyFilter = NotifyFilters.DirectoryName
                                             };
                        fsw.Created += WatcherCreated;
                        fsw.Deleted += WatcherDeleted;
                        fsw.Renamed += WatcherRenamed;
                        _fileSystemWatchers.Add(item.Server, fsw);
                    }

                    // The server's old node is dropped before rebuilding so the server is not
                    // shown twice. Passing false keeps other servers' nodes in the tree.
                    e.Item.Node.Remove();
                    PopulateRootItems(false, item.Server);
                }
            }


            // Selecting the first top-level node raises AfterSelect and therefore NodeClick;
            // sorting follows.
            if (treeView1.Nodes.Count > 0)
            {
                treeView1.Nodes[0].Expand();
                treeView1.Nodes[0].EnsureVisible();
                treeView1.SelectedNode = treeView1.Nodes[0];
                treeView1.Sort();
            }
           

            // Scans the disk under every indexed folder of this server for folders not yet shown;
            // those of servers loaded before are shown already.
            treeView1.BeginUpdate();
            foreach (var node in _nodeList.Where(n => n.Value.Server == e.Item.Server))
            {
                // GetLocalDirectories recurses on its own into the folders it adds. The indexed
                // folders it skips are each reached by this loop instead.
                GetLocalDirectories(node.Value);
            }
            treeView1.EndUpdate();
            if (ConnectedToWorkspace != null) ConnectedToWorkspace();
        }

        /// <summary>
        /// Acts only on a root node after a Yes answer. The node is removed only when
        /// UnloadingWorkspace has a handler.
        /// </summary>
        private void NodeContextMenuStrip1UnloadingWorkspace(object sender, EventArgs e)
        {
            var selectedNodes = SelectedNodes;
            if(selectedNodes == null)return;
            var item = selectedNodes[0];
            if (item.IsRoot)
            {
                if (MessageBox.Show(@"Are you sure you want to remove this workspace?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (UnloadingWorkspace != null)
                    {
                        UnloadingWorkspace(item.Server);
                        item.Node.Remove();
                    }
                }
            }
        }

        public string LocalWorkspace { get; set; }

        /// <summary>
        /// Null when no node is selected; otherwise a list holding only the selected node's Tag.
        /// </summary>
        public List<SourceControlItem> SelectedNodes
        {
            get
            {
                var selectedNode = treeView1.SelectedNode;
                return selectedNode == null ? null : new List<SourceControlItem> { (SourceControlItem)selectedNode.Tag };
            }
        }
        /// <summary>
        /// Builds a server's nodes without connecting it. first=true clears every server's nodes
        /// first.
        /// </summary>
        public void Connect(bool first, SourceControlServer sourceControlServer)
        {
            PopulateRootItems(first, sourceControlServer);
        }

        /// <summary>
        /// Only folder items are shown. An item whose ParentName is already indexed goes under that
        /// parent, so parents must come before their children in RootItemSet. For a set [R, C]
        /// where C's ParentName equals R's server path, R becomes a root and C lands under R's
        /// "Workspace" node. Any folder without an indexed parent becomes a top-level root.
        /// </summary>
        private void PopulateRootItems(bool first, SourceControlServer sourceControlServer)
        {
            if (first)
            {
                treeView1.Nodes.Clear();

            }
            treeView1.BeginUpdate();
            SourceControlItem rootItem = null;

            var itemSet = sourceControlServer.RootItemSet;
            int index = 0;
            foreach (var item in itemSet)
            {
                index++;
                // The count includes items that are skipped as non-folders.
                if (ActionProgress != null) ActionProgress("Loading Workspace", index, itemSet.Count);
              
                if (item.ItemType == SourceControlItemType.Folder)
                {
                    SourceControlItem folder = null;


                    TreeNode childNode;
                  
                    if (item.ParentName != null && _nodeList.ContainsKey(item.ParentName.ToLower()))
                    {
                        folder = _nodeList[item.ParentName.ToLower()];

                        if (folder.SourceControlNode != null)
                        {
                            // A parent with a "Workspace" node, which only roots of connected
                            // servers get, takes its children there.
                            childNode = folder.SourceControlNode.Nodes.Add(item.FullServerPath);
                        }
                        else
                        {
                            childNode = folder.Node.Nodes.Add(item.FullServerPath);
                        }
                        // The label starts as the server path and is replaced by the local name.
                        childNode.Text = item.LocalFileNameOnly;
                    }
                    else
                    {
                        // A top-level node labelled with the server's name. rootItem ends up as
                        // the last root in the set.
                        childNode = treeView1.Nodes.Add(item.Server.Name);
                       
                        item.IsRoot = true;
                        rootItem = item;
                        if (item.Server.IsConnected)
                        {
                            // The pending-changes node carries a clone marked PendingChangesRoot,
                            // while the "Workspace" node carries the root item itself.
                            item.PendingChangesNode = childNode.Nodes.Add("Pending Changes");
                            item.PendingChangesNode.ImageKey =
                                item.PendingChangesNode.SelectedImageKey = "pendingchanges16x16.ico";
                            var pendingChangesItem = rootItem.Clone();
                            pendingChangesItem.ItemType = SourceControlItemType.PendingChangesRoot;
                            item.PendingChangesNode.Tag = pendingChangesItem;
                            item.SourceControlNode = childNode.Nodes.Add("Workspace");
                            item.SourceControlNode.ImageKey = item.SourceControlNode.SelectedImageKey =
                                                              "sccfiles16x16.ico";
                            item.SourceControlNode.Tag = rootItem;
                        }
                    }
                    childNode.ImageKey = childNode.SelectedImageKey = item.Icon;
                    item.Node =  childNode;

                    if (folder != null)
                    {
                        item.ParentItem = folder;
                    }

                    if (!string.IsNullOrEmpty(item.FullServerPath))
                    {
// ReSharper disable AssignNullToNotNullAttribute
                        if (!_nodeList.ContainsKey(item.FullServerPath.ToLower()))
// ReSharper restore AssignNullToNotNullAttribute
                        {
                            // The first item stored under a key stays; later items with the same
                            // path are not indexed.
                            _nodeList.Add(item.FullServerPath.ToLower(), item);
                        }
                    }
                    childNode.Tag = item;
                }
            }
            // Only the last root is expanded, shown and selected.
            if (rootItem != null)
            {
                if (rootItem.Node != null)
                {
                    rootItem.Node.Expand();
                    if (rootItem.SourceControlNode != null)
                    {
                        rootItem.SourceControlNode.Expand();
                    }
                    rootItem.Node.EnsureVisible();
                    treeView1.SelectedNode = rootItem.Node;
                }
            }

            treeView1.EndUpdate();
        }

        /// <summary>
        /// Folder renames on disk leave the tree as it is.
        /// </summary>
        private static void WatcherRenamed(object sender, RenamedEventArgs e)
        {

        }
		/// <summary>
		/// Runs on the tree's thread, to which the watcher hands its events. The match is an exact,
		/// case-sensitive comparison of local paths.
		/// </summary>
		private void WatcherDeleted(object sender, FileSystemEventArgs e)
		{
            foreach (var node in _nodeList)
            {
                if (node.Value.FullLocalPath == e.FullPath)
                {
                    var del = new RemoveNodeDelegate(RemoveNode);
                    // Removal runs through Invoke with RemoveNode on the tree's thread.
                    treeView1.Invoke(del, new object[] { node.Value.Node });
                    // The dictionary changes inside the foreach, and the break that follows ends
                    // the enumeration, so it is never advanced over a changed collection. The key
                    // is already lowercase.
                    _nodeList.Remove(node.Key.ToLower());

                    break;
                }
            }
        }
        /// <summary>
        /// Runs on the tree's thread. The new folder is added under the first indexed item whose
        /// local path equals its parent directory exactly. A folder with no such parent is ignored.
        /// </summary>
        private void WatcherCreated(object sender, FileSystemEventArgs e)
        {
            // The parent directory of the new folder; "C:\w\a\b" gives "C:\w\a".
            var directory = Path.GetDirectoryName(e.FullPath);

            foreach (var node in _nodeList)
            {
                if(node.Value.FullLocalPath == directory)
                {
                    // recursive is true, so subfolders of a folder moved in from elsewhere are
                    // added as well.
                    AddLocalDirectory(node.Value, Path.GetFileName(e.FullPath), true);
                    break;
                }
            }


        }
        public event OnNodeClick NodeClick;
        public delegate void OnNodeClick(object sender,NodeClickEventArgs e);


        /// <summary>
        /// Only TfsSourceControlItem is handled; other items, and paths not in _nodeList, leave the
        /// selection as it is.
        /// </summary>
        public void SelectItem(SourceControlItem itemNode)
        {
            if(itemNode is TfsSourceControlItem)
            {
                var tfsItem = (TfsSourceControlItem)itemNode;
                if (_nodeList.ContainsKey(tfsItem.FullServerPath.ToLower()))
                {
                    var sourceControlItem = _nodeList[tfsItem.FullServerPath.ToLower()];
                     
                    treeView1.SelectedNode = sourceControlItem.Node;
                    sourceControlItem.Node.EnsureVisible();
                }
        
            }
        }
        private delegate void RemoveNodeDelegate(TreeNode node);
        private static void RemoveNode (TreeNode node)
        {
            node.Remove();
        }
	    private delegate void AddNodeDelegate(TreeNode parentNode,TreeNode childNode,String imageKey);

        /// <summary>
        /// Sets only ImageKey on the new node.
        /// </summary>
        private static void AddNode(TreeNode parentNode, TreeNode childNode, String imageKey)
        {
           parentNode.Nodes.Add(childNode);
           childNode.ImageKey = imageKey;
        }

        /// <summary>
        /// Reached from WatcherCreated on the tree's thread, where Invoke runs at once. The new
        /// folder's server path is the parent's path plus "/" plus the name. For example, "$/a"
        /// with "b" gives key "$/a/b", and the root "$/" with "b" gives "$/b".
        /// </summary>
        private void AddLocalDirectory(SourceControlItem parentNode,String directoryName,Boolean recursive)
        {
            // A folder whose key is already indexed is skipped, and its subfolders are not
            // scanned.
            LocalItem item = null;

            TreeNode childNode = null;
            if (!_nodeList.ContainsKey((parentNode.FullServerPath.TrimEnd('/') + "/" + directoryName).ToLower()))
            {
                var parent = parentNode.SourceControlNode ?? parentNode.Node;
                childNode = new TreeNode(directoryName);
			
                AddNodeDelegate del = AddNode;
                // Invoke runs AddNode on the tree's thread; only then are the item's fields filled
                // in and the item indexed.
                treeView1.Invoke(del, parent,childNode ,"unimportedclosedfolder16x16.ico");
                item = new LocalItem(LoggingControl);
                item.Node = childNode;
                childNode.Tag = item;
              
                item.FullLocalPath = Path.Combine(parentNode.FullLocalPath, directoryName);
                item.FullServerPath = parentNode.FullServerPath.TrimEnd('/') + "/" + directoryName;
                item.ItemType = SourceControlItemType.Folder;
                item.LocalFileNameOnly = directoryName;
                item.Server = parentNode.Server;
                item.Workspace = parentNode.Workspace;
                _nodeList.Add(item.FullServerPath.ToLower(), item);

            }
            
            if(recursive && childNode != null)
            {
                // Every subfolder is added under the new item with the same key scheme. An
                // exception from reading the directory is not caught here.
                foreach (var directory in Directory.GetDirectories(item.FullLocalPath))
                {
                    AddLocalDirectory(item,Path.GetFileName(directory),recursive);
                }
            }
        }
        
        /// <summary>
        /// Recursively adds a LocalItem node for each subfolder on disk. For a
        /// TfsSourceControlItem, a subfolder whose mapped server path is already indexed is
        /// skipped, since it is shown already. These items are not put in _nodeList.
        /// </summary>
        private void GetLocalDirectories(SourceControlItem itemNode)
        {

            var path = itemNode.FullLocalPath;
            try
            {
                var subDirectories = Directory.GetDirectories(path);
                foreach (var directory in subDirectories)
                {
                    var name = Path.GetFileName(directory);
                    if (itemNode is TfsSourceControlItem)
                    {
                        var itemPath = itemNode.Workspace.GetServerItemForPath(directory);
                        if (!string.IsNullOrEmpty(itemPath) && _nodeList.ContainsKey(itemPath.ToLower()))
                        {
                            continue;
                        }
                    }

                    TreeNode childNode = null;
                    if (itemNode.SourceControlNode != null)
                    {
                        // Children go under the "Workspace" node when the item has one, otherwise
                        // under its own Node.
                        childNode = itemNode.SourceControlNode.Nodes.Add(name);
                    }
                    else
                    {
                        childNode = itemNode.Node.Nodes.Add(name);
                    }

                    var localItem = new LocalItem(LoggingControl)
                                        {
                                            FullLocalPath = directory,
                                            ItemType = SourceControlItemType.Folder,
                                            LocalFileNameOnly = name,
                                            Node = childNode,
                                            ParentItem = itemNode,
                                            Server = itemNode.Server,
                                            Workspace = itemNode.Workspace
                                        };
                    childNode.Tag = localItem;
                    childNode.ImageKey = childNode.SelectedImageKey = "localclosedfolder16x16.ico";
                    // A folder whose path exactly equals a pending change's Name gets the
                    // new-folder icon and that change.
                    if (_pendingChangeList != null)
                    {
                        foreach (var pendingChange in _pendingChangeList)
                        {
                            if (pendingChange.Name == directory)
                            {
                                childNode.ImageKey = childNode.SelectedImageKey = "createnewfolder16x16.ico";
                                localItem.PendingChange = pendingChange;
                                break;
                            }
                        }

                    }
                    // The recursion runs inside this call's try, so a child's failure is caught in
                    // the child's own call.
                    GetLocalDirectories(localItem);

                }
                
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each selection raises NodeClick with the node's item.
        /// </summary>
        private void TreeView1AfterSelect(object sender, TreeViewEventArgs e)
        {
            var item = (SourceControlItem)e.Node.Tag;
            if (NodeClick != null)
            {
                NodeClick(this, new NodeClickEventArgs(item));
            }
        }

        /// <summary>
        /// A right click first selects the node under the cursor, which raises NodeClick. It then
        /// gives the menu a one-item list and shows the menu. A click on empty space clears the
        /// list and shows no menu.
        /// </summary>
        private void TreeView1MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                var node = treeView1.GetNodeAt(e.X, e.Y);
                if (node != null)
                {
                    treeView1.SelectedNode = node;
                    node.EnsureVisible();
                    nodeContextMenuStrip1.ItemNodeList = new List<SourceControlItem> { (SourceControlItem)node.Tag };
                    nodeContextMenuStrip1.Show(treeView1, e.X, e.Y);
                }
                else
                {
                    nodeContextMenuStrip1.ItemNodeList = null;
                }
            }
        }

        /// <summary>
        /// Swaps open and closed icons for server and local folders only; other icons stay.
        /// </summary>
        private void treeView1_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            if(e.Node.ImageKey == "sccopenfolder16x16.ico")
            {
                e.Node.ImageKey = "sccclosedfolder16x16.ico";
                e.Node.SelectedImageKey = "sccclosedfolder16x16.ico";
            }
            if(e.Node.ImageKey == "localopenfolder16x16.ico")
            {
                e.Node.ImageKey = "localclosedfolder16x16.ico";
                e.Node.SelectedImageKey = "localclosedfolder16x16.ico";
            }
        }

        private void treeView1_AfterExpand(object sender, TreeViewEventArgs e)
        {
            if(e.Node.ImageKey == "sccclosedfolder16x16.ico")
            {
                e.Node.ImageKey = "sccopenfolder16x16.ico";
                e.Node.SelectedImageKey = "sccopenfolder16x16.ico";
            }

            if(e.Node.ImageKey == "localclosedfolder16x16.ico")
            {
                e.Node.ImageKey = "localopenfolder16x16.ico";
                e.Node.SelectedImageKey = "localopenfolder16x16.ico";
            }
        }

        /// <summary>
        /// Roots and nodes without an item cannot be renamed.
        /// </summary>
        private void treeView1_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
			var itemNode = (SourceControlItem) e.Node.Tag;
			if (itemNode == null || itemNode.IsRoot)
			{
				e.CancelEdit = true;
			}
        }

        /// <summary>
        /// Renames a folder that exists only locally, on disk and in its item; any other edit,
        /// an unchanged label or a failed rename is cancelled.
        /// </summary>
        private void treeView1_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            var itemNode = (SourceControlItem) e.Node.Tag;
            var tfsItem = itemNode as TfsSourceControlItem;
            // A null label means the edit ended unchanged.
            if (e.Label == null || (tfsItem != null && tfsItem.Item != null))
            {
                e.CancelEdit = true;
                return;
            }
            try
            {
                // The folder stays in the same parent: "C:\w\New Folder 1" with label "Docs"
                // becomes "C:\w\Docs". If the move throws, for example because the target exists,
                // the catch cancels the edit and the old label returns.
                var newPath = Path.Combine(Path.GetDirectoryName(itemNode.FullLocalPath), e.Label);
                Directory.Move(itemNode.FullLocalPath, newPath);
                itemNode.FullLocalPath = newPath;
                itemNode.LocalFileNameOnly = e.Label;
            }
            catch (Exception)
            {
                e.CancelEdit = true;
            }
        }

        /// <summary>
        /// F2 starts a rename of the selected node; BeforeLabelEdit still decides whether it is
        /// allowed.
        /// </summary>
        private void TreeView1KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.F2)
            {
                if(treeView1.SelectedNode != null)
                {
                    treeView1.SelectedNode.BeginEdit();
                }
                
            }
        }

        private void treeView1_KeyDown(object sender, KeyEventArgs e)
        {

        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Sets the image key names that the icon strings elsewhere refer to, and wires the tree's
        /// events to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            var resources = new ComponentResourceManager(typeof(FolderControl));
            this.imageList1 = new ImageList(this.components);
            this.treeView1 = new TreeViewEx();
            this.nodeContextMenuStrip1 = new NodeContextMenuStrip();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "sccopenfolder16x16.ico");
            this.imageList1.Images.SetKeyName(1, "sccclosedfolder16x16.ico");
            this.imageList1.Images.SetKeyName(2, "deletedfile16x16.ico");
            this.imageList1.Images.SetKeyName(3, "file16x16.ico");
            this.imageList1.Images.SetKeyName(4, "filecheckedout16x16.ico");
            this.imageList1.Images.SetKeyName(5, "fileimport16x16.ico");
            this.imageList1.Images.SetKeyName(6, "foldermissing16x16.ico");
            this.imageList1.Images.SetKeyName(7, "localclosedfolder16x16.ico");
            this.imageList1.Images.SetKeyName(8, "localopenfolder16x16.ico");
            this.imageList1.Images.SetKeyName(9, "createnewfolder16x16.ico");
            this.imageList1.Images.SetKeyName(10, "pendingchanges16x16.ico");
            this.imageList1.Images.SetKeyName(11, "sccfiles16x16.ico");
            this.imageList1.Images.SetKeyName(12, "root16x16.ico");
            this.imageList1.Images.SetKeyName(13, "unloadworkspace16x16.ico");
            this.imageList1.Images.SetKeyName(14, "loadworkspace16x16.ico");
            // 
            // treeView1
            // 
            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.HotTracking = true;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.LabelEdit = true;
            this.treeView1.Location = new Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.ShowLines = false;
            this.treeView1.ShowRootLines = false;
            this.treeView1.Size = new Size(249, 352);
            this.treeView1.TabIndex = 0;
            this.treeView1.BeforeLabelEdit += this.treeView1_BeforeLabelEdit;
            this.treeView1.AfterLabelEdit += this.treeView1_AfterLabelEdit;
            this.treeView1.AfterCollapse += this.treeView1_AfterCollapse;
            this.treeView1.AfterExpand += this.treeView1_AfterExpand;
            this.treeView1.AfterSelect += this.TreeView1AfterSelect;
            this.treeView1.KeyDown += this.TreeView1KeyDown;
            this.treeView1.MouseDown += this.TreeView1MouseDown;
            // 
            // nodeContextMenuStrip1
            // 
            this.nodeContextMenuStrip1.Font = new Font("Segoe UI", 9F);
            this.nodeContextMenuStrip1.ItemNodeList = null;
            this.nodeContextMenuStrip1.Name = "nodeContextMenuStrip1";
            this.nodeContextMenuStrip1.Size = new Size(190, 304);
            this.nodeContextMenuStrip1.Workspace = null;
            // 
            // FolderControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.treeView1);
            this.Name = "FolderControl";
            this.Size = new Size(249, 352);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
