/*
 * Drives the real main window to check find and replace in an open document, find in a folder or a
 * jar, and the results list, then checks SimpleGrep's search rules directly. FindTests opens a
 * document, opens the find dialog through a menu item, fills its controls by name, clicks its
 * buttons and reads back the editor's selection, caret line and text. Every message box is closed
 * as it appears and its text recorded, so a test can count and inspect the messages.
 * SimpleGrepTests call FindNext, GrepText and GrepDirectory without any window.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;
using JavaSeed.Forms;
using JavaSeed.Util;
using Xunit;

namespace JavaSeed.Tests
{
    /// <summary>Find and replace through the dialog JSMainForm opens for the active document, find in a folder or an archive, and the results window.</summary>
    public class FindTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance and calls Dispose for each test, so every test gets its own
        /// window and its own message-box watcher.
        /// </summary>
        readonly Ui.MainWindow window = new Ui.MainWindow();
        // every message box is answered and its text kept
        readonly Ui.DialogAnswerer dialogs = new Ui.DialogAnswerer(f => f.Close());

        JSMainForm main
        {
            get { return window.Form; }
        }

        public void Dispose()
        {
            window.Dispose();
            dialogs.Dispose();
        }

        /// <summary>
        /// The document is shown in the main form, so the find dialog and the menu commands act on
        /// it as the active document.
        /// </summary>
        JSDocumentForm Open(string text)
        {
            JSDocumentForm doc = new JSDocumentForm("test.txt", text, false);
            main.ShowDocument(doc, 0);
            return doc;
        }

        /// <summary>
        /// Single fails the test unless exactly one control in the dialog has that name, and the
        /// dialog must already have been opened by a menu item.
        /// </summary>
        T Find<T>(string name) where T : Control { return Ui.AllControls(main.FindAndReplaceForm).OfType<T>().Single(c => c.Name == name); }

        void Click(string button) { Find<Button>(button).PerformClick(); }

        /// <summary>
        /// The results window is expected to hold a single ListView, whose rows are the hits.
        /// </summary>
        ListView Results() { return Ui.AllControls(main.FindResult).OfType<ListView>().Single(); }

        // a double-click on the hit
        static void Activate(ListView list, ListViewItem hit)
        {
            hit.Selected = true;
            typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
        }

        static int SelectedAt(JSDocumentForm doc)
        {
            // Gives the start offset of the one selection, or -1 when nothing is selected; more
            // than one selection makes Single fail.
            return doc.EditCtrl.ActiveTextAreaControl.SelectionManager.SelectionCollection.Select(s => s.Offset).DefaultIfEmpty(-1).Single();
        }

        static string CaretLine(JSDocumentForm doc)
        {
            TextEditorControl editor = doc.EditCtrl;
            // The line's text is taken without its line break, so it can be compared with a whole
            // line as written.
            LineSegment line = editor.Document.GetLineSegmentForOffset(editor.ActiveTextAreaControl.Caret.Offset);
            return editor.Document.GetText(line.Offset, line.Length);
        }

        [Fact]
        public void FindNextSelectsEachOccurrenceAndWrapsRound()
        {
            JSDocumentForm doc = Open("foo bar foo baz");
            window.Menu("menuItemFind");
            Find<ComboBox>("comboBoxFind").Text = "foo";

            // In "foo bar foo baz" the hits start at 0 and 8; the third search, run from the menu,
            // wraps round to 0 without showing any message.
            Click("buttonFindNext");
            Assert.Equal(0, SelectedAt(doc));
            Click("buttonFindNext");
            Assert.Equal(8, SelectedAt(doc));
            window.Menu("menuItemFindNext");
            Assert.Equal(0, SelectedAt(doc));
            Assert.Empty(dialogs.Texts);
        }

        [Theory]
        [InlineData(false, false, false, 0)]
        [InlineData(true, false, false, 5)]
        [InlineData(false, true, false, 10)]
        [InlineData(false, false, true, 14)]
        public void MatchCaseWholeWordAndReverseChangeWhatIsFound(bool matchCase, bool wholeWord, bool reverse, int expected)
        {
            JSDocumentForm doc = Open("Foox fooy Foo foo");
            window.Menu("menuItemFind");
            Find<ComboBox>("comboBoxFind").Text = "foo";
            Find<CheckBox>("checkBoxMatchCase").Checked = matchCase;
            Find<CheckBox>("checkBoxWholeWord").Checked = wholeWord;
            Find<CheckBox>("checkBoxReverse").Checked = reverse;

            // In "Foox fooy Foo foo": the default ignores case and takes "Foo" at 0, match case
            // skips to the lowercase "foo" at 5, whole word takes "Foo" at 10, and reverse yields
            // the last hit, at 14.
            Click("buttonFindNext");

            Assert.Equal(expected, SelectedAt(doc));
        }

        [Fact]
        public void FindAllReportsTheCountAndListsEachHitWhichOpensAtItsLine()
        {
            JSDocumentForm doc = Open("one foo\ntwo\nfoo three foo\n");
            window.Menu("menuItemFind");
            Find<ComboBox>("comboBoxFind").Text = "foo";

            // A single message reports the count of 3, and the second column of each row holds
            // that hit's line number.
            Click("buttonFindAll");

            Assert.Contains(string.Format(JSDefines.IDS_FIND_REPLACE_ALL_FIND, 3), dialogs.Texts.Single());
            ListView list = Results();
            Assert.Equal(new[] { "1", "3", "3" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            Activate(list, list.Items[2]);
            Assert.Equal("foo three foo", CaretLine(doc));
        }

        [Fact]
        public void ReplaceChangesTheSelectedHitAndUndoesAsOneStep()
        {
            JSDocumentForm doc = Open("a foo b foo");
            window.Menu("menuItemReplace");
            Find<ComboBox>("comboBoxFind").Text = "foo";
            Find<ComboBox>("comboBoxReplace").Text = "bar";

            Click("buttonReplace");     // nothing selected yet: finds the first
            Click("buttonReplace");     // replaces it and finds the next
            Assert.Equal("a bar b foo", doc.EditCtrl.Text);
            // The replacement has the same length as the search text, so the second hit stays at
            // offset 8 after the first is replaced.
            Assert.Equal(8, SelectedAt(doc));

            // One undo restores the original text, so the replace counts as a single undo step.
            window.Menu("menuItemUndo");
            Assert.Equal("a foo b foo", doc.EditCtrl.Text);
        }

        [Fact]
        public void ReplaceAllChangesEveryHitReportsTheCountAndUndoesAsOneStep()
        {
            JSDocumentForm doc = Open("foo x foo\nfoo");
            window.Menu("menuItemReplace");
            Find<ComboBox>("comboBoxFind").Text = "foo";
            Find<ComboBox>("comboBoxReplace").Text = "foobar";

            // The replacement contains the search text, yet only the three original hits change,
            // so inserted text is not searched again.
            Click("buttonReplaceAll");
            Assert.Equal("foobar x foobar\nfoobar", doc.EditCtrl.Text);
            Assert.Contains(string.Format(JSDefines.IDS_FIND_REPLACE_ALL_REPLACE, 3), dialogs.Texts.Single());

            window.Menu("menuItemUndo");
            Assert.Equal("foo x foo\nfoo", doc.EditCtrl.Text);
        }

        [Theory]
        [InlineData("", 0)]
        [InlineData("absent", 2)]
        public void EmptyTextDoesNothingAndAbsentTextSaysNotFound(string text, int messages)
        {
            JSDocumentForm doc = Open("foo bar");
            window.Menu("menuItemFind");
            Find<ComboBox>("comboBoxFind").Text = text;

            // Both buttons are clicked. Empty text selects nothing and shows no message, while
            // absent text shows one not-found message per button, made of the not-found text, a
            // blank line and the search text.
            Click("buttonFindNext");
            Click("buttonFindAll");

            Assert.Equal(-1, SelectedAt(doc));
            Assert.Equal(messages, dialogs.Texts.Count);
            Assert.All(dialogs.Texts, t => Assert.Contains(JSDefines.IDS_FIND_REPLACE_NOT_FOUND_TEXT + Environment.NewLine + Environment.NewLine + text, t));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FindInFolderOrJarListsHitsOfEachFileAndOpensEachAtItsLine(bool inJar)
        {
            // A unique folder name keeps runs apart. In the jar case, an entry is named by
            // appending its path to the jar path after a '/'.
            string dir = Path.Combine(Path.GetTempPath(), "tb-find-" + Guid.NewGuid().ToString("N"));
            string jar = TestData.PathOf("sample.jar");
            string[] files = inJar
                ? new[] { jar + "/sample/Greeter.class", jar + "/notes.txt" }
                : new[] { Path.Combine(dir, "Greeter.class"), Path.Combine(dir, "notes.txt") };
            try
            {
                if (inJar)
                {
                    window.Menu("menuItemZipFind");
                    Find<ComboBox>("comboBoxZip").Text = jar;
                }
                else
                {
                    Directory.CreateDirectory(dir);
                    File.Copy(TestData.PathOf("sample/Greeter.class"), files[0]);
                    File.WriteAllText(files[1], "Notes\nThe greeter says hello.\n");
                    window.Menu("menuItemFolderFind");
                    Find<ComboBox>("comboBoxFolder").Text = dir;
                }
                Find<ComboBox>("comboBoxFind").Text = "greet";

                Click("buttonFindAll");

                ListView list = Results();
                // Rows are waited for with PumpUntil rather than read at once after the click.
                Assert.True(Ui.PumpUntil(() => list.Items.Count > 0));
                ListViewItem[] hits = list.Items.Cast<ListViewItem>().ToArray();
                // Each row's text is a file path, so the distinct paths must be exactly the two
                // files. The fourth column holds the hit line, which for the class file is a line
                // of Java source.
                Assert.Equal(files.OrderBy(f => f), hits.Select(h => h.Text).Distinct().OrderBy(f => f));
                Assert.Contains(hits, h => h.SubItems[3].Text == "public class Greeter");   // decompiled
                for (int i = 0; i < files.Length; i++)
                {
                    Activate(list, hits.First(h => h.Text == files[i]));
                    // Each activation opens one more document, so the count after the i-th is i +
                    // 1. The caret then sits on a line holding "greet" in any case, as in
                    // "Greeter".
                    Assert.True(Ui.PumpUntil(() => main.GetDocuments().Length == i + 1));
                    Assert.Contains("greet", CaretLine(main.ActiveDocument), StringComparison.OrdinalIgnoreCase);
                }
                Assert.Empty(dialogs.Texts);
            }
            finally
            {
                // The folder exists only in the folder case; the jar case creates nothing on disk.
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }
    }

    /// <summary>SimpleGrep's rules that find next, find all and the folder and archive finds rest on.</summary>
    public class SimpleGrepTests
    {
        [Theory]
        [InlineData("xfoo foo", 0, "foo", SimpleGrep.Mode.WholeWord, 5)]                       // letter before
        [InlineData("foox foo", 0, "foo", SimpleGrep.Mode.WholeWord, 5)]                       // letter after
        [InlineData("foo_x a.foo(b)", 0, "foo", SimpleGrep.Mode.WholeWord, 8)]                 // '_' is part of a word, '.' and '(' are delimiters
        [InlineData("foo foo foo", 8, "foo", SimpleGrep.Mode.Reversed, 4)]                     // the last before the offset
        [InlineData("foo xfoo", 8, "foo", SimpleGrep.Mode.Reversed | SimpleGrep.Mode.WholeWord, 0)]
        [InlineData("foo foo", 5, "foo", SimpleGrep.Mode.None, -1)]                            // no wrap-round
        [InlineData("foo foo", 5, "foo", SimpleGrep.Mode.Around, 0)]                           // wraps round to the start
        [InlineData("foo foo", 0, "foo", SimpleGrep.Mode.Reversed | SimpleGrep.Mode.Around, 4)] // wraps round to the end
        [InlineData("Foo foo", 0, "foo", SimpleGrep.Mode.MatchCase, 4)]
        [InlineData("aab a+b", 0, "a+b", SimpleGrep.Mode.None, 4)]                             // literal, not a pattern
        public void FindNextFollowsTheModeRules(string text, int offset, string pattern, SimpleGrep.Mode mode, int expected)
        {
            // The range covers the whole text and the search starts at offset; the result is the
            // hit's start, or -1. In "foo foo" from offset 5 no hit starts later, so without
            // Around the answer is -1.
            Assert.Equal(expected, new SimpleGrep().FindNext(new SimpleGrepRange(text, offset, text.Length), pattern, mode));
        }

        [Theory]
        [InlineData(SimpleGrep.Mode.None)]
        [InlineData(SimpleGrep.Mode.Reversed)]      // each line is searched back from its end
        public void GrepTextReportsEachMatchingLineOnceWithItsNumberAndWithoutCR(SimpleGrep.Mode mode)
        {
            ArrayList hits = new ArrayList();
            // The first line holds two hits yet is listed once. Rows come last line first in both
            // modes, and the trailing CR is dropped from each line's text.
            new SimpleGrep().GrepText(0, "a.txt", "foo foo\r\nbar\r\nx foo\r\n", "foo", mode, hits);

            Assert.Equal(new[] { "3:x foo", "1:foo foo" }, hits.Cast<SimpleGrepInfo>().Select(h => h.Line + ":" + h.Text));
        }

        [Fact]
        public void GrepDirectorySearchesEachCallForItsOwnTextAndSkipsAFileItCannotRead()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tb-grep-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "a.txt"), "foo\nbar\n");
            File.WriteAllText(Path.Combine(dir, "b.txt"), "foo\n");
            SimpleGrep grep = new SimpleGrep();
            try
            {
                // b.txt is held open by another program
                using (new FileStream(Path.Combine(dir, "b.txt"), FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    // b.txt is locked with FileShare.None, so it cannot be read and is skipped
                    // without an exception; only a.txt's hit comes back.
                    Assert.Equal(new[] { "foo" }, grep.GrepDirectory(dir, "foo", "*", SimpleGrep.Mode.None).Cast<SimpleGrepInfo>().Select(h => h.Text));
                }
                // The same SimpleGrep returns only the new search's hit, so nothing carries over
                // from the previous call.
                Assert.Equal(new[] { "bar" }, grep.GrepDirectory(dir, "bar", "*", SimpleGrep.Mode.None).Cast<SimpleGrepInfo>().Select(h => h.Text));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
