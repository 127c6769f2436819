// Stand-in for the Skybound.Rebar toolbar library: a rebar control with one row per visible band of buttons,
// a menu bar, owner drawing, a Customize dialog, saved state, and images beside menu items.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using Skybound.Rebar.Rendering;

namespace Skybound.Rebar
{
	public enum RebarBandType { Normal, MenuBar }
	public enum RebarButtonType { Push, DropDown, Split, Separator, Control }
	public enum RebarButtonState { Normal, Hot, Pressed }
	public enum ButtonDrawMode { Normal, OwnerDraw }
	public enum RebarTextAlign { Right }

	public delegate void RebarButtonEventHandler(object sender, RebarButtonEventArgs e);
	public delegate void DrawButtonEventHandler(object sender, DrawButtonEventArgs e);

	public class RebarButtonEventArgs : EventArgs
	{
		public RebarButtonEventArgs(RebarButton button) { Button = button; }
		public RebarButton Button { get; }
	}

	public class DrawButtonEventArgs : RebarButtonEventArgs
	{
		public DrawButtonEventArgs(RebarButton button, Graphics graphics, RebarButtonRenderer renderer) : base(button)
		{
			Graphics = graphics; Renderer = renderer;
		}
		public Graphics Graphics { get; }
		public RebarButtonRenderer Renderer { get; }
	}

	public class RebarPadding
	{
		public int Left, Top, Right, Bottom;
	}

	public class Rebar : Control, ISupportInitialize
	{
		RebarTheme theme = OfficeTheme.AutoSelect;
		bool initializing;
		RebarButton hot, pressed;
		Form form;

		public Rebar()
		{
			Bands = new RebarBandCollection(this);
			Dock = DockStyle.Top;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}

		public RebarBandCollection Bands { get; }
		public ToolTip ToolTipProvider { get; set; }
		public RebarTheme Theme { get => theme; set { theme = value ?? OfficeTheme.AutoSelect; Invalidate(); } }

		public void BeginInit() { initializing = true; }
		public void EndInit() { initializing = false; LayoutBands(); }

		public RebarState SaveState()
		{
			var s = new RebarState();
			foreach (RebarBand band in Bands)
			{
				s.Items[band.Name] = band.Visible;
				s.Items[band.Name + "#text"] = band.TextVisible;
				s.Items[band.Name + "#large"] = band.UseLargeImages;
				foreach (RebarButton b in band.Buttons) s.Items[band.Name + "/" + b.Name] = b.visible;
			}
			return s;
		}

		public void LoadState(RebarState state)
		{
			foreach (RebarBand band in Bands)
			{
				band.visible = Get(state, band.Name, band.visible);
				band.TextVisible = Get(state, band.Name + "#text", band.TextVisible);
				band.UseLargeImages = Get(state, band.Name + "#large", band.UseLargeImages);
				foreach (RebarButton b in band.Buttons) b.visible = Get(state, band.Name + "/" + b.Name, b.visible);
			}
			Changed();
		}

		static bool Get(RebarState s, string key, bool value) => s.Items.TryGetValue(key, out var v) ? v : value;

		internal void Changed()
		{
			if (!initializing) LayoutBands();
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			if (!initializing) LayoutBands();
		}

		void LayoutBands()
		{
			int y = 0;
			foreach (RebarBand band in Bands)
			{
				int h = 0, x = 2, fixedWidth = 2, springs = 0;
				foreach (RebarButton b in band.Buttons)
				{
					if (b.Child != null) b.Child.Visible = band.visible && b.visible;
					if (!band.visible || !b.visible) continue;
					b.size = b.Measure(Font);
					h = Math.Max(h, b.size.Height);
					fixedWidth += b.size.Width;
					if (b.Spring) springs++;
				}
				if (!band.visible) continue;
				h = Math.Max(h, Font.Height + 6) + 4;
				int extra = springs > 0 ? Math.Max(0, ClientSize.Width - fixedWidth) / springs : 0;
				foreach (RebarButton b in band.Buttons)
				{
					if (!b.visible) continue;
					b.Bounds = new Rectangle(x, y + 2, b.size.Width + (b.Spring ? extra : 0), h - 4);
					x += b.Bounds.Width;
					var p = b.ChildPadding;
					if (b.Child != null)
						b.Child.Bounds = new Rectangle(b.Bounds.X + p.Left, b.Bounds.Y + (b.Bounds.Height - b.Child.Height) / 2,
							b.Bounds.Width - p.Left - p.Right, b.Child.Height);
				}
				band.Bounds = new Rectangle(0, y, ClientSize.Width, h);
				y += h;
			}
			Height = y;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			var g = e.Graphics;
			foreach (RebarBand band in Bands)
			{
				if (!band.visible || band.Bounds.Height == 0 || band.Bounds.Width == 0) continue;
				using (var br = new LinearGradientBrush(band.Bounds, theme.Top, theme.Bottom, 90f))
					g.FillRectangle(br, band.Bounds);
				using (var pen = new Pen(theme.Border))
				{
					g.DrawLine(pen, 0, band.Bounds.Bottom - 1, Width, band.Bounds.Bottom - 1);
					foreach (RebarButton b in band.Buttons)
					{
						if (!b.visible || b.Type == RebarButtonType.Control) continue;
						if (b.Type == RebarButtonType.Separator)
						{
							int x = b.Bounds.X + b.Bounds.Width / 2;
							g.DrawLine(pen, x, b.Bounds.Y + 2, x, b.Bounds.Bottom - 3);
							continue;
						}
						var r = new RebarButtonRenderer(b, theme, Font);
						if (!band.OnDrawButton(new DrawButtonEventArgs(b, g, r)))
						{
							r.DrawBackground(g); r.DrawBorders(g); r.DrawImage(g); r.DrawText(g); r.DrawArrow(g);
						}
					}
				}
			}
		}

		RebarButton HitTest(Point p)
		{
			foreach (RebarBand band in Bands)
				if (band.visible)
					foreach (RebarButton b in band.Buttons)
						if (b.visible && b.Enabled && b.Bounds.Contains(p) && b.Type != RebarButtonType.Separator && b.Type != RebarButtonType.Control)
							return b;
			return null;
		}

		void SetState(RebarButton b, RebarButtonState s)
		{
			if (b == null) return;
			b.State = s;
			Invalidate(b.Bounds);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			var b = HitTest(e.Location);
			if (b == hot || pressed != null) return;
			if (hot != null && hot.State == RebarButtonState.Hot) SetState(hot, RebarButtonState.Normal);
			hot = b;
			if (b != null && b.State == RebarButtonState.Normal) SetState(b, RebarButtonState.Hot);
			if (ToolTipProvider == null) return;
			ToolTipProvider.Hide(this);
			if (b?.ToolTipText != null) ToolTipProvider.Show(b.ToolTipText, this, e.X, b.Bounds.Bottom + 4, ToolTipProvider.AutoPopDelay);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (hot != null && hot.State == RebarButtonState.Hot) SetState(hot, RebarButtonState.Normal);
			hot = null;
			ToolTipProvider?.Hide(this);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			var b = HitTest(e.Location);
			if (e.Button != MouseButtons.Left || b == null) return;
			SetState(b, RebarButtonState.Pressed);
			if (b.Type == RebarButtonType.DropDown || b.Type == RebarButtonType.Split && e.X >= b.Bounds.Right - b.ArrowWidth)
				DropMenu(b);
			else
				pressed = b;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right) ShowBandMenu(e.Location);
			var b = pressed;
			pressed = null;
			if (b == null) return;
			bool inside = b.Bounds.Contains(e.Location);
			SetState(b, inside ? RebarButtonState.Hot : RebarButtonState.Normal);
			if (inside) b.Band.OnButtonClick(b);
		}

		void DropMenu(RebarButton b)
		{
			b.Band.OnButtonSelect(b);
			Update();
			if (b.Menu != null) b.Menu.Show(this, new Point(b.Bounds.Left, b.Bounds.Bottom));
			SetState(b, RebarButtonState.Normal);
		}

		void ShowBandMenu(Point p)
		{
			var m = new ContextMenu();
			foreach (RebarBand band in Bands)
			{
				var bd = band;
				if (bd.CanToggle) m.MenuItems.Add(new MenuItem(bd.Text, (s, a) => bd.Visible = !bd.Visible) { Checked = bd.Visible });
				if (bd.CanCustomize) m.MenuItems.Add("Customize " + bd.Text + "...", (s, a) => bd.Customize());
			}
			if (m.MenuItems.Count > 0) m.Show(this, p);
		}

		// The shortcut keys of the bands' menu items work while the form is active, as from a menu bar.
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (form != null) form.KeyDown -= FormKeyDown;
			form = FindForm();
			if (form != null) form.KeyDown += FormKeyDown;
		}

		void FormKeyDown(object sender, KeyEventArgs e)
		{
			var k = (Shortcut)e.KeyData;
			// Editing keys stay with a focused text field.
			if ((form.ActiveControl is TextBoxBase || form.ActiveControl is ComboBox) &&
				(k == Shortcut.CtrlX || k == Shortcut.CtrlC || k == Shortcut.CtrlV || k == Shortcut.CtrlA || k == Shortcut.Del))
				return;
			foreach (RebarBand band in Bands)
				foreach (RebarButton b in band.Buttons)
					if (b.Menu != null && RunShortcut(b.Menu, k))
					{
						e.Handled = e.SuppressKeyPress = true;
						return;
					}
		}

		static bool RunShortcut(Menu menu, Shortcut k)
		{
			foreach (MenuItem m in menu.MenuItems)
			{
				if (!m.Enabled) continue;
				if (m.Shortcut == k && m.MenuItems.Count == 0)
				{
					m.PerformClick();
					return true;
				}
				if (RunShortcut(m, k)) return true;
			}
			return false;
		}
	}

	public class RebarBandCollection : Collection<RebarBand>
	{
		readonly Rebar owner;
		internal RebarBandCollection(Rebar owner) { this.owner = owner; }

		protected override void InsertItem(int index, RebarBand item)
		{
			base.InsertItem(index, item);
			item.Owner = owner;
			owner.Changed();
		}
	}

	public class RebarBand
	{
		internal Rebar Owner;
		internal bool visible = true;
		internal Rectangle Bounds;

		public RebarBand() { Buttons = new RebarButtonCollection(this); }

		public string Name { get; set; }
		public string Text { get; set; }
		public RebarButtonCollection Buttons { get; }
		public RebarBandType BandType { get; set; }
		public int SpecifiedWidth { get; set; }
		public bool CanCustomize { get; set; }
		public bool CanToggle { get; set; }
		public ButtonDrawMode DrawMode { get; set; }
		public bool ShowIconOptions { get; set; }
		public bool ShowTextOptions { get; set; }
		public RebarTextAlign TextAlign { get; set; }
		public bool TextVisible { get; set; }
		public bool UseLargeImages { get; set; }
		public bool Visible { get => visible; set { visible = value; Changed(); } }

		public event RebarButtonEventHandler ButtonClick, ButtonSelect;
		public event DrawButtonEventHandler DrawButton;

		internal void Changed() => Owner?.Changed();
		internal void OnButtonClick(RebarButton b) => ButtonClick?.Invoke(this, new RebarButtonEventArgs(b));
		internal void OnButtonSelect(RebarButton b) => ButtonSelect?.Invoke(this, new RebarButtonEventArgs(b));

		internal bool OnDrawButton(DrawButtonEventArgs e)
		{
			if (DrawMode != ButtonDrawMode.OwnerDraw || DrawButton == null) return false;
			DrawButton(this, e);
			return true;
		}

		/// <summary>Opens a dialog that shows or hides the band's buttons, with the text and icon options the band allows.</summary>
		public void Customize()
		{
			using (var f = new Form { Text = "Customize " + Text, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false,
				MaximizeBox = false, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(240, 300) })
			{
				var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
				foreach (RebarButton b in Buttons) list.Items.Add(b.Text ?? b.Name, b.visible);
				var text = new CheckBox { Text = "Show text labels", Checked = TextVisible, Dock = DockStyle.Bottom, Visible = ShowTextOptions };
				var large = new CheckBox { Text = "Large icons", Checked = UseLargeImages, Dock = DockStyle.Bottom, Visible = ShowIconOptions };
				var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
				f.Controls.AddRange(new Control[] { list, text, large, ok });
				f.AcceptButton = ok;
				if (f.ShowDialog(Owner?.FindForm()) != DialogResult.OK) return;
				for (int i = 0; i < Buttons.Count; i++) Buttons[i].visible = list.GetItemChecked(i);
				TextVisible = text.Checked;
				UseLargeImages = large.Checked;
				Changed();
			}
		}
	}

	public class RebarButtonCollection : Collection<RebarButton>
	{
		readonly RebarBand band;
		internal RebarButtonCollection(RebarBand band) { this.band = band; }

		public RebarButton this[string name]
		{
			get
			{
				foreach (RebarButton b in this) if (b.Name == name) return b;
				return null;
			}
		}

		public void AddRange(RebarButton[] buttons)
		{
			foreach (var b in buttons) Add(b);
		}

		protected override void InsertItem(int index, RebarButton item)
		{
			base.InsertItem(index, item);
			item.Band = band;
			band.Changed();
		}
	}

	public class RebarButton
	{
		internal const TextFormatFlags TextFlags = TextFormatFlags.HidePrefix | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter;
		internal readonly RebarButtonType Type;
		internal RebarBand Band;
		internal Rectangle Bounds;
		internal Size size;
		internal bool visible = true;
		Image image, largeImage;
		bool enabled = true;

		public RebarButton(string name, RebarButtonType type)
		{
			Name = name;
			Type = type;
		}

		public string Name { get; set; }
		public string Text { get; set; }
		public Image Image { get => image; set { image = value; Band?.Changed(); } }
		public Image LargeImage { get => largeImage; set { largeImage = value; Band?.Changed(); } }
		public bool Enabled { get => enabled; set { enabled = value; State = RebarButtonState.Normal; Band?.Owner?.Invalidate(); } }
		public RebarButtonState State { get; internal set; }
		public ContextMenu Menu { get; set; }
		public Control Child { get; set; }
		public RebarPadding ChildPadding { get; } = new RebarPadding();
		public bool Spring { get; set; }
		public int Width { get; set; }
		public string ToolTipText { get; set; }
		public bool TextVisible { get; set; }
		public bool TextSelective { get; set; }

		internal Image CurrentImage => Band != null && Band.UseLargeImages && largeImage != null ? largeImage : image;
		internal bool ShowsText => Band.BandType == RebarBandType.MenuBar || Band.TextVisible && TextVisible;
		internal int ArrowWidth => Type == RebarButtonType.Split || Type == RebarButtonType.DropDown && Band.BandType != RebarBandType.MenuBar ? 12 : 0;

		internal Size Measure(Font font)
		{
			if (Type == RebarButtonType.Separator) return new Size(8, 0);
			if (Type == RebarButtonType.Control)
				return new Size(Width, Child == null ? 0 : Child.Height + ChildPadding.Top + ChildPadding.Bottom);
			var img = CurrentImage;
			int w = 8 + ArrowWidth, h = 0;
			if (img != null)
			{
				w += img.Width;
				h = img.Height;
			}
			if (ShowsText)
			{
				var s = TextRenderer.MeasureText(Text ?? "", font, Size.Empty, TextFlags);
				w += s.Width + (img != null ? 2 : 0);
				h = Math.Max(h, s.Height);
			}
			return new Size(w, h + 6);
		}
	}

	/// <summary>The visibility of each band and button and each band's text and icon options, kept as XML by name
	/// ("band", "band/button", "band#text", "band#large").</summary>
	public class RebarState
	{
		internal readonly Dictionary<string, bool> Items = new Dictionary<string, bool>();

		public void WriteTo(XmlWriter writer)
		{
			writer.WriteStartElement("rebarState");
			foreach (var i in Items)
			{
				writer.WriteStartElement("item");
				writer.WriteAttributeString("name", i.Key);
				writer.WriteAttributeString("visible", XmlConvert.ToString(i.Value));
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.Flush();
		}

		public static RebarState FromFile(string path)
		{
			var s = new RebarState();
			var doc = new XmlDocument();
			doc.Load(path);
			foreach (XmlElement e in doc.DocumentElement.SelectNodes("item"))
				s.Items[e.GetAttribute("name")] = XmlConvert.ToBoolean(e.GetAttribute("visible"));
			return s;
		}
	}

	/// <summary>Keeps an image per menu item and draws it beside the item's text.</summary>
	public class RebarMenuExtender : Component
	{
		readonly Dictionary<MenuItem, Image> images = new Dictionary<MenuItem, Image>();

		public RebarMenuExtender(IContainer container) { container?.Add(this); }

		public Image GetImage(MenuItem item) => images.TryGetValue(item, out var i) ? i : null;

		public void SetImage(MenuItem item, Image image)
		{
			if (!images.ContainsKey(item))
			{
				item.OwnerDraw = true;
				item.MeasureItem += MeasureItem;
				item.DrawItem += DrawItem;
			}
			images[item] = image;
		}

		void MeasureItem(object sender, MeasureItemEventArgs e)
		{
			var s = TextRenderer.MeasureText(((MenuItem)sender).Text, SystemInformation.MenuFont);
			e.ItemWidth = s.Width + 30;
			e.ItemHeight = Math.Max(20, s.Height + 4);
		}

		void DrawItem(object sender, DrawItemEventArgs e)
		{
			var m = (MenuItem)sender;
			bool selected = (e.State & DrawItemState.Selected) != 0;
			var r = e.Bounds;
			e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Menu, r);
			var img = GetImage(m);
			if (img != null) e.Graphics.DrawImage(img, r.X + 2, r.Y + (r.Height - 16) / 2, 16, 16);
			TextRenderer.DrawText(e.Graphics, m.Text, e.Font ?? SystemInformation.MenuFont, new Rectangle(r.X + 24, r.Y, r.Width - 24, r.Height),
				!m.Enabled ? SystemColors.GrayText : selected ? SystemColors.HighlightText : SystemColors.MenuText,
				TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);
		}
	}
}
