/*
 * Lays out and hit-tests the main window's board. ComputeBoardSizes turns an available rectangle
 * into line widths, a cell size and the board rectangle m_BoardRect, which it stores in fields.
 * GetCellRect, the count-cell and subcell helpers, FindCell and the focus drawing all read those
 * fields, so ComputeBoardSizes must run again whenever the area or Game.GameOrder changes.
 * MainForm_Shown handles startup recovery from the temporary or autosave file. MainForm_Paint then
 * passes the client area below the menu and tool strips to PaintBitmap.
 */
namespace CyviRo
{
    using System;
    using System.IO;
    using System.Drawing;
    using System.Windows.Forms;
    using Utilities;

    public partial class MainForm : System.Windows.Forms.Form
    {
      private void MainForm_Shown(object sender, EventArgs e)
      {
        // First-run only: show the initial help and record its type, so later code can tell which
        // status message is on screen.
        if (m_bFirstTimeRunning)
        {
          DisplayStatusMessage(CyviRo.InitialHelp);
          StatusMessageType = (int)Game.eStatusMessageType.INITIAL_HELP;
        }

        // Recovery from the temporary save is offered only if that file exists and is not empty.
        // Whatever the answer, the file is deleted afterwards, so the question is asked at most
        // once.
        if (m_sLastTempSaveFileName != null &&
          m_sLastTempSaveFileName != String.Empty &&
          File.Exists(m_sLastTempSaveFileName))
        {
          FileInfo info = new FileInfo(m_sLastTempSaveFileName);
          if (info.Length > 0 && MessageBox.Show(CyviRo.queryRecoveryFile, CyviRo.nameApp,
            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
          {
            OpenFile(m_sLastTempSaveFileName, false);
            // Marks the recovered game as changed so it still counts as unsaved, even though it
            // was loaded from a file.
            m_Game.Changed = true;
          }

          File.Delete(m_sLastTempSaveFileName);
        }
        else if (m_sLastAutoSaveFileName != null && m_sLastAutoSaveFileName != String.Empty)
        {
          // Reached only when there is no usable temporary file. A remembered autosave name is
          // then offered for restore and deleted after the answer.
          if (MessageBox.Show(CyviRo.queryAutoRestore, CyviRo.nameApp,
            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
          {
            OpenFile(m_sLastAutoSaveFileName, false);
            m_Game.Changed = true;
          }

          File.Delete(m_sLastAutoSaveFileName);
        }

        //
        // Save the initial state of the board (rarely useful, but harmless).
        // Reset the autosave filename to an empty string.
        //
        try
        {
          // Writes the current game to the temporary save path and clears the stored autosave
          // name. Any exception here is swallowed, so startup continues.
          WriteGameToFile(m_sTempSaveFileName, false);
          Preferences.WriteAutoSaveFileName(String.Empty);
        }
        catch
        {
          // ignore possible nonfatal errors
        }
      }

      // Computation of sizes of components
      private void ComputeBoardSizes(Rectangle rect, bool bComputeAll)
      {
        Size size;
        size = rect.Size;

        int availX;
        int availY;

        // Full layout keeps BoardSizeFraction of the width for the board and takes two tool-strip
        // heights off the height. Otherwise the whole rectangle is available.
        if (bComputeAll)
        {
          // First approximation
          availX = (int)(BoardSizeFraction * size.Width);
          availY = size.Height - 2 * toolStrip1.Height;

        }
        else
        {
          availX = size.Width;
          availY = size.Height;
        }

        // Board size is now the pixel minimum of these:
        int cxyBoard;
        cxyBoard = Math.Min(availX, availY);

        // Line widths
        m_nThinLineWidth = Math.Max(cxyBoard / 200, 1);
        // Line widths scale with the board and have floors of 1 and 2 pixels. For example,
        // cxyBoard 600 gives thin 3, thick 6 and border 12.
        m_nThickLineWidth = Math.Max(cxyBoard / 100, 2);
        m_nBorderLineWidth = 2 * m_nThickLineWidth;

        // Counts the pixels taken by grid lines: GameOrder*(GameOrder-1) thin lines, GameOrder-1
        // thick lines and two borders. With order 3 and the widths above, this is 18+12+24 = 54.
        int nTotalLineWidth = Game.GameOrder * (Game.GameOrder - 1) * m_nThinLineWidth +
          (Game.GameOrder - 1) * m_nThickLineWidth + 2 * m_nBorderLineWidth;

        // m_nCellSize3 is computed before the 2-by-2 reduction and always divides by 10. With the
        // numbers above it is (600-54-12)/10 = 53.
        m_nCellSize3 = (cxyBoard - nTotalLineWidth - m_nBorderLineWidth) / 10;

        // Cause board size reductions by 25% for 2-by-2:
        if (Game.GameOrder == 2)
          cxyBoard = cxyBoard * 3 / 4;

        // Line widths
        m_nThinLineWidth = Math.Max(cxyBoard / 200, 1);
        // Line widths are recomputed here because cxyBoard may have just been reduced for order 2.
        m_nThickLineWidth = Math.Max(cxyBoard / 100, 2);
        m_nBorderLineWidth = 2 * m_nThickLineWidth;

        // Final cell size
        nTotalLineWidth = Game.GameOrder * (Game.GameOrder - 1) * m_nThinLineWidth +
          (Game.GameOrder - 1) * m_nThickLineWidth + 2 * m_nBorderLineWidth;
        // Divides by GameSize+1, which leaves room for one extra cell, used for the count buttons.
        // If GameSize is 9, then (600-54-12)/10 = 53, and the final board is 9*53+54 = 531 pixels.
        m_nCellSize = (cxyBoard - nTotalLineWidth - m_nBorderLineWidth) / (Game.GameSize + 1);

        // Final size: Must use integer GameSize
        cxyBoard = Game.GameSize * m_nCellSize + nTotalLineWidth;

        // Cell size in countbutton
        int cSizeB = m_nCellSize - m_nBorderLineWidth;

        // Compute the board sizes
        m_BoardRect.Width = m_BoardRect.Height = cxyBoard;

        // The full layout also sets the client margin and places the board using UsedFraction.
        // xRemaining is the width left after UsedFraction times the board width, and half of it
        // goes on the left.
        if (bComputeAll)
        {
          // Compute the rest
          m_nClientMargin = m_nCellSize / 2;
          int xRemaining = (int)(size.Width - UsedFraction * m_BoardRect.Width);
          m_BoardRect.X = rect.X + xRemaining / 2 + m_nClientMargin;

          // Move left for 2-by-2
          if (Game.GameOrder == 2)
            m_BoardRect.X -= m_nCellSize;

          // Vert center board and leave room for countbuttons below
          m_BoardRect.Y = rect.Y + (size.Height - cxyBoard - cSizeB) / 2;
        }
        else
        {
          // Grid based on GetCellRect(), so use the same
          // X and Y offsets as there
          m_BoardRect.X = rect.X + (size.Width - cxyBoard) / 2;
          // In both branches, the board is centred vertically together with one count-button
          // height (cell size minus border) below it.
          m_BoardRect.Y = rect.Y + (size.Height - cxyBoard - cSizeB) / 2;
        }
      }

      private Rectangle GetClientRect()
      {
        Rectangle crect;
        // Starts from the whole client area and moves its top down past each visible strip,
        // reducing the height by the same amount.
        crect = this.ClientRectangle;

        if (menuStrip1.Visible)
        {
          crect.Y = crect.Y + menuStrip1.ClientRectangle.Height;
          crect.Height = crect.Height - menuStrip1.ClientRectangle.Height;
        }
        if (toolStrip1.Visible)
        {
          crect.Y = crect.Y + toolStrip1.ClientRectangle.Height;
          crect.Height = crect.Height - toolStrip1.ClientRectangle.Height;
        }

        return crect;
      }

      private Rectangle GetCellRect(Cell cell)
      {
        ASSERT(cell.IsValid);

        Rectangle rect;
        rect = new Rectangle();
        int row = cell.Row;
        int col = cell.Col;
        // Adds the top border, then one thick line per completed block of GameOrder rows, a thin
        // line for every other row boundary, and then the cells. With order 3, row 4 has 1 thick
        // line and 3 thin lines: top+12+6+9+4*53 = top+239.
        rect.Y = m_BoardRect.Top + m_nBorderLineWidth +
          row / Game.GameOrder * m_nThickLineWidth +
          (row - row / Game.GameOrder) * m_nThinLineWidth +
          row * m_nCellSize;
        rect.X = m_BoardRect.Left + m_nBorderLineWidth +
          col / Game.GameOrder * m_nThickLineWidth +
          (col - col / Game.GameOrder) * m_nThinLineWidth +
          col * m_nCellSize;
        rect.Height = m_nCellSize;
        rect.Width = m_nCellSize;

        return rect;
      }

      private Rectangle GetExpandedCellSubrect(Cell cell)
      {
        ASSERT(cell.IsValid);

        Rectangle rect;
        rect = new Rectangle();
        int row = cell.Row;
        int col = cell.Col;
        // The expanded cell at m_nExpandedLeft/Top is split into GameOrder-by-GameOrder squares,
        // indexed by the cell's row and column. Integer division here can leave a few unused
        // pixels at the edge.
        int side = m_nExpandedSide / Game.GameOrder;
        rect.Y = m_nExpandedTop + m_nThickLineWidth + row * side;
        rect.X = m_nExpandedLeft + m_nThickLineWidth + col * side;
        rect.Height = side;
        rect.Width = side;

        return rect;
      }

      private Rectangle GetHighlightCellRect(Cell cell)
      {
        return GetCellRect(cell);
      }

      private Rectangle GetCountCellRect(int element)
      {
        Rectangle rect;
        // Element GameSize+1 is placed one cell width plus one border to the left of element 1, by
        // reusing element 1's rectangle.
        if (element == Game.GameSize + 1)
        {
          rect = GetCountCellRect(1);
          rect.X -= rect.Width + m_nBorderLineWidth;
          return rect;
        }
        // Elements 1 to GameSize sit under the columns of the last row, one cell plus two borders
        // lower.
        rect = GetCellRect(new Cell(Game.GameSize - 1, element - 1));
        rect.Y += m_nCellSize + 2 * m_nBorderLineWidth;
        return rect;
      }

      // Determine count of each element in a row
      public void UpdateElementCounts()
      {
        // Invalidates GameSize+1 count buttons, indices 0 to GameSize, so each one repaints
        // itself.
        for (int k = 0; k <= Game.GameSize; ++k)
          countButtons[k].Invalidate();
      }

      // Determine the cell of a point, if any, and return true; bur return false
      // if not (in the matrix)
      private bool FindCell(Point point, out Cell cell)
      {
        bool bFound = false;
        cell = Cell.Null;

        // Linear scan in cell order that stops at the first hit. Points on grid lines or outside
        // the board match no cell, so the result stays Cell.Null and false.
        for (Cell c = Cell.First; c <= Cell.Last; ++c)
        {
          Rectangle rectCell;
          rectCell = GetCellRect(c);
          if (rectCell.Contains(point))
          {
            cell = c;
            bFound = true;
            break;
          }
        }
        return bFound;
      }

      private bool FindExpandedSubcell(Point point, out int note)
      {
        bool bFound = false;
        note = 0;

        Cell cell = Cell.First;

        for (cell = Cell.First; cell <= Cell.Last; ++cell)
        {
          Rectangle rectCell;
          rectCell = GetExpandedCellSubrect(cell);
          if (rectCell.Contains(point))
          {
            // Notes are numbered row-major from 1. For example, with order 3, row 1 and column 2
            // give 1*3+2+1 = 6.
            note = cell.Row * Game.GameOrder + cell.Col + 1;
            bFound = true;
            break;
          }
        }
        return bFound;
      }

      // Determine the subcell of a 2x2 or 3x3 cell, if any, and return true; but return false.
      // if not (in the matrix)
      private bool FindCell(Point point, out Cell cell, out Cell subCell)
      {
        subCell = Cell.Null;
        if (!FindCell(point, out cell))
          return false;

        Rectangle rect = GetCellRect(cell);

        // Takes the point's fractional position inside the cell, scales it by GameOrder and
        // truncates. For example, 40 pixels down a 53-pixel cell with order 3 gives 0.755*3 =
        // 2.26, so row 2.
        double frac = (double)(point.Y - rect.Top) / (rect.Bottom - rect.Top);
        subCell.Row = (int)(Game.GameOrder * frac);
        frac = (double)(point.X - rect.Left) / (rect.Right - rect.Left);
        subCell.Col = (int)(Game.GameOrder * frac);

        // Clamps to the last subcell so that a fraction that reaches 1 cannot produce an index of
        // GameOrder.
        if (subCell.Row > Game.GameOrder - 1)
          subCell.Row = Game.GameOrder - 1;
        if (subCell.Col > Game.GameOrder - 1)
          subCell.Col = Game.GameOrder - 1;

        ASSERT(subCell.Row >= 0 && subCell.Row < Game.GameOrder);
        ASSERT(subCell.Col >= 0 && subCell.Col < Game.GameOrder);

        return true;
      }

      private void DrawFocusRect(Graphics g, Pen pen)
      {
        // Draws nothing unless there is a valid current cell. The edges come from the
        // m_xFocus/m_yFocus fields, not from the cell rectangle.
        if (CurrentCell.IsValid)
        {
          Rectangle rect;
          rect = GetCellRect(CurrentCell);

          // The horizontal edges extend ThinHalf1 beyond the left and right lines, and the
          // vertical edges extend the same amount past the top and bottom, so the corners meet.
          g.DrawLine(pen,
            m_xFocusLeft - ThinHalf1,
            m_yFocusTop,
            m_xFocusRight + ThinHalf1,
            m_yFocusTop);
          g.DrawLine(pen,
            m_xFocusLeft - ThinHalf1,
            m_yFocusBottom,
            m_xFocusRight + ThinHalf1,
            m_yFocusBottom);
          g.DrawLine(pen,
            m_xFocusLeft,
            m_yFocusTop - ThinHalf1,
            m_xFocusLeft,
            m_yFocusBottom + ThinHalf1);

          g.DrawLine(pen,
            m_xFocusRight,
            m_yFocusTop - ThinHalf1,
            m_xFocusRight,
            m_yFocusBottom + ThinHalf1);
        }
      }

      private void SetControlColors(Color textColor, Color backColor)
      {
        SetControlColor(MoveStaticLabel, textColor, backColor);
        SetControlColor(HintStaticLabel, textColor, backColor);
        SetControlColor(ExplanationStaticLabel, textColor, backColor);
        SetControlColor(TimeStaticLabel, textColor, backColor);
        SetControlColor(SolveStaticLabel, textColor, backColor);
        SetControlColor(HighlightStaticLabel, textColor, backColor);
        SetControlColor(RestartStaticLabel, textColor, backColor);
        SetControlColor(ScoreStaticLabel, textColor, backColor);
        SetControlColor(MoveCountLabel, textColor, backColor);
        SetControlColor(HintCountLabel, textColor, backColor);
        SetControlColor(ExplanationCountLabel, textColor, backColor);
        SetControlColor(TimeCountLabel, textColor, backColor);
        SetControlColor(SolveCountLabel, textColor, backColor);
        SetControlColor(HighlightCountLabel, textColor, backColor);
        SetControlColor(RestartCountLabel, textColor, backColor);
        SetControlColor(ScoreCountLabel, textColor, backColor);
        // The status message is the only control that takes its own
        // StatusMessageForeColor/BackColor instead of the given pair.
        SetControlColor(StatusMessageControl, StatusMessageForeColor, StatusMessageBackColor);
        SetControlColor(HintSummaryControl, textColor, backColor);
        SetControlColor(HintMessageControl, textColor, backColor);
      }

      private void SetControlColor(Control control, Color textColor, Color backColor)
      {
        control.ForeColor = textColor;
        control.BackColor = backColor;
      }

      public Font GetToolStripFont()
      {
        // Returns the font of the New tool-strip button, which other code can reuse.
        return newToolStripButton.Font;
      }

      public void FillExpandedCell(Graphics g, SolidBrush brush)
      {
        // Fills m_expandedCellRect, which must already hold the expanded cell's bounds.
        g.FillRectangle(brush, m_expandedCellRect);
      }
      // Painting
      private void MainForm_Paint(object sender, PaintEventArgs e)
      {
        Rectangle rect;
        rect = GetClientRect();

        // Paints only the area below any visible menu and tool strip.
        PaintBitmap(e.Graphics, rect, true);
      }
    }

}
