/*
 * Ties the main window's server tree, file list, log and legend together. On load each saved
 * server is connected into the tree; the welcome dialog can add more, which are replaced by copies
 * that log before joining the tree. A tree click stores the node as the current item and rebuilds
 * the file list from it, and context-menu refreshes and column sorts work on that same list.
 * Unloading a workspace drops its server from the saved set, rewrites the servers file and empties
 * the list. On close the log and the preview server cache are saved.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TeamEXPRO.Properties;
using TeamEXPRO.Utility;

namespace TeamEXPRO
{
    /// <summary>
    /// The main window: the server tree beside the file list of the selected folder, with the log
    /// and the legend below.
    /// </summary>
    public partial class MainForm : KryptonForm
    {
        /// <summary>
        /// The saved servers (Servers.dat); the welcome dialog's list adds to it.
        /// </summary>
        public static SourceControlServers Servers;

        /// <summary>
        /// Servers already connected into the tree, kept so the welcome dialog connects only the
        /// ones it added; matched with List.Contains.
        /// </summary>
        private readonly List<SourceControlServer> _serversInTree = new List<SourceControlServer>();
        private readonly FileListSort _fileListSort = new FileListSort();
        /// <summary>
        /// Node the file list was last built from; LoadFileList reads it, and while it is null the
        /// list stays empty.
        /// </summary>
        private SourceControlItem _currentItem;

        public MainForm()
        {
            InitializeComponent();
            // The static field is replaced each time a MainForm is built, so every window shares
            // whichever set was made last.
            Servers = new SourceControlServers(logControl);
            // Maps column indexes to the types the sorter compares them as: Name and Type as text,
            // Modified and Checked In (3 and 4) as dates.
            _fileListSort.ColumnTypes.Add(0, typeof(string));
            _fileListSort.ColumnTypes.Add(1, typeof(string));
            _fileListSort.ColumnTypes.Add(3, typeof(DateTime));
            _fileListSort.ColumnTypes.Add(4, typeof(DateTime));
            fileList.ListViewItemSorter = _fileListSort;
        }

        /// <summary>
        /// Opens the help file beside the program in its registered program.
        /// </summary>
        public static void DisplayHelp()
        {
            try
            {
                var process = new Process();
                process.StartInfo.UseShellExecute = true;
                // The help page sits in a Help folder under the program's base directory.
                process.StartInfo.FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help", "TeamEXPRO.html");
                // Must follow setting FileName, because off Windows it moves that name into
                // Arguments and starts xdg-open instead.
                NativeMethods.UseDesktopOpener(process.StartInfo);
                process.Start();
            }
            catch (Exception ex)
            {
                // Any start failure is shown to the user rather than left to end the program.
                MessageBox.Show(ex.Message);
            }
        }

        private void MainFormLoad(object sender, EventArgs e)
        {
            logControl.LoadData();
            foreach (var server in Servers)
            {
                // The first argument is true only for the first server, since the tree list is
                // still empty then.
                folderControl.Connect(_serversInTree.Count == 0, server);
                _serversInTree.Add(server);
            }
        }

        private void MainFormShown(object sender, EventArgs e)
        {
            if (Settings.Default.WelcomeDialogAtStartup)
                ShowWelcomeDialog();
        }

        private void MainFormClosed(object sender, FormClosedEventArgs e)
        {
            logControl.SaveData();
            PreviewServerCacheManager.Instance.Save();
        }

        /// <summary>
        /// Servers added in the welcome dialog join the tree. Its list makes them without the log,
        /// so each is replaced by a copy that logs.
        /// </summary>
        private void ShowWelcomeDialog()
        {
            using (var dlg = new WelcomeForm())
            {
                dlg.ShowDialog(this);
            }
            // Walks every saved server but skips those already in the tree, so reopening the
            // dialog does not connect a server twice.
            for (var i = 0; i < Servers.Count; i++)
            {
                if (_serversInTree.Contains(Servers[i])) continue;
                // The copy is always a TfsSourceControlServer and carries over only Name, Uri and
                // Port; being the object stored back, it is what later Contains checks match.
                Servers[i] = new TfsSourceControlServer(logControl) { Name = Servers[i].Name, Uri = Servers[i].Uri, Port = Servers[i].Port };
                folderControl.Connect(false, Servers[i]);
                _serversInTree.Add(Servers[i]);
            }
        }

        private void FolderControlUnloadingWorkspace(SourceControlServer server)
        {
            // Removing and rewriting the servers file first keeps the unloaded server from being
            // reconnected at the next start.
            Servers.Remove(server);
            Servers.Serialize(SourceControlServers.GetServersFileName());
            _serversInTree.Remove(server);
            // The current item may belong to the unloaded server, so it and its listed rows are
            // dropped.
            _currentItem = null;
            fileList.Items.Clear();
        }

        private void FolderControlNodeClick(object sender, NodeClickEventArgs e)
        {
            _currentItem = e.Item;
            LoadFileList();
        }

        /// <summary>
        /// Lists the pending changes for the Pending Changes node, the files and subfolders of a
        /// server folder, or the files on disk of a local-only folder.
        /// </summary>
        private void LoadFileList()
        {
            // Redraw is held until EndUpdate; the list is always cleared, so an item that matches
            // none of the cases below leaves it empty.
            fileList.BeginUpdate();
            fileList.Items.Clear();
            var item = _currentItem;
            if (item != null)
            {
                if (item.IsPendingChangesRoot)
                {
                    // A null result from the workspace leaves the list empty.
                    var changes = item.Workspace.GetItemSetForPendingChanges(item.Workspace.GetPendingChanges());
                    if (changes != null)
                        changes.ForEach(AddFileListItem);
                }
                else if (item is LocalItem)
                {
                    // A folder deleted from disk lists nothing until the watcher drops its node.
                    if (Directory.Exists(item.FullLocalPath))
                        foreach (var file in Directory.GetFiles(item.FullLocalPath))
                            AddFileListItem(new LocalItem(logControl) { FullLocalPath = file, LocalFileNameOnly = Path.GetFileName(file), ItemType = SourceControlItemType.File, ParentItem = item, Server = item.Server, Workspace = item.Workspace });
                }
                else if (item.IsFolder && item.Server != null && item.Server.IsConnected && !string.IsNullOrEmpty(item.FullServerPath))
                {
                    // The returned set may hold the root and the folder itself; both are filtered
                    // out so only its children are listed.
                    foreach (var child in item.Server.GetItemSetForItem(item).Where(child => !child.IsRoot && child.FullServerPath != item.FullServerPath))
                        AddFileListItem(child);
                }
            }
            fileList.EndUpdate();
        }

        private void AddFileListItem(SourceControlItem item)
        {
            // A folder gets a blank size and a MinValue modified date a blank cell, but the
            // check-in date is always printed.
            var modified = item.ModifiedDate;
            var listItem = new ListViewItem(new[]
                {
                    item.LocalFileNameOnly,
                    FileType.Get(item.LocalFileNameOnly),
                    item.IsFolder ? string.Empty : FileSize.ToString(item.FileSize),
                    modified == DateTime.MinValue ? string.Empty : modified.ToString(),
                    item.CheckInDate.ToString()
                }, item.Icon) { Tag = item };
            // Links the item to its row in both directions: Tag here and ListItem on the item.
            item.ListItem = listItem;
            fileList.Items.Add(listItem);
        }

        private void FileListColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The sorter set in the constructor is told the column first, then Sort reorders the
            // rows with it.
            _fileListSort.SetColumn(e.Column);
            fileList.Sort();
        }

        private void FileListMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || fileList.SelectedItems.Count == 0) return;
            // The menu acts on every selected row, read back through the Tag set in
            // AddFileListItem.
            fileContextMenu.ItemNodeList = fileList.SelectedItems.Cast<ListViewItem>().Select(listItem => (SourceControlItem)listItem.Tag).ToList();
            fileContextMenu.Show(fileList, e.Location);
        }

        private void FileListDoubleClick(object sender, EventArgs e)
        {
            if (fileList.SelectedItems.Count == 0) return;
            // Only the first selected row counts; a folder is selected in the tree, a file does
            // nothing.
            var item = (SourceControlItem)fileList.SelectedItems[0].Tag;
            if (item.IsFolder)
                folderControl.SelectItem(item);
        }

        private void FileContextMenuRefreshItem(SourceControlItem item, ActionType action)
        {
            // The item and action are ignored and the whole list is rebuilt from the current item.
            LoadFileList();
        }

        private void FileContextMenuRefreshContents()
        {
            LoadFileList();
        }

        private void MenuWorkspacesClick(object sender, EventArgs e)
        {
            ShowWelcomeDialog();
        }

        private void MenuCreateWorkspaceClick(object sender, EventArgs e)
        {
            using (var dlg = new CreateWorkspaceForm())
            {
                dlg.ShowDialog(this);
            }
        }

        private void MenuOptionsClick(object sender, EventArgs e)
        {
            new OptionsForm().ShowDialog();
        }

        private void MenuClearLogClick(object sender, EventArgs e)
        {
            logControl.Clear();
        }

        private void MenuHelpClick(object sender, EventArgs e)
        {
            DisplayHelp();
        }

        private void MenuExitClick(object sender, EventArgs e)
        {
            Close();
        }
    }
}
