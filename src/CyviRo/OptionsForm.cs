/*
 * Lets the user edit a clone of the game options: the constructor shows the clone's check boxes
 * and places eight colour track bars, each scroll writes a blended colour straight into the clone,
 * and OK copies the remaining check boxes into it. Four parallel arrays and the OptionColor switch
 * share one index per colour. Changing the notes choice while actions exist sets a flag, and OK
 * clears the main form's actions only if that choice really differs from the main form's options.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyviRo
{
    // Options menu: edits a copy of the options. OK hands the copy back through Options,
    // Cancel leaves the caller's options untouched.
    public partial class OptionsForm : Form
    {
        private MainForm.Options m_Options;
        /// <summary>
        /// Index i of these four arrays and case i of OptionColor name the same colour, board at 0
        /// through background at 7, so any added colour must go into all five in the same order.
        /// </summary>
        private TrackBar[] m_ColorTrackBars;
        private Panel[] m_ColorPanels;
        private Color[] m_ColorMinimums;
        private Color[] m_ColorMaximums;
        /// <summary>
        /// Set once the user agrees to clear the actions and never reset, even if the check box is
        /// later put back; OkButton_Click handles that by comparing the choices.
        /// </summary>
        private bool m_bClearActions;

        public OptionsForm(ref MainForm.Options options)
        {
            InitializeComponent();
            // The form writes only to this clone; the options passed in are only read.
            m_Options = options.Clone();

            m_ColorTrackBars = new TrackBar[] {
                boardTrackBar, hint1TrackBar, hint2TrackBar, hint3TrackBar,
                conflictingTrackBar, illegalTrackBar, plainSingleTrackBar, backgroundTrackBar };
            m_ColorPanels = new Panel[] {
                boardPanel, hint1Panel, hint2Panel, hint3Panel,
                conflictingPanel, illegalPanel, plainSinglePanel, backgroundPanel };
            m_ColorMinimums = new Color[] {
                MainForm.m_BoardColorMinimum, MainForm.m_Hint1ColorMinimum, MainForm.m_Hint2ColorMinimum,
                MainForm.m_Hint3ColorMinimum, MainForm.m_ConflictingColorMinimum, MainForm.m_IllegalColorMinimum,
                MainForm.m_PlainSingleColorMinimum, MainForm.m_BackgroundColorMinimum };
            m_ColorMaximums = new Color[] {
                MainForm.m_BoardColorMaximum, MainForm.m_Hint1ColorMaximum, MainForm.m_Hint2ColorMaximum,
                MainForm.m_Hint3ColorMaximum, MainForm.m_ConflictingColorMaximum, MainForm.m_IllegalColorMaximum,
                MainForm.m_PlainSingleColorMaximum, MainForm.m_BackgroundColorMaximum };

            userAddsNotesCheckBox.Checked = m_Options.m_bUserAddsNotes;
            easiestHintFirstCheckBox.Checked = m_Options.m_bEasiestHintFirst;
            autoSinglesCheckBox.Checked = m_Options.m_bAutoSinglesEnabled;
            scriptFontCheckBox.Checked = m_Options.m_bUseScriptFontForUserEntry;
            warnOfIllegalMovesCheckBox.Checked = m_Options.m_bWarnOfIllegalMoves;
            SetColorTrackBars();
        }

        // The edited copy, read after OK
        public MainForm.Options Options
        {
            get { return m_Options; }
        }

        // The option colour that track bar i edits
        private ref Color OptionColor(int i)
        {
            // Any index other than 0 to 6 gives the background colour. Returning by ref lets
            // ColorTrackBar_Scroll assign into the clone's field.
            switch (i)
            {
                case 0: return ref m_Options.m_BoardColor;
                case 1: return ref m_Options.m_Hint1Color;
                case 2: return ref m_Options.m_Hint2Color;
                case 3: return ref m_Options.m_Hint3Color;
                case 4: return ref m_Options.m_ConflictingColor;
                case 5: return ref m_Options.m_IllegalColor;
                case 6: return ref m_Options.m_PlainSingleColor;
                default: return ref m_Options.m_BackgroundColor;
            }
        }

        // Linear blend from the colour's Minimum (track bar at its left end) to its Maximum
        private Color BlendedColor(int i, int value)
        {
            TrackBar trackBar = m_ColorTrackBars[i];
            // f runs from 0 at the track bar's Minimum to 1 at its Maximum. With a range of 0 to
            // 10, value 5 gives f = 0.5, and red components 200 and 255 give 200 + 0.5 × 55 =
            // 227.5, which Math.Round takes to 228; FromArgb with three arguments makes the colour
            // fully opaque.
            double f = (double)(value - trackBar.Minimum) / (trackBar.Maximum - trackBar.Minimum);
            Color min = m_ColorMinimums[i];
            Color max = m_ColorMaximums[i];
            return Color.FromArgb(
                (int)Math.Round(min.R + f * (max.R - min.R)),
                (int)Math.Round(min.G + f * (max.G - min.G)),
                (int)Math.Round(min.B + f * (max.B - min.B)));
        }

        // Puts each track bar at the position whose blend is nearest the option's colour
        private void SetColorTrackBars()
        {
            for (int i = 0; i < m_ColorTrackBars.Length; i++)
            {
                TrackBar trackBar = m_ColorTrackBars[i];
                Color color = OptionColor(i);
                int nearest = trackBar.Minimum;
                int nearestDistance = int.MaxValue;
                // Tries every position and keeps the one with the smallest squared RGB distance;
                // the strict less-than keeps the lowest position on ties. The largest distance, 3
                // × 255², fits easily in an int.
                for (int value = trackBar.Minimum; value <= trackBar.Maximum; value++)
                {
                    Color blend = BlendedColor(i, value);
                    int dR = blend.R - color.R;
                    int dG = blend.G - color.G;
                    int dB = blend.B - color.B;
                    int distance = dR * dR + dG * dG + dB * dB;
                    if (distance < nearestDistance)
                    {
                        nearest = value;
                        nearestDistance = distance;
                    }
                }
                trackBar.Value = nearest;
                // The panel shows the option's actual colour, not the chosen blend, so a stored
                // colour lying off the min–max line keeps its exact value until the user scrolls.
                m_ColorPanels[i].BackColor = color;
            }
        }

        private void ColorTrackBar_Scroll(object sender, EventArgs e)
        {
            // One handler serves every colour track bar; the sender's position in the array gives
            // the colour index.
            int i = Array.IndexOf(m_ColorTrackBars, sender);
            Color color = BlendedColor(i, m_ColorTrackBars[i].Value);
            OptionColor(i) = color;
            m_ColorPanels[i].BackColor = color;
            // the light notes colour follows the board colour
            m_Options.SetNotesNumberLightColor();
        }

        private void DefaultColorsButton_Click(object sender, EventArgs e)
        {
            m_Options.SetToColorDefaults();
            // Moves the track bars and panels to the restored defaults, which would otherwise
            // still show the old colours.
            SetColorTrackBars();
        }

        // Undo and redo set the notes choice back to what each action recorded, so changing it
        // while there are actions asks to clear them (on OK); No puts the check box back.
        private void UserAddsNotesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Also ends the re-entrant call raised when the No branch below resets Checked, so the
            // question is not asked twice.
            if (userAddsNotesCheckBox.Checked == m_Options.m_bUserAddsNotes)
                return;

            if (MainForm.MAINFORM.ActionListsAreNotEmpty())
            {
                if (MessageBox.Show(CyviRo.queryClearActionListsFromOptions, CyviRo.nameApp,
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                                    MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    m_bClearActions = true;
                }
                else
                {
                    userAddsNotesCheckBox.Checked = m_Options.m_bUserAddsNotes;
                    return;
                }
            }
            m_Options.m_bUserAddsNotes = userAddsNotesCheckBox.Checked;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // Only these four check boxes are read here; the notes choice and the colours were
            // written into the clone as they changed.
            m_Options.m_bEasiestHintFirst = easiestHintFirstCheckBox.Checked;
            m_Options.m_bAutoSinglesEnabled = autoSinglesCheckBox.Checked;
            m_Options.m_bUseScriptFontForUserEntry = scriptFontCheckBox.Checked;
            m_Options.m_bWarnOfIllegalMoves = warnOfIllegalMovesCheckBox.Checked;
            // Actions are cleared only when the accepted notes choice differs from the one the
            // main form currently uses, so switching it and back before OK clears nothing even
            // after Yes.
            if (m_bClearActions && m_Options.m_bUserAddsNotes != MainForm.m_Options.m_bUserAddsNotes)
                MainForm.MAINFORM.ClearActions();
        }
    }
}
