using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CyviRo.Tests
{
    // New game, hints, define game, solving commands and the problem generator, through the
    // handlers the menus and buttons call.
    public class SolveTests
    {
        // A puzzle with one solution (the first of sudoku17.txt), and the same with three more
        // givens: it yields a hint at every level.
        private const string Unique = "000000500040001078030060002020000050090007000800300061400000080007600030016090000";
        internal const string EveryLevel = "000000500040501078030060002020000050090007000870300961400000080007600030016090000";
        // Two solutions that differ in cells 32, 34, 50, 52; with cell 6 changed to 1, none.
        private const string TwoSolutions = "000480500940001678030760402020000000095007004800300901400100080007650030016090000";
        private const string NoSolution = "000480100940001678030760402020000000095007004800300901400100080007650030016090000";

        private static void Click(MainForm form, string handler) => Ui.Call(form, handler, null, EventArgs.Empty);

        // Types each digit of an 81-character text into its cell ('0' is skipped).
        private static void Type(MainForm form, string text)
        {
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] != '0')
                {
                    form.CurrentCell = new Cell(i / 9, i % 9);
                    form.HandleCellEditing(Keys.D0 + (text[i] - '0'));
                }
            }
        }

        private static string Board(Game game, bool givensOnly)
        {
            string s = string.Empty;
            for (Cell c = Cell.First; c <= Cell.Last; c++)
            {
                int n = 0;
                if (game.GetAssigned(c) && (game.GetGame(c) || !givensOnly))
                    game.GetBoard(c).GetSingleElement(ref n);
                s += n;
            }
            return s;
        }

        private static string Solution(Game game) => string.Concat(Enumerable.Range(0, 81).Select(i => game.GetSolution(new Cell(i / 9, i % 9))));

        private static string Text(Solution solution) => string.Concat(solution.m_board);

        // Every row, column and block of a full 9x9 text holds nine different digits.
        private static bool Valid(string s) => Enumerable.Range(0, 81).All(i => s[i] >= '1' && s[i] <= '9' &&
            Enumerable.Range(0, 81).All(j => j == i || s[j] != s[i] || !(j / 9 == i / 9 || j % 9 == i % 9 || j / 27 == i / 27 && j % 9 / 3 == i % 9 / 3)));

        private static List<Hint> Leaves(Hint hint) => Enumerable.Range(0, hint.HintCount).Select(hint.GetLeafHint).ToList();

        [Fact]
        public void NewGameLoadsAPuzzleFromSudoku17WithGivensAndASolution()
        {
            string bundled = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sudoku17.txt");
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                Click(form, "NewDocumentHandler");
                Game game = Ui.Game(form);
                string givens = Board(game, true), solution = Solution(game);
                Assert.Contains(givens, File.ReadAllLines(bundled));
                Assert.True(Valid(solution), solution);
                Assert.All(Enumerable.Range(0, 81), i => Assert.True(givens[i] == '0' || givens[i] == solution[i]));
                Assert.Equal(1, Ui.Get<int>(form, "m_nSolutions"));

                // The loaded game counts as changed: another new game asks first, and Cancel keeps it.
                Assert.Single(Ui.Answering(DialogResult.Cancel, () => Click(form, "NewDocumentHandler")));
                Assert.Same(game, Ui.Game(form));
                Ui.Close();
            });
        }

        [Fact]
        public void HintsOfEachLevelAreFoundAndExplainedAndRefusedOnAWrongDigit()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                Ui.Paste(form, EveryLevel);
                Game game = Ui.Game(form);

                // Easy: the singles found name their cell's solution; Explain shows the chosen hint (after
                // the text of the hints it rests on).
                Click(form, "EasyHintButtonClick");
                List<Hint> easy = Leaves(Ui.Get<Hint>(form, "m_Hint"));
                List<Hint> singles = easy.Where(h => h.EffectiveRule <= Hint.HintRule.eHiddenSingleBlock).ToList();
                Assert.NotEmpty(singles);
                foreach (Hint h in singles)
                {
                    int digit = 0;
                    Assert.True(h.Set.GetSingleElement(ref digit));
                    Assert.Equal(game.GetSolution(h.CellList1[0]), digit);
                }
                Hint shown = easy[Ui.Get<int>(form, "m_nHintToGet")];
                Click(form, "ExplainToolStripButton_Click");
                Assert.EndsWith(Ui.Words(shown.Explanation), Ui.Words(Ui.Get<Control>(form, "HintMessageControl").Text));
                Assert.Equal(shown.CellList1[0], form.CurrentCell);
                Assert.Equal(1, game.Explanations);

                // Each other level finds hints of its own rules only (HintAnalysis.GetHints), and none
                // takes a cell's solution away: hidden subsets keep their digits in their cells, the
                // other rules (but XY chains, which name two digits) remove theirs from them.
                var levels = new (string handler, Hint.HintRule first, Hint.HintRule last)[]
                {
                    ("MediumHintButton_Click", Hint.HintRule.eHiddenSubsetRow, Hint.HintRule.eUniqueRectangle),
                    ("HardHintButtonClick", Hint.HintRule.eXWing, Hint.HintRule.eXYZWing),
                    ("AbsurdHintButton_Click", Hint.HintRule.eXYChain, Hint.HintRule.eColoring)
                };
                foreach (var level in levels)
                {
                    Click(form, level.handler);
                    List<Hint> found = Leaves(Ui.Get<Hint>(form, "m_Hint"));
                    Assert.True(found.Count > 0, level.handler);
                    Assert.All(found, h => Assert.InRange(h.EffectiveRule, level.first, level.last));
                    foreach (Hint h in found.Where(h => h.EffectiveRule != Hint.HintRule.eXYChain))
                    {
                        bool keeps = h.EffectiveRule <= Hint.HintRule.eHiddenSubsetBlock;
                        Assert.All(h.CellList1, c => Assert.True(keeps == h.Set.Contains(game.GetSolution(c)), h.EffectiveRule + " " + h.Explanation));
                    }
                }

                // A wrong digit that clashes with nothing: hints are refused.
                Cell cell = Cell.Null;
                int wrong = 0;
                for (Cell c = Cell.First; c <= Cell.Last && wrong == 0; c++)
                {
                    for (int d = 1; d <= 9 && !game.GetAssigned(c) && wrong == 0; d++)
                    {
                        if (d != game.GetSolution(c) && game.GetBoard(c).Contains(d))
                        {
                            cell = c;
                            wrong = d;
                        }
                    }
                }
                form.CurrentCell = cell;
                Assert.True(form.HandleCellEditing(Keys.D0 + wrong));
                Click(form, "EasyHintButtonClick");
                Assert.Equal("Hints cannot be provided due to board errors (wrong values are assigned or correct notes were deleted).", Ui.Status(form));
                Assert.Null(Ui.Get<Hint[]>(form, "m_CurrentHint")[0]);
                Ui.Close();
            });
        }

        [Fact]
        public void EachPressOfAHintLevelShowsItsNextHint()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                Ui.Paste(form, EveryLevel);
                Click(form, "EasyHintButtonClick");
                Assert.Equal(0, Ui.Get<int>(form, "m_nHintToGet"));
                int count = Ui.Get<Hint>(form, "m_Hint").HintCount;
                Assert.True(count >= 2, "easy hints: " + count);
                for (int press = 1; press <= count; press++)
                {
                    Click(form, "EasyHintButtonClick");
                    Assert.Equal(press % count, Ui.Get<int>(form, "m_nHintToGet"));
                }

                // Another level, and back, starts at the first hint; so does a press after a move.
                Click(form, "EasyHintButtonClick");
                Click(form, "MediumHintButton_Click");
                Assert.Equal(0, Ui.Get<int>(form, "m_nHintToGet"));
                Click(form, "EasyHintButtonClick");
                Assert.Equal(0, Ui.Get<int>(form, "m_nHintToGet"));
                Click(form, "EasyHintButtonClick");
                Game game = Ui.Game(form);
                Cell empty = Cell.First;
                while (game.GetAssigned(empty))
                    empty++;
                form.CurrentCell = empty;
                Assert.True(form.HandleCellEditing(Keys.D0 + game.GetSolution(empty)));
                Click(form, "EasyHintButtonClick");
                Assert.Equal(0, Ui.Get<int>(form, "m_nHintToGet"));
                Ui.Close();
            });
        }

        [Fact]
        public void DefineGameRefusesNoOrSeveralSolutionsLetsTheSeveralBeBrowsedAndAcceptsAUniquePuzzle()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                Click(form, "DefineGameToolStripMenuItem_Click");
                Type(form, NoSolution);
                Click(form, "DefineGameToolStripMenuItem_Click");
                Assert.Equal("This puzzle has no solution.", Ui.Status(form));
                Assert.False(Ui.Get<bool>(form, "m_bDefinedGameValid"));

                // Defining again keeps the entries; mending cell 6 leaves two solutions.
                Click(form, "DefineGameToolStripMenuItem_Click");
                Type(form, "0000005");
                Click(form, "DefineGameToolStripMenuItem_Click");
                Assert.StartsWith("This puzzle has 2 solutions.", Ui.Status(form));
                Assert.Equal(TwoSolutions, Board(Ui.Game(form), true));
                System.Collections.ArrayList solutions = Ui.Get<System.Collections.ArrayList>(form, "m_SolutionSet");
                Assert.NotEqual(Text((Solution)solutions[0]), Text((Solution)solutions[1]));
                foreach (var (handler, n) in new[] { ("RightButton_Click", 0), ("RightButton_Click", 1), ("RightButton_Click", 0), ("LeftButton_Click", 1) })
                {
                    Click(form, handler);
                    Assert.Equal("Solution " + (n + 1), Ui.Status(form));
                    Assert.Equal(Text((Solution)solutions[n]), Board(Ui.Game(form), false));
                }

                // A new definition starts from an empty board; a puzzle with one solution is accepted.
                Ui.Answering(DialogResult.No, () => Click(form, "DefineGameToolStripMenuItem_Click"));
                Assert.Equal(new string('0', 81), Board(Ui.Game(form), false));
                Type(form, Unique);
                Click(form, "DefineGameToolStripMenuItem_Click");
                Assert.True(Ui.Get<bool>(form, "m_bDefinedGameValid"));
                Assert.Equal(1, Ui.Get<int>(form, "m_nSolutions"));
                Assert.Equal(Unique, Board(Ui.Game(form), true));
                Assert.True(Valid(Solution(Ui.Game(form))));
                Ui.Close();
            });
        }

        [Fact]
        public void SolveCellHighlightErrorsRestartAndSolveGame()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                Ui.Paste(form, Unique);
                Game game = Ui.Game(form);
                Game start = new Game(game);

                // A wrong digit in cell a that is the solution of its empty peer b.
                Cell a = Cell.Null, b = Cell.Null;
                for (Cell c = Cell.First; c <= Cell.Last && !a.IsValid; c++)
                {
                    foreach (Cell p in CellList.GetListOfPeers(c))
                    {
                        if (!game.GetAssigned(c) && !game.GetAssigned(p) && game.GetSolution(p) != game.GetSolution(c) && game.GetBoard(c).Contains(game.GetSolution(p)))
                        {
                            a = c;
                            b = p;
                            break;
                        }
                    }
                }
                int digit = game.GetSolution(b);
                form.CurrentCell = a;
                Assert.True(form.HandleCellEditing(Keys.D0 + digit));
                Click(form, "HighlightErrorsToolStripMenuItem_Click");
                Assert.StartsWith("There is 1 incorrect cell", Ui.Status(form));
                Assert.Equal(new CellList(a), Ui.Get<CellList>(form, "m_IllegalCellList"));

                // Solving b puts its digit there and clears the clashing wrong digit.
                form.CurrentCell = b;
                Click(form, "SolveCurrentCellToolStripMenuItem_Click");
                Assert.True(game.GetSolved(b) && game.GetBoard(b) == digit);
                Assert.False(game.GetAssigned(a));
                Assert.Equal(1, game.Solves);

                // Restart goes back to the board as pasted.
                Assert.Single(Ui.Answering(DialogResult.Yes, () => Click(form, "RestartToolStripMenuItem_Click")));
                Assert.True(start.Equals(Ui.Game(form)));

                // Solve game fills every cell with its solution and ends the game.
                Assert.Single(Ui.Answering(DialogResult.Yes, () => Click(form, "SolveGameToolStripMenuItem_Click")));
                game = Ui.Game(form);
                Assert.True(game.GameComplete);
                Assert.Equal(Solution(game), Board(game, false));
                Ui.Close();
            });
        }

        [Fact]
        public void RestartOfADefinedGameGoesBackToItsGivens()
        {
            // The restart copy is taken after the definition is checked, when the empty cells
            // hold their candidates; only the typed digits may come back as givens.
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                Click(form, "DefineGameToolStripMenuItem_Click");
                Type(form, Unique);
                Click(form, "DefineGameToolStripMenuItem_Click");
                Ui.Answering(DialogResult.Yes, () => Click(form, "RestartToolStripMenuItem_Click"));
                Assert.Equal(Unique, Board(Ui.Game(form), false));
                Ui.Close();
            });
        }

        [Fact]
        public void GenerateProblemReturnsAGameWithExactlyOneSolution()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                ProblemGenerator generator = new ProblemGenerator();
                // A few calls, as the last removal tried may or may not leave several solutions.
                for (int run = 0; run < 6; run++)
                {
                    Game game = null;
                    Ui.Answering(DialogResult.OK, () => game = generator.GenerateProblem());
                    string stored = Solution(game), givens = Board(game, true);
                    Assert.True(Valid(stored), stored);
                    Assert.All(Enumerable.Range(0, 81), i => Assert.True(givens[i] == '0' || givens[i] == stored[i]));
                    System.Collections.ArrayList solutions = form.SolveGame(game, false);
                    Assert.Single(solutions);
                    Assert.Equal(stored, Text((Solution)solutions[0]));
                }
                Ui.Close();
            });
        }
    }
}
