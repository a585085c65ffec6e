using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utilities;
using Xunit;

namespace CyviRo.Tests
{
    // The rules the jobs rest on: Solver, Set and CellList operations, undo/redo through Game and
    // the game file round trip. Game reads MainForm.MAINFORM, so each test makes the form first.
    public class RuleTests
    {
        // The pattern grid of an order: row r is the first row shifted by order*(r%order) + r/order.
        private static string Grid(int order)
        {
            int size = order * order;
            string digits = Game.Digits(order).Substring(1);
            return string.Concat(Enumerable.Range(0, size * size).Select(i => digits[(order * (i / size % order) + i / size / order + i % size) % size]));
        }

        private static void Paste(MainForm form, string text)
        {
            Clipboard.SetText(text);
            Ui.Answering(DialogResult.No, () => Ui.Call(form, "PasteToolStripMenuItem_Click", null, EventArgs.Empty));
        }

        // The hidden subset searches of the Medium level report the hints they add.
        [Fact]
        public void HiddenSubsetSearchReportsTheHintsItFinds()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                Paste(form, "000000500040501078030060002020000050090007000870300961400000080007600030016090000");
                HintAnalysis analysis = new HintAnalysis();
                Set all = Set.UniverseSet - Game.GameSize;
                foreach (string name in new[] { "m_RowHintSet", "m_ColHintSet", "m_BlockHintSet" })
                    Ui.Set(analysis, name, all);
                object[] args = { new Hint(), Ui.Game(form), 0 };
                bool found = (bool)Ui.Call(analysis, "HiddenSubsetHint", args);
                Assert.True(((Hint)args[0]).HintCount > 0);
                Assert.True(found);
                Ui.Close();
            });
        }

        [Theory]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        public void SolverFindsNoneOneOrSeveralSolutions(int order)
        {
            Ui.Run(() =>
            {
                Ui.NewForm();
                try
                {
                    Game.GameOrder = order;
                    int size = order * order;
                    string full = Grid(order);
                    string digits = Game.Digits().Substring(1);

                    // One blank cell per row: one solution, the grid.
                    char[] puzzle = full.ToCharArray();
                    for (int r = 0; r < size; r++)
                        puzzle[r * size + r] = '.';
                    Solver solver = new Solver(new string(puzzle));
                    ArrayList found = solver.Solve(false);
                    Assert.Single(found);
                    Assert.True(solver.FoundAllSolutions);
                    Assert.Equal(full, string.Concat(((Solution)found[0]).m_board.Select(v => digits[v - 1])));

                    // The first cell given the digit of the second: no solution.
                    puzzle[0] = full[1];
                    Assert.Empty(new Solver(new string(puzzle)).Solve(false));

                    // An empty board: the search stops at two when asked, else at a hundred.
                    string empty = new string('.', size * size);
                    solver = new Solver(empty);
                    Assert.Equal(2, solver.Solve(true).Count);
                    Assert.False(solver.FoundAllSolutions);
                    solver = new Solver(empty);
                    Assert.Equal(100, solver.Solve(false).Count);
                    Assert.False(solver.FoundAllSolutions);
                }
                finally
                {
                    Game.GameOrder = 3;
                    Ui.Close();
                }
            });
        }

        [Fact]
        public void SetOperatorsAndKSubsets()
        {
            Ui.Run(() =>
            {
                Ui.NewForm();
                try
                {
                    Set a = new Set(1) + 4 + 6, b = new Set(4, 9);
                    Assert.True(a + b == new Set(1, 4) + 6 + 9);
                    Assert.True(a - b == new Set(1, 6));
                    Assert.True(a * b == 4);
                    Assert.True((a ^ b) == new Set(1, 6) + 9 && (a ^ 4) == new Set(1, 6));
                    Assert.True(new Set(1, 6).IsASubsetOf(a) && !b.IsASubsetOf(a) && a.Contains(6) && !a.Contains(5));
                    int e = 0;
                    Assert.True(a.GetElement(2, ref e) && e == 6);
                    Assert.False(a.GetElement(3, ref e) || a.GetSingleElement(ref e));
                    Assert.True((a * b).GetSingleElement(ref e) && e == 4);
                    Assert.Equal("{1,4,6}", a.ToString());

                    // The hints take every k-subset of the GameSize positions of a house.
                    for (int order = 2; order <= 4; order++)
                    {
                        Game.GameOrder = order;
                        new Game();
                        int n = Game.GameSize;
                        for (int k = 1; k < n; k++)
                        {
                            Set[] subsets = Set.GetAllKSubsets(n, k);
                            long binomial = 1;
                            for (int i = 1; i <= k; i++)
                                binomial = binomial * (n - k + i) / i;
                            Assert.Equal(binomial, subsets.Length);
                            Assert.All(subsets, s => Assert.Equal(k, s.Size));
                            Assert.Equal(subsets.Length, subsets.Distinct().Count());
                        }
                    }
                }
                finally
                {
                    Game.GameOrder = 3;
                    Ui.Close();
                }
            });
        }

        [Fact]
        public void PeersOfCellsAndOfCellListsForOrders2To4()
        {
            Ui.Run(() =>
            {
                Ui.NewForm();
                try
                {
                    for (int order = 2; order <= 4; order++)
                    {
                        Game.GameOrder = order;
                        int cells = 0;
                        for (Cell c = Cell.First; c <= Cell.Last; c++, cells++)
                        {
                            CellList peers = CellList.GetListOfPeers(c);
                            Assert.Equal(2 * (Game.GameSize - 1) + (order - 1) * (order - 1), peers.Distinct().Count());
                            Assert.Equal(peers.Count, peers.Distinct().Count());
                            Assert.All(peers, p => Assert.True(p.IsValid && p != c && CellList.CellsArePeers(p, c)));
                        }
                        Assert.Equal(Game.GameCells, cells);
                    }

                    // The peers common to two cells of one house (plain subsets, XY wings).
                    Game.GameOrder = 3;
                    for (Cell c = Cell.First; c <= Cell.Last; c++)
                    {
                        foreach (Cell p in CellList.GetListOfPeers(c))
                        {
                            CellList common = CellList.GetListOfPeers(c) * CellList.GetListOfPeers(p);
                            Assert.True(common.Equals(CellList.GetListOfPeers(new CellList(c) + p)), c.Row + "," + c.Col + " " + p.Row + "," + p.Col);
                            Assert.True(common.Equals(CellList.GetListOfPeers(c, p)));
                        }
                    }
                }
                finally
                {
                    Game.GameOrder = 3;
                    Ui.Close();
                }
            });
        }

        [Fact]
        public void UndoThenRedoOfADigitAndOfANoteRestoresTheBoardExactly()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                Paste(form, "000000500040001078030060002020000050090007000800300061400000080007600030016090000");
                Game game = Ui.Game(form);
                Cell cell = new Cell(0, 0), other = new Cell(0, 1);
                foreach (System.Action move in new System.Action[]
                {
                    () => { form.CurrentCell = cell; Assert.True(form.HandleCellEditing(Keys.D0 + game.GetSolution(cell))); },
                    () => Ui.Call(form, "ToggleElement", other, game.GetSolution(other))
                })
                {
                    Game before = new Game(game);
                    move();
                    Game after = new Game(game);
                    Assert.False(after.Equals(before));
                    game.UndoOneAction(out Cell undone, out Cell next);
                    Assert.True(game.Equals(before));
                    game.RedoOneAction();
                    Assert.True(game.Equals(after));
                }
                Ui.Close();
            });
        }

        [Fact]
        public void AGameWrittenAndReadBackEqualsTheOriginal()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                try
                {
                    // A 4x4 game with a move and a note, read back while a 9x9 one is set up.
                    Paste(form, ".2343.1223.1412.");
                    Game game = Ui.Game(form);
                    form.CurrentCell = new Cell(0, 0);
                    Assert.True(form.HandleCellEditing(Keys.D1));
                    Ui.Call(form, "ToggleElement", new Cell(1, 1), 4);
                    MemoryStream stream = new MemoryStream();
                    game.WriteGame(new BinaryWriter(stream), false);

                    Game.GameOrder = 3;
                    stream.Position = 0;
                    BinaryReader reader = new BinaryReader(stream);
                    new Game().ReadGameOrder(reader);
                    Assert.Equal(2, Game.GameOrder);
                    Game read = new Game();
                    read.ReadGame(reader);
                    Assert.True(read.Equals(game));
                    Assert.Equal(2, read.UndoActionListSize);
                    Assert.Equal(game.GetUndoAction(1).ToString(), read.GetUndoAction(1).ToString());
                    Assert.Equal(stream.Length, stream.Position);
                }
                finally
                {
                    Game.GameOrder = 3;
                    Ui.Close();
                }
            });
        }
    }
}
