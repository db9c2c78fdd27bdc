/*
 * Declares the contract that a source control backend implements for one workspace: opening,
 * creating or deleting the workspace, querying pending changes, branches, labels and work items,
 * and acting on items through import, check-out, check-in, undo, delete and rollback. The base
 * class stores only two things: the server passed to its constructor, held in a readonly field,
 * and a root server path that any code may assign. Every operation is left to subclasses.
 */
using System.Collections.Generic;

namespace TeamEXPRO
{
  public abstract class SourceControlWorkspace
  {
    public readonly SourceControlServer Server;
    /// <summary>
    /// The constructor does not set this, so it stays null until some caller assigns it.
    /// </summary>
    public string RootServerPath;

    public SourceControlWorkspace(SourceControlServer server)
    {
      Server = server;
    }

    public abstract string Owner
    {
      get;
    }

    public abstract bool SupportsWorkItems
    {
      get;
    }

    public abstract SourceControlItemSet CreateItemSet(LogControl logControl);
    public abstract SourceControlItemSet GetItemSetForPendingChanges(List<SourceControlPendingChange> pendingChanges);
    public abstract bool LabelItems(List<SourceControlItem> items, string labelName, string comment);
    public abstract bool Rollback(List<SourceControlItem> items, SourceControlItemChange change);
    public abstract bool Rollback(SourceControlItem item, SourceControlItemChange change);
    public abstract List<SourceControlBranch> GetBranches(SourceControlItem item);
    public abstract List<SourceControlPendingChange> GetPendingChanges();
    public abstract List<SourceControlWorkItem> GetWorkingItems();
    public abstract List<SourceControlPendingChange> GetPendingChanges(SourceControlItem item);
    public abstract bool OpenDefaultWorkspace();
    public abstract bool OpenWorkspace(string workspaceName, string rootPath, string userName);
    public abstract bool DeleteWorkspace(string workspaceName, string userName);
    public abstract bool CreateWorkspace(string workspaceName, string mappingServerPath, string mappingLocalPath);

    public abstract string GetWorkingFolderForServerItem(SourceControlItem item);
    public abstract string GetServerItemForPath(string path);

    public abstract bool CanAttachCommentOnImport
    {
      get;
    }

    public abstract bool ImportItem(SourceControlItem item, string comment, bool recursive);
    public abstract bool CheckOut(SourceControlItem item, bool recursive);
    public abstract bool Undo(SourceControlItem item);
    /// <summary>
    /// Pends the item's delete on the server; it is checked in like any other change.
    /// </summary>
    public abstract bool DeleteItem(SourceControlItem item);
    /// <summary>
    /// Both CheckIn overloads take the same four strings: a general comment plus separate code,
    /// performance and security reviewer comments.
    /// </summary>
    public abstract bool CheckIn(SourceControlItem item, string comment, string codeReviewerComment, string performanceReviewerComment, string securityReviewerComment);
    public abstract bool CheckIn(List<SourceControlItem> items, string comment, string codeReviewerComment, string performanceReviewerComment, string securityReviewerComment);
  }
}
