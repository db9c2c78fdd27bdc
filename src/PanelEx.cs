using System.Windows.Forms;

namespace TeamEXPRO
{
	/// <summary>
	/// PictureBoxEx's drawing surface: a panel painted only through its Paint event, double-buffered
	/// and redrawn whole on resize, since the image is centred.
	/// </summary>
	internal class PanelEx : Panel
	{
		public PanelEx()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}
	}
}
