/*
 * A list view that applies the explorer theme and extended styles (double buffering, full-row
 * selection, optional check boxes) each time its native handle is created.
 */
using System.Windows.Forms;

namespace TeamEXPRO
{
	internal class ListViewEx : ListView
	{
		protected override void CreateHandle()
		{
			base.CreateHandle();
			NativeMethods.SetWindowTheme(this.Handle, "explorer", null);
			NativeMethods.SendMessage(this.Handle, NativeMethods.LVM_SETEXTENDEDLISTVIEWSTYLE, 0,
					NativeMethods.LVS_EX_DOUBLEBUFFER | NativeMethods.LVS_EX_FULLROWSELECT | (this.CheckBoxes ? NativeMethods.LVS_EX_CHECKBOXES : 0));
		}

		public void ExpandAllColumnsToFit()
		{
			foreach (ColumnHeader column in Columns)
			{
				column.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
			}
		}
	}
}
