namespace JavaSeed.Forms
{
    partial class JSDocumentForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.richTextBox = new ICSharpCode.TextEditor.TextEditorControl();
            this.contextMenuStripTabPage = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemTabPageSave = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTabPageClose = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTabPageCloseOtherPage = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTabPageAllClose = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // richTextBox
            // 
            this.richTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox.FileName = "";
            this.richTextBox.Location = new System.Drawing.Point(0, 0);
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.Size = new System.Drawing.Size(292, 266);
            this.richTextBox.TabIndex = 0;
            this.richTextBox.Text = "";
            // 
            // contextMenuStripTabPage
            // 
            this.contextMenuStripTabPage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemTabPageSave,
            this.ToolStripMenuItemTabPageClose,
            this.ToolStripMenuItemTabPageCloseOtherPage,
            this.ToolStripMenuItemTabPageAllClose});
            this.contextMenuStripTabPage.Name = "contextMenuStripTabPage";
            this.contextMenuStripTabPage.Size = new System.Drawing.Size(206, 92);
            // 
            // ToolStripMenuItemTabPageSave
            // 
            this.ToolStripMenuItemTabPageSave.Name = "ToolStripMenuItemTabPageSave";
            this.ToolStripMenuItemTabPageSave.Size = new System.Drawing.Size(205, 22);
            this.ToolStripMenuItemTabPageSave.Text = "保存(&S)";
            this.ToolStripMenuItemTabPageSave.Click += new System.EventHandler(this.ToolStripMenuItemTabPageSave_Click_1);
            // 
            // ToolStripMenuItemTabPageClose
            // 
            this.ToolStripMenuItemTabPageClose.Name = "ToolStripMenuItemTabPageClose";
            this.ToolStripMenuItemTabPageClose.Size = new System.Drawing.Size(205, 22);
            this.ToolStripMenuItemTabPageClose.Text = "閉じる(&C)";
            this.ToolStripMenuItemTabPageClose.Click += new System.EventHandler(this.ToolStripMenuItemTabPageClose_Click);
            // 
            // ToolStripMenuItemTabPageCloseOtherPage
            // 
            this.ToolStripMenuItemTabPageCloseOtherPage.Name = "ToolStripMenuItemTabPageCloseOtherPage";
            this.ToolStripMenuItemTabPageCloseOtherPage.Size = new System.Drawing.Size(205, 22);
            this.ToolStripMenuItemTabPageCloseOtherPage.Text = "このウィンドウ以外閉じる(&W)";
            this.ToolStripMenuItemTabPageCloseOtherPage.Click += new System.EventHandler(this.ToolStripMenuItemTabPageCloseOtherPage_Click_1);
            // 
            // ToolStripMenuItemTabPageAllClose
            // 
            this.ToolStripMenuItemTabPageAllClose.Name = "ToolStripMenuItemTabPageAllClose";
            this.ToolStripMenuItemTabPageAllClose.Size = new System.Drawing.Size(205, 22);
            this.ToolStripMenuItemTabPageAllClose.Text = "すべてのウィンドウを閉じる(&L)";
            this.ToolStripMenuItemTabPageAllClose.Click += new System.EventHandler(this.ToolStripMenuItemTabPageAllClose_Click_1);
            // 
            // JSDocumentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.richTextBox);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "JSDocumentForm";
            this.TabPageContextMenuStrip = this.contextMenuStripTabPage;
            this.Text = "JSDocumentForm2";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.JSDocumentForm2_Closing);
            this.contextMenuStripTabPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ICSharpCode.TextEditor.TextEditorControl richTextBox;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTabPage;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemTabPageSave;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemTabPageClose;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemTabPageCloseOtherPage;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemTabPageAllClose;
    }
}
