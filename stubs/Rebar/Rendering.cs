// Stand-in for the Skybound.Rebar toolbar library: its themes (one shared instance each) and button renderer.
using System.Drawing;
using System.Windows.Forms;

namespace Skybound.Rebar.Rendering
{
	public class RebarTheme
	{
		internal readonly Color Top, Bottom, Hot, Pressed, Border;

		internal RebarTheme(Color top, Color bottom, Color hot, Color pressed, Color border)
		{
			Top = top; Bottom = bottom; Hot = hot; Pressed = pressed; Border = border;
		}

		internal static Color C(int rgb) => Color.FromArgb(255, Color.FromArgb(rgb));
	}

	public class OfficeTheme : RebarTheme
	{
		OfficeTheme(int top, int bottom, int border) : base(C(top), C(bottom), C(0xFFEEC2), C(0xFEC083), C(border)) { }
		OfficeTheme(Color top, Color bottom, Color hot, Color pressed, Color border) : base(top, bottom, hot, pressed, border) { }

		public static readonly OfficeTheme AutoSelect = new OfficeTheme(0xDDEBFF, 0x9EBEF5, 0x000080);
		public static readonly OfficeTheme Blue = new OfficeTheme(0xDDEBFF, 0x9EBEF5, 0x000080);
		public static readonly OfficeTheme Green = new OfficeTheme(0xF4F7DE, 0xB7C691, 0x3F5D38);
		public static readonly OfficeTheme Silver = new OfficeTheme(0xF3F3F7, 0xC0C0D3, 0x4B4B6F);
		public static readonly OfficeTheme Control = new OfficeTheme(SystemColors.Control, SystemColors.Control,
			SystemColors.ControlLightLight, SystemColors.ControlDark, SystemColors.ControlDarkDark);
	}

	public class MoneyTheme : RebarTheme
	{
		MoneyTheme(int top, int bottom, int hot, int pressed, int border) : base(C(top), C(bottom), C(hot), C(pressed), C(border)) { }

		public static readonly MoneyTheme Blue = new MoneyTheme(0xE8F0FA, 0x6E92C8, 0xD5E4F7, 0xA8C3E9, 0x2D4E83);
		public static readonly MoneyTheme Cyan = new MoneyTheme(0xE6F7F8, 0x6FBFC6, 0xD2F0F2, 0x9ED9DE, 0x246C72);
		public static readonly MoneyTheme Gold = new MoneyTheme(0xFBF4DF, 0xD6B45A, 0xFFF1C0, 0xF0CE73, 0x7A5E16);
		public static readonly MoneyTheme Green = new MoneyTheme(0xE7F4E2, 0x82B873, 0xD7EDCF, 0xAAD69C, 0x356B28);
		public static readonly MoneyTheme Lavendar = new MoneyTheme(0xF0ECF8, 0xA597CF, 0xE3DCF3, 0xC4B7E6, 0x4E3F85);
		public static readonly MoneyTheme Rose = new MoneyTheme(0xFAE9EE, 0xD38EA3, 0xF6D8E1, 0xE9B1C2, 0x84334B);
	}

	/// <summary>Paints the parts of one button in the default look of its theme.</summary>
	public class RebarButtonRenderer
	{
		readonly RebarButton button;
		readonly RebarTheme theme;
		readonly Font font;

		internal RebarButtonRenderer(RebarButton button, RebarTheme theme, Font font)
		{
			this.button = button; this.theme = theme; this.font = font;
		}

		public Rectangle Bounds => button.Bounds;
		public Image Image => button.CurrentImage;
		bool HasArrow => button.ArrowWidth > 0;

		public void DrawBackground(Graphics g)
		{
			if (button.State == RebarButtonState.Normal) return;
			using (var b = new SolidBrush(button.State == RebarButtonState.Pressed ? theme.Pressed : theme.Hot))
				g.FillRectangle(b, Bounds);
		}

		public void DrawBorders(Graphics g)
		{
			if (button.State == RebarButtonState.Normal) return;
			var r = Bounds;
			using (var p = new Pen(theme.Border))
			{
				g.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
				if (button.Type == RebarButtonType.Split) g.DrawLine(p, r.Right - button.ArrowWidth, r.Y, r.Right - button.ArrowWidth, r.Bottom - 1);
			}
		}

		public void DrawImage(Graphics g)
		{
			var img = Image;
			if (img == null) return;
			int x = Bounds.X + 4, y = Bounds.Y + (Bounds.Height - img.Height) / 2;
			if (button.Enabled) g.DrawImage(img, x, y, img.Width, img.Height);
			else ControlPaint.DrawImageDisabled(g, img, x, y, Color.Transparent);
		}

		public void DrawText(Graphics g)
		{
			if (!button.ShowsText) return;
			var r = Bounds;
			r.Width -= button.ArrowWidth;
			var f = RebarButton.TextFlags | TextFormatFlags.HorizontalCenter;
			if (Image != null)
			{
				r.X += Image.Width + 6; r.Width -= Image.Width + 6;
				f = RebarButton.TextFlags;
			}
			TextRenderer.DrawText(g, button.Text, font, r, button.Enabled ? SystemColors.ControlText : SystemColors.GrayText, f);
		}

		public void DrawArrow(Graphics g)
		{
			if (!HasArrow) return;
			int x = Bounds.Right - button.ArrowWidth / 2 - 1, y = Bounds.Y + Bounds.Height / 2;
			g.FillPolygon(button.Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText,
				new[] { new Point(x - 3, y - 1), new Point(x + 4, y - 1), new Point(x, y + 3) });
		}
	}
}
