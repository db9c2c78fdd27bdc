/*
 * Describes one recorded change to a source control item as read-only values: the changeset
 * number, flags for the kind of change, the check-in date, comment texts, the committer and the
 * file size.
 */
using System;

namespace TeamEXPRO
{
    public interface SourceControlItemChange
    {
        int ChangeSetId { get; }
        bool WasAdded { get; }
        bool WasRollback { get; }
        bool WasRenamed { get; }
        bool WasEdited { get; }
        bool WasDeleted { get; }
        DateTime CheckinDate { get; }
        string Comment { get; }
        string CodeReviewerComment { get; }
        string SecurityReviewerComment { get; }
        string PerformanceReviewerComment { get; }
        string Committer { get; }
        long FileSize { get; }
    }
}
