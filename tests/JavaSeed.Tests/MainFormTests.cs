/*
 * Drives a real main window through opening class files, editing, undo and redo, Save As, closing
 * with unsaved changes, and File New. Each test gets a fresh Ui.MainWindow and its own temp
 * folder, and OpenTexts copies Texts.class there before opening it. Menu items are clicked by
 * name, and any modal dialog they raise is answered by a Ui.DialogAnswerer that lives only for
 * that click. Dispose closes the window with its edits dropped, then removes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using JavaSeed.Forms;
using Xunit;

namespace JavaSeed.Tests
{
    /// <summary>The main window: class files open as decompiled documents, which edit, save and close.</summary>
    public class MainFormTests : IDisposable
    {
        readonly Ui.MainWindow _window = new Ui.MainWindow();
        /// <summary>
        /// xUnit builds a new instance for every test, so the Guid in "N" form (32 hex digits)
        /// gives each test a folder that no other test shares.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "MainFormTests-" + Guid.NewGuid().ToString("N"));

        JSMainForm Form
        {
            get { return _window.Form; }
        }

        public void Dispose()
        {
            _window.Dispose();
            // The folder exists only if OpenTexts ran; the recursive delete also removes files
            // saved there and the Saved.java folder made by the failed-save test.
            if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
        }

        // Opens Texts.class (copied to the temp dir, so the save dialog opens there) and returns its document.
        JSDocumentForm OpenTexts()
        {
            Directory.CreateDirectory(_dir);
            string path = Path.Combine(_dir, "Texts.class");
            File.Copy(TestData.PathOf("Texts.class"), path);
            Form.OpenFiles(new[] { path });
            // The document is waited for by running the message loop; PumpUntil returns false
            // after its 30 second default, which fails the test.
            Assert.True(Ui.PumpUntil(() => Form.ActiveDocument != null));
            return Form.ActiveDocument;
        }

        [Fact]
        public void OpeningTwoClassFilesAddsTwoNodesAndTwoDecompiledDocuments()
        {
            Form.OpenFiles(new[] { TestData.PathOf("Basics.class"), TestData.PathOf("Texts.class") });

            Assert.True(Ui.PumpUntil(() => Form.GetDocuments().Length == 2));
            TreeView tree = Ui.AllControls(Form.Explorer).OfType<JSExplorerTreeView>().Single();
            Assert.Equal(new[] { "Basics.class", "Texts.class" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            // Sorting by title fixes the order that the later asserts index, so docs[0] is
            // Basics.java whatever order GetDocuments returns.
            JSDocumentForm[] docs = Form.GetDocuments().OrderBy(d => d.Text).ToArray();
            Assert.Equal(new[] { "Basics.java", "Texts.java" }, docs.Select(d => d.Text));
            Assert.All(docs, d => Assert.StartsWith("// Decompiled by Java.Seed", d.EditCtrl.Text));
            Assert.Contains("public class Basics", docs[0].EditCtrl.Text);
            Assert.Contains("public class Texts", docs[1].EditCtrl.Text);
        }

        [Fact]
        public void EditMarksTheTabAndUndoRedoWork()
        {
            JSDocumentForm doc = OpenTexts();
            string original = doc.EditCtrl.Text;

            // Inserting through the text area edits the document as typing would, and the next
            // assert expects the title then to end in "*".
            doc.EditCtrl.ActiveTextAreaControl.TextArea.InsertString("// edited\n");
            Assert.Equal("Texts.java*", doc.Text);
            _window.Menu("menuItemUndo");
            Assert.Equal(original, doc.EditCtrl.Text);
            _window.Menu("menuItemRedo");
            Assert.Equal("// edited\n" + original, doc.EditCtrl.Text);
        }

        [Fact]
        public void SaveAsWritesTheChosenFileAndClearsTheMark()
        {
            JSDocumentForm doc = OpenTexts();
            doc.EditCtrl.ActiveTextAreaControl.TextArea.InsertString("// edited\n");
            string proposed = null;

            using (new Ui.DialogAnswerer(dialog =>
            {
                // In the save dialog the file name box is taken to be the only combo box with the
                // editable DropDown style; its text before overwriting is the proposed name.
                ComboBox name = Ui.AllControls(dialog).OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                proposed = name.Text;
                name.Text = "Saved.java";
                Ui.Click(dialog, "Save");
            }))
            {
                // The dialog opens modally inside this call and the answerer's timer still ticks
                // in its loop, so the answer runs before Menu returns.
                _window.Menu("menuItemSaveAs");
            }

            Assert.Equal("Texts.java", proposed);
            Assert.Equal(doc.EditCtrl.Text, File.ReadAllText(Path.Combine(_dir, "Saved.java")));
            Assert.Equal("Saved.java", doc.Text);
        }

        /// <summary>
        /// Cancel leaves the edited document open, while No discards the edits and closes it;
        /// either way only one question is asked.
        /// </summary>
        [Theory]
        [InlineData("Cancel", 1)]
        [InlineData("No", 0)]
        public void ClosingAModifiedDocumentAsksFirst(string answer, int documentsLeft)
        {
            JSDocumentForm doc = OpenTexts();
            doc.EditCtrl.ActiveTextAreaControl.TextArea.InsertString("// edited\n");

            using (Ui.DialogAnswerer asked = new Ui.DialogAnswerer(dialog => Ui.Click(dialog, answer)))
            {
                _window.Menu("menuItemClose");
                Assert.Single(asked.Texts);
            }

            Assert.Equal(documentsLeft, Form.GetDocuments().Length);
        }

        [Fact]
        public void AFailedSaveOnCloseKeepsTheDocumentAndItsMark()
        {
            JSDocumentForm doc = OpenTexts();
            doc.EditCtrl.ActiveTextAreaControl.TextArea.InsertString("// edited\n");
            // A folder of the chosen name makes the write fail.
            Directory.CreateDirectory(Path.Combine(_dir, "Saved.java"));

            // "Yes" to saving, "Saved.java" in the save dialog, then "OK" to the error.
            using (new Ui.DialogAnswerer(dialog =>
            {
                // SingleOrDefault, because this handler receives three dialogs in turn and only
                // the save dialog has the editable name box.
                ComboBox name = Ui.AllControls(dialog).OfType<ComboBox>().SingleOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                if (name == null)
                {
                    Ui.Click(dialog, Ui.AllControls(dialog).OfType<Button>().Any(b => b.Text == "Yes") ? "Yes" : "OK");
                    return;
                }
                name.Text = "Saved.java";
                Ui.Click(dialog, "Save");
            }))
            {
                _window.Menu("menuItemClose");
            }

            // The same document object is still the only one open, and it carries the chosen name
            // but keeps its modified mark.
            Assert.Equal(new[] { doc }, Form.GetDocuments());
            Assert.Equal("Saved.java*", doc.Text);
        }

        [Fact]
        public void FileNewOpensAnEmptyDocument()
        {
            _window.Menu("menuItemNew");

            Assert.Equal(JSDefines.NAME_NEW_DOCUMENT, Form.ActiveDocument.Text);
            Assert.Equal("", Form.ActiveDocument.EditCtrl.Text);
        }
    }
}
