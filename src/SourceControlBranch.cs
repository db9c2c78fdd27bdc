namespace TeamEXPRO
{
	/// <summary>
	/// One branch of an item: its server path and the server path it was branched from.
	/// </summary>
	public abstract class SourceControlBranch
	{
		public abstract string ServerPath { get; }
		public abstract string BranchedFrom { get; }
	}
}
