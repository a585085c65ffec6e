/*
 * Tests game files and printing by driving MainForm, mostly through private members called by name
 * with Ui.Call. A game is set up by pasting Puzzle and typing moves, written with WriteGameToFile,
 * then read back with OpenFile. Board turns every cell's state into one string, so a round trip is
 * checked with one comparison, alongside the undo and redo lists. Temporary files are made before
 * Ui.Run and deleted after it returns. Game.GameOrder is static, so the tests that change it set
 * it back to 3 in a finally block, which leaves later tests a 9x9 board.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace CyviRo.Tests
{
    // Game files: save, open, the command-line file, the recovery file, header checks; printing.
    public class FileTests
    {
        // Every cell's board, notes, user notes, given/assigned flags and solution
        private static string Board(Game g)
        {
            // Cells follow one another in Cell order and each ends in a space, so two games give
            // equal strings only if every cell matches field by field.
            StringBuilder s = new StringBuilder();
            for (Cell c = Cell.First; c <= Cell.Last; c++)
                s.Append(g.GetBoard(c)).Append(g.GetNotes(c)).Append(g.GetUserNotes(c))
                 .Append(g.GetAssigned(c) ? 'a' : '-').Append(g.GetGame(c) ? 'g' : '-').Append(g.GetSolution(c)).Append(' ');
            return s.ToString();
        }

        /// <summary>
        /// The cells without an assigned digit, in Cell order; on a newly pasted Puzzle the first
        /// one is the cell of the first '.', since pasted digits count as assigned.
        /// </summary>
        private static List<Cell> Free(Game g)
        {
            List<Cell> free = new List<Cell>();
            for (Cell c = Cell.First; c <= Cell.Last; c++)
                if (!g.GetAssigned(c))
                    free.Add(c);
            return free;
        }

        /// <summary>
        /// Digits row by row with '.' for empty; it is pasted as one 81-character line, which gives
        /// a 9x9 game.
        /// </summary>
        private const string Puzzle = "53..7....6..195....98....6.8...6...34..8.3..17...2...6.6....28....419..5....8..79";

        // A pasted puzzle with its first empty cell solved by a typed digit
        private static MainForm NewGameWithAMove()
        {
            MainForm form = Ui.NewForm();
            Ui.Paste(form, Puzzle);
            Game g = Ui.Game(form);
            form.CurrentCell = Free(g)[0];
            // The digit's character doubles as its key code, because Keys.D1 to Keys.D9 share the
            // codes of '1' to '9'. Typing the solution makes the move valid, and HandleCellEditing
            // returns true when it takes the key.
            Assert.True(form.HandleCellEditing((Keys)Game.Digits()[g.GetSolution(form.CurrentCell)]));
            return form;
        }

        /// <summary>
        /// The bool is whether the file was read as a game; the refusal tests expect false together
        /// with the invalid-file message in the status line.
        /// </summary>
        private static bool Open(MainForm form, string file) => (bool)Ui.Call(form, "OpenFile", file, true);

        [Fact]
        public void SaveThenOpenGivesBackBoardNotesColoursAndUndoLists()
        {
            // Made outside Ui.Run, so the File.Delete at the end runs after the form has been
            // closed.
            string file = Path.GetTempFileName();
            Ui.Run(() =>
            {
                MainForm form = NewGameWithAMove();
                Game g = Ui.Game(form);
                List<Cell> free = Free(g);
                // Two toggles, with the second one undone, leave two undo entries (the typed digit
                // and the first toggle) and one redo entry; the asserts below check these counts
                // before the write.
                Ui.Call(form, "ToggleElement", free[0], g.GetSolution(free[0]));
                Ui.Call(form, "ToggleElement", free[1], g.GetSolution(free[1]));
                Ui.Call(form, "UndoActions", 1);
                // Lists 1 and 4 get one cell each and list 2 stays empty, so both a filled list
                // and an empty list must come through the file.
                form.m_UserCellList1 += free[2];
                form.m_UserCellList4 += free[3];
                // Checks the second colour button; its checked state is read back after opening.
                Ui.Call(form, "ColorButton_Click", form.colorButtons[1], EventArgs.Empty);
                string board = Board(g);
                string undo = string.Join("|", (string[])Ui.Call(form, "GetActionStringArray", false));
                string redo = string.Join("|", (string[])Ui.Call(form, "GetActionStringArray", true));
                Assert.Equal(2, undo.Split('|').Length);
                Assert.Single(redo.Split('|'));
                Ui.Call(form, "WriteGameToFile", file, true);

                // The game is cleared first, so every assert after the open can pass only on data
                // read from the file.
                Ui.Call(form, "InitializeForNewGame", true, true);
                Assert.True(Open(form, file));
                g = Ui.Game(form);
                Assert.Equal(board, Board(g));
                Assert.Equal(undo, string.Join("|", (string[])Ui.Call(form, "GetActionStringArray", false)));
                Assert.Equal(redo, string.Join("|", (string[])Ui.Call(form, "GetActionStringArray", true)));
                Assert.Equal(new CellList(free[2]), form.m_UserCellList1);
                Assert.Empty(form.m_UserCellList2);
                Assert.Equal(new CellList(free[3]), form.m_UserCellList4);
                Assert.True(form.colorButtons[1].IsChecked());

                // a paste whose save first fails to write (a folder that is a file) keeps the game
                form.CurrentCell = free[4];
                Assert.True(form.HandleCellEditing((Keys)Game.Digits()[g.GetSolution(free[4])]));
                board = Board(g);
                // The temporary file stands where a folder should be, so no save to x.hsg under it
                // can succeed. Yes answers the question asked before the paste, and the board must
                // still equal the snapshot taken after the second move.
                form.FileName = Path.Combine(file, "x.hsg");
                Clipboard.SetText(Puzzle);
                Ui.Answering(DialogResult.Yes, () => Ui.Call(form, "PasteToolStripMenuItem_Click", null, EventArgs.Empty));
                Assert.Equal(board, Board(Ui.Game(form)));

                // a file that is not a game is refused and leaves an empty board
                File.WriteAllText(file, "not a game");
                Assert.False(Open(form, file));
                Assert.Equal(Ui.Res("errorInvalidFile"), Ui.Status(form));
                // GameCells free cells means that no cell holds a digit after the refused open.
                Assert.Equal(Game.GameCells, Free(Ui.Game(form)).Count);
                Ui.Close();
            });
            File.Delete(file);
        }

        [Fact]
        public void GameFileGivenOnTheCommandLineIsOpenedAtStart()
        {
            string file = Path.GetTempFileName();
            Ui.Run(() =>
            {
                MainForm form = NewGameWithAMove();
                string board = Board(Ui.Game(form));
                Ui.Call(form, "WriteGameToFile", file, true);

                // NewForm with a path must load that game at start and take the path as FileName.
                form = Ui.NewForm(file);
                Assert.Equal(board, Board(Ui.Game(form)));
                Assert.Equal(file, form.FileName);
                Ui.Close();
            });
            File.Delete(file);
        }

        [Fact]
        public void TempFileWrittenAfterAMoveIsRecoveredByTheNextStart()
        {
            Ui.Run(() =>
            {
                MainForm first = NewGameWithAMove();
                string board = Board(Ui.Game(first));
                // the first window is still open, as after a crash: the next one finds its temp file
                MainForm second = new MainForm("");
                try
                {
                    // Showing the form and pumping messages runs its start-up. Answering says Yes
                    // to each question and returns their texts, and the only question asked must
                    // be the recovery query.
                    List<string> asked = Ui.Answering(DialogResult.Yes, () => { second.Show(); Application.DoEvents(); });
                    Assert.Equal(new[] { Ui.Res("queryRecoveryFile") }, asked);
                    Assert.Equal(board, Board(Ui.Game(second)));
                }
                finally
                {
                    // The None member of the saved-status enum is fetched through the type of the
                    // first form's field, so the enum is never named here. The second form gets
                    // this value before Dispose.
                    Ui.Set(second, "m_eGameSavedStatus", Ui.Get<object>(first, "m_eGameSavedStatus").GetType().GetField("None").GetValue(null));
                    second.Dispose();
                    Ui.Close();
                }
            });
        }

        // Each of version, game key, order and board key spoilt in turn is refused
        [Fact]
        public void GameFileWithABadHeaderIsRefused()
        {
            string file = Path.GetTempFileName();
            string bad = Path.GetTempFileName();
            Ui.Run(() =>
            {
                MainForm form = NewGameWithAMove();
                Ui.Call(form, "WriteGameToFile", file, true);
                byte[] good = File.ReadAllBytes(file);
                // Each pair is a byte offset and the int written there, one pair per header field
                // at offsets 0, 4, 8 and 12: a version one past the one written, 1 for either key,
                // and order 5.
                int[][] spoilt = { new[] { 0, Game.m_nWriteFileVersion + 1 }, new[] { 4, 1 }, new[] { 8, 5 }, new[] { 12, 1 } };
                foreach (int[] s in spoilt)
                {
                    // Each try starts from a fresh copy of the good bytes, so only one field is
                    // wrong at a time; BitConverter writes the int in the machine's byte order.
                    byte[] bytes = (byte[])good.Clone();
                    BitConverter.GetBytes(s[1]).CopyTo(bytes, s[0]);
                    File.WriteAllBytes(bad, bytes);
                    Assert.False(Open(form, bad));
                    Assert.Equal(Ui.Res("errorInvalidFile"), Ui.Status(form));
                    // A refused file must leave the static order at 3, the order of the pasted 9x9
                    // game.
                    Assert.Equal(3, Game.GameOrder);
                }
                // The untouched file still opens, so each refusal came from the changed bytes
                // alone.
                Assert.True(Open(form, file));
                Ui.Close();
            });
            File.Delete(file);
            File.Delete(bad);
        }

        // A game of another order, with a move and a note, is read back with its order while a 9x9
        // one is on the board.
        [Theory]
        [InlineData(2)]
        [InlineData(4)]
        public void GameOfAnotherOrderRoundTripsWithItsOrder(int order)
        {
            string file = Path.GetTempFileName();
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                try
                {
                    // Grid(order, true) is split into order*order rows (for order 2, four rows of
                    // four), and the paste sets the order from it.
                    Ui.Paste(form, Ui.Rows(Ui.Grid(order, true), order * order));
                    Assert.Equal(order, Game.GameOrder);
                    Game g = Ui.Game(form);
                    form.CurrentCell = new Cell(0, 0);
                    Assert.True(form.HandleCellEditing((Keys)Game.Digits()[g.GetSolution(form.CurrentCell)]));
                    // The typed digit and this toggle give the two undo entries that are checked
                    // before the write.
                    Ui.Call(form, "ToggleElement", new Cell(1, 1), g.GetSolution(new Cell(1, 1)));
                    string board = Board(g);
                    string undo = string.Join("|", (string[])Ui.Call(form, "GetActionStringArray", false));
                    Assert.Equal(2, undo.Split('|').Length);
                    Ui.Call(form, "WriteGameToFile", file, true);

                    // Pasting the 81-cell Puzzle sets order 3, so the open must switch the order
                    // back to the file's.
                    Ui.Paste(form, Puzzle);
                    Assert.Equal(3, Game.GameOrder);
                    Assert.True(Open(form, file));
                    Assert.Equal(order, Game.GameOrder);
                    Assert.Equal(board, Board(Ui.Game(form)));
                    Assert.Equal(undo, string.Join("|", (string[])Ui.Call(form, "GetActionStringArray", false)));
                }
                finally
                {
                    Game.GameOrder = 3;
                    Ui.Close();
                }
            });
            File.Delete(file);
        }

        // The board is painted on a bitmap laid out for the margins and drawn there on the page:
        // a given's cell shows its digit, an empty cell without the note 5 has nothing at its centre.
        [Fact]
        public void PrintPageDrawsTheBoardWithItsDigits()
        {
            Ui.Run(() =>
            {
                MainForm form = NewGameWithAMove();
                using (Bitmap page = new Bitmap(850, 1100))
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    Rectangle margins = new Rectangle(100, 100, 650, 900);
                    // The margin bounds are 650 by 900 at (100,100) on an 850 by 1100 page.
                    // HasMorePages is set true first, so the assert below shows that the handler
                    // cleared it for a single page.
                    PrintPageEventArgs e = new PrintPageEventArgs(g, margins, new Rectangle(0, 0, 850, 1100), new PageSettings());
                    e.HasMorePages = true;
                    Ui.Call(form, "Pd_PrintPage", null, e);
                    Assert.False(e.HasMorePages);
                    int Dark(Cell cell)
                    {
                        // GetCellRect is measured from the board's origin, so the rectangle is
                        // shifted by the margin origin. Shrinking each side by a third keeps the
                        // middle third: a 60 pixel cell gives a 20 by 20 square.
                        Rectangle r = (Rectangle)Ui.Call(form, "GetCellRect", cell);
                        r.Offset(margins.Location);
                        r.Inflate(-r.Width / 3, -r.Height / 3);
                        // Pixels with a brightness under 0.5 count as ink.
                        int n = 0;
                        for (int x = r.Left; x < r.Right; x++)
                            for (int y = r.Top; y < r.Bottom; y++)
                                if (page.GetPixel(x, y).GetBrightness() < 0.5f)
                                    n++;
                        return n;
                    }
                    Assert.True(Dark(new Cell(0, 0)) > 10, Dark(new Cell(0, 0)).ToString());   // the given 5
                    Assert.Equal(0, Dark(new Cell(0, 3)));   // row 1 holds 5
                }
                Ui.Close();
            });
        }
    }
}
