/*
 * Models an item known only from the local disk. Its date, size, existence and icon are read from
 * the file system on every access rather than cached. Its history, label and branch queries return
 * empty lists. Import and Undo hand the work to the workspace and, only on success, update
 * PendingChange and redraw the tree icon through ShowIcon. CreateFolder makes child items of the
 * same kind.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TeamEXPRO
{
    /// <summary>
    /// A folder (or a file listed in one) that exists only on disk, under a workspace's mapped
    /// folder. It can be imported (a pending add), checked in, undone, viewed, given subfolders and
    /// deleted; the server commands that the menu disables for it (history, get latest, check out,
    /// differences) do nothing.
    /// </summary>
    public sealed class LocalItem : SourceControlItem
    {
        public LocalItem(LogControl logControl) : base(logControl)
        {
        }

        public override SourceControlItem Clone()
        {
            // Properties are copied one by one, so any property not listed keeps its default in
            // the clone. ParentItem is assigned, not cloned, so both share the same parent object.
            return new LocalItem(_logControl)
            {
                ChangeSetId = this.ChangeSetId,
                FullLocalPath = this.FullLocalPath,
                FullServerPath = this.FullServerPath,
                IsDeleted = this.IsDeleted,
                IsRoot = this.IsRoot,
                ItemType = this.ItemType,
                ListItem = this.ListItem,
                LocalFileNameOnly = this.LocalFileNameOnly,
                Node = this.Node,
                ParentItem = this.ParentItem,
                ParentName = this.ParentName,
                PendingChange = this.PendingChange,
                PendingChangesNode = this.PendingChangesNode,
                Server = this.Server,
                SourceControlNode = this.SourceControlNode,
                Workspace = this.Workspace
            };
        }

        /// <summary>
        /// Never checked in, so the last write time on disk stands in for it.
        /// </summary>
        public override DateTime CheckInDate
        {
            get { return ModifiedDate; }
        }

        public override DateTime ModifiedDate
        {
            // File.GetLastWriteTime does not throw for a missing path but returns a placeholder
            // time, so the Exists check makes a missing item read as DateTime.MinValue.
            get { return Exists ? File.GetLastWriteTime(FullLocalPath) : DateTime.MinValue; }
        }

        public override long FileSize
        {
            get { return IsFile && Exists ? new FileInfo(FullLocalPath).Length : 0; }
        }

        private bool Exists
        {
            // ItemType picks the API: Directory.Exists on a file path, or File.Exists on a folder
            // path, would return false.
            get { return IsFile ? File.Exists(FullLocalPath) : Directory.Exists(FullLocalPath); }
        }

        public override string Icon
        {
            get
            {
                if (IsFile)
                {
                    // Missing is checked before pending, so an imported file later deleted from
                    // disk shows the missing icon. Once Import sets PendingChange, an existing
                    // file shows the import icon.
                    return !Exists ? "filemissing16x16.ico" : PendingChange != null ? "fileimport16x16.ico" : "file16x16.ico";
                }
                if (!Exists)
                {
                    return "foldermissing16x16.ico";
                }
                return PendingChange != null ? "createnewfolder16x16.ico" : "localclosedfolder16x16.ico";
            }
        }

        public override List<SourceControlItemChange> GetHistory()
        {
            return new List<SourceControlItemChange>();
        }

        public override SourceControlItemChange GetHistoryChange(int changeSetId)
        {
            return null;
        }

        public override List<SourceControlLabel> GetLabels()
        {
            return new List<SourceControlLabel>();
        }

        public override List<SourceControlBranch> GetBranches()
        {
            return new List<SourceControlBranch>();
        }

        public override void CheckOut()
        {
        }

        public override void Undo()
        {
            // On a false result, the pending change and the icon are left as they were.
            if (Workspace.Undo(this))
            {
                PendingChange = null;
                ShowIcon();
            }
        }

        public override void ShowDifferences(SourceControlItemChange change)
        {
        }

        public override void ShowDifferences()
        {
        }

        public override void ViewInRegisteredProgram()
        {
            try
            {
                // UseShellExecute opens the path with the program the shell associates with it;
                // any exception ends in a message box instead of reaching the caller.
                var startInfo = new ProcessStartInfo(FullLocalPath) { UseShellExecute = true };
                NativeMethods.UseDesktopOpener(startInfo);
                Process.Start(startInfo);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public override void DeleteServerCopy()
        {
        }

        /// <summary>
        /// Pends the add and keeps the folder's pending change, so the menu offers check-in and
        /// undo for it at once.
        /// </summary>
        public override bool Import(string comment, bool recursive)
        {
            if (!Workspace.ImportItem(this, comment, recursive))
            {
                return false;
            }
            // String == is an ordinal, case-sensitive match, so the pending change's Name must
            // equal FullLocalPath exactly. With no match, PendingChange becomes null and the plain
            // icon is shown.
            PendingChange = Workspace.GetPendingChanges().FirstOrDefault(change => change.Name == FullLocalPath);
            ShowIcon();
            return true;
        }

        private void ShowIcon()
        {
            if (Node != null)
            {
                // Both keys are set so the icon does not change when the node is selected; items
                // with no tree node are skipped.
                Node.ImageKey = Node.SelectedImageKey = Icon;
            }
        }

        public override void DeleteLocalCopy()
        {
            try
            {
                // Failures are shown in a message box and not rethrown, so the caller gets no sign
                // that the delete failed.
                DirectoryEx.DeleteRecursive(FullLocalPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public override void DeleteServerAndLocalCopies()
        {
            // With no server copy, deleting both copies is the same as deleting the local one.
            DeleteLocalCopy();
        }

        /// <summary>
        /// As TfsSourceControlItem.CreateFolder: the folder is created on disk only, and null is
        /// returned if creation fails.
        /// </summary>
        public override SourceControlItem CreateFolder(string folderName)
        {
            var scItem = new LocalItem(_logControl);
            scItem.LocalFileNameOnly = folderName;
            scItem.FullLocalPath = Path.Combine(FullLocalPath, folderName);

            try
            {
                // CreateDirectory succeeds without error when the folder already exists, so a new
                // item is returned in that case too. The log entry is written only after creation
                // succeeds.
                Directory.CreateDirectory(scItem.FullLocalPath);
                LogAction(LogControl.LogAction.CreatingFolder, scItem.FullLocalPath);
            }
            catch (Exception)
            {
                return null;
            }

            scItem.ItemType = SourceControlItemType.Folder;
            scItem.ParentItem = this;
            scItem.Server = this.Server;
            scItem.Workspace = this.Workspace;

            return scItem;
        }

        /// <summary>
        /// The comment arguments are not used; the comments come from CheckInForm instead. The
        /// result is false only when the item is missing on disk, and true whether the dialog was
        /// confirmed or cancelled.
        /// </summary>
        public override bool CheckIn(string comment, string codeReviewerComment, string performanceReviewerComment,
            string securityReviewerComment)
        {
            if (!Exists)
            {
                return false;
            }

            var dlg = new CheckInForm(this.Workspace);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                LogAction(LogControl.LogAction.CheckIn, FullLocalPath);
                Workspace.CheckIn(this, dlg.Comment, dlg.CodeReviewerComment, dlg.PerformanceReviewerComment, dlg.SecurityReviewerComment);
            }
            return true;
        }

        public override void GetLatest(bool recursive, string destFolder, bool silent)
        {
        }

        public override void GetVersion(int changeSetId, bool recursive, string destFolder)
        {
        }
    }
}
