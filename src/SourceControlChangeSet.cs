namespace TeamEXPRO
{
	/// <summary>
	/// A changeset's comment, committer and the three reviewer notes written at check-in.
	/// </summary>
	public abstract class SourceControlChangeSet
	{
		public abstract string Comment { get; }
		public abstract string Committer { get; }
		public abstract string CodeReviewerComment { get; }
		public abstract string PerformanceReviewerComment { get; }
		public abstract string SecurityReviewerComment { get; }
	}
}
