using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using WeifenLuo.WinFormsUI.Docking;

using JavaSeed.Decompiler;
using JavaSeed.Util;

namespace JavaSeed.Forms
{
    partial class JSMainForm
    {
        // エディタオプション (Font は null にしない)
        private TextEditorOption m_editorOption = createEditorOption();

        /// <summary>
        /// Builds the starting editor option with a 10-point generic monospace font, so
        /// m_editorOption has a Font before any settings file is read; SaveSettings converts that
        /// Font to a string, and LoadSettings may replace it.
        /// </summary>
        private static TextEditorOption createEditorOption()
        {
            TextEditorOption option = new TextEditorOption();
            option.Font = new Font(FontFamily.GenericMonospace, 10F);
            return option;
        }

        /// <summary>
        /// エディタオプション
        /// </summary>
        internal TextEditorOption EditorOption
        {
            get { return m_editorOption; }
        }

        // 設定ファイルのパス (JavaSeed.exe と同じフォルダ)
        private static string getSettingsPath(string name)
        {
            // Resolves name against the folder that holds the assembly of JSMainForm, so the
            // settings files follow the executable and not the current working directory.
            return Path.Combine(Path.GetDirectoryName(typeof(JSMainForm).Assembly.Location), name);
        }

        // ツール > オプション
        private void menuItemOption_Click(object sender, EventArgs e)
        {
            JSOptionForm form = new JSOptionForm();
            form.DecompilerOption = m_decompiler.Option;
            form.EditorOption = m_editorOption;
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                ApplyOptions(form.DecompilerOption, form.EditorOption);
            }
            form.Dispose();
        }

        /// <summary>
        /// オプションを適用する (デコンパイラ、検索ダイアログ、変更があれば開いているドキュメント)
        /// </summary>
        internal void ApplyOptions(JavaDecompilerOption decompilerOption, TextEditorOption editorOption)
        {
            JavaDecompilerOption option = m_decompiler.Option;
            option.Copy(decompilerOption);
            m_decompiler.Option = option;
            FindAndReplaceForm.DecompilerOption = option;
            // Change compares the new editor option against the current one; only when it returns
            // true is the new option kept and sent to every open document, so an unchanged option
            // is not reapplied to the editors.
            if (editorOption.Change(m_editorOption))
            {
                m_editorOption = editorOption;
                foreach (JSDocumentForm doc in GetDocuments())
                {
                    doc.SetEditorOption(m_editorOption);
                }
            }
        }

        // ヘルプ > ライセンス
        private void menuItemLicense_Click(object sender, EventArgs e)
        {
            // Shown modally and disposed as soon as the dialog returns.
            JSLicenseForm form = new JSLicenseForm();
            form.ShowDialog(this);
            form.Dispose();
        }

        // 新しいドキュメントにエディタオプションを設定する
        private void dockPanel_ContentAdded(object sender, DockContentEventArgs e)
        {
            // Registered by LoadSettings; only JSDocumentForm contents get the editor option, so
            // tool windows such as the explorer are skipped, and every document added later picks
            // up the current option here.
            JSDocumentForm doc = e.Content as JSDocumentForm;
            if (doc != null)
            {
                doc.SetEditorOption(m_editorOption);
            }
        }

        // ドッキング設定から復元するウィンドウ (ドキュメントは復元しない)
        private IDockContent getDockContent(string persistString)
        {
            // Callback for DockPanel.LoadFromXml: each saved pane's persist string, the full type
            // name, is mapped to the single existing instance; any other string, including
            // documents, returns null, so those entries are not recreated.
            if (persistString == typeof(JSClassfileExplorerDockForm).ToString())
            {
                return m_frmExplorer;
            }
            if (persistString == typeof(JSFindResultDockForm).ToString())
            {
                return FindResult;
            }
            return null;
        }

        /// <summary>
        /// A missing attribute returns the given default, so a settings file without a key keeps
        /// the option's current value; any present value other than the true constant reads as
        /// false.
        /// </summary>
        private static bool getBool(XmlNode node, string name, bool value)
        {
            XmlAttribute xa = new SimpleXml().GetAttribute(node, name);
            if (xa == null)
            {
                return value;
            }
            return xa.Value == JSDefines.XML_ATTR_VALUE_TRUE;
        }

        /// <summary>
        /// Writes the same true and false constants that getBool compares against, so every flag
        /// survives a save and load round trip.
        /// </summary>
        private static XmlAttribute createBool(XmlDocument xmlDoc, string name, bool value)
        {
            return new SimpleXml().CreateXmlAttribute(xmlDoc, name, value ? JSDefines.XML_ATTR_VALUE_TRUE : JSDefines.XML_ATTR_VALUE_FALSE);
        }

        // 設定の読み込み (起動時)
        private void LoadSettings()
        {
            // Subscribed at the start of loading so every document shown afterwards receives
            // m_editorOption; calling LoadSettings a second time would subscribe the handler
            // again.
            dockPanel.ContentAdded += new EventHandler<DockContentEventArgs>(dockPanel_ContentAdded);

            JavaDecompilerOption option = m_decompiler.Option;
            string path = getSettingsPath(JSDefines.IDS_INI_JAVASEED);
            if (File.Exists(path))
            {
                try
                {
                    SimpleXml sx = new SimpleXml();
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(path);
                    XmlNode xnApp = sx.GetElement(sx.GetElement(xmlDoc, JSDefines.XML_NAME_JS_ROOT), JSDefines.XML_NAME_JS_APPLICATION);

                    // フォーム
                    XmlNode xnForms = sx.GetElement(xnApp, JSDefines.XML_NAME_JS_FORMS);
                    if (xnForms != null)
                    {
                        foreach (XmlNode xnForm in xnForms.ChildNodes)
                        {
                            XmlAttribute xaName = sx.GetAttribute(xnForm, JSDefines.XML_ATTR_NAME_NAME);
                            // Children that are not form elements, such as comment nodes, and form
                            // elements without a name attribute are skipped.
                            if (xnForm.Name != JSDefines.XML_NAME_JS_FORM || xaName == null)
                            {
                                continue;
                            }
                            if (xaName.Value == JSDefines.FORM_NAME_MAINFORM)
                            {
                                XmlAttribute xaBounds = sx.GetAttribute(xnForm, JSDefines.XML_ATTR_NAME_BOUNDS);
                                if (xaBounds != null)
                                {
                                    // The bounds value is left, top, width and height joined by
                                    // IDS_COMMA, the order SaveSettings writes; for example 100,
                                    // 50, 800 and 600 give an 800 by 600 window at (100, 50).
                                    // StartPosition must be Manual or the stored location would be
                                    // ignored. Fewer than four parts or a non-numeric part throws,
                                    // which ends the rest of the load.
                                    string[] values = xaBounds.Value.Split(JSDefines.IDS_COMMA[0]);
                                    this.StartPosition = FormStartPosition.Manual;
                                    this.Bounds = new Rectangle(int.Parse(values[0]), int.Parse(values[1]), int.Parse(values[2]), int.Parse(values[3]));
                                }
                                XmlAttribute xaState = sx.GetAttribute(xnForm, JSDefines.XML_ATTR_NAME_WINDOW_STATES);
                                // Only Maximized is restored; a saved Normal or Minimized state
                                // leaves the window in its default state, so the application does
                                // not start minimized.
                                if (xaState != null && xaState.Value == FormWindowState.Maximized.ToString())
                                {
                                    this.WindowState = FormWindowState.Maximized;
                                }
                            }
                            else if (xaName.Value == FindAndReplaceForm.Name)
                            {
                                // The find-and-replace form parses its own element, which is
                                // matched on its Name.
                                FindAndReplaceForm.LoadXml(xnForm);
                            }
                        }
                    }

                    // デコンパイラ
                    XmlNode xnDecompiler = sx.GetElement(sx.GetElement(xnApp, JSDefines.XML_NAME_JS_DECOMPILERS), JSDefines.XML_NAME_JS_DECOMPILER);
                    if (xnDecompiler != null)
                    {
                        option.OutputFullClass = getBool(xnDecompiler, JSDefines.XML_ATTR_NAME_OUTPUT_FULLY_QUALIFIED_CLASSNAME, option.OutputFullClass);
                        option.OutputFullImport = getBool(xnDecompiler, JSDefines.XML_ATTR_NAME_OUTPUT_IMPORTS, option.OutputFullImport);
                        option.OutputUtf8Ansi = getBool(xnDecompiler, JSDefines.XML_ATTR_NAME_OUTPUT_UTF8, option.OutputUtf8Ansi);
                        option.AddInfoByteOpecode = getBool(xnDecompiler, JSDefines.XML_ATTR_NAME_OUTPUT_OPECODE, option.AddInfoByteOpecode);
                        option.AnaSynthetic = getBool(xnDecompiler, JSDefines.XML_ATTR_NAME_ANALYZE_SYNTHETIC, option.AnaSynthetic);
                        option.AnaStmtPatternMatch = getBool(xnDecompiler, JSDefines.XML_ATTR_NAME_ANALYZE_PARSER, option.AnaStmtPatternMatch);
                        option.AttrInnerClass = getBool(xnDecompiler, JSDefines.XML_ATTR_NAME_ANALYZE_INNERCLASS, option.AttrInnerClass);
                        option.OutputRenameOn = getBool(xnDecompiler, JSDefines.XML_ATTR_NAME_ANALYZE_RENAME, option.OutputRenameOn);
                        option.AttrUnknown = getBool(xnDecompiler, JSDefines.XML_ATTR_NAME_ATTRIBUTE_UNKNOWN, option.AttrUnknown);
                        option.AttrSignature = getBool(xnDecompiler, JSDefines.XML_ATTR_NAME_ATTRIBUTE_SIGNATURE, option.AttrSignature);
                        option.AttrAnnotations = getBool(xnDecompiler, JSDefines.XML_ATTR_NAME_ATTRIBUTE_ANNOTATIONS, option.AttrAnnotations);
                        option.AddInfoCompilerVer = getBool(xnDecompiler, JSDefines.XML_ATTR_NAME_DEBUG_COMPILER_VERSION, option.AddInfoCompilerVer);
                        option.DebugLocalVariable = getBool(xnDecompiler, JSDefines.XML_ATTR_NAME_DEBUG_LOCAL_VARIABLE, option.DebugLocalVariable);
                    }

                    // エディタ
                    XmlNode xnEditor = sx.GetElement(xnApp, JSDefines.XML_NAME_JS_EDITOR);
                    if (xnEditor != null)
                    {
                        TextEditorOption editorOption = m_editorOption;
                        editorOption.ShowSpace = getBool(xnEditor, JSDefines.XML_ATTR_NAME_EDITOR_SHOW_SAPCE, editorOption.ShowSpace);
                        editorOption.ShowTab = getBool(xnEditor, JSDefines.XML_ATTR_NAME_EDITOR_SHOW_TAB, editorOption.ShowTab);
                        editorOption.ShowLineNumber = getBool(xnEditor, JSDefines.XML_ATTR_NAME_EDITOR_SHOW_LINE_NUMBER, editorOption.ShowLineNumber);
                        editorOption.ShowNewLine = getBool(xnEditor, JSDefines.XML_ATTR_NAME_EDITOR_SHOW_NEW_LINE, editorOption.ShowNewLine);
                        editorOption.ShowHRuler = getBool(xnEditor, JSDefines.XML_ATTR_NAME_EDITOR_SHOW_HRULER, editorOption.ShowHRuler);
                        editorOption.ShowInvalidLines = getBool(xnEditor, JSDefines.XML_ATTR_NAME_EDITOR_SHOW_INVALID_LINES, editorOption.ShowInvalidLines);
                        // The tab number is parsed with int.Parse; a non-numeric value throws and
                        // skips the font setting read after it.
                        XmlAttribute xaTab = sx.GetAttribute(xnEditor, JSDefines.XML_ATTR_NAME_EDITOR_TAB_NUMBER);
                        if (xaTab != null)
                        {
                            editorOption.TabNumber = int.Parse(xaTab.Value);
                        }
                        XmlAttribute xaFont = sx.GetAttribute(xnEditor, JSDefines.XML_ATTR_NAME_EDITOR_SHOW_FONT);
                        if (xaFont != null)
                        {
                            // The Font converter is used with the invariant culture, matching
                            // ConvertToInvariantString in SaveSettings, so the stored text does
                            // not depend on the user's locale settings.
                            editorOption.Font = (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(xaFont.Value);
                        }
                    }
                }
                catch (Exception)
                {
                    // 読めない設定は無視する (読めたところまでを使う)
                }
            }
            // デコンパイラのオプションを反映する
            m_decompiler.Option = option;
            FindAndReplaceForm.DecompilerOption = option;

            // ドッキングの配置
            string pathOfDock = getSettingsPath(JSDefines.IDS_INI_DOCKCONTEXT);
            // The layout is loaded last; getDockContent hands back the existing explorer and
            // find-result windows. If loading fails, the default layout remains and
            // JSMainForm_Load shows the explorer when it was not docked.
            if (File.Exists(pathOfDock))
            {
                try
                {
                    dockPanel.LoadFromXml(pathOfDock, new DeserializeDockContent(getDockContent));
                }
                catch (Exception)
                {
                }
            }
        }

        // 設定の保存 (終了時)
        private void SaveSettings()
        {
            // The document is rebuilt from scratch on each save, so an element or attribute that
            // is no longer written here disappears from the file.
            SimpleXml sx = new SimpleXml();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration(JSDefines.XML_DEC_JS_VERSION, JSDefines.XML_DEC_JS_ENCODING, JSDefines.XML_DEC_JS_STANDALONE));
            XmlElement xeRoot = xmlDoc.CreateElement(JSDefines.XML_NAME_JS_ROOT);
            xmlDoc.AppendChild(xeRoot);
            XmlElement xeApp = xmlDoc.CreateElement(JSDefines.XML_NAME_JS_APPLICATION);
            xeRoot.AppendChild(xeApp);

            // フォーム (最大化・最小化中は元の大きさを保存する)
            XmlElement xeForms = xmlDoc.CreateElement(JSDefines.XML_NAME_JS_FORMS);
            xeApp.AppendChild(xeForms);
            XmlElement xeForm = sx.CreateXmlElementAndAttribute(xmlDoc, JSDefines.XML_NAME_JS_FORM, JSDefines.XML_ATTR_NAME_NAME, JSDefines.FORM_NAME_MAINFORM);
            // The bounds are written in the order left, top, width, height, the same order that
            // LoadSettings splits them back in.
            Rectangle bounds = (this.WindowState == FormWindowState.Normal) ? this.Bounds : this.RestoreBounds;
            xeForm.Attributes.Append(sx.CreateXmlAttribute(xmlDoc, JSDefines.XML_ATTR_NAME_BOUNDS,
                bounds.Left + JSDefines.IDS_COMMA + bounds.Top + JSDefines.IDS_COMMA + bounds.Width + JSDefines.IDS_COMMA + bounds.Height));
            // The state is written by its enum name, which LoadSettings compares against
            // Maximized.ToString().
            xeForm.Attributes.Append(sx.CreateXmlAttribute(xmlDoc, JSDefines.XML_ATTR_NAME_WINDOW_STATES, this.WindowState.ToString()));
            xeForms.AppendChild(xeForm);
            // The find-and-replace form appends its own form element beside the main form's
            // element under the same forms element.
            FindAndReplaceForm.SaveAs(xmlDoc, xeForms);

            // デコンパイラ
            JavaDecompilerOption option = m_decompiler.Option;
            XmlElement xeDecompilers = xmlDoc.CreateElement(JSDefines.XML_NAME_JS_DECOMPILERS);
            xeApp.AppendChild(xeDecompilers);
            XmlElement xeDecompiler = sx.CreateXmlElementAndAttribute(xmlDoc, JSDefines.XML_NAME_JS_DECOMPILER, JSDefines.XML_ATTR_NAME_NAME, option.Name);
            // Each attribute key here must match the key LoadSettings reads for the same property,
            // or that flag falls back to its default on the next start.
            xeDecompiler.Attributes.Append(createBool(xmlDoc, JSDefines.XML_ATTR_NAME_OUTPUT_FULLY_QUALIFIED_CLASSNAME, option.OutputFullClass));
            xeDecompiler.Attributes.Append(createBool(xmlDoc, JSDefines.XML_ATTR_NAME_OUTPUT_IMPORTS, option.OutputFullImport));
            xeDecompiler.Attributes.Append(createBool(xmlDoc, JSDefines.XML_ATTR_NAME_OUTPUT_UTF8, option.OutputUtf8Ansi));
            xeDecompiler.Attributes.Append(createBool(xmlDoc, JSDefines.XML_ATTR_NAME_OUTPUT_OPECODE, option.AddInfoByteOpecode));
            xeDecompiler.Attributes.Append(createBool(xmlDoc, JSDefines.XML_ATTR_NAME_ANALYZE_SYNTHETIC, option.AnaSynthetic));
            xeDecompiler.Attributes.Append(createBool(xmlDoc, JSDefines.XML_ATTR_NAME_ANALYZE_PARSER, option.AnaStmtPatternMatch));
            xeDecompiler.Attributes.Append(createBool(xmlDoc, JSDefines.XML_ATTR_NAME_ANALYZE_INNERCLASS, option.AttrInnerClass));
            xeDecompiler.Attributes.Append(createBool(xmlDoc, JSDefines.XML_ATTR_NAME_ANALYZE_RENAME, option.OutputRenameOn));
            xeDecompiler.Attributes.Append(createBool(xmlDoc, JSDefines.XML_ATTR_NAME_ATTRIBUTE_UNKNOWN, option.AttrUnknown));
            xeDecompiler.Attributes.Append(createBool(xmlDoc, JSDefines.XML_ATTR_NAME_ATTRIBUTE_SIGNATURE, option.AttrSignature));
            xeDecompiler.Attributes.Append(createBool(xmlDoc, JSDefines.XML_ATTR_NAME_ATTRIBUTE_ANNOTATIONS, option.AttrAnnotations));
            xeDecompiler.Attributes.Append(createBool(xmlDoc, JSDefines.XML_ATTR_NAME_DEBUG_COMPILER_VERSION, option.AddInfoCompilerVer));
            xeDecompiler.Attributes.Append(createBool(xmlDoc, JSDefines.XML_ATTR_NAME_DEBUG_LOCAL_VARIABLE, option.DebugLocalVariable));
            xeDecompilers.AppendChild(xeDecompiler);

            // エディタ
            XmlElement xeEditor = xmlDoc.CreateElement(JSDefines.XML_NAME_JS_EDITOR);
            xeEditor.Attributes.Append(createBool(xmlDoc, JSDefines.XML_ATTR_NAME_EDITOR_SHOW_SAPCE, m_editorOption.ShowSpace));
            xeEditor.Attributes.Append(createBool(xmlDoc, JSDefines.XML_ATTR_NAME_EDITOR_SHOW_TAB, m_editorOption.ShowTab));
            xeEditor.Attributes.Append(createBool(xmlDoc, JSDefines.XML_ATTR_NAME_EDITOR_SHOW_LINE_NUMBER, m_editorOption.ShowLineNumber));
            xeEditor.Attributes.Append(createBool(xmlDoc, JSDefines.XML_ATTR_NAME_EDITOR_SHOW_NEW_LINE, m_editorOption.ShowNewLine));
            xeEditor.Attributes.Append(createBool(xmlDoc, JSDefines.XML_ATTR_NAME_EDITOR_SHOW_HRULER, m_editorOption.ShowHRuler));
            xeEditor.Attributes.Append(createBool(xmlDoc, JSDefines.XML_ATTR_NAME_EDITOR_SHOW_INVALID_LINES, m_editorOption.ShowInvalidLines));
            xeEditor.Attributes.Append(sx.CreateXmlAttribute(xmlDoc, JSDefines.XML_ATTR_NAME_EDITOR_TAB_NUMBER, m_editorOption.TabNumber.ToString()));
            // The font is stored in invariant-culture text so the Font converter in LoadSettings
            // can parse it back.
            xeEditor.Attributes.Append(sx.CreateXmlAttribute(xmlDoc, JSDefines.XML_ATTR_NAME_EDITOR_SHOW_FONT,
                TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(m_editorOption.Font)));
            xeApp.AppendChild(xeEditor);

            // Both files are written in one try block: if the settings file cannot be written,
            // saving the dock layout is not attempted either.
            try
            {
                xmlDoc.Save(getSettingsPath(JSDefines.IDS_INI_JAVASEED));
                dockPanel.SaveAsXml(getSettingsPath(JSDefines.IDS_INI_DOCKCONTEXT));
            }
            catch (Exception)
            {
                // 書き込めないときは保存しない
            }
        }
    }
}
