/*
 * Turns pasted text into a new puzzle by trying several layout parsers in turn, checks a freshly
 * defined puzzle for a unique solution, and runs the main form's timer, statistics, printing,
 * status and hint messages, and its error-marking and solving commands. Most parsers check the
 * whole text before touching the board; only then do they set Game.GameOrder, call
 * InitializeForNewGame and write each given cell through m_Game.SetAssigned and SetBoard. The
 * status-message methods share StatusMessageType and TimerUpdateProgress with the tick handler,
 * which also drives the clock and the automatic singles. Once a game is solved, GameSavedStatus
 * becomes Complete, and from then on the solve-cell and highlight-error commands do nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace CyviRo
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Returns true only when the puzzle on the board has exactly one solution. In that case
		/// the game is marked changed, written to the temporary save file and the clock restarted.
		/// Zero or several solutions leave the clock stopped and show a red message. With
		/// bSetGameFlag true, every assigned cell is first marked as a given game cell.
		/// </summary>
		private bool ExamineGameDefinition(bool bSetGameFlag)
		{
			bool retval = false;
			// Stopping first means a rejected puzzle leaves the clock off.
			TimerStop();

			if (bSetGameFlag)
			{
				for (Cell c = Cell.First; c <= Cell.Last; c++)
				{
					if (m_Game.GetAssigned(c))
					{
						m_Game.SetGame(c, true);
					}
				}
			}

			InvalidateBoard();

			// Determine whether there's more than one solution.
			SolveGame(m_Game, false);

			// A help message (INITIAL_HELP) survives; any other message is removed before the outcome
			// message is shown.
			ClearStatusMessageExceptType((int)Game.eStatusMessageType.INITIAL_HELP);

			if (m_nSolutions == 0)
			{
				DisplayStatusMessage("This puzzle has no solution.", Color.Red);
			}
			else if (m_nSolutions == 1)
			{
				// There is only one solution, so define this thing.
				retval = true;

				GameSavedStatus = GameSavedStatusType.Changed;
				WriteGameToFile(m_sTempSaveFileName, false);
				TimerStart();
			}
			else if (m_nSolutions > 1)
			{
				string s;

				// The choice of resource string depends on m_bFoundAllSolutions, and either one is
				// passed to string.Format with m_nSolutions as its only argument.
				if (m_bFoundAllSolutions)
				{
					s = CyviRo.AmbiguousPuzzle;
				}
				else
				{
					s = CyviRo.AmbiguousPuzzle2;
				}

				s = string.Format(s, m_nSolutions);
				s += "\n\n";
				s += CyviRo.AmbiguousDirections;
				DisplayStatusMessage(s, Color.Red);

				// Turns on browsing of the alternative solutions with the left and right buttons,
				// with the displayed-solution index reset to -1.
				m_bDisplayingMultipleSolutions = true;
				m_nCurrentSolutionDisplayed = -1;
				leftButton.Visible = true;
				rightButton.Visible = true;
			}

			return retval;
		}

		/// <summary>
		/// Tries each layout parser in a fixed order and returns true as soon as one accepts the
		/// text. Because of the short-circuit ||, later parsers are not called once b is true. Any
		/// exception a parser throws, such as an index past the end of a short line, is swallowed,
		/// so the next layout is still tried. The order matters where layouts overlap: 7-, 13- and
		/// 21-line text is offered to three parsers in turn.
		/// </summary>
		private bool PasteText(string board)
		{
			bool b = false;

			try
			{
				b = b || PasteWebFriendly(board);
			}
			catch
			{
			}

			try
			{
				b = b || PasteVBForumsContest(board);
			}
			catch
			{
			}

			try
			{
				b = b || PasteSadmanSoftware(board);
			}
			catch
			{
			}

			try
			{
				b = b || PasteSimpleSudoku(board);
			}
			catch
			{
			}

			try
			{
				b = b || PasteSimpleSudokuWithSpaces(board);
			}
			catch
			{
			}

			try
			{
				b = b || PasteSimpleSudokuExpanded(board);
			}
			catch
			{
			}

			try
			{
				b = b || PasteMiscellaneous1(board);
			}
			catch
			{
			}

			return b;
		}

		/// <summary>
		/// Splits text into lines that each end with '\r' plus one more character, as in \r\n. It
		/// scans twice: first to count the lines so the array can be sized, then to copy them. cEnd
		/// starts at -2 so that the first cBegin is 0, and each later cBegin skips the '\r' and the
		/// character after it. Text after the last '\r' is not returned, so "12\r\n34\r\n" gives
		/// ["12", "34"] and "12\r\n34" gives only ["12"].
		/// </summary>
		private string[] SplitIntoLines(string board, bool bTrimLines)
		{
			int cBegin, cEnd;
			int nLines = 0;

			cEnd = -2;
			while (true)
			{
				cBegin = cEnd + 2;
				cEnd = board.IndexOf('\r', cBegin);
				if (cEnd < 0)
				{
					break;
				}
				nLines++;
			}

			string[] sLines = new string[nLines];
			int i = 0;
			cEnd = -2;
			while (true)
			{
				cBegin = cEnd + 2;
				cEnd = board.IndexOf('\r', cBegin);
				if (cEnd < 0)
				{
					break;
				}

				sLines[i] = board.Substring(cBegin, cEnd - cBegin);
				if (bTrimLines)
				{
					sLines[i] = sLines[i].Trim();
				}
				i++;
			}

			return sLines;
		}

		/// <summary>
		/// Returns the index of the first character of s that is absent from allowedChars, or -1
		/// when every character is allowed, which includes an empty s. The parsers read -1 as "this
		/// line holds only legal symbols".
		/// </summary>
		private int IndexOfAnyCharNotInString(string s, string allowedChars)
		{
			for (int i = 0; i < s.Length; i++)
			{
				if (allowedChars.IndexOf(s[i]) == -1)
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Reads a puzzle written as one unbroken run of characters, one per cell. After trimming,
		/// a length of 16, 81 or 256 selects game order 2, 3 or 4. Every character must be in
		/// the digits of that order or be an empty-cell mark from sEmpty, so an 81-character string using '.'
		/// for blanks gives order 3.
		/// </summary>
		private bool PasteWebFriendly(string board)
		{
			bool retVal = true;
			int gameOrder = 0;
			string sDigits = string.Empty;

			board = board.Trim();
			int nCells = board.Length;
			switch (nCells)
			{
				case 16:
					gameOrder = 2;
					break;
				case 81:
					gameOrder = 3;
					break;
				case 256:
					gameOrder = 4;
					break;
				default:
					retVal = false;
					break;
			}

			sDigits = retVal ? Game.Digits(gameOrder) : Game.Digits();

			// zero, period, asterisk, and dash are all valid representations for an empty cell
			string sEmpty = "0.*-";

			for (int i = 0; i < nCells; i++)
			{
				char c = board[i];

				bool bEmpty = (sEmpty.IndexOf(c) >= 0);
				// A character found in neither string leaves j at -1, which turns retVal false for
				// good. A character that is in sDigits keeps its own index even if it is also an
				// empty mark.
				int j = sDigits.IndexOf(c);
				if (j < 0 && bEmpty)
				{
					j = 0;
				}

				retVal = retVal && (j >= 0);
			}

			if (retVal)
			{
				// The board is rebuilt only after every character has passed, so a rejected paste
				// leaves the current game untouched. The k-th character goes to the k-th cell
				// visited from Cell.First to Cell.Last.
				Game.GameOrder = gameOrder;
				InitializeForNewGame(true, false);

				int k = 0;
				for (Cell c = Cell.First; c <= Cell.Last; c++)
				{
					// Only a positive index is assigned, with the index as the cell value. Index 0
					// of sDigits, and any empty mark that is not in sDigits, give i <= 0 and leave
					// the cell empty.
					int i = sDigits.IndexOf(board[k++]);
					if (i > 0)
					{
						m_Game.SetAssigned(c, true);
						m_Game.SetBoard(c, i);
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Reads one text line per board row. The number of lines (4, 9 or 16) gives both the game
		/// order and the row length. '.' marks an empty cell, and each symbol's position in sDigits
		/// is its value: '7' is 7, and in the 16-line form 'A' is 1 and 'P' is 16.
		/// PasteSadmanSoftware also uses this method on the text left after its header.
		/// </summary>
		private bool PasteVBForumsContest(string board)
		{
			bool retVal = true;
			int gameOrder = 3;
			string sDigits = string.Empty;

			string[] sLines = SplitIntoLines(board, true);
			int nLines = sLines.Length;

			switch (nLines)
			{
				case 4:
					gameOrder = 2;
					sDigits = ".1234";
					break;
				case 9:
					gameOrder = 3;
					sDigits = ".123456789";
					break;
				case 16:
					gameOrder = 4;
					sDigits = ".ABCDEFGHIJKLMNOP";
					break;
				default:
					retVal = false;
					break;
			}

			for (int i = 0; i < nLines; i++)
			{
				// Every row must be exactly as long as the number of rows, such as nine characters
				// for nine lines, and must use only symbols from sDigits. On an unknown line count
				// sDigits is empty, but retVal is already false by then.
				retVal = retVal && (sLines[i].Length == nLines);
				retVal = retVal && (this.IndexOfAnyCharNotInString(sLines[i], sDigits) == -1);
			}

			if (retVal)
			{
				Game.GameOrder = gameOrder;
				InitializeForNewGame(true, false);

				int k = 0;
				for (Cell c = Cell.First; c <= Cell.Last; c++)
				{
					// The cell's row picks the line and its column picks the character, so a '.'
					// at index 0 leaves the cell empty.
					int i = sDigits.IndexOf(sLines[c.Row].Substring(c.Col, 1));
					k++;
					if (i > 0)
					{
						m_Game.SetAssigned(c, true);
						m_Game.SetBoard(c, i);
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Accepts text that opens with any number of '#' comment lines, then a line reading
		/// exactly [PUZZLE], then the rows. It does not parse the rows itself: it cuts the header
		/// off the original text and passes the rest to PasteVBForumsContest, so the row rules
		/// there apply.
		/// </summary>
		private bool PasteSadmanSoftware(string board)
		{
			bool retVal = true;
			int iPuzzleStart;

			string[] sLines = SplitIntoLines(board, true);
			int nLines = sLines.Length;

			// ignore the comments
			for (iPuzzleStart = 0; iPuzzleStart < nLines && sLines[iPuzzleStart][0] == '#'; iPuzzleStart++)
			{
				// count them here
			}

			// Fails when only comments remain or when the first non-comment line is not the
			// [PUZZLE] marker.
			retVal = retVal && (iPuzzleStart < nLines);
			retVal = retVal && (sLines[iPuzzleStart] == "[PUZZLE]");

			// ignore the [PUZZLE] line
			if (retVal)
			{
				iPuzzleStart++;
			}

			// weird things can happen with this spec, depending upon how many comments lines there are,
			// southwest is the only cell guaranteed to be on the puzzle so far.  However, let's be more
			// lenient than the spec by allowing for that eastern cell, too.
			retVal = retVal && (iPuzzleStart < nLines) && (!(nLines - iPuzzleStart > 16));

			if (retVal)
			{
				// shift board chars left to skip the comments and other fluff
				int totalCharsToRemove = 0;
				// Each skipped line is counted with two extra characters for its line break, so
				// "#x" and "[PUZZLE]" remove (2+2)+(8+2) = 14 characters. The count uses trimmed
				// lengths, so the header lines are expected to carry no leading or trailing
				// spaces.
				for (int i = 0; i < iPuzzleStart; i++)
				{
					totalCharsToRemove += (sLines[i].Length + 2);
				}
				board = board.Substring(totalCharsToRemove);

				retVal = PasteVBForumsContest(board);
			}

			return retVal;
		}

		/// <summary>
		/// Reads the boxed layout in which separator lines sit above, between and below each band
		/// of rows, and '|' bars frame each box, as in |12.|...|...| for order 3. The line count is
		/// order squared plus order plus one: 7, 13 or 21 for order 2, 3 or 4. Each trimmed line
		/// must be that same length, since a row holds order squared symbols plus order plus one
		/// bars.
		/// </summary>
		private bool PasteSimpleSudoku(string board)
		{
			bool retVal = true;

			string[] sLines = SplitIntoLines(board, true);
			int nLines = sLines.Length;

			int gameOrder = 3;
			string sDigits = string.Empty;

			switch (nLines)
			{
				case 7:
					gameOrder = 2;
					sDigits = ".1234";
					break;
				case 13:
					gameOrder = 3;
					sDigits = ".123456789";
					break;
				case 21:
					gameOrder = 4;
					sDigits = ".ABCDEFGHIJKLMNOP";
					break;
				default:
					return false;
			}

			char[] chars = new char[sDigits.Length];
			for (int i = 0; i < sDigits.Length; i++)
			{
				chars[i] = sDigits[i];
			}

			int nCells = gameOrder * gameOrder;
			string[] cells = new string[nCells];

			int k = 0;
			for (int j = 0; j < nLines; j++)
			{
				string s = sLines[j].Trim();
				retVal = retVal && (s.Length == nLines);
				if (j % (gameOrder + 1) == 0)
				{
					// blank line
					retVal = retVal && (s.IndexOfAny(chars) == -1);
				}
				else
				{
					// Lines are stored only while everything is still valid, so after a failure
					// later entries of cells stay null; the && chains below stop before indexing
					// them.
					if (retVal)
					{
						cells[k++] = s;
					}
				}
			}

			for (int i = 0; i < nCells; i++)
			{
				// Bars sit at every (order+1)-th position, such as 12, 8, 4 and 0 for order 3.
				// Removing them from the right keeps the positions still to be removed unchanged,
				// and leaves a row of just order squared symbols.
				for (int j = gameOrder; j >= 0; j--)
				{
					int x = j * (gameOrder + 1);
					retVal = retVal && (cells[i][x] == '|');
					if (retVal)
					{
						cells[i] = cells[i].Remove(x, 1);
					}
				}

				retVal = retVal && (this.IndexOfAnyCharNotInString(cells[i], sDigits) == -1);
			}

			if (retVal)
			{
				Game.GameOrder = gameOrder;
				InitializeForNewGame(true, false);

				int k2 = 0;
				for (Cell c = Cell.First; c <= Cell.Last; c++)
				{
					int i = sDigits.IndexOf(cells[c.Row].Substring(c.Col, 1));
					k2++;
					if (i > 0)
					{
						m_Game.SetAssigned(c, true);
						m_Game.SetBoard(c, i);
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Reads the boxed layout that has a space after each bar and after each symbol, as in | 1
		/// . 3 | . . . | 7 . 9 | for order 3. Each line must be as long as the rowDelim pattern for
		/// that order: 13, 25 or 41 characters. Separator lines are checked only for that length
		/// and for holding no symbols.
		/// </summary>
		private bool PasteSimpleSudokuWithSpaces(string board)
		{
			bool retVal = true;

			string[] sLines = SplitIntoLines(board, true);
			int nLines = sLines.Length;

			int gameOrder = 3;
			string rowDelim = string.Empty;
			string sDigits = string.Empty;

			switch (nLines)
			{
				case 7:
					gameOrder = 2;
					rowDelim = "+-----+-----+";
					sDigits = ".1234";
					break;
				case 13:
					gameOrder = 3;
					rowDelim = "+-------+-------+-------+";
					sDigits = ".123456789";
					break;
				case 21:
					gameOrder = 4;
					rowDelim = "+---------+---------+---------+---------+";
					sDigits = ".ABCDEFGHIJKLMNOP";
					break;
				default:
					retVal = false;
					break;
			}

			char[] chars = new char[sDigits.Length];
			for (int i = 0; i < sDigits.Length; i++)
			{
				chars[i] = sDigits[i];
			}

			int nCells = gameOrder * gameOrder;
			string[] cells = new string[nCells];

			int k = 0;
			for (int j = 0; j < nLines; j++)
			{
				retVal = retVal && (sLines[j].Length == rowDelim.Length);
				if (j % (gameOrder + 1) == 0)
				{
					// blank line
					retVal = retVal && (sLines[j].IndexOfAny(chars) == -1);
				}
				else
				{
					if (retVal)
					{
						cells[k++] = sLines[j];
					}
				}
			}

			for (int i = 0; i < nCells; i++)
			{
				// Bars sit every 2*order+2 characters, such as 24, 16, 8 and 0 for order 3, and
				// every bar except the last is followed by a space. Working from the right removes
				// 1 character at the end and 2 at each earlier bar, leaving symbol-space pairs
				// such as "1 . 3 ".
				for (int j = gameOrder; j >= 0; j--)
				{
					int x = j * (gameOrder * 2 + 2);
					int len = 1;
					retVal = retVal && (cells[i][x] == '|');

					if (j != gameOrder)
					{
						// not the last cell of the row
						retVal = retVal && (cells[i][x + 1] == ' ');
						if (retVal)
						{
							len = 2;
						}
					}

					if (retVal)
					{
						cells[i] = cells[i].Remove(x, len);
					}
				}

				// Each symbol is now followed by a space at odd position 2j+1. Deleting these from
				// the last one backwards turns 18 characters into 9 symbols for order 3.
				for (int j = gameOrder * gameOrder - 1; j >= 0; j--)
				{
					// remove spaces
					int ichSpace = j * 2 + 1;
					retVal = retVal && (cells[i][ichSpace] == ' ');
					if (retVal)
					{
						cells[i] = cells[i].Remove(ichSpace, 1);
					}
				}

				retVal = retVal && (this.IndexOfAnyCharNotInString(cells[i], sDigits) == -1);
			}

			if (retVal)
			{
				Game.GameOrder = gameOrder;
				InitializeForNewGame(true, false);

				int k2 = 0;
				for (Cell c = Cell.First; c <= Cell.Last; c++)
				{
					int i = sDigits.IndexOf(cells[c.Row].Substring(c.Col, 1));
					k2++;
					if (i > 0)
					{
						m_Game.SetAssigned(c, true);
						m_Game.SetBoard(c, i);
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Reads a boxed layout in which a space means empty and each cell holds either one symbol,
		/// its assigned value, or several symbols, its notes. Two copies pasted with blank lines
		/// between them are first cut down to the second copy.
		/// </summary>
		private bool PasteSimpleSudokuExpanded(string board)
		{
			// Could be coming from Helpful Sudoku itself... let's do that, too.
			bool retVal = true;

			string[] sLines = SplitIntoLines(board, true);
			int nLines = sLines.Length;

			int gameOrder = 3;
			string sDigits = string.Empty;

			// if two copies of the puzzle were pasted with empty lines between them, use the second one.
			if (nLines > 2 * gameOrder * (gameOrder + 1))
			{
				// catches the most likely case, but even that might be wrong
				int iEnd = nLines / 2;
				// With gameOrder still 3 here, more than 24 lines counts as two copies. The middle
				// line must be blank, and the blank lines from there on are skipped so the lines
				// after them are kept. If the middle line holds text, all lines go on to the size
				// check.
				if (sLines[iEnd].Length == 0)
				{
					// then it came from jamming together two copies of Helpful Sudoku
					while (iEnd < nLines && sLines[iEnd].Length == 0)
					{
						iEnd++; // skip those suckers
					}

					if (iEnd < nLines)
					{
						// then we found the second puzzle
						int nLinesRest = nLines - iEnd;
						string[] sLinesRest = new string[nLinesRest];
						for (int i = 0; i < nLinesRest; i++)
						{
							sLinesRest[i] = sLines[i + iEnd];
						}
					
						sLines = sLinesRest;
						nLines = sLines.Length;
					}
				}
			}

			// After any cutting, the line count again picks the order. A space replaces '.' as the
			// empty symbol, so index 0 of sDigits is the space.
			switch (nLines)
			{
				case 7:
					gameOrder = 2;
					sDigits = " 1234";
					break;
				case 13:
					gameOrder = 3;
					sDigits = " 123456789";
					break;
				case 21:
					gameOrder = 4;
					sDigits = " ABCDEFGHIJKLMNOP";
					break;
				default:
					retVal = false;
					break;
			}

			char[] chars = null;
			if (retVal)
			{
				chars = new char[sDigits.Length];
				for (int i = 0; i < sDigits.Length; i++)
				{
					chars[i] = sDigits[i];
				}
			}

			int nRows = gameOrder * gameOrder;
			string[] rows = new string[nRows];

			int k = 0;
			// The loop also tests retVal because chars is null when the line count was unknown.
			// Separator lines may hold no symbol, and since the space is in chars they may not
			// hold inner spaces either.
			for (int j = 0; j < nLines && retVal; j++)
			{
				string s = sLines[j].Trim();

				if (j % (gameOrder + 1) == 0)
				{
					// row delimiters
					retVal = retVal && (s.IndexOfAny(chars) == -1);
				}
				else
				{
					if (retVal)
					{
						rows[k++] = s;
					}
				}
			}

			if (retVal)
			{
				for (int i = 0; i < nRows && retVal; i++)
				{
					string row = rows[i];
					int nColBars = 0;

					// Could do this with a single Regex.Match, but holding off until we determine .NET version compatability
					int ich = 0;
					// Counts bars until one is found at or past the second-to-last position. A row
					// whose last character is not a bar ends with IndexOf returning -1 and fails.
					// The count must be order+1, such as four bars for order 3: one at each end
					// and one between each pair of boxes.
					int startSearch = 0;
					while (ich < row.Length - 1)
					{
						ich = row.IndexOf('|', startSearch);
						if (ich == -1)
						{
							retVal = false;
							break;
						}
						else
						{
							nColBars++;
							startSearch = ich + 1;
						}
					}

					retVal = retVal && (nColBars == gameOrder + 1);
					// Bars become spaces so that splitting on spaces separates the boxes as well
					// as the cells; after that, only spaces and digit symbols may remain.
					row = row.Replace('|', ' ');
					retVal = retVal && (this.IndexOfAnyCharNotInString(row, sDigits) == -1);
					rows[i] = row;
				}
			}

			if (retVal)
			{
				Game.GameOrder = gameOrder;
				InitializeForNewGame(true, false);

				char[] space = { ' ' };

				for (int iRow = 0; iRow < Game.GameSize; iRow++)
				{
					string[] entries = rows[iRow].Split(space, StringSplitOptions.RemoveEmptyEntries);
					// Every cell needs its own space-separated entry, because the split drops
					// empty entries. This check runs after InitializeForNewGame, so a false result
					// here comes after the board was already reset.
					retVal = retVal && (entries.Length == Game.GameSize);
					if (!retVal)
					{
						break;
					}

					for (int iCol = 0; iCol < Game.GameSize; iCol++)
					{
						Cell cell = new Cell(iRow, iCol);
						int digit;

						// A one-symbol entry becomes the assigned value, its index in sDigits. A
						// longer entry becomes the cell's notes, with each symbol's index added to
						// a Utilities.Set, so "137" gives the notes 1, 3 and 7.
						string entry = entries[iCol];

						// we can handle a single digit in each cell as some kind of solution,
						// or multiple digits in each cell as notes.  Of course, we can't handle
						// both in the same puzzle.
						if (entry.Length == 1)
						{
							digit = sDigits.IndexOf(entry[0]);

							m_Game.SetAssigned(cell, true);
							m_Game.SetBoard(cell, digit);
						}
						else
						{
							Utilities.Set notes = new Utilities.Set();
							for (int iNote = 0; iNote < entry.Length; iNote++)
							{
								digit = sDigits.IndexOf(entry[iNote]);
								notes += digit;
							}

							m_Game.SetNotes(cell, notes);
						}
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Reads a compact layout in which spaces are ignored, rows sit on consecutive lines, '|'
		/// divides the boxes inside a row, and a line holding '-' separates bands, with no frame
		/// around the outside. The line count is order squared plus order minus one: 5, 11 or 19.
		/// Each row line, once its spaces are gone, must be that same length, as 12.|4.6|7.9 has 11
		/// characters.
		/// </summary>
		private bool PasteMiscellaneous1(string board)
		{
			bool retVal = true;

			string[] sLines = SplitIntoLines(board, true);
			RemoveSpaces(ref sLines);
			int nLines = sLines.Length;

			int gameOrder = 3;
			string sDigits = string.Empty;

			switch (nLines)
			{
				case 5:
					gameOrder = 2;
					sDigits = ".1234";
					break;
				case 11:
					gameOrder = 3;
					sDigits = ".123456789";
					break;
				case 19:
					gameOrder = 4;
					sDigits = ".ABCDEFGHIJKLMNOP";
					break;
				default:
					retVal = false;
					break;
			}

			int nCells = gameOrder * gameOrder;
			string[] cells = new string[nCells];

			int k = 0;
			for (int j = 0; j < nLines; j++)
			{
				if (j % (gameOrder + 1) == gameOrder)
				{
					// delimiter line
					retVal = retVal && (sLines[j].IndexOf('-') >= 0);
				}
				else
				{
					// not a delimiter
					retVal = retVal && (sLines[j].Length == nLines);
					if (retVal)
					{
						cells[k++] = sLines[j];
					}
				}
			}

			for (int i = 0; i < nCells; i++)
			{
				// Inner bars sit at j*(order+1)+order, such as 7 and 3 for order 3. They are
				// removed from the right so that the earlier position stays correct.
				for (int j = gameOrder - 2; j >= 0; j--)
				{
					int offset = j * (gameOrder + 1) + gameOrder;
					retVal = retVal && (cells[i][offset] == '|');
					if (retVal)
					{
						cells[i] = cells[i].Remove(offset, 1);
					}
				}

				retVal = retVal && (this.IndexOfAnyCharNotInString(cells[i], sDigits) == -1);
			}

			if (retVal)
			{
				Game.GameOrder = gameOrder;
				InitializeForNewGame(true, false);

				int k2 = 0;
				for (Cell c = Cell.First; c <= Cell.Last; c++)
				{
					int i = sDigits.IndexOf(cells[c.Row].Substring(c.Col, 1));
					k2++;
					if (i > 0)
					{
						m_Game.SetAssigned(c, true);
						m_Game.SetBoard(c, i);
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Deletes every space inside each line in place, so "1 2 . | 4" becomes "12.|4".
		/// </summary>
		private void RemoveSpaces(ref string[] sLines)
		{
			for (int n = sLines.GetLength(0), i = 0; i < n; i++)
			{
				sLines[i] = sLines[i].Replace(" ", string.Empty);
			}
		}

		private void PrintToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (printDialog1.ShowDialog() == DialogResult.OK)
			{
				PrintDocument pd = new PrintDocument();
				pd.PrinterSettings = printDialog1.PrinterSettings;
				pd.DocumentName = CyviRo.nameApp;
				pd.PrintPage += new PrintPageEventHandler(Pd_PrintPage);
				pd.Print();
			}
		}

		/// <summary>
		/// Lays out the board for the size of the page's margin rectangle, paints it on a bitmap of
		/// that size with the same painting routine the screen uses, then draws the bitmap in the
		/// margin rectangle of the printer's Graphics.
		/// </summary>
		private void Pd_PrintPage(Object sender, PrintPageEventArgs e)
		{
			Rectangle rect = new Rectangle(0, 0, e.MarginBounds.Width, e.MarginBounds.Height);
			using (Bitmap bitmap = new Bitmap(rect.Width, rect.Height))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.Clear(Color.White);
					ComputeBoardSizes(rect, false);
					PaintBitmap(g, rect, false);
				}
				e.Graphics.DrawImage(bitmap, e.MarginBounds);
			}

			// do not print on subsequent pages
			e.HasMorePages = false;
		}

		private void UpdateStatsDisplay()
		{
		}

		/// <summary>
		/// Moves are counted only during play: not while a game is being defined and not after it
		/// is complete. The increment lets a caller add many moves at once.
		/// </summary>
		private void IncrementMoves(int increment = 1)
		{
			if (!m_Game.GameComplete && !DefiningGame)
			{
				m_Game.Moves += increment;
				UpdateStatsDisplay();
			}
		}

		/// <summary>
		/// Hints, explanations and solves stop counting once the game is complete, but unlike moves
		/// they still count while a game is being defined.
		/// </summary>
		private void IncrementHints()
		{
			if (!m_Game.GameComplete)
			{
				m_Game.Hints++;
				UpdateStatsDisplay();
			}
		}

		private void IncrementExplanations()
		{
			if (!m_Game.GameComplete)
			{
				m_Game.Explanations++;
				UpdateStatsDisplay();
			}
		}

		private void IncrementSolves()
		{
			if (!m_Game.GameComplete)
			{
				m_Game.Solves++;
				UpdateStatsDisplay();
			}
		}

		/// <summary>
		/// Called once per second by TimerEventHandler, and only while m_bTimerRunning is set.
		/// </summary>
		private void IncrementTime()
		{
			m_Game.Time = m_Game.Time.Add(m_oneSecond);
			UpdateStatsDisplay();
		}

		/// <summary>
		/// Shortens the time text by dropping leading zeros and colons while keeping at least one
		/// character, so 00:01:05 becomes 1:05 and 00:00:00 becomes 0.
		/// </summary>
		private void UpdateTimeDisplay()
		{
			string s = m_Game.Time.ToString();

			// how sad the quest for localization puts up roadblocks like 12/24 time and allows variable length strings
			while (s.Length > 1 && (s[0] == '0' || s[0] == ':'))
			{
				s = s.Substring(1);
			}

			// set the text
			TimeCountLabel.Text = s;
		}

		/// <summary>
		/// Does nothing if the clock is already running, so calling it twice does not reset the
		/// tick count.
		/// </summary>
		private void TimerStart()
		{
			if (!m_bTimerRunning)
			{
				m_nTimerTicks = 0;
				m_bTimerRunning = true;
				m_Timer.Start();
			}
		}

		/// <summary>
		/// Only clears the running flag. m_Timer keeps raising ticks, so automatic singles and
		/// progress updates continue while elapsed time stops growing. A later TimerStart resets
		/// m_nTimerTicks to 0.
		/// </summary>
		private void TimerStop()
		{
			m_bTimerRunning = false;
		}

		private bool TimerUpdateProgress
		{
			get
			{
				return m_bUpdateProgress;
			}

			set
			{
				m_bUpdateProgress = value;
			}
		}

		/// <summary>
		/// Runs on every m_Timer tick. Automatic singles use the raw tick count, while the game
		/// clock and the progress message are handled once every ten ticks.
		/// </summary>
		private void TimerEventHandler(Object myObject, EventArgs myEventArgs)
		{
			m_nTimerTicks++; // for internal use, not visible to user

			// every ten ticks is a second
			bool bIsASecond = (m_nTimerTicks % m_nTimerTicksPerSecond) == 0;

			// Each time the count reaches the interval, one automatic single is placed and the
			// interval shrinks by one, down to 2, so placements speed up with gaps of 5, 4, 3, 2,
			// 2 ticks from a start of 5. When m_nAutoSinglesCounter is -1, the count restarts at
			// interval minus 7 rather than 0, so the next placement comes exactly seven ticks
			// later whatever the interval.
			if (AutoSinglesRunning)
			{
				m_nCurrentAutoSinglesTicks++;
				if (m_nCurrentAutoSinglesTicks >= m_nCurrentAutoSinglesTickInterval)
				{
					if (m_nCurrentAutoSinglesTickInterval > 2)
					{
						m_nCurrentAutoSinglesTickInterval--;
					}

					m_nCurrentAutoSinglesTicks = (m_nAutoSinglesCounter == -1 ? m_nCurrentAutoSinglesTickInterval - 7 : 0);

					SetOneAutoSingle();
				}
			}

			// update the clock, user sees this only every nth ticks
			if (bIsASecond)
			{
				if (m_bTimerRunning)
				{
					this.IncrementTime();
				}

				// While progress updating is on, a trailing period is dropped once a second.
				// DisplayStatusMessage turns TimerUpdateProgress off, so only one period is
				// removed each time the flag is set.
				if (TimerUpdateProgress)
				{
					string statusMessage = this.GetStatusMessage();
					int statusMessageLength = statusMessage.Length;
					if (statusMessage[statusMessageLength - 1] == '.')
					{
						statusMessage = statusMessage.Substring(0, statusMessageLength - 1);
						this.DisplayStatusMessage(statusMessage);
					}
				}
			}
		}

		/// <summary>
		/// Switches the single button to m_Options.m_PlainSingleColor when enabled and back to its
		/// earlier color when disabled. The earlier color is saved only when the button is not
		/// already showing the plain-single color, so repeated calls with true never overwrite it
		/// with that color.
		/// </summary>
		private void SetAutoSingleButtonColor(bool bGreen)
		{
			if (bGreen)
			{
				if (singleButton.BackColor != m_Options.m_PlainSingleColor)
				{
					m_SingleButtonBackgroundColor = singleButton.BackColor;
					singleButton.BackColor = m_Options.m_PlainSingleColor;
				}
			}
			else
			{
				if (singleButton.BackColor == m_Options.m_PlainSingleColor)
				{
					singleButton.BackColor = m_SingleButtonBackgroundColor;
				}
			}

			singleButton.Enabled = bGreen;
		}

		/// <summary>
		/// Lights the single button when some unassigned cell displays exactly one candidate and is
		/// not already marked in a hint, conflict, impossible or illegal list. An expanded cell
		/// always turns the button off, and nothing changes while automatic singles are running.
		/// </summary>
		private void SetSingleButtonHighlight()
		{
			if (!this.AutoSinglesRunning)
			{
				if (CellExpanded)
				{
					SetAutoSingleButtonColor(false);
					return;
				}

				for (Cell c = Cell.First; c <= Cell.Last; c++)
				{
					bool bSkip = false;

					// but not if the cell is already shown as a hint or conflicting cell
					bSkip = bSkip || m_HintCellList1.Contains(c);
					bSkip = bSkip || m_HintCellList2.Contains(c);
					bSkip = bSkip || m_HintCellList3.Contains(c);
					bSkip = bSkip || m_ConflictingCellList.Contains(c);
					bSkip = bSkip || m_ImpossibleCellList.Contains(c);
					bSkip = bSkip || m_IllegalCellList.Contains(c);

					if (!m_Game.GetAssigned(c) && m_Game.GetDisplayed(c).IsSingle && !bSkip)
					{
						// hints are more useful to the user
						SetAutoSingleButtonColor(true);
						return;
					}
				}

				// otherwise
				SetAutoSingleButtonColor(false);
			}
		}

		/// <summary>
		/// The three overloads differ only in which colors they take from m_Options: the back color
		/// defaults to m_BackgroundColor and the fore color to m_TextColor.
		/// </summary>
		public void DisplayStatusMessage(string s, Color foreColor, Color backColor)
		{
			this.StatusMessageBackColor = backColor;
			this.StatusMessageForeColor = foreColor;
			this.DisplayStatusMessageHelper(s);
		}

		public void DisplayStatusMessage(string s, Color foreColor)
		{
			this.StatusMessageBackColor = m_Options.m_BackgroundColor;
			this.StatusMessageForeColor = foreColor;
			this.DisplayStatusMessageHelper(s);
		}

		public void DisplayStatusMessage(string s)
		{
			this.StatusMessageBackColor = m_Options.m_BackgroundColor;
			this.StatusMessageForeColor = m_Options.m_TextColor;
			this.DisplayStatusMessageHelper(s);
		}

		/// <summary>
		/// Clearing first also turns off the progress flag and repaints the area under the control.
		/// The helper ends by setting the message type to 0, so a caller that wants another type
		/// must set StatusMessageType after this call.
		/// </summary>
		private void DisplayStatusMessageHelper(string s)
		{
			this.TimerUpdateProgress = false;
			this.ClearStatusMessage();

			GetClientRect();

			// Update
			StatusMessageControl.BorderStyle = BorderStyle.None;
			StatusMessageControl.BackColor = this.StatusMessageBackColor;
			StatusMessageControl.ForeColor = this.StatusMessageForeColor;
			StatusMessageControl.Text = s;
			StatusMessageControl.Invalidate();

			this.StatusMessageType = 0;
		}

		private void UpdateStatusMessageNow()
		{
			StatusMessageControl.Update();
		}

		private string GetStatusMessage()
		{
			return StatusMessageControl.Text;
		}

		/// <summary>
		/// Clears the message only when it carries the given type. ClearStatusMessageExceptType
		/// does the opposite: it keeps a message of that type and clears any other.
		/// </summary>
		public void ClearStatusMessageByType(int type)
		{
			if (type == this.StatusMessageType)
			{
				ClearStatusMessage();
				this.StatusMessageType = 0;
			}
		}

		public void ClearStatusMessageExceptType(int type)
		{
			if (type != this.StatusMessageType)
			{
				ClearStatusMessage();
				this.StatusMessageType = 0;
			}
		}

		/// <summary>
		/// Resets the control to the default colors and empty text. The form area the control
		/// covered is then invalidated and repainted at once by Update; the bounds are read before
		/// the text is cleared.
		/// </summary>
		public void ClearStatusMessage()
		{
			this.TimerUpdateProgress = false;


			Rectangle rBounds = new Rectangle(StatusMessageControl.Location, StatusMessageControl.Size);


			StatusMessageControl.BackColor = m_Options.m_BackgroundColor;
			StatusMessageControl.ForeColor = m_Options.m_TextColor;
			StatusMessageControl.BorderStyle = BorderStyle.None;
			StatusMessageControl.Text = string.Empty;
			this.StatusMessageType = 0;

			this.Invalidate(rBounds);
			this.Update();

		}

		public int StatusMessageType
		{
			get
			{
				return m_statusMessageType;
			}
			set
			{
				m_statusMessageType = value;
			}
		}

		private bool StatusMessageIsEmpty()
		{
			return (StatusMessageControl.Text.Length == 0);
		}

		private void DisplayHintSummary(string s)
		{
			if (s == string.Empty)
			{
				this.ClearHintSummary();
			}
			else
			{
				HintSummaryControl.Text = s;
				this.Invalidate();
			}
		}

		private void ClearHintSummary()
		{
			HintSummaryControl.ForeColor = m_Options.m_TextColor;
			HintSummaryControl.BorderStyle = BorderStyle.None;
			HintSummaryControl.Text = string.Empty;
			HintSummaryControl.Invalidate();
		}

		/// <summary>
		/// Empty text goes to ClearHintMessage. Otherwise m_bExplanationDisplayed records that a
		/// hint is on screen, and the whole form is repainted at once.
		/// </summary>
		private void DisplayHintMessage(string s)
		{
			if (s == string.Empty)
			{
				this.ClearHintMessage();
				return;
			}

			GetClientRect();

			// Update
			HintMessageControl.BorderStyle = BorderStyle.None;
			HintMessageControl.Text = s;


			m_bExplanationDisplayed = true;
			this.Invalidate();
			this.Update();
		}

		/// <summary>
		/// Resets the control and m_bExplanationDisplayed together, so the flag stays in step with
		/// what is shown.
		/// </summary>
		private void ClearHintMessage()
		{
			HintMessageControl.ForeColor = m_Options.m_TextColor;
			HintMessageControl.BorderStyle = BorderStyle.None;
			HintMessageControl.Text = string.Empty;
			HintMessageControl.Invalidate();
			m_bExplanationDisplayed = false;
		}

		/// <summary>
		/// With illegal-move warnings off, the move is always accepted and cellList is left
		/// unchanged; otherwise m_Game.ValidateCell decides and receives cellList.
		/// </summary>
		private bool ValidateCell(Cell cell, int element, ref CellList cellList)
		{
			bool retval = true;
			if (this.WarnOfIllegalMoves)
			{
				retval = m_Game.ValidateCell(cell, element, ref cellList);
			}

			return retval;
		}

		Game.GameStatus UpdateBoard()
		{
			return m_Game.UpdateBoard();
		}

		/// <summary>
		/// The board is always updated, but with warnings off the returned list is emptied, so
		/// callers have nothing to highlight.
		/// </summary>
		private Game.GameStatus UpdateBoard(ref CellList cellList)
		{
			Game.GameStatus retval = m_Game.UpdateBoard(ref cellList);

			if (!this.WarnOfIllegalMoves)
			{
				cellList.Clear();
			}

			return retval;
		}

		public bool WarnOfIllegalMoves
		{
			get
			{
				return m_Options.m_bWarnOfIllegalMoves;
			}
		}

		public static bool AutoSinglesEnabled
		{
			get
			{
				return m_Options.m_bAutoSinglesEnabled;
			}
		}

		/// <summary>
		/// Setting this also checks or unchecks singleButton, keeping the button in step with the
		/// flag.
		/// </summary>
		public bool AutoSinglesRunning
		{
			get
			{
				return m_bAutoSingles;
			}

			set
			{
				m_bAutoSingles = this.singleButton.Checked = value;
			}
		}

		/// <summary>
		/// True when a valid current cell is selected during play; while a game is being defined,
		/// the selection never counts as expanded.
		/// </summary>
		public bool CellExpanded
		{
			get
			{
				return CurrentCell.IsValid && !DefiningGame;
			}
		}

		public static FontFamily ScriptFontFamily
		{
			get
			{
				return m_scriptFontFamily;
			}
		}

		public static FontFamily StandardFontFamily
		{
			get
			{
				return m_standardFontFamily;
			}
		}

		public static bool UserAddsNotes
		{
			get
			{
				return m_Options.m_bUserAddsNotes;
			}

			set
			{
				m_Options.m_bUserAddsNotes = value;
			}
		}

		private bool DefiningGame
		{
			get
			{
				return m_bDefiningGame;
			}

			set
			{
				m_bDefiningGame = value;
			}
		}

		private bool DefinedGameValid
		{
			get
			{
				return m_bDefinedGameValid;
			}

			set
			{
				m_bDefinedGameValid = value;
			}
		}

		private GameSavedStatusType GameSavedStatus
		{
			get
			{
				return this.m_eGameSavedStatus;
			}

			set
			{
				this.m_eGameSavedStatus = value;
			}
		}

		/// <summary>
		/// Toggles between defining and playing. Finishing checks the entered puzzle, stores
		/// whether it was accepted in DefinedGameValid, and restarts the clock. Starting after a
		/// valid game offers to save it and then begins a fresh, empty definition. Starting after a
		/// rejected definition reopens it for editing with its entries kept.
		/// </summary>
		private void DefineGameToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (DefiningGame)
			{
				DefiningGame = false;
				defineGameToolStripMenuItem.Text = m_sSaveDefineGameMenuItemText;
				// Passing true first turns every assigned cell into a given game cell.
				DefinedGameValid = ExamineGameDefinition(true);

				// reset that this game's restart copy to the defined game
				m_Game.SetRestartCopy();

				ClearActions();
				// TimerStart does nothing while the clock runs, so stopping first forces a restart
				// with the tick count at 0, whether or not the puzzle was accepted.
				TimerStop();
				TimerStart();
			}
			else
			{
				leftButton.Visible = false;
				rightButton.Visible = false;

				bool bContinuing = false;

				// .hsf doesn't necessarily mean the user can edit it.  Could be a .hsfx that he just opened and is going
				// to save.  Either way, we'd better save it!
				if (DefinedGameValid)
				{
					if (!QueryAndSaveGame(sender, e))
					{
						return;	// wait for QueryAndSaveFile() handler to come back
					}
					else
					{
						// Even though game is empty at this point, it's really an invisible user action
						// no need to let the user know that they couldn't undo that
						// Must be done after QueryAndSaveGame, because standard File menu actions will
						// clear the undo (and redo) stack
						InitializeForNewGame(true, false);
						bContinuing = true;
					}
				}
				else
				{
					// only GAME cells are defined now.
					for (Cell c = Cell.First; c <= Cell.Last; c++)
					{
						// A rejected definition keeps its entries but drops their given-cell flag,
						// so they can be edited again.
						if (m_Game.GetAssigned(c))
						{
							m_Game.SetGame(c, false);
						}
					}
				}

				// The old menu text is saved here so that finishing can put it back.
				if (!DefinedGameValid || bContinuing)
				{
					TimerStop();
					CurrentCell = Cell.First;

					// Only two cells will change without this:
					// Old CurrentCell (to normal) and First (to selected)
					InvalidateBoard();
					DefiningGame = true;

					m_sSaveDefineGameMenuItemText = defineGameToolStripMenuItem.Text;
					defineGameToolStripMenuItem.Text = "Finish &Defining Game";

					if (bContinuing)
					{
						// when users does undefined, easier for them if this displays afterwards to let 'em know something happened
						DisplayStatusMessage(CyviRo.DefineGame);
					}
				}
			}
		}

		/// <summary>
		/// Debug.Assert acts only in builds with DEBUG defined, so the program must not rely on
		/// side effects inside b.
		/// </summary>
		public static void ASSERT(bool b)
		{
			System.Diagnostics.Debug.Assert(b);
		}

		/// <summary>
		/// '\x1b' is the Escape key, which closes the undo/redo drop-down when one exists.
		/// </summary>
		private void MainForm_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\x1b' && undoRedoDropDown != null)
			{
				undoRedoDropDown.DestroyDropDown();
			}
		}

		/// <summary>
		/// Fills the current cell with its solution during play. It skips given cells, cells
		/// already solved and complete games. A cell whose assigned value already matches the
		/// solution only gets a message and is not counted as a solve.
		/// </summary>
		private void SolveCurrentCellToolStripMenuItem_Click(object sender, EventArgs e)
		{
			int i = 0;

			if (GameSavedStatus != GameSavedStatusType.Complete && CurrentCell.IsValid && !this.m_Game.GetSolved(CurrentCell) && !this.m_Game.GetGame(CurrentCell))
			{
				if (this.m_Game.GetAssigned(CurrentCell))
				{
					Utilities.Set s = this.m_Game.GetEffectiveDisplayed(CurrentCell);
					if (s.GetSingleElement(ref i) && i == this.m_Game.GetSolution(CurrentCell))
					{
						DisplayStatusMessage("That cell is already correct solved.");
						return;
					}
				}

				// Only a true result from SolveCell counts toward the solves statistic.
				if (this.m_Game.SolveCell(CurrentCell))
				{
					IncrementSolves();
				}

				this.InvalidateCell(CurrentCell);
				this.InvalidateExpandedCell();
				this.ClearHints();

				this.m_Game.Changed = true;

				// check each peer, make sure the solution doesn't create a conflict
				int iSolution = -1;
				// The new value is compared with every assigned peer. Solving a cell to 5, for
				// example, clears any peer holding 5 by resetting it to all elements and
				// unassigning it.
				int iCell = -1;

				Utilities.Set sBoard = this.m_Game.GetBoard(CurrentCell);
				sBoard.GetSingleElement(ref iSolution);
				CellList peers = CellList.GetListOfPeers(CurrentCell);

				foreach (Cell cell in peers)
				{
					if (m_Game.GetAssigned(cell))
					{
						sBoard = this.m_Game.GetBoard(cell);
						sBoard.GetSingleElement(ref iCell);

						if (iCell == iSolution)
						{
							// illegal, but fixable.
							m_Game.SetBoard(cell, Game.SetOfAllElements());
							m_Game.SetAssigned(cell, false);

							InvalidateCell(cell);
						}
					}
				}

				// check to see if the game is done
				this.m_Game.UpdateGameComplete();
				// A complete game goes through SetGameAfterSolving; otherwise the board is updated
				// and repainted. Either way, the temporary save file is rewritten afterwards.
				if (this.m_Game.GameComplete)
				{
					this.SetGameAfterSolving();
				}
				else
				{
					this.UpdateBoard();
					this.Invalidate();
				}

				GameSavedStatus = GameSavedStatusType.Changed;
				WriteGameToFile(m_sTempSaveFileName, false);
			}
		}

		/// <summary>
		/// Checks every non-given cell against the solution and returns true only if nothing is
		/// wrong. An assigned cell with the wrong value is an error. An unassigned cell is an error
		/// when its effective notes miss the solution; if the user keeps notes, such a cell still
		/// makes the result false but is neither counted nor listed. cellList is cleared first and
		/// receives only counted errors.
		/// </summary>
		private bool GetBoardStatus(ref CellList cellList, out int nErrors)
		{
			nErrors = 0;

			bool bRetVal = true;
			int element = 0;
			int solution = 0;

			cellList.Clear();

			for (Cell c = Cell.First; c <= Cell.Last; c++)
			{
				if (!this.m_Game.GetGame(c))
				{
					if (this.m_Game.GetAssigned(c))
					{
						this.m_Game.GetBoard(c).GetSingleElement(ref element);
						solution = this.m_Game.GetSolution(c);

						if (element != solution)
						{
							bRetVal = false;
							nErrors++;
							cellList.Add(c);
						}
					}
					else if (!m_Options.m_bUserAddsNotes)
					{
						// we're not tracking user notes, so the "solution" is just whatever note stuck
						Utilities.Set s = this.m_Game.GetEffectiveNotes(c);
						solution = this.m_Game.GetSolution(c);

						if (!s.Contains(solution))
						{
							bRetVal = false;
							nErrors++;
							cellList.Add(c);
						}
					}
					else
					{
						// user is tracking notes, so the correct answer must be there... but the cell
						// itself is not counted as an error
						Utilities.Set s = this.m_Game.GetEffectiveNotes(c);
						solution = this.m_Game.GetSolution(c);

						if (!s.Contains(solution))
						{
							bRetVal = false;
						}
					}
				}
			}

			return bRetVal;
		}

		private void HighlightErrorsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Does nothing once the game is complete. Otherwise the old highlight lists are
			// cleared, and each error cell is added to m_IllegalCellList and repainted. Three
			// errors, for example, produce "There are 3 incorrect cells" followed by the
			// clarifying text.
			if (GameSavedStatus != GameSavedStatusType.Complete)
			{
				CellList errorCellList = new CellList();
				int nErrors;
				GetBoardStatus(ref errorCellList, out nErrors);

				InvalidateAndClearCellLists();

				for (int i = 0; i < errorCellList.Count; i++)
				{
					m_IllegalCellList.Add(errorCellList[i]);
					this.InvalidateCell(errorCellList[i]);
				}

				string clarify;
				// The clarifying text matches GetBoardStatus: with user notes, only wrong assigned
				// values are counted.
				if (m_Options.m_bUserAddsNotes)
				{
					// then a wrong answer in one of the notes list will not highlight
					clarify = " (wrong value is assigned).";
				}
				else
				{
					clarify = " (wrong value is assigned or the correct note is not present).";
				}

				string s;
				if (nErrors == 0)
				{
					s = "There are no incorrect cells.";
				}
				else if (nErrors == 1)
				{
					s = "There is 1 incorrect cell " + clarify;
				}
				else
				{
					s = string.Format("There are {0} incorrect cells " + clarify, nErrors);
				}

				// having the message ride along with the red is confusing.
				this.DisplayStatusMessage(s);
				this.ClearHintMessage();
				this.ClearHintSummary();
			}
		}

		/// <summary>
		/// Solving the whole board requires at least one known solution and a confirmation. Moves
		/// and solves are counted before SetGameAfterSolving, because both increment methods ignore
		/// a game that is already marked complete.
		/// </summary>
		private void SolveGameToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (m_nSolutions > 0 && MessageBox.Show("Do you really want to solve the entire game?", "Helpful Sudoku",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				int nCells = countButtons[Game.GameSize].Count;
				IncrementMoves(nCells);

				for (Cell c = Cell.First; c <= Cell.Last; c++)
				{
					if (m_Game.SolveCell(c))
					{
						IncrementSolves();
					}
				}

				SetGameAfterSolving();

				WriteGameToFile(m_sTempSaveFileName, false);
			}
		}

		/// <summary>
		/// Fills every cell from the chosen entry of m_SolutionSet and finishes the game without
		/// touching the statistics.
		/// </summary>
		private void SolveEntireGame(int nSolution)
		{
			for (Cell c = Cell.First; c <= Cell.Last; c++)
			{
				m_Game.SolveCell(c, (Solution)m_SolutionSet[nSolution]);
			}

			SetGameAfterSolving();
		}

		/// <summary>
		/// Marks the game complete and its saved status Complete, which disables the solve-cell and
		/// highlight-error commands. It then deselects the cell, stops the clock, and clears hints,
		/// status text and highlighted cell lists before repainting the whole board at once.
		/// </summary>
		private void SetGameAfterSolving()
		{
			m_Game.GameComplete = true;
			GameSavedStatus = GameSavedStatusType.Complete;
			this.CurrentCell = Cell.Null;

			UpdateActionButtons(); // disables add note button, etc.
			TimerStop();

			// clear hints like the user was finished
			ClearHintMessage();
			ClearHintSummary();

			// remove the [someone] is advising you to consider... message
			ClearStatusMessage();

			// stop lingering red shadow
			InvalidateAndClearCellLists();

			// update the whole board, we probably missed the last few
			this.Invalidate();
			this.Update();
		}
	}
}
