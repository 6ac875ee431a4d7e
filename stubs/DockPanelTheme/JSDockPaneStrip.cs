// Stand-in for the DockPanelSuite theme packages, which no registry here serves.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace JavaSeed
{
	/// <summary>
	/// The tabs of a dock pane, in one row. A tool window pane shows them only when it holds
	/// several windows. Clicking, middle-click closing and the tab context menu are the base class's.
	/// </summary>
	internal class JSDockPaneStrip : DockPaneStripBase
	{
		internal class Factory : DockPanelExtender.IDockPaneStripFactory
		{
			public DockPaneStripBase CreateDockPaneStrip(DockPane pane)
			{
				return new JSDockPaneStrip(pane);
			}
		}

		const int TabMargin = 4;

		public JSDockPaneStrip(DockPane pane) : base(pane)
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		protected override int MeasureHeight()
		{
			if (Appearance == DockPane.AppearanceStyle.ToolWindow && Tabs.Count <= 1) {
				return 0;
			}
			return Font.Height + 2 * TabMargin;
		}

		/// <summary>
		/// The bounds of a tab; the row is shifted left when the active tab would be cut off at the right.
		/// </summary>
		Rectangle TabBounds(int index)
		{
			int x = 0;
			int shift = 0;
			Rectangle result = Rectangle.Empty;
			for (int i = 0; i < Tabs.Count; i++) {
				int width = TextRenderer.MeasureText(Tabs[i].Content.DockHandler.TabText, Font).Width + 4 * TabMargin;
				if (i == index) {
					result = new Rectangle(x, 0, width, Height);
				}
				if (Tabs[i].Content == DockPane.ActiveContent && x + width > Width) {
					shift = x + width - Width;
				}
				x += width;
			}
			result.Offset(-shift, 0);
			return result;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.Clear(SystemColors.Control);
			for (int i = 0; i < Tabs.Count; i++) {
				Rectangle r = TabBounds(i);
				bool active = Tabs[i].Content == DockPane.ActiveContent;
				using (Brush brush = new SolidBrush(active ? SystemColors.Window : SystemColors.ControlLight)) {
					e.Graphics.FillRectangle(brush, r);
				}
				e.Graphics.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
				TextRenderer.DrawText(e.Graphics, Tabs[i].Content.DockHandler.TabText, Font, r, SystemColors.ControlText,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
			}
		}

		protected override int HitTest(Point point)
		{
			for (int i = 0; i < Tabs.Count; i++) {
				if (TabBounds(i).Contains(point)) {
					return i;
				}
			}
			return -1;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			RefreshActiveDocument();
		}

		/// <summary>
		/// Under Mono DockPanelSuite has no focus hook, so DockPanel.ActiveDocument would not follow a
		/// clicked, shown or closed tab; resuming the panel's layout makes it look at the panes again.
		/// </summary>
		void RefreshActiveDocument()
		{
			if (IsDisposed || DockPane.IsDisposed || DockPane.DockPanel == null || DockPane.DockPanel.IsDisposed) {
				return;
			}
			DockPane.DockPanel.SuspendLayout(true);
			DockPane.DockPanel.ResumeLayout(true, true);
		}

		protected override Rectangle GetTabBounds(Tab tab)
		{
			return TabBounds(Tabs.IndexOf(tab));
		}

		protected override void EnsureTabVisible(IDockContent content)
		{
			Invalidate();
		}

		/// <summary>The outline shown while a tab is dragged: the tab and the pane, in screen coordinates.</summary>
		public override GraphicsPath GetOutline(int index)
		{
			GraphicsPath path = new GraphicsPath();
			path.AddRectangle(RectangleToScreen(TabBounds(index)));
			path.AddRectangle(DockPane.RectangleToScreen(DockPane.DisplayingRectangle));
			return path;
		}

		protected override void OnRefreshChanges()
		{
			Invalidate();
			if (IsHandleCreated) {
				BeginInvoke(new MethodInvoker(RefreshActiveDocument));
			}
		}
	}
}
