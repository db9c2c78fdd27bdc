/*
 * Checks the rules behind the menus, lists, settings, caches, image comparison and source-control
 * history by driving real controls and forms. Most cases build a World with a connected server, a
 * workspace and a local folder, and then act on its items by server path. Dialog answers are
 * queued through Modal.Press or Modal.Next before the form is shown, because ShowDialog blocks
 * until a queued handler closes it. Settings, logs and caches persist under XDG_CONFIG_HOME, so
 * several cases save and then reload or delete files there to see what was kept.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TeamEXPRO.Controls;
using TeamEXPRO.Properties;
using Xunit;

namespace TeamEXPRO.Tests
{
    /// <summary>The rules, branches and error paths the jobs rest on.</summary>
    public class RuleTests : TestBase
    {
        /// <summary>
        /// Selections by kind: root (not connected), root+ (connected), file, folder, local (a
        /// local-only folder), a trailing * for a pending change. Flags in the order Get latest,
        /// check In, check Out, Delete, History, Load, Unload, New folder, iMport, View, undo (R).
        /// </summary>
        [Theory]
        [InlineData("", "")]
        [InlineData("root", "LU")]
        [InlineData("root+", "U")]
        [InlineData("file", "GODHV")]
        [InlineData("file*", "GIHVR")]
        [InlineData("folder", "GODN")]
        [InlineData("local", "DNM")]
        [InlineData("local*", "IDNR")]
        [InlineData("folder,file", "GOD")]
        [InlineData("local,local*", "DN")]
        [InlineData("local*,local", "DNM")]
        public void GetNodesState_AllowsWhatTheWholeSelectionAllows(string selection, string allowed)
        {
            // Checking out readme leaves exactly one pending change, so Single succeeds and yields
            // the entry that the starred kinds reuse.
            var w = new World();
            w.GetAll();
            w.Workspace.CheckOut(w.Item("$/Demo/Main/readme.txt"), false);
            var pending = w.Pending().Single();
            Func<string, SourceControlItem> make = kind =>
            {
                // The star is trimmed only for the switch, and each case checks it again to decide
                // whether to attach the pending change.
                switch (kind.TrimEnd('*'))
                {
                    // Ui.NewServer gives a server that is never connected, and element 0 of a
                    // one-level set is the queried root (see the ItemSet case below).
                    case "root": return new TfsSourceControlItemSet(Ui.NewServer(null), w.Workspace, null, SourceControlItemSet.RecurseMode.OneLevel, null)[0];
                    case "root+": return new TfsSourceControlItemSet(w.Server, w.Workspace, null, SourceControlItemSet.RecurseMode.OneLevel, null)[0];
                    // "file*" is the checked-out readme, while a plain "file" is hello.py, which
                    // has no pending change.
                    case "file": return kind.EndsWith("*") ? pending : w.Item("$/Demo/Main/src/hello.py");
                    case "folder": return w.Item("$/Demo/Main/src");
                    default:
                        // "local" and "local*" are both the workspace's local folder, and the
                        // starred one borrows readme's PendingChange so it counts as a pending
                        // folder.
                        return new LocalItem(null) { FullLocalPath = w.Local, ItemType = SourceControlItemType.Folder, Workspace = w.Workspace, PendingChange = kind.EndsWith("*") ? pending.PendingChange : null };
                }
            };
            // RemoveEmptyEntries turns "" into an empty selection, which expects no flags at all.
            // Mixed selections intersect the allowed actions: "folder,file" gives GODN ∩ GODHV =
            // GOD. The two local rows expect DN and DNM for the same kinds in different orders, so
            // the result is pinned to selection order.
            var s = NodeContextMenuStrip.GetNodesState(selection.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(make).ToList());
            var flags = new[] { s.CanGetLatest, s.CanCheckIn, s.CanCheckOut, s.CanDelete, s.CanViewHistory, s.CanLoadWorkspace, s.CanUnloadWorkspace, s.CanCreateNewFolder, s.CanImportItem, s.CanViewFile, s.CanUndo };
            // The letters must stay in the same order as the flags array, since Where keeps the
            // letter at each index whose flag is true; for example "root+" sets only
            // CanUnloadWorkspace and gives "U".
            Assert.Equal(allowed, new string("GIODHLUNMVR".Where((c, i) => flags[i]).ToArray()));
        }

        /// <summary>Rows: name, folder or file, date. Column 1 has no registered type.</summary>
        [Theory]
        [InlineData(0, SortOrder.Ascending, "c z a.txt b.txt")]
        [InlineData(0, SortOrder.Descending, "z c b.txt a.txt")]
        [InlineData(2, SortOrder.Ascending, "a.txt c b.txt z")]
        [InlineData(2, SortOrder.Descending, "z b.txt c a.txt")]
        [InlineData(1, SortOrder.Descending, "b.txt a.txt z c")]
        public void FileListSort_FoldersFirstThenByColumnType(int column, SortOrder order, string expected)
        {
            // "a.txt file" has no date cell, so the date comparison must cope with a missing
            // subitem.
            var rows = new[] { "b.txt file 2020-01-02", "a.txt file", "z folder 2021-05-05", "c folder 2019-01-01" }.Select(row =>
            {
                var cells = row.Split(' ');
                // The Tag's ItemType is what groups folders ahead of files.
                var item = new TfsSourceControlItem(null) { ItemType = cells[1] == "folder" ? SourceControlItemType.Folder : SourceControlItemType.File };
                return new ListViewItem(cells) { Tag = item };
            }).ToList();
            // Starting on column 3 descending makes the first SetColumn a change of column.
            var sort = new FileListSort { ColumnIndex = 3, SortOrder = SortOrder.Descending };
            sort.ColumnTypes.Add(0, typeof(string));
            sort.ColumnTypes.Add(2, typeof(DateTime));
            sort.SetColumn(column);
            // A second call on the same column is expected to flip the order, so every wanted
            // order can be reached.
            if (sort.SortOrder != order)
                sort.SetColumn(column);
            // OrderBy is stable, so rows the comparer calls equal keep their input order. That is
            // why column 1, which has no registered type, expects files then folders with each
            // group in input order (b.txt a.txt z c).
            var sorted = rows.OrderBy(r => r, Comparer<ListViewItem>.Create(sort.Compare));
            Assert.Equal(expected, string.Join(" ", sorted.Select(r => r.Text)));
        }

        [Fact]
        public void SourceControlServers_DropsNameDuplicateInOtherCase()
        {
            // The list starts with one default server, and the twin's name differs from it only in
            // letter case, so Add must reject it.
            var servers = new SourceControlServers(null) { Ui.NewServer(null) };
            var twin = Ui.NewServer(null);
            twin.Name = "defaultCOLLECTION";
            servers.Add(twin);
            Assert.Single(servers);
        }

        [Fact]
        public void SourceControlServers_DeserializeReadsWhatSerializeWroteLessDuplicates()
        {
            var first = Ui.NewServer(null);
            first.Port = 8081;
            first.UseWindowsCredentials = true;
            first.LoginUserName = "ann";
            first.LoginPassword = "secret";
            first.LoginDomain = "LAB";
            var other = Ui.NewServer(null);
            other.Name = "Other";
            other.Uri = new Uri("http://other:8080/tfs/Coll");
            var file = Path.Combine(Env.NewDir("servers"), "servers.dat");
            var servers = new SourceControlServers(null);
            ((List<SourceControlServer>)servers).AddRange(new[] { first, Ui.NewServer(null), other });
            servers.Serialize(file);
            // The password must not be stored as plain text.
            Assert.DoesNotContain("secret", File.ReadAllText(file));
            servers.Deserialize(null, file);
            Func<SourceControlServer, string> describe = s => string.Join(" ", s.Name, s.Uri, s.Port, s.UseWindowsCredentials, s.LoginUserName, s.LoginPassword, s.LoginDomain);
            // Reading back yields the password "secret" again and drops the duplicate, leaving
            // first and other in order.
            Assert.Equal(new[] { describe(first), describe(other) }, servers.Select(describe));
        }

        [Theory]
        [InlineData(0, "first", "first")]
        [InlineData(1, "", "old1")]
        [InlineData(12, "a|b", "a b|old1|old2|old3|old4|old5|old6|old7|old8|old9|old10")]
        public void CheckInForm_KeepsCommentHistoryNewestFirst(int older, string comment, string history)
        {
            var w = new World();
            // Stored history is a bar-separated string, newest first, for example older=2 gives
            // "old1|old2".
            Settings.Default.PreviousComments = string.Join("|", Enumerable.Range(1, older).Select(i => "old" + i));
            // The settings are saved before the form opens so that it reads the seeded history.
            Settings.Default.Save();
            // Before OK is pressed, the queued handler types the comment.
            Modal.Press("ButtonOK", f => Modal.Find<Control>(f, "CommentBox").Text = comment);
            new CheckInForm(w.Workspace).ShowDialog();
            // Reload rereads what the form saved instead of the in-memory copy. The expected rows
            // show an empty comment is not added, "a|b" is stored as "a b", and the list is cut to
            // 11 entries, dropping old11 and old12.
            Settings.Default.Reload();
            Assert.Equal(history, Settings.Default.PreviousComments);
        }

        [Fact]
        public void CheckInForm_LeavingCommentBoxReplacesBar()
        {
            var w = new World();
            Modal.Next(f =>
            {
                var box = Modal.Find<Control>(f, "CommentBox");
                box.Focus();
                box.Text = "a|b";
                // Moving focus away from CommentBox runs its leave handling, which replaces the
                // bar (the history separator) with a space before OK.
                Modal.Find<Control>(f, "CodeReviewer").Focus();
                Assert.Equal("a b", box.Text);
                f.Close();
            });
            new CheckInForm(w.Workspace).ShowDialog();
        }

        [Fact]
        public void LogControl_SaveReplacesEarlierLogAndLoadWithoutFileKeepsList()
        {
            var log = new LogControl();
            log.Log(LogControl.LogAction.Get, "a");
            log.Log(LogControl.LogAction.Get, "b");
            // Two entries are saved first.
            log.SaveData();
            var shorter = new LogControl();
            shorter.Log(LogControl.LogAction.CreatingFolder, "c");
            // A later save of one entry must replace the file rather than append, so only "Create
            // Folder" loads back.
            shorter.SaveData();
            var next = new LogControl();
            next.LoadData();
            Assert.Equal(new[] { "Create Folder" }, Ui.Column(Modal.Find<ListView>(next, "listView1"), 1));
            // The log file is removed so the next LoadData finds nothing on disk.
            foreach (var file in Directory.GetFiles(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), "teamexpro.log", SearchOption.AllDirectories))
                File.Delete(file);
            // Loading with no file leaves the entries already in the list.
            next.LoadData();
            Assert.Equal(new[] { "Create Folder" }, Ui.Column(Modal.Find<ListView>(next, "listView1"), 1));
        }

        [Fact]
        public void PreviewCache_ReplacesStaleEntryIgnoresUnknownAndClears()
        {
            var w = new World();
            w.GetAll();
            var cache = PreviewServerCacheManager.Instance;
            var readme = w.Item("$/Demo/Main/readme.txt");
            cache.Add(readme, PreviewServerCacheManager.CacheType.Text);
            cache.Add(w.Item("$/Demo/Main/src/hello.py"), PreviewServerCacheManager.CacheType.Text);
            Func<int> files = () => Directory.GetFiles(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), "*.cache", SearchOption.AllDirectories).Length;
            // Number of cache files after caching two items.
            var count = files();
            w.Workspace.CheckOut(readme, false);
            File.WriteAllText(w.LocalPath(readme.FullServerPath), "new text");
            // Checking in new readme content makes the cached entry stale.
            w.Workspace.CheckIn(w.Pending(), "Rewrite", "", "", "");
            // Add sees the newer version and returns the new text. The unchanged file count shows
            // the stale file was replaced, not kept beside the new one.
            Assert.Equal("new text", cache.Add(w.Item(readme.FullServerPath), PreviewServerCacheManager.CacheType.Text));
            Assert.Equal("new text", cache.GetText(readme.FullServerPath));
            Assert.Equal(count, files());
            // The saved index, loaded again on a machine ahead of UTC, holds the entry as current.
            cache.Save();
            var zone = Environment.GetEnvironmentVariable("TZ");
            // A zone ahead of UTC makes local times differ from UTC. ClearCachedData makes
            // TimeZoneInfo.Local pick up the new TZ.
            Environment.SetEnvironmentVariable("TZ", "Asia/Tokyo");
            TimeZoneInfo.ClearCachedData();
            PreviewServerCacheManager loaded;
            try
            {
                // The constructor is not public, so Activator is asked for non-public
                // constructors. The new instance loads the index saved above.
                loaded = (PreviewServerCacheManager)Activator.CreateInstance(typeof(PreviewServerCacheManager), true);
            }
            finally
            {
                // The zone is restored in finally so later cases run in the usual zone even if
                // loading throws.
                Environment.SetEnvironmentVariable("TZ", zone);
                TimeZoneInfo.ClearCachedData();
            }
            var next = loaded._id;
            Assert.Equal("new text", loaded.Add(w.Item(readme.FullServerPath), PreviewServerCacheManager.CacheType.Text));
            // An unchanged _id shows Add used the loaded entry instead of caching it again.
            Assert.Equal(next, loaded._id);
            // Removing an unknown path must not throw.
            cache.Remove("$/Demo/nothing");
            cache.Clear();
            Assert.False(cache.Exists(readme.FullServerPath) || cache.Exists("$/Demo/Main/src/hello.py"));
            // After Clear, no image is returned for the path.
            Assert.Null(cache.GetImage(readme.FullServerPath));
        }

        /// <summary>A 3x2 source against a 2x2 image; only the overlap is compared.</summary>
        [Theory]
        [InlineData(CompareImageControl.ResultMode.Red, "FFFF0000", "FF0000FF")]
        [InlineData(CompareImageControl.ResultMode.BlackAndWhite, "FFFFFFFF", "FF000000")]
        [InlineData(CompareImageControl.ResultMode.Squared, "FF00FFFF", "FF0000FF")]
        public void ScanPicture_MarksDifferencesByResultMode(CompareImageControl.ResultMode mode, string differing, string same)
        {
            var compare = new CompareImageControl();
            var other = Images.Filled(2, 2, Color.Blue);
            other.SetPixel(1, 0, Color.Lime);
            other.SetPixel(0, 1, Color.Red);
            // The other image is blue except lime at (1,0) and red at (0,1), giving 2 differences.
            // The source's third column has no counterpart, so it is not compared.
            compare.ScanPicture(Images.Filled(3, 2, Color.Blue), other, mode);
            Assert.Equal(2, compare.NumDifferences);
            var result = (Bitmap)Modal.Find<PictureBoxEx>(compare, "pictureBoxEx1").Image;
            // (1,0) takes the mode's difference colour and (0,0) its same colour, while (2,1)
            // outside the overlap keeps the source blue.
            Assert.Equal(new[] { differing, same, "FF0000FF" }, new[] { result.GetPixel(1, 0), result.GetPixel(0, 0), result.GetPixel(2, 1) }.Select(c => c.ToArgb().ToString("X8")));
            // A null source resets the count to 0.
            compare.ScanPicture(null, other, mode);
            Assert.Equal(0, compare.NumDifferences);
        }

        [Fact]
        public void ItemSet_SplitsServerPathIntoParentAndNameAndMarksQueriedFolder()
        {
            var w = new World();
            var set = new TfsSourceControlItemSet(w.Server, w.Workspace, "$/Demo/Main", SourceControlItemSet.RecurseMode.OneLevel, null);
            // The queried folder comes first, marked IsRoot with parent "$/Demo" and name "Main",
            // followed by its children with that folder as their parent.
            Assert.Equal(new[] { "True $/Demo Main", "False $/Demo/Main readme.txt", "False $/Demo/Main src" },
                set.Select(i => i.IsRoot + " " + i.ParentName + " " + i.LocalFileNameOnly));
            Assert.Equal(w.LocalPath("$/Demo/Main/readme.txt"), set[1].FullLocalPath);
            // An empty path with full recursion yields one root item named after the collection.
            var root = new TfsSourceControlItemSet(w.Server, w.Workspace, "", SourceControlItemSet.RecurseMode.Full, null).Single();
            Assert.True(root.IsRoot);
            Assert.Equal("DefaultCollection", root.LocalFileNameOnly);
        }

        [Fact]
        public void ItemChange_ReportsChangeKindsAndChangesetNotes()
        {
            var w = new World();
            w.GetAll();
            var readme = w.Item("$/Demo/Main/readme.txt");
            var settings = w.Item("$/Demo/Main/src/settings.ini");
            // History is newest first, so Last is the oldest change that readme is rolled back to;
            // the checkin becomes changeset 5 and the delete below becomes 6.
            w.Workspace.Rollback(readme, readme.GetHistory().Last());
            w.Workspace.CheckIn(w.Pending(), "Back to the first readme", "", "", "");
            settings.DeleteServerCopy();
            w.Workspace.CheckIn(w.Pending(), "Drop the settings", "", "", "");
            Func<SourceControlItemChange, string> kinds = c => c.ChangeSetId + ":" + (c.WasAdded ? "A" : "") + (c.WasEdited ? "E" : "") + (c.WasDeleted ? "D" : "") + (c.WasRenamed ? "N" : "") + (c.WasRollback ? "R" : "");
            // The rollback shows as both edit and rollback ("5:ER").
            Assert.Equal(new[] { "5:ER", "4:E", "1:A" }, w.Item(readme.FullServerPath).GetHistory().Select(kinds));
            Assert.Equal("6:D", kinds(settings.GetHistoryChange(6)));
            // An unknown changeset throws, and LastError names its number.
            Assert.Throws<InvalidOperationException>(() => w.Server.GetChangeSet(99));
            Assert.Contains("99", w.Server.LastError);
            var first = w.Item("$/Demo/Main/src/hello.py").GetHistoryChange(2);
            // Changeset 2 carries its committer, comment and two reviewer notes, and the security
            // note is empty.
            Assert.Equal(new[] { "bob", "Read the greeting from settings.ini", "alice", "carol", "" },
                new[] { first.Committer, first.Comment, first.CodeReviewerComment, first.PerformanceReviewerComment, first.SecurityReviewerComment });
        }

        [Fact]
        public void PendingChangesEntries_HaveTheirFilesHistoryAndGetLatestOfPendingAddFolderDoesNothing()
        {
            var w = new World();
            w.GetAll();
            var readme = w.Item("$/Demo/Main/readme.txt");
            // Readme is checked out and a new local docs folder is imported, giving two pending
            // changes.
            w.Workspace.CheckOut(readme, false);
            var docs = Directory.CreateDirectory(Path.Combine(w.Local, "Main", "docs")).FullName;
            w.Workspace.ImportItem(new LocalItem(null) { FullLocalPath = docs }, "", true);
            var pending = w.Pending();
            var edited = pending.Single(i => i.FullServerPath == readme.FullServerPath);
            // The pending entry reports the same history as the server item.
            Assert.Equal(readme.GetHistory().Select(c => c.ChangeSetId), edited.GetHistory().Select(c => c.ChangeSetId));
            edited.GetVersion(1, false, edited.FullLocalPath);
            // GetVersion writes version 1's content over the local file.
            Assert.Equal(w.Content(1, readme.FullServerPath), File.ReadAllText(edited.FullLocalPath));
            var added = pending.Single(i => i.FullServerPath == "$/Demo/Main/docs");
            // A pending add has no history yet.
            Assert.Empty(added.GetHistory());
            added.GetLatest(true, null, false);
            // Getting latest on the pending folder leaves both pending changes in place.
            Assert.Equal(2, w.Pending().Count);
        }

        [Fact]
        public void DeletingLocalOnlyFolderFromTree_EmptiesFileList()
        {
            var w = new World();
            // Folder and file exist only on disk, with nothing on the server.
            var extra = Directory.CreateDirectory(Path.Combine(w.Local, "Main", "extra")).FullName;
            File.WriteAllText(Path.Combine(extra, "note.txt"), "note");
            using (var main = Ui.Started(w))
            {
                // Selecting the folder in the tree fills FileList with its local contents.
                var menu = Ui.TreeMenu(Modal.Find<FolderControl>(main, "FolderControl"), @"DefaultCollection\Workspace\Main\extra");
                var list = Modal.Find<ListView>(main, "FileList");
                Assert.Equal(new[] { "note.txt" }, Ui.Column(list, 0));
                // The confirm dialog is queued with DeleteLocal ticked so the delete also removes
                // the folder from disk.
                Modal.Press("ButtonOK", f => Modal.Find<CheckBox>(f, "DeleteLocal").Checked = true);
                menu.CommandDeleteItems();
                Assert.False(Directory.Exists(extra));
                // After the delete, the file list is emptied as well as the disk folder.
                Assert.Empty(list.Items);
                main.Close();
            }
        }

        [Fact]
        public void Connect_FailsForCollectionNotInStore()
        {
            // Connect looks collections up in a fresh, empty store.
            Env.NewStore();
            var server = Ui.NewServer(null);
            server.Uri = new Uri("http://localhost:8080/tfs/Missing");
            Assert.False(server.Connect());
            Assert.False(server.IsConnected);
            // Connect fails without throwing, leaves the server disconnected and names the
            // collection in LastError.
            Assert.Contains("Missing", server.LastError);
        }
    }
}
