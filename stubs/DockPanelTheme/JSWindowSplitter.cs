// Stand-in for the DockPanelSuite theme packages, which no registry here serves.
using WeifenLuo.WinFormsUI.Docking;

namespace JavaSeed
{
	/// <summary>The splitter at the inner edge of a docked tool window area; dragging it resizes the area.</summary>
	internal class JSWindowSplitter : SplitterBase
	{
		internal class Factory : DockPanelExtender.IWindowSplitterControlFactory
		{
			public SplitterBase CreateSplitterControl(ISplitterHost host)
			{
				return new JSWindowSplitter(host);
			}
		}

		readonly ISplitterHost host;

		public JSWindowSplitter(ISplitterHost host)
		{
			this.host = host;
		}

		protected override int SplitterSize
		{
			get {
				Measures measures = host.DockPanel.Theme.Measures;
				return host.IsDockWindow ? measures.SplitterSize : measures.AutoHideSplitterSize;
			}
		}

		protected override void StartDrag()
		{
			host.DockPanel.BeginDrag(host, host.DragControl.RectangleToScreen(Bounds));
		}
	}
}
