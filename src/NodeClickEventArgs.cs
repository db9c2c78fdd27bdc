/*
 * Event data carrying the one source control item a node click concerns, fixed when constructed.
 */
using System;
using System.Windows.Forms;
using TeamEXPRO;

namespace TeamEXPRO
{
	#region EventArgs

	public class NodeClickEventArgs : EventArgs
	{
		// readonly fields
		public readonly SourceControlItem Item;

		public NodeClickEventArgs(SourceControlItem item)
		{
			Item = item;
		}
	}

	#endregion

}
