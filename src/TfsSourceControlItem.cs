using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.TeamFoundation.VersionControl.Client;
using TeamEXPRO.Dialogs;
using TeamEXPRO.Properties;
using ItemType = Microsoft.TeamFoundation.VersionControl.Client.ItemType;

namespace TeamEXPRO
{
  [DebuggerDisplay("{LocalFileNameOnly}")]
  public sealed class TfsSourceControlItem : SourceControlItem
  {
    public Item Item;

    public TfsSourceControlItem(LogControl logControl) : base(logControl)
    {

    }

    public override SourceControlItem Clone()
    {
      return new TfsSourceControlItem(_logControl)
      {
        Item = this.Item,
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
    /// Uses the size on disk when the local file exists, else the server's content length, and 0
    /// when there is no local path or no server item.
    /// </summary>
    public override long FileSize
    {
      get
      {
        if (string.IsNullOrEmpty(FullLocalPath))
        {
          return 0;
        }

        // We're looking at the local file size
        bool fileExists = File.Exists(FullLocalPath);

        if (fileExists)
        {
          FileInfo fileInfo = new FileInfo(FullLocalPath);
          return fileInfo.Length;
        }
        else if (Item == null)
        {
          return 0;
        }
        else
        {
          return Item.ContentLength;
        }
      }
    }

    public override void ShowDifferences()
    {
      SourceControlItemChange change = GetHistoryChange(ChangeSetId);

      if (change != null)
      {
        ShowDifferences(change);
      }
    }

    public override void ShowDifferences(SourceControlItemChange change)
    {
      if (!File.Exists(Settings.Default.CompareExe))
      {
        MessageBox.Show(
          "The comparison executable cannot be found. Use the Options dialog to configure this.",
          "Show Differences",
          MessageBoxButtons.OK,
          MessageBoxIcon.Warning);

        return;
      }

      // Download the version from TFS and put it in a random location
      string tempPath = Path.GetTempFileName();
      
      // The version is written to the temporary file itself, so destFolder in GetVersion is a file
      // path here, not a folder.
      GetVersion(change.ChangeSetId, false, tempPath);
      
      string arguments = Settings.Default.CompareParams;
      // Each path is wrapped in quotes so that spaces survive as one argument; %1 is the server
      // version and %2 the local copy.
      arguments = arguments.Replace("%1", "\"" + tempPath + "\"");
      arguments = arguments.Replace("%2", "\"" + FullLocalPath + "\"");

      var p = new Process();
      p.StartInfo.UseShellExecute = false;
      p.StartInfo.FileName = Settings.Default.CompareExe;
      p.StartInfo.Arguments = arguments;
      
      try
      {
        p.Start();
        // Waiting blocks the caller until the compare tool closes, so the temporary file is only
        // deleted once the tool is done with it.
        p.WaitForExit();
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }

      // The download leaves the temporary file read-only, so that is cleared before the delete;
      // any failure to delete it is ignored, and the file is then left behind.
      if (File.Exists(tempPath))
      {
        try
        {
          File.SetAttributes(tempPath, FileAttributes.Normal);
          File.Delete(tempPath);
        }
        catch (Exception)
        {

        }
      }

    }

    public override List<SourceControlBranch> GetBranches()
    {
      return Workspace.GetBranches(this);
    }

    public override List<SourceControlLabel> GetLabels()
    {
      var server = (TfsSourceControlServer)Server;

      IEnumerable<VersionControlLabel> labels = server.VCS.QueryLabels("*", Item.ServerItem, Workspace.Owner, false);

      var scLabels = new List<SourceControlLabel>();
      foreach (VersionControlLabel label in labels)
      {
        var scLabel = new TfsSourceControlLabel(label);
        scLabels.Add(scLabel);
      }

      return scLabels;
    }

    /// <summary>
    /// Start and stop are the same changeset, so the query covers only that one changeset; null is
    /// returned when there is no history or no entry.
    /// </summary>
    public override SourceControlItemChange GetHistoryChange(int changeSetId)
    {
      var server = (TfsSourceControlServer)Server;

      VersionSpec stopVersionSpec = new ChangesetVersionSpec(changeSetId);

      // Start at the given changeset
      VersionSpec startVersionSpec = new ChangesetVersionSpec(changeSetId);

      // Ok this is a big one!
      // Servername: The server of the original item
      // ItemSpecToExpand: Item that we are interested in
      // VersionSpec versionItem: Version Specification
      // RecursionType recursion: We are only looking at a single item, so recursion is none
      // int maxCount: Number of entries we want to look at
      IEnumerable history = server.VCS.QueryHistory(FullServerPath, startVersionSpec, 0, RecursionType.None, null, startVersionSpec, stopVersionSpec, int.MaxValue, true, false);

      if (history == null)
      {
        return null;
      }

      // Only the first change of each changeset is used, which fits because recursion is None and
      // the query names a single item.
      return history.Cast<Changeset>().Select(cset => new TfsSourceControlItemChange((TfsSourceControlWorkspace)Workspace, cset.Changes[0])).FirstOrDefault();
    }

    /// <summary>
    /// Walks from the newest changeset of the item down to changeset 1 and returns one change per
    /// changeset, newest first.
    /// </summary>
    public override List<SourceControlItemChange> GetHistory()
    {
      var server = (TfsSourceControlServer)Server;

      VersionControlArtifactProvider provider = server.VCS.ArtifactProvider;
      Item item = Item == null ? null : provider.GetLatestItemVersion(Item.ArtifactUriLatestItemVersion);

      VersionSpec stopVersionSpec = new ChangesetVersionSpec(1);

      // Start at the most recent changeset
      VersionSpec startVersionSpec = item == null ? VersionSpec.Latest : new ChangesetVersionSpec(item.ChangesetId);

      // Ok this is a big one!
      // Servername: The server of the original item
      // ItemSpecToExpand: Item that we are interested in
      // VersionSpec versionItem: Version Specification
      // RecursionType recursion: We are only looking at a single item, so recursion is none
      // int maxCount: Number of entries we want to look at
      IEnumerable history = server.VCS.QueryHistory(FullServerPath, startVersionSpec, 0, RecursionType.None, null, stopVersionSpec, VersionSpec.Latest, int.MaxValue, true, false);

      var changes = new List<SourceControlItemChange>();
      foreach (Changeset cset in history)
      {
        changes.Add(new TfsSourceControlItemChange((TfsSourceControlWorkspace)Workspace, cset.Changes[0]));
      }

      return changes;
    }

    /// <summary>
    /// The folder is created on disk only; null is returned if creation fails, and the new item
    /// then has no server Item.
    /// </summary>
    public override SourceControlItem CreateFolder(string folderName)
    {
      TfsSourceControlItem scItem = new TfsSourceControlItem(this._logControl);
      scItem.LocalFileNameOnly = folderName;
      scItem.FullLocalPath = Path.Combine(FullLocalPath, folderName);

      try
      {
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
    /// A missing file gives DateTime.MinValue.
    /// </summary>
    public override DateTime ModifiedDate
    {
      get
      {
        // We're looking at the local file time
        bool fileExists = File.Exists(FullLocalPath);

        if (fileExists)
        {
          FileInfo fileInfo = new FileInfo(FullLocalPath);
          return fileInfo.LastWriteTime;
        }

        return DateTime.MinValue;
      }
    }

    public override DateTime CheckInDate
    {
      get
      {
        if (Item != null)
        {
          return Item.CheckinDate.ToLocalTime();
        }
        // With no server item the current time is returned, so an unsaved item always looks
        // freshly checked in.
        return DateTime.Now;
      }
    }

    public override string Icon
    {
      get
      {
        if (IsRoot)
        {
          if (!Server.IsConnected)
          {
            return "root16x16.ico";
          }
          return "loadworkspace16x16.ico";
        }
        if (string.IsNullOrEmpty(FullLocalPath))
        {
          return string.Empty;
        }
        if (ItemType == SourceControlItemType.Folder)
        {
          if (Directory.Exists(FullLocalPath))
          {
            return "sccclosedfolder16x16.ico";
          }
          return "foldermissing16x16.ico";
        }
        if (ItemType == SourceControlItemType.File)
        {
          if (File.Exists(FullLocalPath))
          {
            return "file16x16.ico";
          }
          return "filemissing16x16.ico";
        }
        return string.Empty;
      }
    }

    public override bool Import(string comment, bool recursive)
    {
      return false;
    }

    public override void Undo()
    {
      Workspace.Undo(this);
    }

    public override void CheckOut()
    {
      var dlg = new CheckOutForm();
      if (dlg.ShowDialog() == DialogResult.OK)
      {
        LogAction(LogControl.LogAction.CheckOut, FullLocalPath);

        // Only folders honour the dialog's recursive choice; files are always checked out on their
        // own.
        if (Item.ItemType == Microsoft.TeamFoundation.VersionControl.Client.ItemType.Folder)
        {
          Workspace.CheckOut(this, dlg.Recursive);
        }
        else
        {
          Workspace.CheckOut(this, false);
        }
      }
    }

    public override void ViewInRegisteredProgram()
    {
      try
      {
        Process process = new Process();
        process.StartInfo.UseShellExecute = true;
        process.StartInfo.FileName = FullLocalPath;
        NativeMethods.UseDesktopOpener(process.StartInfo);
        process.Start();
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }

    public override void DeleteServerCopy()
    {
      Workspace.DeleteItem(this);
    }

    public override void DeleteLocalCopy()
    {
      try
      {
        DirectoryEx.DeleteRecursive(FullLocalPath);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }

    public override void DeleteServerAndLocalCopies()
    {

    }

    public override bool CheckIn(string comment, string codeReviewerComment, string performanceReviewerComment,
      string securityReviewerComment)
    {
      // Returns false only when the local file is missing; cancelling the dialog still returns
      // true.
      if (!File.Exists(FullLocalPath))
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

    /// <summary>
    /// The item set is fetched at the current version, and each file is then looked up in the
    /// target changeset; files absent from it are skipped.
    /// </summary>
    public override void GetVersion(int changeSetId, bool recursive, string destFolder)
    {
      var server = (TfsSourceControlServer)Server;

      ItemSet itemSet = server.VCS.GetItems(FullServerPath, recursive ? RecursionType.Full : RecursionType.OneLevel);

      foreach (Item item in itemSet.Items)
      {
        var tfsSourceControlItem = new TfsSourceControlItem(_logControl);
        tfsSourceControlItem.Item = item;
        tfsSourceControlItem.ItemType = item.ItemType == Microsoft.TeamFoundation.VersionControl.Client.ItemType.Folder ? SourceControlItemType.Folder : SourceControlItemType.File;

        if (tfsSourceControlItem.ItemType == SourceControlItemType.File)
        {
          // The changeset is fetched again for every file in the set, not once for the whole loop.
          var targetChangeSet = (TfsSourceControlChangeSet)server.GetChangeSet(changeSetId);

          Item theItem = targetChangeSet.GetItem(item.ServerItem);

          if (theItem != null)
          {
            string pathAndFileName = Workspace.GetWorkingFolderForServerItem(tfsSourceControlItem);

            LogAction(LogControl.LogAction.Get, pathAndFileName);

            try
            {
              theItem.DownloadFile(destFolder);

              if(File.Exists(destFolder))
              {
                // Make sure the local file date is set to be the same as the latest versions checkin date
                // Needed for the IsDifferent function that determines if the icon
                // needs to change from green to black
                File.SetLastWriteTime(destFolder, theItem.CheckinDate);
                File.SetAttributes(destFolder, FileAttributes.ReadOnly);
              }
            }
            catch (Exception ex)
            {
              MessageBox.Show(ex.Message);
            }
          }
        }
      }
    }

    /// <summary>
    /// For folders each file goes to its mapped working folder and destFolder is not used; for
    /// files destFolder is a path to write to when silent, else a folder to write into.
    /// </summary>
    public override void GetLatest(bool recursive, string destFolder, bool silent)
    {
      var server = (TfsSourceControlServer)Server;

      if (this.ItemType == SourceControlItemType.Folder && this.Item != null)
      {
        ItemSet itemSet = this.Item.VersionControlServer.GetItems(this.Item.ServerItem, recursive ? RecursionType.Full : RecursionType.OneLevel);

        VersionControlArtifactProvider provider = server.VCS.ArtifactProvider;
        foreach (Item item in itemSet.Items)
        {
          TfsSourceControlItem tfsSourceControlItem = new TfsSourceControlItem(this._logControl);

          tfsSourceControlItem.Item = item;
          tfsSourceControlItem.ItemType = item.ItemType == Microsoft.TeamFoundation.VersionControl.Client.ItemType.Folder ? SourceControlItemType.Folder : SourceControlItemType.File;

          if (tfsSourceControlItem.ItemType == SourceControlItemType.File)
          {
            // Get the specific version of the file
            Item latestItemVersion = provider.GetLatestItemVersion(item.ArtifactUriLatestItemVersion);

            // Now need to write it out to the local drive so that we can get an up to date comparison between the file on the server and the file on the disk
            // If central folder is the same as localworkingfolder then we are migrating to folder based structure so we ignore the target folder
            string pathAndFileName = Workspace.GetWorkingFolderForServerItem(tfsSourceControlItem);

            if (!silent)
            {
              LogAction(LogControl.LogAction.Get, pathAndFileName);
            }

            // Make sure that the destination folder does exist
            // Will log its on action if it dosen't exist
            var directory = Path.GetDirectoryName(pathAndFileName);
            DirectoryEx.CreateDirectoryRecursive(directory);
            try
            {
              latestItemVersion.DownloadFile(pathAndFileName);
            }
            catch (Exception ex)
            {
              MessageBox.Show(ex.Message);
            }
          }
        }
      }
      else
      {
        VersionControlArtifactProvider provider = server.VCS.ArtifactProvider;
        if (this.Item != null)
        {
          // Get the specific version of the file
          Item latestItemVersion = provider.GetLatestItemVersion(Item.ArtifactUriLatestItemVersion);

          try
          {
            // Now need to write it out to the local drive so that we can get an up to date comparison between the file on the server and the file on the disk
            string pathAndFileName = string.Empty;

            if (silent)
            {
              pathAndFileName = destFolder;
            }
            else
            {
              // Make sure that the destination folder does exist
              // Will log its on action if it dosen't exist
              DirectoryEx.CreateDirectoryRecursive(destFolder);
              pathAndFileName = Path.Combine(destFolder, LocalFileNameOnly);
            }

            if (!silent)
            {
              LogAction(LogControl.LogAction.Get, pathAndFileName);
            }

            Stream stream = latestItemVersion.DownloadFile();
            var binaryReader = new BinaryReader(stream);

            FileStream fileStream;

            // A file has been stored in temporary isolated storage
            if (silent)
            {
              // In silent mode the path is a name inside the user's isolated storage for this
              // assembly, so it is not a path on the normal file system.
              var isolatedStorageFile = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForAssembly();
              fileStream = isolatedStorageFile.CreateFile(pathAndFileName);
            }
            else
            {
              fileStream = new FileStream(pathAndFileName, FileMode.Create, FileAccess.Write);
            }

            // Copies in 1024-byte blocks until a read returns nothing, which marks the end of the
            // stream.
            while (stream.CanRead)
            {
              byte[] bytes = binaryReader.ReadBytes(1024);
              if (bytes.Length == 0)
              {
                break;
              }

              fileStream.Write(bytes, 0, bytes.Length);
            }

            fileStream.Close();
            binaryReader.Close();
            stream.Close();

            // Write time and read-only are set only on files written in non-silent mode, which
            // live on the normal file system.
            if (!silent)
            {
              if (File.Exists(pathAndFileName))
              {
                // Make sure the local file date is set to be the same as the latest versions checkin date
                // Needed for the IsDifferent function that determines if the icon
                // needs to change from green to black
                File.SetLastWriteTime(pathAndFileName, latestItemVersion.CheckinDate);
                File.SetAttributes(pathAndFileName, FileAttributes.ReadOnly);
              }
            }
          }
          catch (Exception ex)
          {
            // Only log it if the app isn't running in silent mode
            if (!silent)
            {
              MessageBox.Show(ex.Message);
            }
          }
        }
      }
    }
  }
}
