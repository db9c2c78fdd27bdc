using System;
using System.Linq;
using Microsoft.TeamFoundation.VersionControl.Client;

namespace TeamEXPRO
{
	public class TfsSourceControlChangeSet : SourceControlChangeSet
	{
		private readonly Changeset _changeset;

		public TfsSourceControlChangeSet(Changeset changeset)
		{
			_changeset = changeset;
		}

		public override string Comment
		{
			get { return _changeset.Comment; }
		}

		public override string Committer
		{
			get { return _changeset.Committer; }
		}

		// The note names are those TfsSourceControlWorkspace.CheckIn writes.
		public override string CodeReviewerComment
		{
			get { return GetNote("Code Reviewer"); }
		}

		public override string PerformanceReviewerComment
		{
			get { return GetNote("Performance Reviewer"); }
		}

		public override string SecurityReviewerComment
		{
			get { return GetNote("Security Reviewer"); }
		}

		/// <summary>
		/// The item as it stands in this changeset, or null when the changeset does not change it.
		/// </summary>
		public Item GetItem(string serverPath)
		{
			return _changeset.Changes.Select(change => change.Item)
				.FirstOrDefault(item => string.Equals(item.ServerItem, serverPath, StringComparison.OrdinalIgnoreCase));
		}

		private string GetNote(string name)
		{
			if (_changeset.CheckinNote == null)
				return null;
			return _changeset.CheckinNote.Values.Where(value => value.Name == name).Select(value => value.Value).FirstOrDefault();
		}
	}
}
