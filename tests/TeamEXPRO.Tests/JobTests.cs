/*
 * Runs each user task end to end through the program's forms, menus and lists: starting up, adding
 * a server, creating and connecting workspaces, browsing, getting, checking out and in, undoing,
 * viewing history, importing, making folders, deleting, viewing properties, setting options,
 * logging and help. Each test prepares a sample store through World or Env.NewStore. It then
 * queues Modal answers before the action that opens the dialogs, fires the action as a button or
 * menu would, and checks the tree, the file list, files on disk, the store or the settings.
 * Answers are taken in the order dialogs open, including dialogs nested inside another dialog's
 * answer. TestBase's Dispose fails the test if an answer was left unused or a dialog opened
 * unasked. Changeset numbers come from the sample store: readme.txt is at 4, hello.py at 2, and
 * the next check-in makes 5.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TeamEXPRO.Controls;
using TeamEXPRO.Properties;
using TeamEXPRO.Utility;
using Xunit;

namespace TeamEXPRO.Tests
{
    /// <summary>One test per task a user does, run the way a user runs it.</summary>
    public class JobTests : TestBase
    {
        /// <summary>
        /// Server paths of two sample-store files shared by many tests. The readme's latest
        /// changeset is 4 and hello.py's is 2.
        /// </summary>
        private const string Readme = "$/Demo/Main/readme.txt";
        private const string Hello = "$/Demo/Main/src/hello.py";

        [Fact]
        public void Start_ListsSavedServersInTreeAndShowsWelcomeDialog()
        {
            Env.NewStore();
            // The saved server is what MainForm puts in its tree at start, which is why the tree
            // shows DefaultCollection.
            Ui.SaveServers(Ui.NewServer(null));
            string welcome = null;
            // The welcome dialog opens modally while the main form starts. Its answer records the
            // WorkspacesList entries and closes it.
            Modal.Next(f =>
            {
                welcome = string.Join(",", Modal.Find<ListBox>(f, "WorkspacesList").Items.Cast<object>());
                f.Close();
            });
            using (var main = new MainForm())
            {
                main.Show();
                Ui.Settle();
                Assert.Equal(new[] { "DefaultCollection" }, Ui.TreePaths(Modal.Find<FolderControl>(main, "FolderControl")));
                Assert.NotNull(Modal.Find<ListView>(main, "FileList"));
                Assert.NotNull(Modal.Find<LegendControl>(main, "LegendControl"));
                main.Close();
            }
            // The list is checked only now because the answer ran inside Show, while the dialog
            // was up.
            Assert.Equal("DefaultCollection", welcome);
        }

        [Fact]
        public void AddServer_PicksCollectionAndSavesIt()
        {
            Env.NewStore();
            // MainForm.Servers is static, and it is set to an empty list so the added server is
            // the only one.
            MainForm.Servers = new SourceControlServers(null);
            var list = new WorkspaceListControl();
            using (Ui.Host(list))
            {
                // Queued before the click, because the picker opens as a modal dialog from the
                // menu entry. It connects and then confirms the default collection.
                Modal.Next(picker =>
                {
                    Modal.Find<Button>(picker, "ButtonConnect").PerformClick();
                    Modal.Find<Button>(picker, "ButtonOK").PerformClick();
                });
                var add = Modal.Find<KryptonDropButton>(list, "ButtonAdd");
                add.PerformClick();
                var strip = add.KryptonContextMenu.ContextMenuStrip;
                strip.Items.Cast<ToolStripItem>().First(i => i.Text == "Team Foundation Server").PerformClick();
                // The dropdown's menu is closed by hand so it does not stay open after the entry
                // is clicked.
                strip.Close();
                // The list shows the new server as host\collection.
                Assert.Equal(new[] { "localhost\\DefaultCollection" }, Modal.Find<ListBox>(list, "WorkspacesList").Items.Cast<string>());
            }
            // A fresh SourceControlServers reads the servers file back. This proves the add was
            // saved, and the saved entry can still connect.
            var saved = new SourceControlServers(null).Single();
            Assert.Equal(new Uri(Env.CollectionUri), saved.Uri);
            Assert.True(saved.Connect());
        }

        [Fact]
        public void CreateWorkspace_MapsServerFolderToLocalFolder()
        {
            Env.NewStore();
            // Only the parent folder exists. The "ws" folder below it is made by the dialog, as
            // the check after it shows.
            var local = Path.Combine(Env.NewDir("create"), "ws");
            MainForm.Servers = new SourceControlServers(null) { Ui.NewServer(null) };
            var server = Ui.NewServer(null);
            server.Connect();
            // An existing workspace named "Other" makes the first OK in the dialog fail on a name
            // clash.
            server.GetWorkspace().CreateWorkspace("Other", "$/Demo/Release", Env.NewDir("other"));
            using (var dlg = new CreateWorkspaceForm())
            {
                // A failed try (a name in use, an empty local folder) leaves the store as it was.
                Modal.Press("ButtonOK", f =>
                {
                    Modal.Find<TextBox>(f, "ServerFolder").Text = "$/Demo";
                    foreach (var name in new[] { "Other", "Spare" })
                    {
                        Modal.Find<TextBox>(f, "WorkspaceName").Text = name;
                        Modal.Find<Button>(f, "ButtonOK").PerformClick();
                    }
                    Modal.Find<TextBox>(f, "WorkspaceName").Text = "Mine";
                    Modal.Find<TextBox>(f, "LocalFolder").Text = local;
                });
                // The two message boxes from the failed OK clicks each take one of these replies.
                // They open inside the create dialog, so they come after the Press answer in the
                // queue.
                Modal.Reply(DialogResult.OK);
                Modal.Reply(DialogResult.OK);
                Assert.Equal(DialogResult.OK, dlg.ShowDialog());
            }
            // The failed tries leave no "Spare" workspace, and "Other" keeps its Release mapping.
            Assert.Null(server.VCS.GetWorkspace("Spare", server.VCS.AuthorizedUser));
            Assert.Equal("$/Demo/Release", server.VCS.GetWorkspace("Other", server.VCS.AuthorizedUser).Folders.Single().ServerItem);
            Assert.True(server.GetWorkspace().OpenWorkspace("Mine", "$/Demo", server.VCS.AuthorizedUser));
            Assert.True(Directory.Exists(local));
            // The new workspace maps $/Demo to the local folder, so local\Main resolves to
            // $/Demo/Main.
            Assert.Equal("$/Demo/Main", server.GetWorkspace().GetServerItemForPath(Path.Combine(local, "Main")));
        }

        [Fact]
        public void ConnectWorkspace_LoadsFoldersPendingChangesAndLocalOnlyFolders()
        {
            var w = new World();
            // A folder that exists only on disk shows up in the tree with a LocalItem as its tag.
            Directory.CreateDirectory(Path.Combine(w.Local, "Main", "extra"));
            var folders = Ui.Connected(w);
            var paths = Ui.TreePaths(folders);
            Assert.Contains(@"DefaultCollection\Pending Changes", paths);
            Assert.Contains(@"DefaultCollection\Workspace\Main\src", paths);
            Assert.Contains(@"DefaultCollection\Workspace\Release\src", paths);
            Assert.IsType<LocalItem>(Ui.Node(folders, @"DefaultCollection\Workspace\Main\extra").Tag);
            // A second server whose collection is gone, so its workspace does not open, stays in the tree; no folder is added twice.
            var gone = Ui.NewServer(w.Log);
            gone.Name = "Gone";
            gone.Uri = new Uri("http://localhost:8080/tfs/Gone");
            folders.Connect(false, gone);
            Ui.Click(Ui.TreeMenu(folders, "Gone"), "LoadTheWorkspace");
            // Connecting the unreachable server adds only its own node. Every earlier path stays,
            // and none appears twice.
            Assert.Equal(paths.Concat(new[] { "Gone" }).OrderBy(p => p), Ui.TreePaths(folders).OrderBy(p => p));
            folders.FindForm().Close();
        }

        [Fact]
        public void ConnectWorkspace_MappedAtServerRoot_ShowsOneServerNode()
        {
            // With the whole server mapped, the collection stays the only top-level node, and Demo
            // holds the two branches.
            var w = new World("$/");
            var folders = Ui.Connected(w);
            var tree = Modal.Find<TreeView>(folders, "treeView1");
            Assert.Equal(new[] { "DefaultCollection" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            var demo = Ui.Node(folders, @"DefaultCollection\Workspace\Demo");
            Assert.Equal(new[] { "Main", "Release" }, demo.Nodes.Cast<TreeNode>().Select(n => n.Text));
            // Demo already exists on the server, while Tools exists only locally. Both are made on
            // disk so the folder watcher reports them.
            Directory.CreateDirectory(Path.Combine(w.Local, "Demo"));
            Directory.CreateDirectory(Path.Combine(w.Local, "Tools"));
            var workspace = Ui.Node(folders, @"DefaultCollection\Workspace").Nodes.Cast<TreeNode>();
            // Waits up to 50 × 100 ms, about 5 seconds, for Tools to appear. DoEvents pumps
            // messages so the watcher's update can reach the tree.
            for (var i = 0; i < 50 && !workspace.Any(n => n.Text == "Tools"); i++)
            {
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
            }
            // Demo is not added a second time, and Tools gets its server path from the $/ mapping.
            Assert.Equal(new[] { "Demo", "Tools" }, workspace.Select(n => n.Text));
            Assert.Equal("$/Tools", ((LocalItem)workspace.Last().Tag).FullServerPath);
            folders.FindForm().Close();
        }

        [Fact]
        public void Browse_ListsFolderFilesSortsAndOpensSubfolder()
        {
            var w = new World();
            // The files are fetched first so the list can show local sizes and write times.
            w.GetAll();
            using (var main = Ui.Started(w))
            {
                var folders = Modal.Find<FolderControl>(main, "FolderControl");
                var tree = Modal.Find<TreeView>(folders, "treeView1");
                tree.SelectedNode = Ui.Node(folders, @"DefaultCollection\Workspace\Main");
                var list = Modal.Find<ListView>(main, "FileList");
                // OnColumnClick is protected, so it is raised through Ui.Raise. A second click on
                // the same column reverses the order.
                Ui.Raise(list, "OnColumnClick", new ColumnClickEventArgs(1));
                Assert.Equal(new[] { "src", "readme.txt" }, Ui.Column(list, 0));
                Ui.Raise(list, "OnColumnClick", new ColumnClickEventArgs(1));
                Assert.Equal(new[] { "readme.txt", "src" }, Ui.Column(list, 0));
                Ui.Raise(list, "OnColumnClick", new ColumnClickEventArgs(0));
                var readme = list.Items[1];
                Assert.Equal(".txt", readme.SubItems[1].Text);
                // Column 2 is the size in FileSize's format, and column 3 is the local last-write
                // time in the default format.
                Assert.Equal(FileSize.ToString(new FileInfo(w.LocalPath(Readme)).Length), readme.SubItems[2].Text);
                Assert.Equal(File.GetLastWriteTime(w.LocalPath(Readme)).ToString(), readme.SubItems[3].Text);

                list.Items[0].Selected = true;
                // Double-clicking the folder row moves the tree selection into that folder and
                // lists its files.
                Ui.Raise(list, "OnDoubleClick", EventArgs.Empty);
                Assert.Equal("src", tree.SelectedNode.Text);
                Assert.Equal(new[] { "hello.py", "settings.ini" }, Ui.Column(list, 0).OrderBy(n => n));

                w.Workspace.CheckOut(w.Item(Hello), false);
                tree.SelectedNode = Ui.Node(folders, @"DefaultCollection\Pending Changes");
                // The Pending Changes node lists only items with pending changes, here the one
                // checked-out file.
                Assert.Equal(new[] { "hello.py" }, Ui.Column(list, 0));
                main.Close();
            }
        }

        [Fact]
        public void GetLatest_WritesFolderRecursivelyAndLogs()
        {
            var w = new World();
            using (var main = Ui.Started(w))
            {
                var menu = Ui.TreeMenu(Modal.Find<FolderControl>(main, "FolderControl"), @"DefaultCollection\Workspace\Main");
                // Recursive must be checked for the get to reach src/hello.py below Main.
                Modal.Press("ButtonOK", f => Modal.Find<CheckBox>(f, "Recursive").Checked = true);
                Ui.Click(menu, "GetLatest");
                // Each file is expected to match the store at its latest changeset: hello.py at 2,
                // the readme at 4.
                Assert.Equal(w.Content(2, Hello), File.ReadAllText(w.LocalPath(Hello)));
                Assert.Equal(w.Content(4, Readme), File.ReadAllText(w.LocalPath(Readme)));
                var readme = Modal.Find<ListView>(main, "FileList").Items.Cast<ListViewItem>().Single(i => i.Text == "readme.txt");
                Assert.Equal(File.GetLastWriteTime(w.LocalPath(Readme)).ToString(), readme.SubItems[3].Text);
                Assert.Contains("Get: " + w.LocalPath(Hello), w.LogRows(Modal.Find<LogControl>(main, "LogControl")));
                main.Close();
            }
        }

        [Fact]
        public void CheckOut_PendsEditsBelowFolderAndLogs()
        {
            var w = new World();
            w.GetAll();
            // With Recursive checked, checking out the folder pends an edit on all three files
            // below Main.
            Modal.Press("ButtonOK", f => Modal.Find<CheckBox>(f, "Recursive").Checked = true);
            w.Menu(w.Item("$/Demo/Main")).CommandCheckOut();
            Assert.Equal(new[] { Readme, Hello, "$/Demo/Main/src/settings.ini" }, w.Pending().Select(i => i.FullServerPath));
            Assert.True(w.Pending().All(i => i.PendingChange.IsEdit));
            // Checking out clears the local file's read-only flag.
            Assert.False(new FileInfo(w.LocalPath(Hello)).IsReadOnly);
            Assert.Contains("Check Out: " + w.LocalPath("$/Demo/Main"), w.LogRows());
            // Calling CheckOut directly on the Release folder with true needs no dialog and
            // returns true.
            Assert.True(w.Workspace.CheckOut(w.Item("$/Demo/Release"), true));
        }

        [Fact]
        public void CheckIn_CreatesChangesetWithCommentAndReviewerNotes()
        {
            var w = new World();
            w.GetAll();
            w.Workspace.CheckOut(w.Item(Readme), false);
            File.WriteAllText(w.LocalPath(Readme), "changed");
            // PreviousComments is a '|'-separated list. Its first entry fills the Comments combo
            // at index 0.
            Settings.Default.PreviousComments = "Reword the readme|Older";
            // The work items are the workspace's team project's, not the collection's first project's.
            var collection = Path.Combine(w.Store, "localhost_8080", "DefaultCollection", "collection.xml");
            // Alpha is inserted ahead of Demo, so the dialog lists Demo's work items only if it
            // uses the workspace's project.
            File.WriteAllText(collection, File.ReadAllText(collection).Replace("<Project Name=\"Demo\" />", "<Project Name=\"Alpha\" /><Project Name=\"Demo\" />"));
            string[] workItems = null;
            Modal.Press("ButtonOK", f =>
            {
                Modal.Find<ComboBox>(f, "Comments").SelectedIndex = 0;
                Modal.Find<Control>(f, "CodeReviewer").Text = "rita";
                var performance = Modal.Find<RichTextBox>(f, "PerformanceReviewer");
                performance.Text = "fast enuogh";
                // "enuogh" is misspelt. Characters 5 to 10 are expected in red, while "fast" is
                // not marked.
                performance.Select(5, 6);
                Assert.Equal(Color.Red, performance.SelectionColor);
                performance.Select(0, 4);
                Assert.NotEqual(Color.Red, performance.SelectionColor);
                Modal.Find<Control>(f, "SecurityReviewer").Text = "sam";
                workItems = Ui.Column(Modal.Find<ListView>(f, "WorkItemsList"), 2);
            });
            w.Menu(w.Pending().ToArray()).CommandCheckIn();
            Assert.Equal(new[] { "Greeting is not read when settings.ini is missing", "Write release notes for 1.0" }, workItems.OrderBy(t => t));
            Assert.Empty(w.Pending());
            // The check-in creates changeset 5, the one after the sample store's last.
            var changeSet = w.Server.GetChangeSet(5);
            Assert.Equal(new[] { "Reword the readme", "rita", "fast enuogh", "sam" },
                new[] { changeSet.Comment, changeSet.CodeReviewerComment, changeSet.PerformanceReviewerComment, changeSet.SecurityReviewerComment });
            Assert.Equal(5, w.Item(Readme).ChangeSetId);
            // The used comment must be first in the list. Appending "|" lets StartsWith pass
            // whether or not other entries follow.
            Assert.StartsWith("Reword the readme|", Settings.Default.PreviousComments + "|");
        }

        [Fact]
        public void Undo_DropsPendingEditAndRestoresFile()
        {
            var w = new World();
            w.GetAll();
            w.Workspace.CheckOut(w.Item(Readme), false);
            File.WriteAllText(w.LocalPath(Readme), "changed");
            // No answer is queued, so Undo must finish without any dialog.
            Ui.Click(w.Menu(w.Pending().ToArray()), "Undo");
            Assert.Empty(w.Pending());
            // The edited file is put back to the store's changeset 4 content.
            Assert.Equal(w.Content(4, Readme), File.ReadAllText(w.LocalPath(Readme)));
        }

        [Fact]
        public void ViewHistory_ListsChangesetsComparesGetsAndRollsBack()
        {
            var w = new World();
            w.GetAll();
            var compared = Path.Combine(Env.NewDir("compare"), "server-version");
            // A shell script stands in as the compare program. It copies its first argument to the
            // compared path, so that file shows what the compare was given.
            Settings.Default.CompareExe = Ui.Script("cp \"$1\" \"" + compared + "\"");
            string[] rows = null;
            Modal.Next(f =>
            {
                var history = Modal.Find<ListView>(f, "HistoryList");
                // Each row is read as changeset id, user and comment.
                rows = history.Items.Cast<ListViewItem>().Select(r => r.Text + " " + r.SubItems[2].Text + " " + r.SubItems[4].Text).ToArray();
                // The second row is the older changeset, 1. Get Version writes it to disk, and
                // Rollback pends a rollback to it.
                history.Items[1].Selected = true;
                Modal.Find<Button>(f, "ButtonCompare").PerformClick();
                Modal.Find<Button>(f, "ButtonGetVersion").PerformClick();
                Assert.Equal(w.Content(1, Readme), File.ReadAllText(w.LocalPath(Readme)));
                Modal.Find<Button>(f, "ButtonRollback").PerformClick();
                Modal.Find<Button>(f, "ButtonClose").PerformClick();
            });
            w.Menu(w.Item(Readme)).CommandViewHistory();
            // History lists the newest changeset first.
            Assert.Equal(new[] { "4 carol Describe the settings in the readme", "1 alice Create team project Demo with its main line" }, rows);
            Assert.Equal(w.Content(1, Readme), File.ReadAllText(compared));
            Assert.True(w.Pending().Single().PendingChange.IsRollback);
        }

        [Fact]
        public void Import_PendsAddsForLocalFolderThenChecksIn()
        {
            var w = new World();
            var folder = Path.Combine(w.Local, "Main", "docs");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "guide.txt"), "guide");
            // A folder that exists only on disk, built as a LocalItem of this server and workspace
            // so it can be imported.
            var local = new LocalItem(w.Log) { FullLocalPath = folder, ItemType = SourceControlItemType.Folder, LocalFileNameOnly = "docs", Server = w.Server, Workspace = w.Workspace };
            var notes = new List<bool>();
            // Importing it together with the readme, which is already on the server, shows
            // NonImportableNote. That dialog is cancelled.
            Modal.Press("ButtonCancel", f => notes.Add(Modal.Find<Control>(f, "NonImportableNote").Visible));
            w.Menu(local, w.Item(Readme)).CommandImportItems();
            // Importing the folder alone hides the note. Recursive adds guide.txt along with the
            // folder.
            Modal.Press("ButtonOK", f =>
            {
                notes.Add(Modal.Find<Control>(f, "NonImportableNote").Visible);
                Modal.Find<CheckBox>(f, "Recursive").Checked = true;
            });
            w.Menu(local).CommandImportItems();
            Assert.Equal(new[] { true, false }, notes);
            Assert.Equal(new[] { "$/Demo/Main/docs", "$/Demo/Main/docs/guide.txt" }, w.Pending().Select(i => i.FullServerPath));
            Assert.NotNull(local.PendingChange);
            Modal.Press("ButtonOK", f => Modal.Find<Control>(f, "CommentBox").Text = "Add the guide");
            w.Menu(w.Pending().ToArray()).CommandCheckIn();
            // The check-in of the two adds makes changeset 5.
            Assert.Equal(5, w.Item("$/Demo/Main/docs/guide.txt").ChangeSetId);
            // After the check-in the file is read-only, while the folder keeps no read-only flag.
            Assert.False(new DirectoryInfo(folder).Attributes.HasFlag(FileAttributes.ReadOnly));
            Assert.True(new FileInfo(Path.Combine(folder, "guide.txt")).IsReadOnly);
        }

        [Fact]
        public void NewFolder_CreatesFolderOnDiskAndRenamesIt()
        {
            var w = new World();
            w.GetAll();
            var folders = Ui.Connected(w);
            var tree = Modal.Find<TreeView>(folders, "treeView1");
            Ui.Click(Ui.TreeMenu(folders, @"DefaultCollection\Workspace\Main"), "CreateNewFolder");
            // The command names the new folder "New Folder 1" and makes it on disk straight away.
            var created = Path.Combine(w.Local, "Main", "New Folder 1");
            Assert.True(Directory.Exists(created));
            Assert.Contains("Create Folder: " + created, w.LogRows());
            Ui.Settle();
            // The node is in label edit, and its edit box is the tree's only TextBox.
            // EndEdit(false) commits the typed name, which renames the folder on disk.
            tree.Controls.OfType<TextBox>().Single().Text = "Notes";
            tree.SelectedNode.EndEdit(false);
            Assert.True(Directory.Exists(Path.Combine(w.Local, "Main", "Notes")));
            Assert.False(Directory.Exists(created));
            Assert.Equal(Path.Combine(w.Local, "Main", "Notes"), ((SourceControlItem)tree.SelectedNode.Tag).FullLocalPath);
            folders.FindForm().Close();
        }

        [Fact]
        public void NewFolder_UnderSecondLoadedServer_ShowsOneNode()
        {
            var w = new World("$/Demo/Main");
            var collection = Path.Combine(w.Store, "localhost_8080", "DefaultCollection");
            // Every file of the collection except workspaces.xml is copied to a collection named
            // Other, so it has the same items but no workspaces.
            foreach (var file in Directory.GetFiles(collection, "*", SearchOption.AllDirectories).Where(f => Path.GetFileName(f) != "workspaces.xml"))
            {
                var target = Path.Combine(w.Store, "localhost_8080", "Other") + file.Substring(collection.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            var local = Env.NewDir("other");
            Directory.CreateDirectory(Path.Combine(local, "src"));
            var other = new TfsSourceControlServer(w.Log) { Name = "Other", Uri = new Uri("http://localhost:8080/tfs/Other") };
            Assert.True(other.Connect());
            Assert.True(other.GetWorkspace().CreateWorkspace("Ws2", "$/Demo/Release", local));
            var folders = Ui.Connected(w);
            folders.Connect(false, other);
            Ui.Click(Ui.TreeMenu(folders, "Other"), "LoadTheWorkspace");
            // The new folder is made under the second server's workspace, whose src folder sits
            // directly below the Workspace node.
            Ui.Click(Ui.TreeMenu(folders, @"Other\Workspace\src"), "CreateNewFolder");
            // A folder made on disk afterwards shows that the watcher's earlier events have come in.
            Directory.CreateDirectory(Path.Combine(local, "src", "Later"));
            var src = Ui.Node(folders, @"Other\Workspace\src").Nodes.Cast<TreeNode>();
            for (var i = 0; i < 50 && !src.Any(n => n.Text == "Later"); i++)
            {
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
            }
            // "New Folder 1" appears once, even though both the command and the watcher report it.
            Assert.Equal(new[] { "Later", "New Folder 1" }, src.Select(n => n.Text).OrderBy(t => t));
            folders.FindForm().Close();
        }

        [Fact]
        public void Delete_PendsServerDeleteAndRemovesLocalCopy()
        {
            var w = new World();
            w.GetAll();
            Modal.Press("ButtonOK", f =>
            {
                // Checking both boxes pends a server delete and also removes the local copy.
                Modal.Find<CheckBox>(f, "DeleteServer").Checked = true;
                Modal.Find<CheckBox>(f, "DeleteLocal").Checked = true;
            });
            w.Menu(w.Item(Readme)).CommandDeleteItems();
            Assert.True(w.Pending().Single().PendingChange.IsDelete);
            Assert.False(File.Exists(w.LocalPath(Readme)));
        }

        [Fact]
        public void ViewFileAndProperties_OpenRegisteredProgramAndShowFileFacts()
        {
            var w = new World();
            w.GetAll();
            var item = w.Item(Readme);
            string shown = null;
            // The properties message box text is recorded through Modal.Text before it is closed.
            Modal.Next(f => { shown = Modal.Text(f); f.Close(); });
            item.ShowProperties();
            Assert.Contains("readme.txt", shown);
            Assert.Contains(FileSize.ToString(new FileInfo(w.LocalPath(Readme)).Length), shown);
            item.ViewInRegisteredProgram();
            // The opener Env puts first on PATH records the path it was given, and Ui.Opened
            // returns it.
            Assert.Equal(w.LocalPath(Readme), Ui.Opened());
        }

        [Fact]
        public void DeleteWorkspace_RemovesServerFromTreeAndServersFile()
        {
            Env.NewStore();
            Ui.SaveServers(Ui.NewServer(null));
            // The welcome dialog is switched off so no unanswered dialog opens at start.
            Settings.Default.WelcomeDialogAtStartup = false;
            using (var main = new MainForm())
            {
                main.Show();
                Ui.Settle();
                var folders = Modal.Find<FolderControl>(main, "FolderControl");
                // Answers the delete confirmation with Yes.
                Modal.Reply(DialogResult.Yes);
                // The tree's context menu is a private field of FolderControl, so it is read
                // through Ui.Field.
                Ui.Click(Ui.Field<NodeContextMenuStrip>(folders, "nodeContextMenuStrip1"), "DeleteWorkspace");
                Assert.Empty(Ui.TreePaths(folders));
                Assert.Empty(MainForm.Servers);
                main.Close();
            }
            // Reading the servers file again finds nothing, so the removal was saved.
            Assert.Empty(new SourceControlServers(null));
        }

        [Fact]
        public void Options_SaveWelcomeSettingClearCacheAndCompareProgram()
        {
            var w = new World();
            w.GetAll();
            PreviewServerCacheManager.Instance.Add(w.Item(Readme), PreviewServerCacheManager.CacheType.Text);
            Modal.Next(f =>
            {
                Modal.Find<CheckBox>(f, "ShowWelcomeDialogAtStartup").Checked = false;
                Modal.Find<Button>(f, "ClearCache").PerformClick();
                // Queued inside the options answer, so the compare-program dialog opened by
                // ButtonChangeCompare takes it next.
                Modal.Press("ButtonOK", dlg =>
                {
                    Modal.Find<TextBox>(dlg, "CompareName").Text = "Meld";
                    Modal.Find<TextBox>(dlg, "CompareExe").Text = "/usr/bin/meld";
                    Modal.Find<TextBox>(dlg, "CompareParams").Text = "%2 %1";
                });
                Modal.Find<TabControl>(f, "kryptonNavigator1").SelectedIndex = 1;
                Modal.Find<Button>(f, "ButtonChangeCompare").PerformClick();
                Assert.Equal("Meld", Modal.Find<Label>(f, "CurrentCompareProgram").Text);
                Modal.Find<Button>(f, "ButtonOK").PerformClick();
            });
            new OptionsForm().ShowDialog();
            // Reload reads the settings back from storage, proving OK saved them rather than only
            // holding them in memory.
            Settings.Default.Reload();
            Assert.False(Settings.Default.WelcomeDialogAtStartup);
            Assert.Equal(new[] { "Meld", "/usr/bin/meld", "%2 %1" }, new[] { Settings.Default.CompareName, Settings.Default.CompareExe, Settings.Default.CompareParams });
            // Clear Cache dropped the readme text added to the preview cache above.
            Assert.False(PreviewServerCacheManager.Instance.Exists(Readme));
        }

        [Fact]
        public void Log_KeepsActionsAcrossRunsAndClears()
        {
            var log = new LogControl();
            log.Log(LogControl.LogAction.Get, "a.txt");
            log.Log(LogControl.LogAction.CheckIn, "b.txt");
            log.SaveData();
            var next = new LogControl();
            // A new control loads the rows the first one saved. They come newest first, each with
            // the icon of its action.
            next.LoadData();
            var rows = Modal.Find<ListView>(next, "listView1").Items;
            Assert.Equal(new[] { "Check In b.txt logcheckin16x16.ico", "Get a.txt logget16x16.ico" },
                rows.Cast<ListViewItem>().Select(r => r.SubItems[1].Text + " " + r.SubItems[2].Text + " " + r.ImageKey));
            // Clear asks for confirmation, which is answered with Yes.
            Modal.Reply(DialogResult.Yes);
            next.Clear();
            Assert.Empty(rows);
        }

        [Fact]
        public void Help_EachDialogsHelpButtonOpensHelpFile()
        {
            var w = new World();
            MainForm.Servers = new SourceControlServers(null);
            var item = w.Item(Readme);
            var forms = new KryptonForm[]
            {
                new CheckInForm(w.Workspace), new OptionsForm(), new Dialogs.CheckOutForm(), new Dialogs.DeleteForm(),
                new Dialogs.GetLatestForm(item), new Dialogs.ImportForm(w.Workspace, true), new Dialogs.ViewHistoryForm(item),
                new ConfigureMergeProgramForm(), new WelcomeForm(), new CreateWorkspaceForm()
            };
            string opened = null;
            foreach (var form in forms)
            {
                // Each form's first button spec is its help button, and it opens TeamEXPRO.html
                // through the recording opener.
                form.ButtonSpecs[0].PerformClick();
                opened = Ui.Opened();
                Assert.EndsWith("TeamEXPRO.html", opened);
            }
            using (var main = new MainForm())
            {
                Ui.Click(Modal.Find<MenuStrip>(main, "MainMenu"), "MenuHelp");
                // The main form's Help menu opens the same file as the dialogs.
                Assert.Equal(opened, Ui.Opened());
            }
            Assert.True(File.Exists(opened));
        }
    }
}
