using System;
using System.Collections;
using System.Collections.Generic;
using Utilities;

namespace CyviRo
{
	/// <summary>
	/// The HintAnalysis class is used to find hints for what moves to make in the game.
	///
	/// Settings:
	/// Easy = Plain Single, Hidden Single, Plain Subset
	/// Medium = Hidden Subset, Unique Rectangle, Dominance
	/// Hard = X Wing, X Wing 2, XY Wing, XYZ Wing
	/// Absurd = Coloring, XY Chain
	/// </summary>
	public class HintAnalysis
	{
		private Set m_RowHintSet;
		private Set m_ColHintSet;
		private Set m_BlockHintSet;

		public enum HintSelection
		{
			Easy,
			Medium,
			Hard,
			Absurd
		}

		public HintAnalysis ( )
		{}

		public bool GetHints ( HintSelection hs, Game game, ref Hint hint )
		{
			// Clear out any outstanding hints
			Set FindSet = Set.UniverseSet - Game.GameSize;	// all items above gameSize should be off
			hint.Clear ( );
			hint = new Hint ( );
			bool result = GetHints ( hs, ref hint, game, 0, FindSet, FindSet, FindSet );
			hint.Prune ( );
			return result;
		}


		public bool GetHints ( HintSelection hs, ref Hint hint, Game game, int nRecursion, Set RowHintSet, Set ColHintSet, Set BlockHintSet )
		{
			if ( nRecursion >= 3 )
				return false;
			bool rv = false;

			Set save_RowHintSet = new Set ( m_RowHintSet );
			Set save_ColHintSet = new Set ( m_ColHintSet );
			Set save_BlockHintSet = new Set ( m_BlockHintSet );
			m_RowHintSet = RowHintSet;
			m_ColHintSet = ColHintSet;
			m_BlockHintSet = BlockHintSet;

			switch ( hs )
			{
				case HintSelection.Easy:
					rv |= PlainSubsetHint ( ref hint, game, nRecursion );	// plain subsets
					rv |= PlainSingleHint ( ref hint, game, nRecursion );	// cell choice
					rv |= HiddenSingleHint ( ref hint, game, nRecursion );
					break;
				case HintSelection.Medium:
					rv |= UniqueRectangleHint ( ref hint, game, nRecursion );
					rv |= HiddenSubsetHint ( ref hint, game, nRecursion );
					rv |= DominanceHint ( ref hint, game, nRecursion );
					break;
				case HintSelection.Hard:
					rv |= XWing2Hint ( ref hint, game, nRecursion );
					rv |= XWingHint ( ref hint, game, nRecursion );
					rv |= XYWingHint ( ref hint, game, nRecursion );
					rv |= XYZWingHint ( ref hint, game, nRecursion );
					break;
				case HintSelection.Absurd:
					rv |= XYChainHint ( ref hint, game, nRecursion );
					rv |= CircularColoringHint ( ref hint, game, nRecursion );
					break;
			}
			m_RowHintSet = save_RowHintSet;
			m_ColHintSet = save_ColHintSet;
			m_BlockHintSet = save_BlockHintSet;

			return rv;
		}

		// =====================================================================

		// Look through cells for one that is displaying only one element. If found, highlight
		// and create a hint.
		private bool PlainSingleHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;
			for ( Cell checkCell = Cell.First;
				checkCell <= Cell.Last; checkCell++ )
			{
				if ( DoCellHint ( checkCell ) == false )
					continue;
				if ( game.GetAssigned ( checkCell ) )
					continue;
				if ( game.GetBoard ( checkCell ).IsSingle )
				{
					Hint h = new Hint ( );
					h.Rule = Hint.HintRule.ePlainSingle;
					h.SubhintRequired = false;
					h.CellList1.Add ( checkCell );
					h.Set = game.GetBoard ( checkCell );
					char ch = '0';
					game.GetBoard ( checkCell ).GetFirstElement ( ref ch );
					h.Explanation = String.Format ( CyviRo.hintPlainSingle, ch );
					rv |= hint.AddIfNew ( h );
				}
			}
			return rv;
		}


		// This looks through all the cells in the given rows, columns, blocks
		// and find any element that is only in the note of a cell once. If found,
		// highlight and create a hint.
		private bool HiddenSingleHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;
			rv |= HiddenSingleRowHint ( ref hint, game, nRecursion );
			rv |= HiddenSingleColumnHint ( ref hint, game, nRecursion );
			rv |= HiddenSingleBlockHint ( ref hint, game, nRecursion );
			return rv;
		}


		private bool HiddenSingleRowHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;
			CellList cellList = new CellList ( );
			CellList cellListCol = new CellList ( );
			List<int> elemList = new List<int> ( );
			List<int> elemListCol = new List<int> ( );

			// Go through each row one at a time to find sole elements in a cell
			// Only use rows that are selected
			for ( int checkRow = 0; checkRow < Game.GameSize; checkRow++ )
			{
				if ( DoRowHint ( checkRow ) == false )
					continue;
				bool soleElementsInRow = FindSoleElementsInRow ( game, checkRow, ref cellList, ref elemList );

				if ( soleElementsInRow )
				{
					for ( int i = 0; i < cellList.Count; i++ )
					{
						if ( game.GetBoard ( cellList [ i ] ).IsSingle )
							continue;

						bool found_in_col = FindSoleElementsInCol ( game, cellList [ i ].Col,
							ref cellListCol, ref elemListCol ) && elemListCol.Contains ( elemList [ i ] );
						bool found_in_blk = FindSoleElementsInBlock ( game, cellList [ i ].Block,
							ref cellListCol, ref elemListCol ) && elemListCol.Contains ( elemList [ i ] );
						Hint h = new Hint ( );
						h.Rule = Hint.HintRule.eHiddenSingleRow;
						h.SubhintRequired = false;
						h.CellList1.Add ( cellList [ i ] );
						h.Set = new Set ( elemList [ i ] );
						char elem = Set.ElementToChar ( elemList [ i ] );
						if ( found_in_col && found_in_blk )
						{
							h.Explanation = String.Format ( CyviRo.hintHiddenSingleRowColumnBlock, elem );
						}
						else if ( found_in_col && !found_in_blk )
						{
							h.Explanation = String.Format ( CyviRo.hintHiddenSingleRowAndColumn, elem );
						}
						else if ( !found_in_col && found_in_blk )
						{
							h.Explanation = String.Format ( CyviRo.hintHiddenSingleRowAndBlock, elem );
						}
						else
						{
							h.Explanation = String.Format ( CyviRo.hintHiddenSingleRow, elem );
						}
						rv |= hint.AddIfNew ( h );
					}
				}
			}
			return rv;
		}


		private bool HiddenSingleColumnHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;
			CellList cellList = new CellList ( );
			CellList cellListRow = new CellList ( );
			List<int> elemList = new List<int> ( );
			List<int> elemListRow = new List<int> ( );

			for ( int checkCol = 0; checkCol < Game.GameSize; checkCol++ )
			{
				if ( DoColHint ( checkCol ) == false )
					continue;
				bool soleElementsInCol = FindSoleElementsInCol ( game, checkCol,
					ref cellList, ref elemList );

				if ( soleElementsInCol )
				{
					for ( int i = 0; i < cellList.Count; i++ )
					{
						if ( game.GetBoard ( cellList [ i ] ).IsSingle )
							continue;

						bool found_in_row = FindSoleElementsInRow ( game, cellList [ i ].Row,
							ref cellListRow, ref elemListRow ) && elemListRow.Contains ( elemList [ i ] );
						bool found_in_blk = FindSoleElementsInBlock ( game, cellList [ i ].Block,
							ref cellListRow, ref elemListRow ) && elemListRow.Contains ( elemList [ i ] );
						if ( found_in_row )
							continue;

						Hint h = new Hint ( );
						h.Rule = Hint.HintRule.eHiddenSingleCol;
						h.SubhintRequired = false;
						h.CellList1.Add ( cellList [ i ] );
						h.Set = new Set ( elemList [ i ] );
						char elem = Set.ElementToChar ( elemList [ i ] );
						if ( found_in_blk )
						{
							h.Explanation = String.Format ( CyviRo.hintHiddenSingleColumnAndBlock, elem );
						}
						else
						{
							h.Explanation = String.Format ( CyviRo.hintHiddenSingleColumn, elem );
						}
						rv |= hint.AddIfNew ( h );
					}
				}
			}
			return rv;
		}


		private bool HiddenSingleBlockHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;
			CellList cellList = new CellList ( );
			CellList cellListRowCol = new CellList ( );
			List<int> elemList = new List<int> ( );
			List<int> elemListRowCol = new List<int> ( );

			for ( int checkBlk = 0; checkBlk < Game.GameSize; checkBlk ++ )
			{
				if ( DoBlockHint ( checkBlk ) == false )
					continue;
				bool soleElementsInBlk = FindSoleElementsInBlock ( game, checkBlk,
						ref cellList, ref elemList );

				if ( soleElementsInBlk )
				{
					for ( int i = 0; i < cellList.Count; i++ )
					{
						if ( game.GetBoard ( cellList [ i ] ).IsSingle )
							continue;

						bool found_in_row = FindSoleElementsInRow ( game, cellList [ i ].Row,
							ref cellListRowCol, ref elemListRowCol ) && elemListRowCol.Contains ( elemList [ i ] );
						bool found_in_col = FindSoleElementsInCol ( game, cellList [ i ].Col,
							ref cellListRowCol, ref elemListRowCol ) && elemListRowCol.Contains ( elemList [ i ] );
						if ( found_in_row || found_in_col )
							continue;

						Hint h = new Hint ( );
						h.Rule = Hint.HintRule.eHiddenSingleBlock;
						h.SubhintRequired = false;
						h.CellList1.Add ( cellList [ i ] );
						h.Set = new Set ( elemList [ i ] );
						char elem = Set.ElementToChar ( elemList [ i ] );
						h.Explanation = String.Format ( CyviRo.hintHiddenSingleBlock, elem );
						rv |= hint.AddIfNew ( h );
					}
				}
			}
			return rv;
		}


		private bool HiddenSubsetHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;
			rv |= HiddenSubsetRowHint ( ref hint, game, nRecursion );
			rv |= HiddenSubsetColumnHint ( ref hint, game, nRecursion );
			rv |= HiddenSubsetBlockHint ( ref hint, game, nRecursion );
			return rv;
		}

		private bool HiddenSubsetRowHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;

			Cell rcCell = new Cell ( );
			CellList cList = new CellList ( );
			List<int> elemList = new List<int> ( );

			// initialize Row notes
			Set[] RowNotes = new Set [ Game.GameSize ];
			for ( int r = 0; r < Game.GameSize; r++ )
			{
				RowNotes [ r ] = Set.EmptySet;
				for ( int c = 0; c < Game.GameSize; c++ )
				{
					rcCell.Row = r;
					rcCell.Col = c;
					Set Possible = game.GetBoard( rcCell );
					if ( game.GetAssigned ( rcCell ) 
						|| Possible.Size == 1)
						RowNotes[ r ] += c;
				}
			}

			// pair, triple, etc. hints
			int end = Game.GameSize - (Game.GameSize / 2) - 1;
			for ( int i = 2; i <= end; i++ )
			{
				Set[] iSubsets = Set.GetAllKSubsets ( Game.GameSize, i );
				for ( int rowNum = 0; rowNum < Game.GameSize; rowNum++ )
				{
					if ( DoRowHint ( rowNum ) == false )
						continue;
					for ( int r = 0; r < iSubsets.Length; r++ )
					{
						// Setup an ISubsetNumList
						Set iSubsetList = iSubsets [ r ];
						Set iTest = iSubsetList * RowNotes[ rowNum ];
						if ( iTest.IsEmpty )
						{
							// Get Set of the ISubsetNumList
							Set setIndex = Set.EmptySet;
							Set setBoard = Set.EmptySet;
							for ( int col = 0; col < Game.GameSize; col++ )
							{
								if ( iSubsetList.Contains ( col ) )
									setIndex += game.GetBoard( rowNum, col );
								else
									setBoard += game.GetBoard ( rowNum, col );
							}

							// If the Set = i, then a pair, triple, etc. has been found
							Set setDifference = setIndex - setBoard;
							if ( setDifference.Size == i )
							{
								// Must have another notation that is not in this set
								if ( setIndex.Size > i )
								{
									// Check for single elements in a cell.
									cList.Clear ( );
									elemList.Clear ( );
									FindSoleElementsInRow ( game, rowNum, ref cList, ref elemList );
									bool found = false;
									for ( int k = 0; k < elemList.Count; k++ )
									{
										found |= setDifference.Contains ( elemList [ k ] );
									}
									if ( found == false )
									{
										// Create the Hint object
										cList.Clear ( );
										for ( int k = 0; k < i; k++ )
										{
											int col = 0;
											if ( iSubsetList.GetElement ( k, ref col ) == false )
											{
												MainForm.ASSERT ( false );	// should never get here
											}
											rcCell = new Cell ( rowNum, col );
											cList.Add ( rcCell );
										}
										bool sameBlock = true;
										for ( int b = 1; b < i; b++ )
											sameBlock = sameBlock && ( cList [ b ].Block == cList [ 0 ].Block );

										// Only name the block if no other cell in it holds these elements
										if ( sameBlock )
										{
											for ( int bi = 0; bi < Game.GameSize; bi++ )
											{
												rcCell = new BICell ( cList [ 0 ].Block, bi ).Cell;
												if ( cList.Contains ( rcCell ) )
													continue;
												if ( ( game.GetBoard ( rcCell ) * setDifference ).IsEmpty == false )
													sameBlock = false;
											}
										}

										// Put the results in a hint
										Hint h = new Hint ( );
										h.Rule = Hint.HintRule.eHiddenSubsetRow;
										h.SubhintRequired = false;
										h.CellList1.Add ( cList );
										h.Set = setDifference;
										string rule = "3[error]";
										switch ( i )
										{
											case 2:
												if ( sameBlock )
													rule = CyviRo.hintHiddenPairRowAndBlock;
												else
													rule = CyviRo.hintHiddenPairRow;
												break;
											case 3:
												if ( sameBlock )
													rule = CyviRo.hintHiddenTripleRowAndBlock;
												else
													rule = CyviRo.hintHiddenTripleRow;
												break;
											case 4:
												if ( sameBlock )
													rule = CyviRo.hintHiddenQuadrupleRowAndBlock;
												else
													rule = CyviRo.hintHiddenQuadrupleRow;
												break;
											default:
												if ( sameBlock )
													rule = CyviRo.hintHiddenSubsetRowAndBlock;
												else
													rule = CyviRo.hintHiddenSubsetRow;
												break;
										}
										Set note_set = setIndex - setDifference;
										rule = String.Format ( rule, setDifference, note_set );
										h.Explanation = rule;
										hint.AddIfNew ( h );
										rv = true;
										RowNotes [ rowNum ] += iSubsetList;
									}
								}
							}
						}
					}
				}
			}
			return rv;
		}


		private bool HiddenSubsetColumnHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;

			Cell rcCell = new Cell ( );
			CellList cList = new CellList ( );

			// initialize Column notes
			Set[] ColumnNotes = new Set [ Game.GameSize ];
			for ( int c = 0; c < Game.GameSize; c++ )
			{
				ColumnNotes [ c ] = Set.EmptySet;
				for ( int r = 0; r < Game.GameSize; r++ )
				{
					rcCell.Row = r;
					rcCell.Col = c;
					Set Possible = game.GetBoard( rcCell );
					if ( game.GetAssigned ( rcCell ) 
						|| Possible.Size == 1)
						ColumnNotes[ c ] += r;
				}
			}

			// pair, triple, etc. hints
			int end = Game.GameSize - (Game.GameSize / 2) - 1;
			for ( int i = 2; i <= end; i++ )
			{
				Set[] iSubsets = Set.GetAllKSubsets ( Game.GameSize, i );
				for ( int colNum = 0; colNum < Game.GameSize; colNum++ )
				{
					if ( DoColHint ( colNum ) == false )
						continue;
					for ( int r = 0; r < iSubsets.Length; r++ )
					{
						// Setup an ISubsetNumList
						Set iSubsetList = iSubsets [ r ];
						Set iTest = iSubsetList * ColumnNotes[ colNum ];
						if ( iTest.IsEmpty )
						{
							// Get Set of the ISubsetNumList
							Set setIndex = Set.EmptySet;
							Set setBoard = Set.EmptySet;
							for ( int rw = 0; rw < Game.GameSize; rw++ )
							{
								Set boardSet = game.GetBoard ( rw, colNum );
								if ( iSubsetList.Contains ( rw ) )
									setIndex += boardSet;
								else
									setBoard += boardSet;
							}

							// If the Set = i, then a pair, triple, etc. has been found
							Set setDifference = setIndex - setBoard;
							if ( setDifference.Size == i )
							{
								// Must have another notation that is not in this set
								if ( setIndex.Size > i )
								{
									// Check for single elements in a cell.
									cList.Clear ( );
									List<int> elemList = new List<int> ( );
									FindSoleElementsInCol ( game, colNum, ref cList, ref elemList );
									bool found = false;
									for ( int k = 0; k < elemList.Count; k++ )
									{
										found |= setDifference.Contains ( elemList [ k ] );
									}
									if ( found == false )
									{
										// Create the Hint object
										cList.Clear ( );
										for ( int k = 0; k < i; k++ )
										{
											int rw = 0;
											if ( iSubsetList.GetElement ( k, ref rw ) == false )
											{
												MainForm.ASSERT ( false );	// should never get here
											}
											rcCell = new Cell ( rw, colNum );
											cList.Add ( rcCell );
										}
										bool sameBlock = true;
										for ( int b = 1; b < i; b++ )
											sameBlock = sameBlock && ( cList [ b ].Block == cList [ 0 ].Block );

										// Only name the block if no other cell in it holds these elements
										if ( sameBlock )
										{
											for ( int bi = 0; bi < Game.GameSize; bi++ )
											{
												rcCell = new BICell ( cList [ 0 ].Block, bi ).Cell;
												if ( cList.Contains ( rcCell ) )
													continue;
												if ( ( game.GetBoard ( rcCell ) * setDifference ).IsEmpty == false )
													sameBlock = false;
											}
										}

										// Put the results in a hint
										Hint h = new Hint ( );
										h.Rule = Hint.HintRule.eHiddenSubsetCol;
										h.SubhintRequired = false;
										h.CellList1.Add ( cList );
										h.Set = setDifference;
										string rule = "3[error]";
										switch ( i )
										{
											case 2:
												if ( sameBlock )
													rule = CyviRo.hintHiddenPairColumnAndBlock;
												else
													rule = CyviRo.hintHiddenPairColumn;
												break;
											case 3:
												if ( sameBlock )
													rule = CyviRo.hintHiddenTripleColumnAndBlock;
												else
													rule = CyviRo.hintHiddenTripleColumn;
												break;
											case 4:
												if ( sameBlock )
													rule = CyviRo.hintHiddenQuadrupleColumnAndBlock;
												else
													rule = CyviRo.hintHiddenQuadrupleColumn;
												break;
											default:
												if ( sameBlock )
													rule = CyviRo.hintHiddenSubsetColumnAndBlock;
												else
													rule = CyviRo.hintHiddenSubsetColumn;
												break;
										}
										Set note_set = setIndex - setDifference;
										rule = String.Format ( rule, setDifference, note_set );
										h.Explanation = rule;
										hint.AddIfNew ( h );
										rv = true;
										ColumnNotes [ colNum ] += iSubsetList;
									}
								}
							}
						}
					}
				}
			}
			return rv;
		}


		private bool HiddenSubsetBlockHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;

			Cell rcCell = new Cell ( );
			BICell bicell = new BICell ( );
			CellList cList = new CellList ( );

			// initialize Block notes
			Set[] BlockNotes = new Set [ Game.GameSize ];
			for ( int b = 0; b < Game.GameSize; b++ )
			{
				BlockNotes [ b ] = Set.EmptySet;
				for ( int i = 0; i < Game.GameSize; i++ )
				{
					bicell.Block = b;
					bicell.Index = i;
					rcCell = bicell.Cell;
					Set Possible = game.GetBoard ( rcCell );
					if ( game.GetAssigned ( rcCell ) 
						|| Possible.Size == 1)
						BlockNotes[ b ] += i;
				}
			}

			// pair, triple, etc. hints
			int end = Game.GameSize - (Game.GameSize / 2) - 1;
			for ( int i = 2; i <= end; i++ )
			{
				Set[] iSubsets = Set.GetAllKSubsets ( Game.GameSize, i );
				for ( int blkNum = 0; blkNum < Game.GameSize; blkNum++ )
				{
					if ( DoBlockHint ( blkNum ) == false )
						continue;
					for ( int r = 0; r < iSubsets.Length; r++ )
					{
						// Setup an ISubsetNumList
						Set iSubsetList = iSubsets [ r ];
						Set iTest = iSubsetList * BlockNotes[ blkNum ];
						if ( iTest.IsEmpty )
						{
							// Get Set of the ISubsetNumList
							Set setIndex = Set.EmptySet;
							Set setBoard = Set.EmptySet;
							for ( int bi = 0; bi < Game.GameSize; bi++ )
							{
								bicell.Block = blkNum;
								bicell.Index = bi;
								Set boardSet = game.GetBoard ( bicell.Cell );
								if ( iSubsetList.Contains ( bi ) )
									setIndex += boardSet;
								else
									setBoard += boardSet;
							}

							// If the Set = i, then a pair, triple, etc. has been found
							Set setDifference = setIndex - setBoard;
							if ( setDifference.Size == i )
							{
								// Must have another notation that is not in this set
								if ( setIndex.Size > i )
								{
									// Check for single elements in a cell.
									cList.Clear ( );
									List<int> elemList = new List<int> ( );
									FindSoleElementsInBlock ( game, blkNum, ref cList, ref elemList );
									bool found = false;
									for ( int k = 0; k < elemList.Count; k++ )
									{
										found |= setDifference.Contains ( elemList [ k ] );
									}
									if ( found == false )
									{
										// Create the Hint object
										cList.Clear ( );
										for ( int k = 0; k < i; k++ )
										{
											int bidx = 0;
											if ( iSubsetList.GetElement ( k, ref bidx ) == false )
											{
												MainForm.ASSERT ( false );	// should never get here
											}
											bicell = new BICell ( blkNum, bidx );
											cList.Add ( bicell.Cell );
										}
										bool sameRow = true;
										bool sameCol = true;
										for ( int b = 1; b < i; b++ )
										{
											sameRow = sameRow && ( cList [ b ].Row == cList [ 0 ].Row );
											sameCol = sameCol && ( cList [ b ].Col == cList [ 0 ].Col );
										}
										// If the numbers along a row/column can be eliminated, don't let
										// this be a block hint. It should be a row/column hint instead
										if ( sameRow )
										{
											for ( int c = 0; c < Game.GameSize; c++ )
											{
												rcCell = new Cell ( cList [ 0 ].Row, c );
												if ( cList.Contains ( rcCell ) )
													continue;
												if ( ( game.GetBoard ( rcCell ) * setDifference).IsEmpty == false )
													sameRow = false;
											}
										}
										if ( sameCol )
										{
											for ( int rw = 0; rw < Game.GameSize; rw++ )
											{
												rcCell = new Cell ( rw, cList [ 0 ].Col );
												if ( cList.Contains ( rcCell ) )
													continue;
												if ( ( game.GetBoard ( rcCell ) * setDifference ).IsEmpty == false )
													sameCol = false;
											}
										}
										if ( sameRow || sameCol)
											continue;
										// Put the results in a hint
										Hint h = new Hint ( );
										h.Rule = Hint.HintRule.eHiddenSubsetBlock;
										h.SubhintRequired = false;
										h.CellList1.Add ( cList );
										h.Set = setDifference;
										string rule = "3[error]";
										switch ( i )
										{
											case 2:
												rule = CyviRo.hintHiddenPairBlock;
												break;
											case 3:
												rule = CyviRo.hintHiddenTripleBlock;
												break;
											case 4:
												rule = CyviRo.hintHiddenQuadrupleBlock;
												break;
											default:
												rule = CyviRo.hintHiddenSubsetBlock;
												break;
										}
										Set note_set = setIndex - setDifference;
										rule = String.Format ( rule, setDifference, note_set );
										h.Explanation = rule;
										hint.AddIfNew ( h );
										rv = true;
										BlockNotes [ blkNum ] += iSubsetList;
									}
								}
							}
						}
					}
				}
			}
			return rv;
		}

		private bool PlainSubsetHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;
			rv |= PlainSubsetBlockHint ( ref hint, game, nRecursion );
			rv |= PlainSubsetRowHint ( ref hint, game, nRecursion );
			rv |= PlainSubsetColumnHint ( ref hint, game, nRecursion );
			return rv;
		}

		private bool PlainSubsetRowHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;

			Cell rcCell = new Cell ( );

			// Only go down the chain one time
			if ( nRecursion == 0 )
			{
				Set[] NotesList = new Set [ Game.GameSize ];
				for ( int i = 0; i < Game.GameSize; i++ )
				{
					NotesList [ i ] = Set.EmptySet;
					for ( int j = 0; j < Game.GameSize; j++ )
					{
						rcCell.Row = i;
						rcCell.Col = j;
						Set cellBoard = game.GetBoard ( rcCell );
						if ( game.GetAssigned ( rcCell ) 
							|| cellBoard.Size == 1)
							NotesList[ i ] += j;
					}
				}

				// Check for pairs, triples, etc. for our selection
				// Only have to go half way to find the matches
				for ( int i = 2; i <= ( Game.GameSize / 2 ); i++ )
				{
					Set[] iSubsets = Set.GetAllKSubsets ( Game.GameSize, i );
			for ( int rw = 0; rw < Game.GameSize; rw ++ )
			{
				if ( DoRowHint ( rw ) == false )
					continue;
					
					for ( int j = 0; j < iSubsets.Length; j++ )
					{
						// Setup an ISubsetNumList
						Set iSubsetList = iSubsets [ j ];
						Set iTest = iSubsetList * NotesList[ rw ];
						if ( iTest == Set.EmptySet )
						{
							CellList iSubsetCells = new CellList ( );
							int headElement = -1;
							for ( int k = 0; k < i; k++ )
							{
								if ( iSubsetList.GetElement ( k, ref headElement ) == false )
								{
									MainForm.ASSERT ( false );
									return false;
								}
								Cell cell = new Cell ( rw, headElement );
								iSubsetCells.Add ( cell );
							}
							// Get the Set of 'i' cells
							Set sumSetCells = Set.EmptySet;
							for ( int k = 0; k < i; k++ )
							{
								sumSetCells += game.GetBoard ( iSubsetCells [ k ] );
							}

							// Compare to see if we found a "i" subset
							if ( sumSetCells.Size == i )
							{
								// Mark the row as finished so that we don't go through it again
								for ( int k = 0; k < i; k++ )
								{
									NotesList [ rw ] += iSubsetCells [ k ].Col;
								}

								Hint h = new Hint ( );
								h.Rule = Hint.HintRule.ePlainSubsetRow;
								h.SubhintRequired = true;
								h.CellList2.Add ( iSubsetCells );
								h.Set = sumSetCells;
								bool sameBlocks = true;
								for ( int b = 1; b < i; b++ )
									sameBlocks = sameBlocks && iSubsetCells [ 0 ].Block == iSubsetCells [ b ].Block;
								string rule = "3[error]";
								switch ( i )
								{
									case 2:
										if ( sameBlocks )
											rule = CyviRo.hintPlainPairRowAndBlock;
										else
											rule = CyviRo.hintPlainPairRow;
										break;
									case 3:
										if ( sameBlocks )
											rule = CyviRo.hintPlainTripleRowAndBlock;
										else
											rule = CyviRo.hintPlainTripleRow;
										break;
									case 4:
										if ( sameBlocks )
											rule = CyviRo.hintPlainQuadrupleRowAndBlock;
										else
											rule = CyviRo.hintPlainQuadrupleRow;
										break;
									default:
										if ( sameBlocks )
											rule = CyviRo.hintPlainSubsetRowAndBlock;
										else
											rule = CyviRo.hintPlainSubsetRow;
										break;
								}
								rule = String.Format ( rule, sumSetCells );
								h.Explanation = rule;
								if ( hint.AddIfNew ( h ) )
								{
									bool changed = false;
									Game save = new Game ( game );

									// Check if we can remove anything from the board.
									save.RemoveFromRow ( rw, sumSetCells );
									if ( sameBlocks )
										save.RemoveFromBlock ( iSubsetCells [ 0 ].Block, sumSetCells );
									for ( int k = 0; k < i; k++ )
										save.SetBoard ( iSubsetCells [ k ], game.GetBoard ( iSubsetCells [ k ] ) );
									CellList peers = CellList.GetListOfPeers ( iSubsetCells );
									CellList cellList = new CellList ( );
									for ( int k = 0; k < peers.Count; k++ )
									{
										Cell peer = peers [ k ];
										if ( game.GetBoard ( peer ) * sumSetCells != Set.EmptySet )
											cellList.Add ( peer );
									}
									if ( cellList.Count > 0 )
									{
										Hint h2 = new Hint ( );
										rule = String.Format ( CyviRo.hintPlainSubset2, sumSetCells );
										h2.Explanation = rule;
										h2.CellList1 = cellList;
										h.AddIfNew ( h2 );
										changed = true;
									}								
									if ( changed )
										rv = true;
									else
										hint.Remove ( h );
								}
							}
						}
					}
				}
			}
			}
			return rv;
		}

		private bool PlainSubsetColumnHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;

			Cell rcCell = new Cell ( );

			if ( nRecursion == 0 )
			{
				Set[] NotesList = new Set [ Game.GameSize ];
				for ( int i = 0; i < Game.GameSize; i++ )
				{
					NotesList [ i ] = Set.EmptySet;
					for ( int j = 0; j < Game.GameSize; j++ )
					{
						rcCell.Row = j;
						rcCell.Col = i;
						Set cellBoard = game.GetBoard ( rcCell );
						if ( game.GetAssigned ( rcCell ) 
							|| cellBoard.Size == 1)
							NotesList[ i ] += j;
					}
				}

				// Check for pairs, triples, etc. for our selection
				// Only have to go half way to find the matches
				for ( int i = 2; i <= ( Game.GameSize / 2 ); i++ )
				{
					Set[] iSubsets = Set.GetAllKSubsets ( Game.GameSize, i );
					for ( int col = 0; col < Game.GameSize; col++ )
					{
						if ( DoColHint ( col ) == false )
							continue;

					for ( int j = 0; j < iSubsets.Length; j++ )
					{
						// Setup an ISubsetNumList
						Set iSubsetList = iSubsets [ j ];
						Set iTest = iSubsetList * NotesList[ col ];
						if ( iTest == Set.EmptySet )
						{
							CellList iSubsetCells = new CellList ( );
							int headElement = -1;
							for ( int k = 0; k < i; k++ )
							{
								if ( iSubsetList.GetElement ( k, ref headElement ) == false )
								{
									MainForm.ASSERT ( false );
									return false;
								}
								Cell cell = new Cell ( headElement, col );
								iSubsetCells.Add ( cell );
							}
							// Get the Set of 'i' cells
							Set sumSetCells = Set.EmptySet;
							for ( int k = 0; k < i; k++ )
							{
								sumSetCells += game.GetBoard ( iSubsetCells [ k ] );
							}

							// Compare to see if we found a "i" subset
							if ( sumSetCells.Size == i )
							{
								// Mark the column as finished so that we don't go through it again
								for ( int k = 0; k < i; k++ )
								{
									NotesList [ col ] += iSubsetCells [ k ].Row;
								}

								Hint h = new Hint ( );
								h.Rule = Hint.HintRule.ePlainSubsetCol;
								h.SubhintRequired = true;
								h.CellList2.Add ( iSubsetCells );
								h.Set = sumSetCells;
								bool sameBlocks = true;
								for ( int b = 1; b < i; b++ )
									sameBlocks = sameBlocks && iSubsetCells [ 0 ].Block == iSubsetCells [ b ].Block;
								string rule = "3[error]";
								switch ( i )
								{
									case 2:
										if ( sameBlocks )
											rule = CyviRo.hintPlainPairColumnAndBlock;
										else
											rule = CyviRo.hintPlainPairColumn;
										break;
									case 3:
										if ( sameBlocks )
											rule = CyviRo.hintPlainTripleColumnAndBlock;
										else
											rule = CyviRo.hintPlainTripleColumn;
										break;
									case 4:
										if ( sameBlocks )
											rule = CyviRo.hintPlainQuadrupleColumnAndBlock;
										else
											rule = CyviRo.hintPlainQuadrupleColumn;
										break;
									default:
										if ( sameBlocks )
											rule = CyviRo.hintPlainSubsetColumnAndBlock;
										else
											rule = CyviRo.hintPlainSubsetColumn;
										break;
								}
								rule = String.Format ( rule, sumSetCells );
								h.Explanation = rule;
								if ( hint.AddIfNew ( h ) )
								{
									bool changed = false;
									Game save = new Game ( game );
									// Check if we can remove anything from the board.
									save.RemoveFromCol ( col, sumSetCells );
									if ( sameBlocks )
										save.RemoveFromBlock ( iSubsetCells [ 0 ].Block, sumSetCells );
									for ( int k = 0; k < i; k++ )
										save.SetBoard ( iSubsetCells [ k ], game.GetBoard ( iSubsetCells [ k ] ) );
									CellList peers = CellList.GetListOfPeers ( iSubsetCells );
									CellList cellList = new CellList ( );
									for ( int k = 0; k < peers.Count; k++ )
									{
										Cell peer = peers [ k ];
										if ( game.GetBoard ( peer ) * sumSetCells != Set.EmptySet )
											cellList.Add ( peer );
									}
									if ( cellList.Count > 0 )
									{
										Hint h2 = new Hint ( );
										rule = String.Format ( CyviRo.hintPlainSubset2, sumSetCells );
										h2.Explanation = rule;
										h2.CellList1 = cellList;
										h.AddIfNew ( h2 );
										changed = true;
									}
									if ( changed )
										rv = true;
									else
										hint.Remove ( h );
								}
							}
						}
					}
				}
			}
			}
			return rv;
		}

		private bool PlainSubsetBlockHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;

			Cell rcCell = new Cell ( );
			BICell bicell = new BICell ( );

			if ( nRecursion == 0 )
			{
				Set[] NotesList = new Set [ Game.GameSize ];
				for ( int i = 0; i < Game.GameSize; i++ )
				{
					NotesList [ i ] = Set.EmptySet;
					for ( int j = 0; j < Game.GameSize; j++ )
					{
						bicell.Block = i;
						bicell.Index = j;
						rcCell = bicell.Cell;
						Set cellSet = game.GetBoard ( rcCell );
						if ( game.GetAssigned ( rcCell ) 
							|| cellSet.Size == 1)
							NotesList[ i ] += j;
					}
				}

				// Check for pairs, triples, etc. for our selection
				// Only have to go half way to find the matches
				for ( int i = 2; i <= ( Game.GameSize / 2 ); i++ )
				{
					Set[] iSubsets = Set.GetAllKSubsets ( Game.GameSize, i );
					for ( int blk = 0; blk < Game.GameSize; blk++ )
					{
						if ( DoBlockHint ( blk ) == false )
							continue;

					for ( int j = 0; j < iSubsets.Length; j++ )
					{
						// Setup an ISubsetNumList
						Set iSubsetList = iSubsets [ j ];
						Set iTest = iSubsetList * NotesList[ blk ];
						if ( iTest == Set.EmptySet )
						{
							CellList iSubsetCells = new CellList ( );
							int headElement = -1;
							for ( int k = 0; k < i; k++ )
							{
								if ( iSubsetList.GetElement ( k, ref headElement ) == false )
								{
									MainForm.ASSERT ( false );
									return false;
								}
								bicell = new BICell ( blk, headElement );
								iSubsetCells.Add ( bicell.Cell );
							}
							// Get the Set of 'i' cells
							Set sumSetCells = Set.EmptySet;
							for ( int k = 0; k < i; k++ )
							{
								sumSetCells += game.GetBoard ( iSubsetCells [ k ] );
							}

							// Compare to see if we found a "i" subset
							if ( sumSetCells.Size == i )
							{
								// Mark the block as finished so that we don't go through it again
								for ( int k = 0; k < i; k++ )
								{
									NotesList [ blk ] += iSubsetCells [ k ].Index;
								}

								// See if all of them lie on a row or column. If so, skip this hint
								bool sameRow = true;
								bool sameCol = true;
								for ( int k = 1; k < i; k++ )
								{
									sameRow = sameRow && iSubsetCells [ 0 ].Row == iSubsetCells [ k ].Row;
									sameCol = sameCol && iSubsetCells [ 0 ].Col == iSubsetCells [ k ].Col;
								}
								if ( sameRow || sameCol )
									continue;

								Hint h = new Hint ( );
								h.Rule = Hint.HintRule.ePlainSubsetBlock;
								h.SubhintRequired = true;
								h.CellList2.Add ( iSubsetCells );
								h.Set = sumSetCells;
								string rule = "3[error]";
								switch ( i )
								{
									case 2:
										rule = CyviRo.hintPlainPairBlock;
										break;
									case 3:
										rule = CyviRo.hintPlainTripleBlock;
										break;
									case 4:
										rule = CyviRo.hintPlainQuadrupleBlock;
										break;
									default:
										rule = CyviRo.hintPlainSubsetBlock;
										break;
								}
								rule = String.Format ( rule, sumSetCells );
								h.Explanation = rule;
								if ( hint.AddIfNew ( h ) )
								{
									bool changed = false;
									Game save = new Game ( game );
									// Check if we can remove anything from the board.
									save.RemoveFromBlock ( blk, sumSetCells );
									for ( int k = 0; k < i; k++ )
										save.SetBoard ( iSubsetCells [ k ], game.GetBoard ( iSubsetCells [ k ] ) );
									CellList peers = CellList.GetListOfPeers ( iSubsetCells );
									CellList cellList = new CellList ( );
									for ( int k = 0; k < peers.Count; k++ )
									{
										Cell peer = peers [ k ];
										if ( game.GetBoard ( peer ) * sumSetCells != Set.EmptySet )
											cellList.Add ( peer );
									}
									if ( cellList.Count > 0 )
									{
										Hint h2 = new Hint ( );
										rule = String.Format ( CyviRo.hintPlainSubset2, sumSetCells );
										h2.Explanation = rule;
										h2.CellList1 = cellList;
										h.AddIfNew ( h2 );
										changed = true;
									}
									if ( changed )
										rv = true;
									else
										hint.Remove ( h );
								}
							}
						}
					}
				}
			}
			}
			return rv;
		}

		// A block dominates a row if all the notes in a row in a block appear only in another
		// block in that row
		private bool DominanceHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;
			rv |= BlockDominatesRowHint ( ref hint, game, nRecursion );
			rv |= BlockDominatesColumnHint ( ref hint, game, nRecursion );
			rv |= RowDominatesBlockHint ( ref hint, game, nRecursion, true );
			Game transpose = game.Transpose ( );
			rv |= RowDominatesBlockHint ( ref hint, transpose, nRecursion, false );
			return rv;
		}


		private bool BlockDominatesRowHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;
			for ( int blk = 0; blk < Game.GameSize; blk++ )
			{
				Set[] rowUnion = new Set [ Game.GameOrder ];
				Cell rcCell = new BICell ( blk, 0 ).Cell;
				int baseRow = rcCell.Row;
				int baseCol = rcCell.Col;

				// Setting rowNotes[0], for instance, starts us at row 0 to that the hints are
				// more useful to humans thinking of rows 0..8
				// By adding the notes within a block for a given row, we get the union for that row
				// within the block.
				for ( int i = 0; i < Game.GameOrder; i++ )
				{
					for ( int j = 0; j < Game.GameOrder; j++ )
					{
						rcCell = new Cell ( i + baseRow, j + baseCol );
						if ( game.GetAssigned ( rcCell ) )
							continue;
						rowUnion [ i ] += game.GetBoard ( rcCell );
					}
				}

				// xorRowNotes is an array that stores which element appear ONLY in that block.
				// That can be found by xor'ing the sets between itself and the others.
				Set[] xorRowNotes = new Set [ Game.GameOrder ];
				for ( int i = 0; i < Game.GameOrder; i++ )
				{
					xorRowNotes [ i ] = rowUnion [ i ];
					for ( int j = 0; j < Game.GameOrder; j++ )
					{
						if ( i == j )
							continue;
						xorRowNotes [ i ] -= rowUnion [ j ];
					}
				}

				// Starting with the base row + i, check cells not in the original block
				for ( int i = 0; i < Game.GameOrder; i++ )
				{
					int row = i + baseRow;
					Set blkOverSet;
					blkOverSet = Set.EmptySet;
					for ( int j = 0; j < Game.GameSize; j++ )
					{
						Cell tmp = new Cell ( row, j );
						if ( tmp.Block == blk )
							continue;
						if ( game.GetAssigned ( tmp ) )
							continue;
						blkOverSet += game.GetBoard ( tmp );
					}

					// Check xor'ed results against the rest of the cells not in the original block
					for ( int j = 0; j < xorRowNotes [ i ].Size; j++ )
					{
						int element = -1;
						xorRowNotes [ i ].GetElement ( j, ref element );
						if ( blkOverSet.Contains ( element ) )
						{
							CellList blkCells = new CellList ( );
							CellList outsideBlkCells = new CellList ( );
							for ( int c = 0; c < Game.GameSize; c++ )
							{
								rcCell = new Cell ( row, c );
								if ( game.GetBoard ( rcCell ).Contains ( element ) )
								{
									if ( rcCell.Block == blk )
										blkCells += rcCell;
									else
										outsideBlkCells += rcCell;
								}
							}
							// Don't print hints of the row is entirely in the block
							if ( blkCells.Count <= 1 )
								continue;
							Hint h = new Hint ( );
							h.Rule = Hint.HintRule.eBlockDominatesRow;
							h.SubhintRequired = false;
							h.CellList1.Add ( outsideBlkCells );
							h.CellList2.Add ( blkCells );
							h.Set = new Set ( element );
							char elemChar = Set.ElementToChar ( element );
							string rule = CyviRo.hintBlockDominatesRow;
							rule = String.Format ( rule, elemChar );
							h.Explanation = rule;
							hint.AddIfNew ( h );
							rv = true;
						}
					}
				}
			}
			return rv;
		}


		private bool BlockDominatesColumnHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;
			for ( int blk = 0; blk < Game.GameSize; blk++ )
			{
				Set[] colUnion = new Set [ Game.GameOrder ];
				Cell rcCell = new BICell ( blk, 0 ).Cell;
				int baseRow = rcCell.Row;
				int baseCol = rcCell.Col;

				// Setting colNotes[0], for instance, starts us at col 0 to that the hints are
				// more useful to humans thinking of columns 0..8
				// By adding the notes within a block for a given column, we get the union for that
				// column within the block.
				for ( int i = 0; i < Game.GameOrder; i++ )
				{
					for ( int j = 0; j < Game.GameOrder; j++ )
					{
						rcCell = new Cell ( j + baseRow, i + baseCol );
						if ( game.GetAssigned ( rcCell ) )
							continue;
						colUnion [ i ] += game.GetBoard ( rcCell );
					}
				}

				// xorColNotes is an array that stores which element appear ONLY in that block.
				// That can be found by xor'ing the sets between itself and the others.
				Set[] xorColNotes = new Set [ Game.GameOrder ];
				for ( int i = 0; i < Game.GameOrder; i++ )
				{
					xorColNotes [ i ] = colUnion [ i ];
					for ( int j = 0; j < Game.GameOrder; j++ )
					{
						if ( i == j )
							continue;
						xorColNotes [ i ] -= colUnion [ j ];
					}
				}

				// Starting with the base column + i, check cells not in the original block
				for ( int i = 0; i < Game.GameOrder; i++ )
				{
					int col = i + baseCol;
					Set blkOverSet;
					blkOverSet = Set.EmptySet;
					for ( int j = 0; j < Game.GameSize; j++ )
					{
						Cell tmp = new Cell ( j, col );
						if ( tmp.Block == blk )
							continue;
						if ( game.GetAssigned ( tmp ) )
							continue;
						blkOverSet += game.GetBoard ( tmp );
					}

					// Check xor'ed results against the rest of the cells not in the original block
					for ( int j = 0; j < xorColNotes [ i ].Size; j++ )
					{
						int element = -1;
						xorColNotes [ i ].GetElement ( j, ref element );
						if ( blkOverSet.Contains ( element ) )
						{
							CellList blkCells = new CellList ( );
							CellList outsideBlkCells = new CellList ( );
							for ( int c = 0; c < Game.GameSize; c++ )
							{
								rcCell = new Cell ( c, col );
								if ( game.GetBoard ( rcCell ).Contains ( element ) )
								{
									if ( rcCell.Block == blk )
										blkCells += rcCell;
									else
										outsideBlkCells += rcCell;
								}
							}
							// Don't print hints of the column is entirely in the block
							if ( blkCells.Count <= 1 )
								continue;
							Hint h = new Hint ( );
							h.Rule = Hint.HintRule.eBlockDominatesCol;
							h.SubhintRequired = false;
							h.CellList1.Add ( outsideBlkCells );
							h.CellList2.Add ( blkCells );
							h.Set = new Set ( element );
							char elemChar = Set.ElementToChar ( element );
							string rule = CyviRo.hintBlockDominatesColumn;
							rule = String.Format ( rule, elemChar );
							h.Explanation = rule;
							hint.AddIfNew ( h );
							rv = true;
						}
					}
				}
			}
			return rv;
		}

		private bool RowDominatesBlockHint ( ref Hint hint, Game game, int nRecursion, bool bRow )
		{
			bool rv = false;
			for ( int row = 0; row < Game.GameSize; row++ )
			{
				Set[] blkUnion = new Set [ Game.GameOrder ];
				Cell rcCell = new Cell ( row, 0 );
				int baseBlk = rcCell.Block;

				// Setting blkUnion[0], for instance, starts us at block 0 to that the hints are
				// more useful
				// By adding the notes within a row for a given block, we get the union for that
				// block within the row.
				for ( int i = 0; i < Game.GameSize; i++ )
				{
					rcCell = new Cell ( row, i );
					int bitmove = rcCell.Block - baseBlk;
					blkUnion [ bitmove ] += game.GetBoard ( rcCell );
				}

				// xorBlkNotes is an array that stores which element appear ONLY in that row.
				// That can be found by xor'ing the sets between itself and the others.
				Set[] xorBlkNotes = new Set [ Game.GameOrder ];
				for ( int i = 0; i < Game.GameOrder; i++ )
				{
					xorBlkNotes [ i ] = blkUnion [ i ];
					for ( int j = 0; j < Game.GameOrder; j++ )
					{
						if ( j == i )
							continue;
						xorBlkNotes [ i ] -= blkUnion [ j ];
					}
				}
				// Starting with the base block + i, check cells not in the original row
				for ( int i = 0; i < Game.GameOrder; i++ )
				{
					int blk = i + baseBlk;
					Set rowOverSet;
					rowOverSet = Set.EmptySet;
					for ( int j = 0; j < Game.GameSize; j++ )
					{
						BICell bic = new BICell ( blk, j );
						Cell tmp = bic.Cell;
						if ( tmp.Row == row )
							continue;
						if ( game.GetAssigned ( tmp ) )
							continue;
						rowOverSet += game.GetBoard ( tmp );
					}

					// Check xor'ed results against the rest of the cells not in the original block
					for ( int j = 0; j < xorBlkNotes [ i ].Size; j++ )
					{
						int element = -1;
						xorBlkNotes [ i ].GetElement ( j, ref element );
						if ( rowOverSet.Contains ( element ) )
						{
							CellList rowCells = new CellList ( );
							CellList outsideRowCells = new CellList ( );
							for ( int c = 0; c < Game.GameSize; c++ )
							{
                                BICell bic = new BICell(blk, c);
                                rcCell =  bic.Cell;
								if ( game.GetBoard ( rcCell ).Contains ( element ) )
								{
									if ( rcCell.Row == row )
									{
										if ( bRow )
											rowCells += rcCell;
										else
											rowCells += rcCell.Transpose;
									}
									else
									{
										if ( bRow )
											outsideRowCells += rcCell;
										else
											outsideRowCells += rcCell.Transpose;
									}
								}
							}
							// Don't print hints of the row is entirely in the block
							if ( rowCells.Count <= 1 )
								continue;
							Hint h = new Hint ( );
							h.Rule = ( bRow ) ? Hint.HintRule.eRowDominatesBlock : Hint.HintRule.eColDominatesBlock;
							h.SubhintRequired = false;
							h.CellList1.Add ( outsideRowCells );
							h.CellList2.Add ( rowCells );
							h.Set = new Set ( element );
							char elemChar = Set.ElementToChar ( element );
							string rule = ( bRow ) ? CyviRo.hintRowDominatesBlock : CyviRo.hintColumnDominatesBlock;
							rule = String.Format ( rule, elemChar );
							h.Explanation = rule;
							hint.AddIfNew ( h );
							rv = true;
						}
					}
				}
			}
			return rv;
		}

		// Algorithm: check each row. Look for hidden singles A in each row.
		// Look for hidden singles A in each col.. If we find hidden single A
		// in col i and row j, we know that those colXrow intersections are
		// candidates for an X-Wing.
		private bool XWingHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;

			// Check all 9 rows for candidates
			for ( int i = 0; i < Game.GameSize - 1; i++ )
			{
				// Check all 9 candidate choices
				for ( int j = 1; j <= Game.GameSize; j++ )
				{
					int [] colXSect = new int [ 2 ];
					int nXSect = 0;
					for ( int k = 0; k < Game.GameSize; k++ )
					{
						if ( game.GetBoard ( i, k ).Contains ( j ) )
						{
							if ( nXSect < 2 )
								colXSect [ nXSect++ ] = k;
							else
							{
								nXSect++;
								break;
							}
						}
					}
					if ( nXSect == 2 )
					{
						for ( int l = i + 1; l < Game.GameSize; l++ )
						{
							// Check rows 'l' to see if it has the same X sections
							bool eql = true;
							for ( int k = 0; k < Game.GameSize && eql; k++ )
							{
								bool present = game.GetBoard ( l, k ).Contains ( j );
								bool shouldBePresent = ( k == colXSect [ 0 ] || k == colXSect [ 1 ] );
								if ( present != shouldBePresent )
									eql = false;
							}

							// If the X rows are the same..
							if ( eql )
							{
								CellList cList = new CellList ( );
								for ( int k = 0; k < Game.GameSize; k++ )
								{
									if ( ( k == i ) || ( k == l ) )
										continue;
									// Check block rows first
									if ( game.GetBoard ( k, colXSect [ 0 ] ).Contains ( j ) )
										cList.Add ( new Cell ( k, colXSect [ 0 ] ) );
									if ( game.GetBoard ( k, colXSect [ 1 ] ).Contains ( j ) )
										cList.Add ( new Cell ( k, colXSect [ 1 ] ) );
								}
								// Check for hidden box display
								if ( ( Cell.ToBlock ( i, colXSect [ 0 ] ) ) == ( Cell.ToBlock ( i, colXSect [ 1 ] ) ) )
								{
									int blk1 = Cell.ToBlock ( i, colXSect [ 0 ] );
									int blk2 = Cell.ToBlock ( l, colXSect [ 0 ] );
									for ( int k = 0; k < Game.GameSize; k++ )
									{
										BICell bic1 = new BICell ( blk1, k );
										int col1 = bic1.Col;
										if ( ( col1 != colXSect [ 0 ] ) && ( col1 != colXSect [ 1 ] ) )
											if ( game.GetBoard ( bic1 ).Contains ( j ) )
												cList.Add ( bic1 );
										BICell bic2 = new BICell ( blk2, k );
										int col2 = bic2.Col;
										if ( ( col2 != colXSect [ 0 ] ) && ( col2 != colXSect [ 1 ] ) )
											if ( game.GetBoard ( bic2 ).Contains ( j ) )
												cList.Add ( bic2 );
									}
								}
								if ( cList.Count > 0 )
								{
									Hint h = new Hint ( );
									h.Rule = Hint.HintRule.eXWing;
									h.SubhintRequired = false;
									h.CellList1.Add ( cList );
									h.CellList2.Add ( new Cell ( i, colXSect [ 0 ] ) );
									h.CellList2.Add ( new Cell ( i, colXSect [ 1 ] ) );
									h.CellList2.Add ( new Cell ( l, colXSect [ 0 ] ) );
									h.CellList2.Add ( new Cell ( l, colXSect [ 1 ] ) );
									h.Set = new Set ( j );
									char elem = Set.ElementToChar ( j );
									string rule = CyviRo.hintXWingRow;
									rule = string.Format ( rule, elem );
									h.Explanation = rule;
									hint.AddIfNew ( h );
									rv = true;
								}
							}
						}
					}
				}
			}

			// Check all 9 columns for candidates
			for ( int i = 0; i < Game.GameSize - 1; i++ )
			{
				// Check all 9 candidate choices
				for ( int j = 1; j <= Game.GameSize; j++ )
				{
					int [] rowXSect = new int [ 2 ];
					int nXSect = 0;
					for ( int k = 0; k < Game.GameSize; k++ )
					{
						if ( game.GetBoard ( k, i ).Contains ( j ) )
						{
							if ( nXSect < 2 )
								rowXSect [ nXSect++ ] = k;
							else
							{
								nXSect++;
								break;
							}
						}
					}
					if ( nXSect == 2 )
					{
						for ( int l = i + 1; l < Game.GameSize; l++ )
						{
							// Check columns 'l' to see if it has the same X sections
							bool eql = true;
							for ( int k = 0; k < Game.GameSize && eql; k++ )
							{
								bool present = game.GetBoard ( k, l ).Contains ( j );
								bool shouldBePresent = ( k == rowXSect [ 0 ] || k == rowXSect [ 1 ] );
								if ( present != shouldBePresent )
									eql = false;
							}

							// If the X columns are the same..
							if ( eql )
							{
								CellList cList = new CellList ( );
								for ( int k = 0; k < Game.GameSize; k++ )
								{
									if ( ( k == i ) || ( k == l ) )
										continue;
									// Check block rows first
									if ( game.GetBoard ( rowXSect [ 0 ], k ).Contains ( j ) )
										cList.Add ( new Cell ( rowXSect [ 0 ], k ) );
									if ( game.GetBoard ( rowXSect [ 1 ], k ).Contains ( j ) )
										cList.Add ( new Cell ( rowXSect [ 1 ], k ) );
								}
								// Check for hidden box display
								if ( ( Cell.ToBlock ( rowXSect [ 0 ], i ) ) == ( Cell.ToBlock ( rowXSect [ 1 ], i ) ) )
								{
									int blk1 = Cell.ToBlock ( rowXSect [ 0 ], i );
									int blk2 = Cell.ToBlock ( rowXSect [ 0 ], l );
									for ( int k = 0; k < Game.GameSize; k++ )
									{
										BICell bic1 = new BICell ( blk1, k );
										int row1 = bic1.Row;
										if ( ( row1 != rowXSect [ 0 ] ) && ( row1 != rowXSect [ 1 ] ) )
											if ( game.GetBoard ( bic1 ).Contains ( j ) )
												cList.Add ( bic1 );
										BICell bic2 = new BICell ( blk2, k );
										int row2 = bic2.Row;
										if ( ( row2 != rowXSect [ 0 ] ) && ( row2 != rowXSect [ 1 ] ) )
											if ( game.GetBoard ( bic2 ).Contains ( j ) )
												cList.Add ( bic2 );
									}
								}
								if ( cList.Count > 0 )
								{
									Hint h = new Hint ( );
									h.Rule = Hint.HintRule.eXWing;
									h.SubhintRequired = false;
									h.CellList1.Add ( cList );
									h.CellList2.Add ( new Cell ( rowXSect [ 0 ], i ) );
									h.CellList2.Add ( new Cell ( rowXSect [ 1 ], i ) );
									h.CellList2.Add ( new Cell ( rowXSect [ 0 ], l ) );
									h.CellList2.Add ( new Cell ( rowXSect [ 1 ], l ) );
									h.Set = new Set ( j );
									char elem = Set.ElementToChar ( j );
									string rule = CyviRo.hintXWingColumn;
									rule = string.Format ( rule, elem );
									h.Explanation = rule;
									hint.AddIfNew ( h );
									rv = true;
								}
							}
						}
					}
				}
			}
			return rv;
		}

		// Look for two rows that have an X wing in the same pair of blocks. Look for
		// either a 2 or a 1. 
		private bool XWing2Hint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;

			// Check all 9 rows for candidates
			for ( int i = 0; i < Game.GameSize; i++ )
			{
				if ( ( i + 1 ) % Game.GameOrder == 0 )  // trying to save time
					continue;
				// Check all 9 candidate choices
				for ( int j = 1; j <= Game.GameSize; j++ )
				{
					// Cells of the X wing candidates
					BICell[] xBICell1 = new BICell [ 2 ];
					BICell[] xBICell2 = new BICell [ 2 ];
					int nXCandidates = 0;

					// Find the candidate cells for element 'j' in row [i]
					for ( int k = 0; k < Game.GameSize; k++ )
					{
						if ( game.GetBoard ( i, k ).Contains ( j ) )
						{
							if ( nXCandidates < 2 )
							{
								Cell cell = new Cell ( i, k );
								xBICell1 [ nXCandidates ] = cell.BICell;
								nXCandidates++;
							}
							else
							{
								nXCandidates++;
								break;
							}
						}
					}
					if ( nXCandidates == 2 && xBICell1 [ 0 ].Block != xBICell1 [ 1 ].Block )
					{
						for ( int k = i + 1; k % Game.GameOrder != 0; k++ )
						{
							// Check rows 'k' to see if it has the same X sections
							bool X_eql = true;
							nXCandidates = 0;
							for ( int m = 0; m < Game.GameSize && X_eql; m++ )
							{
								if ( game.GetBoard ( k, m ).Contains ( j ) )
								{
									if ( nXCandidates >= 2 )
									{
										X_eql = false;
									}
									else
									{
										Cell cell = new Cell ( k, m );
										xBICell2 [ nXCandidates ] = cell.BICell;
										if ( xBICell2 [ nXCandidates ].Block != xBICell1 [ nXCandidates ].Block )
										{
											X_eql = false;
										}
									}
									nXCandidates++;
								}
							}

							// If the X rows are the same..
							if ( nXCandidates == 2 )
							{
								if ( xBICell1 [ 0 ].Col == xBICell2 [ 0 ].Col && xBICell1 [ 1 ].Col == xBICell2 [ 1 ].Col )
									break; // BAD

								if ( X_eql )
								{
									// In locked array (contains rows,cols covered by X wing) if wing does not cover blk1,
									// then cell in blk1[wing row][wing col] cannot have a 'j'
									int blk1 = xBICell1 [ 0 ].Block;
									int blk2 = xBICell1 [ 1 ].Block;
									CellList cList = new CellList ( );
									for ( int m = 0; m < Game.GameSize; m++ )
									{
										int mRow1 = BICell.ToRow ( blk1, m );
										if ( ( mRow1 == i ) || ( mRow1 == k ) )
											continue;
										BICell bic1 = new BICell ( blk1, m );
										if ( game.GetBoard ( bic1 ).Contains ( j ) )
											cList.Add ( bic1 );
										BICell bic2 = new BICell ( blk2, m );
										if ( game.GetBoard ( bic2 ).Contains ( j ) )
											cList.Add ( bic2 );
									}
									// Same col, can't have a 'j' in column
									if ( xBICell1 [ 0 ].Col == xBICell2 [ 0 ].Col )
									{
										int cCol = xBICell1 [ 0 ].Col;
										for ( int m = 0; m < Game.GameSize; m++ )
										{
											if ( ( m == xBICell1 [ 0 ].Row ) || ( m == xBICell2 [ 0 ].Row ) )
												continue;
											Cell cell = new Cell ( m, cCol );
											if ( game.GetBoard ( cell ).Contains ( j ) )
												cList.Add ( cell );
										}
									}

									// Other col
									if ( xBICell1 [ 1 ].Col == xBICell2 [ 1 ].Col )
									{
										int cCol = xBICell1 [ 1 ].Col;
										for ( int m = 0; m < Game.GameSize; m++ )
										{
											if ( ( m == xBICell1 [ 1 ].Row ) || ( m == xBICell2 [ 1 ].Row ) )
												continue;
											Cell cell = new Cell ( m, cCol );
											if ( game.GetBoard ( cell ).Contains ( j ) )
												cList.Add ( cell );
										}
									}
									// Make a hint
									if ( cList.Count > 0 )
									{
										Hint h = new Hint ( );
										h.Rule = Hint.HintRule.eXWing2;
										h.SubhintRequired = false;
										h.CellList1.Add ( cList );
										h.CellList2.Add ( xBICell1 [ 0 ] );
										h.CellList2.Add ( xBICell1 [ 1 ] );
										h.CellList2.Add ( xBICell2 [ 0 ] );
										h.CellList2.Add ( xBICell2 [ 1 ] );
										h.Set = new Set ( j );
										char elem = Set.ElementToChar ( j );
										string rule = CyviRo.hintXWing2Horz;
										rule = string.Format ( rule, elem );
										h.Explanation = rule;
										hint.AddIfNew ( h );
										rv = true;
									}
								}
							}
						}
					}
				}
			}

			// Check all 9 Cols for candidates
			for ( int i = 0; i < Game.GameSize; i++ )
			{
				if ( ( i + 1 ) % Game.GameOrder == 0 )  // saving time
					continue;
				// Check all 9 candidate choices
				for ( int j = 1; j <= Game.GameSize; j++ )
				{
					// Cells of the X wing candidates
					BICell[] xBICell1 = new BICell [ 2 ];
					BICell[] xBICell2 = new BICell [ 2 ];
					int nXCandidates = 0;

					// Find the candidate cells for element 'j' in column [i]
					for ( int k = 0; k < Game.GameSize; k++ )
					{
						if ( game.GetBoard ( k, i ).Contains ( j ) )
						{
							if ( nXCandidates < 2 )
							{
								Cell cell = new Cell ( k, i );
								xBICell1 [ nXCandidates ] = cell.BICell;
								nXCandidates++;
							}
							else
							{
								nXCandidates++;
								break;
							}
						}
					}                    
					if ( nXCandidates == 2 && xBICell1 [ 0 ].Block != xBICell1 [ 1 ].Block )
					{
						for ( int k = i + 1; k % Game.GameOrder != 0; k++ )
						{
							// Check columns 'k' to see if it has the same X sections
							bool X_eql = true;
							nXCandidates = 0;
							for ( int m = 0; m < Game.GameSize && X_eql; m++ )
							{
								if ( game.GetBoard ( m, k ).Contains ( j ) )
								{
									if ( nXCandidates >= 2 )
									{
										X_eql = false;
									}
									else
									{										
										Cell cell = new Cell ( m, k );
										xBICell2 [ nXCandidates ] = cell.BICell;
										if ( xBICell2 [ nXCandidates ].Block != xBICell1 [ nXCandidates ].Block )
										{
											X_eql = false;
										}
									}
									nXCandidates++;
								}
							}

							// If the X columns are the same..
							if ( nXCandidates == 2 )
							{
								if ( xBICell1 [ 0 ].Row == xBICell2 [ 0 ].Row && xBICell1 [ 1 ].Row == xBICell2 [ 1 ].Row )
									break; // BAD
								if ( X_eql )
								{
									// In locked array (contains rows,cols covered by X wing) if wing does not cover blk1,
									// then cell in blk1[wing row][wing col] cannot have a 'j'
									int blk1 = xBICell1 [ 0 ].Block;
									int blk2 = xBICell1 [ 1 ].Block;
									CellList cList = new CellList ( );
									for ( int m = 0; m < Game.GameSize; m++ )
									{
										int mCol1 = BICell.ToCol ( blk1, m );
										if ( ( mCol1 == i ) || ( mCol1 == k ) )
											continue;
										BICell bic1 = new BICell ( blk1, m );
										if ( game.GetBoard ( bic1 ).Contains ( j ) )
											cList.Add ( bic1 );
										BICell bic2 = new BICell ( blk2, m );
										if ( game.GetBoard ( bic2 ).Contains ( j ) )
											cList.Add ( bic2 );
									}
									// Same row for origionals, can't have a 'j' in row
									if ( xBICell1 [ 0 ].Row == xBICell2 [ 0 ].Row )
									{
										int cRow = xBICell1 [ 0 ].Row;
										for ( int m = 0; m < Game.GameSize; m++ )
										{
											if ( ( m == xBICell1 [ 0 ].Col ) || ( m == xBICell2 [ 0 ].Col ) )
												continue;
											Cell cell = new Cell ( cRow, m );
											if ( game.GetBoard ( cell ).Contains ( j ) )
												cList.Add ( cell );
										}
									}

									// Same row for others, can't have a 'j' in row
									if ( xBICell1 [ 1 ].Row == xBICell2 [ 1 ].Row )
									{
										int cRow = xBICell1 [ 1 ].Row;
										for ( int m = 0; m < Game.GameSize; m++ )
										{
											if ( ( m == xBICell1 [ 1 ].Col ) || ( m == xBICell2 [ 1 ].Col ) )
												continue;
											Cell cell = new Cell ( cRow, m );
											if ( game.GetBoard ( cell ).Contains ( j ) )
												cList.Add ( cell );
										}
									}
									// Make a hint
									if ( cList.Count > 0 )
									{
										Hint h = new Hint ( );
										h.Rule = Hint.HintRule.eXWing2;
										h.SubhintRequired = false;
										h.CellList1.Add ( cList );
										h.CellList2.Add ( xBICell1 [ 0 ] );
										h.CellList2.Add ( xBICell1 [ 1 ] );
										h.CellList2.Add ( xBICell2 [ 0 ] );
										h.CellList2.Add ( xBICell2 [ 1 ] );
										h.Set = new Set ( j );
										char elem = Set.ElementToChar ( j );
										string rule = CyviRo.hintXWing2Vert;
										rule = string.Format ( rule, elem );
										h.Explanation = rule;
										hint.AddIfNew ( h );
										rv = true;
									}
								}
							}
						}
					}
				}
			}
			return rv;
		}

		// An XY Wing is a triple of cells - X and Z being peers of Y, but not X and Z.
		// The board on all three cells consists of only two candidates.
		// X has AB
		// Y has AC
		// Z has BC
		// ==================================
		// Cells which have both B and C in its board could potentially be a ZwingB
		private bool XYWingHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;
			CellList cList = new CellList ( );
			for ( Cell cell = Cell.First; cell <= Cell.Last; cell++ )
			{
				Set cellBoard;
				cellBoard = game.GetBoard ( cell );
				if ( game.GetAssigned ( cell ) || cellBoard.Size != 2 )
					continue;

				// Get peers of this cell -> get sockets
				cList = CellList.GetListOfPeers ( cell );
				int index1;
				for ( index1 = 0; index1 < cList.Count; index1++ )
				{
					Cell cell1 = cList [ index1 ];
					Set cell1Board = game.GetBoard ( cell1 );
					if ( game.GetAssigned ( cell1 ) || cell1Board.Size != 2 )
						continue;

					// Inner loop
					for ( int index2 = index1 + 1; index2 < cList.Count; index2++ )
					{
						Cell cell2 = cList [ index2 ];
						Set cell2Board = game.GetBoard ( cell2 );
						if ( game.GetAssigned ( cell2 ) || cell2Board.Size != 2 )
							continue;

						// We found an XY wing - cell is in cell1, cell2 peer list, cell1, cell2 not peers
						// Now make sure they all have one common element
						if ( CellList.CellsArePeers ( cell, cell1, cell2 ) )
							continue;
						Set set1 = cellBoard * cell1Board;
						Set set2 = cellBoard * cell2Board;
						if ( set1.Size != 1 || set2.Size != 1 || set1 == set2 )
							continue;

						// Now find element which is missing from cell1 and cell 2
						MainForm.ASSERT ( ( cell1Board - cellBoard ).Size == 1 );
						MainForm.ASSERT ( ( cell2Board - cellBoard ).Size == 1 );

						if ( cell1Board - cellBoard != cell2Board - cellBoard )
							continue;
						CellList cellList = CellList.GetListOfPeers ( cell1, cell2 );
						cellList.Remove ( cell );
						int result = -1;
						( cell1Board - cellBoard ).GetSingleElement ( ref result );

						// Only remove items that are in the display grid
						for ( int i = cellList.Count - 1; i >= 0; i-- )
						{
							Cell c = cellList [ i ];
							if ( game.GetBoard ( c ).Contains ( result ) == false )
								cellList.RemoveAt ( i );
						}

						// Make a hint
						if ( cellList.Count > 0 )
						{
							Hint h = new Hint ( );
							h.Rule = Hint.HintRule.eXYWing;
							h.SubhintRequired = false;
							h.CellList1.Add ( cellList );
							h.CellList2.Add ( cell1 );
							h.CellList2.Add ( cell2 );
							h.CellList3.Add ( cell );
							h.Set = new Set ( result );
							char elem = Set.ElementToChar ( result );
							string rule = CyviRo.hintXYWing;
							rule = string.Format ( rule, elem );
							h.Explanation = rule;
							hint.AddIfNew ( h );
							rv = true;
						}
					}
				}
			}
			return rv;
		}

		// An XYZ Wing is a triple of cells - X and Z being peers of Y, but not X and Z.
		// X has ABC
		// Y has AC
		// Z has BC
		// Then we can eliminate C from cells that are peers of X, Y, and Z.
		// ==================================
		// Cells which have both B and C in its board could potentially be a ZwingB
		private bool XYZWingHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;
			CellList cellList = new CellList ( );
			for ( Cell cell = Cell.First; cell <= Cell.Last; cell++ )
			{
				Set cellBoard;
				cellBoard = game.GetBoard ( cell );
				if ( cellBoard.Size != 3 )
					continue;

				// Get peers of this cell -> get sockets
				cellList = CellList.GetListOfPeers ( cell );
				int index1;
				for ( index1 = 0; index1 < cellList.Count; index1++ )
				{
					Cell cell1 = cellList [ index1 ];
					Set cell1Board = game.GetBoard ( cell1 );
					if ( cell1Board.Size != 2 )
						continue;
					for ( int index2 = index1 + 1; index2 < cellList.Count; index2++ )
					{
						Cell cell2 = cellList [ index2 ];
						Set cell2Board = game.GetBoard ( cell2 );
						if ( cell2Board.Size != 2 )
							continue;

						// We found an XY wing - cell is in cell1, cell2 peer list, cell1, cell2 not peers
						// Now make sure they all have one common element
						if ( CellList.CellsArePeers ( cell, cell1, cell2 ) )
							continue;
						Set set1 = cellBoard * cell1Board;
						Set set2 = cellBoard * cell2Board;
						if ( set1.Size != 2 || set2.Size != 2 || set1 == set2 )
							continue;

						Set set3 = cellBoard * cell1Board * cell2Board;
						MainForm.ASSERT ( cell1Board.IsASubsetOf ( cellBoard ) );
						MainForm.ASSERT ( cell2Board.IsASubsetOf ( cellBoard ) );
						MainForm.ASSERT ( ( cellBoard - cell1Board ).Size == 1 );
						MainForm.ASSERT ( ( cellBoard - cell2Board ).Size == 1 );
						MainForm.ASSERT ( cellBoard - cell1Board != cellBoard - cell2Board );
						MainForm.ASSERT ( set3.Size == 1 );
						CellList xList = new CellList ( );
						xList.Add ( cell ); xList.Add ( cell1 ); xList.Add ( cell2 );

						CellList resultList = CellList.GetListOfPeers ( xList );
						int result = -1;
						set3.GetSingleElement ( ref result );
						// Only remove cells that are reflected in the display board
						for ( int i = resultList.Count - 1; i >= 0; i-- )
						{
							Cell c = resultList [ i ];
							if ( game.GetBoard ( c ).Contains ( result ) == false )
								resultList.RemoveAt ( i );
						}

						// Make a hint
						if ( resultList.Count > 0 )
						{
							Hint h = new Hint ( );
							h.Rule = Hint.HintRule.eXYZWing;
							h.SubhintRequired = false;
							h.CellList1.Add ( resultList );
							h.CellList2.Add ( cell1 );
							h.CellList2.Add ( cell2 );
							h.CellList3.Add ( cell );
							h.Set = new Set ( result );
							char elem = Set.ElementToChar ( result );
							string rule = CyviRo.hintXYZWing;
							rule = string.Format ( rule, elem );
							h.Explanation = rule;
							hint.AddIfNew ( h );
							rv = true;
						}
					}
				}
			}
			return rv;
		}

		// ==================================
		private bool CircularColoringHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;

			// Makes sense to blast out many hints so that we can select the one with the
			// least work
			int numHints = 0;
			List<Hint> hintList = new List<Hint> ( );
			for ( Cell cell = Cell.First; cell <= Cell.Last; cell++ )
			{
				// Find all checkable blue cells
				if ( ( game.GetAssigned ( cell ) ) )
					continue;

				// Setup a test game
				Set cellDisplayed = game.GetDisplayed ( cell );
				for ( int i = 0; i < cellDisplayed.Size; i++ )
				{
					Game testGame = new Game ( game );
					int nextChoice = 0;
					cellDisplayed.GetElement ( i, ref nextChoice );
					ArrayList cellPath = new ArrayList ( 10 );
					cellPath.Add ( cell );
					Cell conflictingCell = Cell.Null;
					if ( CircularChainRemoveElement ( nextChoice, cell, cell, ref testGame, ref cellPath, ref conflictingCell ) )
					{
						rv = true;
						numHints++;

						// Fill in the hint
						Hint h = new Hint ( );
						h.Rule = Hint.HintRule.eColoring1;
						h.SubhintRequired = false;
						h.CellList1.Add ( cell );
						for ( int j = 1; j < cellPath.Count; j++ )
						{
							if ( j % 2 == 1 )
								h.CellList2 += ( Cell ) cellPath [ j ];
							else
								h.CellList3 += ( Cell ) cellPath [ j ];
						}
						h.Set = new Set ( nextChoice );
						char elemChar = Set.ElementToChar ( nextChoice );
						int lastIndex = cellPath.Count - 1;
						Cell index = ( Cell ) cellPath [ lastIndex ];
						Cell prevIndex = ( Cell ) cellPath [ lastIndex - 1 ];
						CellList tmp = new CellList ( ); tmp.Add ( index ); tmp.Add ( prevIndex );

						bool rowsFailed = true;
						// Did we fail because we ran out of options in a row?
						if ( prevIndex.Row == index.Row )
						{
							CellList peersInRow = CellList.GetListOfPeersInRow ( tmp );
							foreach ( Cell peerCell in peersInRow )
							{
								if ( testGame.GetEffectiveNotes ( peerCell ).Contains ( nextChoice ) )
									rowsFailed = false;
							}                          
						}
						else
							rowsFailed = false;

						string rule;
						if ( rowsFailed )
						{
							h.CellList3 -= index;
							h.CellList2 += index;
							rule = "suppose blue cell is {0}.  nothing for row {1}.";
							rule = String.Format ( rule, elemChar, index.Row );
						}
						else
						{
							if ( conflictingCell == cell )
							{
								rule = CyviRo.hintColoring1;
								rule = String.Format ( rule, elemChar, index );
							}
							else
							{
								rule = CyviRo.hintColoring2;
								rule = String.Format ( rule, elemChar, index, conflictingCell );
							}
						}
						h.Explanation = rule;
						hintList.Add ( h );
					}
				}
			}

			// We should have found out how many hints we have
			if ( rv )
			{
				// Find the min length hint
				int hintIndex = -1;
				int minHintLength = 1000;
				for ( int i = 0; i < hintList.Count; i++ )
				{
					Hint h = hintList [ i ];
					int len = h.CellList1.Count + h.CellList2.Count + h.CellList3.Count;
					if ( len < minHintLength )
					{
						hintIndex = i;
						minHintLength = len;
					}
				}
				hint.AddIfNew ( hintList [ hintIndex ] );
			}
			return rv;
		}

		private bool CircularChainRemoveElement ( int element, Cell startingCell, Cell lastCell, ref Game currentGame, ref ArrayList cellPath, ref Cell conflictingCell )
		{
			CellList peers = CellList.GetListOfPeers ( lastCell );

			// Remove cells that do not have the display
			RemoveCellsWithoutNote ( currentGame, element, ref peers );
			for ( int i = 0; i < cellPath.Count; i ++ )
				peers -= ( Cell ) cellPath [ i ];
			foreach ( Cell tempCell in peers )
			{
				currentGame.RemoveFromBoard ( tempCell, element );
				cellPath.Add ( tempCell );
				if ( CircularChainSetElement ( element, startingCell, tempCell, ref currentGame, ref cellPath, ref conflictingCell ) )
					return true;
				int index = cellPath.Count;
				cellPath.RemoveAt ( index - 1 );
				currentGame.AddToBoard ( tempCell, element );
			}
			return false;
		}

		private bool CircularChainSetElement ( int element, Cell startingCell, Cell lastCell, ref Game currentGame, ref ArrayList cellPath, ref Cell conflictingCell )
		{
			CellList rowPeers = CellList.GetListOfPeersInRow ( lastCell );
			CellList colPeers = CellList.GetListOfPeersInCol ( lastCell );
			CellList blkPeers = CellList.GetListOfPeersInBlock ( lastCell );

			// Remove cells that do not have the display
			RemoveCellsWithoutNote ( currentGame, element, ref rowPeers );
			RemoveCellsWithoutNote ( currentGame, element, ref colPeers );
			RemoveCellsWithoutNote ( currentGame, element, ref blkPeers );

			CellList setPeers = new CellList ( );
			if ( rowPeers.Count == 1 )
				setPeers += rowPeers [ 0 ];
			if ( colPeers.Count == 1 )
				setPeers += colPeers [ 0 ];
			if ( blkPeers.Count == 1 )
				setPeers += blkPeers [ 0 ];

			for ( int i = 0; i < cellPath.Count; i ++ )
				setPeers -= ( Cell ) cellPath [ i ];
			foreach ( Cell tempCell in setPeers )
			{
				// If this cell were to be set, would it set a conflict for the last
				// cell? Then don't let it get set
				bool doFurther = true;
				Cell tempLastCell = ( Cell ) cellPath [ cellPath.Count - 1 ];
				for ( int j = 0; j <= cellPath.Count - 2; j++ )
				{
					if ( CellList.CellsArePeers ( ( Cell ) cellPath [ j ], tempCell, tempLastCell ) )
						doFurther = false;
				}
				cellPath.Add ( tempCell );

				// Add this cell to the path. If we've got a conflict planner, then we're done.
				// Check the red (set indices)
				for ( int i = 0; i < cellPath.Count - 2; i += 2 )
				{
					conflictingCell = ( Cell ) cellPath [ i ];
					if ( CellList.CellsArePeers ( conflictingCell, tempCell ) )
					{
						if ( cellPath.Count > 3 )
							return true;
						else
						{
							cellPath.RemoveAt ( cellPath.Count - 1 );
							return false;
						}
					}
				}
				if ( doFurther )
					if ( CircularChainRemoveElement ( element, startingCell, tempCell, ref currentGame, ref cellPath, ref conflictingCell ) )
						return true;
				cellPath.RemoveAt ( cellPath.Count - 1 );
			}
			return false;
		}

		private static void RemoveCellsWithoutNote ( Game game, int element, ref CellList cellList )
		{
			// Remove cells that do not have the display
			for ( int i = cellList.Count - 1; i >= 0; i-- )
			{
				Cell c = cellList [ i ];
				if ( !game.GetAssigned ( c ) )
                {
				    if ( game.GetEffectiveDisplayed ( c ) . Contains ( element ) )
    					continue;
                }
				cellList -= c;
			}
		}

		private bool UniqueRectangleHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;

			// Check all rows
			Cell topRight = Cell.Null;
			for ( int r1 = 0; r1 < Game.GameSize; r1++ )
			{
				// Check all columns
				for ( int c1 = 0; c1 < Game.GameSize; c1++ )
				{
					bool found = false;
					int r4, c2;
					Cell topLeft = new Cell ( r1, c1 );
					Set setLeft = game.GetBoard ( topLeft );
					if ( setLeft.Size != 2 )
						continue;

					for ( c2 = c1 + 1; c2 < Game.GameSize; c2++ )
					{
						topRight = new Cell ( r1, c2 );
						if ( game.GetBoard ( topRight ) == setLeft )
						{
							found = true;
							break;
						}
					}
					if ( found == false )
						continue;

					for ( r4 = 0; r4 < Game.GameSize; r4++ )
					{
						if ( r4 == r1 )
							continue;
						Cell lowRight = new Cell ( r4, c2 );
						Cell lowLeft = new Cell ( r4, c1 );
						Set setLowLeft = game.GetBoard ( lowLeft );
						Set setLowRight = game.GetBoard ( lowRight );
						// If we get all four corners to be the same like this, then there is nothing we can eliminate
						if ( setLowLeft == setLeft && setLowRight == setLeft )
							break;

						bool isUrNodeFlavor = ( setLowLeft == setLeft && ( setLowRight.Contains ( setLeft ) ) ) ||
											( ( setLowRight == setLeft ) && ( setLowLeft.Contains ( setLeft ) ) );
						bool blocksAreFine = ( topLeft.Block == topRight.Block ) || ( topLeft.Block == lowLeft.Block );
					
						if ( isUrNodeFlavor && blocksAreFine )
						{
							Hint h = new Hint ( );
							h.Rule = Hint.HintRule.eUniqueRectangle;
							h.SubhintRequired = false;
							if ( setLowLeft == setLeft )
							{
								h.CellList3.Add ( topLeft );
								h.CellList2.Add ( topRight );
								h.CellList2.Add ( lowLeft );
								h.CellList1.Add ( lowRight );
							}
							else
							{
								h.CellList2.Add ( topLeft );
								h.CellList3.Add ( topRight );
								h.CellList1.Add ( lowLeft );
								h.CellList2.Add ( lowRight );
							}
							h.Set = setLeft;
							string rule = CyviRo.hintUniqueRectangle;
							rule = String.Format ( rule, h.Set );
							h.Explanation = rule;
							hint.AddIfNew ( h );
							rv = true;
							break;
						}
					}
				}
			}
			return rv;
		}

		// Algorithm: Look over two lists. The master list is the list of all cells with
		// the XY combinations as keys to a hashtable. The function takes the master list
		// and find the lineage of the XY chain. It is called recursively with the parent
		// list getting smaller.
		// XY Chain is a horn shaped thing of degree four..  First cell and cell 
		// next to it make the tip of the horn.  The rest is the chain that leads somehow 
		// to a cell that is adjacent to the seed
		private bool XYChainHint ( ref Hint hint, Game game, int nRecursion )
		{
			bool rv = false;
			Hashtable xyTable = new Hashtable ( );
			CellList cList = null;
			
			// Build up a hash table where the key is the element, end result is a cell list
			// of all the cells that have this key.
			for ( Cell cell = Cell.First; cell <= Cell.Last; cell++ )
			{
				Set cellSet = game.GetBoard ( cell );
				if ( cellSet.Size != 2 )
					continue;

				// decode the element values
				int elem1 = -1, elem2 = -1;
				cellSet.GetElement ( 0, ref elem1 );
				cellSet.GetElement ( 1, ref elem2 );

				// add the 'key'
				int key = elem1 * ( Game.GameSize + 1 ) + elem2;
				cList = ( CellList ) xyTable [ key ];
				// if there is no list for this, then create the list
				if ( cList == null )
				{
					cList = new CellList ( );
					xyTable.Add ( key, cList );
				}
				cList.Add ( cell );
			}

			// Move through all the combinations
			for ( int i = 1; i <= Game.GameSize; i++ )
			{
				for ( int j = i + 1; j <= Game.GameSize; j++ )
				{
					int key = i * ( Game.GameSize + 1 ) + j;
					cList = ( CellList ) xyTable [ key ];
					if ( ( cList == null ) || ( cList.Count < 4 ) )
						continue;

					// Make list of seed cells.  The seed cell has only 2 combinations i and j
					// Eliminate i and j in the seed cell, and see if we get a chain with longer than 3
					CellList startList = MakeXYChainCellList ( game, i, j );
					if ( startList == null )
						continue;

					for ( int k = 0; k < startList.Count; k++ )
					{
						Cell strt = startList [ k ];
						// Add the seed cell onto the end of the list, otherwise we're moving in the wrong order
						CellList resultList = FindXYChain ( strt, cList, strt, 0 );
						if ( resultList == null )
							continue;
						if ( ( resultList.Count & 1) != 0 )
						{
							continue;
						}
						Hint h = new Hint ( );
						h.Rule = Hint.HintRule.eXYChain;
						h.SubhintRequired = false;
						Cell firstCell = resultList [ 0 ];
						Cell lastCell = resultList [ resultList.Count - 1 ];
						CellList lastPeers = CellList.GetListOfPeers ( firstCell, lastCell );
						h.CellList1 = startList * lastPeers;
						h.CellList2.Add ( firstCell );
						h.CellList2.Add ( lastCell );
						for ( int l = 1; l < resultList.Count - 1; l++ )
						{
							h.CellList3.Add ( resultList [ l ] );
						}
						h.Set = new Set ( i, j );
						h.Explanation = String.Format ( CyviRo.hintXYChain, h.Set );
						hint.AddIfNew ( h );
						rv = true;
						return true; // No point in pounding our brains with more redundant choices
					}
				}
			}
			return rv;
		}

		private CellList MakeXYChainCellList ( Game game, int e1, int e2 )
		{
			CellList cellList = new CellList ( );
			for ( Cell cell = Cell.First; cell <= Cell.Last; cell++ )
			{
				Set cellSet = game.GetBoard ( cell );
				if ( cellSet.Contains ( e1 ) || cellSet.Contains ( e2 ) )
				{
					if ( ( cellSet - e1 - e2 ).Size > 0 )
						cellList.Add ( cell );
				}
			}
			if ( cellList.Count > 0 )
				return cellList;
			return null;
		}

		private CellList FindXYChain ( Cell cellStart, CellList xyCells, Cell cellEnd, int nChainLength )
		{
			if ( ( nChainLength >= 4 ) && ( ( nChainLength & 1 ) == 0 ) && CellList.CellsArePeers ( cellStart, cellEnd ) )
			{
				CellList rv = new CellList ( );
				rv.Add ( cellStart );
				return rv;
			}
			if ( xyCells.Count == 0 )
				return null;
			for ( int i = 0; i < xyCells.Count; i++ )
			{
				Cell cellCheck = xyCells [ i ];
				if ( CellList.CellsArePeers ( cellStart, cellCheck ) )
				{
					CellList remainingCells = new CellList ( xyCells );
					remainingCells.RemoveAt ( i );
					CellList rv = this.FindXYChain ( cellCheck, remainingCells, cellEnd, nChainLength + 1 );
					if ( rv != null )
					{
						if ( nChainLength != 0 )
							rv.Add ( cellStart );
						return rv;
					}
				}
			}
			return null;
		}

		// When there is a box that can only have an element in 1 cell. all displays in that box and ONLY that box can be eliminated
		private bool FindSoleElementsInRow(
			Game game,
			int row,
			ref CellList cellList,
			ref List<int> elementList )
		{
			bool rv = false;
			cellList.Clear ( );
			elementList.Clear ( );
			for ( int i = 0; i < Game.GameSize; i++ )
			{
				Cell cell = new Cell ( row, i );
				if ( game.GetAssigned ( cell ) )
					continue;

				Set checkSet = new Set ( game.GetBoard ( cell ) );
				for ( int j = 0; j < Game.GameSize; j++ )
				{
					if ( j == i )
						continue;
					checkSet -= game.GetBoard ( row, j );
				}
				if ( checkSet.IsSingle )
				{
					cellList.Add ( cell );
					int newElem = -1;
					checkSet.GetSingleElement ( ref newElem );
					elementList.Add ( newElem );
					rv = true;
				}
			}
			return rv;
		}


		// When there is a box that can only have an element in 1 cell. all displays in that box and ONLY that box can be eliminated
		private bool FindSoleElementsInCol(
			Game game,
			int col,
			ref CellList cellList,
			ref List<int> elementList )
		{
			bool rv = false;
			cellList.Clear ( );
			elementList.Clear ( );
			for ( int i = 0; i < Game.GameSize; i++ )
			{
				Cell cell = new Cell ( i, col );
				if ( game.GetAssigned ( cell ) )
					continue;

				Set checkSet = new Set ( game.GetBoard ( cell ) );
				for ( int j = 0; j < Game.GameSize; j++ )
				{
					if ( j == i )
						continue;
					checkSet -= game.GetBoard ( j, col );
				}
				if ( checkSet.IsSingle )
				{
					cellList.Add ( cell );
					int newElem = -1;
					checkSet.GetSingleElement ( ref newElem );
					elementList.Add ( newElem );
					rv = true;
				}
			}
			return rv;
		}


		// When there is a box that can only have an element in 1 cell. all displays in that box and ONLY that box can be eliminated
		private bool FindSoleElementsInBlock(
			Game game,
			int block,
			ref CellList cellList,
			ref List<int> elementList )
		{
			bool rv = false;
			cellList.Clear ( );
			elementList.Clear ( );
			for ( int i = 0; i < Game.GameSize; i++ )
			{
				BICell checkBicell = new BICell ( block, i );
				if ( game.GetAssigned ( checkBicell.Cell ) )
					continue;

				Set checkSet = new Set ( game.GetBoard ( checkBicell.Cell ) );
				for ( int j = 0; j < Game.GameSize; j++ )
				{
					if ( j == i )
						continue;
					BICell otherBicell = new BICell ( block, j );
					checkSet -= game.GetBoard ( otherBicell.Cell );
				}
				if ( checkSet.IsSingle )
				{
					cellList.Add ( checkBicell.Cell );
					int newElem = -1;
					checkSet.GetSingleElement ( ref newElem );
					elementList.Add ( newElem );
					rv = true;
				}
			}
			return rv;
		}

		// Are we asking for a row hint at this index?
		private bool DoRowHint ( int r )
		{
			return m_RowHintSet.Contains ( r );
		}

		// Are we asking for a column hint at this index?
		private bool DoColHint ( int c )
		{
			return m_ColHintSet.Contains ( c );
		}

		// Are we asking for a block hint at this index?
		private bool DoBlockHint ( int b )
		{
			return m_BlockHintSet.Contains ( b );
		}

		private bool DoRowHint ( BICell bicell )
		{
			return DoRowHint ( bicell.Row );
		}

		private bool DoColHint ( BICell bicell )
		{
			return DoColHint ( bicell.Col );
		}

		private bool DoBlockHint ( Cell cell )
		{
			return DoBlockHint ( cell.Block );
		}

		private bool DoCellHint ( Cell cell )
		{
			return DoRowHint ( cell.Row ) || DoColHint ( cell.Col ) || DoBlockHint ( cell.Block );
		}

		private bool DoCellHint ( BICell bicell )
		{
			return DoRowHint ( bicell.Row ) || DoColHint ( bicell.Col ) || DoBlockHint ( bicell.Block );
		}

		private void SetRowHints ( Set rSet )
		{
			m_RowHintSet = rSet;
		}

		private void SetColHints ( Set cSet )
		{
			m_ColHintSet = cSet;
		}

		private void SetBlockHints ( Set bSet )
		{
			m_BlockHintSet = bSet;
		}

		private void SetRowHints ( int r )
		{
			m_RowHintSet = new Set ( r );
		}

		private void SetColHints ( int c )
		{
			m_ColHintSet = new Set ( c );
		}

		private void SetBlockHints ( int b )
		{
			m_BlockHintSet = new Set ( b );
		}
	}
}
