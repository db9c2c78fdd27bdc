/*
 * Presents a TFS work item as a SourceControlWorkItem; most values are read straight through, a
 * few by field name, and the type name is mapped onto ItemType.
 */
using System;
using Microsoft.TeamFoundation.WorkItemTracking.Client;

namespace TeamEXPRO
{
	public class TfsSourceControlWorkItem : SourceControlWorkItem
	{
		private readonly WorkItem _workItem;

		public TfsSourceControlWorkItem(WorkItem workItem)
		{
			_workItem = workItem;
		}

		public override int Id
		{
			get { return _workItem.Id; }
		}

		public override string Title
		{
			get { return _workItem.Title; }
		}

		public override string Description
		{
			get { return _workItem.Description; }
		}

		public override string CreatedBy
		{
			get { return _workItem.CreatedBy; }
		}

		public override string Severity
		{
			get
			{
				// Severity is optional: a work item without that field yields an empty string.
				if (_workItem.Fields.Contains("Severity"))
				{
					return (string)_workItem.Fields["Severity"].Value;
				}

				 return string.Empty;
			}
		}

		public override string AssignedTo
		{
			// Read by field name with no presence check, unlike Severity, and cast to string.
			get { return (string)_workItem.Fields["Assigned To"].Value; }
		}

		public override DateTime CreatedDate
		{
			get { return _workItem.CreatedDate;}
		}

		public override string IterationPath
		{
			get { return _workItem.IterationPath;}
		}

		public override int Priority
		{
			get { return (int)_workItem.Fields["Priority"].Value;}
		}

		public override string State
		{
			get { return _workItem.State;}
		}

		public override ItemType WorkItemType
		{
			get 
			{
				// Names are compared exactly and case-sensitively; any other type name falls
				// through to Issue.
				if (_workItem.Type.Name == "Bug")
					return ItemType.Bug;
				if (_workItem.Type.Name == "Issue")
					return ItemType.Issue;
				if (_workItem.Type.Name == "Task")
					return ItemType.Task;
				if (_workItem.Type.Name == "User Story")
					return ItemType.UserStory;

				return ItemType.Issue;
			}
		}
	}
}
