/*
 * Each test builds a MainForm first and then checks rule code directly: one hidden subset search
 * of HintAnalysis, Solver solution counts for orders 2 to 4, the Set operators and k-subsets, and
 * the peers of cells and cell lists. Tests that change the static Game.GameOrder or the thread
 * culture restore them in finally, putting the order back to 3 so that later tests see a 9x9 game.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Threading;
using Utilities;
using Xunit;

namespace CyviRo.Tests
{
    // The rules the jobs rest on: Solver, Set and CellList operations. Game reads
    // MainForm.MAINFORM, so each test makes the form first.
    public class RuleTests
    {
        // The hidden subset searches of the Medium level report the hints they add, each on its
        // own: the puzzle has them in columns and blocks, so its transpose has them in rows.
        [Fact]
        public void HiddenSubsetSearchReportsTheHintsItFinds()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                string puzzle = "000000500040501078030060002020000050090007000870300961400000080007600030016090000";
                Set all = Set.UniverseSet - Game.GameSize;
                foreach (string name in new[] { "m_RowHintSet", "m_ColHintSet", "m_BlockHintSet" })
                {
                    // For the row field the puzzle is transposed: index i reads puzzle[i % 9 * 9 +
                    // i / 9], so i = 1 takes puzzle[9], the first cell of row 2, turning columns
                    // into rows.
                    Ui.Paste(form, name != "m_RowHintSet" ? puzzle : new string(Enumerable.Range(0, 81).Select(i => puzzle[i % 9 * 9 + i / 9]).ToArray()));
                    HintAnalysis analysis = new HintAnalysis();
                    // Only the field named in this round is set, on a fresh HintAnalysis.
                    Ui.Set(analysis, name, all);
                    // The arguments are kept in an array so that the Hint filled by the reflected
                    // HiddenSubsetHint call can be read back from args[0].
                    object[] args = { new Hint(), Ui.Game(form), 0 };
                    bool found = (bool)Ui.Call(analysis, "HiddenSubsetHint", args);
                    Assert.True(((Hint)args[0]).HintCount > 0, name);
                    Assert.True(found, name);
                }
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
                // The form is only needed to exist, so its return value is ignored.
                Ui.NewForm();
                CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                try
                {
                    // Orders 2, 3 and 4 give sides of 4, 9 and 16 cells, since size = order *
                    // order.
                    Game.GameOrder = order;
                    // The solution is read in cell name order, which in Danish would put "AA" last.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("da-DK");
                    int size = order * order;
                    string full = Ui.Grid(order);
                    // Substring(1) drops the first character, so digits[v - 1] turns solver value
                    // 1 into the first digit symbol.
                    string digits = Game.Digits().Substring(1);

                    // One blank cell per row: one solution, the grid.
                    char[] puzzle = Ui.Grid(order, true).ToCharArray();
                    Solver solver = new Solver(new string(puzzle));
                    ArrayList found = solver.Solve(false);
                    Assert.Single(found);
                    Assert.True(solver.FoundAllSolutions);
                    // The solver's values are mapped through digits and joined, so that they can
                    // be compared with the full grid text.
                    Assert.Equal(full, string.Concat(((Solution)found[0]).m_board.Select(v => digits[v - 1])));

                    // The first cell given the digit of the second: no solution.
                    puzzle[0] = full[1];
                    Assert.Empty(new Solver(new string(puzzle)).Solve(false));

                    // An empty board: the search stops at two when asked, else at a hundred.
                    string empty = new string('.', size * size);
                    solver = new Solver(empty);
                    Assert.Equal(2, solver.Solve(true).Count);
                    // FoundAllSolutions stays false when the search stops at its limit rather than
                    // running out of candidates.
                    Assert.False(solver.FoundAllSolutions);
                    solver = new Solver(empty);
                    Assert.Equal(100, solver.Solve(false).Count);
                    Assert.False(solver.FoundAllSolutions);
                }
                finally
                {
                    // Restores the culture and order even when an assertion fails, so later tests
                    // are unaffected.
                    Thread.CurrentThread.CurrentCulture = culture;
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
                    // a = {1,4,6} and b = {4,9}; + gives the union, - the difference, * the
                    // intersection and ^ the symmetric difference, each also working with a single
                    // element.
                    Set a = new Set(1) + 4 + 6, b = new Set(4, 9);
                    Assert.True(a + b == new Set(1, 4) + 6 + 9);
                    Assert.True(a - b == new Set(1, 6));
                    // The intersection {4} compares equal to the plain int 4.
                    Assert.True(a * b == 4);
                    Assert.True((a ^ b) == new Set(1, 6) + 9 && (a ^ 4) == new Set(1, 6));
                    Assert.True(new Set(1, 6).IsASubsetOf(a) && !b.IsASubsetOf(a) && a.Contains(6) && !a.Contains(5));
                    int e = 0;
                    // GetElement is zero-based: index 2 of {1,4,6} is 6, index 3 fails, and
                    // GetSingleElement fails on a set of three.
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
                            // Builds n choose k one factor at a time, multiplying before dividing
                            // so that each step stays whole; for n = 4, k = 2 this is 1 * 3 / 1 =
                            // 3, then 3 * 4 / 2 = 6.
                            long binomial = 1;
                            for (int i = 1; i <= k; i++)
                                binomial = binomial * (n - k + i) / i;
                            Assert.Equal(binomial, subsets.Length);
                            Assert.All(subsets, s => Assert.Equal(k, s.Size));
                            // No subset repeats, so the count really is the number of different
                            // k-subsets.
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
                    // Each cell has side - 1 peers in its row and again in its column, plus (order
                    // - 1)² more in its block: 3 + 3 + 1 = 7, 8 + 8 + 4 = 20 and 15 + 15 + 9 = 39.
                    int[] peerCounts = { 7, 20, 39 };
                    for (int order = 2; order <= 4; order++)
                    {
                        Game.GameOrder = order;
                        int cells = 0;
                        // Cell supports ++ and <=, so the loop walks every cell from First to
                        // Last, and cells counts them to confirm that the walk covers GameCells.
                        for (Cell c = Cell.First; c <= Cell.Last; c++, cells++)
                        {
                            CellList peers = CellList.GetListOfPeers(c);
                            Assert.Equal(peerCounts[order - 2], peers.Distinct().Count());
                            Assert.Equal(peers.Count, peers.Distinct().Count());
                            Assert.All(peers, p => Assert.True(p.IsValid && p != c && CellList.CellsArePeers(p, c)));
                        }
                        Assert.Equal(Game.GameCells, cells);
                    }

                    // The peers common to any two cells (plain subsets, XY wings), and to three.
                    Game.GameOrder = 3;
                    for (Cell c = Cell.First; c <= Cell.Last; c++)
                    {
                        for (Cell p = Cell.First; p <= Cell.Last; p++)
                        {
                            if (p == c)
                                continue;
                            // The pairwise intersection is what both GetListOfPeers of a two-cell
                            // list and the two-argument overload must return; the message names
                            // both cells if an assertion fails.
                            CellList common = CellList.GetListOfPeers(c) * CellList.GetListOfPeers(p);
                            Assert.True(common.Equals(CellList.GetListOfPeers(new CellList(c) + p)), c.Row + "," + c.Col + " " + p.Row + "," + p.Col);
                            Assert.True(common.Equals(CellList.GetListOfPeers(c, p)));
                        }
                    }
                    // Three cells, (0,0), (0,4) and (1,4), where the first shares a row with the
                    // second and the second shares a column and block with the third.
                    CellList three = new CellList(new Cell(0, 0)) + new Cell(0, 4) + new Cell(1, 4);
                    CellList commonToThree = CellList.GetListOfPeers(three[0]) * CellList.GetListOfPeers(three[1]) * CellList.GetListOfPeers(three[2]);
                    Assert.True(commonToThree.Equals(CellList.GetListOfPeers(three)));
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
