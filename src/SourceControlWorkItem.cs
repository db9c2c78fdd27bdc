/*
 * Describes a work item as a set of read-only properties for identity, ownership, dates,
 * scheduling, severity, priority, state and kind; the kind comes from the nested ItemType enum,
 * and concrete subclasses supply every value.
 */
using System;
using Microsoft.TeamFoundation.WorkItemTracking.Client;

namespace TeamEXPRO
{
    public abstract class SourceControlWorkItem
    {
        public abstract int Id { get; }
        public abstract string Title { get; }
        public abstract string Description { get; }
        public abstract string CreatedBy { get; }
        public abstract string AssignedTo { get; }
        public abstract DateTime CreatedDate { get; }
        public abstract string IterationPath { get; }
        public abstract string Severity { get; }
        public abstract int Priority { get; }
        public abstract string State { get; }
        public abstract ItemType WorkItemType { get; }

        public enum ItemType
        {
            Bug,
            Issue,
            Task,
            UserStory
        }
    }

}
