/*
 * Redraws the game board and lays out the side panel around it. PaintBitmap first computes sizes
 * and rebuilds fonts, pens and brushes from the cell size and options. It then positions and hides
 * the labels and moves the buttons and message controls. Next it draws the grid lines, recording
 * the focus and expanded-cell edges as it goes. It shades cells in layers, draws assigned digits
 * or note numerals, hatches removed cells, and sizes and counts the count buttons. SetTextFontSize
 * swaps the side-panel fonts, IsHighlighted tests the same hint and conflict lists the painter
 * shades, and the last two methods clear chosen groups of cell lists.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CyviRo
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Paints the whole board into g within rect. When bWindow is false the backgrounds are not
        /// filled, so whatever the target already holds stays under the board. It also moves and
        /// resizes form controls and writes the focus and expanded-cell fields (m_yFocusTop,
        /// m_xFocusLeft, m_nExpandedTop, m_expandedCellRect and others), so it must run before
        /// DrawFocusRect or FillExpandedCell read them. Every pen and brush it creates is disposed
        /// at the end. The fonts it creates replace fields, and the previous fonts are disposed
        /// once the count buttons have the new ones.
        /// </summary>
        private void PaintBitmap(
          Graphics g,
          Rectangle rect,
          bool bWindow
        )
        {
            Cell cell;
            Rectangle cellRect = new Rectangle();       // the entire cell size
            Rectangle highlightCellRect = new Rectangle();   // possibly smaller than the cell
            Rectangle displayRect = new Rectangle();
            RectangleF elementRect = new RectangleF();
            RectangleF elementRectExpanded = new RectangleF();

            // size is the side of the board in cells. digits supplies the characters drawn,
            // indexed by element number.
            int size = Game.GameSize;
            string digits = Game.Digits();

            // Compute cell sizes etc.
            ComputeBoardSizes(rect, bWindow);

            // Width left to the right of the board. The two text columns below are placed at
            // fractions of it.
            int remainingWidth = GetClientRect().Right - m_BoardRect.Right;

            // set up fonts
            float largeFontPix = (float)(0.70 * m_nCellSize);
            // Font pixel sizes follow the cell size: a 40 px cell gives 28 px large, 12 px small,
            // 20 px count and 84 px expanded text.
            float smallFontPix = (float)(0.30 * m_nCellSize);
            float countFontPix = (float)(0.50 * m_nCellSize);
            float expandedFontPix = 3.0f * largeFontPix;

            // clamp pixel sizes to at least 1.
            largeFontPix = Math.Max(largeFontPix, 1.0f);
            smallFontPix = Math.Max(smallFontPix, 1.0f);
            countFontPix = Math.Max(countFontPix, 1.0f);
            expandedFontPix = Math.Max(expandedFontPix, 1.0f);

            // fonts for element or game numbers (large); the old ones are disposed once replaced
            Font[] oldFonts = { smallFont, largeFont, largeFontBold, expandedFont, expandedFontBold, countFont };
            // The old fonts were captured in oldFonts above and are only disposed near the end,
            // after CountButton.Setup has been handed the new ones. Disposing them earlier would
            // leave controls pointing at freed fonts during this paint.
            smallFont = new Font(m_standardFontFamily, smallFontPix, FontStyle.Regular, GraphicsUnit.Pixel);
            // The script family, when enabled, applies only to largeFont and expandedFont, which
            // are used for user-entered digits. Clue digits always use the standard bold fonts
            // below.
            FontFamily fontFamily = m_Options.m_bUseScriptFontForUserEntry ? m_scriptFontFamily : m_standardFontFamily;
            largeFont = new Font(fontFamily, largeFontPix, FontStyle.Bold, GraphicsUnit.Pixel);
            largeFontBold = new Font(m_standardFontFamily, largeFontPix, FontStyle.Bold, GraphicsUnit.Pixel);

            expandedFont = new Font(fontFamily, expandedFontPix, FontStyle.Bold, GraphicsUnit.Pixel);
            expandedFontBold = new Font(m_standardFontFamily, expandedFontPix, FontStyle.Bold, GraphicsUnit.Pixel);
            countFont = new Font(m_standardFontFamily, countFontPix, FontStyle.Regular, GraphicsUnit.Pixel);

            // Status text is scaled from m_nCellSize3 rather than m_nCellSize. SetTextFontSize
            // clamps the value to at least 1.
            SetTextFontSize(0.36 * m_nCellSize3);

            // pens for lines etc.
            int smallerThinLineWidth = m_nThinLineWidth - (1 - m_nThinLineWidth % 2); // odd only
            // Uses the odd width just computed for the hatching pen. A thin width of 2 gives
            // 2-(1-0)=1, 3 stays 3, and 4 gives 3.
            Pen linesmallerthin = new Pen(m_Options.m_LineColor, smallerThinLineWidth);
            Pen linethin = new Pen(m_Options.m_LineColor, m_nThinLineWidth);
            Pen linethick = new Pen(m_Options.m_LineColor, m_nThickLineWidth);
            Pen lineborder = new Pen(m_Options.m_LineColor, m_nBorderLineWidth);
            Pen penWhiteThin = new Pen(Color.FromArgb(255, 255, 255), m_nThinLineWidth);
            Pen penWhiteThick = new Pen(Color.FromArgb(255, 255, 255), m_nThickLineWidth);

            // brushes
            SolidBrush brushBackground = new SolidBrush(m_Options.m_BackgroundColor);
            // Shadow is the background darkened to 80 percent per channel. For example, R=200
            // becomes 160. It marks cells that share the current cell's value.
            SolidBrush brushBackgroundShadow = new SolidBrush(Color.FromArgb((int)(0.8f * m_Options.m_BackgroundColor.R), (int)(0.8f * m_Options.m_BackgroundColor.G), (int)(0.8f * m_Options.m_BackgroundColor.B)));
            SolidBrush brushBoard = new SolidBrush(m_Options.m_BoardColor);
            SolidBrush brushHint1 = new SolidBrush(m_Options.m_Hint1Color);
            SolidBrush brushHint2 = new SolidBrush(m_Options.m_Hint2Color);
            SolidBrush brushHint3 = new SolidBrush(m_Options.m_Hint3Color);
            SolidBrush brushConflicting = new SolidBrush(m_Options.m_ConflictingColor);
            SolidBrush brushIllegal = new SolidBrush(m_Options.m_IllegalColor);
            SolidBrush brushPlainSingle = new SolidBrush(m_Options.m_PlainSingleColor);
            SolidBrush brushOriginalNumber = new SolidBrush(m_Options.m_GameNumberColor);
            SolidBrush brushUserNumber = new SolidBrush(m_Options.m_TextColor);
            SolidBrush brushUserNotesNumber = new SolidBrush(m_Options.m_NotesNumberDarkColor);
            SolidBrush brushUserNotesDisplayedNumber = new SolidBrush(m_Options.m_NotesNumberLightColor);
            SolidBrush brushSolved = new SolidBrush(Color.Green);   // regular solved possibility numbers.
            SolidBrush brushWhite = new SolidBrush(Color.White);
            SolidBrush brushButton1 = new SolidBrush(colorButton1.Color);
            SolidBrush brushButton2 = new SolidBrush(colorButton2.Color);
            SolidBrush brushButton3 = new SolidBrush(colorButton3.Color);
            SolidBrush brushButton4 = new SolidBrush(colorButton4.Color);
            SolidBrush brushSelection = new SolidBrush(m_SelectionColor);

            // clear the backgrounds, but only if we're drawing the real window, ie. bWindow is true.
            if (bWindow)
            {
                // clear the whole background
                g.FillRectangle(brushBackground, g.ClipBounds);

                // Board fill covers m_BoardRect only. The expanded cell lies outside it, to the
                // right, so it gets its own fill next.
                g.FillRectangle(brushBoard, m_BoardRect);

                if (CellExpanded)
                {
                    // draw the expanded cell as filled, for colouring, by default.
                    FillExpandedCell(g, brushBoard);
                }
            }

            // The client area is divided into two columns of text.
            int xText1A = (int)(m_BoardRect.Right + Text2ARightFraction * remainingWidth);
            // Three x positions from fractions of the free width. xText1A is where first-column
            // counts end, xText2A is where second-column labels start, and xLeft2A is where
            // second-column counts end.
            int xText2A = (int)(m_BoardRect.Right + Text3ALeftFraction * remainingWidth);
            int xLeft2A = (int)(m_BoardRect.Right + Text4ARightFraction * remainingWidth); // messages

            // First-column static labels sit one client margin right of the board.
            HintStaticLabel.Left = m_BoardRect.Right + m_nClientMargin;
            MoveStaticLabel.Left = m_BoardRect.Right + m_nClientMargin;
            SolveStaticLabel.Left = m_BoardRect.Right + m_nClientMargin;
            RestartStaticLabel.Left = m_BoardRect.Right + m_nClientMargin;

            ExplanationStaticLabel.Left = xText2A;
            TimeStaticLabel.Left = xText2A;
            HighlightStaticLabel.Left = xText2A;
            ScoreStaticLabel.Left = xText2A;

            StatusMessageControl.Left = m_BoardRect.Right + m_nClientMargin;
            HintSummaryControl.Left = m_BoardRect.Right + m_nClientMargin;
            HintMessageControl.Left = m_BoardRect.Right + m_nClientMargin;

            // Count labels are right-aligned by subtracting their own width from the column edge.
            HintCountLabel.Left = xText1A - HintCountLabel.Width;
            MoveCountLabel.Left = xText1A - MoveCountLabel.Width;
            SolveCountLabel.Left = xText1A - SolveCountLabel.Width;
            RestartCountLabel.Left = xText1A - RestartCountLabel.Width;

            ExplanationCountLabel.Left = xLeft2A - ExplanationCountLabel.Width;
            TimeCountLabel.Left = xLeft2A - TimeCountLabel.Width;
            HighlightCountLabel.Left = xLeft2A - HighlightCountLabel.Width;
            ScoreCountLabel.Left = xLeft2A - ScoreCountLabel.Width;

            // Four rows, each one HintStaticLabel height apart, starting level with the top of the
            // board. The second column shares the first column's rows.
            int yMiddleTop = m_BoardRect.Top;
            int yMiddleInterval = HintStaticLabel.Height;
            HintStaticLabel.Top = yMiddleTop;
            MoveStaticLabel.Top = HintStaticLabel.Top + yMiddleInterval;
            SolveStaticLabel.Top = MoveStaticLabel.Top + yMiddleInterval;
            RestartStaticLabel.Top = SolveStaticLabel.Top + yMiddleInterval;
            ExplanationStaticLabel.Top = HintStaticLabel.Top;
            TimeStaticLabel.Top = MoveStaticLabel.Top;
            HighlightStaticLabel.Top = SolveStaticLabel.Top;
            ScoreStaticLabel.Top = RestartStaticLabel.Top;

            HintCountLabel.Top = HintStaticLabel.Top;
            MoveCountLabel.Top = MoveStaticLabel.Top;
            SolveCountLabel.Top = SolveStaticLabel.Top;
            ExplanationCountLabel.Top = ExplanationStaticLabel.Top;
            TimeCountLabel.Top = TimeStaticLabel.Top;
            HighlightCountLabel.Top = HighlightStaticLabel.Top;
            RestartCountLabel.Top = RestartStaticLabel.Top;
            ScoreCountLabel.Top = ScoreStaticLabel.Top;

            // All of these labels are positioned and then hidden on every paint, so only the
            // layout survives. Any code that shows them is overridden here the next time the board
            // paints.
            HintStaticLabel.Visible = false;
            MoveStaticLabel.Visible = false;
            SolveStaticLabel.Visible = false;
            RestartStaticLabel.Visible = false;
            ExplanationStaticLabel.Visible = false;

            TimeStaticLabel.Visible = false;
            HighlightStaticLabel.Visible = false;
            ScoreStaticLabel.Visible = false;

            HintCountLabel.Visible = false;
            MoveCountLabel.Visible = false;
            SolveCountLabel.Visible = false;
            ExplanationCountLabel.Visible = false;
            TimeCountLabel.Visible = false;
            HighlightCountLabel.Visible = false;
            RestartCountLabel.Visible = false;
            ScoreCountLabel.Visible = false;

            // Button gap is a tenth of a cell. Easy and Medium share the first row, Hard and
            // Coloring sit one gap below, and Explain sits three gaps right of Medium.
            int spacing = m_nCellSize / 10;
            easyButton.Left = m_BoardRect.Right + m_nClientMargin;
            mediumButton.Left = easyButton.Right + spacing;
            hardButton.Left = easyButton.Left;
            coloringButton.Left = mediumButton.Left;
            explainButton.Left = mediumButton.Right + spacing * 3;

            easyButton.Top = HintStaticLabel.Top;
            mediumButton.Top = HintStaticLabel.Top;
            hardButton.Top = easyButton.Bottom + spacing;
            coloringButton.Top = hardButton.Top;
            explainButton.Top = HintStaticLabel.Top;

            // Arrow buttons copy countButtons[1]'s size and top. Count buttons are only moved
            // later in this method, so these values come from the previous paint. Left sits one
            // and a half button widths left of Explain, and Right sits level with Explain.
            leftButton.Left = explainButton.Left - countButtons[1].Width * 3 / 2;
            leftButton.Top = countButtons[1].Top;
            leftButton.Size = countButtons[1].Size;
            rightButton.Left = explainButton.Left;
            rightButton.Top = countButtons[1].Top;
            rightButton.Size = countButtons[1].Size;

            // With the cell expanded and a hint message present, the status and summary texts are
            // emptied and resized so the hint message can use the space below.
            if (CellExpanded && HintMessageControl.Text.Length > 0)
            {
                // don't draw main message and main summary when expanded and a hint message is drawn.
                StatusMessageControl.Text = string.Empty;
                StatusMessageControl.MaximumSize = new Size(0, 0);
                StatusMessageControl.AutoSizeToText();

                HintSummaryControl.Text = string.Empty;
                HintSummaryControl.MaximumSize = new Size(0, 0);
                HintSummaryControl.AutoSizeToText();
            }

            // The three message controls stack downward from the bottom of the Hard button. Each
            // is limited to the width up to the right client margin.
            StatusMessageControl.Top = hardButton.Bottom;
            int maxWidth = this.ClientRectangle.Right - m_nClientMargin - StatusMessageControl.Left;
            // When expanded, text may only reach 65 percent of the board height so it stays above
            // the expanded cell. A board at top 10 with height 400 gives a limit of 10+260=270.
            // Otherwise text may reach the board bottom.
            int maxHeight = CellExpanded ? (m_BoardRect.Top + 65 * m_BoardRect.Height / 100) : m_BoardRect.Bottom;
            int useHeight = maxHeight - StatusMessageControl.Top;
            StatusMessageControl.MaximumSize = new Size(maxWidth, useHeight);
            StatusMessageControl.AutoSizeToText();

            // A one-row gap is added only when the summary is visible and has text, so an empty
            // summary sits directly under the status message.
            HintSummaryControl.Top = StatusMessageControl.Bottom + (HintSummaryControl.Visible && HintSummaryControl.Text.Length > 0 ? yMiddleInterval : 0);
            maxWidth = this.ClientRectangle.Right - m_nClientMargin - HintSummaryControl.Left;
            // Height is limited to the client bottom margin and clamped at zero so a control
            // pushed below the window gets no negative size.
            useHeight = Math.Max(0, this.ClientRectangle.Bottom - m_nClientMargin - HintSummaryControl.Top);
            HintSummaryControl.MaximumSize = new Size(maxWidth, useHeight);
            HintSummaryControl.AutoSizeToText();

            // Re-limits the summary to the 65 percent line once its top is known, then sizes it
            // again.
            if (CellExpanded)
            {
                // only summary messages are drawn when expanding, but make them not more than 65%
                // height, to avoid obscuring the board.
                maxWidth = this.ClientRectangle.Right - m_nClientMargin - HintSummaryControl.Left;
                useHeight = maxHeight - HintSummaryControl.Top;
                HintSummaryControl.MaximumSize = new Size(maxWidth, useHeight);
                HintSummaryControl.AutoSizeToText();
            }

            // The hint message follows the same stacking and limits as the summary, keyed on its
            // own visibility.
            HintMessageControl.Top = HintSummaryControl.Bottom + (HintMessageControl.Visible ? yMiddleInterval : 0);
            maxWidth = this.ClientRectangle.Right - m_nClientMargin - HintMessageControl.Left;
            useHeight = Math.Max(0, this.ClientRectangle.Bottom - m_nClientMargin - HintMessageControl.Top);
            HintMessageControl.MaximumSize = new Size(maxWidth, useHeight);
            HintMessageControl.AutoSizeToText();

            if (CellExpanded)
            {
                // only summary messages are drawn when expanding, but make them not more than 65%
                // height, to avoid obscuring the board.
                maxWidth = this.ClientRectangle.Right - m_nClientMargin - HintMessageControl.Left;
                useHeight = maxHeight - HintMessageControl.Top;
                HintMessageControl.MaximumSize = new Size(maxWidth, useHeight);
                HintMessageControl.AutoSizeToText();
            }

            // Draw the lines/borders and determine the focus rectangle coordinates on the way through.
            // start at top left.
            Pen pen;
            int xLeft = m_BoardRect.Left;
            int yTop = m_BoardRect.Top;
            for (int i = 0; i <= size; ++i)
            {
                // xRightEdged and yBottom come from the position before this line's advance, so
                // they mark where the previous cell ends. xRight and yBottomEdged mark where this
                // line ends and the next cell begins.
                int pixelWidth;
                int xRight;
                int yBottomEdged;
                int xRightEdged = xLeft + ThinHalf1;
                int yBottom = yTop + ThinHalf1;
                // The position first advances by the first part of the line's width and the line
                // is drawn there. After drawing, it moves on by the second part plus one cell, so
                // each step equals the full line allowance plus m_nCellSize.
                if ((i == 0) || (i == size))
                {
                    pen = lineborder;
                    xRight = xLeft + m_nBorderLineWidth - ThinHalf2;
                    yBottomEdged = yTop + m_nBorderLineWidth - ThinHalf2;
                    xLeft += BorderHalf1;
                    yTop += BorderHalf1;
                    pixelWidth = m_nBorderLineWidth;
                }
                else
                {
                    if (0 == (i % Game.GameOrder))
                    {
                        pen = linethick;
                        xRight = xLeft + m_nThickLineWidth - ThinHalf2;
                        yBottomEdged = yTop + m_nThickLineWidth - ThinHalf2;
                        xLeft += ThickHalf1;
                        yTop += ThickHalf1;
                        pixelWidth = m_nThickLineWidth;
                    }
                    else
                    {
                        pen = linethin;
                        xRight = xLeft + m_nThinLineWidth - ThinHalf2;
                        yBottomEdged = yTop + m_nThinLineWidth - ThinHalf2;
                        xLeft += ThinHalf1;
                        yTop += ThinHalf1;
                        pixelWidth = m_nThinLineWidth;
                    }
                }

                // Draw the actual lines.
                int onePixelWhenThinOtherwiseNothing = (pixelWidth == 1) ? 1 : 0;
                // For 1 px pens the end point stops one pixel short of m_BoardRect.Right and
                // Bottom. Wider pens reach the edge.
                g.DrawLine(pen,
                  m_BoardRect.Left, yTop,
                  m_BoardRect.Right - onePixelWhenThinOtherwiseNothing, yTop);
                g.DrawLine(pen,
                  xLeft, m_BoardRect.Top,
                  xLeft, m_BoardRect.Bottom - onePixelWhenThinOtherwiseNothing);

                if (CurrentCell.IsValid)   // must check this, since some paths through haven't assigned it.
                {
                    // Line i lies above row i and left of column i, so its far edge becomes the
                    // focus rectangle's top or left.
                    if (CurrentCell.Row == i)
                    {
                        m_yFocusTop = yBottomEdged;
                    }

                    if (CurrentCell.Col == i)
                    {
                        m_xFocusLeft = xRight;
                    }

                    // Line i also lies below row i-1 and right of column i-1, so the near edge
                    // taken before the advance becomes the focus bottom or right.
                    if (CurrentCell.Row == i - 1)
                    {
                        m_yFocusBottom = yBottom;
                    }

                    if (CurrentCell.Col == i - 1)
                    {
                        m_xFocusRight = xRightEdged;
                    }
                }

                // save the top of the expanded cell.
                if (i == size - Game.GameOrder)
                {
                    // i == size - GameOrder is the thick line above the last box row. The expanded
                    // cell's top is placed just below it, so the expanded cell lines up with the
                    // bottom box row.
                    m_nExpandedTop = yTop + m_nThickLineWidth;
                }

                // add the room for the line.
                if ((i == 0) || (i == size))
                {
                    // Moves past the rest of the line and one cell, ready for line i+1.
                    xLeft += BorderHalf2 + m_nCellSize;
                    yTop += BorderHalf2 + m_nCellSize;
                }
                else if (0 == (i % Game.GameOrder))
                {
                    xLeft += ThickHalf2 + m_nCellSize;
                    yTop += ThickHalf2 + m_nCellSize;
                }
                else
                {
                    xLeft += ThinHalf2 + m_nCellSize;
                    yTop += ThinHalf2 + m_nCellSize;
                }
            }

            // draws the border around the expanded cell. Cell fill is drawn earlier, before the cell contents.
            if (CellExpanded)
            {
                // After the loop, xLeft has passed the right border and one more cell, so the
                // expanded cell starts there. Its side is one box of cells: order 3 with 40 px
                // cells gives 120 px.
                m_nExpandedLeft = xLeft;
                m_nExpandedSide = Game.GameOrder * m_nCellSize;
                m_expandedCellRect = new Rectangle(m_nExpandedLeft, m_nExpandedTop, m_nExpandedSide, m_nExpandedSide);
                g.DrawRectangle(penWhiteThick, m_expandedCellRect);
            }

            // shade the cells the user coloured with the colour buttons.
            CellList[] userCellLists = { m_UserCellList1, m_UserCellList2, m_UserCellList3, m_UserCellList4 };
            // User colour lists are shaded first, so every later layer paints over them. Each
            // shaded cell that is also the current cell fills the expanded cell too.
            SolidBrush[] userBrushes = { brushButton1, brushButton2, brushButton3, brushButton4 };
            for (int n = 0; n < userCellLists.Length; ++n)
            {
                for (int i = 0; i < userCellLists[n].Count; ++i)
                {
                    cell = userCellLists[n][i];
                    highlightCellRect = GetHighlightCellRect(cell);
                    g.FillRectangle(userBrushes[n], highlightCellRect);
                    if (cell == CurrentCell)
                    {
                        FillExpandedCell(g, userBrushes[n]);
                    }
                }
            }

            // When the current cell holds a value, every assigned cell whose board value equals it
            // is shaded. This is drawn over the user colours.
            if (CurrentCell != Cell.Null && m_Game.GetAssigned(CurrentCell))
            {
                for (cell = Cell.First;
                  cell <= Cell.Last;
                  ++cell)
                {
                    if (m_Game.GetAssigned(cell)
                        && m_Game.GetBoard(cell) == m_Game.GetBoard(CurrentCell))
                    {
                        highlightCellRect = GetHighlightCellRect(cell);
                        g.FillRectangle(brushBackgroundShadow, highlightCellRect);
                    }
                }

            }

            // highlight requested element, shading actual cell below
            Utilities.Set highlightElements = Utilities.Set.EmptySet;
            // Builds the set of elements whose selection buttons are checked. Buttons 1 to 9 are
            // named fields, and larger games add the rest from the array below.
            if (selectionButton1.Checked)
            {
                highlightElements += 1;
            }
            if (selectionButton2.Checked)
            {
                highlightElements += 2;
            }
            if (selectionButton3.Checked)
            {
                highlightElements += 3;
            }
            if (selectionButton4.Checked)
            {
                highlightElements += 4;
            }
            if (selectionButton5.Checked)
            {
                highlightElements += 5;
            }
            if (selectionButton6.Checked)
            {
                highlightElements += 6;
            }
            if (selectionButton7.Checked)
            {
                highlightElements += 7;
            }
            if (selectionButton8.Checked)
            {
                highlightElements += 8;
            }
            if (selectionButton9.Checked)
            {
                highlightElements += 9;
            }
            // Covers elements 10 and up for games larger than 9. For GameSize 16, indexes 9..15
            // add elements 10..16.
            for (int i = 9; i < Game.GameSize; i++)
            {
                if (selectionButtons[i].Checked)
                    highlightElements += i + 1;
            }
            // Selection shading applies only to unassigned cells. It tests the effective displayed
            // possibilities against the selected set, not the user's own notes.
            if (highlightElements != Utilities.Set.EmptySet)
            {
                for (cell = Cell.First;
                  cell <= Cell.Last;
                  ++cell)
                {
                    if (!m_Game.GetAssigned(cell))
                    {
                        bool highlighted = false;
                        Utilities.Set possibilitySet = m_Game.GetEffectiveDisplayed(cell);
                        if (possibilitySet.Contains(highlightElements))
                        {
                            highlighted = true;
                        }

                        if (highlighted)
                        {
                            highlightCellRect = GetHighlightCellRect(cell);
                            g.FillRectangle(brushSelection, highlightCellRect);
                            if (cell == CurrentCell)
                            {
                                FillExpandedCell(g, brushSelection);
                            }
                        }
                    }
                }
            }

            // shade any hint1 cells.
            for (int i = 0; i < m_HintCellList1.Count; ++i)
            {
                // Hint layers follow in fixed order 1, 2, 3, so a cell in several lists shows the
                // colour of the last list that contains it.
                cell = m_HintCellList1[i];
                highlightCellRect = GetHighlightCellRect(cell);
                g.FillRectangle(brushHint1, highlightCellRect);
                if (cell == CurrentCell)
                {
                    FillExpandedCell(g, brushHint1);
                }
            }

            // shade any hint2 cells.
            for (int i = 0; i < m_HintCellList2.Count; ++i)
            {
                cell = m_HintCellList2[i];
                highlightCellRect = GetHighlightCellRect(cell);
                g.FillRectangle(brushHint2, highlightCellRect);
                if (cell == CurrentCell)
                {
                    FillExpandedCell(g, brushHint2);
                }
            }

            // shade any hint3 cells.
            for (int i = 0; i < m_HintCellList3.Count; ++i)
            {
                cell = m_HintCellList3[i];
                highlightCellRect = GetHighlightCellRect(cell);
                g.FillRectangle(brushHint3, highlightCellRect);
                if (cell == CurrentCell)
                {
                    FillExpandedCell(g, brushHint3);
                }
            }

            // shade any conflicting cells.
            for (int i = 0; i < m_ConflictingCellList.Count; ++i)
            {
                cell = m_ConflictingCellList[i];
                highlightCellRect = GetHighlightCellRect(cell);
                g.FillRectangle(brushConflicting, highlightCellRect);
                if (cell == CurrentCell)
                {
                    FillExpandedCell(g, brushConflicting);
                }
            }

            // shade any impossible cells.
            for (int i = 0; i < m_ImpossibleCellList.Count; ++i)
            {
                // Impossible cells reuse the conflicting brush and look the same as conflicts.
                cell = m_ImpossibleCellList[i];
                highlightCellRect = GetHighlightCellRect(cell);
                g.FillRectangle(brushConflicting, highlightCellRect);
                if (cell == CurrentCell)
                {
                    FillExpandedCell(g, brushConflicting);
                }
            }

            // shade any illegal cells.
            for (int i = 0; i < m_IllegalCellList.Count; ++i)
            {
                // Illegal cells are shaded last, so their colour sits over every other layer.
                cell = m_IllegalCellList[i];
                highlightCellRect = GetHighlightCellRect(cell);
                g.FillRectangle(brushIllegal, highlightCellRect);
                if (cell == CurrentCell)
                {
                    FillExpandedCell(g, brushIllegal);
                }
            }

            // Establish the text format. 
            StringFormat strFormat = new StringFormat();
            // Each digit is drawn centred in both directions within its target rectangle.
            strFormat.Alignment = StringAlignment.Center;
            strFormat.LineAlignment = StringAlignment.Center;

            // Records whether any cell qualified for auto-single fill during this pass. It drives
            // the auto-single button colour after the loop.
            Boolean usedAutoSingle = false;

            // Draw the game elements.
            for (cell = Cell.First;
              cell <= Cell.Last;
              ++cell)
            {
                // Text pass. highlighted covers only the hint and conflict lists, as in
                // IsHighlighted, so plain-single fill does not hide those colours.
                cellRect = GetCellRect(cell);
                highlightCellRect = GetHighlightCellRect(cell);
                bool highlighted = false;
                highlighted |= m_HintCellList1.Contains(cell);
                highlighted |= m_HintCellList2.Contains(cell);
                highlighted |= m_HintCellList3.Contains(cell);
                highlighted |= m_ConflictingCellList.Contains(cell);
                highlighted |= m_ImpossibleCellList.Contains(cell);    // for now just another type of conflict
                highlighted |= m_IllegalCellList.Contains(cell);

                if (m_Game.GetAssigned(cell))
                {
                    // This cell has an assigned element or starting clue.
                    displayRect = cellRect;
                    // Assigned digits are nudged down by 3/38 of a cell, so a 38 px cell moves
                    // them 3 px.
                    displayRect.Y += (int)System.Math.Round(3.0 * m_nCellSize / 38.0);

                    SolidBrush brush;
                    // Solved cells take the green brush before the clue check, so a solved clue is
                    // drawn green in the bold clue font.
                    if (m_Game.GetSolved(cell))
                    {
                        brush = brushSolved;
                    }
                    // if it's a start cell or The Game is being defined
                    // then draw the number as part of The Game
                    // (otherwise draw it as an element fill-in.)
                    else if (m_Game.GetGame(cell) || DefiningGame)
                    {
                        brush = brushOriginalNumber;
                    }
                    else
                    {
                        brush = brushUserNumber;
                    }

                    Font fontToUse, fontExpandedToUse;
                    // Clues, and every digit while a game is being defined, use the standard bold
                    // fonts. User entries use the possibly script fonts.
                    if (m_Game.GetGame(cell) || DefiningGame)
                    {
                        fontToUse = largeFontBold;
                        fontExpandedToUse = expandedFontBold;
                    }
                    else
                    {
                        fontToUse = largeFont;
                        fontExpandedToUse = expandedFont;
                    }

                    // GetSingleElement writes the cell's element index into gbindex through ref.
                    // That index selects the character from digits.
                    int gbindex = 0;
                    m_Game.GetBoard(cell).GetSingleElement(ref gbindex);

                    string strDigit = digits.Substring(gbindex, 1);

                    // draw the number in the centre of the cell.
                    g.DrawString(strDigit, fontToUse, brush, displayRect, strFormat);
                    // The expanded view repeats the digit three times larger, shifted down 9/38 of
                    // a cell within the expanded square.
                    if (CellExpanded && cell == CurrentCell)
                    {
                        // draw the number bigger in the middle of the cell, upper center to make room for notes text.
                        Rectangle rectExpanded = m_expandedCellRect;
                        rectExpanded.Y += (int)System.Math.Round(9.0 * m_nCellSize / 38.0);

                        g.DrawString(strDigit, fontExpandedToUse, brush, rectExpanded, strFormat);
                    }
                }
                else  // The cell is not assigned; draw the options.
                {
                    // don't offer any suggestions while defining the game.
                    if (DefiningGame)
                    {
                        // While defining a game, unassigned cells stay blank: no plain-single fill
                        // and no note numerals.
                        continue;
                    }

                    // optionally fill cells with a plain color when they have
                    // only a single possibility.
                    bool bPlainSingle = UserAddsNotes && !m_Game.UserHasAddedAllNotes ? // auto-singles gives up when user adds notes
                      false :
                      (m_Game.GetEffectiveDisplayed(cell).IsSingle && m_Options.m_bAutoSinglesEnabled);
                    // Auto-single fill is off while the user is adding notes and has not added
                    // them all. Otherwise it needs a single effective possibility and the option
                    // enabled.
                    if (bPlainSingle)
                    {
                        usedAutoSingle = true;
                    }

                    // A qualifying cell still counts toward usedAutoSingle even when a highlight
                    // stops its fill.
                    if (bPlainSingle && !highlighted)
                    {
                        g.FillRectangle(brushPlainSingle, highlightCellRect);
                        if (cell == CurrentCell)
                        {
                            FillExpandedCell(g, brushPlainSingle);
                        }
                    }

                    // Draw the options/possibilities.
                    for (int row = 0; row < Game.GameOrder; ++row)
                    {
                        for (int col = 0; col < Game.GameOrder; ++col)
                        {
                            // Note numerals are laid out in a GameOrder by GameOrder grid. For
                            // order 3, row 1 and column 2 give 3*1+2+1=6.
                            int numeral = Game.GameOrder * row + col + 1;

                            // Set up the required rectangle as a square in the cell, to avoid
                            // vertical alignment issues.
                            int vertSide = cellRect.Height;
                            // Each note gets a square of cell height / GameOrder. For a 45 px cell
                            // and order 3, row 1 starts 15-1=14 px down, before the small vertical
                            // tweak.
                            elementRect.Y = cellRect.Top + (row * vertSide / Game.GameOrder - 1);
                            elementRect.X = cellRect.Left + (col * vertSide / Game.GameOrder);
                            elementRect.Height = vertSide / Game.GameOrder;
                            elementRect.Width = vertSide / Game.GameOrder;

                            if (CellExpanded && cell == CurrentCell)
                            {
                                int expVertSide = m_expandedCellRect.Height;
                                elementRectExpanded.Y = m_expandedCellRect.Top + (row * expVertSide / Game.GameOrder - 1);
                                elementRectExpanded.X = m_expandedCellRect.Left + (col * expVertSide / Game.GameOrder);
                                elementRectExpanded.Width = expVertSide / Game.GameOrder;
                                elementRectExpanded.Height = expVertSide / Game.GameOrder;
                            }

                            SolidBrush eRectBrush;
                            if ((UserAddsNotes && m_Game.GetUserDisplayed(cell).Contains(numeral))
                                || (!UserAddsNotes && m_Game.GetDisplayed(cell).Contains(numeral)))
                            {
                                // Numerals in the active note set get the dark notes colour, or
                                // the stock black brush for orders of 4 and up. The stock brush is
                                // not among those disposed at the end. Numerals outside the set
                                // get the light colour, so every possible numeral is drawn.
                                if (Game.GameOrder < 4)
                                {
                                    eRectBrush = brushUserNotesNumber;
                                }
                                else
                                {
                                    eRectBrush = (SolidBrush)System.Drawing.Brushes.Black;
                                }
                            }
                            else
                            {
                                eRectBrush = brushUserNotesDisplayedNumber;
                            }

                            // draw in main window
                            string strDigit = digits.Substring(numeral, 1);
                            // Moves each numeral down by 3 percent of the cell height.
                            elementRect.Y += (float)(0.03 * cellRect.Height);    // tweak vertical position a bit
                            g.MeasureString(strDigit, smallFont);
                            g.DrawString(strDigit, smallFont, eRectBrush, elementRect, strFormat);
                            if (CellExpanded && cell == CurrentCell)
                            {
                                elementRectExpanded.Y += (float)(0.03 * m_expandedCellRect.Height);    // tweak vertical position a bit
                                g.MeasureString(strDigit, largeFont);
                                g.DrawString(strDigit, largeFont, eRectBrush, elementRectExpanded, strFormat);
                            }
                        }
                    }
                }
            }

            // While auto-singles is running, the button colour is left as it is.
            if (!AutoSinglesRunning)
            {
                SetAutoSingleButtonColor(usedAutoSingle);
            }

            // mark the focus
            DrawFocusRect(g, penWhiteThin);

            // mark removals
            for (int i = 0; i < m_HatchedCellList.Count; ++i)
            {
                // Hatches cells in m_HatchedCellList with seven parallel diagonals a quarter cell
                // apart. They lean one way for redo and the other way for undo.
                cell = m_HatchedCellList[i];
                highlightCellRect = GetHighlightCellRect(cell);

                // The names are swapped on purpose. Each edge lies outside the highlight rectangle
                // by the pen width, so the diagonals run slightly past the cell on every side.
                int highlightCellRight = highlightCellRect.Left - smallerThinLineWidth;   // reversed
                int highlightCellLeft = highlightCellRect.Right - 1 + smallerThinLineWidth;   // reversed
                int highlightCellBottom = highlightCellRect.Top - smallerThinLineWidth;   // reversed
                int highlightCellTop = highlightCellRect.Bottom - 1 + smallerThinLineWidth;   // reversed

                // lean in one direction if undone, and the other way for redone.
                if (m_bUndoRedoIsRedo)
                {
                    g.DrawLine(linesmallerthin, highlightCellLeft, highlightCellBottom, highlightCellRight, highlightCellTop);
                    g.DrawLine(linesmallerthin, highlightCellLeft, highlightCellBottom + m_nCellSize / 4, highlightCellRight + m_nCellSize / 4, highlightCellTop);
                    g.DrawLine(linesmallerthin, highlightCellLeft, highlightCellBottom + m_nCellSize / 2, highlightCellRight + m_nCellSize / 2, highlightCellTop);
                    g.DrawLine(linesmallerthin, highlightCellLeft, highlightCellBottom + 3 * m_nCellSize / 4, highlightCellRight + 3 * m_nCellSize / 4, highlightCellTop);
                    g.DrawLine(linesmallerthin, highlightCellLeft - m_nCellSize / 4, highlightCellBottom, highlightCellRight, highlightCellTop - m_nCellSize / 4);
                    g.DrawLine(linesmallerthin, highlightCellLeft - m_nCellSize / 2, highlightCellBottom, highlightCellRight, highlightCellTop - m_nCellSize / 2);
                    g.DrawLine(linesmallerthin, highlightCellLeft - 3 * m_nCellSize / 4, highlightCellBottom, highlightCellRight, highlightCellTop - 3 * m_nCellSize / 4);
                }
                else
                {
                    g.DrawLine(linesmallerthin, highlightCellRight, highlightCellBottom, highlightCellLeft, highlightCellTop);
                    g.DrawLine(linesmallerthin, highlightCellRight, highlightCellBottom + m_nCellSize / 4, highlightCellLeft - m_nCellSize / 4, highlightCellTop);
                    g.DrawLine(linesmallerthin, highlightCellRight, highlightCellBottom + m_nCellSize / 2, highlightCellLeft - m_nCellSize / 2, highlightCellTop);
                    g.DrawLine(linesmallerthin, highlightCellRight, highlightCellBottom + 3 * m_nCellSize / 4, highlightCellLeft - 3 * m_nCellSize / 4, highlightCellTop);
                    g.DrawLine(linesmallerthin, highlightCellRight + m_nCellSize / 4, highlightCellBottom, highlightCellLeft, highlightCellTop - m_nCellSize / 4);
                    g.DrawLine(linesmallerthin, highlightCellRight + m_nCellSize / 2, highlightCellBottom, highlightCellLeft, highlightCellTop - m_nCellSize / 2);
                    g.DrawLine(linesmallerthin, highlightCellRight + 3 * m_nCellSize / 4, highlightCellBottom, highlightCellLeft, highlightCellTop - 3 * m_nCellSize / 4);
                }
            }

            // Fill the count buttons until GameOrder*GameOrder are full
            SetCountButtons();

            // Count button 1 serves as the template because it holds a full count in a row. Its
            // height sets the note-text rectangle handed to CountButton.Setup.
            cellRect = GetCountCellRect(1);               // because it holds the full count in a row.
            int side = cellRect.Height;
            elementRect.Y = 0;
            int rectadj = 0;

            // Only orders 2 to 4 set X, width and height here. Each case widens the rectangle and
            // shifts it left to fit the count.
            switch (Game.GameOrder)
            {
                // With side 40: rectadj 4 and X=20+4=24. Width and height are 20, adjust is 10, X
                // becomes 24-20=4, width becomes 30, and Y becomes 1.2.
                case 2:
                    rectadj = (int)(0.1 * side);
                    elementRect.X = ((Game.GameOrder - 1) * side / Game.GameOrder + rectadj);
                    elementRect.Height = side / Game.GameOrder;
                    elementRect.Width = side / Game.GameOrder;
                    float adjust1 = (float)(0.5 * elementRect.Width);  // extra room for the rectangle.
                    elementRect.X -= 2 * adjust1;
                    elementRect.Width += adjust1;
                    elementRect.Y += (float)(0.03 * cellRect.Height);    // tweak vertical position a bit
                    break;

                // With side 45: X=2*45/3=30 and width and height are 15. Adjust 7.5 moves X to
                // 30-10.5=19.5, width becomes 22.5, and Y becomes 2.25.
                case 3:
                    elementRect.X = ((Game.GameOrder - 1) * side / Game.GameOrder + rectadj);
                    elementRect.Height = side / Game.GameOrder;
                    elementRect.Width = side / Game.GameOrder;
                    float adjust = (float)(0.5 * elementRect.Width);  // extra room for the rectangle.
                    elementRect.X -= 1.4f * adjust;
                    elementRect.Width += adjust;
                    elementRect.Y += (float)(0.05 * cellRect.Height);    // tweak vertical position a bit
                    break;

                // With side 40: rectadj -6 and X=30-6=24. Height is 10*14/10=14 and width is 20.
                // adjustMore 16 moves X to 8 and width becomes 29.6. Y becomes -8+7=-1, then is
                // clamped to 1.
                case 4:
                    // adjust the x pos to centre the double digits.
                    rectadj = -(int)(0.15 * side);
                    elementRect.X = ((Game.GameOrder - 1) * side / Game.GameOrder + rectadj);
                    elementRect.Height = side / Game.GameOrder * 14 / 10;
                    elementRect.Width = 2 * side / Game.GameOrder;
                    float adjustMore = (float)(0.8 * elementRect.Width);  // extra room for the rectangle.
                    elementRect.X -= adjustMore;
                    elementRect.Width += adjustMore * 0.6f;
                    elementRect.Y += -0.2f * cellRect.Height + 7; // tweak vertical position a bit, mostly tweaking ~4/5 for double-height figures.
                    // Keeps the count text from starting above the button top once the negative
                    // tweak applies.
                    elementRect.Y = Math.Max(elementRect.Y, 1);
                    break;
            }

            // CountButton.Setup receives the new count and small fonts before the old fonts are
            // disposed below.
            Utilities.CountButton.Setup(countFont, smallFont, elementRect, strFormat);
            foreach (Font oldFont in oldFonts)
                if (oldFont != null)
                    oldFont.Dispose();

            // Visits buttons 0 up to min(Length-1, GameSize), so at most GameSize+1 buttons. Each
            // takes its rectangle from GetCountCellRect(i+1) and the count of element i+1.
            int divisor = countButtons.Length;
            for (int i = 0; i <= Math.Min(divisor - 1, Game.GameSize); ++i)
            {
                // Resize the buttons with the rest of the UI
                cellRect = GetCountCellRect(i + 1);
                countButtons[i].Location = new Point(cellRect.Location.X, cellRect.Location.Y);
                countButtons[i].Size = cellRect.Size;

                // GetNumberCount supplies how many cells currently hold element i+1.
                int count = m_Game.GetNumberCount(i + 1);
                countButtons[i].Count = count;

                // disable buttons when board is full for that digit, and clear selection rather than highlighting them.
                if (i < Game.GameSize && !AutoSinglesRunning)
                {
                    // Only buttons whose selection has a matching element are updated, and not
                    // while auto-singles runs.
                    bool sel = selectionButtons[i].Enabled;
                    // Despite its name, full is true while the digit is still short of GameSize
                    // placements. In a 9x9 game, nine placed 5s disable and uncheck selection
                    // button 5.
                    bool full = (count < Game.GameSize);
                    selectionButtons[i].Enabled = full;
                    if (full != sel)
                    {
                        if (!full)
                        {
                            selectionButtons[i].SetChecked(false);
                        }

                        // Repainting happens only when the enabled state flips, which avoids
                        // invalidating every selection button on every paint.
                        selectionButtons[i].Invalidate();   // Repaint, including gray out if !full, or setting back from gray if full.
                    }
                }
            }

            // Re-used labels
            UpdateElementCounts();

            // Disposes every pen and brush created at the top of this method. The stock black
            // brush is not among them.
            linesmallerthin.Dispose();
            linethin.Dispose();
            linethick.Dispose();
            lineborder.Dispose();
            penWhiteThin.Dispose();
            penWhiteThick.Dispose();

            // brushes
            brushBackground.Dispose();
            brushBackgroundShadow.Dispose();
            brushBoard.Dispose();
            brushHint1.Dispose();
            brushHint2.Dispose();
            brushHint3.Dispose();
            brushConflicting.Dispose();
            brushIllegal.Dispose();
            brushPlainSingle.Dispose();
            brushOriginalNumber.Dispose();
            brushUserNumber.Dispose();
            brushUserNotesNumber.Dispose();
            brushUserNotesDisplayedNumber.Dispose();
            brushSolved.Dispose();
            brushWhite.Dispose();
            brushButton1.Dispose();
            brushButton2.Dispose();
            brushButton3.Dispose();
            brushButton4.Dispose();
            brushSelection.Dispose();
        }

        /// <summary>
        /// Returns true if the cell is in any hint list, the conflicting, impossible or illegal
        /// list. This is the same test PaintBitmap uses inline before plain-single fill. User
        /// colours, selection and hatching are not included.
        /// </summary>
        private bool IsHighlighted(Cell cell)
        {
            bool highlighted = false;
            highlighted |= (-1 != m_HintCellList1.IndexOf(cell));
            highlighted |= (-1 != m_HintCellList2.IndexOf(cell));
            highlighted |= (-1 != m_HintCellList3.IndexOf(cell));
            highlighted |= (-1 != m_ConflictingCellList.IndexOf(cell));
            highlighted |= (-1 != m_ImpossibleCellList.IndexOf(cell));
            highlighted |= (-1 != m_IllegalCellList.IndexOf(cell));

            return highlighted;
        }

        /// <summary>
        /// Rebuilds the side-panel fonts from one pixel size, clamped to at least 1 so Font never
        /// gets a size of zero or less. Buttons use 0.8 of it.
        /// </summary>
        private void SetTextFontSize(double dEmSize)  // dEmSize is floating point, what Measure uses not what DrawString uses.
        {
            // clamp to at least 1.
            double clamped = Math.Max(dEmSize, 1.0);
            double clampedCount = 0.67 * clamped;       // Count ('n left') size
            double clampedElement = 0.8 * clamped;      // Easy/Medium etc. size

            // One message font is shared by all static and count labels and the three message
            // controls.
            Font statusMessageFont = new Font(m_standardFontFamily, (float)clamped, FontStyle.Regular, GraphicsUnit.Pixel);                  // font for message and hint summary, description
            Font statusCountFont = new Font(m_standardFontFamily, (float)clampedCount, FontStyle.Regular, GraphicsUnit.Pixel);
            Font statusElementFont = new Font(m_standardFontFamily, (float)clampedElement, FontStyle.Regular, GraphicsUnit.Pixel);
            // The previous fonts are read from MoveStaticLabel and hardButton before replacement,
            // so they can be disposed after every control has moved to the new ones.
            Font oldMessageFont = MoveStaticLabel.Font, oldElementFont = hardButton.Font;

            MoveStaticLabel.Font = statusMessageFont;
            MoveCountLabel.Font = statusMessageFont;

            HintStaticLabel.Font = statusMessageFont;
            HintCountLabel.Font = statusMessageFont;

            ExplanationStaticLabel.Font = statusMessageFont;
            ExplanationCountLabel.Font = statusMessageFont;

            TimeStaticLabel.Font = statusMessageFont;
            TimeCountLabel.Font = statusMessageFont;

            SolveStaticLabel.Font = statusMessageFont;
            SolveCountLabel.Font = statusMessageFont;

            HighlightStaticLabel.Font = statusMessageFont;
            HighlightCountLabel.Font = statusMessageFont;

            RestartStaticLabel.Font = statusMessageFont;
            RestartCountLabel.Font = statusMessageFont;

            ScoreStaticLabel.Font = statusMessageFont;
            ScoreCountLabel.Font = statusMessageFont;

            // Controls
            StatusMessageControl.Font = statusMessageFont;
            HintSummaryControl.Font = statusMessageFont;
            HintMessageControl.Font = statusMessageFont;

            //buttons
            hardButton.Font = statusElementFont;
            coloringButton.Font = statusElementFont;
            explainButton.Font = statusElementFont;

            easyButton.Font = statusElementFont;
            mediumButton.Font = statusElementFont;
            easyButton.Text = "Easy";
            mediumButton.Text = "Medium";

            leftButton.Font = statusElementFont;
            rightButton.Font = statusElementFont;

            // The message controls also receive the family and size as separate values alongside
            // their Font.
            StatusMessageControl.m_FontFamily = m_standardFontFamily;
            HintSummaryControl.m_FontFamily = m_standardFontFamily;
            HintMessageControl.m_FontFamily = m_standardFontFamily;

            StatusMessageControl.m_fFontSize = (float)clamped;
            HintSummaryControl.m_fFontSize = (float)clamped;
            HintMessageControl.m_fFontSize = (float)clamped;

            // the fonts replaced above, but not the form's own that the controls start with
            if (oldMessageFont != Font)
                oldMessageFont.Dispose();
            if (oldElementFont != Font)
                oldElementFont.Dispose();
            statusCountFont.Dispose();
        }

        /// <summary>
        /// Clears every hint list and then every non-hint list through their own helpers.
        /// </summary>
        private void InvalidateAndClearCellLists()
        {
            InvalidateAndClearHintCellLists();
            InvalidateAndClearNonHintCellLists();
        }

        /// <summary>
        /// Clears the hint, conflicting and impossible lists. m_IllegalCellList is not touched
        /// here, so illegal shading stays until it is cleared elsewhere.
        /// </summary>
        private void InvalidateAndClearNonIllegalCellLists()
        {
            InvalidateAndClearHintCellLists();
            InvalidateAndClearCellList(m_ConflictingCellList);
            InvalidateAndClearCellList(m_ImpossibleCellList);
        }
    }
}
