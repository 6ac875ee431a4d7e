using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using JavaSeed.Forms;

namespace JavaSeed.Tests
{
    /// <summary>Drives the program's forms from a test: runs the message loop and answers modal dialogs.</summary>
    internal static class Ui
    {
        /// <summary>Runs the message loop until done() holds; false when it did not within the time.</summary>
        public static bool PumpUntil(Func<bool> done, int milliseconds = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// While it runs, each modal dialog that opens is handed to answer (with the texts of its
        /// labels), which fills it and clicks a button; the texts of the dialogs seen are kept.
        /// </summary>
        public sealed class DialogAnswerer : IDisposable
        {
            readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
            readonly HashSet<Form> _seen = new HashSet<Form>();
            public readonly List<string> Texts = new List<string>();

            public DialogAnswerer(Action<Form> answer)
            {
                _timer.Interval = 50;
                _timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!form.Modal || !form.Visible || _seen.Contains(form)) continue;
                        _seen.Add(form);
                        // a dialog object shown again (e.g. after a wrong password) is answered again
                        form.VisibleChanged += delegate { if (!form.Visible) _seen.Remove(form); };
                        Texts.Add(string.Join(" ", AllControls(form).OfType<Label>().Select(l => l.Text)) + " " + MessageText(form) + " " + form.Text);
                        answer(form);
                    }
                };
                _timer.Start();
            }

            public void Dispose()
            {
                _timer.Stop();
                _timer.Dispose();
            }
        }

        /// <summary>The message of a message box, which Mono draws itself instead of putting it in a label ("" for other forms).</summary>
        public static string MessageText(Form form)
        {
            System.Reflection.FieldInfo field = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            return field == null ? "" : (string)field.GetValue(form);
        }

        /// <summary>Clicks the dialog's button that gives result.</summary>
        public static void Click(Form form, DialogResult result)
        {
            AllControls(form).OfType<Button>().First(b => b.DialogResult == result).PerformClick();
        }

        /// <summary>Clicks the dialog's button with that text (Mono's file and message boxes set no DialogResult on most buttons).</summary>
        public static void Click(Form form, string text)
        {
            AllControls(form).OfType<Button>().First(b => b.Text == text).PerformClick();
        }

        public static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandchild in AllControls(child)) yield return grandchild;
            }
        }

        /// <summary>
        /// The main window, shown without settings files beside JavaSeed.exe; Dispose waits for its
        /// job, drops the edits, closes it and deletes the settings files it wrote.
        /// </summary>
        public sealed class MainWindow : IDisposable
        {
            public readonly JSMainForm Form;

            public MainWindow()
            {
                DeleteSettings();
                Form = new JSMainForm();
                Form.Show();
            }

            public void Dispose()
            {
                PumpUntil(() => !Form.Decompiler.Active);
                foreach (JSDocumentForm doc in Form.GetDocuments()) doc.Modified = false;
                Form.Close();
                Form.Dispose();
                DeleteSettings();
            }

            /// <summary>Clicks the main menu's item of that name (Mono's Items.Find does not look into the drop-downs).</summary>
            public void Menu(string name)
            {
                Form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>())
                    .Single(i => i.Name == name).PerformClick();
            }

            public static void DeleteSettings()
            {
                string dir = Path.GetDirectoryName(typeof(JSMainForm).Assembly.Location);
                File.Delete(Path.Combine(dir, JSDefines.IDS_INI_JAVASEED));
                File.Delete(Path.Combine(dir, JSDefines.IDS_INI_DOCKCONTEXT));
            }
        }
    }
}
