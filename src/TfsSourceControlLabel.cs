/*
 * Presents a TFS version control label as a SourceControlLabel, reading its name, last-modified
 * date, owner name and comment from the wrapped label on each access.
 */
using System;
using Microsoft.TeamFoundation.VersionControl.Client;

namespace TeamEXPRO
{
	public class TfsSourceControlLabel : SourceControlLabel
	{
		private readonly VersionControlLabel _label;

		public TfsSourceControlLabel(VersionControlLabel label)
		{
			_label = label;
		}

		public override string Name
		{
			get { return _label.Name; }
		}

		public override DateTime LastModifiedDate
		{
			get { return _label.LastModifiedDate; }
		}

		public override string Owner
		{
			get { return _label.OwnerName; }
		}

		public override string Comment
		{
			get { return _label.Comment; }
		}
	}
}
