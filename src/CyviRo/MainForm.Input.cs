/*
 * Turns keyboard, mouse, menu, window and hint-button events into changes of the selected cell,
 * cell values, notes, cell colouring and hints, and keeps the repaint in step with them. Every
 * edit goes through a validation step and an Action that records the cell's old and new state
 * before it joins the undo list, which also clears the redo list. Redraws happen through the
 * Invalidate helpers, which only mark screen regions for repaint. Highlight lists for conflicts,
 * impossible values, illegal cells and hints are cleared together with their regions, so repaints
 * never show stale highlights. The current cell, the mouse-drag flag and the key-down flag are
 * shared by the handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CyviRo
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Split a line width into two parts that always add up to the whole width, with the larger
        /// part second; for a width of 5, Half1 is 2 and Half2 is 3.
        /// </summary>
        int ThinHalf1 { get { return m_nThinLineWidth / 2; } }
        int ThinHalf2 { get { return m_nThinLineWidth - ThinHalf1; } }
        int ThickHalf1 { get { return m_nThickLineWidth / 2; } }
        int ThickHalf2 { get { return m_nThickLineWidth - ThickHalf1; } }
        int BorderHalf1 { get { return m_nBorderLineWidth / 2; } }
        int BorderHalf2 { get { return m_nBorderLineWidth - BorderHalf1; } }
        /// <summary>
        /// Selecting a cell repaints the old and the new cell and the expanded-cell area, and
        /// moving from no valid selection to a valid one also clears the hint texts and the status
        /// message.
        /// </summary>
        public Cell CurrentCell
        {
            get
            {
                return m_CurrentCell;
            }
            set
            {
                Cell old = m_CurrentCell;
                // The expanded cell follows the selection, so its area is repainted whenever a
                // valid cell is left or entered.
                if (m_CurrentCell.IsValid || value.IsValid) InvalidateExpandedCell();
                if (m_CurrentCell.IsValid) InvalidateCell(m_CurrentCell);
                m_CurrentCell = value;
                if (m_CurrentCell.IsValid) InvalidateCell(m_CurrentCell);
                // Only the change from an invalid selection to a valid one clears the messages;
                // moving between two valid cells keeps them.
                if (!old.IsValid && m_CurrentCell.IsValid)
                {
                    ClearHintMessage();
                    ClearHintSummary();
                    ClearStatusMessage();
                }
            }

        }
        /// <summary>
        /// Empties the three hint highlight lists, repaints the cells they held, and clears the
        /// hint text.
        /// </summary>
        void InvalidateAndClearHintCellLists()
        {
            InvalidateAndClearCellList(m_HintCellList1);
            InvalidateAndClearCellList(m_HintCellList2);
            InvalidateAndClearCellList(m_HintCellList3);
            ClearHintMessage();
        }
        /// <summary>
        /// Empties the conflict, impossible and illegal highlight lists and repaints their cells,
        /// while any hint highlights stay.
        /// </summary>
        void InvalidateAndClearNonHintCellLists()
        {
            InvalidateAndClearCellList(m_ConflictingCellList);
            InvalidateAndClearCellList(m_ImpossibleCellList);
            InvalidateAndClearCellList(m_IllegalCellList);
        }
        /// <summary>
        /// The list is emptied before its regions are invalidated, so the repaint draws those cells
        /// with no highlight; the copy keeps the cells that still need invalidating.
        /// </summary>
        void InvalidateAndClearCellList(CellList cellList)
        {
            CellList clone = new CellList();
            for (int i = 0; i < cellList.Count; i++)
            {
                clone.Add(cellList[i]);
            }
            cellList.Clear();
            InvalidateCellList(clone);
        }
        void InvalidateHintCellLists()
        {
            InvalidateCellList(m_HintCellList1);
            InvalidateCellList(m_HintCellList2);
            InvalidateCellList(m_HintCellList3);
        }
        void InvalidateCellList(CellList cellList)
        {
            for (int i = 0; i < cellList.Count; i++)
            {
                InvalidateCell(cellList[i]);
            }
        }
        /// <summary>
        /// Repaints the cell's whole row, column and block, because a change in one cell can change
        /// what its peers show. Cell.Null is ignored without a message, and any other invalid cell
        /// trips the ASSERT.
        /// </summary>
        void InvalidateCellAndPeers(Cell cell)
        {
            if (cell.IsValid)
            {
                InvalidateRow(cell.Row);
                InvalidateColumn(cell.Col);
                InvalidateBlock(cell.Block);
            }
            else
            {
                if (cell != Cell.Null)
                    ASSERT(false);
            }
        }
        public void InvalidateRow(int row)
        {
            for (int c = 0; c < Game.GameSize; c++)
            {
                InvalidateCell(new Cell(row, c));
            }
        }
        public void InvalidateColumn(int column)
        {
            for (int r = 0; r < Game.GameSize; r++)
            {
                InvalidateCell(new Cell(r, column));
            }
        }
        /// <summary>
        /// Walks the GameSize positions inside the block and turns each into a board cell through
        /// BICell.
        /// </summary>
        public void InvalidateBlock(int block)
        {
            for (int bc = 0; bc < Game.GameSize; bc++)
            {
                BICell bic = new BICell(block, bc);
                InvalidateCell(bic.Cell);
            }
        }
        /// <summary>
        /// The cell rectangle is widened by a thin line width on each side so the grid lines around
        /// the cell are redrawn as well.
        /// </summary>
        public void InvalidateCell(Cell cell)
        {
            if (cell.IsValid)
            {
                Rectangle r = GetCellRect(cell);
                r.Inflate(m_nThinLineWidth, m_nThinLineWidth);
                this.Invalidate(r);
                // When the current cell is shown expanded, its enlarged rectangle is invalidated
                // too, widened by the thick line width.
                if (CellExpanded && cell == CurrentCell)
                {
                    r = m_expandedCellRect;
                    r.Inflate(m_nThickLineWidth, m_nThickLineWidth);
                    this.Invalidate(r);
                }
            }
            else
            {
                if (cell != Cell.Null)
                    ASSERT(false);
            }
        }
        public void InvalidateExpandedCell()
        {
            Rectangle r = m_expandedCellRect;
            r.Inflate(m_nThinLineWidth, m_nThinLineWidth);
            this.Invalidate(r);
        }
        /// <summary>
        /// Invalidates the board rectangle and, as a separate region, the expanded-cell rectangle.
        /// </summary>
        public void InvalidateBoard()
        {
            this.Invalidate(m_BoardRect);
            InvalidateExpandedCell();
        }
        /// <summary>
        /// Returning true marks the key as handled, so the arrow keys never reach the form's
        /// default key processing, even when no cell is selected.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys key)
        {
            // While several solutions are on display, Ctrl+Right shows the next one and Ctrl+Left
            // the previous one.
            if (m_bDisplayingMultipleSolutions)
            {
                if (key == (Keys.Control | Keys.Left) || key == (Keys.Control | Keys.Right))
                {
                    bool bForward = key == (Keys.Control | Keys.Right);
                    DisplayNextSolution(bForward);
                    return true;
                }

            }
            switch (key)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    if (CurrentCell.IsValid)
                    {
                        HandleCursorKeys(key);
                    }
                    return true;
            }
            return base.ProcessCmdKey(ref msg, key);
        }

        /// <summary>
        /// The first call after m_nCurrentSolutionDisplayed is -1 shows solution 0 in either
        /// direction. After that the index wraps around: with 3 solutions, going back from 0 gives
        /// (0 + 3 - 1) % 3 = 2.
        /// </summary>
        private void DisplayNextSolution(bool bForward)
        {
            DefiningGame = false;
            DefinedGameValid = true;
            if (m_nCurrentSolutionDisplayed == -1)
                m_nCurrentSolutionDisplayed = 0;
            else
            {
                if (bForward)
                {
                    m_nCurrentSolutionDisplayed = (m_nCurrentSolutionDisplayed + 1) % m_nSolutions;
                }
                else
                {
                    m_nCurrentSolutionDisplayed = (m_nCurrentSolutionDisplayed + m_nSolutions - 1) % m_nSolutions;
                }
            }
            SolveEntireGame(m_nCurrentSolutionDisplayed);
            // The index starts at 0, so one is added for the message the user sees.
            DisplayStatusMessage("Solution " + (m_nCurrentSolutionDisplayed + 1).ToString());
        }

        /// <summary>
        /// Handles Escape (reset messages and highlights and stop auto singles) and F2 (select the
        /// first cell) in any state. Other keys are handled only while auto singles is not running,
        /// and only once per press: m_bKeyDown stays set until KeyUp, so auto-repeat does not apply
        /// an edit twice.
        /// </summary>
        public void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // A modifier key pressed alone is ignored, so it does not set m_bKeyDown and block the
            // key that follows it.
            if ((e.KeyCode == Keys.ShiftKey) || (e.KeyCode == Keys.ControlKey) || (e.KeyCode == Keys.Menu)) return;

            if ((e.KeyCode == Keys.Escape) && e.Modifiers == 0)
            {
                ClearStatusMessage();
                ClearHintSummary();
                ClearHintMessage();
                InvalidateAndClearCellLists();
                AutoSinglesRunning = false;
                SetEnableStateOfControls(true);
                return;
            }

            if ((e.KeyCode == Keys.F2) && e.Modifiers == 0)
            {
                CurrentCell = Cell.First;
                InvalidateBoard();
                return;
            }

            if (!AutoSinglesRunning)
            {
                if (!m_bKeyDown)
                {
                    if (e.KeyCode != Keys.ShiftKey && e.KeyCode != Keys.ControlKey && e.KeyCode != Keys.Alt) m_bKeyDown = true;

                    if (CurrentCell.IsValid)
                    {
                        Keys eKey = e.KeyCode;
                        // Ctrl plus a value key toggles that value as a note in the current cell,
                        // and a key with no modifiers goes to cell editing.
                        if (!e.Shift && e.Control && !e.Alt)
                        {
                            int element = KeyToElement(eKey);
                            ToggleElement(CurrentCell, element);
                        }
                        else if (!e.Shift && !e.Control && !e.Alt)
                        {
                            HandleCellEditing(e.KeyCode);
                        }
                    }

                    // Ctrl+Z and Ctrl+Y undo or redo one action, and only when the matching list
                    // holds at least one action.
                    if (!e.Shift && e.Control && !e.Alt && e.KeyCode == Keys.Z && !AutoSinglesRunning)
                    {
                        if (m_Game.UndoActionListSize > 0)
                            UndoActions(1);
                        return;
                    }

                    if (!e.Shift && e.Control && !e.Alt && e.KeyCode == Keys.Y && !AutoSinglesRunning)
                    {
                        if (m_Game.RedoActionListSize > 0)
                            RedoActions(1);
                        return;
                    }
                }
            }
        } //MainForm_KeyDown()

        public bool ActionListsAreNotEmpty() { return m_Game.UndoActionListSize > 0 || m_Game.RedoActionListSize > 0; }

        public void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
            m_bKeyDown = false;
        }
        /// <summary>
        /// Applies a value or Delete/Space key to the current cell and returns true only when a
        /// value was accepted and stored. It returns false at once when no valid game is loaded and
        /// none is being defined.
        /// </summary>
        public bool HandleCellEditing(Keys key)
        {
            if (!DefinedGameValid && !DefiningGame) return false;

            bool bEditSuccessful = false;
            int element = -1;
            // make NumPad number keys work
            if ((int)key >= (int)Keys.NumPad1 && (int)key <= (int)Keys.NumPad9)
            {
                // The numpad digit keys are moved onto the main-row digit keys by their offset
                // from NumPad0, so NumPad5 becomes D5.
                key = (Keys)((int)key - (int)Keys.NumPad0 + (int)Keys.D0);
            }

            // Which keys count as values depends on the game order: 1 to 4 for order 2, 1 to 9 for
            // order 3, and the letters A to P for order 4. Any other key except Delete and Space
            // leaves the board unchanged.
            bool b4x4digit = Game.GameOrder == 2 && ((int)key >= (int)Keys.D1) && ((int)key <= (int)Keys.D4);
            bool b9x9digit = Game.GameOrder == 3 && ((int)key >= (int)Keys.D1) && ((int)key <= (int)Keys.D9);
            bool b16x16digit = Game.GameOrder == 4 && ((int)key >= (int)Keys.A) && ((int)key <= (int)Keys.P);
            bool bDelete = (key == Keys.Delete || key == Keys.Space);
            if (b4x4digit || b9x9digit || b16x16digit || bDelete)
            {
                // A cell for which GetGame returns true can't be edited, and an error is shown
                // instead.
                if (m_Game.GetGame(CurrentCell))
                {
                    DisplayStatusMessage(CyviRo.errorInvalidCell, Color.Red);
                    return bEditSuccessful;
                }
                m_eStatus = Game.GameStatus.eValid;
                // The illegal list is cleared here only when it holds exactly one cell.
                if (m_IllegalCellList.Count == 1) InvalidateAndClearCellList(m_IllegalCellList);
                InvalidateAndClearCellList(m_ConflictingCellList);
                InvalidateAndClearCellList(m_ImpossibleCellList);
                // The hint highlights stay when the edited cell belongs to one of the hint lists.
                if (!m_HintCellList1.Contains(CurrentCell) && !m_HintCellList2.Contains(CurrentCell) && !m_HintCellList3.Contains(CurrentCell))
                {
                    InvalidateAndClearHintCellLists();
                }
                ClearStatusMessageExceptType((int)Game.eStatusMessageType.INITIAL_HELP);
                // Refresh repaints the cleared highlights at once, before the longer validation
                // and update below run.
                this.Refresh();
                if (bDelete)
                    element = -1;
                else
                    element = KeyToElement(key);
                // The action stores the cell's old board, notes, user notes and assigned flag
                // before anything changes, so undo can restore them.
                Action action = new Action
                {
                    m_eType = Action.ActionType.eCell,
                    m_nElement = element,
                    m_Cell = CurrentCell,
                    m_bUserAddsNotes = UserAddsNotes,
                    m_OldBoardSet = m_Game.GetBoard(CurrentCell),
                    m_OldNotesSet = m_Game.GetNotes(CurrentCell),
                    m_OldUserNotesSet = m_Game.GetUserNotes(CurrentCell),
                    m_bOldUser = m_Game.GetAssigned(CurrentCell)
                };
                if (bDelete)
                {
                    // Delete restores the full candidate set and clears the assigned flag, but
                    // only for a cell that holds an assigned value; on any other cell it does
                    // nothing.
                    if (m_Game.GetAssigned(CurrentCell))  // Use Delete key to delete user-assigned values only
                    {
                        m_Game.SetBoard(CurrentCell, Game.SetOfAllElements());
                        m_Game.SetAssigned(CurrentCell, false);
                        UpdateBoard();
                        m_Game.Changed = true;
                        SetGameSavedStatus();
                        IncrementMoves(1);
                        ClearHints();
                        action.m_NewBoardSet = m_Game.GetBoard(CurrentCell);
                        action.m_NewNotesSet = m_Game.GetNotes(CurrentCell);
                        action.m_NewUserNotesSet = m_Game.GetUserNotes(CurrentCell);
                        action.m_bNewUser = m_Game.GetAssigned(CurrentCell);
                        m_Game.AddUndoActionAndClearRedoList(action);
                        UpdateActionButtons();
                        InvalidateCellAndPeers(CurrentCell);
                        UpdateElementCounts();
                        SetSingleButtonHighlight();
                    }
                }
                else if (!m_Game.GetAssigned(CurrentCell) || m_Game.GetDisplayed(CurrentCell) != element)
                {
                    // When the value is among the board candidates but has been removed from the
                    // notes, it is put back as a note for the validation and removed again
                    // afterwards, so ValidateCell sees it as a note while checking.
                    bool cellHasNoteTemporarilyRemoved = m_Game.GetBoard(CurrentCell).Contains(element)
                         && !m_Game.GetNotes(CurrentCell).Contains(element);
                    if (cellHasNoteTemporarilyRemoved)
                        m_Game.ToggleNote(CurrentCell, element);
                    bool bNewValueIsValid = ValidateCell(CurrentCell, element, ref m_ConflictingCellList);
                    if (cellHasNoteTemporarilyRemoved)
                        m_Game.ToggleNote(CurrentCell, element);

                    if (bNewValueIsValid)
                    {
                        var oldAssigned = m_Game.GetAssigned(CurrentCell);
                        var oldBoardSet = m_Game.GetBoard(CurrentCell);
                        // Whether all correct user notes are present is recorded before and after
                        // the assignment. Only a change from false to true sets
                        // UserHasAddedAllNotes, and that happens once.
                        bool bWereAllCorrectUserNotesPresent = m_Options.m_bUserAddsNotes && AllUserNotesCorrect();
                        m_Game.SetBoard(CurrentCell, element);
                        m_Game.SetAssigned(CurrentCell, true);
                        bool bAreAllCorrectUserNotesPresent = m_Options.m_bUserAddsNotes && AllUserNotesCorrect();
                        SetGameSavedStatus();
                        if (UserAddsNotes)
                            m_eStatus = UpdateBoard(ref m_ImpossibleCellList);
                        else
                            m_eStatus = UpdateBoard(ref m_ImpossibleCellList);
                        // When the board update reports a conflict, the old candidates and
                        // assigned flag are put back and the board is recomputed. The edit then
                        // takes the error path.
                        if (m_eStatus == Game.GameStatus.eConflict)
                        {
                            bNewValueIsValid = false;
                            m_Game.SetBoard(CurrentCell, oldBoardSet);
                            m_Game.SetAssigned(CurrentCell, oldAssigned);
                            UpdateBoard();
                        }
                        else
                        {
                            if (UserAddsNotes && !bWereAllCorrectUserNotesPresent && bAreAllCorrectUserNotesPresent && !m_Game.UserHasAddedAllNotes)
                            {
                                m_Game.UserHasAddedAllNotes = true;
                                this.Invalidate();
                            }
                        }
                        SetSingleButtonHighlight();
                    }
                    if (bNewValueIsValid)
                    {
                        m_Game.Changed = true;
                        SetGameSavedStatus();
                        IncrementMoves(1);
                        ClearHints();
                        action.m_NewBoardSet = new Utilities.Set(m_Game.GetBoard(CurrentCell));
                        action.m_NewNotesSet = new Utilities.Set(m_Game.GetNotes(CurrentCell));
                        action.m_NewUserNotesSet = new Utilities.Set(m_Game.GetUserNotes(CurrentCell));
                        action.m_bNewUser = m_Game.GetAssigned(CurrentCell);
                        m_Game.AddUndoActionAndClearRedoList(action);
                        UpdateActionButtons();
                        // The cell is copied before completion can clear the selection, so its
                        // row, column and block are still repainted.
                        Cell clonedCurrentCell = new Cell(CurrentCell);
                        if (m_eStatus == Game.GameStatus.eComplete)
                        {
                            CurrentCell.Clear();
                        }
                        InvalidateCellAndPeers(clonedCurrentCell);
                        UpdateElementCounts();
                        // The game counts as won only when the board update reports completion and
                        // ValidateBoard agrees. The GameComplete flag makes the congratulations
                        // and the state change happen once, while the hint reset and the timer
                        // stop run each time.
                        if (m_eStatus == Game.GameStatus.eComplete && m_Game.ValidateBoard())
                        {
                            if (!m_Game.GameComplete)  // guard against further key presses in completed game
                            {
                                ClearStatusMessage();
                                DisplayStatusMessage(CyviRo.infoCongratulations);
                                StatusMessageType = 3;
                                m_Game.GameComplete = true;
                                CurrentCell = Cell.Null;
                                GameSavedStatus = GameSavedStatusType.Complete;
                            }
                            m_Hint.Clear();
                            m_Hint = new Hint();
                            InvalidateAndClearCellLists();
                            TimerStop();
                            ClearHintSummary();
                            ClearHintMessage();
                        }
                        bEditSuccessful = true;
                    }
                    else
                    {
                        // The illegal list holds only the edited cell, and the other lists already
                        // hold what ValidateCell and UpdateBoard found. The message follows the
                        // counts: 2 conflicting cells and 0 impossible ones give the plural
                        // conflict text.
                        m_IllegalCellList.Clear();
                        m_IllegalCellList.Add(CurrentCell);
                        InvalidateCellList(m_ConflictingCellList);
                        InvalidateCellList(m_ImpossibleCellList);
                        InvalidateCellList(m_IllegalCellList);
                        int conflictReference = m_ConflictingCellList.Count;
                        int impossibleReference = m_ImpossibleCellList.Count;
                        string sNewMessage = null;
                        if (conflictReference == 1 && impossibleReference == 0)
                            sNewMessage = CyviRo.errorConflictSingular;
                        else if (conflictReference > 1 && impossibleReference == 0)
                            sNewMessage = CyviRo.errorConflictPlural;
                        else if (conflictReference == 0 && impossibleReference == 1)
                            sNewMessage = CyviRo.errorImpossibleSingular;
                        else if (conflictReference == 0 && impossibleReference > 1)
                            sNewMessage = CyviRo.errorImpossiblePlural;
                        else if (conflictReference >= 1 && impossibleReference >= 1)
                            sNewMessage = CyviRo.errorConflictAndImpossible;
                        else
                            ASSERT(false);
                        // The placeholder in the chosen message is filled with the display
                        // character of the rejected value.
                        sNewMessage = string.Format(sNewMessage, Game.Digits()[element]);
                        DisplayStatusMessage(sNewMessage, Color.Red);
                    }
                } // end if the new value is different from the old value
                // The game is written to the temporary save file after every handled value or
                // Delete key, whether the edit was accepted or not.
                WriteGameToFile(m_sTempSaveFileName, false);
            }
            return bEditSuccessful;
        } //HandleCellEditing()
        /// <summary>
        /// Moves the selection one cell and wraps at the board edges. With GameSize 9, Left from
        /// column 0 gives (0 + 9 - 1) % 9 = 8, and Right from column 8 gives 0.
        /// </summary>
        private void HandleCursorKeys(Keys key)
        {
            Cell newCell = CurrentCell;
            switch (key)
            {
                case Keys.Left:
                    InvalidateCell(newCell);
                    newCell.Col = (newCell.Col + Game.GameSize - 1) % Game.GameSize;
                    InvalidateCell(newCell);
                    break;
                case Keys.Right:
                    InvalidateCell(newCell);
                    newCell.Col = (newCell.Col + 1) % Game.GameSize;
                    InvalidateCell(newCell);
                    break;
                case Keys.Up:
                    InvalidateCell(newCell);
                    newCell.Row = (newCell.Row + Game.GameSize - 1) % Game.GameSize;
                    InvalidateCell(newCell);
                    break;
                case Keys.Down:
                    InvalidateCell(newCell);
                    newCell.Row = (newCell.Row + 1) % Game.GameSize;
                    InvalidateCell(newCell);
                    break;
            }
            CurrentCell = newCell;

            // Moving the selection clears the conflict and impossible highlights, and clears the
            // illegal highlight when it marks a single cell.
            if (m_IllegalCellList.Count == 1) InvalidateAndClearCellList(m_IllegalCellList);
            InvalidateAndClearCellList(m_ConflictingCellList);
            InvalidateAndClearCellList(m_ImpossibleCellList);

        } // HandleCursorKeys()
        /// <summary>
        /// A double click is handled as one more single click.
        /// </summary>
        private void MainForm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            MainForm_MouseClick(sender, e);
        }
        /// <summary>
        /// The click position is relative to the label, so the label's Left and Top are added to
        /// it. A click at (5, 3) in a label at (100, 40) becomes (105, 43) and is then handled as a
        /// click on the form.
        /// </summary>
        public void Label_MouseClick(object sender, MouseEventArgs e)
        {
            Label label = sender as Label;
            int newX = e.X + label.Left;
            int newY = e.Y + label.Top;
            MouseEventArgs newMouseEvent = new MouseEventArgs(e.Button, e.Clicks, newX, newY, e.Delta);
            MainForm_MouseClick(sender, newMouseEvent);
        }
        /// <summary>
        /// Left click selects a cell, toggles a note in the expanded cell, or applies the chosen
        /// colour. Right click on the selected unassigned cell toggles the note under the pointer.
        /// Clicks are ignored when no game is usable, over buttons, while the undo/redo drop-down
        /// is open, while auto singles runs, or during animation.
        /// </summary>
        private void MainForm_MouseClick(object sender, MouseEventArgs e)
        {
            if (!DefinedGameValid && !DefiningGame) return;

            // Do NOT trigger when the user clicked on a CountButton, else it selects but then immediately deselects it.
            Rectangle rectButton;
            // The loop runs to GameSize inclusive, so GameSize + 1 count buttons are checked.
            for (int i = 0; i <= Game.GameSize; i++)
            {
                rectButton = new Rectangle(countButtons[i].Location, countButtons[i].Size);
                if (rectButton.Contains(e.Location)) return;
            } // end each CountButton.

            // do NOT trigger when the user clicked on any "control" Button (a kludge, but simple)
            rectButton = new Rectangle(easyButton.Location, easyButton.Size);
            if (rectButton.Contains(e.Location)) return;
            rectButton = new Rectangle(mediumButton.Location, mediumButton.Size);
            if (rectButton.Contains(e.Location)) return;
            rectButton = new Rectangle(hardButton.Location, hardButton.Size);
            if (rectButton.Contains(e.Location)) return;
            rectButton = new Rectangle(coloringButton.Location, coloringButton.Size);
            if (rectButton.Contains(e.Location)) return;
            rectButton = new Rectangle(explainButton.Location, explainButton.Size);
            if (rectButton.Contains(e.Location)) return;
            if (undoRedoDropDown != null) return;
            if (AutoSinglesRunning) return;

            if (m_bAnimation) return;

            bool bInvalidateAndClear = true;
            if (e.Button == MouseButtons.Left)
            {
                // A click inside the expanded cell toggles the note for the value of the sub-cell
                // that was hit, and the selection stays as it is.
                if (CellExpanded && m_expandedCellRect.Contains(e.Location))
                {
                    int element;
                    FindExpandedSubcell(e.Location, out element);
                    ToggleElement(CurrentCell, element);
                    bInvalidateAndClear = false;
                    return;
                }
                Cell clone = new Cell(CurrentCell);
                // Setting this flag starts a drag selection: MouseMove keeps moving the selection
                // until MouseUp or MouseLeave clears it.
                m_bMouseDown = true;
                Cell clickedCell;
                FindCell(e.Location, out clickedCell);

                CurrentCell = clickedCell;
                // With a colour button selected, the clicked cell is first removed from all four
                // colour lists and then added to the chosen list only if it was not already there.
                // A cell therefore holds at most one colour, and a second click with the same
                // colour removes it.
                if (Utilities.ColorButton.SelectedButtonNumber != -1 && CurrentCell != Cell.Null)
                {
                    switch (Utilities.ColorButton.SelectedButtonNumber)
                    {
                        case 1:
                            Boolean bHadColor1 = m_UserCellList1.Contains(CurrentCell);
                            m_UserCellList1 -= CurrentCell; 
                            m_UserCellList2 -= CurrentCell; 
                            m_UserCellList3 -= CurrentCell; 
                            m_UserCellList4 -= CurrentCell; 
                            if (!bHadColor1) m_UserCellList1 += CurrentCell;
                            break;
                        case 2:
                            Boolean bHadColor2 = m_UserCellList2.Contains(CurrentCell);
                            m_UserCellList1 -= CurrentCell;
                            m_UserCellList2 -= CurrentCell;
                            m_UserCellList3 -= CurrentCell;
                            m_UserCellList4 -= CurrentCell;
                            if (!bHadColor2) m_UserCellList2 += CurrentCell;
                            break;
                        case 3:
                            Boolean bHadColor3 = m_UserCellList3.Contains(CurrentCell);
                            m_UserCellList1 -= CurrentCell;
                            m_UserCellList2 -= CurrentCell;
                            m_UserCellList3 -= CurrentCell;
                            m_UserCellList4 -= CurrentCell;
                            if (!bHadColor3) m_UserCellList3 += CurrentCell;
                            break;
                        case 4:
                            Boolean bHadColor4 = m_UserCellList4.Contains(CurrentCell);
                            m_UserCellList1 -= CurrentCell;
                            m_UserCellList2 -= CurrentCell;
                            m_UserCellList3 -= CurrentCell;
                            m_UserCellList4 -= CurrentCell;
                            if (!bHadColor4) m_UserCellList4 += CurrentCell;
                            break;
                    }
                    SetGameSavedStatus();
                }
                // Inside the board only the error highlights are cleared; outside it
                // InvalidateAndClearCellLists runs.
                if (m_BoardRect.Contains(e.Location))
                {
                    if (m_IllegalCellList.Count == 1) InvalidateAndClearCellList(m_IllegalCellList);
                    InvalidateAndClearCellList(m_ConflictingCellList);
                    InvalidateAndClearCellList(m_ImpossibleCellList);
                }
                else
                {
                    InvalidateAndClearCellLists();
                }
                if (bInvalidateAndClear)
                {
                    ClearStatusMessageExceptType((int)Game.eStatusMessageType.INITIAL_HELP);
                }
                return;
            }
            else if (e.Button == MouseButtons.Right && !DefiningGame)
            {
                Cell oldCell = new Cell(CurrentCell);
                Cell rightClickCell, rightClickSubcell;
                // A right click acts only on the currently selected cell, and only when that cell
                // holds no assigned value; other right clicks do nothing.
                if (FindCell(e.Location, out rightClickCell, out rightClickSubcell) && 
                    !m_Game.GetAssigned(rightClickCell) &&
                    rightClickCell == CurrentCell)
                {
                    ToggleElement(CurrentCell, rightClickSubcell.Element);
                    return;
                }
            }
        } // MainForm_MouseClick()
        /// <summary>
        /// Toggles a note in an unassigned cell when element is greater than zero; values of zero
        /// or less and assigned cells are ignored. A note that fails validation is refused and its
        /// conflicting cells are highlighted.
        /// </summary>
        void ToggleElement(Cell cell, int element)
        {
            if (element > 0 && !m_Game.GetAssigned(cell))
            {
                InvalidateAndClearNonHintCellLists();
                if (ValidateCell(cell, element, ref m_ConflictingCellList))
                {
                    Action action = new Action();
                    Utilities.Set instantNotesSet = m_Game.GetEffectiveNotes(cell);
                    // The action type follows the effective notes: a value that is present is
                    // cleared, and one that is missing is set.
                    if (instantNotesSet.Contains(element))
                        action.m_eType = Action.ActionType.eClearSubcell;
                    else
                        action.m_eType = Action.ActionType.eSetSubcell;
                    action.m_nElement = element;
                    action.m_Cell = cell;
                    action.m_bUserAddsNotes = UserAddsNotes;
                    action.m_OldBoardSet = m_Game.GetBoard(cell);
                    action.m_OldNotesSet = m_Game.GetNotes(cell);
                    action.m_OldUserNotesSet = m_Game.GetUserNotes(cell);
                    // Only unassigned cells reach this point, so the assigned flag is false both
                    // before and after the toggle.
                    action.m_bOldUser = false;
                    bool bAreAllCorrectUserNotesPresentBefore = m_Options.m_bUserAddsNotes && AllUserNotesCorrect();
                    m_Game.ToggleNote(cell, element);
                    bool bAreAllCorrectUserNotesPresentAfter = m_Options.m_bUserAddsNotes && AllUserNotesCorrect();
                    action.m_NewBoardSet = m_Game.GetBoard(cell);
                    action.m_NewNotesSet = m_Game.GetNotes(cell);
                    action.m_NewUserNotesSet = m_Game.GetUserNotes(cell);
                    action.m_bNewUser = false;
                    SetSingleButtonHighlight();

                    m_Game.AddUndoActionAndClearRedoList(action);
                    InvalidateCell(cell);
                    InvalidateExpandedCell();
                    UpdateActionButtons();
                    if (!m_HintCellList1.Contains(cell) && !m_HintCellList2.Contains(cell) && !m_HintCellList3.Contains(cell))
                    {
                        InvalidateAndClearHintCellLists();  // guard against wrongly clearing an active hint
                    }
                    InvalidateAndClearNonHintCellLists();
                    if (!CellExpanded)
                    {
                        ClearStatusMessageExceptType((int)Game.eStatusMessageType.INITIAL_HELP);
                    }
                    ClearHints();
                    IncrementMoves(1);
                    // As in cell editing, only the change to all correct user notes being present
                    // sets UserHasAddedAllNotes and repaints the whole form.
                    if (!bAreAllCorrectUserNotesPresentBefore && bAreAllCorrectUserNotesPresentAfter && !m_Game.UserHasAddedAllNotes)
                    {
                        m_Game.UserHasAddedAllNotes = true;
                        this.Invalidate();
                    }
                    WriteGameToFile(m_sTempSaveFileName, false);
                }
                else
                {
                    m_IllegalCellList.Clear();
                    m_IllegalCellList.Add(cell);
                    InvalidateCellList(m_ConflictingCellList);
                    InvalidateCellList(m_IllegalCellList);
                    string sMessage;
                    // A single conflicting cell, or none, gives the singular message; two or more
                    // give the plural one.
                    if (m_ConflictingCellList.Count <= 1)
                    {
                        sMessage = CyviRo.errorNoteConflictSingular;
                    }
                    else
                    {
                        sMessage = CyviRo.errorNoteConflictPlural;
                    }
                    sMessage = string.Format(sMessage, Game.Digits()[element]);
                    DisplayStatusMessage(sMessage, Color.Red);
                }
            }
        } //ToggleElement()
        /// <summary>
        /// While a left-button drag is active, the selection follows the pointer.
        /// </summary>
        private void MainForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_bMouseDown)
            {
                Cell mouseDownCell;
                FindCell(e.Location, out mouseDownCell);
                CurrentCell = mouseDownCell;
            }
        }
        /// <summary>
        /// Releasing the left button ends the drag and selects the cell under the pointer one last
        /// time.
        /// </summary>
        private void MainForm_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && m_bMouseDown)
            {
                m_bMouseDown = false;
                Cell mouseDownCell;
                FindCell(e.Location, out mouseDownCell);
                CurrentCell = mouseDownCell;
            }
        }
        /// <summary>
        /// Leaving the form ends the drag, so later moves without a press don't change the
        /// selection.
        /// </summary>
        private void MainForm_MouseLeave(object sender, EventArgs e)
        {
            m_bMouseDown = false;
        }
        /// <summary>
        /// Only OK applies the options: they are stored, saved with the version string, and the
        /// colours, the auto-singles button and the control states are refreshed. The dialog is
        /// disposed either way.
        /// </summary>
        private void OptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var optionsForm = new OptionsForm(ref m_Options);  //OptionsForm.cs
            if (optionsForm.ShowDialog() == DialogResult.OK)
            {
                m_Options = optionsForm.Options;
                m_Options.SetNotesNumberLightColor();
                Preferences.WriteOptions(m_sVersion, m_Options);
                SetControlColors(m_Options.m_TextColor, m_Options.m_BackgroundColor);
                singleButton.Visible = m_Options.m_bAutoSinglesEnabled;
                SetEnableStateOfControls(true);
                this.Invalidate();
            }
            optionsForm.Dispose();
        }
        private void MainForm_Move(object sender, EventArgs e)
        {
            WriteAppWindow();
        }
        /// <summary>
        /// After any resize that doesn't minimize, the timer restarts for a game that is in
        /// progress and saved. The menu and tool strip fonts scale with the window: a 1000-wide,
        /// 800-high form gives min(20, 16) = 16 pixels and strips 25 pixels high.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            WriteAppWindow();
            if (WindowState != FormWindowState.Minimized)
            {
                if (!m_Game.GameComplete && GameSavedStatus != GameSavedStatusType.NotSaved && GameSavedStatus != GameSavedStatusType.Complete)
                {
                    TimerStart();
                }
                float fontSize = (float)Math.Min(0.025 * this.Height, 0.016 * this.Width);
                Font font = new Font(m_standardFontFamily, fontSize, FontStyle.Regular, GraphicsUnit.Pixel);
                menuStrip1.Font = font;
                toolStrip1.Font = font;
                menuStrip1.Height = (int)(1.6 * fontSize);
                toolStrip1.Height = (int)(1.6 * fontSize);
                this.Invalidate();
            }
        }
        /// <summary>
        /// The window rectangle is stored only in the normal state, so maximizing or minimizing
        /// keeps the last normal bounds.
        /// </summary>
        private void WriteAppWindow()
        {
            switch (WindowState)
            {
                case FormWindowState.Maximized:
                    Preferences.WriteAppMaximized(true);
                    break;
                case FormWindowState.Normal:
                    Preferences.WriteAppMaximized(false);
                    Point location = Location;
                    Size size = Size;
                    Preferences.WriteAppRectangle(new Rectangle(location, size));
                    break;
                case FormWindowState.Minimized:
                    Preferences.WriteAppMaximized(false);
                    break;
                default:
                    ASSERT(false);
                    break;
            }
            // Writes 0 when the form's screen has the same Primary flag as the first entry in
            // Screen.AllScreens, and 1 otherwise.
            Preferences.WriteMonitorNumber(Screen.FromControl(this).Primary == Screen.AllScreens[0].Primary ? 0 : 1);
        }
        /// <summary>
        /// Returns false for an unsaved game. Otherwise it returns the board status check and
        /// throws away its illegal-cell list and error type.
        /// </summary>
        bool AllUserNotesCorrect()
        {
            if (GameSavedStatus == GameSavedStatusType.NotSaved)
            {
                return false;
            }
            CellList illegalCellList = new CellList();
            int errorType;
            return GetBoardStatus(ref illegalCellList, out errorType);
        }
        /// <summary>
        /// An unsaved game is refused without a message. In the mode where the user adds notes,
        /// auto singles also waits until all correct notes have been entered.
        /// </summary>
        bool OkToRunAutoSingles()
        {
            if (GameSavedStatus == GameSavedStatusType.NotSaved)
            {
                return false;
            }
            if (UserAddsNotes && !m_Game.UserHasAddedAllNotes)
            {
                DisplayStatusMessage("AutoSingles cannot be run until all correct notes are inserted.", Color.Red);
                return false;
            }
             
            return true;
        }
        /// <summary>
        /// Hints need a saved game and a board that passes the status check. When the check fails,
        /// the message depends on whether the user adds notes and whether the error type is 0.
        /// </summary>
        bool OkToGetHint()
        {
            if (GameSavedStatus == GameSavedStatusType.NotSaved)
            {
                return false;
            }
            CellList illegalCellList = new CellList();
            int errorType;
            bool bResult = GetBoardStatus(ref illegalCellList, out errorType);
            if (!bResult)
            {
                if (m_Options.m_bUserAddsNotes)
                {
                    if (errorType == 0)
                    {
                        DisplayStatusMessage("Hints cannot be provided until all correct notes are inserted.", Color.Red);
                    }
                    else
                    {
                        DisplayStatusMessage("Hints cannot be provided due to board errors (wrong values are assigned) and/or missing notes.", Color.Red);
                    }
                }
                else
                {
                    DisplayStatusMessage("Hints cannot be provided due to board errors (wrong values are assigned or correct notes were deleted).", Color.Red);
                }
            }
            return bResult;
        }
        /// <summary>
        /// The four hint buttons follow the same steps: check, clear the error highlights and
        /// messages, compute hints at their level, show one, and move focus to the dummy button so
        /// the hint button doesn't keep it.
        /// </summary>
        private void EasyHintButtonClick(object sender, EventArgs e)
        {
            if (OkToGetHint())
            {
                InvalidateAndClearNonHintCellLists();
                ClearHintSummary();
                ClearHintMessage();
                ClearStatusMessageExceptType((int)Game.eStatusMessageType.INITIAL_HELP);
                UpdateHintAndInvalidate(HintAnalysis.HintSelection.Easy);
                DisplayHint();
                dummyButton.Select();
            }
        }  // easyButtonClick()
        private void MediumHintButton_Click(object sender, EventArgs e)
        {
            if (OkToGetHint())
            {
                InvalidateAndClearNonHintCellLists();
                ClearHintSummary();
                ClearHintMessage();
                ClearStatusMessageExceptType((int)Game.eStatusMessageType.INITIAL_HELP);
                UpdateHintAndInvalidate(HintAnalysis.HintSelection.Medium);
                DisplayHint();
                dummyButton.Select();
            }
        } // MediumHintButton_Click()
        private void HardHintButtonClick(object sender, EventArgs e)
        {
            if (OkToGetHint())
            {
                InvalidateAndClearNonHintCellLists();
                ClearHintSummary();
                ClearHintMessage();
                ClearStatusMessageExceptType((int)Game.eStatusMessageType.INITIAL_HELP);
                UpdateHintAndInvalidate(HintAnalysis.HintSelection.Hard);
                DisplayHint();
                dummyButton.Select();
            }
        }  // hardButtonClick()
        private void AbsurdHintButton_Click(object sender, EventArgs e)
        {
            if (OkToGetHint())
            {
                InvalidateAndClearNonHintCellLists();
                ClearHintSummary();
                ClearHintMessage();
                ClearStatusMessageExceptType((int)Game.eStatusMessageType.INITIAL_HELP);
                UpdateHintAndInvalidate(HintAnalysis.HintSelection.Absurd);
                DisplayHint();
                dummyButton.Select();
            }
        } // AbsurdHintButton_Click()
        /// <summary>
        /// Each call moves to the next of the available hints and wraps around. With 3 hints and
        /// m_nCurrentHint at 0, the new index is 1. When the easiest hint is not wanted first,
        /// index 3 - 1 - 1 = 1 is fetched, and the next call gives 2, which maps to 0.
        /// </summary>
        private void DisplayHint()
        {
            int hintCount = m_Hint.HintCount;
            if (hintCount > 0)
            {
                // The old hint cells are invalidated before the lists are replaced and the new
                // ones afterwards, so both sets are repainted.
                InvalidateHintCellLists();
                m_nCurrentHint = (m_nCurrentHint + 1) % hintCount;
                m_nHintToGet = (m_Options.m_bEasiestHintFirst) ? m_nCurrentHint : (m_Hint.HintCount - 1 - m_nCurrentHint);
                m_Hint.GetHint(m_nHintToGet, out m_HintCellList1, out m_HintCellList2, out m_HintCellList3, out m_sExplanation);
                ClearHintMessage();
                ClearStatusMessageExceptType((int)Game.eStatusMessageType.INITIAL_HELP);
                // The selection moves to the first cell of the first hint list when that list
                // holds any cell.
                if (m_HintCellList1.Count > 0) CurrentCell = m_HintCellList1[0];
                InvalidateHintCellLists();
            }
        } // DisplayHint()
    }
}
