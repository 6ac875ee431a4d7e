using System;
using System.Windows.Forms;

using JavaSeed.Decompiler;

namespace JavaSeed.Forms
{
	/// <summary>
	/// オプションダイアログです。編集するのは設定の複製なので、キャンセルすれば元の設定は変わりません。
	/// </summary>
	internal class JSOptionForm : Form {
		private JavaDecompilerOption m_decompilerOption = new JavaDecompilerOption();
		private TextEditorOption     m_editorOption     = new TextEditorOption();

		public JSOptionForm() {
			InitializeComponent();

			// Node order matters: EditorOption's setter finds the editor node by index as
			// Nodes[1].Nodes[0].
			TreeNode nodeDecompiler = treeViewOption.Nodes.Add(JSDefines.IDS_DECOMPILER);
			nodeDecompiler.Nodes.Add(JSDefines.IDS_DECOMPILER_JAVA).Tag = m_decompilerOption;
			TreeNode nodeEnvironment = treeViewOption.Nodes.Add(JSDefines.IDS_ENVIRONMENT);
			nodeEnvironment.Nodes.Add(JSDefines.IDS_ENVIRONMENT_TEXTEDITOR).Tag = m_editorOption;
			treeViewOption.ExpandAll();
			treeViewOption.SelectedNode = nodeDecompiler.Nodes[0];
		}

		/// <summary>
		/// デコンパイルオプション(設定時に複製します)
		/// </summary>
		public JavaDecompilerOption DecompilerOption {
			get {return m_decompilerOption;}
			set {
				// Copies into the existing instance, so the Tag on the tree node still points at
				// it and only a Refresh is needed.
				m_decompilerOption.Copy(value);
				propertyGridOption.Refresh();
			}
		}

		/// <summary>
		/// エディタオプション(設定時に複製します)
		/// </summary>
		public TextEditorOption EditorOption {
			get {return m_editorOption;}
			set {
				// A fresh clone replaces the object, so the node's Tag must be repointed and the
				// node reselected, or the grid would keep editing the old copy.
				m_editorOption = (TextEditorOption)value.Clone();
				treeViewOption.Nodes[1].Nodes[0].Tag = m_editorOption;
				if (treeViewOption.SelectedNode != null) {
					selectNode(treeViewOption.SelectedNode);
				}
			}
		}

		//ツリーで選択した項目をプロパティグリッドに表示します。
		private void selectNode(TreeNode node) {
			// A category node has no Tag, so selecting it shows its first child's settings
			// instead.
			if (node.Tag == null && node.Nodes.Count > 0) {
				node = node.Nodes[0];
			}
			propertyGridOption.SelectedObject = node.Tag;
		}

		private void treeViewOption_AfterSelect(object sender, TreeViewEventArgs e) {
			selectNode(e.Node);
		}

		#region Windows フォーム デザイナで生成されたコード
		private TreeView     treeViewOption;
		private PropertyGrid propertyGridOption;
		private Panel        panelButton;
		private Button       buttonOK;
		private Button       buttonCancel;

		private void InitializeComponent() {
			this.treeViewOption = new TreeView();
			this.propertyGridOption = new PropertyGrid();
			this.panelButton = new Panel();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.panelButton.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeViewOption
			// 
			this.treeViewOption.Dock = DockStyle.Left;
			this.treeViewOption.HideSelection = false;
			this.treeViewOption.Name = "treeViewOption";
			this.treeViewOption.Width = 150;
			this.treeViewOption.AfterSelect += new TreeViewEventHandler(this.treeViewOption_AfterSelect);
			// 
			// propertyGridOption
			// 
			this.propertyGridOption.Dock = DockStyle.Fill;
			this.propertyGridOption.Name = "propertyGridOption";
			this.propertyGridOption.ToolbarVisible = false;
			// 
			// panelButton
			// 
			this.panelButton.Size = new System.Drawing.Size(592, 40);
			this.panelButton.Controls.Add(this.buttonOK);
			this.panelButton.Controls.Add(this.buttonCancel);
			this.panelButton.Dock = DockStyle.Bottom;
			this.panelButton.Name = "panelButton";
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.buttonOK.DialogResult = DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(372, 8);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(100, 24);
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(480, 8);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(100, 24);
			this.buttonCancel.Text = "キャンセル";
			// 
			// JSOptionForm
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(592, 400);
			this.Controls.Add(this.propertyGridOption);
			this.Controls.Add(this.treeViewOption);
			this.Controls.Add(this.panelButton);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "JSOptionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "オプション";
			this.panelButton.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
