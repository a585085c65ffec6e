/*
 * Handles the main form's file, clipboard and hint-related commands: showing and explaining hints,
 * stepping through automatic singles, saving and loading games, loading a random stored puzzle,
 * and copying or pasting a board. OpenFile and WriteGameToFile use one binary layout, so their
 * read and write sequences must stay in the same order. QueryAndSaveGame and QueryAndAutoSaveGame
 * come before commands that would discard a changed game; they use GameSavedStatus to decide
 * whether to ask the user. The m_CurrentHint array caches one Hint per HintSelection level, and
 * the explain, save and open paths all share it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;
using System.Security;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using ImageProcessing;
using Point = System.Drawing.Point;
using Resources = CyviRo.CyviRo;
using Screen = System.Windows.Forms.Screen;
using Timer = System.Timers.Timer;

namespace CyviRo
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Acts only when a hint level has been chosen, that level's cached Hint exists, and it
        /// holds at least one hint. It then fetches the hint numbered m_nHintToGet into the three
        /// hint cell lists and the explanation text, and draws them.
        /// </summary>
        private void ExplainToolStripButton_Click(object sender, EventArgs e)
        {
            if ((m_nCurrentHint >= 0) && (m_hs >= 0) && (m_hs <= HintAnalysis.HintSelection.Absurd) &&
                (m_CurrentHint[(int) m_hs] != null) && (m_CurrentHint[(int) m_hs].HintCount > 0))
            {
                // Erase previous because following leaves the once hinted boxes intact
                // so we have to erase the remaining pieces
                InvalidateAndClearNonHintCellLists();
                ClearHintSummary();
                ClearHintMessage();
                ClearStatusMessage();

                // The AlreadyExplained flag makes IncrementExplanations count each cached hint
                // list once, however often the button is clicked for it.
                if (! m_CurrentHint[(int) m_hs].AlreadyExplained)
                {
                    IncrementExplanations();
                    m_CurrentHint[(int) m_hs].AlreadyExplained = true;
                }

                // Get message information
                m_CurrentHint[(int) m_hs].GetHint(m_nHintToGet,
                                            out m_HintCellList1, out m_HintCellList2, out m_HintCellList3,
                                            out m_sExplanation);

                // Highlight the main cell, causing the redraw to jump to that location
                CurrentCell = m_HintCellList1[0];

                // Display the whole message
                DisplayHintMessage(m_sExplanation);

                // Invalidate the hint cell list to make them redraw the hint rectangles
                InvalidateHintCellLists();
            }
        // Runs whether or not a hint was shown, so focus moves to dummyButton after every click.
        dummyButton.Select();
        }

        /// <summary>
        /// The single button is a check button. Checking it starts a run of automatic singles and
        /// unchecking it stops the run. When the option is off, the click is undone and a red
        /// message is shown instead.
        /// </summary>
        private void SingleButton_Click(object sender, EventArgs e)
        {
            if (! m_Options.m_bAutoSinglesEnabled)
            {
                DisplayStatusMessage(Resources.infoAutoSinglesDisabled, Color.Red);
                singleButton.Checked = false;
            }
            else if (OkToRunAutoSingles())
            {
                if (singleButton.Checked)
                {
                    InvalidateAndClearCellLists();
                    // The board is repainted here so the cleared highlights disappear before the
                    // first single is visited.
                    this.Refresh();

                    m_AutoSingleCellList.Clear();
                    if (AddNewSingleCellsToList(ref m_AutoSingleCellList))
                    {
                        // A counter of -1 tells SetOneAutoSingle that no cell has been visited
                        // yet. Its first call therefore only moves to the first listed cell and
                        // enters nothing. The tick count starts two short of the interval.
                        m_nAutoSinglesCounter = -1;
                        m_nCurrentAutoSinglesTickInterval = m_nInitialAutoSinglesTickInterval;
                        m_nCurrentAutoSinglesTicks = m_nCurrentAutoSinglesTickInterval - 2;
                        AutoSinglesRunning = true;
                    }
                    else
                    {
                        DisplayStatusMessage(Resources.infoNoPlainSingles);
                        AutoSinglesRunning = false;
                    }
                }
                else
                {
                    AutoSinglesRunning = false;
                }
            }
            // All other controls stay disabled for as long as the run is active, and are enabled
            // again once it stops.
            SetEnableStateOfControls(! AutoSinglesRunning);
        }

        /// <summary>
        /// Write-only property that enables or disables the first 17 entries of countButtons
        /// together.
        /// </summary>
        private bool CountButtonsEnabled
        {
            set
            {
                for (int n = 0; n < 17; n++)
                    countButtons[n].Enabled = value;
            }
        }

        /// <summary>
        /// When enabling, undo and redo are not simply switched on. UpdateActionButtons decides
        /// their state from the game's action lists. When disabling, both are turned off outright.
        /// </summary>
        private void SetEnableStateOfControls(bool bEnable)
        {
            newToolStripButton.Enabled = bEnable;
            if (! bEnable)
            {
                undoToolStripSplitButton.Enabled = bEnable;
                redoToolStripSplitButton.Enabled = bEnable;
            }
            else
                UpdateActionButtons();

            easyButton.Enabled = bEnable;
            mediumButton.Enabled = bEnable;
            hardButton.Enabled = bEnable;
            coloringButton.Enabled = bEnable;
            explainButton.Enabled = bEnable;
            // The hint buttons are made visible in both the enable and disable cases. Only their
            // Enabled state follows bEnable.
            easyButton.Visible = true;
            mediumButton.Visible = true;
            hardButton.Visible = true;
            coloringButton.Visible = true;
            explainButton.Visible = true;

            fileToolStripMenuItem.Enabled = bEnable;
            editToolStripMenuItem.Enabled = bEnable;
            optionsToolStripMenuItem.Enabled = bEnable;
            helpToolStripMenuItem.Enabled = bEnable;

            for (int n = 0; n < 5; n++)
                colorButtons[n].Enabled = bEnable;

            CountButtonsEnabled = bEnable;

            // Each of the 16 selection buttons stands for the value n + 1. It stays enabled only
            // while that value appears fewer than GameSize times. For example, in a 9-by-9 game,
            // once the digit 5 has been placed nine times its button is disabled even when bEnable
            // is true.
            for (int n = 0; n < 16; n++)
            {
                int nNumberCount = m_Game.GetNumberCount(n + 1);
                selectionButtons[n].Enabled = bEnable && (nNumberCount < Game.GameSize);
            }
        }

        /// <summary>
        /// Performs one step of an automatic singles run. It first enters the single in the current
        /// cell, if one has been visited. Then it moves to the next listed cell, or ends the run
        /// when the list is exhausted.
        /// </summary>
        private void SetOneAutoSingle()
        {
            if (m_nAutoSinglesCounter >= 0)
            {
                int element = 0;

                // Insert single into cell
                ASSERT(CurrentCell.IsValid);
                // The cell's effective candidate set holds exactly one element. That element is
                // turned into a key and passed through the normal keyboard editing path, so the
                // entry is handled like a typed value. If the edit is refused, the run stops.
                m_Game.GetEffectiveDisplayed(CurrentCell).GetFirstElement(ref element);
                Keys key = ElementToKey(element);
                if (! HandleCellEditing(key))
                    AutoSinglesRunning = false;

                // See if there are any new singles exposed by this
                // entry and add them to list
                AddNewSingleCellsToList(ref m_AutoSingleCellList);
            }

            // Update current cell
            m_nAutoSinglesCounter++;
            // Example: with three listed cells and no new singles, counters 0, 1 and 2 visit the
            // cells, and the call that reaches 3 ends the run.
            if (m_nAutoSinglesCounter < m_AutoSingleCellList.Count)
            {
                CurrentCell = m_AutoSingleCellList[m_nAutoSinglesCounter];
                Update();
            }
            else
            {
                CurrentCell = Cell.Null;
                AutoSinglesRunning = false;
                SetAutoSingleButtonColor(false);
                singleButton.Invalidate();
            }
            SetEnableStateOfControls(! AutoSinglesRunning);
        }

        /// <summary>
        /// Scans every cell from first to last and appends each unassigned cell whose effective
        /// candidates form a single, skipping any cell already in the list. It returns true only if
        /// at least one cell was appended, so cells already in the list do not count as new.
        /// </summary>
        private bool AddNewSingleCellsToList(ref CellList list)
        {
            bool bSinglesFound = false;
            for (Cell cell = Cell.First; cell <= Cell.Last; cell++)
                if (m_Game.GetEffectiveDisplayed(cell).IsSingle && ! m_Game.GetAssigned(cell) && ! list.Contains(cell))
                {
                    list.Add(cell);
                    bSinglesFound = true;
                }

            return bSinglesFound;
        }

        /// <summary>
        /// Maps a candidate index to the character at that position in Game.Digits and casts it to
        /// Keys. For digit characters this gives the digit key codes, because Keys.D1 through
        /// Keys.D9 share their values with the characters '1' through '9'.
        /// </summary>
        private Keys ElementToKey(int element)
        {
            return (Keys) Game.Digits()[element];
        }

        /// <summary>
        /// The inverse of ElementToKey. It returns -1 when the key's character is not in
        /// Game.Digits, because string.IndexOf returns -1 for a missing character.
        /// </summary>
        private int KeyToElement(Keys key)
        {
            return Game.Digits().IndexOf((char) key);
        }

        /// <summary>
        /// Returns false when the caller should abandon its action: either the user chose Cancel,
        /// or chose Yes and the save did not complete. Choosing No, or having no unsaved changes,
        /// returns true without writing anything.
        /// </summary>
        private bool QueryAndSaveGame(object sender, EventArgs e)
        {
            bool bResult = true;

            if (GameSavedStatus == GameSavedStatusType.Changed)
            {
                string sQuery;

                if (FileName == string.Empty)
                    sQuery = Resources.querySaveGameNoFilename;
                else
                {
                    sQuery = Resources.querySaveGameWithFileName;
                    sQuery = string.Format(sQuery, Path.GetFileName(FileName));
                }

                DialogResult result = MessageBox.Show(sQuery, Resources.nameApp,
                                                      MessageBoxButtons.YesNoCancel,
                                                      MessageBoxIcon.Question);
                if (result == DialogResult.Cancel)
                    bResult = false;
                else
                    if (result == DialogResult.Yes)
                    {
                        // The flag is cleared first so that a Save As dialog the user cancels
                        // leaves it false. In that case SaveFileHandler never writes, and the
                        // query reports failure.
                        gFileSaved = false;
                        SaveFileHandler(sender, e);
                        bResult = gFileSaved;
                        if (bResult)
                            GameSavedStatus = GameSavedStatusType.Saved;
                    }
            }
            return bResult;
        }

        /// <summary>
        /// Used when the form is closing. On Yes the game goes to a temporary file instead of the
        /// user's file, and the file's name is stored in preferences. Because bUserSave is false,
        /// the saved status, the window title and the save folder are left unchanged.
        /// </summary>
        private bool QueryAndAutoSaveGame(object sender, EventArgs e)
        {
            bool bResult = true;

            if (GameSavedStatus == GameSavedStatusType.Changed)
            {
                DialogResult result = MessageBox.Show(Resources.queryAutoSave, Resources.nameApp,
                                                      MessageBoxButtons.YesNoCancel,
                                                      MessageBoxIcon.Question);
                if (result == DialogResult.Cancel)
                    bResult = false;
                else
                    if (result == DialogResult.Yes)
                    {
                        string sFileName = MyGetTempFileName("C");
                        WriteGameToFile(sFileName, false);
                        Preferences.WriteAutoSaveFileName(sFileName);
                    }
            }
            return bResult;
        }

        /// <summary>
        /// A new game is a randomly chosen stored puzzle. Load17ToolStripMenuItem_Click asks about
        /// unsaved changes itself, so no prompt is needed here.
        /// </summary>
        private void NewDocumentHandler(object sender, EventArgs e)
        {
            // Open new document, do not prompt
            Load17ToolStripMenuItem_Click(sender, e);
        }

        private void OpenFileHandler(object sender, EventArgs e)
        {
            // Stops if the user cancels the save question. The dialog's file name is cleared so it
            // does not open on the previous selection.
            if (QueryAndSaveGame(sender, e))
            {
                openFileDialog1.FileName = string.Empty;
                openFileDialog1.Filter = GameFileFilter + "|" + AllFileFilter;
                openFileDialog1.DefaultExt = m_sFileExtension;
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                    OpenFile(openFileDialog1.FileName, true);
            }
        }

        /// <summary>
        /// Reads a game written by WriteGameToFile, field for field in the same order. The game
        /// order is read before InitializeForNewGame so the board is reset at the stored size. Any
        /// exception resets to an empty game and shows an error. The method returns false on that
        /// path, and also when the loaded definition is not valid.
        /// </summary>
        private bool OpenFile(string fileName, bool bUserOpen)
        {
            Program.DebugWriteLine("Entering openFile: " + fileName);
            bool result = true;

            FileStream fileToOpen = null;
            BinaryReader reader = null;

            try
            {
                fileToOpen = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                reader = new BinaryReader(fileToOpen);

                m_Game.ReadGameOrder(reader);
                InitializeForNewGame(true, true);
                Update();

                m_Game.ReadGame(reader);
                m_nSolutions = reader.ReadInt32();
                StatusMessageControl.BackColor = Color.FromArgb(reader.ReadInt32());
                StatusMessageControl.ForeColor = Color.FromArgb(reader.ReadInt32());
                StatusMessageControl.Text = reader.ReadString();
                HintSummaryControl.Text = reader.ReadString();
                HintMessageControl.Text = reader.ReadString();
                m_Hint.Read(reader);
                m_nCurrentHint = reader.ReadInt32();

                // The number of stored hint slots depends on the file version. Versions after 23
                // store one slot per hint level, version 23 stores three, and earlier versions
                // store none. Slots that are not read are set to null.
                int nCount;
                if (Game.FileReadVersion > 23)
                    nCount = m_CurrentHint.Length;
                else
                    if (Game.FileReadVersion == 23)
                        nCount = 3;
                    else
                        nCount = 0;

                for (int n = 0; n < m_CurrentHint.Length; n++)
                    if ((n < nCount) && reader.ReadBoolean())
                    {
                        m_CurrentHint[n] = new Hint();
                        m_CurrentHint[n].Read(reader);
                    }
                    else
                        m_CurrentHint[n] = null;

                if (m_HintCellList1 == null)
                    m_HintCellList1 = new CellList();

                if (m_HintCellList2 == null)
                    m_HintCellList2 = new CellList();

                if (m_HintCellList3 == null)
                    m_HintCellList3 = new CellList();

                m_HintCellList1.Read(reader);
                m_HintCellList2.Read(reader);
                // Only files of version 12 or later contain the third hint cell list. For older
                // files, that list keeps whatever it already held.
                if (Game.FileReadVersion >= 12)
                    m_HintCellList3.Read(reader);

                m_sExplanation = reader.ReadString();
                m_bExplanationDisplayed = reader.ReadBoolean();

                // Only a file opened by the user becomes the current file name and appears in the
                // title. A version note is added to the title when the file was written in a
                // different format version from the current one.
                if (bUserOpen)
                {
                    FileName = fileName;
                    Text = Resources.nameApp + " - " + Path.GetFileName(FileName);
                    if (Game.m_nReadFileVersion != Game.m_nWriteFileVersion)
                        Text += string.Format(" (version {0})", Game.m_nReadFileVersion);
                }

                UpdateActionButtons();
                UpdateStatsDisplay();
                if (m_bExplanationDisplayed)
                    DisplayHintMessage(m_sExplanation);
                Invalidate();
                // The timer runs only for a valid puzzle that is not yet complete. In that case
                // the restart count is set to 1.
                DefinedGameValid = ExamineGameDefinition(false);
                if (DefinedGameValid && !m_Game.GameComplete)
                {
                    TimerStart();
                    m_Game.Restarts = 1;
                }
                else
                {
                    TimerStop();
                }

                if (! DefinedGameValid)
                    result = false;
            }
            catch (Exception)
            {
                InitializeForNewGame(false, true);

                DisplayStatusMessage(Resources.errorInvalidFile, Color.Red);

                result = false;
            }
            finally
            {
                if (reader != null)
                    reader.Close();

                if (fileToOpen != null)
                    fileToOpen.Close();
            }

            // This runs after both success and failure. A user open counts as saved. Any other
            // load counts as changed, so QueryAndSaveGame and QueryAndAutoSaveGame will still
            // offer to save it.
            if (bUserOpen)
            {
                GameSavedStatus = GameSavedStatusType.Saved;
            }
            else
            {
                GameSavedStatus = GameSavedStatusType.Changed;
            }

            Program.DebugWriteLine("Exiting openFile: " + fileName);
            return result;
        }

        /// <summary>
        /// Picks a random fixed-length record from the stored puzzle file and loads it as the given
        /// cells of a new game. It then solves the game and starts the timer. If the file cannot be
        /// read, the application closes.
        /// </summary>
        private void Load17ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool bReturn = true;

            int nSudoku17Count = 0;
            int nNumbersInCells = 0;

            FileStream fileToOpen = null;
            StreamReader reader = null;
            string sOpen = string.Empty;

            if (! QueryAndSaveGame(sender, e))
                return;

            InitializeForNewGame(true, true);
            Invalidate();
            Update();

            // Load the existing puzzles with 17 cells
            // Each puzzle takes 83 bytes
            FileInfo fileInfo = new FileInfo(sudoku17Name);
            // Integer division ignores any trailing partial record. random.Next(count) then picks
            // a record index from 0 to count - 1.
            int count = fileInfo.Exists ? (int) fileInfo.Length/83 : 0;

            nSudoku17Count = random.Next(count);

            Game.GameOrder = 3;

            if (Game.GameOrder == 4)
            {
                InitializeForNewGame(true, true);
                return;
            }

            InitializeForNewGame(false, true);

            try
            {
                fileToOpen = new FileStream(sudoku17Name, FileMode.Open, FileAccess.Read);
                // Records have a fixed length, so record k starts at byte 83 * k. Only the first
                // line from that offset is read.
                fileToOpen.Seek(83*nSudoku17Count, SeekOrigin.Begin);

                reader = new StreamReader(fileToOpen, Encoding.ASCII);

                sOpen = reader.ReadLine();

                GameSavedStatus = GameSavedStatusType.Changed;
            }
            catch
            {
                MessageBox.Show("Helpful Sudoku is incorrectly installed.", string.Empty, MessageBoxButtons.OK);
                Close();
                Application.Exit();
                bReturn = false;
            }
            finally
            {
                if (reader != null)
                    reader.Close();

                if (fileToOpen != null)
                    fileToOpen.Close();
            }
            // The line must hold exactly GameSize squared characters, which is 81 for order 3, in
            // row-major order. The characters '1' to '9' become given, assigned cells, and '0'
            // leaves a cell empty. Any other character resets the board and marks the load as
            // failed, although the loop continues to the end.
            if (bReturn && (sOpen.Length == Game.GameSize*Game.GameSize))
            {
                int n = 0;
                for (Cell cell = Cell.First; cell <= Cell.Last; cell++)
                {
                    int m = sOpen[n] - '0';
                    if ((m >= 1) && (m <= 9))
                    {
                        m_Game.SetBoard(cell, m);
                        m_Game.SetAssigned(cell, true);
                        m_Game.SetGame(cell, true);
                        nNumbersInCells++;
                    }
                    else
                        if (m != 0)
                        {
                            // An invalid character has been read.
                            InitializeForNewGame(false, true);
                            bReturn = false;
                        }
                    n++;
                }
            }
            else
                bReturn = false;

            // The restart copy is taken before solving, so a restart returns to the bare puzzle.
            // The game then gets no file name and is marked unchanged.
            if (bReturn)
            {
                // Have just read a valid game definition
                m_Game.SetRestartCopy();

                // Now attempt to solve the game as hard as possible
                SolveGame(m_Game, false);
                FileName = string.Empty;
                Text = Resources.nameApp;
                m_Game.Changed = false;

                UpdateBoard();
                Invalidate();
                TimerStart();
                ClearStatusMessageExceptType((int)Game.eStatusMessageType.INITIAL_HELP);
            }
            else
            {
                // Bad game definition, so clear the board
                InitializeForNewGame(false, true);
            }
            Invalidate();
        }

        private void SaveFileHandler(object sender, EventArgs e)
        {
            // Nothing is written when no save is needed. A name with no directory or no file part
            // goes through Save As so the user can choose a location.
            if (GameSavedStatus != GameSavedStatusType.NotNeeded)
            {
                if ((FileName == null) || (FileName == string.Empty) ||
                    (Path.GetDirectoryName(FileName) == null) ||
                    (Path.GetDirectoryName(FileName) == string.Empty) ||
                    (Path.GetFileName(FileName) == string.Empty))
                    SaveAsFileHandler(sender, e);
                else
                {
                    WriteGameToFile(FileName, true);
                    // WriteGameToFile handles its own errors and sets the status to Saved only on
                    // success, so this flag reports whether the write actually succeeded.
                    gFileSaved = GameSavedStatus == GameSavedStatusType.Saved;
                }
            }
        }

        /// <summary>
        /// Writes the game in the binary layout that OpenFile reads. bUserSave separates a user
        /// save from a temporary autosave. Only a user save marks the game saved, updates the
        /// title, and records the save folder. Any failure is reported as a red status message and
        /// is not passed to the caller.
        /// </summary>
        private void WriteGameToFile(string fileName, bool bUserSave)
        {
            if (fileName == null)
                return;

            if (GameSavedStatus == GameSavedStatusType.NotNeeded)
                return;

            FileStream fileToSave = null;
            BinaryWriter writer = null;

            try
            {
                string sSaveFilePath = Path.GetDirectoryName(fileName);
                // A name with no directory is placed in the preferred save folder, with a single
                // backslash between the two. For example, folder "D:\Games\" and name "\a.sud"
                // become "D:\Games\a.sud".
                if ((sSaveFilePath == null) || (sSaveFilePath == string.Empty))
                {
                    // Prepend the user's default save folder
                    sSaveFilePath = Preferences.ReadSaveFolder();
                    if (sSaveFilePath[sSaveFilePath.Length - 1] == '\\')
                        sSaveFilePath = sSaveFilePath.Substring(0, sSaveFilePath.Length - 1);

                    if (fileName[0] == '\\')
                        fileName = fileName.Substring(1);

                    fileName = sSaveFilePath + "\\" + fileName;
                }

                // Create the file.
                try
                {
                    // FileMode.Create replaces any existing file. The exceptions rethrown from
                    // this block are caught by the outer catch, which shows the general
                    // cannot-write message.
                    fileToSave = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                }
                catch (SecurityException e)
                {
                    throw new Exception("You lack permission to write to this file.");
                }
                catch (UnauthorizedAccessException e)
                {
                    throw new Exception("The file is read only.");
                }
                catch (Exception e)
                {
                    throw;
                }

                writer = new BinaryWriter(fileToSave);

                // Save the game definition.
                m_Game.WriteGame(writer, bUserSave);
                writer.Write(m_nSolutions);
                writer.Write(StatusMessageControl.BackColor.ToArgb());
                writer.Write(StatusMessageControl.ForeColor.ToArgb());
                writer.Write(StatusMessageControl.Text);
                writer.Write(HintSummaryControl.Text);
                writer.Write(HintMessageControl.Text);
                m_Hint.Write(writer);
                writer.Write(m_nCurrentHint);

                // Each hint slot is preceded by a bool saying whether it is present, so null slots
                // take only one byte and OpenFile can skip them.
                for (int n = 0; n < m_CurrentHint.Length; n++)
                {
                    bool bNotNull = m_CurrentHint[n] != null;
                    writer.Write(bNotNull);
                    if (bNotNull)
                        m_CurrentHint[n].Write(writer);
                }
                m_HintCellList1.Write(writer);
                m_HintCellList2.Write(writer);
                m_HintCellList3.Write(writer);

                // BinaryWriter.Write(string) does not accept null, so a missing explanation is
                // stored as an empty string.
                if (m_sExplanation == null)
                    m_sExplanation = string.Empty;

                writer.Write(m_sExplanation);
                writer.Write(m_bExplanationDisplayed);

                if (bUserSave)
                {
                    GameSavedStatus = GameSavedStatusType.Saved;
                }

                // Change the title bar to indicate that the current file is saved.
                if (bUserSave)
                {
                    m_Game.Changed = false;
                    Text = Resources.nameApp + " - " + Path.GetFileName(fileName);
                }
            }
            catch (Exception)
            {
                string sMessage = string.Format(Resources.errorCanNotWriteFile, Path.GetFileName(fileName));
                DisplayStatusMessage(sMessage, Color.Red);
            }
            finally
            {
                if (writer != null)
                    writer.Close();

                if (fileToSave != null)
                    fileToSave.Close();
            }
            // This runs after the try block, so the directory of the attempted file is recorded
            // even when the write failed.
            if (bUserSave)
                Preferences.WriteSaveFolder(Path.GetDirectoryName(fileName));
        }

        private void SaveAsFileHandler(object sender, EventArgs e)
        {
            // SaveFileHandler is called only after the dialog returns OK and FileName has been
            // updated. Because FileName is then a full path, it writes directly instead of coming
            // back here.
            if ((GameSavedStatus != GameSavedStatusType.NotNeeded) && GetFileToWrite())
                SaveFileHandler(sender, e);
        }

        private void ClearUndoRedoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The default button is No, so pressing Enter does not clear the action lists.
            if (MessageBox.Show(Resources.queryClearActionLists, Resources.nameApp,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                ClearActions();
        }

        /// <summary>
        /// Clears the game's undo and redo lists and refreshes the undo and redo buttons to match.
        /// </summary>
        public void ClearActions()
        {
            m_Game.ClearActionLists();
            UpdateActionButtons();
        }

        /// <summary>
        /// Opens the save dialog in the preferred save folder with the current name filled in.
        /// FileName changes only when the user confirms, and the return value says whether they
        /// did.
        /// </summary>
        private bool GetFileToWrite()
        {
            saveFileDialog1.DefaultExt = m_sFileExtension;
            saveFileDialog1.FileName = FileName;
            saveFileDialog1.Filter = GameFileFilter;
            saveFileDialog1.InitialDirectory = Preferences.ReadSaveFolder();

            bool bResult;
            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                bResult = false;
            else
            {
                FileName = saveFileDialog1.FileName;
                bResult = true;
            }
            return bResult;
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Choosing Cancel in the autosave question keeps the form open.
            if (! QueryAndAutoSaveGame(sender, e))
            {
                e.Cancel = true;
                return;
            }

            // Delete the temporary save file.
            try
            {
                if ((m_sTempSaveFileName != null) && (m_sTempSaveFileName.Length > 0))
                    File.Delete(m_sTempSaveFileName);
            }
            catch (Exception)
            {
            }
            Preferences.DeleteTempSaveFileName();
        }

        public string FileName
        {
            get { return m_sFileName; }
            set { m_sFileName = value; }
        }

        /// <summary>
        /// Builds an entry in the file dialog's "description|pattern" form for the game file
        /// extension. OpenFileHandler joins it to AllFileFilter with "|" to offer two choices.
        /// </summary>
        private string GameFileFilter
        {
            get { return Resources.nameFileType + " (*" + m_sFileExtension + ")|*" + m_sFileExtension; }
        }

        private string AllFileFilter
        {
            get { return Resources.nameAllFiles + " (*.*)|*.*"; }
        }

        /// <summary>
        /// Loads the hint list for level hs into m_Hint, computing it only when that level has no
        /// cached Hint. Old hint highlights are invalidated and cleared first. The wait cursor
        /// shows while a hint list may be computed.
        /// </summary>
        private void UpdateHintAndInvalidate(HintAnalysis.HintSelection hs)
        {
            // Make the mouse cursor a wait cursor and prepare to restore the old one.
            Cursor cursor = Cursor;
            Cursor = Cursors.WaitCursor;

            InvalidateAndClearCellList(m_HintCellList1);
            InvalidateAndClearCellList(m_HintCellList2);
            InvalidateAndClearCellList(m_HintCellList3);
            m_PreviousHintCellList.Clear();

            // A new hint list, or another level's, starts at its first hint.
            if (m_CurrentHint[(int) hs] == null || hs != m_hs)
                m_nCurrentHint = -1;
            if (m_CurrentHint[(int) hs] != null)
                m_Hint = new Hint(m_CurrentHint[(int) hs]);
            else
            {
                // The analysis runs on a copy with the user's notes intersected into the
                // candidates, so the hints reflect those notes without changing m_Game.
                Game game = new Game(m_Game);
                game.IntersectBoard(m_Game.NotesMatrix);  // This will update the notes prior to solving
                bool bSuccess = m_HintAnalysis.GetHints(hs, game, ref m_Hint);

                // The result is cached even when no hint was found, so asking for the same level
                // again does not repeat the analysis. Only a successful search increments the hint
                // count.
                m_CurrentHint[(int) hs] = new Hint(m_Hint);

                if (bSuccess)
                    IncrementHints();
            }
            m_hs = hs;

            m_HintCellList1.Clear();
            m_HintCellList2.Clear();
            m_HintCellList3.Clear();

            SetHintCountMessage(true, hs);

            Cursor = cursor;
        }

        public void SetHintCountMessage(bool bInsertType, HintAnalysis.HintSelection hs)
        {
            // Shows a summary only when the hint list is empty. With bInsertType set, the level
            // name fills the message's placeholder. For example, Hard inserts "hard ".
            if (m_Hint.HintCount == 0)
            {
                string sType = string.Empty;
                if (bInsertType)
                {
                    switch (hs)
                    {
                        case HintAnalysis.HintSelection.Easy:
                            sType = "easy ";
                            break;
                        case HintAnalysis.HintSelection.Medium:
                            sType = "medium ";
                            break;
                        case HintAnalysis.HintSelection.Hard:
                            sType = "hard ";
                            break;
                        case HintAnalysis.HintSelection.Absurd:
                            sType = "absurd ";
                            break;
                    }
                }

                string sHintCount = string.Format(Resources.infoNoHint, sType);
                DisplayHintSummary(sHintCount);
            }
        }

        /// <summary>
        /// Places two forms of the board on the clipboard: an image of the board area and a text
        /// version. The image is copied from the screen pixels at the board rectangle, found by
        /// converting the client area to screen coordinates and adding the board offset. The text
        /// layout is chosen by m_nCopyFormat, and unknown values use format 2.
        /// </summary>
        private void CopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Size size = m_BoardRect.Size;
            Rectangle clientRectangle = RectangleToScreen(ClientRectangle);
            clientRectangle.X += m_BoardRect.X;
            clientRectangle.Y += m_BoardRect.Y;

            Bitmap boardBitmap = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(boardBitmap);
            g.CopyFromScreen(clientRectangle.X, clientRectangle.Y, 0, 0, size, CopyPixelOperation.SourceCopy);
            g.Dispose();
            DataObject data = new DataObject();
            data.SetImage(boardBitmap);

            string sCopy = string.Empty;
            switch (m_Options.m_nCopyFormat)
            {
                case 0:
                    sCopy = CreateFormat0();
                    break;
                case 1:
                    sCopy = CreateFormat1();
                    break;
                case 2:
                    sCopy = CreateFormat2();
                    break;
                case 3:
                    sCopy = CreateFormat3();
                    break;
                case 4:
                    sCopy = CreateFormat4();
                    break;
                case 5:
                    sCopy = CreateFormat5();
                    break;
                default:
                    sCopy = CreateFormat2();
                    break;
            }

            data.SetData(sCopy);
            try
            {
                Clipboard.Clear();
                // Passing true keeps the data on the clipboard after the application exits.
                // Clipboard access can throw when another process holds it, so failures are
                // reported in a message box.
                Clipboard.SetDataObject(data, true);
            }
            catch (Exception)
            {
                MessageBox.Show(Resources.errorCannotAccessClipboard);
            }
        }

        /// <summary>
        /// Writes every cell in row-major order on a single line. Assigned cells show their digit
        /// and all others show '.'. A 9-by-9 board gives 81 characters with no line break.
        /// </summary>
        private string CreateFormat0()
        {
            string sCopy = string.Empty;
            char value = 'x';
            for (int row = 0; row < Game.GameSize; row++)
            {
                for (int col = 0; col < Game.GameSize; col++)
                {
                    Cell sudokuCell = new Cell(row, col);

                    if (m_Game.GetAssigned(sudokuCell))
                        m_Game.GetBoard(sudokuCell).GetSingleElement(ref value);
                    else
                        value = '.';
                    sCopy += value.ToString();
                }
            }
            return sCopy;
        }

        /// <summary>
        /// Same cells as format 0, but each row ends with CRLF, so a 9-by-9 board gives nine lines
        /// of nine characters.
        /// </summary>
        private string CreateFormat1()
        {
            string sCopy = string.Empty;
            char value = 'x';
            for (int row = 0; row < Game.GameSize; row++)
            {
                for (int col = 0; col < Game.GameSize; col++)
                {
                    Cell sudokuCell = new Cell(row, col);

                    if (m_Game.GetAssigned(sudokuCell))
                        m_Game.GetBoard(sudokuCell).GetSingleElement(ref value);
                    else
                        value = '.';
                    sCopy += value.ToString();
                }
                sCopy += "\r\n";
            }
            return sCopy;
        }

        /// <summary>
        /// Writes rows with "|" between boxes, and separator lines such as "---+---+---" between
        /// box rows, with no outer border. Each dash run is GameOrder characters cut from a
        /// four-dash string, which allows orders up to 4.
        /// </summary>
        private string CreateFormat2()
        {
            string sCopy = string.Empty;
            string sHorizontal = "----";
            string sSeperator = string.Empty;
            char value = 'x';
            for (int box = 0; box < Game.GameOrder; box++)
            {
                if (box != 0)
                    sSeperator += "+";
                sSeperator += sHorizontal.Substring(0, Game.GameOrder);
            }
            sSeperator += "\r\n";

            for (int row = 0; row < Game.GameSize; row++)
            {
                for (int col = 0; col < Game.GameSize; col++)
                {
                    Cell sudokuCell = new Cell(row, col);

                    if (m_Game.GetAssigned(sudokuCell))
                        m_Game.GetBoard(sudokuCell).GetSingleElement(ref value);
                    else
                        value = '.';
                    sCopy += value.ToString();

                    // A bar follows the last column of each box except the final one. For order 3,
                    // bars come after columns 2 and 5, giving "12.|...|..3".
                    if (((col < Game.GameSize - 1) && ((col + 1)%Game.GameOrder == 0)))
                        sCopy += "|";
                }
                sCopy += "\r\n";

                if (((row < Game.GameSize - 1) && ((row + 1)%Game.GameOrder == 0)))
                    sCopy += sSeperator;
            }
            return sCopy;
        }

        /// <summary>
        /// Like format 2 but framed. Every box row starts with a line such as "+---+---+---+",
        /// every row starts and ends with "|", and the closing separator is added after the last
        /// row.
        /// </summary>
        private string CreateFormat3()
        {
            string sCopy = string.Empty;
            string sHorizontal = "----";
            string sSeperator = string.Empty;
            char value = 'x';
            for (int box = 0; box < Game.GameOrder; box++)
            {
                sSeperator += "+";
                sSeperator += sHorizontal.Substring(0, Game.GameOrder);
            }
            sSeperator += "+\r\n";

            for (int row = 0; row < Game.GameSize; row++)
            {
                if (row%Game.GameOrder == 0)
                    sCopy += sSeperator;

                for (int col = 0; col < Game.GameSize; col++)
                {
                    if (col%Game.GameOrder == 0)
                        sCopy += "|";

                    Cell sudokuCell = new Cell(row, col);

                    if (m_Game.GetAssigned(sudokuCell))
                        m_Game.GetBoard(sudokuCell).GetSingleElement(ref value);
                    else
                        value = '.';
                    sCopy += value.ToString();
                }
                sCopy += "|\r\n";
            }

            sCopy += sSeperator;
            return sCopy;
        }

        /// <summary>
        /// A framed layout with a space after each cell and after each "|". For order 3, each box
        /// takes "| " plus three two-character cells, which is eight characters. That is why the
        /// separator uses 2 * GameOrder + 1 dashes, giving "+-------+-------+-------+".
        /// </summary>
        private string CreateFormat4()
        {
            string sCopy = string.Empty;
            string sHorizontal = "---------";
            string sSeperator = string.Empty;
            char value = 'x';
            for (int box = 0; box < Game.GameOrder; box++)
            {
                sSeperator += "+";
                sSeperator += sHorizontal.Substring(0, 2*Game.GameOrder + 1);
            }
            sSeperator += "+\r\n";

            for (int row = 0; row < Game.GameSize; row++)
            {
                if (row%Game.GameOrder == 0)
                    sCopy += sSeperator;

                for (int col = 0; col < Game.GameSize; col++)
                {
                    if (col%Game.GameOrder == 0)
                        sCopy += "| ";

                    Cell sudokuCell = new Cell(row, col);

                    if (m_Game.GetAssigned(sudokuCell))
                        m_Game.GetBoard(sudokuCell).GetSingleElement(ref value);
                    else
                        value = '.';
                    sCopy += value.ToString();

                    sCopy += " ";
                }
                sCopy += "|\r\n";
            }

            sCopy += sSeperator;
            return sCopy;
        }

        /// <summary>
        /// Writes a candidate grid showing the full displayed set of every cell, with each cell
        /// padded to one more than the largest set size. The outer border has '*' corners, and "|"
        /// lines separate box rows.
        /// </summary>
        private string CreateFormat5()
        {
            string sLine = string.Empty;
            string sHorizontal = string.Empty;
            string sVertical = string.Empty;
            string sFill = string.Empty;

            int n = 1;
            for (Cell cell = Cell.First; cell <= Cell.Last; cell++)
                n = Math.Max(n, m_Game.GetBoard(cell).Size);

            // Each box holds GameOrder cells of n + 1 characters plus a leading space. For
            // example, with order 3 and a largest set of 3, a box is 1 + 3 * 4 = 13 characters
            // wide.
            int tripleWidth = 1 + Game.GameOrder*(1 + n);
            for (int i = 0; i < tripleWidth; i++)
                sFill += "-";

            sHorizontal = "*";
            sVertical = "|";
            for (int box = 0; box < Game.GameOrder; box++)
            {
                sHorizontal += sFill;
                sVertical += sFill;
                if (box != Game.GameOrder - 1)
                {
                    sHorizontal += "-";
                    sVertical += "|";
                    }
            }
            sHorizontal += "*\r\n";
            sVertical += "|\r\n";

            sLine = sHorizontal;
            for (int row = 0; row < Game.GameSize; row++)
            {
                // The divider goes before the first row of each box row after the first. The row
                // limits keep it away from the top and bottom borders, where sHorizontal is used.
                if ((row > 0) && (row < Game.GameSize - 1) && (row%Game.GameOrder == 0))
                    sLine += sVertical;

                for (int col = 0; col < Game.GameSize; col++)
                {
                    if (col%Game.GameOrder == 0)
                        sLine += "| ";

                    Cell sudokuCell = new Cell(row, col);
                    
                    // Takes the text of the displayed set, removes every comma, and then drops its
                    // first and last characters, leaving only the listed elements.
                    String sValue = m_Game.GetDisplayed(sudokuCell).ToString();
                    sValue = sValue.Replace(",", string.Empty);
                    sValue = sValue.Substring(1, sValue.Length - 2);
                    sLine += sValue;

                    // Pads the cell to n + 1 characters. For example, with n = 3, the
                    // two-character value "17" gets two spaces.
                    for (int j = sValue.Length; j <= n; j++)
                        sLine += " ";
                    }
                sLine += "|\r\n";
            }

            sLine += sHorizontal;

            return sLine;
        }

        /// <summary>
        /// Replaces the game with a puzzle taken from the clipboard. Text is tried first. If there
        /// is no text, or it is not accepted, a bitmap is analysed and its recognised text is
        /// pasted. The unsaved-changes question is asked before either attempt.
        /// </summary>
        private void PasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool bPaste = false;
            String sCopy = string.Empty;
            IDataObject data;
            try
            {
                data = Clipboard.GetDataObject();
            }
            catch (Exception)
            {
                MessageBox.Show(Resources.errorCannotAccessClipboard);
                return;
            }

            if (data == null)
            {
                return;
            }

            if (!QueryAndSaveGame(sender, e))
                return;

            if (data.GetDataPresent(DataFormats.Text))
            {
                sCopy = (string) (data.GetData(DataFormats.Text));
                sCopy = sCopy.Trim();
                // CRLF is first turned into LF and then every LF back into CRLF. This makes lone
                // LF line ends into CRLF without doubling existing CRLFs. A final CRLF is appended
                // and the text is uppercased before PasteText reads it.
                sCopy = sCopy.Replace("\r\n", "\n").Replace("\n", "\r\n");
                sCopy += '\x0D';
                sCopy += '\x0A';
                sCopy = sCopy.ToUpper();
                bPaste = PasteText(sCopy);
            }

            if (! bPaste && data.GetDataPresent(DataFormats.Bitmap))
            {
                string sStatus = "Analyzing the clipboard image...";

                DisplayStatusMessage(sStatus);
                UpdateStatusMessageNow();
                Bitmap clipboardBitmap = (Bitmap) (Clipboard.GetDataObject().GetData(DataFormats.Bitmap));

                ImageAnalysis imageAnalysis = new ImageAnalysis();
                Cursor cursor = Cursor;
                Cursor = Cursors.WaitCursor;
                // Recognize also outputs the binary image and the blobs it found, which are kept
                // in fields. m_bImagePasted records whether a binary image was produced, and no
                // blob is marked red at first.
                string sRecognized = imageAnalysis.Recognize(clipboardBitmap,
                                                             out m_binaryBitmap,
                                                             out blobs, out blobID);

                m_bImagePasted = m_binaryBitmap != null;
                m_nRedBlobID = -1;

                Cursor = cursor;
                if (m_DebugRecognition)
                {
                    CreatePastedWindow(clipboardBitmap);
                    CreateBinaryWindow(m_binaryBitmap);
                }

                if (m_DebugRecognition)
                {
                    string sDebugRecognition = string.Empty;
                    // For debugging, lists at most the first ten blobs with their ID, foreground
                    // or background kind, and pixel count.
                    int nCount = Math.Min(10, blobs.Count);
                    for (int n = 0; n < nCount; n++)
                    {
                        ImageAnalysis.Blob blob = (ImageAnalysis.Blob) (blobs[n]);

                        string s = blob.bForeground ? "  Foreground" : "  Background";
                        sDebugRecognition += "Blob[" + n.ToString() + "] " + blob.nID.ToString()
                                             + "  "
                                             + s
                                             + "  Area " + blob.pixels.Count.ToString()
                                             + "\n";
                    }
                    DisplayHintMessage(sDebugRecognition);
                }

                if (sRecognized != null)
                {
                    bPaste = PasteText(sRecognized);
                }

                InvalidateBoard();
                ClearStatusMessage();
                UpdateStatusMessageNow();
            }

            // A successful paste becomes the restart point before the board is updated. A valid
            // status leads to a full examination of the definition. An invalid status, or a board
            // that fails ValidateBoard, is reported. Any other status leaves the pasted board as
            // it is.
            if (bPaste)
            {
                m_Game.SetRestartCopy();
                Game.GameStatus gameStatus = m_Game.UpdateBoard();
                if (gameStatus == Game.GameStatus.eValid)
                {
                    DefinedGameValid = ExamineGameDefinition(true);
                }
                else
                    if ((gameStatus == Game.GameStatus.eInvalid) || !m_Game.ValidateBoard())
                    {
                        DisplayStatusMessage("Invalid puzzle - paste ignored", Color.Red);
                        bPaste = false;
                    }
            }
            else
            {
                DisplayStatusMessage("Unrecognized format - paste ignored", Color.Red);
                bPaste = false;
            }
        }
    }
}
