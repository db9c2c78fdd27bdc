// Stands in for the Team Foundation client libraries (Microsoft.TeamFoundation.VersionControl.Client) and
// does the work of the file-backed stand-in server (layout in Common.cs): items and their content at every
// changeset are found by replaying the changesets in order; workspaces, labels and branch records are read
// from and written to the collection's files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.Common;
using Microsoft.TeamFoundation.VersionControl.Common;

namespace Microsoft.TeamFoundation.VersionControl.Client
{
    public enum ItemType
    {
        Any,
        Folder,
        File
    }

    public enum RecursionType
    {
        None,
        OneLevel,
        Full
    }

    public enum LockLevel
    {
        None,
        Checkin,
        CheckOut,
        Unchanged
    }

    [Flags]
    public enum ChangeType
    {
        None = 1,
        Add = 2,
        Edit = 4,
        Encoding = 8,
        Rename = 16,
        Delete = 32,
        Undelete = 64,
        Branch = 128,
        Merge = 256,
        Lock = 512,
        Rollback = 1024
    }

    [Flags]
    public enum RollbackOptions
    {
        None = 0,
        ToVersion = 1
    }

    public enum LabelChildOption
    {
        Fail,
        Replace,
        Merge
    }

    public enum LabelResultStatus
    {
        Created,
        Updated
    }

    public abstract class VersionSpec
    {
        private static readonly VersionSpec _latest = new LatestVersionSpec();

        public static VersionSpec Latest
        {
            get { return _latest; }
        }
    }

    public sealed class LatestVersionSpec : VersionSpec
    {
    }

    public sealed class ChangesetVersionSpec : VersionSpec
    {
        public ChangesetVersionSpec(int changeset)
        {
            ChangesetId = changeset;
        }

        public int ChangesetId { get; private set; }
    }

    public class ItemSpec
    {
        public ItemSpec(string item, RecursionType recursionType)
        {
            Item = item;
            RecursionType = recursionType;
        }

        public string Item { get; private set; }
        public RecursionType RecursionType { get; private set; }
    }

    public class LabelItemSpec
    {
        public LabelItemSpec(ItemSpec itemSpec, VersionSpec version, bool exclude)
        {
            ItemSpec = itemSpec;
            Version = version;
            Exclude = exclude;
        }

        public ItemSpec ItemSpec { get; private set; }
        public VersionSpec Version { get; private set; }
        public bool Exclude { get; private set; }
    }

    public class LabelResult
    {
        internal LabelResult(string label, string scope, LabelResultStatus status)
        {
            Label = label;
            Scope = scope;
            Status = status;
        }

        public string Label { get; private set; }
        public string Scope { get; private set; }
        public LabelResultStatus Status { get; private set; }
    }

    public class WorkItemCheckinInfo
    {
    }

    public class PolicyOverrideInfo
    {
    }

    public class CheckinNoteFieldValue
    {
        public CheckinNoteFieldValue(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    public class CheckinNote
    {
        public CheckinNote(CheckinNoteFieldValue[] values)
        {
            Values = values;
        }

        public CheckinNoteFieldValue[] Values { get; private set; }
    }

    public class WorkingFolder
    {
        public WorkingFolder(string serverItem, string localItem)
        {
            ServerItem = serverItem;
            LocalItem = localItem;
        }

        public string ServerItem { get; private set; }
        public string LocalItem { get; private set; }
    }

    /// <summary>An item as it stands in one changeset; files read their content from the store.</summary>
    public class Item
    {
        private readonly string _contentFile;

        internal Item(VersionControlServer server, string serverItem, ItemType itemType, int changesetId, DateTime checkinDate, string contentFile)
        {
            VersionControlServer = server;
            ServerItem = serverItem;
            ItemType = itemType;
            ChangesetId = changesetId;
            CheckinDate = checkinDate;
            _contentFile = contentFile;
        }

        public VersionControlServer VersionControlServer { get; private set; }
        public string ServerItem { get; private set; }
        public ItemType ItemType { get; private set; }
        public int ChangesetId { get; private set; }
        public DateTime CheckinDate { get; private set; }

        public long ContentLength
        {
            get { return _contentFile != null && File.Exists(_contentFile) ? new FileInfo(_contentFile).Length : 0; }
        }

        public Uri ArtifactUriLatestItemVersion
        {
            get { return new Uri(VersionControlArtifactProvider.Prefix + Uri.EscapeDataString(ServerItem)); }
        }

        internal byte[] Content
        {
            get { return File.ReadAllBytes(_contentFile); }
        }

        /// <summary>Writes this version to a local file (read-only, replacing a read-only one).</summary>
        public void DownloadFile(string localFileName)
        {
            StandInStore.WriteFile(localFileName, Content, true);
        }

        public Stream DownloadFile()
        {
            return File.OpenRead(_contentFile);
        }

        /// <summary>Puts this version at a local path: a folder is created, a file written.</summary>
        internal void WriteLocal(string localPath, bool readOnly)
        {
            if (ItemType == ItemType.Folder)
                Directory.CreateDirectory(localPath);
            else
                StandInStore.WriteFile(localPath, Content, readOnly);
        }
    }

    public class ItemSet
    {
        internal ItemSet(Item[] items)
        {
            Items = items;
        }

        public Item[] Items { get; private set; }
    }

    public class Change
    {
        internal Change(Item item, ChangeType changeType)
        {
            Item = item;
            ChangeType = changeType;
        }

        public Item Item { get; private set; }
        public ChangeType ChangeType { get; private set; }
    }

    public class Changeset
    {
        internal Changeset(int changesetId, string comment, string committer, DateTime creationDate, CheckinNote checkinNote, Change[] changes)
        {
            ChangesetId = changesetId;
            Comment = comment;
            Committer = committer;
            CreationDate = creationDate;
            CheckinNote = checkinNote;
            Changes = changes;
        }

        public int ChangesetId { get; private set; }
        public string Comment { get; private set; }
        public string Committer { get; private set; }
        public DateTime CreationDate { get; private set; }
        public CheckinNote CheckinNote { get; private set; }
        public Change[] Changes { get; private set; }

        internal Changeset WithChanges(Change[] changes)
        {
            return new Changeset(ChangesetId, Comment, Committer, CreationDate, CheckinNote, changes);
        }
    }

    public class PendingChange
    {
        internal PendingChange(XElement pending)
        {
            ServerItem = (string)pending.Attribute("ServerItem");
            LocalItem = (string)pending.Attribute("LocalItem");
            ChangeType = (ChangeType)Enum.Parse(typeof(ChangeType), (string)pending.Attribute("Type"));
            ItemType = (ItemType)Enum.Parse(typeof(ItemType), (string)pending.Attribute("ItemType"));
            Version = (int)pending.Attribute("Version");
            CreationDate = ((DateTime)pending.Attribute("Date")).ToLocalTime();
        }

        internal static XElement ToXml(string serverItem, string localItem, ChangeType changeType, ItemType itemType, int version)
        {
            return new XElement("Pending", new XAttribute("ServerItem", serverItem), new XAttribute("LocalItem", localItem),
                new XAttribute("Type", changeType), new XAttribute("ItemType", itemType), new XAttribute("Version", version),
                new XAttribute("Date", DateTime.UtcNow));
        }

        public ChangeType ChangeType { get; private set; }
        public string ServerItem { get; private set; }
        public string LocalItem { get; private set; }
        public ItemType ItemType { get; private set; }
        public DateTime CreationDate { get; private set; }

        /// <summary>The changeset the workspace had of the item when the change was pended.</summary>
        internal int Version { get; private set; }

        public bool IsAdd { get { return Has(ChangeType.Add); } }
        public bool IsBranch { get { return Has(ChangeType.Branch); } }
        public bool IsDelete { get { return Has(ChangeType.Delete); } }
        public bool IsEdit { get { return Has(ChangeType.Edit); } }
        public bool IsLock { get { return Has(ChangeType.Lock); } }
        public bool IsMerge { get { return Has(ChangeType.Merge); } }
        public bool IsRename { get { return Has(ChangeType.Rename); } }
        public bool IsRollback { get { return Has(ChangeType.Rollback); } }
        public bool IsUndelete { get { return Has(ChangeType.Undelete); } }

        /// <summary>The stand-in server keeps no shelvesets, so no change comes from one.</summary>
        public bool IsUnshelvedChange { get { return false; } }

        private bool Has(ChangeType flag)
        {
            return (ChangeType & flag) == flag;
        }
    }

    public class BranchRelative
    {
        internal BranchRelative(Item branchFromItem, Item branchToItem)
        {
            BranchFromItem = branchFromItem;
            BranchToItem = branchToItem;
        }

        public Item BranchFromItem { get; private set; }
        public Item BranchToItem { get; private set; }
    }

    public class BranchHistoryTreeItem
    {
        private readonly List<BranchHistoryTreeItem> _children = new List<BranchHistoryTreeItem>();

        internal BranchHistoryTreeItem(BranchRelative relative)
        {
            Relative = relative;
        }

        public BranchRelative Relative { get; private set; }

        public ICollection Children
        {
            get { return _children; }
        }

        internal void Add(BranchHistoryTreeItem child)
        {
            _children.Add(child);
        }
    }

    public class VersionControlLabel
    {
        public VersionControlLabel(VersionControlServer server, string name, string owner, string scope, string comment)
        {
            VersionControlServer = server;
            Name = name;
            OwnerName = owner;
            Scope = scope;
            Comment = comment;
            Items = new Item[0];
        }

        public VersionControlServer VersionControlServer { get; private set; }
        public string Name { get; private set; }
        public string OwnerName { get; private set; }
        public string Scope { get; private set; }
        public string Comment { get; private set; }
        public DateTime LastModifiedDate { get; internal set; }
        public Item[] Items { get; internal set; }
    }

    public class VersionControlArtifactProvider
    {
        internal const string Prefix = "vstfs:///VersionControl/LatestItemVersion/";
        private readonly VersionControlServer _server;

        internal VersionControlArtifactProvider(VersionControlServer server)
        {
            _server = server;
        }

        /// <summary>The latest version of the item the URI names, or null once it has been deleted.</summary>
        public Item GetLatestItemVersion(Uri artifactUri)
        {
            var path = Uri.UnescapeDataString(artifactUri.OriginalString.Substring(Prefix.Length));
            Item item;
            return _server.State(int.MaxValue).TryGetValue(path, out item) ? item : null;
        }
    }

    public class VersionControlServer
    {
        private readonly Dictionary<string, Changeset> _changesetCache = new Dictionary<string, Changeset>();

        internal VersionControlServer(TfsTeamProjectCollection collection)
        {
            TeamProjectCollection = collection;
        }

        public TfsTeamProjectCollection TeamProjectCollection { get; private set; }

        public string AuthorizedUser
        {
            get { return TeamProjectCollection.AuthorizedUser; }
        }

        public VersionControlArtifactProvider ArtifactProvider
        {
            get { return new VersionControlArtifactProvider(this); }
        }

        #region Store

        internal string StoreFile(string name)
        {
            return Path.Combine(TeamProjectCollection.StoreDirectory, name);
        }

        internal string ContentFile(int changesetId, string serverItem)
        {
            return Path.Combine(StoreFile("content"), changesetId.ToString(),
                serverItem.Substring(2).Replace('/', Path.DirectorySeparatorChar));
        }

        internal XDocument LoadWorkspaces()
        {
            return StandInStore.Load(StoreFile("workspaces.xml"), "Workspaces");
        }

        internal void SaveWorkspaces(XDocument document)
        {
            StandInStore.Save(document, StoreFile("workspaces.xml"));
        }

        internal static int Resolve(VersionSpec version, int latest)
        {
            var changeset = version as ChangesetVersionSpec;
            return changeset != null ? changeset.ChangesetId : latest;
        }

        internal static bool Within(string item, string root, RecursionType recursion)
        {
            if (VersionControlPath.Equals(item, root))
                return true;
            if (recursion == RecursionType.None || !VersionControlPath.IsSubItem(item, root))
                return false;
            return recursion == RecursionType.Full || VersionControlPath.Equals(VersionControlPath.GetFolderName(item), root);
        }

        /// <summary>All changesets, oldest first. A changeset file never changes once written, so each is read once.</summary>
        internal List<Changeset> Changesets()
        {
            var directory = StoreFile("changesets");
            if (!Directory.Exists(directory))
                return new List<Changeset>();
            var changesets = new List<Changeset>();
            foreach (var file in Directory.GetFiles(directory, "*.xml"))
            {
                var key = file + "|" + File.GetLastWriteTimeUtc(file).Ticks;
                Changeset changeset;
                if (!_changesetCache.TryGetValue(key, out changeset))
                    _changesetCache[key] = changeset = ReadChangeset(XDocument.Load(file).Root);
                changesets.Add(changeset);
            }
            return changesets.OrderBy(changeset => changeset.ChangesetId).ToList();
        }

        private Changeset ReadChangeset(XElement element)
        {
            var id = (int)element.Attribute("Id");
            var date = ((DateTime)element.Attribute("Date")).ToLocalTime();
            var changes = element.Elements("Change").Select(change =>
            {
                var serverItem = (string)change.Attribute("ServerItem");
                var changeType = (ChangeType)Enum.Parse(typeof(ChangeType), (string)change.Attribute("Type"));
                var itemType = (ItemType)Enum.Parse(typeof(ItemType), (string)change.Attribute("ItemType"));
                var content = itemType == ItemType.File && (changeType & ChangeType.Delete) == 0 ? ContentFile(id, serverItem) : null;
                return new Change(new Item(this, serverItem, itemType, id, date, content), changeType);
            }).ToArray();
            var notes = element.Elements("Note")
                .Select(note => new CheckinNoteFieldValue((string)note.Attribute("Name"), (string)note.Attribute("Value"))).ToArray();
            return new Changeset(id, (string)element.Element("Comment") ?? "", (string)element.Attribute("Committer"), date,
                new CheckinNote(notes), changes);
        }

        internal int LatestChangesetId
        {
            get
            {
                var changesets = Changesets();
                return changesets.Count == 0 ? 0 : changesets[changesets.Count - 1].ChangesetId;
            }
        }

        /// <summary>The tree as it stands at a changeset (int.MaxValue: latest), sorted by path, parents first.</summary>
        internal SortedDictionary<string, Item> State(int version)
        {
            var state = new SortedDictionary<string, Item>(StringComparer.OrdinalIgnoreCase);
            foreach (var changeset in Changesets().Where(changeset => changeset.ChangesetId <= version))
            {
                if (state.Count == 0)
                    state[VersionControlPath.RootFolder] = new Item(this, VersionControlPath.RootFolder, ItemType.Folder,
                        changeset.ChangesetId, changeset.CreationDate, null);
                foreach (var change in changeset.Changes)
                {
                    if ((change.ChangeType & ChangeType.Delete) != 0)
                        state.Remove(change.Item.ServerItem);
                    else
                        state[change.Item.ServerItem] = change.Item;
                }
            }
            return state;
        }

        /// <summary>A server path as it is, or the server path of a local path mapped by a workspace of this computer.</summary>
        internal string ServerPath(string path)
        {
            if (VersionControlPath.IsServerItem(path))
                return VersionControlPath.GetFullPath(path);
            foreach (var workspace in QueryWorkspaces(null, null, Dns.GetHostName()))
            {
                var serverItem = workspace.ServerItemFor(path);
                if (serverItem != null)
                    return serverItem;
            }
            throw new InvalidOperationException("There is no working folder mapping for " + path + ".");
        }

        #endregion

        #region Items and history

        /// <summary>The item first, then what lies below it (by recursion), sorted by path so parents come first.</summary>
        public ItemSet GetItems(string path, RecursionType recursion)
        {
            var serverItem = ServerPath(path);
            return new ItemSet(State(int.MaxValue).Values.Where(item => Within(item.ServerItem, serverItem, recursion)).ToArray());
        }

        public Changeset GetChangeset(int changesetId)
        {
            var changeset = Changesets().FirstOrDefault(c => c.ChangesetId == changesetId);
            if (changeset == null)
                throw new InvalidOperationException("TF14045: The changeset " + changesetId + " does not exist.");
            return changeset;
        }

        /// <summary>
        /// Changesets touching the item (or below it, by recursion) from versionFrom to versionTo and not after
        /// version, newest first; Changes holds the changes to those items, the queried item's first.
        /// </summary>
        public IEnumerable QueryHistory(string path, VersionSpec version, int deletionId, RecursionType recursion, string user,
            VersionSpec versionFrom, VersionSpec versionTo, int maxCount, bool includeChanges, bool slotMode)
        {
            // The deletionId and slotMode arguments are ignored in this stub; the real server uses
            // deletionId to identify a deleted item.
            var serverItem = ServerPath(path);
            var from = versionFrom == null ? 1 : Resolve(versionFrom, int.MaxValue);
            var to = Math.Min(Resolve(version, int.MaxValue), versionTo == null ? int.MaxValue : Resolve(versionTo, int.MaxValue));
            var history = new List<Changeset>();
            foreach (var changeset in Changesets().Where(c => c.ChangesetId >= from && c.ChangesetId <= to).Reverse())
            {
                if (user != null && !string.Equals(user, changeset.Committer, StringComparison.OrdinalIgnoreCase))
                    continue;
                var changes = changeset.Changes.Where(change => Within(change.Item.ServerItem, serverItem, recursion))
                    .OrderBy(change => VersionControlPath.Equals(change.Item.ServerItem, serverItem) ? 0 : 1).ToArray();
                if (changes.Length == 0)
                    continue;
                history.Add(changeset.WithChanges(includeChanges ? changes : new Change[0]));
                if (history.Count == maxCount)
                    break;
            }
            return history;
        }

        /// <summary>
        /// For each item spec, the root of the item's branch family (from the store's branch records), each
        /// tree item holding the branches made from it as children.
        /// </summary>
        public BranchHistoryTreeItem[][] GetBranchHistory(ItemSpec[] itemSpecs, VersionSpec version)
        {
            var state = State(Resolve(version, int.MaxValue));
            var branches = StandInStore.Load(StoreFile("branches.xml"), "Branches").Root.Elements("Branch")
                .Select(b => new { From = (string)b.Attribute("From"), To = (string)b.Attribute("To") }).ToList();
            Func<string, Item> itemAt = path =>
            {
                Item item;
                return state.TryGetValue(path, out item) ? item : new Item(this, path, ItemType.Any, 0, DateTime.MinValue, null);
            };
            Func<Item, string, BranchHistoryTreeItem> tree = null;
            tree = (from, path) =>
            {
                var node = new BranchHistoryTreeItem(new BranchRelative(from, itemAt(path)));
                foreach (var branch in branches.Where(b => VersionControlPath.IsSubItem(path, b.From)))
                    node.Add(tree(node.Relative.BranchToItem, branch.To + path.Substring(branch.From.Length)));
                return node;
            };
            return itemSpecs.Select(spec =>
            {
                var root = ServerPath(spec.Item);
                for (var parent = branches.FirstOrDefault(b => VersionControlPath.IsSubItem(root, b.To)); parent != null;
                     parent = branches.FirstOrDefault(b => VersionControlPath.IsSubItem(root, b.To)))
                    root = parent.From + root.Substring(parent.To.Length);
                return new[] { tree(null, root) };
            }).ToArray();
        }

        #endregion

        #region Labels

        /// <summary>
        /// Labels whose name matches (* and ? as wildcards) and whose owner matches (null: any), scoped at or below
        /// the scope, or holding an item at, above or below it.
        /// </summary>
        public VersionControlLabel[] QueryLabels(string labelName, string labelScope, string owner, bool includeItems)
        {
            var pattern = "^" + Regex.Escape(labelName ?? "*").Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
            var scope = string.IsNullOrEmpty(labelScope) ? VersionControlPath.RootFolder : ServerPath(labelScope);
            var labels = new List<VersionControlLabel>();
            foreach (var element in StandInStore.Load(StoreFile("labels.xml"), "Labels").Root.Elements("Label"))
            {
                var items = element.Elements("Item")
                    .Select(i => new { Path = (string)i.Attribute("ServerItem"), Changeset = (int)i.Attribute("Changeset") }).ToList();
                var label = new VersionControlLabel(this, (string)element.Attribute("Name"), (string)element.Attribute("Owner"),
                    (string)element.Attribute("Scope"), (string)element.Element("Comment") ?? "");
                if (!Regex.IsMatch(label.Name, pattern, RegexOptions.IgnoreCase)
                    || owner != null && !string.Equals(owner, label.OwnerName, StringComparison.OrdinalIgnoreCase)
                    || !VersionControlPath.IsSubItem(label.Scope, scope)
                    && !items.Any(i => VersionControlPath.IsSubItem(i.Path, scope) || VersionControlPath.IsSubItem(scope, i.Path)))
                    continue;
                label.LastModifiedDate = ((DateTime)element.Attribute("Date")).ToLocalTime();
                if (includeItems)
                    label.Items = items.Select(i =>
                    {
                        Item item;
                        return State(i.Changeset).TryGetValue(i.Path, out item) ? item : null;
                    }).Where(item => item != null).ToArray();
                labels.Add(label);
            }
            return labels.ToArray();
        }

        /// <summary>
        /// Labels the items (the label's scope, when empty, is the first item's team project); an existing
        /// label of that name and scope is updated, its items merged or replaced.
        /// </summary>
        public LabelResult[] CreateLabel(VersionControlLabel label, LabelItemSpec[] items, LabelChildOption options)
        {
            var document = StandInStore.Load(StoreFile("labels.xml"), "Labels");
            var scope = label.Scope;
            if (string.IsNullOrEmpty(scope))
            {
                var parts = ServerPath(items[0].ItemSpec.Item).Split('/');
                scope = parts.Length > 1 && parts[1].Length > 0 ? "$/" + parts[1] : VersionControlPath.RootFolder;
            }
            var element = document.Root.Elements("Label").FirstOrDefault(l =>
                string.Equals((string)l.Attribute("Name"), label.Name, StringComparison.OrdinalIgnoreCase)
                && VersionControlPath.Equals((string)l.Attribute("Scope"), scope));
            var status = element == null ? LabelResultStatus.Created : LabelResultStatus.Updated;
            if (element == null)
                document.Root.Add(element = new XElement("Label", new XAttribute("Name", label.Name),
                    new XAttribute("Owner", label.OwnerName ?? AuthorizedUser), new XAttribute("Scope", scope)));
            else if (options == LabelChildOption.Replace)
                element.Elements("Item").Remove();
            element.SetAttributeValue("Date", DateTime.UtcNow);
            element.SetElementValue("Comment", label.Comment ?? "");
            foreach (var spec in items)
            {
                var serverItem = ServerPath(spec.ItemSpec.Item);
                foreach (var item in State(Resolve(spec.Version, int.MaxValue)).Values
                             .Where(i => Within(i.ServerItem, serverItem, spec.ItemSpec.RecursionType)))
                {
                    element.Elements("Item").Where(i => VersionControlPath.Equals((string)i.Attribute("ServerItem"), item.ServerItem)).Remove();
                    if (!spec.Exclude)
                        element.Add(new XElement("Item", new XAttribute("ServerItem", item.ServerItem), new XAttribute("Changeset", item.ChangesetId)));
                }
            }
            StandInStore.Save(document, StoreFile("labels.xml"));
            return new[] { new LabelResult(label.Name, scope, status) };
        }

        #endregion

        #region Workspaces

        /// <summary>Workspaces by name, owner and computer; null matches any.</summary>
        public Workspace[] QueryWorkspaces(string workspaceName, string workspaceOwner, string computer)
        {
            Func<XElement, string, string, bool> match = (element, attribute, value) =>
                value == null || string.Equals((string)element.Attribute(attribute), value, StringComparison.OrdinalIgnoreCase);
            return LoadWorkspaces().Root.Elements("Workspace")
                .Where(e => match(e, "Name", workspaceName) && match(e, "Owner", workspaceOwner) && match(e, "Computer", computer))
                .Select(e => new Workspace(this, (string)e.Attribute("Name"), (string)e.Attribute("Owner"), (string)e.Attribute("Computer")))
                .ToArray();
        }

        public Workspace GetWorkspace(string workspaceName, string workspaceOwner)
        {
            return QueryWorkspaces(workspaceName, workspaceOwner, null).FirstOrDefault();
        }

        /// <summary>A new workspace owned by the signed-in user on this computer.</summary>
        public Workspace CreateWorkspace(string name)
        {
            if (GetWorkspace(name, AuthorizedUser) != null)
                throw new InvalidOperationException("TF14044: The workspace " + name + ";" + AuthorizedUser + " already exists.");
            var document = LoadWorkspaces();
            document.Root.Add(new XElement("Workspace", new XAttribute("Name", name), new XAttribute("Owner", AuthorizedUser),
                new XAttribute("Computer", Dns.GetHostName())));
            SaveWorkspaces(document);
            return GetWorkspace(name, AuthorizedUser);
        }

        public bool DeleteWorkspace(string workspaceName, string workspaceOwner)
        {
            var document = LoadWorkspaces();
            var workspaces = document.Root.Elements("Workspace").Where(e =>
                string.Equals((string)e.Attribute("Name"), workspaceName, StringComparison.OrdinalIgnoreCase)
                && string.Equals((string)e.Attribute("Owner"), workspaceOwner, StringComparison.OrdinalIgnoreCase)).ToList();
            workspaces.ForEach(e => e.Remove());
            SaveWorkspaces(document);
            return workspaces.Count > 0;
        }

        #endregion
    }

    /// <summary>A workspace of the store; each call reads (and each change writes) its entry in workspaces.xml.</summary>
    public class Workspace
    {
        internal Workspace(VersionControlServer server, string name, string owner, string computer)
        {
            VersionControlServer = server;
            Name = name;
            OwnerName = owner;
            Computer = computer;
        }

        public VersionControlServer VersionControlServer { get; private set; }
        public string Name { get; private set; }
        public string OwnerName { get; private set; }
        public string Computer { get; private set; }

        private XElement Entry(XDocument document)
        {
            return document.Root.Elements("Workspace").First(e =>
                string.Equals((string)e.Attribute("Name"), Name, StringComparison.OrdinalIgnoreCase)
                && string.Equals((string)e.Attribute("Owner"), OwnerName, StringComparison.OrdinalIgnoreCase));
        }

        private void Update(Action<XElement> change)
        {
            var document = VersionControlServer.LoadWorkspaces();
            change(Entry(document));
            VersionControlServer.SaveWorkspaces(document);
        }

        private static bool Pended(XElement entry, string serverItem)
        {
            return entry.Elements("Pending").Any(p => VersionControlPath.Equals((string)p.Attribute("ServerItem"), serverItem));
        }

        private static void Pend(XElement entry, XElement pending)
        {
            var serverItem = (string)pending.Attribute("ServerItem");
            entry.Elements("Pending").Where(p => VersionControlPath.Equals((string)p.Attribute("ServerItem"), serverItem)).Remove();
            entry.Add(pending);
        }

        private string ResolvePath(string path)
        {
            return VersionControlPath.IsServerItem(path) ? VersionControlPath.GetFullPath(path) : GetServerItemForLocalItem(path);
        }

        private string LocalFor(string serverItem)
        {
            return GetWorkingFolderForServerItem(serverItem).LocalItem;
        }

        public WorkingFolder[] Folders
        {
            get
            {
                return Entry(VersionControlServer.LoadWorkspaces()).Elements("Folder")
                    .Select(f => new WorkingFolder((string)f.Attribute("ServerItem"), (string)f.Attribute("LocalItem"))).ToArray();
            }
        }

        public void CreateMapping(WorkingFolder workingFolder)
        {
            Update(entry => entry.Add(new XElement("Folder",
                new XAttribute("ServerItem", VersionControlPath.GetFullPath(workingFolder.ServerItem)),
                new XAttribute("LocalItem", StandInStore.LocalPath(workingFolder.LocalItem)))));
        }

        /// <summary>The mapping covering the item, its LocalItem being the item's own local path.</summary>
        public WorkingFolder GetWorkingFolderForServerItem(string serverItem)
        {
            var item = VersionControlPath.GetFullPath(serverItem);
            var folder = Folders.Where(f => VersionControlPath.IsSubItem(item, f.ServerItem))
                .OrderByDescending(f => f.ServerItem.Length).FirstOrDefault();
            if (folder == null)
                throw new InvalidOperationException("TF14061: The item " + item + " is not mapped in workspace " + Name + ".");
            var rest = item.Substring(folder.ServerItem.Length).Trim('/');
            return new WorkingFolder(item, rest.Length == 0
                ? folder.LocalItem
                : Path.Combine(folder.LocalItem, rest.Replace('/', Path.DirectorySeparatorChar)));
        }

        internal string ServerItemFor(string localItem)
        {
            var local = StandInStore.LocalPath(localItem);
            var folder = Folders.Where(f => StandInStore.IsLocalSubItem(local, f.LocalItem))
                .OrderByDescending(f => f.LocalItem.Length).FirstOrDefault();
            if (folder == null)
                return null;
            var rest = local.Substring(folder.LocalItem.Length).Trim(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/');
            return rest.Length == 0 ? folder.ServerItem : folder.ServerItem.TrimEnd('/') + "/" + rest;
        }

        public string GetServerItemForLocalItem(string localItem)
        {
            var serverItem = ServerItemFor(localItem);
            if (serverItem == null)
                throw new InvalidOperationException("TF14061: The path " + localItem + " is not mapped in workspace " + Name + ".");
            return serverItem;
        }

        public PendingChange[] GetPendingChanges()
        {
            return Entry(VersionControlServer.LoadWorkspaces()).Elements("Pending").Select(p => new PendingChange(p))
                .OrderBy(p => p.ServerItem, StringComparer.OrdinalIgnoreCase).ToArray();
        }

        /// <summary>The pending change of the item itself (server or local path).</summary>
        public PendingChange[] GetPendingChanges(string path)
        {
            var serverItem = ResolvePath(path);
            return GetPendingChanges().Where(p => VersionControlPath.Equals(p.ServerItem, serverItem)).ToArray();
        }

        /// <summary>
        /// Pends adds for the local file or folder, its parents not yet on the server and, when recursive,
        /// everything below it not yet on the server. Returns the number of adds pended.
        /// </summary>
        public int PendAdd(string path, bool recursive)
        {
            var local = StandInStore.LocalPath(path);
            var targets = new List<string>();
            for (var parent = Path.GetDirectoryName(local); parent != null && ServerItemFor(parent) != null; parent = Path.GetDirectoryName(parent))
                targets.Insert(0, parent);
            targets.Add(local);
            if (recursive && Directory.Exists(local))
                targets.AddRange(Directory.GetFileSystemEntries(local, "*", SearchOption.AllDirectories).OrderBy(p => p, StringComparer.Ordinal));
            var latest = VersionControlServer.State(int.MaxValue);
            var count = 0;
            Update(entry =>
            {
                foreach (var target in targets)
                {
                    var serverItem = ServerItemFor(target);
                    if (latest.ContainsKey(serverItem) || Pended(entry, serverItem))
                        continue;
                    entry.Add(PendingChange.ToXml(serverItem, target, ChangeType.Add,
                        Directory.Exists(target) ? ItemType.Folder : ItemType.File, 0));
                    count++;
                }
            });
            return count;
        }

        /// <summary>Pends edits for the files at the path (by recursion) and makes their local copies writable.</summary>
        public int PendEdit(string path, RecursionType recursion)
        {
            var serverItem = ResolvePath(path);
            var files = VersionControlServer.State(int.MaxValue).Values
                .Where(i => i.ItemType == ItemType.File && VersionControlServer.Within(i.ServerItem, serverItem, recursion)).ToList();
            var count = 0;
            Update(entry =>
            {
                foreach (var item in files.Where(i => !Pended(entry, i.ServerItem)))
                {
                    var local = LocalFor(item.ServerItem);
                    entry.Add(PendingChange.ToXml(item.ServerItem, local, ChangeType.Edit, ItemType.File, item.ChangesetId));
                    StandInStore.MakeWritable(local);
                    count++;
                }
            });
            return count;
        }

        /// <summary>Pends a delete of the item (replacing pending changes at or below it) and removes the local copy.</summary>
        public int PendDelete(string path)
        {
            var serverItem = ResolvePath(path);
            Item item;
            if (!VersionControlServer.State(int.MaxValue).TryGetValue(serverItem, out item))
                return 0;
            var local = LocalFor(item.ServerItem);
            Update(entry =>
            {
                entry.Elements("Pending").Where(p => VersionControlPath.IsSubItem((string)p.Attribute("ServerItem"), item.ServerItem)).Remove();
                entry.Add(PendingChange.ToXml(item.ServerItem, local, ChangeType.Delete, item.ItemType, item.ChangesetId));
            });
            StandInStore.DeleteLocal(local);
            return 1;
        }

        /// <summary>
        /// Undoes the pending changes at or below the path: an edit gets the workspace version back (read-only),
        /// a delete gets the item back, an undelete removes it, an add is only dropped.
        /// </summary>
        public int Undo(string path)
        {
            var serverItem = ResolvePath(path);
            var undone = GetPendingChanges().Where(p => VersionControlPath.IsSubItem(p.ServerItem, serverItem)).ToList();
            Update(entry => entry.Elements("Pending").Where(p => VersionControlPath.IsSubItem((string)p.Attribute("ServerItem"), serverItem)).Remove());
            foreach (var change in undone)
            {
                if (change.IsEdit)
                    VersionControlServer.State(change.Version)[change.ServerItem].WriteLocal(change.LocalItem, true);
                else if (change.IsDelete)
                    foreach (var item in VersionControlServer.State(int.MaxValue).Values.Where(i => VersionControlPath.IsSubItem(i.ServerItem, change.ServerItem)))
                        item.WriteLocal(LocalFor(item.ServerItem), true);
                else if (change.IsUndelete)
                    StandInStore.DeleteLocal(change.LocalItem);
            }
            return undone.Count;
        }

        /// <summary>
        /// Checks in the given pending changes as a new changeset: the local content of each add and edit, the
        /// deletes (a folder's with everything below it), the comment, the signed-in user as committer, the date
        /// and the check-in note values. Returns the new changeset's id (0 when none of the changes is pending).
        /// </summary>
        public int CheckIn(PendingChange[] changes, string comment, CheckinNote checkinNote, WorkItemCheckinInfo[] workItemChanges,
            PolicyOverrideInfo policyOverride)
        {
            // The workItemChanges and policyOverride arguments are ignored, so no work item is
            // linked and no policy is evaluated, unlike the real client. A server version newer
            // than the one the change was pended against is not treated as a conflict here, though
            // the real server reports one.
            var pending = GetPendingChanges()
                .Where(p => changes.Any(c => VersionControlPath.Equals(c.ServerItem, p.ServerItem))).ToList();
            if (pending.Count == 0)
                return 0;
            var server = VersionControlServer;
            var latest = server.State(int.MaxValue);
            var id = server.LatestChangesetId + 1;
            var changeset = new XElement("Changeset", new XAttribute("Id", id), new XAttribute("Committer", server.AuthorizedUser),
                new XAttribute("Date", DateTime.UtcNow), new XElement("Comment", comment ?? ""));
            if (checkinNote != null)
                foreach (var note in checkinNote.Values)
                    changeset.Add(new XElement("Note", new XAttribute("Name", note.Name), new XAttribute("Value", note.Value ?? "")));
            var recorded = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var change in pending)
            {
                if (change.IsDelete)
                {
                    foreach (var item in latest.Values.Where(i => VersionControlPath.IsSubItem(i.ServerItem, change.ServerItem) && recorded.Add(i.ServerItem)))
                        changeset.Add(new XElement("Change", new XAttribute("ServerItem", item.ServerItem),
                            new XAttribute("Type", change.ChangeType), new XAttribute("ItemType", item.ItemType)));
                    continue;
                }
                if (!recorded.Add(change.ServerItem))
                    continue;
                changeset.Add(new XElement("Change", new XAttribute("ServerItem", change.ServerItem),
                    new XAttribute("Type", change.ChangeType), new XAttribute("ItemType", change.ItemType)));
                if (change.ItemType == ItemType.File)
                {
                    StandInStore.WriteFile(server.ContentFile(id, change.ServerItem), File.ReadAllBytes(change.LocalItem), false);
                    File.SetAttributes(change.LocalItem, File.GetAttributes(change.LocalItem) | FileAttributes.ReadOnly);
                }
            }
            StandInStore.Save(new XDocument(changeset), server.StoreFile(Path.Combine("changesets", id + ".xml")));
            Update(entry => entry.Elements("Pending")
                .Where(p => pending.Any(c => VersionControlPath.Equals(c.ServerItem, (string)p.Attribute("ServerItem")))).Remove());
            return id;
        }

        /// <summary>
        /// With RollbackOptions.ToVersion pends the changes that bring each item at the paths (by recursion) back to
        /// its state at versionTo (otherwise to the state before versionFrom): edits and undeletes put that content
        /// in the local file (writable), deletes remove the local copy. Returns the number of changes pended.
        /// </summary>
        public int Rollback(string[] paths, RecursionType recursion, VersionSpec itemSpecVersion, VersionSpec versionFrom,
            VersionSpec versionTo, LockLevel lockLevel, RollbackOptions options, string[] itemAttributeFilters)
        {
            // The itemSpecVersion, lockLevel and itemAttributeFilters arguments are ignored in
            // this stub; the real server applies the lock level to the pended changes.
            var server = VersionControlServer;
            var latest = server.State(int.MaxValue);
            var target = (options & RollbackOptions.ToVersion) != 0
                ? VersionControlServer.Resolve(versionTo, server.LatestChangesetId)
                : VersionControlServer.Resolve(versionFrom, server.LatestChangesetId) - 1;
            var old = server.State(target);
            var count = 0;
            foreach (var serverItem in paths.Select(ResolvePath))
            {
                var keys = latest.Keys.Union(old.Keys, StringComparer.OrdinalIgnoreCase)
                    .Where(k => VersionControlServer.Within(k, serverItem, recursion)).OrderBy(k => k, StringComparer.OrdinalIgnoreCase).ToList();
                foreach (var key in keys)
                {
                    Item now, then;
                    latest.TryGetValue(key, out now);
                    old.TryGetValue(key, out then);
                    ChangeType changeType;
                    if (then == null)
                        changeType = ChangeType.Delete;
                    else if (now == null)
                        changeType = ChangeType.Undelete;
                    else if (then.ItemType == ItemType.File && then.ChangesetId != now.ChangesetId && !then.Content.SequenceEqual(now.Content))
                        changeType = ChangeType.Edit;
                    else
                        continue;
                    var item = now ?? then;
                    var local = LocalFor(key);
                    Update(entry => Pend(entry, PendingChange.ToXml(item.ServerItem, local, ChangeType.Rollback | changeType, item.ItemType, item.ChangesetId)));
                    if (changeType == ChangeType.Delete)
                        StandInStore.DeleteLocal(local);
                    else
                        then.WriteLocal(local, false);
                    count++;
                }
            }
            return count;
        }
    }
}
