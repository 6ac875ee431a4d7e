using System;
using System.Windows.Forms;

namespace JavaSeed.Forms
{
    /// <summary>
    /// クラスファイルエクスプローラのツリービュー
    /// </summary>
    internal class JSExplorerTreeView : TreeView
    {
    }
}
