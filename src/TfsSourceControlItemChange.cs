/*
 * Adapts one TFS version-control Change to the SourceControlItemChange interface through explicit
 * implementation, so its members can be reached only through that interface. The comment,
 * committer and three reviewer comments are read once from the changeset at construction and
 * cached. The changeset id, check-in date and size are read from the wrapped item on each access.
 * The change-type flags are tested with bitwise AND, so one change can report several kinds at
 * once.
 */
using System;
using Microsoft.TeamFoundation.VersionControl.Client;

namespace TeamEXPRO
{
    public class TfsSourceControlItemChange : SourceControlItemChange
    {
        private readonly Change _change;
        private readonly TfsSourceControlWorkspace _workspace;
        private readonly string _comment;
        private readonly string _committer;
        private readonly string _codeReviewerComment;
        private readonly string _performanceReviewerComment;
        private readonly string _securityReviewerComment;

        /// <summary>
        /// Both arguments are dereferenced here, so neither may be null. An exception from the
        /// server lookup propagates out of the constructor, and no object is built.
        /// </summary>
        public TfsSourceControlItemChange(TfsSourceControlWorkspace workspace, Change change)
        {
            _change = change;
            _workspace = workspace;
            // Fetches the whole changeset from the server for every item, so building many items
            // costs one server call each.
            var changeSet = _workspace.Server.GetChangeSet(_change.Item.ChangesetId);
            _comment = changeSet.Comment;
            _committer = changeSet.Committer;
            _codeReviewerComment = changeSet.CodeReviewerComment;
            _performanceReviewerComment = changeSet.PerformanceReviewerComment;
            _securityReviewerComment = changeSet.SecurityReviewerComment;
        }

        string SourceControlItemChange.Comment
        {
            get { return _comment; }
        }

        int SourceControlItemChange.ChangeSetId
        {
            get { return _change.Item.ChangesetId; }
        }

        string SourceControlItemChange.CodeReviewerComment
        {
            get { return _codeReviewerComment; }
        }

        string SourceControlItemChange.SecurityReviewerComment
        {
            get { return _securityReviewerComment; }
        }

        string SourceControlItemChange.PerformanceReviewerComment
        {
            get { return _performanceReviewerComment; }
        }

        string SourceControlItemChange.Committer
        {
            get { return _committer; }
        }

        bool SourceControlItemChange.WasAdded
        {
            // Example: a ChangeType of Edit | Rename makes WasEdited and WasRenamed both true and
            // WasAdded false.
            get { return (_change.ChangeType & ChangeType.Add) == ChangeType.Add; }
        }

        bool SourceControlItemChange.WasEdited
        {
            get { return (_change.ChangeType & ChangeType.Edit) == ChangeType.Edit; }
        }

        bool SourceControlItemChange.WasRenamed
        {
            get { return (_change.ChangeType & ChangeType.Rename) == ChangeType.Rename; }
        }

        bool SourceControlItemChange.WasRollback
        {
            get { return (_change.ChangeType & ChangeType.Rollback) == ChangeType.Rollback; }
        }

        bool SourceControlItemChange.WasDeleted
        {
            get { return (_change.ChangeType & ChangeType.Delete) == ChangeType.Delete; }
        }
        
        /// <summary>
        /// Unlike the comment fields, this value and the others below are read from the wrapped
        /// Change each time rather than copied at construction.
        /// </summary>
        DateTime SourceControlItemChange.CheckinDate
        {
            get { return _change.Item.CheckinDate; }
        }

        long SourceControlItemChange.FileSize
        {
            get { return _change.Item.ContentLength; }
        }
    }
}
