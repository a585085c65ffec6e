/*
 * Tests the Options, copy-format and About dialogs, the help texts and the options kept for the
 * next start by driving MainForm handlers called by name. A menu handler that shows a modal dialog
 * does not return until the dialog closes, so InDialog starts a Windows Forms timer first. The
 * dialog's own message loop still dispatches the timer's ticks, and the tick that finds the dialog
 * hands it to code that edits its controls and clicks a button. MainForm.m_Options is static and
 * shared by every form, so the tests read it directly and replace it to see what a new form loads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CyviRo.Tests
{
    // Options and copy-format dialogs, options kept for the next start; help and About.
    public class OptionsTests
    {
        // Runs action and, once it shows a modal dialog, hands the dialog to user (who closes it)
        private static void InDialog(Action<Form> user, System.Action action)
        {
            // Ticks come every 50 ms on this thread and are dispatched by the modal dialog's
            // message loop while action is still blocked inside it.
            using (Timer timer = new Timer() { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    // Until a modal form is open, nothing matches and the tick does nothing.
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (dialog != null)
                    {
                        // Stopped before user runs, so later ticks, dispatched by any loop that
                        // user starts, cannot hand over the same dialog again.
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
                // The box is flipped rather than set, so the change shows whatever the option held
                // before.
                box.Checked = !box.Checked;
                TrackBar bar = Ui.Get<TrackBar>(d, "boardTrackBar");
                bar.Value = bar.Maximum;
                // Setting Value in code does not raise Scroll, so the handler is called by hand to
                // pass the new colour on.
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
                // Read before the dialog, so the check holds whatever value the options started
                // with.
                bool auto = MainForm.m_Options.m_bAutoSinglesEnabled;
                InDialog(Edit("autoSinglesCheckBox", "okButton"), () => Ui.Call(form, "OptionsToolStripMenuItem_Click", null, EventArgs.Empty));
                Assert.Equal(!auto, MainForm.m_Options.m_bAutoSinglesEnabled);
                Ui.Close();

                // Fresh default options, so the values asserted next can come only from what the
                // new form loads when it is built.
                MainForm.m_Options = new MainForm.Options();
                using (MainForm next = new MainForm(""))
                {
                    Assert.Equal(!auto, MainForm.m_Options.m_bAutoSinglesEnabled);
                    // The track bar at its maximum gives m_BoardColorMaximum.
                    Assert.Equal(MainForm.m_BoardColorMaximum.ToArgb(), MainForm.m_Options.m_BoardColor.ToArgb());
                }
            });
        }

        // Changing who enters the notes, with a move to undo, asks to clear the undo and redo lists:
        // after Yes, Cancel leaves the options and both lists alone, OK clears the lists.
        [Fact]
        public void OptionsCancelLeavesOptionsAndUndoListsAndOkClearsTheListsAgreedTo()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                Ui.Paste(form, "53..7....6..195....98....6.8...6...34..8.3..17...2...6.6....28....419..5....8..79");
                form.CurrentCell = new Cell(0, 2);
                // Two typed digits and one undo leave one entry on each list; these are the counts
                // that Cancel must keep.
                Assert.True(form.HandleCellEditing(Keys.D4));
                form.CurrentCell = new Cell(0, 3);
                Assert.True(form.HandleCellEditing(Keys.D6));
                Ui.Call(form, "UndoActions", 1);
                // Copied before the loop, so both passes compare with the options as they were
                // before any dialog.
                MainForm.Options before = MainForm.m_Options.Clone();
                foreach (string button in new[] { "cancelButton", "okButton" })
                {
                    List<string> asked = null;
                    InDialog(d =>
                    {
                        // Ticking the box asks whether to clear the action lists. Answering says
                        // Yes and records the question, which must be the only one asked.
                        asked = Ui.Answering(DialogResult.Yes, () => Ui.Get<CheckBox>(d, "userAddsNotesCheckBox").Checked = true);
                        Edit("easiestHintFirstCheckBox", button)(d);
                    }, () => Ui.Call(form, "OptionsToolStripMenuItem_Click", null, EventArgs.Empty));
                    Assert.Equal(new[] { Ui.Res("queryClearActionListsFromOptions") }, asked);
                    bool ok = button == "okButton";
                    // Cancel must drop the agreed change as well: m_bUserAddsNotes stays false,
                    // and the hint flag and the colour keep their old values, with both lists
                    // still holding one entry. OK applies all three changes and empties the lists.
                    Assert.Equal(ok, MainForm.m_Options.m_bUserAddsNotes);
                    Assert.Equal(ok ? !before.m_bEasiestHintFirst : before.m_bEasiestHintFirst, MainForm.m_Options.m_bEasiestHintFirst);
                    Assert.Equal(ok ? MainForm.m_BoardColorMaximum.ToArgb() : before.m_BoardColor.ToArgb(), MainForm.m_Options.m_BoardColor.ToArgb());
                    Assert.Equal(ok ? 0 : 1, Ui.Game(form).UndoActionListSize);
                    Assert.Equal(ok ? 0 : 1, Ui.Game(form).RedoActionListSize);
                }
                Ui.Close();
            });
        }

        [Fact]
        public void CopyFormatChosenInItsDialogSelectsTheLayoutCopied()
        {
            const string puzzle = "53..7....6..195....98....6.8...6...34..8.3..17...2...6.6....28....419..5....8..79";
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                Ui.Paste(form, puzzle);
                // Ticks the radio button of a format, then clicks the given button.
                Action<Form> choose(int format, string button) => d =>
                {
                    Ui.Get<RadioButton>(d, "format" + format + "RadioButton").Checked = true;
                    Ui.Get<Button>(d, button).PerformClick();
                };
                InDialog(choose(1, "okButton"), () => Ui.Call(form, "CopyFormatToolStripMenuItem_Click", null, EventArgs.Empty));
                // another choice cancelled keeps format 1: nine lines of nine
                InDialog(choose(0, "cancelButton"), () => Ui.Call(form, "CopyFormatToolStripMenuItem_Click", null, EventArgs.Empty));
                Ui.Call(form, "CopyToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(Ui.Rows(puzzle, 9), Clipboard.GetText());
                Ui.Close();
            });
        }

        [Fact]
        public void HelpItemsShowTheirTextAndAboutShowsTheName()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                // Pairs of a menu handler and the resource key of the text it must show in the
                // status line.
                string[][] items = {
                    new[] { "KeyboardMenuItem_Click", "KeyboardHelp" },
                    new[] { "VisualImportInstructionsMenuItem_Click", "visualImport" },
                    new[] { "DisplayBasicInstructionsToolStripMenuItem_Click", "InitialHelp" } };
                foreach (string[] item in items)
                {
                    Ui.Call(form, item[0], null, EventArgs.Empty);
                    Assert.Equal(Ui.Words(Ui.Res(item[1])), Ui.Status(form));
                    // each line fits the label's width, and the label is tall enough for all of them
                    Control label = Ui.Get<Control>(form, "StatusMessageControl");
                    string[] lines = label.Text.Split('\n');
                    // The measured width of each line is at most the label's maximum width.
                    Assert.All(lines, line => Assert.InRange(TextRenderer.MeasureText(line, label.Font).Width, 0, label.MaximumSize.Width));
                    Assert.True(label.Height >= lines.Length * label.Font.Height, item[0] + ": " + label.Height + " < " + lines.Length + " x " + label.Font.Height);
                }
                // a hint explained after the help, then the next hint, leaves nothing of either text on screen
                Control status = Ui.Get<Control>(form, "StatusMessageControl");
                // The screen area the label covers while it shows the help, kept so it can be
                // looked at after the hints.
                Rectangle old = status.RectangleToScreen(status.ClientRectangle);
                Ui.Paste(form, SolveTests.EveryLevel);
                foreach (string handler in new[] { "MediumHintButton_Click", "ExplainToolStripButton_Click", "EasyHintButtonClick" })
                {
                    Ui.Call(form, handler, null, EventArgs.Empty);
                    // Pumps messages after each handler, so the label is repainted before the next
                    // handler runs and before the screen is copied.
                    Application.DoEvents();
                }
                using (Bitmap shot = new Bitmap(old.Width, old.Height))
                {
                    using (Graphics g = Graphics.FromImage(shot))
                        g.CopyFromScreen(old.Location, Point.Empty, old.Size);
                    // Counts the pixels of the area that have exactly the label's text colour; any
                    // such pixel would be text still on screen.
                    Assert.Equal(0, Enumerable.Range(0, old.Width * old.Height).Count(i => shot.GetPixel(i % old.Width, i / old.Width).ToArgb() == status.ForeColor.ToArgb()));
                }
                string[] shown = null;
                InDialog(d =>
                {
                    // Reads the two labels and closes the dialog so that the About handler
                    // returns.
                    shown = new[] { Ui.Get<Label>(d, "labelProductName").Text, Ui.Get<Label>(d, "labelVersion").Text };
                    d.Close();
                }, () => Ui.Call(form, "AboutToolStripMenuItem_Click", null, EventArgs.Empty));
                // The version line is "Version " followed by the version of MainForm's assembly.
                Assert.Equal(new[] { Ui.Res("nameApp"), "Version " + typeof(MainForm).Assembly.GetName().Version }, shown);
                Ui.Close();
            });
        }
    }
}
