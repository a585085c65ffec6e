using System;
using System.Collections;
using System.Linq;
using Utilities;
using Xunit;

namespace CyviRo.Tests
{
    // The rules the jobs rest on: Solver, Set and CellList operations. Game reads
    // MainForm.MAINFORM, so each test makes the form first.
    public class RuleTests
    {
        // The hidden subset searches of the Medium level report the hints they add.
        [Fact]
        public void HiddenSubsetSearchReportsTheHintsItFinds()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                Ui.Paste(form, "000000500040501078030060002020000050090007000870300961400000080007600030016090000");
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
                    string full = Ui.Grid(order);
                    string digits = Game.Digits().Substring(1);

                    // One blank cell per row: one solution, the grid.
                    char[] puzzle = Ui.Grid(order, true).ToCharArray();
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
                    int[] peerCounts = { 7, 20, 39 };
                    for (int order = 2; order <= 4; order++)
                    {
                        Game.GameOrder = order;
                        int cells = 0;
                        for (Cell c = Cell.First; c <= Cell.Last; c++, cells++)
                        {
                            CellList peers = CellList.GetListOfPeers(c);
                            Assert.Equal(peerCounts[order - 2], peers.Distinct().Count());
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
    }
}
