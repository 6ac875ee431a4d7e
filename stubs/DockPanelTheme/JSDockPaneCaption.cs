// Stand-in for the DockPanelSuite theme packages, which no registry here serves.
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace JavaSeed
{
	/// <summary>The title bar of a tool window pane, with a close button at the right.</summary>
	internal class JSDockPaneCaption : DockPaneCaptionBase
	{
		internal class Factory : DockPanelExtender.IDockPaneCaptionFactory
		{
			public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane)
			{
				return new JSDockPaneCaption(pane);
			}
		}

		public JSDockPaneCaption(DockPane pane) : base(pane)
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		protected override int MeasureHeight()
		{
			return Font.Height + 6;
		}

		Rectangle CloseBounds
		{
			get { return new Rectangle(Width - Height, 0, Height, Height); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			bool active = DockPane.IsActivated;
			Color text = active ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText;
			e.Graphics.Clear(active ? SystemColors.ActiveCaption : SystemColors.InactiveCaption);
			Rectangle r = new Rectangle(4, 0, Width - Height - 4, Height);
			TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, r, text,
				TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
			// Only a close button is drawn here. The captions of the DockPanelSuite theme packages
			// also have auto-hide and options buttons.
			TextRenderer.DrawText(e.Graphics, "x", Font, CloseBounds, text,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// A press on the close button does not start dragging the pane.
			if (!CloseBounds.Contains(e.Location)) {
				base.OnMouseDown(e);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && CloseBounds.Contains(e.Location)) {
				DockPane.CloseActiveContent();
				return;
			}
			base.OnMouseUp(e);
		}

		protected override void OnRefreshChanges()
		{
			Invalidate();
		}
	}
}
