using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace CyviRo.Tests
{
    // Options and copy-format dialogs, options kept for the next start; help and About.
    public class OptionsTests
    {
        private static string Res(string name) => new ResourceManager("CyviRo.CyviRo", typeof(MainForm).Assembly).GetString(name);

        // The status label wraps its text at spaces
        private static string Words(string s) => Regex.Replace(s, @"\s+", " ");

        // Runs action and, once it shows a modal dialog, hands the dialog to user (who closes it)
        private static void InDialog(Action<Form> user, System.Action action)
        {
            using (Timer timer = new Timer() { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (dialog != null)
                    {
                        timer.Stop();
                        user(dialog);
                    }
                };
                timer.Start();
                action();
            }
        }

        // Ticks a check box, moves the board colour track bar to its end, then clicks the button
        private static Action<Form> Edit(string checkBox, string button)
        {
            return d =>
            {
                CheckBox box = Ui.Get<CheckBox>(d, checkBox);
                box.Checked = !box.Checked;
                TrackBar bar = Ui.Get<TrackBar>(d, "boardTrackBar");
                bar.Value = bar.Maximum;
                Ui.Call(d, "ColorTrackBar_Scroll", bar, EventArgs.Empty);
                Ui.Get<Button>(d, button).PerformClick();
            };
        }

        [Fact]
        public void OptionsOneMainFormWritesAreTheOnesTheNextStartsWith()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                bool auto = MainForm.m_Options.m_bAutoSinglesEnabled;
                InDialog(Edit("autoSinglesCheckBox", "okButton"), () => Ui.Call(form, "OptionsToolStripMenuItem_Click", null, EventArgs.Empty));
                Assert.Equal(!auto, MainForm.m_Options.m_bAutoSinglesEnabled);
                Ui.Close();

                MainForm.m_Options = new MainForm.Options();
                using (MainForm next = new MainForm(""))
                {
                    Assert.Equal(!auto, MainForm.m_Options.m_bAutoSinglesEnabled);
                    Assert.Equal(MainForm.m_BoardColorMaximum.ToArgb(), MainForm.m_Options.m_BoardColor.ToArgb());
                }
            });
        }

        [Fact]
        public void OptionsFormReturnsTheEditsOnOkAndLeavesTheCallersOptionsOnCancel()
        {
            Ui.Run(() =>
            {
                MainForm.Options options = new MainForm.Options();
                bool easiest = options.m_bEasiestHintFirst;
                Color board = options.m_BoardColor;
                foreach (DialogResult answer in new[] { DialogResult.OK, DialogResult.Cancel })
                {
                    using (OptionsForm dialog = new OptionsForm(ref options))
                    {
                        DialogResult result = DialogResult.None;
                        InDialog(Edit("easiestHintFirstCheckBox", answer == DialogResult.OK ? "okButton" : "cancelButton"),
                                 () => result = dialog.ShowDialog());
                        Assert.Equal(answer, result);
                        if (answer == DialogResult.OK)
                        {
                            Assert.Equal(!easiest, dialog.Options.m_bEasiestHintFirst);
                            Assert.Equal(MainForm.m_BoardColorMaximum.ToArgb(), dialog.Options.m_BoardColor.ToArgb());
                        }
                        Assert.Equal(easiest, options.m_bEasiestHintFirst);
                        Assert.Equal(board, options.m_BoardColor);
                    }
                }
            });
        }

        [Fact]
        public void CopyFormatChosenInItsDialogSelectsTheLayoutCopied()
        {
            const string puzzle = "53..7....6..195....98....6.8...6...34..8.3..17...2...6.6....28....419..5....8..79";
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                Clipboard.SetText(puzzle);
                Ui.Call(form, "PasteToolStripMenuItem_Click", null, EventArgs.Empty);
                Action<Form> choose(int format, string button) => d =>
                {
                    Ui.Get<RadioButton>(d, "format" + format + "RadioButton").Checked = true;
                    Ui.Get<Button>(d, button).PerformClick();
                };
                InDialog(choose(1, "okButton"), () => Ui.Call(form, "CopyFormatToolStripMenuItem_Click", null, EventArgs.Empty));
                // another choice cancelled keeps format 1: nine lines of nine
                InDialog(choose(0, "cancelButton"), () => Ui.Call(form, "CopyFormatToolStripMenuItem_Click", null, EventArgs.Empty));
                Ui.Call(form, "CopyToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(Regex.Replace(puzzle, ".{9}", "$0\r\n"), Clipboard.GetText());
                Ui.Close();
            });
        }

        [Fact]
        public void HelpItemsShowTheirTextAndAboutShowsTheName()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                string[][] items = {
                    new[] { "KeyboardMenuItem_Click", "KeyboardHelp" },
                    new[] { "VisualImportInstructionsMenuItem_Click", "visualImport" },
                    new[] { "DisplayBasicInstructionsToolStripMenuItem_Click", "InitialHelp" } };
                foreach (string[] item in items)
                {
                    Ui.Call(form, item[0], null, EventArgs.Empty);
                    Assert.Equal(Words(Res(item[1])), Words(Ui.Status(form)));
                }
                List<string> shown = Ui.Answering(DialogResult.OK, () => Ui.Call(form, "AboutToolStripMenuItem_Click", null, EventArgs.Empty));
                Assert.Equal(new[] { "About " + Res("nameApp") }, shown);
                Ui.Close();
            });
        }
    }
}
