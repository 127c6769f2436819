using System.Drawing;
using System.Windows.Forms;

namespace BrivoNia.Controls
{
	/// <summary>
	/// A tab control that draws each tab's caption and a 16x16 close box at the tab's right end
	/// (x = tab right - 20, y = tab top + 3), where BrowserForm looks for a click on it.
	/// </summary>
	public class CustomTabControl : TabControl
	{
		public CustomTabControl()
		{
			DrawMode = TabDrawMode.OwnerDrawFixed;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			Rectangle tab = GetTabRect(e.Index);
			var caption = new Rectangle(tab.X + 4, tab.Y, tab.Width - 26, tab.Height);
			TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, Font, caption, SystemColors.ControlText,
				TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
			var box = new Rectangle(tab.Right - 20, tab.Top + 3, 15, 15);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, box);
			e.Graphics.DrawLine(SystemPens.ControlText, box.Left + 4, box.Top + 4, box.Right - 4, box.Bottom - 4);
			e.Graphics.DrawLine(SystemPens.ControlText, box.Left + 4, box.Bottom - 4, box.Right - 4, box.Top + 4);
			base.OnDrawItem(e);
		}
	}
}
