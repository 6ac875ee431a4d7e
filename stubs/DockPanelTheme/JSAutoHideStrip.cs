// Stand-in for the DockPanelSuite theme packages, which no registry here serves.
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace JavaSeed
{
	/// <summary>
	/// The auto-hide strip, without tabs: JavaSeed does not auto-hide its windows (the caption has
	/// no pin button).
	/// </summary>
	internal class JSAutoHideStrip : AutoHideStripBase
	{
		internal class Factory : DockPanelExtender.IAutoHideStripFactory
		{
			public AutoHideStripBase CreateAutoHideStrip(DockPanel panel)
			{
				return new JSAutoHideStrip(panel);
			}
		}

		public JSAutoHideStrip(DockPanel panel) : base(panel)
		{
		}

		protected override int MeasureHeight()
		{
			return 0;
		}

		protected override IDockContent HitTest(Point point)
		{
			return null;
		}

		protected override Rectangle GetTabBounds(Tab tab)
		{
			return Rectangle.Empty;
		}

		/// <summary>
		/// The DockPanel gives the strip its whole area and relies on Region to show the windows under
		/// it. Mono does not clip a window to its Region, so the strip would hide the tool windows; it
		/// is kept at size 0 instead.
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			base.SetBoundsCore(x, y, 0, 0, specified);
		}
	}
}
