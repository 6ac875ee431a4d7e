/*
 * Shows a dockable tree of loose class files and ZIP archives, and turns user actions on its nodes
 * into events for the host to handle. Extention reads an archive's entry names and builds a
 * folder/file subtree under one root node per archive through CreateZipNode, while AddFile adds
 * single class-file roots. Clicks, double-clicks, context menus and the Delete key all act on the
 * tree's SelectedNode and route to open, close or extractZip, which raise FileOpen, FileDelete,
 * ZipExtract or ZipExtractAll. An archive's password lives in its root node's Tag, found by
 * walking up from any descendant. EnableControls toggles a busy flag that blocks opening and
 * disables the menus while the host does long work.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.IO;

namespace JavaSeed.Forms
{
    internal partial class JSClassfileExplorerDockForm : JSToolDockForm {
        #region 画像 添字
        /// <summary>
        /// Values are image indexes into the ImageList built in the constructor, so their order
        /// must match the order of the Images.Add calls there: ZIP_CLOSE is 0 and ZIP_OPEN is 5,
        /// and these two are also used for folders inside archives.
        /// </summary>
        private enum tagICONS {
            ID_ICON_ZIP_CLOSE,      // ZIPファイルを閉じた

            ID_ICON_CLASSES,        // ファイルマーク
            ID_ICON_CLASS_FILE,     // class ファイルマーク
            ID_ICON_XML_FILE,       // XMLファイルマーク
            ID_ICON_FILE_DOC,       // その他のファイルマーク
            
            ID_ICON_ZIP_OPEN,       // ZIPファイルを開いた
        }
        #endregion

        //メニュー
        private ContextMenuStrip m_contextMenuStripClassFile = new ContextMenuStrip();
        /// <summary>
        /// Each node kind has its own context menu; these initial instances are replaced by
        /// initContextMenuStrip, which the constructor calls right after InitializeComponent.
        /// </summary>
        private ContextMenuStrip m_contextMenuStripZipFile = new ContextMenuStrip();
        private ContextMenuStrip m_contextMenuStripFileInZipFile = new ContextMenuStrip();
        private ContextMenuStrip m_contextMenuStripFolerInZipFile = new ContextMenuStrip();

        public JSClassfileExplorerDockForm() {
            InitializeComponent();
            initContextMenuStrip();

            //画像の登録
            ImageList imageList = new ImageList();
            // The tree gets a fresh 32-bit list rather than the designer's imageList1; images are
            // added after assigning it, and because the list is held by reference they still reach
            // the tree.
            m_ctrlTreeViewSolutionExplorer.ImageList = imageList;
            System.ComponentModel.ComponentResourceManager resources 
                = new System.ComponentModel.ComponentResourceManager(typeof(JSClassfileExplorerDockForm));
            try {
                imageList.ColorDepth = ColorDepth.Depth32Bit;
                // Add order defines the indexes 0 to 5 that tagICONS names; inserting or
                // reordering a line here shifts every icon in the tree.
                imageList.Images.Add(((Image)(resources.GetObject("VSFolder_closed"))));
                imageList.Images.Add(((Image)(resources.GetObject("Code_Classes"))));
                imageList.Images.Add(((Image)(resources.GetObject("Code_ClassJava"))));
                imageList.Images.Add(((Image)(resources.GetObject("XMLFileHS"))));
                imageList.Images.Add(((Image)(resources.GetObject("DocumentHS"))));
                imageList.Images.Add(((Image)(resources.GetObject("VSFolder_open"))));
            }
            catch (Exception) {
                // A missing resource stops the remaining adds, so the later indexes are absent,
                // but the form still opens.
                MessageBox.Show("error icon");
            }

            // Extract stays disabled until an archive root is clicked or EnableControls(true) runs
            // with one selected.
            toolStripButtonDecompilerZip.Enabled = false;
        }

        ///////////////////////////////////
        //ユーザーインターフェイスの更新を一時中断する
        public void BeginUpdate() {
            // Must be paired with EndUpdate; the toolbar expand/collapse handlers use the pair so
            // the tree repaints once after a whole-tree walk.
            m_ctrlTreeViewSolutionExplorer.BeginUpdate();
        }
        //ユーザーインターフェイスの更新を開始する
        public void EndUpdate() {
            m_ctrlTreeViewSolutionExplorer.EndUpdate();
        }

        ///////////////////////////////////
        //制御フラグ
        private bool m_bHeavyProc = false;     //重い処理
        //全コントロールの有効化/無効化
        public void EnableControls(bool flag) {
            // Disabling marks a long-running operation, so open ignores requests and all four
            // menus stop responding; re-enabling turns the extract button back on only when the
            // selected node is an archive root, and otherwise leaves its state as it is.
            m_bHeavyProc = !flag;
            m_contextMenuStripClassFile.Enabled = flag;
            m_contextMenuStripZipFile.Enabled = flag;
            m_contextMenuStripFileInZipFile.Enabled = flag;
            m_contextMenuStripFolerInZipFile.Enabled = flag;
            if (flag == false) {
                toolStripButtonDecompilerZip.Enabled = false;
                return;
            }
            JSClassExplorerTreeNode n = m_ctrlTreeViewSolutionExplorer.SelectedNode as JSClassExplorerTreeNode;
            if (n != null && n.Kind == JSClassExplorerTreeNode.Kinds.ZipFile) {
                toolStripButtonDecompilerZip.Enabled = true;
            }
        }
        ///////////////////////////////////
        //Open クラスファイル
        //ツリービュー上でダブルクリックされた場合
        public delegate void FileOpenEventHandler(object sender, string path);
        /// <summary>
        /// Raised for a loose class file with its full path, taken from the node's Name.
        /// </summary>
        public event FileOpenEventHandler FileOpen;
        /// <summary>
        /// Shared by left double-click and the Open menu items; archive roots and folders do
        /// nothing here.
        /// </summary>
        private void open(TreeNode node) {
            if (m_bHeavyProc) {
                return;
            }
            // FullPath below joins node Texts with this separator, which must be '/' to match ZIP
            // entry names.
            m_ctrlTreeViewSolutionExplorer.PathSeparator = "/";	//区切りを / に定める

            JSClassExplorerTreeNode nodeSel = node as JSClassExplorerTreeNode;
            if (nodeSel == null) {
                return;
            }
            
            switch (nodeSel.Kind) {
                case JSClassExplorerTreeNode.Kinds.ZipFile:
                    return;

                case JSClassExplorerTreeNode.Kinds.ClassFile:
                    // FileOpen is invoked directly, so it needs a subscriber before any class file
                    // is opened.
                    FileOpen(this, nodeSel.Name);
                    return;

                case JSClassExplorerTreeNode.Kinds.FileInZipFile:
                {
                    string strFile = nodeSel.FullPath;
                    // Drops the root segment, the archive's display name, leaving the entry path:
                    // a node 'foo.class' in folder 'com' under root 'lib' has FullPath
                    // 'lib/com/foo.class', which becomes 'com/foo.class'.
                    strFile = strFile.Substring(strFile.IndexOf('/') + 1);
                    //親ノードが検索できるまで検索する
                    TreeNode n = nodeSel;
                    // Climbs to the archive root, whose Name holds the archive's path and whose
                    // Tag holds its password.
                    for (; n.Parent != null; n = n.Parent) ;
                    if (ZipExtract != null) {
                        // The sender passed is the root node, not this form.
                        ZipExtract(n, n.Name, strFile, GetPassword(n));
                    }
                }
                    break;
            }            
        }
        ///////////////////////////////////
        //Delete Node
        //ツリービュー上で削除するのが選択された場合
        public delegate void FileDeleteEventHandler(object sender, string path, ref bool cancel);
        /// <summary>
        /// Subscribers receive the node as sender and its Name, and can set cancel to true to keep
        /// the node in the tree.
        /// </summary>
        public event FileDeleteEventHandler FileDelete;
        /// <summary>
        /// Used by the Delete menu item and the Delete key; a null selection does nothing.
        /// </summary>
        private void close(TreeNode nodeSel) {
            if (nodeSel != null) {
                if (FileDelete != null) {
                    bool cancel = false;
                    FileDelete(nodeSel, nodeSel.Name, ref cancel);
                    if (cancel) {
                        //キャンセル
                        return;
                    }
                }
                TreeNode nodeParent = nodeSel.Parent;
                if (nodeParent != null) {
                    nodeParent.Nodes.Remove(nodeSel);
                    // When the last child is removed, the parent falls back to index 0, the
                    // closed-folder icon.
                    if (nodeParent.Nodes.Count == 0) {
                        nodeParent.ImageIndex = 0;
                        nodeParent.SelectedImageIndex = 0;
                    }
                }
                else {
                    // Root nodes, whether class files or archives, are removed from the tree's own
                    // collection.
                    m_ctrlTreeViewSolutionExplorer.Nodes.Remove(nodeSel);
                }
            }
        }

        ///////////////////////////////////
        //ZIPの解凍
        public delegate void ZipExtractAllEventHandler(object sender, string path, string password);
        /// <summary>
        /// Carries the archive's path and password for extracting every entry at once.
        /// </summary>
        public event ZipExtractAllEventHandler ZipExtractAll;
        //ZIPファイル内のファイルを開く
        public delegate void ZipExtractEventHandler(object sender, string path, string nameOfFile, string password);
        /// <summary>
        /// Carries the archive's path, one entry path relative to the archive, and the password.
        /// </summary>
        public event ZipExtractEventHandler ZipExtract;
        //ZIPファイルについて、ファイルをすべて展開する。
        private void extractZip(TreeNode node) {
            JSClassExplorerTreeNode nodeSel = node as JSClassExplorerTreeNode;
            // Only an archive root can be extracted whole; any other node is ignored.
            if (nodeSel == null || nodeSel.Kind != JSClassExplorerTreeNode.Kinds.ZipFile) {
                return;
            }
            if (ZipExtractAll != null) {
                ZipExtractAll(nodeSel, nodeSel.Name, GetPassword(nodeSel));
            }
        }

        /// <summary>
        /// Stores the password on the topmost ancestor so every node of one archive shares a single
        /// value; the walk also works when node is itself the root.
        /// </summary>
        public void SetPassword(TreeNode node, string password) {
            TreeNode n = node;
            for (; n.Parent != null; n = n.Parent) ;
            n.Tag = password;
        }
        /// <summary>
        /// Returns null when the root's Tag was never set or holds something other than a string.
        /// </summary>
        public string GetPassword(TreeNode node) {
            TreeNode n = node;
            for (; n.Parent != null; n = n.Parent) ;
            return n.Tag as string;
        }

        ///////////////////////////////////
        //メニューの作成
        private void initContextMenuStrip() {
            System.ComponentModel.ComponentResourceManager resources 
                = new System.ComponentModel.ComponentResourceManager(typeof(JSClassfileExplorerDockForm));

            // Class-file menu: Open and Delete, with index 1 getting the delete icon below.
            ToolStripItem[] rgMenu = new ToolStripItem[] { 
                new ToolStripMenuItem(JSDefines.IDS_CONTEXT_MENU_OPEN),
                new ToolStripMenuItem(JSDefines.IDS_CONTEXT_MENU_DELETE),
            };
            // A missing icon only leaves the item without an image; the menu is still built.
            try {
                ((ToolStripMenuItem)rgMenu[1]).Image = ((Image)(resources.GetObject("DeleteHS")));
            }
            catch {
            }
            //イベント
            ((ToolStripMenuItem)rgMenu[0]).Click += new EventHandler(JSSolutionExplorerForm_ContextMenuClassFileOpenClick);   //開く
            ((ToolStripMenuItem)rgMenu[1]).Click += new EventHandler(JSSolutionExplorerForm_ContextMenuClassFileDeleteClick);   //削除
            //メニューに登録
            m_contextMenuStripClassFile = new ContextMenuStrip();
            m_contextMenuStripClassFile.Items.AddRange(rgMenu); // Adds the children to the ToolStripDropDownMenu 

            // Archive-root menu: extract all, delete, expand all, collapse all; delete shares the
            // class-file handler, so close and FileDelete treat both kinds the same way.
            rgMenu = new ToolStripItem[] { 
				new ToolStripMenuItem(JSDefines.IDS_CONTEXT_MENU_EXTENSION),
                new ToolStripMenuItem(JSDefines.IDS_CONTEXT_MENU_DELETE), 
                new ToolStripMenuItem(JSDefines.IDS_CONTEXT_MENU_EXPAND_ALL),
                new ToolStripMenuItem(JSDefines.IDS_CONTEXT_MENU_COLLAPSE_ALL),
            };
            try {
                ((ToolStripMenuItem)rgMenu[1]).Image = ((Image)(resources.GetObject("DeleteHS")));
            }
            catch {
            }
            //イベント
            ((ToolStripMenuItem)rgMenu[0]).Click += new EventHandler(JSSolutionExplorerForm_ContextMenuClassZipFileExtensionClick);   //拡張
            ((ToolStripMenuItem)rgMenu[1]).Click += new EventHandler(JSSolutionExplorerForm_ContextMenuClassFileDeleteClick);   //削除
            ((ToolStripMenuItem)rgMenu[2]).Click += new EventHandler(JSSolutionExplorerForm_ContextMenuClassZipFileExpandAllClick);   //すべて開く
            ((ToolStripMenuItem)rgMenu[3]).Click += new EventHandler(JSSolutionExplorerForm_ContextMenuClassZipFileCollapseAllClick);   //すべて閉じる
            //メニューに登録
            m_contextMenuStripZipFile = new ContextMenuStrip();
            m_contextMenuStripZipFile.Items.AddRange(rgMenu); // Adds the children to the ToolStripDropDownMenu 

            //ファイルをクリック
            rgMenu = new ToolStripItem[] {
                new ToolStripMenuItem(JSDefines.IDS_CONTEXT_MENU_OPEN),
            };
            //イベント
            ((ToolStripMenuItem)rgMenu[0]).Click += new EventHandler(JSSolutionExplorerForm_ContextMenuClassFileOpenClick);   //開く
            //メニューに登録
            m_contextMenuStripFileInZipFile = new ContextMenuStrip();
            // Files inside an archive can only be opened; their menu has no delete item.
            m_contextMenuStripFileInZipFile.Items.AddRange(rgMenu); // Adds the children to the ToolStripDropDownMenu 

            // Folders inside an archive only offer expanding or collapsing their subtree.
            rgMenu = new ToolStripItem[] { 
				new ToolStripMenuItem(JSDefines.IDS_CONTEXT_MENU_EXPAND_ALL),
                new ToolStripMenuItem(JSDefines.IDS_CONTEXT_MENU_COLLAPSE_ALL),
            };
            //イベント
            ((ToolStripMenuItem)rgMenu[0]).Click += new EventHandler(JSSolutionExplorerForm_ContextMenuClassZipFileExpandAllClick);   //すべて開く
            ((ToolStripMenuItem)rgMenu[1]).Click += new EventHandler(JSSolutionExplorerForm_ContextMenuClassZipFileCollapseAllClick);   //すべて閉じる
            //メニューに登録
            m_contextMenuStripFolerInZipFile = new ContextMenuStrip();
            m_contextMenuStripFolerInZipFile.Items.AddRange(rgMenu); // Adds the children to the ToolStripDropDownMenu 
        }
        //すべてを閉じる
        void JSSolutionExplorerForm_ContextMenuClassZipFileCollapseAllClick(object sender, EventArgs e) {
            // All menu handlers act on SelectedNode, which NodeMouseClick sets to the
            // right-clicked node before showing the menu.
            actionAll(m_ctrlTreeViewSolutionExplorer.SelectedNode, TreeViewAction.Collapse);
        }
        //すべてを開く
        void JSSolutionExplorerForm_ContextMenuClassZipFileExpandAllClick(object sender, EventArgs e) {
            actionAll(m_ctrlTreeViewSolutionExplorer.SelectedNode, TreeViewAction.Expand);
        }
        //すべてを解凍
        void JSSolutionExplorerForm_ContextMenuClassZipFileExtensionClick(object sender, EventArgs e) {
            extractZip(m_ctrlTreeViewSolutionExplorer.SelectedNode);
        }
        //開く
        void JSSolutionExplorerForm_ContextMenuClassFileOpenClick(object sender, EventArgs e) {
            open(m_ctrlTreeViewSolutionExplorer.SelectedNode);
        }
        //削除
        void JSSolutionExplorerForm_ContextMenuClassFileDeleteClick(object sender, EventArgs e) {
            close(m_ctrlTreeViewSolutionExplorer.SelectedNode);
        }
        //ZIPファイルにてノードを作成する
        private TreeNode CreateZipNode(TreeNode nodeParent, string path) {
            // Splits off the first path segment; with no '/' the whole remaining path is the
            // segment and marks a file.
            int npos = path.IndexOf('/');
            if (npos == -1) {
                npos = path.Length;
            }
            string work = path.Substring(0, npos);

            JSClassExplorerTreeNode nodeSel = null;

            //検索
            foreach (JSClassExplorerTreeNode node in nodeParent.Nodes) {
                // Matches an existing child by Text, so entries sharing a folder reuse one node;
                // with duplicates the last match wins.
                if (node.Text.CompareTo(work) == 0) {
                    nodeSel = node;
                }
            }
            //登録
            if (nodeSel == null) {
                // New nodes show the segment as text; Kind is set below once it is known whether
                // this is a folder or a file.
                nodeSel = new JSClassExplorerTreeNode(work);
                nodeParent.Nodes.Add(nodeSel);
            }
            if (npos == path.Length) {
                //ファイル
                int nImage = 0;
                // The extension is lowercased before comparing, so 'A.CLASS' gets the same icon as
                // 'A.class'.
                string ext = Path.GetExtension(path).ToLower();
                if (ext.CompareTo(JSDefines.EXT_NAME_CLASS) == 0 || ext.CompareTo(JSDefines.EXT_NAME_JAVA) == 0) {
                    nImage = (int)tagICONS.ID_ICON_CLASS_FILE;
                }
                else if (ext.CompareTo(JSDefines.EXT_NAME_XML) == 0) {
                    nImage = (int)tagICONS.ID_ICON_XML_FILE;
                }
                else {
                    nImage = (int)tagICONS.ID_ICON_FILE_DOC;
                }
                nodeSel.ImageIndex = nImage;
                nodeSel.SelectedImageIndex = nImage;
                nodeSel.Kind = JSClassExplorerTreeNode.Kinds.FileInZipFile;
                return nodeSel;
            }
            else {
                //フォルダ(再帰呼び出し)
                nodeSel.Kind = JSClassExplorerTreeNode.Kinds.FolderInZipFile;
                // Recurses on the rest: 'com/foo/A.class' makes or reuses 'com', then 'foo', then
                // adds leaf 'A.class', and the leaf is returned.
                string subpath = path.Substring(npos + 1);
                return CreateZipNode(nodeSel, subpath);
            }
        }

        //同一パスのノードが存在しるかどうか
        private TreeNode HasNode(string pathOfZip) {
            // Only root-level archive nodes are checked, comparing their Name, the full archive
            // path, with culture-sensitive CompareTo; loose class files are ignored.
            foreach (JSClassExplorerTreeNode n in m_ctrlTreeViewSolutionExplorer.Nodes) {
                if (n.Kind == JSClassExplorerTreeNode.Kinds.ZipFile) {
                    if (n.Name.CompareTo(pathOfZip) == 0) {
                        return n;
                    }
                }
            }
            return null;
        }

        //ZIPファイルを解凍してツリービューに展開する。
        public int Extention(string pathOfZip) {
            //すでに存在しないかどうか
            TreeNode node;
            // An archive already loaded is just selected and -1 is returned; nothing is read
            // again.
            if ((node = HasNode(pathOfZip)) != null) {
                m_ctrlTreeViewSolutionExplorer.SelectedNode = node;
                return -1;
            }

            string path = pathOfZip;
            // The root shows the file name without extension but keeps the full path in Name,
            // which HasNode, open and extractZip read.
            JSClassExplorerTreeNode n = new JSClassExplorerTreeNode(Path.GetFileNameWithoutExtension(path));
            n.Name = path;
            n.Kind = JSClassExplorerTreeNode.Kinds.ZipFile;
            // The root is added before reading, so if reading throws, the root stays in the tree,
            // possibly with only part of its entries, and 0 is still returned.
            m_ctrlTreeViewSolutionExplorer.Nodes.Add(n);
            try {
                // Entry names are decoded as Shift_JIS; only names are read here, and nothing is
                // written to disk.
                using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(path, new Ionic.Zip.ReadOptions { Encoding = Encoding.GetEncoding("shift_jis") })) {
                    zip.ExtractExistingFile = Ionic.Zip.ExtractExistingFileAction.OverwriteSilently;
                    foreach (Ionic.Zip.ZipEntry entry in zip) {
                        // Directory entries are skipped; folder nodes come from the '/' segments
                        // of file entries instead.
                        if (entry.IsDirectory) {
                            continue;
                        }
                        CreateZipNode(n, entry.FileName);
                    }
                }
            }
            catch (Exception) {
            }
            if (n != null) {
                // Expands and selects the new root so its contents are visible right away.
                n.Expand();
                m_ctrlTreeViewSolutionExplorer.SelectedNode = n;
            }
            return 0;
        }
        //マウスクリック(右ボタンの場合は、メニューを表示する)
        private void m_ctrlTreeViewSolutionExplorer_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e) {
            // Right-click selects the node first so the menu handlers, which read SelectedNode,
            // act on it; the menu is placed at the click coordinates, shown relative to this form.
            JSClassExplorerTreeNode n = e.Node as JSClassExplorerTreeNode;
            if (n != null) {
                if (e.Button == MouseButtons.Right) {
                    m_ctrlTreeViewSolutionExplorer.SelectedNode = n;

                    //メニュー
                    switch (n.Kind) {
                        case JSClassExplorerTreeNode.Kinds.ClassFile:
                            m_contextMenuStripClassFile.Show(this, new Point(e.X, e.Y));
                            break;
                        case JSClassExplorerTreeNode.Kinds.ZipFile:
                            m_contextMenuStripZipFile.Show(this, new Point(e.X, e.Y));
                            break;
                        case JSClassExplorerTreeNode.Kinds.FileInZipFile:
                            m_contextMenuStripFileInZipFile.Show(this, new Point(e.X, e.Y));
                            break;
                        case JSClassExplorerTreeNode.Kinds.FolderInZipFile:
                            m_contextMenuStripFolerInZipFile.Show(this, new Point(e.X, e.Y));
                            break;
                    }
                }

                //ツールバーの有効化/無効化
                if (n.Kind == JSClassExplorerTreeNode.Kinds.ZipFile) {
                    // Any click on an archive root enables extract unless a long task is running;
                    // a click on any other node disables it.
                    if (m_bHeavyProc == false) {
                        toolStripButtonDecompilerZip.Enabled = true;
                    }
                    else {
                        toolStripButtonDecompilerZip.Enabled = false;
                    }
                }
                else {
                    toolStripButtonDecompilerZip.Enabled = false;
                }
            }
        }
        //ツリービューにファイルを登録する。
        public void AddFile(string pathOfFile) {
            // The duplicate check covers only root class-file nodes, by Name; a match is selected
            // and no node is added.
            foreach (JSClassExplorerTreeNode n in m_ctrlTreeViewSolutionExplorer.Nodes) {
                if (n.Kind != JSClassExplorerTreeNode.Kinds.ClassFile) {
                    continue;
                }
                if (n.Name.CompareTo(pathOfFile) == 0) {
				    m_ctrlTreeViewSolutionExplorer.SelectedNode = n;
                    return;
                }
            }

            JSClassExplorerTreeNode node = new JSClassExplorerTreeNode();
            // Text shows just the file name, while Name and the tooltip keep the full path that
            // open passes to FileOpen.
            node.Text = Path.GetFileName(pathOfFile);
            node.Name = pathOfFile;
            node.ToolTipText = pathOfFile;
            node.ImageIndex = (int)tagICONS.ID_ICON_CLASS_FILE;
            node.SelectedImageIndex = (int)tagICONS.ID_ICON_CLASS_FILE;
            node.Kind = JSClassExplorerTreeNode.Kinds.ClassFile;
            m_ctrlTreeViewSolutionExplorer.Nodes.Add(node);
            m_ctrlTreeViewSolutionExplorer.SelectedNode = node;
        }

        private void m_ctrlTreeViewSolutionExplorer_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
            //左クリックが押された場合には、ファイルを開く。
            if (e.Button == MouseButtons.Left) {
                // Only left double-clicks open; open itself then filters by node kind and the busy
                // flag.
                open(e.Node);
            }
        }
        //ZIPファイルを解凍する。
        private void toolStripButtonDecompilerZip_Click(object sender, EventArgs e) {
            extractZip(m_ctrlTreeViewSolutionExplorer.SelectedNode);
        }
        /// <summary>
        /// Both this and the collapse handler switch on e.Action, so either one sets the open or
        /// closed folder icon for roots and folders alike; any other action leaves the icon
        /// unchanged.
        /// </summary>
        private void m_ctrlTreeViewSolutionExplorer_AfterExpand(object sender, TreeViewEventArgs e) {
            switch (e.Action) {
                case TreeViewAction.Expand:
                    e.Node.ImageIndex = (int)tagICONS.ID_ICON_ZIP_OPEN;
                    e.Node.SelectedImageIndex = (int)tagICONS.ID_ICON_ZIP_OPEN;
                    break;
                case TreeViewAction.Collapse:
                    e.Node.ImageIndex = (int)tagICONS.ID_ICON_ZIP_CLOSE;
                    e.Node.SelectedImageIndex = (int)tagICONS.ID_ICON_ZIP_CLOSE;
                    break;
            }
        }

        private void m_ctrlTreeViewSolutionExplorer_AfterCollapse(object sender, TreeViewEventArgs e) {
            switch (e.Action) {
                case TreeViewAction.Expand:
                    e.Node.ImageIndex = (int)tagICONS.ID_ICON_ZIP_OPEN;
                    e.Node.SelectedImageIndex = (int)tagICONS.ID_ICON_ZIP_OPEN;
                    break;
                case TreeViewAction.Collapse:
                    e.Node.ImageIndex = (int)tagICONS.ID_ICON_ZIP_CLOSE;
                    e.Node.SelectedImageIndex = (int)tagICONS.ID_ICON_ZIP_CLOSE;
                    break;
            }
        }

        //すべて実行する
        private void actionAll(TreeNode nodeParent, TreeViewAction action) {
            // Recursive walk: each child that has children is expanded or collapsed, given the
            // open or closed icon, and then walked; leaf files are never touched, so they keep
            // their file icons, and the node passed in is handled last.
            if (nodeParent == null) {
                return;
            }
            foreach (TreeNode nodeChild in nodeParent.Nodes) {
                if (nodeChild.Nodes.Count > 0) {
                    switch (action) {
                        case TreeViewAction.Expand:
                            nodeChild.Expand();
                            //アイコンの変更
                            nodeChild.ImageIndex = (int)tagICONS.ID_ICON_ZIP_OPEN;
                            nodeChild.SelectedImageIndex = (int)tagICONS.ID_ICON_ZIP_OPEN;
                            break;
                        case TreeViewAction.Collapse:
                            nodeChild.Collapse();
                            //アイコンの変更
                            nodeChild.ImageIndex = (int)tagICONS.ID_ICON_ZIP_CLOSE;
                            nodeChild.SelectedImageIndex = (int)tagICONS.ID_ICON_ZIP_CLOSE;
                            break;
                    }
                    // The recursive call ends by applying the action to nodeChild again, which
                    // leaves it in the same state.
                    actionAll(nodeChild, action);
                }
            }
            switch (action) {
                case TreeViewAction.Expand:
                    nodeParent.Expand();
                    //アイコンの変更
                    nodeParent.ImageIndex = (int)tagICONS.ID_ICON_ZIP_OPEN;
                    nodeParent.SelectedImageIndex = (int)tagICONS.ID_ICON_ZIP_OPEN;
                    break;
                case TreeViewAction.Collapse:
                    nodeParent.Collapse();
                    //アイコンの変更
                    nodeParent.ImageIndex = (int)tagICONS.ID_ICON_ZIP_CLOSE;
                    nodeParent.SelectedImageIndex = (int)tagICONS.ID_ICON_ZIP_CLOSE;
                    break;
            }
        }

        //全ノードを開く
        private void toolStripButtonAllExpand_Click(object sender, EventArgs e) {
            // Suspends drawing for the whole walk and redraws once at EndUpdate.
            BeginUpdate();
            // Only archive roots are walked; loose class-file roots have no children to expand.
            foreach (JSClassExplorerTreeNode n in m_ctrlTreeViewSolutionExplorer.Nodes) {
                switch (n.Kind) {
                    case JSClassExplorerTreeNode.Kinds.ZipFile:
                    case JSClassExplorerTreeNode.Kinds.FolderInZipFile:
                        actionAll(n, TreeViewAction.Expand);
                        break;
                }
            }
            EndUpdate();
        }
        //全ノードを閉じる
        private void toolStripButtonAllCollapse_Click(object sender, EventArgs e) {
            BeginUpdate();
            foreach (JSClassExplorerTreeNode n in m_ctrlTreeViewSolutionExplorer.Nodes) {
                switch (n.Kind) {
                    case JSClassExplorerTreeNode.Kinds.ZipFile:
                    case JSClassExplorerTreeNode.Kinds.FolderInZipFile:
                        actionAll(n, TreeViewAction.Collapse);
                        break;
                }
            }
            EndUpdate();
        }

        private void m_ctrlTreeViewSolutionExplorer_KeyUp(object sender, KeyEventArgs e) {
            switch (e.KeyCode) {
                // The Delete key does the same as the Delete menu item, including FileDelete
                // cancellation, but applies to whichever node is selected, even files inside an
                // archive, whose menu has no delete item.
                case Keys.Delete:
                    close(m_ctrlTreeViewSolutionExplorer.SelectedNode);
                    break;
            }
        }

    }
}
