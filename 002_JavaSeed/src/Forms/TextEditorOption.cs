/*
 * Editor display settings shown in a PropertyGrid and applied to JSDocumentForm through
 * SetEditorOption. Attributes group the settings under one category and hide ShowHighLight from
 * the grid. The Font property opens TextEditorFontTypeEditor, a modal font dialog limited to 9–72
 * points. Clone copies the settings, and Change tells whether another instance differs from this
 * one.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;

namespace JavaSeed.Forms
{
    /// <summary>
    /// Property-grid editor that replaces the default font editing with a modal FontDialog.
    /// </summary>
    class TextEditorFontTypeEditor : UITypeEditor
    {
        /// <summary>
        /// Returning Modal makes the grid show a "..." button that opens EditValue.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            //このメソッドは、呼び出し元のエディタのスタイルを示す値を返します。
            //Designerは、デフォルトの名前が付けられたボタンを使用して、対話型
            //な「...」エディタを起動します。ボタンをクリックすると、UITypeEditorが開かれます。
        //以下の値が取得できます
        //enum System.Drawing.Design.UITypeEditorEditStyle {
        // DropDown ドロップダウン リストを使用して、値の選択を表示する編集モード。
        // Modal    モーダル ダイアログを使用して値を表示する編集モード。
        // None     エディタを使用しない編集モード。
            return UITypeEditorEditStyle.Modal;
        }
        /// <summary>
        /// GetEditStyleで指定した編集方式に応じて処理を記述する。   
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value">Designerが保有しているプロパティに対して保有している値</param>
        /// <returns>選択されたフォント。キャンセルされた場合はnull</returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            //フォントダイアログのインスタンスを作成します。
            FontDialog fonttypeeditor = new FontDialog();
            //このボタンをクリック時のフォントを現在の値で初期化なので、プロパティ値を元に戻す
            fonttypeeditor.Font = (Font)value;
            //使用可能なフォントの最大サイズをポイントで指定します。
            fonttypeeditor.MaxSize = 72;
            //使用可能なフォントの最小サイズをポイントで指定します。
            fonttypeeditor.MinSize = 9;
            //指定するフォントが存在しないと、
            //ユーザーに知らせ、既存のフォントが選択されていない場合は標準のフォントを選択する場合はtrue
            fonttypeeditor.FontMustExist = true;
            //ダイアログ ボックスで [カラー] コントロールを表示する場合は true。それ以外の場合は false。
            //EditValueメソッド内で色を表示エラーが起こるので、表示しない
            fonttypeeditor.ShowColor = false;

            //ダイアログ ボックスでフォント効果 (取り消し線、下線、色) のコントロールを表示するかどうかを指定する値。
            //下線や色はPropertyGridに備わっているので、effectsは表示しない
            fonttypeeditor.ShowEffects = false;
            //ダイアログ ボックスの制御に [ヘルプ] ボタンが表示される場合は true。
            fonttypeeditor.ShowHelp = false;
            //ダイアログ ボックスの制御に [適用] ボタンを表示するかどうかを示す値を取得または設定します。
            fonttypeeditor.ShowApply = false;
            //OEM・シンボル以外の文字セットのフォントだけを選択可能にする場合はtrue。
            fonttypeeditor.ScriptsOnly = false;
            //選択したフォントが固定ピッチの場合のみ選択可能な場合はtrueを返す。
            fonttypeeditor.FixedPitchOnly = false;
            //ウィンドウをモーダルに表示する
            if (fonttypeeditor.ShowDialog() == DialogResult.OK)
            {
                // On OK the chosen font is returned as the new property value.
                return fonttypeeditor.Font;
            }
            else
            {
                // A cancelled dialog returns null. The Font setter ignores null, so a cancel
                // leaves the font unchanged.
                fonttypeeditor.Dispose();//フォント コモンダイアログを使放リソースを開放
                return null;
            }

        }
    }

    /// <summary>
    /// PropertyGridに表示するエディタ設定クラス
    /// </summary>
    public class TextEditorOption : TypeConverter
    {
        private bool m_bShowSpace;
        private bool m_bShowTab;
        private bool m_bShowNewLine;
        private bool m_bShowLineNumber;
        private bool m_bShowHighLight;
        private bool m_bShowHRuler;
        private bool m_bShowInvalidLines;

        /// <summary>
        /// The default is 4 spaces per tab. The value is passed to the editor's TabIndent without
        /// any range check.
        /// </summary>
        private int m_nTab = 4;
        /// <summary>
        /// Starts as null until a font is assigned. Change reads Font.Size, so a Font must be set
        /// on both instances before comparing.
        /// </summary>
        private Font m_font;

        public TextEditorOption()
        {
        }
        /// <summary>
        /// クローンを作る
        /// </summary>
        /// <returns>複製したオブジェクト</returns>
        public object Clone()
        {
            // Every setting is copied one by one. The clone shares the same Font object rather
            // than a copy of it.
            TextEditorOption _option = new TextEditorOption();
            _option.ShowHighLight = this.ShowHighLight;
            _option.ShowLineNumber = this.ShowLineNumber;
            _option.ShowNewLine = this.ShowNewLine;
            _option.ShowSpace = this.ShowSpace;
            _option.ShowTab = this.ShowTab;
            _option.TabNumber = this.TabNumber;
            _option.Font = this.Font;

            _option.ShowHRuler = this.ShowHRuler;
            _option.ShowInvalidLines = this.ShowInvalidLines;

            return _option;
        }
        /// <summary>
        /// 値が更新されているかをチェックする
        /// </summary>
        /// <param name="src">TextEditorOptionクラス</param>
        /// <returns>更新されていたらtrue、されていなければfalse</returns>
        public bool Change(TextEditorOption src)
        {
            // Fonts are compared by size and family only, so a change of style alone, such as
            // bold, is not reported as a change.
            if (src.ShowHighLight != this.ShowHighLight ||
                src.ShowLineNumber != this.ShowLineNumber ||
                src.ShowNewLine != this.ShowNewLine ||
                src.ShowSpace != this.ShowSpace ||
                src.ShowTab != this.ShowTab ||
                src.TabNumber != this.TabNumber ||
                src.Font.Size != this.Font.Size ||
                src.Font.FontFamily != this.Font.FontFamily ||
                src.ShowHRuler != this.ShowHRuler ||
                src.ShowInvalidLines != this.ShowInvalidLines)
            {
                return true;
            }
            return false;
        }

        [Browsable(true), Category("エディタ"), DisplayName("Space"), Description("Spaceを表示します。"), ReadOnly(false)]
        public bool ShowSpace
        {
            get
            {
                return m_bShowSpace;
            }
            set
            {
                m_bShowSpace = value;
            }
        }
        [Browsable(true), Category("エディタ"), DisplayName("Tab"), Description("Tabを表示します。"), ReadOnly(false)]
        public bool ShowTab
        {
            get
            {
                return m_bShowTab;
            }
            set
            {
                m_bShowTab = value;
            }
        }
        [Browsable(true), Category("エディタ"), DisplayName("改行"), Description("改行を表示します。"), ReadOnly(false)]
        public bool ShowNewLine
        {
            get
            {
                return m_bShowNewLine;
            }
            set
            {
                m_bShowNewLine = value;
            }
        }
        [Browsable(true), Category("エディタ"), DisplayName("行番号"), Description("行番号を表示します。"), ReadOnly(false)]
        public bool ShowLineNumber
        {
            get
            {
                return m_bShowLineNumber;
            }
            set
            {
                m_bShowLineNumber = value;
            }
        }
        [Browsable(true), Category("エディタ"), DisplayName("水平ルーラ"), Description("水平ルーラを表示します。"), ReadOnly(false)]
        public bool ShowHRuler
        {
            get
            {
                return m_bShowHRuler;
            }
            set
            {
                m_bShowHRuler = value;
            }
        }
        [Browsable(true), Category("エディタ"), DisplayName("無効な行"), Description("無効な行を表示します。"), ReadOnly(false)]
        public bool ShowInvalidLines
        {
            get
            {
                return m_bShowInvalidLines;
            }
            set
            {
                m_bShowInvalidLines = value;
            }
        }
        /// <summary>
        /// Browsable(false) hides this setting from the grid, but it is still copied by Clone and
        /// compared by Change.
        /// </summary>
        [Browsable(false), Category("エディタ"), DisplayName("ハイライト"), Description("現在選択中の行をハイライトします。"), ReadOnly(false)]
        public bool ShowHighLight
        {
            get
            {
                return m_bShowHighLight;
            }
            set
            {
                m_bShowHighLight = value;
            }
        }
        [Browsable(true), Category("エディタ"), DisplayName("Tab数"), Description("Tab数をを指定します。"), ReadOnly(false)]
        public int TabNumber
        {
            get
            {
                return m_nTab;
            }
            set
            {
                m_nTab = value;
            }
        }
        [Browsable(true), Category("エディタ"), DisplayName("Font"), Description("Fontを設定します。"), ReadOnly(false)]
        [Editor(typeof(TextEditorFontTypeEditor), typeof(UITypeEditor))]
        public Font Font
        {
            get
            {
                return m_font;
            }
            set
            {
                // A null assignment is ignored, so a cancelled font dialog keeps the current font.
                if (value != null)
                {
                    m_font = value;
                }
            }
        }
    }
}
