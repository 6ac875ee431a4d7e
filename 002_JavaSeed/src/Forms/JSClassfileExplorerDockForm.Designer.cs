namespace JavaSeed.Forms
{
    partial class JSClassfileExplorerDockForm {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JSClassfileExplorerDockForm));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.m_ctrlTreeViewSolutionExplorer = new global::JavaSeed.Forms.JSExplorerTreeView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonDecompilerZip = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAllExpand = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAllCollapse = new System.Windows.Forms.ToolStripButton();
            this.panelControlArea = new System.Windows.Forms.Panel();
            this.toolStrip1.SuspendLayout();
            this.panelControlArea.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            this.imageList1.Images.SetKeyName(5, "");
            this.imageList1.Images.SetKeyName(6, "");
            this.imageList1.Images.SetKeyName(7, "");
            this.imageList1.Images.SetKeyName(8, "");
            this.imageList1.Images.SetKeyName(9, "");
            // 
            // m_ctrlTreeViewSolutionExplorer
            // 
            this.m_ctrlTreeViewSolutionExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ctrlTreeViewSolutionExplorer.HideSelection = false;
            this.m_ctrlTreeViewSolutionExplorer.Location = new System.Drawing.Point(0, 0);
            this.m_ctrlTreeViewSolutionExplorer.Name = "m_ctrlTreeViewSolutionExplorer";
            this.m_ctrlTreeViewSolutionExplorer.ShowNodeToolTips = true;
            this.m_ctrlTreeViewSolutionExplorer.ShowRootLines = false;
            this.m_ctrlTreeViewSolutionExplorer.Size = new System.Drawing.Size(245, 297);
            this.m_ctrlTreeViewSolutionExplorer.TabIndex = 0;
            this.m_ctrlTreeViewSolutionExplorer.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.m_ctrlTreeViewSolutionExplorer_NodeMouseDoubleClick);
            this.m_ctrlTreeViewSolutionExplorer.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.m_ctrlTreeViewSolutionExplorer_AfterCollapse);
            this.m_ctrlTreeViewSolutionExplorer.KeyUp += new System.Windows.Forms.KeyEventHandler(this.m_ctrlTreeViewSolutionExplorer_KeyUp);
            this.m_ctrlTreeViewSolutionExplorer.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.m_ctrlTreeViewSolutionExplorer_NodeMouseClick);
            this.m_ctrlTreeViewSolutionExplorer.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.m_ctrlTreeViewSolutionExplorer_AfterExpand);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonDecompilerZip,
            this.toolStripButtonAllExpand,
            this.toolStripButtonAllCollapse});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(245, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.Visible = false;
            // 
            // toolStripButtonDecompilerZip
            // 
            this.toolStripButtonDecompilerZip.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDecompilerZip.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonDecompilerZip.Image")));
            this.toolStripButtonDecompilerZip.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDecompilerZip.Name = "toolStripButtonDecompilerZip";
            this.toolStripButtonDecompilerZip.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonDecompilerZip.Text = "圧縮ファイルの解凍";
            this.toolStripButtonDecompilerZip.Click += new System.EventHandler(this.toolStripButtonDecompilerZip_Click);
            // 
            // toolStripButtonAllExpand
            // 
            this.toolStripButtonAllExpand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAllExpand.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAllExpand.Image")));
            this.toolStripButtonAllExpand.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAllExpand.Name = "toolStripButtonAllExpand";
            this.toolStripButtonAllExpand.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAllExpand.Text = "Bookをすべて開く";
            this.toolStripButtonAllExpand.Click += new System.EventHandler(this.toolStripButtonAllExpand_Click);
            // 
            // toolStripButtonAllCollapse
            // 
            this.toolStripButtonAllCollapse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAllCollapse.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAllCollapse.Image")));
            this.toolStripButtonAllCollapse.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAllCollapse.Name = "toolStripButtonAllCollapse";
            this.toolStripButtonAllCollapse.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonAllCollapse.Text = "Bookをすべて閉じる";
            this.toolStripButtonAllCollapse.Click += new System.EventHandler(this.toolStripButtonAllCollapse_Click);
            // 
            // panelControlArea
            // 
            this.panelControlArea.Controls.Add(this.m_ctrlTreeViewSolutionExplorer);
            this.panelControlArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControlArea.Location = new System.Drawing.Point(0, 25);
            this.panelControlArea.Name = "panelControlArea";
            this.panelControlArea.Size = new System.Drawing.Size(245, 297);
            this.panelControlArea.TabIndex = 2;
            // 
            // JSClassfileExplorerDockForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(245, 322);
            this.Controls.Add(this.panelControlArea);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.HideOnClose = true;
            this.Name = "JSClassfileExplorerDockForm";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockRight;
            this.TabText = "クラスファイルエクスプローラ";
            this.Text = "クラスファイルエクスプローラ";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelControlArea.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ImageList imageList1;
        private JSExplorerTreeView m_ctrlTreeViewSolutionExplorer;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Panel panelControlArea;
        private System.Windows.Forms.ToolStripButton toolStripButtonDecompilerZip;
        private System.Windows.Forms.ToolStripButton toolStripButtonAllExpand;
        private System.Windows.Forms.ToolStripButton toolStripButtonAllCollapse;
    }
}
