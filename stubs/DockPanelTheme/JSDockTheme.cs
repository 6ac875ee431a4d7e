// Stand-in for the DockPanelSuite theme packages, which no registry here serves.
// DockPanelSuite 3.1.1 shows no content without a theme. Its built-in default theme is internal,
// and only its dock windows, pane splitters and drag indicators work: its pane strip, pane caption,
// window splitter and auto-hide strip are empty placeholders (no tabs, no captions, no resizing).
// So this theme takes the working factories from the default theme and brings the other four.
// (The default theme's Skin, ColorPalette, ImageService and PaintingService are null; nothing here
// needs them.)
using WeifenLuo.WinFormsUI.Docking;

namespace JavaSeed
{
	/// <summary>
	/// The theme of the main window's DockPanel: set DockPanel.Theme to it before adding content.
	/// </summary>
	internal class JSDockTheme : ThemeBase
	{
		public JSDockTheme()
		{
			using (DockPanel panel = new DockPanel()) {
				DockPanelExtender from = panel.Theme.Extender;
				Extender.DockPaneSplitterControlFactory = from.DockPaneSplitterControlFactory;
				Extender.DockWindowFactory = from.DockWindowFactory;
				Extender.AutoHideWindowFactory = from.AutoHideWindowFactory;
				Extender.PaneIndicatorFactory = from.PaneIndicatorFactory;
				Extender.PanelIndicatorFactory = from.PanelIndicatorFactory;
				Extender.DockOutlineFactory = from.DockOutlineFactory;
				Extender.DockIndicatorFactory = from.DockIndicatorFactory;
			}
			Extender.DockPaneStripFactory = new JSDockPaneStrip.Factory();
			Extender.DockPaneCaptionFactory = new JSDockPaneCaption.Factory();
			Extender.AutoHideStripFactory = new JSAutoHideStrip.Factory();
			Extender.WindowSplitterControlFactory = new JSWindowSplitter.Factory();
		}
	}
}
