using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ImageProcessing;
using Xunit;

namespace CyviRo.Tests
{
    public class CopyPasteTests
    {
        // The first puzzle of sudoku17.txt (one solution), and the board as read back, '.' for empty.
        private const string Puzzle = "000000500040001078030060002020000050090007000800300061400000080007600030016090000";
        private static readonly string Dots = Puzzle.Replace('0', '.');

        // The board is pasted as rows; each copy format is pasted back.
        [Theory]
        [InlineData(3)]
        [InlineData(4)]
        public void CopyWritesEachFormatsLayoutAndItPastesBack(int order)
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                try
                {
                    string board = order == 3 ? Dots : Ui.Grid(4, true);
                    Ui.Paste(form, Ui.Rows(board, order * order));
                    // Per format of the 9x9 board: a line of its own shape, and its line count.
                    var shape = new (int line, string text, int count)[]
                    {
                        (0, Dots, 1),
                        (1, ".4...1.78", 9),
                        (3, "---+---+---", 11),
                        (2, "|.4.|..1|.78|", 13),
                        (4, "+-------+-------+-------+", 13),
                        (2, "| 2569  4     259   | 259   235   1     | 369   7     8     |", 13),
                    };
                    for (int format = 0; format < 6; format++)
                    {
                        MainForm.m_Options.m_nCopyFormat = format;
                        Ui.Call(form, "CopyToolStripMenuItem_Click", null, EventArgs.Empty);
                        string[] lines = Clipboard.GetText().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                        if (order == 3)
                        {
                            Assert.Equal(shape[format].count, lines.Length);
                            Assert.Equal(shape[format].text, lines[shape[format].line]);
                        }

                        Ui.Call(form, "InitializeForNewGame", true, false);
                        Ui.Call(form, "PasteToolStripMenuItem_Click", null, EventArgs.Empty);
                        // Format 5 lists candidates, so a cell with one candidate comes back filled.
                        Assert.Equal(board, format == 5 ? Mask(Board(form), board) : Board(form));
                    }
                }
                finally
                {
                    Game.GameOrder = 3;
                    Ui.Close();
                }
            });
        }

        // Text from a Linux editor or terminal ends its lines in LF only.
        [Fact]
        public void RowsWithLfLineEndsPaste()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                Ui.Paste(form, Ui.Rows(Dots, 9).Replace("\r\n", "\n"));
                Assert.Equal(Dots, Board(form));
                Ui.Close();
            });
        }

        [Fact]
        public void EachTextLayoutPastesTheBoard()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                string rows = Layout(d => d, "", "", "", null, false);
                var texts = new (string parser, string text)[]
                {
                    ("PasteWebFriendly", "*-." + Puzzle.Substring(3)),
                    ("PasteVBForumsContest", rows),
                    ("PasteSadmanSoftware", "# two comment lines\r\n#\r\n[PUZZLE]\r\n" + rows),
                    ("PasteSimpleSudoku", Layout(d => d, "|", "|", "|", "+---+---+---+", true)),
                    ("PasteSimpleSudokuWithSpaces", Layout(d => d + " ", "| ", "| ", "|", "+-------+-------+-------+", true)),
                    ("PasteSimpleSudokuExpanded", Layout(d => d == "." ? "12 " : d + " ", "| ", "| ", "|", "*----*", true)),
                    ("PasteMiscellaneous1", Layout(d => d + " ", "| ", "", "", "------+-------+------", false)),
                };
                foreach (var t in texts)
                {
                    Ui.Call(form, "InitializeForNewGame", true, false);
                    Assert.True(PasteText(form, t.text), t.parser);
                    Assert.Equal(Dots, Board(form));
                    Assert.True((bool)Ui.Call(form, t.parser, t.text), t.parser);
                    // The expanded layout's several-symbol entries become notes.
                    if (t.parser == "PasteSimpleSudokuExpanded")
                        Assert.Equal("{1,2}", Ui.Game(form).GetNotes(new Cell(0, 0)).ToString());
                }
                Ui.Close();
            });
        }

        // Pasting sets the order; the length of a one-line board picks its order, so its digits
        // are those of that order, whatever order the board on screen has.
        [Fact]
        public void PastingFourAndSixteenBoardsSetsTheOrder()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                try
                {
                    Ui.Paste(form, "12.4341221434.21");
                    Assert.Equal(2, Game.GameOrder);
                    Assert.Equal("12.4341221434.21", Board(form));

                    string grid = Ui.Grid(4, true);
                    Assert.True(PasteText(form, grid), "256 letters on a 4x4 board");
                    Assert.Equal(4, Game.GameOrder);
                    Assert.Equal(grid, Board(form));
                    Assert.True(PasteText(form, Puzzle), "81 digits on a 16x16 board");
                    Assert.Equal(Dots, Board(form));
                }
                finally
                {
                    Game.GameOrder = 3;
                    Ui.Close();
                }
            });
        }

        [Fact]
        public void UnknownTextAndInvalidPuzzlesAreRefused()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                Ui.Paste(form, Puzzle);
                Ui.Paste(form, "this is not a sudoku");
                Assert.Equal("Unrecognized format - paste ignored", Ui.Status(form));
                Assert.Equal(Dots, Board(form));
                // A full board whose first two columns each hold a digit twice.
                Ui.Paste(form, "21" + Full9().Substring(2));
                Assert.Equal("Invalid puzzle - paste ignored", Ui.Status(form));
                Ui.Close();
            });
        }

        [Fact]
        public void PictureOfAPuzzleIsRecognised()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                using (Bitmap picture = Render(form.Font.FontFamily))
                {
                    string read = new ImageAnalysis().Recognize(picture, out Bitmap binary, out ArrayList blobs, out short[,] ids);
                    Assert.Equal(Dots, read);
                    // The paste command hands the text read to PasteText (Mono's clipboard holds no
                    // pictures, so the command itself cannot be given one here).
                    Assert.True(PasteText(form, read));
                    Assert.Equal(Dots, Board(form));
                }
                // With debug recognition on, the binary picture keeps its pixels once the arrays it
                // was made from are collected and their memory is reused.
                MainForm.m_DebugRecognition = true;
                Bitmap shown;
                try
                {
                    using (Bitmap picture = Render(form.Font.FontFamily))
                        new ImageAnalysis().Recognize(picture, out shown, out ArrayList blobs, out short[,] ids);
                }
                finally
                {
                    MainForm.m_DebugRecognition = false;
                }
                Ui.Get<Form>(form, "erodedForm").Dispose();
                GC.Collect();
                int[][] reused = { new int[380 * 380], new int[380 * 380] };
                Assert.Equal(Color.White.ToArgb(), shown.GetPixel(10, 10).ToArgb());
                shown.Dispose();
                // A white picture has no board in it and yields nothing.
                using (Bitmap blank = new Bitmap(200, 200))
                {
                    using (Graphics g = Graphics.FromImage(blank))
                        g.Clear(Color.White);
                    Assert.Equal("", new ImageAnalysis().Recognize(blank, out Bitmap binary, out ArrayList blobs, out short[,] ids));
                }
                Ui.Close();
            });
        }

        [Fact]
        public void ParsersRefuseMalformedText()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                string rows = Layout(d => d, "", "", "", null, false);
                string boxed = Layout(d => d, "|", "|", "|", "+---+---+---+", true);
                string spaced = Layout(d => d + " ", "| ", "| ", "|", "+-------+-------+-------+", true);
                string expanded = Layout(d => d == "." ? "12 " : d + " ", "| ", "| ", "|", "*----*", true);
                string compact = Layout(d => d + " ", "| ", "", "", "------+-------+------", false);
                var bad = new (string parser, string text)[]
                {
                    ("PasteWebFriendly", Dots.Substring(1)),                    // 80 cells
                    ("PasteWebFriendly", "x" + Dots.Substring(1)),              // not a digit or empty mark
                    ("PasteVBForumsContest", rows.Replace(".4...1.78", ".4...1.7")), // short row
                    ("PasteVBForumsContest", rows.Replace('.', '0')),           // '0' is no empty mark here
                    ("PasteSadmanSoftware", "# comment\r\n" + rows),            // no [PUZZLE] line
                    ("PasteSadmanSoftware", "#\r\n[PUZZLE]\r\n"),               // no rows after it
                    ("PasteSimpleSudoku", boxed.Replace("+---+---+---+", "+---+-5-+---+")), // digit in a separator
                    ("PasteSimpleSudoku", boxed.Replace("|.4.|", "/.4.|")),     // bar missing
                    ("PasteSimpleSudokuWithSpaces", spaced.Replace("| . 4", "|. 4 ")), // no space after the bar
                    ("PasteSimpleSudokuExpanded", expanded.Replace("| 12 4 12 |", "  12 4 12 |")), // one bar short
                    ("PasteSimpleSudokuExpanded", expanded.Replace("*----*", "* -- *")), // space in a separator
                    ("PasteMiscellaneous1", compact.Replace("------+-------+------", "======+=======+======")),
                    ("PasteMiscellaneous1", compact.Replace(". . 1 | . 7 8", ". . 1 . | 7 8")), // inner bar moved
                };
                Assert.True(PasteText(form, Puzzle));
                foreach (var t in bad)
                {
                    Assert.False((bool)Ui.Call(form, t.parser, t.text), t.parser + ": " + t.text);
                    Assert.False(PasteText(form, t.text), t.text);
                }
                Assert.Equal(Dots, Board(form));
                Ui.Close();
            });
        }

        // The assigned digits of the board, row by row, '.' for a cell without one.
        private static string Board(MainForm form)
        {
            Game game = Ui.Game(form);
            string s = "";
            for (Cell c = Cell.First; c <= Cell.Last; c++)
            {
                int v = 0;
                if (game.GetAssigned(c))
                    game.GetBoard(c).GetSingleElement(ref v);
                s += v > 0 ? Game.Digits()[v] : '.';
            }
            return s;
        }

        // Keeps the characters of s where like has no '.'.
        private static string Mask(string s, string like) =>
            new string(s.Select((ch, i) => like[i] == '.' ? '.' : ch).ToArray());

        private static bool PasteText(MainForm form, string text) => (bool)Ui.Call(form, "PasteText", text);


        // A full, valid 9x9 board.
        private static string Full9() =>
            string.Concat(Enumerable.Range(0, 81).Select(k => (char)('1' + (3 * (k / 9 % 3) + k / 27 + k % 9) % 9)));

        // Puzzle as text lines: each cell through cell ('.' for empty), boxes joined by bar between
        // left and right, with sep (if any) between bands, and around them when framed.
        private static string Layout(Func<string, string> cell, string bar, string left, string right, string sep, bool framed)
        {
            List<string> lines = new List<string>();
            for (int r = 0; r < 9; r++)
            {
                if (r % 3 == 0 && sep != null && (r > 0 || framed))
                    lines.Add(sep);
                lines.Add(left + string.Join(bar, Enumerable.Range(0, 3).Select(b =>
                    string.Concat(Enumerable.Range(0, 3).Select(c => cell(Dots.Substring(r * 9 + b * 3 + c, 1)))))) + right);
            }
            if (framed)
                lines.Add(sep);
            return string.Join("\r\n", lines) + "\r\n";
        }

        // Puzzle drawn as a clean grid: thin cell lines, thick block lines, black digits on white.
        private static Bitmap Render(FontFamily family)
        {
            const int cell = 40, margin = 10;
            Bitmap picture = new Bitmap(9 * cell + 2 * margin, 9 * cell + 2 * margin);
            using (Graphics g = Graphics.FromImage(picture))
            using (Font font = new Font(family, 24, GraphicsUnit.Pixel))
            using (StringFormat centred = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.Clear(Color.White);
                for (int i = 0; i <= 9; i++)
                {
                    using (Pen pen = new Pen(Color.Black, i % 3 == 0 ? 3 : 1))
                    {
                        g.DrawLine(pen, margin + i * cell, margin, margin + i * cell, margin + 9 * cell);
                        g.DrawLine(pen, margin, margin + i * cell, margin + 9 * cell, margin + i * cell);
                    }
                }
                for (int k = 0; k < 81; k++)
                {
                    if (Puzzle[k] != '0')
                        g.DrawString(Puzzle.Substring(k, 1), font, Brushes.Black, new RectangleF(margin + k % 9 * cell, margin + k / 9 * cell, cell, cell), centred);
                }
            }
            return picture;
        }
    }
}
