using System;

namespace TeamEXPRO
{
	/// <summary>
	/// A label as the source-control server keeps it; TfsSourceControlLabel reads it from a
	/// VersionControlLabel.
	/// </summary>
	public abstract class SourceControlLabel
	{
		public abstract string Name { get; }
		public abstract DateTime LastModifiedDate { get; }
		public abstract string Owner { get; }
		public abstract string Comment { get; }
	}
}
