/*
 * Holds the main form's solver bridge, its toolbar, menu and status-bar handlers, and the debug
 * windows for picture import. SolveGame turns the game's given cells into a string for Solver and
 * copies one solution back into the game, keeping the solution list, its count and the found-all
 * flag in fields. Colour buttons and four user cell lists drive cell colouring, and sixteen number
 * buttons are cleared together. The pasted, binary and eroded picture windows each own their
 * bitmap. The binary and eroded windows share the blobs list, the blobID map and m_nRedBlobID to
 * highlight the blob under a click.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Utilities;
using ImageProcessing;
using static ImageProcessing.ImageAnalysis;

namespace CyviRo
{
	public partial class MainForm : System.Windows.Forms.Form
	{
        #region Main Solver Routine
        /// <summary>
        /// Walks the cells from Cell.First to Cell.Last to build the solver input, then stores the
        /// solver's results in m_SolutionSet, m_nSolutions and m_bFoundAllSolutions. It returns the
        /// same list object that m_SolutionSet now refers to. bAtMostTwoSolutions is handed
        /// straight to Solver.Solve.
        /// </summary>
        public System.Collections.ArrayList SolveGame(Game game, bool bAtMostTwoSolutions)
		{
			Cursor = Cursors.WaitCursor;

			string sGame = "";
			for (Cell cell = Cell.First; cell <= Cell.Last; cell++)
			{
				// A cell that is not part of the given puzzle stays '.'. For a given cell,
				// GetSingleElement overwrites ch through the ref parameter.
				char ch = '.';
				if (game.GetGame(cell))
				{
					game.GetBoard(cell).GetSingleElement(ref ch);
				}
				// Each character's position equals the cell's offset from Cell.First. For example,
				// a given 5 in the first cell followed by an empty second cell starts the string
				// as "5.".
				sGame += ch.ToString();
			}
			Solver solver = new Solver(sGame);
			m_SolutionSet = solver.Solve(bAtMostTwoSolutions);

			m_bFoundAllSolutions = solver.FoundAllSolutions;
			m_nSolutions = m_SolutionSet.Count;

			if (m_nSolutions > 0)
			{
				int [] nSolution = solver.Solution;
				int nSolutionIndex = m_SolutionSet.Count;
				Solution solution = (Solution) m_SolutionSet[nSolutionIndex-1];
				int[] board = solution.m_board;
				int nElementID = 0;
				// solver.Solution is read in the same cell order used to build the input string,
				// so nElementID moves in step with cell.
				for (Cell cell = Cell.First; cell <= Cell.Last; cell++)
				{
					game.SetSolution(cell,nSolution[nElementID]);
					nElementID++;
				}
			}

			Cursor = Cursors.Default;
			return(m_SolutionSet);
		}
        #endregion

        #region Toolstrip menu event handlers
        private void CopyFormatToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// The dialog opens with the current copy format. The option changes and is written
			// through Preferences.WriteOptions only when the user presses OK, so Cancel leaves
			// both the option and the stored preferences unchanged.
			SelectCopyFormatForm selectCopyFormatForm = new SelectCopyFormatForm(m_Options.m_nCopyFormat);
			if (selectCopyFormatForm.ShowDialog() == DialogResult.OK)
			{
				m_Options.m_nCopyFormat = selectCopyFormatForm.Format;
				Preferences.WriteOptions(m_sVersion,m_Options);
			}
			selectCopyFormatForm.Dispose();

		}

        public ToolStripSplitButton UndoButton
        {
            get { return undoToolStripSplitButton; }
        }

        public ToolStripSplitButton RedoButton
        {
            get { return redoToolStripSplitButton; }
        }

        private void RestartToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show("Restarting discards all moves you have made. Save the game " +
				"to a file if you want to later resume from the current board. Do you " +
				"really want to restart?", "Helpful Sudoku", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// OriginalBoard is read before InitializeForNewGame and written back after it.
				// This lets Restart rebuild from the board that was loaded, however that call
				// leaves m_Game.
				SetMatrix saveBoard = m_Game.OriginalBoard;
				InitializeForNewGame(true, false);

				m_Game.OriginalBoard = saveBoard;
				m_Game.Restart();
				UpdateBoard();
				// Solving again keeps the solution fields in step with the restarted game. Passing
				// false means Solve is not asked to stop at two solutions.
				SolveGame(m_Game, false);
				GameSavedStatus = GameSavedStatusType.Changed;
				TimerStart();
			}
		}

		private void ColorButton_Click(object sender, System.EventArgs e)
		{
			ColorButton colorButton = sender as ColorButton;			
			int oldSelectedButtonNumber = ColorButton.SelectedButtonNumber;
			int newSelectedButtonNumber;
			// Clicking the colour that is already selected clears the selection, which -1 stands
			// for.
			if (oldSelectedButtonNumber == colorButton.ButtonNumber)
			{
				// If the user clicked on the selected color, remove the selection
				newSelectedButtonNumber = -1;
			}
			else
			{
				newSelectedButtonNumber = colorButton.ButtonNumber;
			}
			
			ColorButton.SelectedButtonNumber = newSelectedButtonNumber;
			SetGameSavedStatus();

			// The old button is unchecked here only when switching straight to another colour.
			// Button numbers start at 1 and the array at 0, so button 3 maps to colorButtons[2].
			if ((oldSelectedButtonNumber >= 0) && (newSelectedButtonNumber >= 0))
			{
				int nIndex = oldSelectedButtonNumber - 1;
				colorButtons[nIndex].UnCheck();
			}
			if (newSelectedButtonNumber >= 0)
			{
				int nIndex = newSelectedButtonNumber-1;
				colorButtons[nIndex].Invalidate();
			}
		}

		public void ColorsClearButton_Click(object sender, System.EventArgs e)
		{
			// The game is marked changed only if some colour list actually held cells, so clearing
			// colours that are already empty leaves the saved status alone.
			if ((m_UserCellList1.Count > 0) || (m_UserCellList2.Count > 0) ||
				(m_UserCellList3.Count > 0) || (m_UserCellList4.Count > 0))
			{
				SetGameSavedStatus();
			}
			m_UserCellList1.Clear();
			m_UserCellList2.Clear();
			m_UserCellList3.Clear();
			m_UserCellList4.Clear();

			// Un-select the selected color
			colorButtons[0].UnCheck();
			colorButtons[1].UnCheck();
			colorButtons[2].UnCheck();
			colorButtons[3].UnCheck();

			InvalidateBoard();
		}

		private void ToolStrip1_SizeChanged(object sender, System.EventArgs e)
		{
			// Every toolbar button follows the toolbar font height. colorButton5 is larger: with a
			// height of 14 it becomes 14*8/7 = 16 tall and 16*13/5 = 41 wide after integer
			// division.
			int height = toolStrip1.Font.Height;
			colorButton1.Width = colorButton1.Height = height;
			colorButton2.Width = colorButton2.Height = height;
			colorButton3.Width = colorButton3.Height = height;
			colorButton4.Width = colorButton4.Height = height;
			colorButton5.Height = height * 8 / 7;
			colorButton5.Width = (colorButton5.Height * 13) / 5;

			for (int i = 0; i < 16; i++)
			{
				selectionButtons[i].Width = selectionButtons[i].Height = height;
			}
		}
		#endregion		

		#region Number button helper routines
		/// <summary>
		/// Unchecks and repaints every number button except index nException. Any value outside
		/// 0..15, such as -1, clears all sixteen.
		/// </summary>
		public void SelectionClearNumericButtons(int nException)
		{
			for (int i = 0; i < 16; i++)
			{
				if (i != nException)
				{
					selectionButtons[i].SetChecked(false);
					selectionButtons[i].Invalidate();
				}
			}
		}
		#endregion
		#region Popup window methods

		#region Create windows
		/// <summary>
		/// Any earlier window and its bitmap are closed and disposed before the new bitmap is taken
		/// over. The check is on the bitmap field, so the form and bitmap are expected to be set
		/// together. The binary and eroded windows below follow the same pattern.
		/// </summary>
		public void CreatePastedWindow(Bitmap bitmap)
		{
			if (pastedBitmap != null)	
			{							
				pastedForm.Close();		
				pastedForm.Dispose();	
				pastedForm = null;		
				pastedBitmap.Dispose();	
				pastedBitmap = null;	
			}							
			pastedBitmap = bitmap;
			pastedForm = CreateBitmapWindow(pastedString, pastedBitmap, new System.Windows.Forms.PaintEventHandler(this.PaintPastedBitmap) );
		}

		public void CreateBinaryWindow(Bitmap bitmap)
		{
			if (mybinaryBitmap != null)	
			{							
				binaryForm.Close();		
				binaryForm.Dispose();	
				binaryForm = null;		
				mybinaryBitmap.Dispose();	
				mybinaryBitmap = null;	
			}	

			mybinaryBitmap = bitmap;
			binaryForm = CreateBitmapWindow(binaryString, mybinaryBitmap,  new System.Windows.Forms.PaintEventHandler(this.PaintBinaryBitmap) );
			// Only the binary and eroded windows react to clicks. The pasted window has no click
			// handler.
			binaryForm.MouseClick     += new MouseEventHandler(this.BinaryBitmapMouseClickHandler);
		}

		public void CreateErodedWindow(Bitmap bitmap)
		{
			if (erodedBitmap != null)	
			{							
				erodedForm.Close();		
				erodedForm.Dispose();	
				erodedForm = null;		
				erodedBitmap.Dispose();	
				erodedBitmap = null;	
			}

			erodedBitmap = bitmap;
			erodedForm = CreateBitmapWindow(erodedString, erodedBitmap, new System.Windows.Forms.PaintEventHandler(this.PaintErodedBitmap) );
			erodedForm.MouseClick     += new MouseEventHandler(this.ErodedBitmapMouseClickHandler);
		}

		/// <summary>
		/// Builds a fixed-border window with no control box, sized to the bitmap and centred. It is
		/// shown modeless, and its drawing comes from the supplied paint handler.
		/// </summary>
		private System.Windows.Forms.Form CreateBitmapWindow(string sTitle, Bitmap bitmap, System.Windows.Forms.PaintEventHandler peh)
		{
			// Create a window to hold the bitmap
			System.Windows.Forms.Form form = new System.Windows.Forms.Form();
			form.Text = sTitle;
			form.ClientSize = bitmap.Size;
			form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			form.MaximizeBox = false;
			form.MinimizeBox = false;
			form.ControlBox = false;
			form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			form.Paint += peh;
			form.Show();
			return(form);
		}
		#endregion

		#region Paint methods
		private void PaintPastedBitmap(Object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The client size is set again on every paint so the window always matches the current
			// bitmap.
			pastedForm.ClientSize = pastedBitmap.Size;
			e.Graphics.DrawImage(pastedBitmap, new Point(0, 0));
		}

		private void PaintBinaryBitmap(Object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// binaryLock is also taken by the click handler, so drawing never overlaps the pixel
			// rewrites.
			lock (binaryLock)
			{
				binaryForm.ClientSize = mybinaryBitmap.Size;
				e.Graphics.DrawImage(mybinaryBitmap, new Point(0, 0));
			}
		}

		private void PaintErodedBitmap(Object sender, System.Windows.Forms.PaintEventArgs e)
		{
			lock (erodedLock)
			{
				erodedForm.ClientSize = erodedBitmap.Size;
				e.Graphics.DrawImage(erodedBitmap, new Point(0, 0));
			}
		}
		#endregion

		#region Mouse click event handlers
		/// <summary>
		/// A left click restores the previously highlighted blob to white if it is foreground or
		/// black if it is background. It then finds the blob under the cursor through blobID,
		/// paints that blob red and shows its details in the status area. m_nRedBlobID, blobs and
		/// blobID are shared with the eroded window's handler.
		/// </summary>
		private void BinaryBitmapMouseClickHandler(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				lock (binaryLock)
				{
					if (m_nRedBlobID >= 0)
					{
						Blob b = (Blob) blobs[m_nRedBlobID];
						Color c = b.bForeground ? Color.White : Color.Black;
						for (int i = 0; i < b.pixels.Count; i++)
						{
							Coordinates xy = (Coordinates) b.pixels[i];
							mybinaryBitmap.SetPixel(xy.x, xy.y, c);
						}
					}

					int nBitmapHeight = mybinaryBitmap.Height;
					int nBitmapWidth  = mybinaryBitmap.Width;
					int y = e.Location.Y;
					int x = e.Location.X;
					// blobID is indexed [row, column], so y is clamped against dimension 0 and x
					// against dimension 1. For a 200 by 300 map, a click at x = 320 becomes x =
					// 299.
					if (y < 0) y = 0;
					if (x < 0) x = 0;
					if (y > (blobID.GetLength(0) - 1)) y = (blobID.GetLength(0) - 1);
					if (x > (blobID.GetLength(1) - 1)) x = (blobID.GetLength(1) - 1);
					int nBlobID = blobID[y,x];

					Blob blob = (Blob) blobs[nBlobID];
					m_nRedBlobID = nBlobID;
					blob = (Blob) blobs[m_nRedBlobID];
					for (int i = 0; i < blob.pixels.Count; i++)
					{
						Coordinates xy = (Coordinates) blob.pixels[i];
						mybinaryBitmap.SetPixel(xy.x, xy.y, Color.Red);
					}

					string sBlobDescription = blob.bForeground ? "  Foreground" : "  Background";
					// The first entry of the blob's pixel list is reported as its first y,x
					// coordinate.
					string sStatusDetail = "Blob " + nBlobID.ToString() + sBlobDescription + "  Parent " + blob.parentID + "  Children " + blob.nChildren + "  Area " + blob.pixels.Count + "  First y,x " +  ( (Coordinates) blob.pixels[0] ).y + "," + ( (Coordinates) blob.pixels[0] ).x;
					DisplayStatusMessage(sStatusDetail);

					binaryForm.Invalidate();
				}
			}
		}

		/// <summary>
		/// Works like the binary handler, but on erodedBitmap under erodedLock, using the same
		/// blobs, blobID and m_nRedBlobID.
		/// </summary>
		private void ErodedBitmapMouseClickHandler(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				lock (erodedLock)
				{
					if (m_nRedBlobID >= 0)
					{
						Blob b = (Blob) blobs[m_nRedBlobID];
						Color c = b.bForeground ? Color.White : Color.Black;
						for (int i = 0; i < b.pixels.Count; i++)
						{
							Coordinates xy = (Coordinates) b.pixels[i];
							erodedBitmap.SetPixel(xy.x, xy.y, c);
						}
					}

					int nBitmapHeight = erodedBitmap.Height;
					int nBitmapWidth  = erodedBitmap.Width;
					int y = e.Location.Y;
					int x = e.Location.X;
					if (y < 0) y = 0;
					if (x < 0) x = 0;
					if (y > (blobID.GetLength(0) - 1)) y = (blobID.GetLength(0) - 1);
					if (x > (blobID.GetLength(1) - 1)) x = (blobID.GetLength(1) - 1);
					int nBlobID = blobID[y,x];

					Blob blob = (Blob) blobs[nBlobID];
					m_nRedBlobID = nBlobID;
					blob = (Blob) blobs[m_nRedBlobID];
					for (int i = 0; i < blob.pixels.Count; i++)
					{
						Coordinates xy = (Coordinates) blob.pixels[i];
						erodedBitmap.SetPixel(xy.x, xy.y, Color.Red);
					}

					string sBlobDescription = blob.bForeground ? "  Foreground" : "  Background";
					string sStatusDetail = "Blob " + nBlobID.ToString() + sBlobDescription + "  Parent " + blob.parentID + "  Children " + blob.nChildren + "  Area " + blob.pixels.Count + "  First y,x " +  ( (Coordinates) blob.pixels[0] ).y + "," + ( (Coordinates) blob.pixels[0] ).x;
					DisplayStatusMessage(sStatusDetail);

					erodedForm.Invalidate();
				}
			}
		}
		#endregion
		#endregion

		#region Status bar event handlers
		private void HintCountLabel_Resize(object sender, System.EventArgs e)
		{
			// Keeps the two count labels right-aligned with each other. If MoveCountLabel.Right is
			// 400 and HintCountLabel is 60 wide, HintCountLabel.Left becomes 340.
			int nRight = MoveCountLabel.Right;
			HintCountLabel.Left = nRight - HintCountLabel.Width;
		}

		private void MoveCountLabel_Resize(object sender, System.EventArgs e)
		{
			int nRight = HintCountLabel.Right;
			MoveCountLabel.Left = nRight - MoveCountLabel.Width;
		}

		private void ExplanationCountLabel_Resize(object sender, System.EventArgs e)
		{
			// Explanation and time labels are paired in the same way as the hint and move labels.
			int nRight = TimeCountLabel.Right;
			ExplanationCountLabel.Left = nRight - ExplanationCountLabel.Width;
		}

		private void TimeCountLabel_Resize(object sender, System.EventArgs e)
		{
			int nRight = ExplanationCountLabel.Right;
			TimeCountLabel.Left = nRight - TimeCountLabel.Width;
		}

		private void LeftButton_Click(object sender, System.EventArgs e)
		{
			// false steps backward through the found solutions and true steps forward. Focus then
			// moves to dummyButton.
			DisplayNextSolution(false);
			dummyButton.Select();
		}

		private void RightButton_Click(object sender, System.EventArgs e)
		{
			DisplayNextSolution(true);
			dummyButton.Select();
		}
		#endregion

		#region Misc Menu Click Event Handlers
        /// <summary>
        /// All three help items clear the current cell and the hint text, put their text in the
        /// status area and set StatusMessageType to INITIAL_HELP.
        /// </summary>
        private void DisplayBasicInstructionsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            CurrentCell = Cell.Null;
            ClearHintMessage();
            ClearHintSummary();
            DisplayStatusMessage(CyviRo.InitialHelp);
            StatusMessageType = (int)Game.eStatusMessageType.INITIAL_HELP;
        }

        private void VisualImportInstructionsMenuItem_Click(object sender, System.EventArgs e)
        {
            CurrentCell = Cell.Null;
            ClearHintMessage();
            ClearHintSummary();
            DisplayStatusMessage(CyviRo.visualImport);
            StatusMessageType = (int)Game.eStatusMessageType.INITIAL_HELP;
        }

        private void KeyboardMenuItem_Click(object sender, System.EventArgs e)
        {
            CurrentCell = Cell.Null;
            ClearHintMessage();
            ClearHintSummary();
            DisplayStatusMessage(CyviRo.KeyboardHelp);
            StatusMessageType = (int)Game.eStatusMessageType.INITIAL_HELP;
        }

        private void ExitToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Closing the form is followed by Application.Exit, which ends the message loop as
            // well.
            Close();
            Application.Exit();
        }

        private void AboutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            AboutBox1 box = new AboutBox1();
            box.ShowDialog();
            box.Dispose();
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// The designer's components are released only when called with disposing true. The
			// base class is always called.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

    }
}
