using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JavaSeed.Decompiler;
using JavaSeed.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace JavaSeed.Tests
{
    /// <summary>Options, settings kept in JavaSeed.config between runs, and the licence dialog.</summary>
    public class SettingsTests : IDisposable
    {
        public SettingsTests()
        {
            Ui.MainWindow.DeleteSettings();
        }

        public void Dispose()
        {
            Ui.MainWindow.DeleteSettings();
            // the library's option bits are static: leave them at the defaults for the other tests
            new JavaDecompiler().Option = new JavaDecompilerOption();
        }

        /// <summary>
        /// Single throws unless exactly one control in the whole tree, nested ones included, has
        /// that type and name.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control
        {
            return Ui.AllControls(form).OfType<T>().Single(c => c.Name == name);
        }

        [Fact]
        public void SettingsWrittenAtExitAreReadAtTheNextStart()
        {
            Rectangle bounds = new Rectangle(40, 30, 700, 500);
            using (JSMainForm main = new JSMainForm())
            {
                main.Show();
                main.Bounds = bounds;
                // Two searches in turn; the second form must list them newest first, beta then
                // alpha.
                main.FindAndReplaceForm.FindText = "alpha";
                main.FindAndReplaceForm.FindText = "beta";
                Find<CheckBox>(main.FindAndReplaceForm, "checkBoxMatchCase").Checked = true;
                Find<CheckBox>(main.FindAndReplaceForm, "checkBoxSubDirectory").Checked = true;
                // The new values go into the object that Clone returned, and they reach the form
                // only through ApplyOptions.
                TextEditorOption editorOption = (TextEditorOption)main.EditorOption.Clone();
                editorOption.TabNumber = 8;
                editorOption.ShowLineNumber = true;
                editorOption.Font = new Font(FontFamily.GenericMonospace, 14F);
                main.ApplyOptions(new JavaDecompilerOption { OutputFullImport = false, AttrAnnotations = false }, editorOption);
                main.Explorer.DockState = DockState.DockLeft;
                main.Close();
            }

            // This second form carries no state from the first, so everything asserted below came
            // through the settings written when the first one closed.
            using (JSMainForm main = new JSMainForm())
            {
                main.Show();
                Assert.Equal(bounds, main.Bounds);
                Assert.Equal(new[] { "beta", "alpha" }, main.FindAndReplaceForm.FindTexts);
                Assert.True(Find<CheckBox>(main.FindAndReplaceForm, "checkBoxMatchCase").Checked);
                Assert.True(Find<CheckBox>(main.FindAndReplaceForm, "checkBoxSubDirectory").Checked);
                // Whole-word was never touched and must still read unchecked.
                Assert.False(Find<CheckBox>(main.FindAndReplaceForm, "checkBoxWholeWord").Checked);
                Assert.False(main.Decompiler.Option.OutputFullImport);
                Assert.False(main.Decompiler.Option.AttrAnnotations);
                Assert.True(main.Decompiler.Option.AttrSignature);
                Assert.Equal(8, main.EditorOption.TabNumber);
                Assert.True(main.EditorOption.ShowLineNumber);
                Assert.Equal(14F, main.EditorOption.Font.Size);
                Assert.Equal(DockState.DockLeft, main.Explorer.DockState);
                main.Close();
            }
        }

        [Theory]
        [InlineData(DialogResult.OK, false)]
        [InlineData(DialogResult.Cancel, true)]
        public void OptionsOkAppliesTheDecompilerOptionsToTheNextDecompileAndCancelDoesNot(DialogResult answer, bool imports)
        {
            using (Ui.MainWindow window = new Ui.MainWindow())
            {
                using (new Ui.DialogAnswerer(f => { ((JSOptionForm)f).DecompilerOption.OutputFullImport = false; Ui.Click(f, answer); }))
                {
                    window.Menu("menuItemOption");
                }
                window.Form.OpenFiles(new[] { TestData.PathOf("Shapes.class") });
                Assert.True(Ui.PumpUntil(() => window.Form.GetDocuments().Length == 1));

                Assert.Equal(imports, window.Form.GetDocuments()[0].EditCtrl.Text.Contains("import java.util."));
            }
        }

        [Fact]
        public void LicenceDialogListsEachComponentAndShowsTheSelectedOnesText()
        {
            string[] names = JSDefines.IDS_DLLS.Concat(new[] { JSDefines.LICENSE_NAME_JAVA_SEED_GUI }).ToArray();
            // Expected details, one per name and in the same order, so the i-th selected item must
            // show the i-th detail.
            string[] details = { JSDefines.LICENSE_DETAIL_JAVA_SEED, JSDefines.LICENSE_DETAIL_IONICZIP,
                JSDefines.LICENSE_DETAIL_WEIFENLUO_WINFORMSUI_DOCKING, JSDefines.LICENSE_DETAIL_ICSHARPCODE_TEXTEDITOR, JSDefines.LICENSE_DETAIL_JAVA_SEED_GUI };
            string[] listed = null;
            string[] shown = new string[names.Length];
            using (Ui.MainWindow window = new Ui.MainWindow())
            using (new Ui.DialogAnswerer(f =>
            {
                ListView list = Find<ListView>(f, "listViewSoft");
                listed = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                for (int i = 0; i < list.Items.Count; i++)
                {
                    // Selecting each item in turn and reading the detail box right away records
                    // what that item shows.
                    list.Items[i].Selected = true;
                    shown[i] = Find<TextBox>(f, "textBoxDetail").Text;
                }
                Ui.Click(f, DialogResult.OK);
            }))
            {
                window.Menu("menuItemLicense");
            }

            Assert.Equal(names, listed);
            Assert.Equal(details, shown);
        }
    }
}
