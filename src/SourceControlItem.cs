/*
 * Models one entry in a source control view (a file, a folder or a pending changes root) and ties
 * it to its server, its workspace and the UI elements that show it. Shared public fields hold its
 * paths, change set and pending change, and are set from outside. Derived classes supply the
 * version control work, such as history, labels, branches, check-out, check-in, get, diff and
 * deletes. Only the type tests and ShowProperties are implemented at this level.
 */
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.VersionControl.Client;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace TeamEXPRO
{
    public abstract class SourceControlItem : SourceControlBase
    {
        public SourceControlItem ParentItem;

        public bool IsRoot;
        public SourceControlPendingChange PendingChange;
        public bool IsDeleted;
        public int ChangeSetId;
        public SourceControlItemType ItemType;

        /// <summary>
        /// The item keeps separate references to its tree node, its pending changes and source
        /// control tree nodes, and its list view row, so it can be reached from each of these
        /// views.
        /// </summary>
        public TreeNode Node;
        public SourceControlWorkspace Workspace;
        public SourceControlServer Server;
        public TreeNode PendingChangesNode;
        public TreeNode SourceControlNode;
        public ListViewItem ListItem;

        public string LocalFileNameOnly;
        public string FullServerPath;
        public string ParentName;
        public string FullLocalPath;

        public abstract DateTime CheckInDate { get; }

        public abstract DateTime ModifiedDate { get; }

        public abstract long FileSize { get; }

        public abstract SourceControlItem Clone();

        public abstract string Icon { get; }

        /// <summary>
        /// Each of the three type checks compares ItemType with a single enum value, so at most one
        /// of them is true for any item.
        /// </summary>
        public bool IsFile
        {
            get { return ItemType == SourceControlItemType.File; }
        }

        public bool IsFolder
        {
            get { return ItemType == SourceControlItemType.Folder; }
        }

        public bool IsPendingChangesRoot
        {
            get { return ItemType == SourceControlItemType.PendingChangesRoot; }
        }

        public abstract List<SourceControlItemChange> GetHistory();

        public abstract SourceControlItemChange GetHistoryChange(int changeSetId);

        public abstract List<SourceControlLabel> GetLabels();

        public abstract List<SourceControlBranch> GetBranches();

        public abstract void CheckOut();

        public abstract void Undo();

        public abstract void ShowDifferences(SourceControlItemChange change);
        public abstract void ShowDifferences();

        public void ShowProperties()
        {
            // The properties dialog opens only when the local copy exists. For a server-only item,
            // or a null or empty path, File.Exists returns false and nothing happens.
            if (File.Exists(FullLocalPath))
            {
                NativeMethods.ShowFileProperties(FullLocalPath);
            }
        }

        public abstract void ViewInRegisteredProgram();

        public abstract void DeleteServerCopy();

        public abstract bool Import(string comment, bool recursive);

        public abstract void DeleteLocalCopy();

        public abstract void DeleteServerAndLocalCopies();

        public abstract SourceControlItem CreateFolder(string folderName);

        public abstract bool CheckIn(string comment, string codeReviewerComment, string performanceReviewerComment, string securityReviewerComment);

        public abstract void GetLatest(bool recursive, string destFolder, bool silent);

        public abstract void GetVersion(int changeSetId, bool recursive, string destFolder);

        /// <summary>
        /// Only derived types can construct an item. The log control goes straight to
        /// SourceControlBase and may be null.
        /// </summary>
        protected SourceControlItem(LogControl logControl) : base(logControl)
        {
        }
    }
}
