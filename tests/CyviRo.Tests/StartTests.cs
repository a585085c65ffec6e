/*
 * Checks on the test UI thread that a fresh main window lays out a board over 100 pixels each way,
 * uses game order 3, assigns no cells and shows its toolbar.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace CyviRo.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowStartsWithAnEmptyBoardLaidOut()
        {
            Ui.Run(() =>
            {
                MainForm form = Ui.NewForm();
                Rectangle board = Ui.Get<Rectangle>(form, "m_BoardRect");
                Assert.True(board.Width > 100 && board.Height > 100);
                Assert.Equal(3, Game.GameOrder);
                for (Cell c = Cell.First; c <= Cell.Last; c++)
                    Assert.False(Ui.Game(form).GetAssigned(c));
                Assert.True(Ui.Get<ToolStrip>(form, "toolStrip1").Visible);
                // Disposes the form that Ui holds across tests, after marking its saved status
                // None.
                Ui.Close();
            });
        }
    }
}
