/*
 * Drives the main form through its explorer tree using real jar and zip test files. Each test
 * opens archives and imitates clicks, right-clicks, double-clicks and the Delete key by calling
 * the tree's protected handlers through reflection. It then checks the tree nodes, the open
 * documents and the files written to a temp folder. xUnit makes a fresh instance, and so a fresh
 * MainWindow and folder name, for each test, and Dispose removes both. A DialogAnswerer scope
 * answers any dialog raised inside it, and Ui.PumpUntil waits for work that finishes later before
 * anything is asserted.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JavaSeed.Forms;
using JavaSeed.Util;
using Xunit;

namespace JavaSeed.Tests
{
    /// <summary>Jar and zip archives in the class-file explorer: list, open entries, extract all, passwords.</summary>
    public class ArchiveTests : IDisposable
    {
        readonly Ui.MainWindow _window = new Ui.MainWindow();
        /// <summary>
        /// The GUID keeps each test's folder apart; only some tests create it, which is why Dispose
        /// checks that it exists before deleting.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "ArchiveTests-" + Guid.NewGuid().ToString("N"));

        JSMainForm Form
        {
            get { return _window.Form; }
        }

        TreeView Tree
        {
            // Searched again on every access; Single throws unless the explorer holds exactly one
            // JSExplorerTreeView.
            get { return Ui.AllControls(Form.Explorer).OfType<JSExplorerTreeView>().Single(); }
        }

        public void Dispose()
        {
            _window.Dispose();
            if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
        }

        // The node at the "/"-separated path of texts under the archive's root node.
        TreeNode Node(string path)
        {
            // Paths start at the first root node, and empty segments are dropped, so "" gives that
            // root. For "sample/Greeter.class", the walk goes from the root to its child "sample"
            // and then to that node's child "Greeter.class". Each segment must match exactly one
            // child's text, or Single throws.
            TreeNode node = Tree.Nodes[0];
            foreach (string text in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                node = node.Nodes.Cast<TreeNode>().Single(n => n.Text == text);
            }
            return node;
        }

        // Raises the tree's mouse event as a click of the button (the left one unless named) would.
        void MouseEvent(string name, TreeNode node, int clicks, MouseButtons button = MouseButtons.Left)
        {
            // The handler is found by name, for example OnNodeMouseClick, because it is protected;
            // the click is placed at 0,0 with the given click count.
            typeof(TreeView).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Tree, new object[] { new TreeNodeMouseClickEventArgs(node, button, clicks, 0, 0) });
        }

        [Fact]
        public void OpeningAJarListsItsFoldersAndEntries()
        {
            string jar = TestData.PathOf("sample.jar");

            Form.OpenFiles(new[] { jar });
            // Opening the same jar a second time must not add a second root node, which the Single
            // below checks.
            Form.OpenFiles(new[] { jar });

            TreeNode root = Tree.Nodes.Cast<TreeNode>().Single();
            Assert.Equal("sample", root.Text);
            Assert.Same(root, Tree.SelectedNode);
            // The folder comes before the loose entry; the asserted order is the order of the
            // child nodes.
            Assert.Equal(new[] { "sample", "notes.txt" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new[] { "Greeter.class", "Counter.class" }, Node("sample").Nodes.Cast<TreeNode>().Select(n => n.Text));
        }

        [Fact]
        public void TheJarsMenuExpandsAndCollapsesAllAndTheDeleteKeyRemovesAClassFile()
        {
            Form.OpenFiles(new[] { TestData.PathOf("sample.jar"), TestData.PathOf("Basics.class") });
            // The tree settles only once a document is active and the form's Active flag polled
            // here has cleared.
            Assert.True(Ui.PumpUntil(() => Form.ActiveDocument != null && !Form.Decompiler.Active));
            TreeNode jar = Tree.Nodes[0], folder = Node("sample");
            // The menu is a private field, so it is read through reflection.
            ContextMenuStrip menu = (ContextMenuStrip)typeof(JSClassfileExplorerDockForm)
                .GetField("m_contextMenuStripZipFile", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form.Explorer);

            // A right-click on the jar root shows this menu, and its items act on the whole
            // subtree, including the folder below the root.
            MouseEvent("OnNodeMouseClick", jar, 1, MouseButtons.Right);
            Assert.True(menu.Visible);
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text == JSDefines.IDS_CONTEXT_MENU_EXPAND_ALL).PerformClick();
            Assert.True(jar.IsExpanded && folder.IsExpanded);
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text == JSDefines.IDS_CONTEXT_MENU_COLLAPSE_ALL).PerformClick();
            Assert.False(jar.IsExpanded || folder.IsExpanded);
            menu.Close();

            Tree.SelectedNode = Tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Basics.class");
            // Delete is raised through OnKeyUp on the selected loose class file; the test then
            // expects the jar to be the only root left.
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Tree, new object[] { new KeyEventArgs(Keys.Delete) });

            Assert.Same(jar, Tree.Nodes.Cast<TreeNode>().Single());
        }

        /// <summary>
        /// {0} becomes the jar's path, so for /t/sample.jar the expected first text is "// File
        /// Path  : /t/sample.jar/sample/Greeter.class".
        /// </summary>
        [Theory]
        [InlineData("sample/Greeter.class", "// File Path  : {0}/sample/Greeter.class", "public class Greeter")]
        [InlineData("notes.txt", "Sample archive notes", "The greeter says hello.")]
        public void OpeningAnEntryShowsItsText(string entry, string first, string second)
        {
            string jar = TestData.PathOf("sample.jar");
            Form.OpenFiles(new[] { jar });

            // Two clicks make this a double-click, which opens the entry; the document shows up
            // later, hence the PumpUntil.
            MouseEvent("OnNodeMouseDoubleClick", Node(entry), 2);

            Assert.True(Ui.PumpUntil(() => Form.ActiveDocument != null));
            Assert.Contains(string.Format(first, jar), Form.ActiveDocument.EditCtrl.Text);
            Assert.Contains(second, Form.ActiveDocument.EditCtrl.Text);
        }

        [Fact]
        public void ExtractAllWritesTheEntriesAndAJavaFileBesideEachClass()
        {
            Directory.CreateDirectory(_dir);
            // The jar is copied into the temp folder because the test expects extraction into a
            // folder named after it beside it (dst).
            string jar = Path.Combine(_dir, "sample.jar");
            File.Copy(TestData.PathOf("sample.jar"), jar);
            Form.OpenFiles(new[] { jar });
            string dst = Path.Combine(_dir, "sample");

            // A left click selects the jar root, so the toolbar button acts on it.
            MouseEvent("OnNodeMouseClick", Tree.Nodes[0], 1);
            using (new Ui.DialogAnswerer(dialog => Ui.Click(dialog, "OK")))
            {
                Ui.AllControls(Form.Explorer).OfType<ToolStrip>().Single().Items["toolStripButtonDecompilerZip"].PerformClick();
                // The DialogAnswerer clicks OK on each dialog raised while the button runs; the
                // wait ends when Counter.java exists and Active has cleared.
                Assert.True(Ui.PumpUntil(() => File.Exists(Path.Combine(dst, "sample", "Counter.java")) && !Form.Decompiler.Active));
            }

            // Entries keep their folder layout, and each class file gets a .java file of the same
            // name next to it; names are sorted ordinally because GetFiles gives no fixed order.
            Assert.Equal(new[] { "notes.txt" }, Directory.GetFiles(dst).Select(Path.GetFileName));
            Assert.Equal(new[] { "Counter.class", "Counter.java", "Greeter.class", "Greeter.java" },
                Directory.GetFiles(Path.Combine(dst, "sample")).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            Assert.Contains("public class Greeter", File.ReadAllText(Path.Combine(dst, "sample", "Greeter.java")));
        }

        /// <summary>
        /// Each case lists the answers for successive password prompts, and only the last answer is
        /// accepted, so the number of prompts equals the number of answers.
        /// </summary>
        [Theory]
        [InlineData(new object[] { new[] { "seed" } })]
        [InlineData(new object[] { new[] { "wrong", "seed" } })]
        public void EncryptedEntryAsksForThePasswordUntilRightThenKeepsIt(string[] answers)
        {
            Form.OpenFiles(new[] { TestData.PathOf("secret.zip") });
            int asked = 0;

            using (new Ui.DialogAnswerer(dialog =>
            {
                // Any other dialog, or a prompt beyond the listed answers, is closed; asked counts
                // the prompts that arrive.
                if (!(dialog is JSPasswordForm) || ++asked > answers.Length)
                {
                    dialog.Close();
                    return;
                }
                Ui.AllControls(dialog).OfType<TextBox>().Single().Text = answers[asked - 1];
                Ui.Click(dialog, DialogResult.OK);
            }))
            {
                // The first double-click prompts until a password is accepted. The second opens
                // the entry again without a prompt because the password is kept, which gives two
                // documents and asked equal to answers.Length.
                MouseEvent("OnNodeMouseDoubleClick", Node("notes.txt"), 2);
                Assert.Contains("The greeter says hello.", Form.ActiveDocument.EditCtrl.Text);
                MouseEvent("OnNodeMouseDoubleClick", Node("notes.txt"), 2);
            }

            Assert.Equal(answers.Length, asked);
            Assert.Equal(2, Form.GetDocuments().Length);
        }

        [Fact]
        public void CancellingThePasswordOpensNoDocument()
        {
            Form.OpenFiles(new[] { TestData.PathOf("secret.zip") });

            // Closing the prompt without OK counts as cancelling.
            using (new Ui.DialogAnswerer(dialog => dialog.Close()))
            {
                MouseEvent("OnNodeMouseDoubleClick", Node("notes.txt"), 2);
            }

            Assert.Empty(Form.GetDocuments());
        }
    }
}
