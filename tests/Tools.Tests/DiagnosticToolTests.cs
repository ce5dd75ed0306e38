/*
 * Drives the diagnostic tool's main form from tests. Its non-public controls are reached through
 * reflection, and an attribute test and a log save are triggered. The modal dialogs these open are
 * answered by a WinForms timer, whose ticks keep running inside the dialog's own message loop. The
 * first test checks the error popup's title and the lines written to the console box. The second
 * types a path into the save dialog and checks the file that appears.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Calranex.GarvaZo.Identity.DirSync.Tools.DirSyncDiagnosticTool;
using Xunit;

namespace Calranex.GarvaZo.Identity.DirSync.Tools.Tests
{
    /// <summary>
    /// The diagnostic tool (003), driven through its form: an attribute test from the form's own list,
    /// and saving the console log. Its modal dialogs are answered from a timer inside their loop.
    /// </summary>
    public class DiagnosticToolTests
    {
        [Fact]
        public void AttributeTest_FromTheFormsList_EndsInErrorPopupAndLog()
        {
            using (Main form = new Main())
            {
                ComboBox attributes = Field<ComboBox>(form, "cmbDsAttri");
                // The attribute comes from the combo box's data source, so the test uses the same
                // object the form lists; Single throws if that name is missing or repeated.
                SpecifiedAttribute usn = ((IEnumerable<SpecifiedAttribute>)attributes.DataSource).Single(a => a.AttributeName == "highestCommittedUSN");
                string popupTitle = null;
                // The timer has to be running before VerifyAttribute, because the popup blocks the
                // call until it is closed; the title is captured before Close.
                using (AnswerNextDialog(form, dialog => { popupTitle = dialog.Text; dialog.Close(); }))
                {
                    // No domain and no server on port 1: the lookup fails and is reported, the test goes on.
                    usn.VerifyAttribute("LDAP://127.0.0.1:1/");
                }

                string console = Field<TextBox>(form, "tbConsole").Text;
                Assert.Equal("Operation Error", popupTitle);
                Assert.Contains("Base path: LDAP://127.0.0.1:1/RootDSE", console);
                Assert.Contains("[Operation Error]", console);
                Assert.Contains("Failed to get attribute: highestCommittedUSN", console);
                // The value line is still written after the failed lookup, with nothing after the
                // colon.
                Assert.Contains("HighestCommittedUSN: " + Environment.NewLine, console);
            }
        }

        [Fact]
        public void SaveLog_WritesTheConsoleToTheChosenTextFile()
        {
            // A fresh folder per run, so the assertion can expect exactly one file in it; the
            // finally block removes it even when an assertion fails.
            string dir = Path.Combine(Path.GetTempPath(), "Tools.Tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                using (Main form = new Main())
                {
                    form.Show();
                    Field<TextBox>(form, "tbConsole").Text = "Full search" + Environment.NewLine + "total count: 3";
                    using (AnswerNextDialog(form, dialog =>
                    {
                        // The file name box is the combo on the row of the "File name:" label.
                        Label nameLabel = Controls(dialog).OfType<Label>().First(l => l.Text == "File name:");
                        // Among the label's siblings, takes the combo whose top edge is nearest
                        // the label's top edge.
                        ComboBox nameBox = nameLabel.Parent.Controls.OfType<ComboBox>().OrderBy(c => Math.Abs(c.Top - nameLabel.Top)).First();
                        // The name is typed without an extension, and the assertion below expects
                        // diagnostic.txt, so the dialog adds .txt.
                        nameBox.Text = Path.Combine(dir, "diagnostic");
                        Controls(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
                    }))
                    {
                        // The click opens the save dialog modally and returns only after the timer
                        // has answered it.
                        Field<Button>(form, "btnSaveLog").PerformClick();
                    }

                    string[] saved = Directory.GetFiles(dir);
                    Assert.Equal(new[] { Path.Combine(dir, "diagnostic.txt") }, saved);
                    // The file holds the console text followed by a newline.
                    Assert.Equal("Full search" + Environment.NewLine + "total count: 3" + Environment.NewLine, File.ReadAllText(saved[0]));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Depth-first, each control before its descendants, so controls nested in panels of the
        /// dialog are found as well.
        /// </summary>
        static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandChild in Controls(child))
                {
                    yield return grandChild;
                }
            }
        }

        // Runs answer on the first other form that shows; closes it unanswered if it stays open five more seconds.
        static Timer AnswerNextDialog(Form owner, Action<Form> answer)
        {
            Timer timer = new Timer();
            timer.Interval = 200;
            bool answered = false;
            int waited = 0;
            // A tick that finds no dialog counts nothing. The first tick that finds one runs
            // answer once. Each later tick that still finds a visible dialog adds one, and at the
            // 26th such tick, about 5.2 s at 200 ms, the dialog is closed.
            timer.Tick += delegate
            {
                // Application.OpenForms lists the process's open forms, and the first visible one
                // other than the owner is taken as the dialog.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != owner && f.Visible);
                if (dialog == null)
                {
                    return;
                }
                if (!answered)
                {
                    answered = true;
                    answer(dialog);
                }
                else if (++waited > 25)
                {
                    dialog.Close();
                }
            };
            timer.Start();
            // The caller disposes the returned timer to stop it; the using blocks above do so once
            // the dialog-opening call has returned.
            return timer;
        }
    }
}
