/*
 * Carries out workspace operations against one TFS workspace, taking the version control service
 * from the owning server cast to TfsSourceControlServer. The TFS workspace is set by
 * OpenDefaultWorkspace, OpenWorkspace or CreateWorkspace and must be set before most other members
 * run. Most item operations turn program items into server or local paths and report success from
 * the count the server returns. Check-in sends the pending changes with three reviewer notes, then
 * resets the local files' attributes and timestamps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.TeamFoundation.VersionControl.Client;
using Microsoft.TeamFoundation.VersionControl.Common;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using ItemType=Microsoft.TeamFoundation.VersionControl.Client.ItemType;

namespace TeamEXPRO
{
	public class TfsSourceControlWorkspace : SourceControlWorkspace
	{
		/// <summary>
		/// Null until an open or create call assigns it; of the members using it, only
		/// GetPendingChanges() checks for null.
		/// </summary>
		private Microsoft.TeamFoundation.VersionControl.Client.Workspace _workspace;

		public TfsSourceControlWorkspace(SourceControlServer server)
			: base(server)
		{
		}

		public override SourceControlItemSet CreateItemSet(LogControl logControl)
		{
			return new TfsSourceControlItemSet(logControl);
		}

		public override string Owner
		{
			get { return _workspace.OwnerName; }
		}

		public override bool SupportsWorkItems
		{
			get { return true; }
		}

		public override bool Rollback(SourceControlItem item, SourceControlItemChange change)
		{
			var items = new List<SourceControlItem>();
			items.Add(item);
			return Rollback(items, change);
		}

		public override bool Rollback(List<SourceControlItem> items, SourceControlItemChange change)
		{
			var itemsToRollback = new string[items.Count];
			int i = 0;
			foreach (var item in items)
			{
				itemsToRollback[i] = item.FullServerPath;
				i++;
			}

			// Both ends of the version range are the change's own changeset, passed with
			// RollbackOptions.ToVersion and full recursion over each path; true means the call
			// returned without throwing.
			var versionFrom = new ChangesetVersionSpec(change.ChangeSetId);
			var versionTo = new ChangesetVersionSpec(change.ChangeSetId);
			_workspace.Rollback(itemsToRollback, RecursionType.Full, VersionSpec.Latest,
				versionFrom, versionTo, LockLevel.None, RollbackOptions.ToVersion, null);
			return true;
		}

		public override List<SourceControlBranch> GetBranches(SourceControlItem item)
		{
			ItemSpec[] specItem = new ItemSpec[1];
			specItem[0] = new ItemSpec(item.FullServerPath, RecursionType.Full);
			// Branch history is taken for the item's path with full recursion at the latest
			// version.
			return TfsSourceControlBranch.FromHistory(_workspace.VersionControlServer.GetBranchHistory(specItem, VersionSpec.Latest));
		}

		public override List<SourceControlPendingChange> GetPendingChanges()
		{
			// Returns null, not an empty list, when no workspace is open.
			if (_workspace == null) return null;
			var pendingChanges = _workspace.GetPendingChanges();
			var items = pendingChanges.Select(pendChange => new TfsSourceControlPendingChange(pendChange)).Cast<SourceControlPendingChange>();
			return items.ToList();
		}

		public override List<SourceControlWorkItem> GetWorkingItems()
		{
			var store = new WorkItemStore(_workspace.VersionControlServer.TeamProjectCollection);
			// The team project comes from the first mapped server folder: "$/Proj/Main" splits
			// into "$", "Proj", "Main", giving "Proj"; if no project matches that name ignoring
			// case, the store's first project is used.
			var teamProject = _workspace.Folders[0].ServerItem.Split('/')[1];
			var project = store.Projects.Cast<Project>().FirstOrDefault(p => string.Equals(p.Name, teamProject, StringComparison.OrdinalIgnoreCase)) ?? store.Projects[0];

			var queryString = "SELECT [System.Id], [System.Title], [System.Description] FROM WorkItems WHERE [System.TeamProject] = @project ";
			// The @project macro in the query is filled from this context with the chosen
			// project's name.
			var queryContext = new Dictionary<string, string> { { "project", project.Name } };
			var queryResult = store.Query(queryString, queryContext);

			var items = queryResult.Cast<WorkItem>().Select(workItem => new TfsSourceControlWorkItem(workItem)).Cast<SourceControlWorkItem>();

			return items.ToList();
		}

		public override List<SourceControlPendingChange> GetPendingChanges(SourceControlItem item)
		{
			var pendingChanges = _workspace.GetPendingChanges(item.FullServerPath);
			var items = pendingChanges.Select(pendChange => new TfsSourceControlPendingChange(pendChange)).Cast<SourceControlPendingChange>();
			return items.ToList();
		}

		public override bool OpenDefaultWorkspace()
		{
			var tfsServer = (TfsSourceControlServer) this.Server;
			if (tfsServer.VCS != null)
			{
				// Looks for workspaces of the authorized user on this machine's host name and
				// opens the first one, setting RootServerPath to the local path of its first
				// mapping.
				var workspaces = tfsServer.VCS.QueryWorkspaces(null, tfsServer.VCS.AuthorizedUser, System.Net.Dns.GetHostName());
				if (workspaces.Length == 0) return false;
				_workspace = workspaces[0];
				RootServerPath = _workspace.Folders[0].LocalItem;
				return true;
			}

			return false;
		}

		public override bool OpenWorkspace(string workspaceName, string rootPath, string userName)
		{
			var tfsServer = (TfsSourceControlServer) this.Server;
			// The workspace is queried once to check it exists and again to keep it; rootPath is
			// stored as given.
			if (tfsServer.VCS.GetWorkspace(workspaceName, userName) != null)
			{
				_workspace = tfsServer.VCS.GetWorkspace(workspaceName, userName);
				RootServerPath = rootPath;
				return true;
			}

			return false;
		}

		public override string GetWorkingFolderForServerItem(SourceControlItem item)
		{
			try
			{
				// The item must be a TfsSourceControlItem; a failed cast, a missing mapping or any
				// other exception gives an empty string.
				var workingFolder = _workspace.GetWorkingFolderForServerItem(((TfsSourceControlItem) item).Item.ServerItem);
				return workingFolder.LocalItem;
			}
			catch (Exception)
			{
				return string.Empty;
			}
		}

		public override bool CanAttachCommentOnImport
		{
			get { return false; }
		}

		public override SourceControlItemSet GetItemSetForPendingChanges(List<SourceControlPendingChange> pendingChanges)
		{
			// A null list gives null; otherwise a detached set is built from the pending changes
			// alone, with no underlying TFS item or changeset.
			if (pendingChanges == null) return null;

			var server = (TfsSourceControlServer)Server;
			var changes = new TfsSourceControlItemSet(null);

			foreach (var item in pendingChanges)
			{
				var tfsPendingChange = (TfsSourceControlPendingChange)item;
				SourceControlItem newItem = new TfsSourceControlItem(null)
				{
					Item = null,
				};
				var serverItem = tfsPendingChange.PendingChange.ServerItem;
				// Each server path is split at its last '/', so it must contain one:
				// "$/Proj/src/a.cs" gives parent "$/Proj/src" and file name "a.cs".
				var lastSlashIndex = serverItem.LastIndexOf("/");
				newItem.ParentName = serverItem.Substring(0, lastSlashIndex);
				newItem.FullServerPath = serverItem;
				newItem.LocalFileNameOnly = serverItem.Substring(lastSlashIndex+1);
				newItem.Workspace = this;
				newItem.Server = server;
				newItem.ChangeSetId = 0;
				newItem.PendingChange = tfsPendingChange;
				newItem.ItemType = (tfsPendingChange.PendingChange.ItemType == ItemType.Folder ?
					SourceControlItemType.Folder : SourceControlItemType.File);
				// The local path comes from the pending change's Name.
				newItem.FullLocalPath = item.Name;
				changes.Add(newItem);
			}
			return changes;
		}

		public override string GetServerItemForPath(string path)
		{
			return _workspace.GetServerItemForLocalItem(path);
		}

		public override bool DeleteWorkspace(string workspaceName, string userName)
		{
			var tfsServer = (TfsSourceControlServer) this.Server;
			// True is returned whenever the delete call returns without throwing.
			tfsServer.VCS.DeleteWorkspace(workspaceName, userName);

			return true;
		}

		public override bool CreateWorkspace(string workspaceName, string mappingServerPath, string mappingLocalPath)
		{
			try
			{
				var tfsServer = (TfsSourceControlServer)this.Server;
				_workspace = tfsServer.VCS.CreateWorkspace(workspaceName);
				// Any exception yields false; if the mapping fails, _workspace already refers to
				// the newly created workspace.
				_workspace.CreateMapping(new WorkingFolder(mappingServerPath, mappingLocalPath));
				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		public override bool ImportItem(SourceControlItem item, string comment, bool recursive)
		{
			// Pends an add of the local path, recursively if asked; true only when at least one
			// item was pended.
			var itemsPended = _workspace.PendAdd(item.FullLocalPath, recursive);
			return itemsPended > 0;
		}

		public override bool Undo(SourceControlItem item)
		{
			// Undo works by local path, DeleteItem below by server path.
			var itemsUndone = _workspace.Undo(item.FullLocalPath);
			return itemsUndone > 0;
		}

		public override bool DeleteItem(SourceControlItem item)
		{
			return _workspace.PendDelete(item.FullServerPath) > 0;
		}

		public override bool LabelItems(List<SourceControlItem> items, string labelName, string comment)
		{
			var owner = _workspace.OwnerName;
			// The label is owned by the workspace owner with an empty scope; each item is labelled
			// with full recursion at the latest version, merged into any existing label, and only
			// a Created status on the first result counts as success.
			var labelToCreate = new VersionControlLabel(_workspace.VersionControlServer, labelName, owner, "" ,comment);
			var labelItems = new LabelItemSpec[items.Count];
			int i = 0;
			foreach (var item in items)
			{
				var itemSpec = new ItemSpec(item.FullServerPath, RecursionType.Full);
				labelItems[i] = new LabelItemSpec(itemSpec, VersionSpec.Latest, false);
				i++;
			}
			var results = _workspace.VersionControlServer.CreateLabel(labelToCreate, labelItems, LabelChildOption.Merge);
			return results.Length > 0 && results[0].Status == LabelResultStatus.Created;
		}

		public override bool CheckOut(SourceControlItem item, bool recursive)
		{
			// Recursive check-out pends edits on everything below the item; otherwise only one
			// level.
			var itemsPended = _workspace.PendEdit(item.FullServerPath, recursive ? RecursionType.Full : RecursionType.OneLevel);
			return itemsPended > 0;
		}

		public override bool CheckIn(SourceControlItem item, string comment, string codeReviewerComment,
		                             string performanceReviewerComment, string securityReviewerComment)
		{
			var items = new List<SourceControlItem>();
			items.Add(item);
			return CheckIn(items, comment, codeReviewerComment, performanceReviewerComment, securityReviewerComment);
		}

		public override bool CheckIn(List<SourceControlItem> items, string comment, string codeReviewerComment,
									 string performanceReviewerComment, string securityReviewerComment)
		{
			// Only items with a pending change are checked in and the array is sized to exactly
			// those: five items with two pending changes give an array of two, and none returns
			// false without calling the server.
			var count = items.Count(item => item.PendingChange != null);
			if (count == 0) return false;
			var pendingChanges = new PendingChange[count];
			
			var i = 0;

			// Each reviewer comment is sent as a check-in note field of the given name.
			var checkinNotes = new CheckinNote(new[]
                {
                    new CheckinNoteFieldValue("Code Reviewer", codeReviewerComment),
                    new CheckinNoteFieldValue("Performance Reviewer", performanceReviewerComment),
                    new CheckinNoteFieldValue("Security Reviewer", securityReviewerComment),
                });

			foreach (var item in items.Where(item => item.PendingChange != null))
				pendingChanges[i++] = ((TfsSourceControlPendingChange)item.PendingChange).PendingChange;

			// No work items are associated and no policy override is given.
			WorkItemCheckinInfo[] workItemChanges = null;
			PolicyOverrideInfo policyOverrideInfo = null;

			var itemsCheckedIn = _workspace.CheckIn(pendingChanges, comment, checkinNotes, workItemChanges, policyOverrideInfo);
			if (itemsCheckedIn != 0)
			{
				// After a successful check-in each local path is made writable, stamped with its
				// pending change's creation date and, for files, set read-only; an error on one
				// item is ignored so the rest are still processed.
				foreach (var item in items.Where(item => item.PendingChange != null))
				{
					try
					{
						System.IO.File.SetAttributes(item.FullLocalPath, System.IO.FileAttributes.Normal);
						System.IO.File.SetLastWriteTime(item.FullLocalPath, ((TfsSourceControlPendingChange)item.PendingChange).PendingChange.CreationDate);
						if (item.ItemType == SourceControlItemType.File)
							System.IO.File.SetAttributes(item.FullLocalPath, System.IO.FileAttributes.ReadOnly);
					}
					catch (Exception)
					{
					}
				}
			}

			return itemsCheckedIn != 0;
		}
	}
}
