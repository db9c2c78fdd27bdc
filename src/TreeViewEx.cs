using System.Windows.Forms;

namespace TeamEXPRO
{
	/// <summary>
	/// FolderControl's tree: a TreeView drawn double-buffered so reloading it does not flicker.
	/// </summary>
	internal class TreeViewEx : TreeView
	{
		public TreeViewEx()
		{
			DoubleBuffered = true;
		}
	}
}
