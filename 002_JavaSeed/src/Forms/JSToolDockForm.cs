using System;
using WeifenLuo.WinFormsUI.Docking;

namespace JavaSeed.Forms
{
    /// <summary>
    /// ツールウィンドウ(クラスファイルエクスプローラなど)の基底フォーム
    /// </summary>
    internal class JSToolDockForm : DockContent
    {
    }
}
