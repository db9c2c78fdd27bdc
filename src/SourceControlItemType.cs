/*
 * Lists the kinds of source control items, with explicit values zero to two.
 */
using System.IO;
using System.Windows.Forms;
using ComponentFactory.Krypton.Ribbon;

namespace TeamEXPRO
{
	/// <summary>
	/// Item type
	/// </summary>
	public enum SourceControlItemType
	{
		Folder = 0,
		File = 1,
		PendingChangesRoot = 2
	}
}
