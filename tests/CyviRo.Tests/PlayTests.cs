/*
 * Drives a MainForm through the Ui helpers, which reach its private handlers and fields by name:
 * one puzzle is pasted, then the tests type digits, toggle notes, undo and redo, step automatic
 * singles and render the board to a bitmap to measure how cells are shaded. Each form test runs
 * its body inside Ui.Run and ends with Ui.Close. The last three tests build a Game directly with
 * no form. ToggleNote follows the static MainForm.UserAddsNotes, so that test saves the flag and
 * restores it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Utilities;
using Xunit;
using Set = Utilities.Set;

namespace CyviRo.Tests
{
    // Play on one board: typing digits, notes, undo/redo, automatic singles, highlighting and
    // colouring cells, and the Game rules under them.
    public class PlayTests
    {
        // A puzzle that plain singles alone solve, and its solution.
        private const string Puzzle = "530070000600195000098000060800060003400803001700020006060000280000419005000080079";
        /// <summary>
        /// Character i of both strings is the cell at row i / 9, column i % 9, and a '0' in Puzzle
        /// marks an empty cell.
        /// </summary>
        private const string Solution = "534678912672195348198342567859761423426853791713924856961537284287419635345286179";

        /// <summary>
        /// Cell takes a zero-based row and then a column, so this is row 1, column 3 in the r1c3
        /// naming that the action strings use.
        /// </summary>
        private static readonly Cell R1C3 = new Cell(0, 2);   // empty, candidates 1 2 4, solution 4
        private static readonly Cell R1C4 = new Cell(0, 3);   // empty, candidates 2 6, solution 6

        // A fresh form with the puzzle pasted through Edit > Paste.
        private static MainForm PastedForm(bool userAddsNotes = false)
        {
            // The flag is passed on to Ui.NewForm and selects the mode where notes start empty and
            // the player adds them, as ToggleElementTurnsANoteOnAndOff checks.
            MainForm form = Ui.NewForm("", userAddsNotes);
            Ui.Paste(form, Puzzle);
            // GetGame is true for a given, so r1c1 reporting one shows the paste marked the
            // puzzle's digits as givens rather than as player moves.
            Assert.True(Ui.Game(form).GetGame(new Cell(0, 0)));
            return form;
        }

        /// <summary>
        /// Selects the cell and sends the digit's key to HandleCellEditing. Keys.D0 to Keys.D9 are
        /// consecutive, so '4' gives Keys.D0 + 4 = Keys.D4. The result is whether the form accepted
        /// the entry.
        /// </summary>
        private static bool Type(MainForm form, Cell cell, char digit)
        {
            form.CurrentCell = cell;
            return (bool)Ui.Call(form, "HandleCellEditing", Keys.D0 + (digit - '0'));
        }

        /// <summary>
        /// Returns the cell's assigned digit, or 0 when the cell is unassigned or its board set
        /// does not hold exactly one element.
        /// </summary>
        private static int Digit(Game game, Cell cell)
        {
            int element = 0;
            return game.GetAssigned(cell) && game.GetBoard(cell).GetSingleElement(ref element) ? element : 0;
        }

        // The share of the cell's pixels painted in the colour, with the board drawn as
        // MainForm_Paint draws it.
        private static double Share(MainForm form, Cell cell, Color color)
        {
            // The bitmap is the size of the client area, so the client-coordinate rectangle from
            // GetCellRect indexes its pixels directly.
            using (Bitmap bitmap = new Bitmap(form.ClientSize.Width, form.ClientSize.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    Ui.Call(form, "MainForm_Paint", form, new PaintEventArgs(g, form.ClientRectangle));
                Rectangle r = (Rectangle)Ui.Call(form, "GetCellRect", cell);
                // Counts the pixels inside the cell rectangle whose ARGB value matches the colour
                // exactly.
                int n = 0;
                for (int x = r.Left; x < r.Right; x++)
                    for (int y = r.Top; y < r.Bottom; y++)
                        if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                            n++;
                // Gives a fraction from 0 to 1; for example, 300 matching pixels in a 30 by 30
                // rectangle give 300 / 900, about 0.33. The tests compare it with 0.1 and 0.5
                // rather than with exact values.
                return (double)n / (r.Width * r.Height);
            }
        }

        [Fact]
        public void TypedDigitIsSetConflictIsRefusedAndLastDigitCompletes()
        {
            Ui.Run(() =>
            {
                MainForm form = PastedForm();
                Game game = Ui.Game(form);
                // r1c3 is empty and 4 is its solution, so the entry is accepted and the cell holds
                // 4.
                Assert.True(Type(form, R1C3, '4'));
                Assert.Equal(4, Digit(game, R1C3));

                // 3 clashes with r1c2 only
                Assert.False(Type(form, R1C4, '3'));
                // A refused digit leaves the cell unassigned, and the status is the singular
                // conflict message formatted with the digit.
                Assert.False(game.GetAssigned(R1C4));
                Assert.Equal(string.Format(Ui.Res("errorConflictSingular"), '3'), Ui.Status(form));
                // The form keeps the clashing cells in m_ConflictingCellList; here that is only
                // r1c2, which is (0, 1) zero-based.
                Assert.Equal(new[] { new Cell(0, 1) }, Ui.Get<CellList>(form, "m_ConflictingCellList"));

                // r1c1 holds a given, so typing there is refused with the invalid-cell message
                // even though 5 is its own digit.
                Assert.False(Type(form, new Cell(0, 0), '5'));
                Assert.Equal(Ui.Res("errorInvalidCell"), Ui.Status(form));

                // Fills every empty cell except index 78, which is row 8, column 6 zero-based (78
                // / 9 = 8, 78 % 9 = 6), so the game stays incomplete until that one goes in.
                // Assigned cells, meaning the givens and r1c3 typed above, are skipped.
                for (int i = 0; i < 81; i++)
                {
                    Cell cell = new Cell(i / 9, i % 9);
                    if (game.GetAssigned(cell) || i == 78)
                        continue;
                    Assert.True(Type(form, cell, Solution[i]));
                }
                Assert.False(game.GameComplete);
                Assert.True(Type(form, new Cell(8, 6), Solution[78]));   // the last empty cell
                Assert.True(game.GameComplete);
                Assert.Equal(Ui.Res("infoCongratulations"), Ui.Status(form));
                // Completing the game leaves no valid current cell.
                Assert.False(form.CurrentCell.IsValid);
                Ui.Close();
            });
        }

        [Fact]
        public void CountButtonSetsAndClearsTheCurrentCell()
        {
            Ui.Run(() =>
            {
                MainForm form = PastedForm();
                CountButton[] buttons = Ui.Get<CountButton[]>(form, "countButtons");
                form.CurrentCell = R1C3;
                // With r1c3 current, the count button at index 3 enters 4 and the one at index 9
                // clears the cell.
                Ui.Call(form, "CountButton_Click", buttons[3], EventArgs.Empty);
                Assert.Equal(4, Digit(Ui.Game(form), R1C3));
                Ui.Call(form, "CountButton_Click", buttons[9], EventArgs.Empty);   // the clear button
                Assert.False(Ui.Game(form).GetAssigned(R1C3));
                // Clearing gives the cell back its candidates 1, 2 and 4, rather than leaving it
                // with no notes or with all of them.
                Assert.Equal(new Set(1, 2) + 4, Ui.Game(form).GetBoard(R1C3));
                Ui.Close();
            });
        }

        /// <summary>
        /// Runs once with computer notes and once with user notes, so both note modes are checked.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ToggleElementTurnsANoteOnAndOff(bool userAddsNotes)
        {
            Ui.Run(() =>
            {
                MainForm form = PastedForm(userAddsNotes);
                Game game = Ui.Game(form);
                // computer notes start full, user notes empty
                Assert.Equal(!userAddsNotes, game.GetEffectiveNotes(R1C3).Contains(4));
                Ui.Call(form, "ToggleElement", R1C3, 4);
                Assert.Equal(userAddsNotes, game.GetEffectiveNotes(R1C3).Contains(4));
                Ui.Call(form, "ToggleElement", R1C3, 4);
                Assert.Equal(!userAddsNotes, game.GetEffectiveNotes(R1C3).Contains(4));
                // Each toggle is one undoable action, so two toggles leave two entries.
                Assert.Equal(2, game.UndoActionListSize);

                // 5 clashes with r1c1: refused
                Set before = game.GetEffectiveNotes(R1C3);
                Ui.Call(form, "ToggleElement", R1C3, 5);
                Assert.Equal(before, game.GetEffectiveNotes(R1C3));
                Assert.Equal(string.Format(Ui.Res("errorNoteConflictSingular"), '5'), Ui.Status(form));
                Ui.Close();
            });
        }

        // With user notes on, redo of the digit also gives the cell back its user notes.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void UndoAndRedoRestoreTheBoardAndListTheActions(bool userAddsNotes)
        {
            Ui.Run(() =>
            {
                MainForm form = PastedForm(userAddsNotes);
                // Copies of the game taken before and after the two actions let Equals compare the
                // whole state after the undo and after the redo.
                Game before = new Game(Ui.Game(form));
                Ui.Call(form, "ToggleElement", R1C3, 2);
                Type(form, R1C3, '4');
                Game after = new Game(Ui.Game(form));
                string note = userAddsNotes ? "Add note 2 to r1c3" : "Remove note 2 from r1c3";
                // With false, the undo actions are listed newest first: the note was toggled
                // before the digit was set, yet it comes second.
                Assert.Equal(new[] { "Set r1c3 to 4", note }, (string[])Ui.Call(form, "GetActionStringArray", false));

                // Undoing two actions reverses both, so the undo list is empty and the board
                // equals the copy taken before them.
                Ui.Call(form, "UndoActions", 2);
                Assert.True(before.Equals(Ui.Game(form)));
                Assert.Empty((string[])Ui.Call(form, "GetActionStringArray", false));
                // With true, the redo actions are listed with the next one to redo first, which is
                // the note.
                Assert.Equal(new[] { note, "Set r1c3 to 4" }, (string[])Ui.Call(form, "GetActionStringArray", true));

                Ui.Call(form, "RedoActions", 2);
                Assert.True(after.Equals(Ui.Game(form)));
                // Redoing everything leaves the redo list empty.
                Assert.Equal(0, Ui.Game(form).RedoActionListSize);

                // With 12 actions the drop-down's list scrolls: scrolled to its last row, it paints.
                for (int i = 0; i < 10; i++)
                    Ui.Call(form, "ToggleElement", R1C4, 2);
                // Opening the drop-down fills its list box from the undo list, which is what
                // list.Count then reflects.
                Ui.Call(form, "undoToolStripSplitButton_DropDownOpening", null, EventArgs.Empty);
                UndoRedoDropDown dropDown = Ui.Get<UndoRedoDropDown>(form, "undoRedoDropDown");
                MyListBox list = Ui.Get<MyListBox>(dropDown, "listBox");
                Assert.Equal(12, list.Count);
                // Position 11 is the last of the 12 rows, counting from 0.
                list.SetScrollBarPosition(11);
                // The list box is painted into an offscreen bitmap; the test only requires this to
                // finish without throwing and asserts nothing about the pixels.
                using (Bitmap bitmap = new Bitmap(list.Width, list.Height))
                using (Graphics g = Graphics.FromImage(bitmap))
                    Ui.Call(list, "OnPaint", new PaintEventArgs(g, list.ClientRectangle));
                dropDown.DestroyDropDown();
                Ui.Close();
            });
        }

        [Fact]
        public void ClearActionsEmptiesBothLists()
        {
            Ui.Run(() =>
            {
                MainForm form = PastedForm();
                Type(form, R1C3, '4');
                Type(form, R1C4, '6');
                // Undoing the second move shifts it to the redo list, leaving one action in each
                // list for ClearActions to empty.
                Ui.Call(form, "UndoActions", 1);
                Assert.Equal(1, Ui.Game(form).UndoActionListSize);
                Assert.Equal(1, Ui.Game(form).RedoActionListSize);
                form.ClearActions();
                Assert.Equal(0, Ui.Game(form).UndoActionListSize);
                Assert.Equal(0, Ui.Game(form).RedoActionListSize);
                // With nothing to undo, the undo split button is disabled.
                Assert.False(Ui.Get<ToolStripSplitButton>(form, "undoToolStripSplitButton").Enabled);
                Ui.Close();
            });
        }

        [Fact]
        public void AutoSinglesFillEveryPlainSingle()
        {
            Ui.Run(() =>
            {
                // A new form with no puzzle: the singles button finds none, says so, and does not
                // leave a run going.
                MainForm form = Ui.NewForm();
                ToolStripButton single = Ui.Get<ToolStripButton>(form, "singleButton");
                // The handler is called directly rather than through a real click, so the button
                // is checked first by hand.
                single.Checked = true;
                Ui.Call(form, "SingleButton_Click", single, EventArgs.Empty);   // empty board: none
                Assert.Equal(Ui.Res("infoNoPlainSingles"), Ui.Status(form));
                Assert.False(Ui.Get<bool>(form, "AutoSinglesRunning"));

                form = PastedForm();
                single = Ui.Get<ToolStripButton>(form, "singleButton");
                single.Checked = true;
                Ui.Call(form, "SingleButton_Click", single, EventArgs.Empty);
                // TimerEventHandler is called directly to step the run one tick at a time until
                // AutoSinglesRunning turns false; the 2000-tick limit bounds the loop.
                for (int tick = 0; tick < 2000 && Ui.Get<bool>(form, "AutoSinglesRunning"); tick++)
                    Ui.Call(form, "TimerEventHandler", null, EventArgs.Empty);
                Game game = Ui.Game(form);
                // Every cell, givens included, must end with its solution digit.
                for (int i = 0; i < 81; i++)
                    Assert.Equal(Solution[i] - '0', Digit(game, new Cell(i / 9, i % 9)));
                Assert.True(game.GameComplete);
                Ui.Close();
            });
        }

        [Fact]
        public void CheckedHighlightButtonShadesCellsHoldingThatNote()
        {
            Ui.Run(() =>
            {
                MainForm form = PastedForm();
                // This is the shade for cells that hold the selected note.
                Color selected = BorderButton.SelectedColor;
                Assert.True(Share(form, R1C3, selected) < 0.1);
                // selectionButtons[3] selects note 4, and a second click below unchecks it and
                // removes the shading.
                form.selectionButtons[3].PerformClick();   // note 4
                Assert.True(form.selectionButtons[3].Checked);
                Assert.True(Share(form, R1C3, selected) > 0.5);   // notes 1 2 4
                Assert.True(Share(form, R1C4, selected) < 0.1);   // notes 2 6
                form.selectionButtons[3].PerformClick();
                Assert.True(Share(form, R1C3, selected) < 0.1);
                Ui.Close();
            });
        }

        [Fact]
        public void ColourButtonThenCellClickColoursTheCellAndClearEmptiesTheLists()
        {
            Ui.Run(() =>
            {
                MainForm form = PastedForm();
                // The button is cast to ColorButton to learn which colour to look for in the
                // painted cell.
                Color colour = ((ColorButton)form.colorButtons[1]).Color;
                Ui.Call(form, "ColorButton_Click", form.colorButtons[1], EventArgs.Empty);
                Rectangle r = (Rectangle)Ui.Call(form, "GetCellRect", R1C3);
                // A left click at the centre of r1c3's rectangle, so that it lands inside the cell
                // whatever the cell size.
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
                Ui.Call(form, "MainForm_MouseClick", form, click);
                // The click records r1c3 in m_UserCellList2 and paints that cell, but not its
                // neighbour r1c4, in the colour.
                Assert.Equal(new[] { R1C3 }, form.m_UserCellList2);
                Assert.True(Share(form, R1C3, colour) > 0.5);
                Assert.True(Share(form, R1C4, colour) < 0.1);

                form.ColorsClearButton_Click(null, EventArgs.Empty);
                Assert.Empty(form.m_UserCellList2);
                // Clearing also deselects the colour button, leaving SelectedButtonNumber at -1.
                Assert.Equal(-1, ColorButton.SelectedButtonNumber);
                Assert.True(Share(form, R1C3, colour) < 0.1);
                Ui.Close();
            });
        }

        [Fact]
        public void ValidateCellListsEachClashOnceAndNotTheCellItself()
        {
            // MakeMove on a bare Game accepts digits that clash, as the later ValidateBoard
            // failure shows, which is how the test sets up conflicts.
            Game game = new Game();
            Cell cell = new Cell(1, 1);
            CellList list = new CellList();
            game.MakeMove(cell, 5);
            // The cell holds 5 itself, yet it is not counted as clashing with itself.
            Assert.True(game.ValidateCell(cell, 5, ref list));
            Assert.True(game.ValidateBoard());

            Cell[] fives = { new Cell(1, 7), new Cell(0, 1), new Cell(2, 2) };   // row, column and block, block only
            foreach (Cell c in fives)
                game.MakeMove(c, 5);
            Assert.False(game.ValidateCell(cell, 5, ref list));
            // Three clashing cells give exactly three entries, none of which is the cell itself.
            Assert.Equal(fives.Length, list.Count);
            Assert.All(fives, c => Assert.Contains(c, list));
            Assert.False(game.ValidateBoard());

            // A fresh list is passed so that the check sees only this call's entries.
            list = new CellList();
            Assert.True(game.ValidateCell(cell, 4, ref list));
            Assert.Empty(list);
        }

        [Fact]
        public void UpdateBoardNarrowsCandidatesAndReportsImpossibleAndCompleteBoards()
        {
            Game game = new Game();
            // Only the nonzero characters become moves; UpdateBoard then narrows the candidates of
            // the remaining cells.
            for (int i = 0; i < 81; i++)
                if (Puzzle[i] != '0')
                    game.MakeMove(new Cell(i / 9, i % 9), Puzzle[i] - '0');
            CellList list = new CellList();
            Assert.Equal(Game.GameStatus.eValid, game.UpdateBoard(ref list));
            Assert.Equal(new Set(1, 2) + 4, game.GetBoard(R1C3));
            Assert.Equal(new Set(2, 6), game.GetBoard(R1C4));

            // r1c9 loses 9 to r6c9 and 1..8 to its row: no digit left
            Game impossible = new Game();
            for (int col = 0; col < 8; col++)
                impossible.MakeMove(new Cell(0, col), col + 1);
            impossible.MakeMove(new Cell(5, 8), 9);
            Assert.Equal(Game.GameStatus.eInvalid, impossible.UpdateBoard(ref list));
            // UpdateBoard returns eInvalid and lists r1c9, the one cell left with no candidate.
            Assert.Equal(new[] { new Cell(0, 8) }, list);

            // Keeps the current board, with givens and narrowed candidates, for the Restart call
            // at the end.
            game.SetOriginalBoard();
            // The first 80 cells, givens included, are filled from Solution before the last move,
            // which MakeMove accepts.
            for (int i = 0; i < 80; i++)
                game.MakeMove(new Cell(i / 9, i % 9), Solution[i] - '0');
            Assert.True(game.MakeMove(new Cell(8, 8), Solution[80] - '0'));
            Assert.Equal(Game.GameStatus.eComplete, game.UpdateBoard(ref list));
            Assert.Empty(list);

            // Restart goes back to the board kept by SetOriginalBoard, with the player's cells open
            game.Restart();
            Assert.Equal(new Set(1, 2) + 4, game.GetBoard(R1C3));
            Assert.False(game.GetAssigned(R1C3));
        }

        [Fact]
        public void ToggleNoteFlipsTheNotesOfTheCurrentModeOnly()
        {
            Game game = new Game();
            Cell cell = new Cell(4, 4);
            // UserAddsNotes is static and shared across tests, so it is saved here and restored in
            // finally even when an assertion fails.
            bool saved = MainForm.UserAddsNotes;
            try
            {
                MainForm.UserAddsNotes = true;
                // In user mode, only the user notes change: they become {3} while the computer
                // notes stay full.
                Assert.True(game.ToggleNote(cell, 3));
                Assert.Equal(new Set(3), game.GetUserNotes(cell));
                Assert.Equal(Game.SetOfAllElements(), game.GetNotes(cell));
                // In computer mode, 3 leaves the computer notes, and the user notes keep the 3
                // added above.
                MainForm.UserAddsNotes = false;
                Assert.True(game.ToggleNote(cell, 3));
                Assert.Equal(Game.SetOfAllElements() - 3, game.GetNotes(cell));
                Assert.Equal(new Set(3), game.GetUserNotes(cell));

                game.MakeMove(cell, 7);   // an assigned cell keeps its notes
                // ToggleNote returns false on the assigned cell and leaves its notes unchanged.
                Assert.False(game.ToggleNote(cell, 3));
                Assert.Equal(Game.SetOfAllElements() - 3, game.GetNotes(cell));
            }
            finally
            {
                MainForm.UserAddsNotes = saved;
            }
        }
    }
}
