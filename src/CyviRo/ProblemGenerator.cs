using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using Utilities;

namespace CyviRo
{
    public class ProblemGenerator
    {
        #region Attributes
        internal int[,] completeGrid;
        internal int[,] problemGrid;
        #endregion

        #region Constructor
        public ProblemGenerator()
        {
            problemGrid = new int[Game.GameSize, Game.GameSize];
            completeGrid = new int[Game.GameSize, Game.GameSize];
        }
        #endregion

        #region Problem generation methods
        /// <summary>
        /// creates a complete random sudoku grid
        /// </summary>
        private bool creatCompleteGrid()
        {
            // clears the two-dimensional arrays
            for (int r = 0; r < Game.GameSize; ++r)
            {
                for (int c = 0; c < Game.GameSize; ++c)
                {
                    problemGrid[r, c] = 0;
                    completeGrid[r, c] = 0;
                }
            }

            ArrayList row = new ArrayList(Game.GameSize);
            ArrayList col = new ArrayList(Game.GameSize);
            Random rand = new Random();

            for (int iValue = 1; iValue <= Game.GameSize; ++iValue)
            {
                int k = 0;
                col.Clear();

                for (int r = 0; r < Game.GameSize; ++r)
                {
                    int mapRow;
                    int halfSize = (Game.GameSize - 1) / 2;

                    if (r <= halfSize)
                        mapRow = r * 2; // gives even numbers
                    else
                        mapRow = 2 * (r - halfSize) - 1; // gives odd numbers

                    ++k;

                    // limits the number of loops a little that requires the reset of the whole board
                    if (k == 150)
                    {
                        return false;
                    }

                    row.Clear();

                    for (int k2 = 0; k2 < Game.GameSize; ++k2)
                        row.Add(k2);

                    int c = 0; // column we want to eliminate
                    bool loopAgain = true;
                    while (loopAgain)
                    {
                        loopAgain = false;
                        if (row.Count == 0)
                        // no more columns to choose from (exhausted all the columns)
                        {
                            // clear previously created arrays to reset the board
                            for (int q = 0; q < col.Count; q++)
                            {
                                System.Drawing.Point pt = (System.Drawing.Point)col[q];
                                completeGrid[pt.X, pt.Y] = 0;
                            }
                            r = -1;
                            loopAgain = true;
                            break;
                        }

                        int randomRow = rand.Next(0, row.Count);
                        // randomly selects one column from those that remained after screening 
                        c = (int)row[randomRow];                        
                        // check if cell is already occupied
                        if (completeGrid[mapRow, c] != 0)
                        {
                            row.Remove(c);
                            loopAgain = true;
                        }
                        else
                        {
                            // check if cell corresponds to a column where already there is the same value
                            for (int i = 0; i < Game.GameSize; ++i)
                            {
                                if (completeGrid[i, c] == iValue)
                                {
                                    row.Remove(c);
                                    loopAgain = true;
                                    break;
                                }
                            }

                            if (!loopAgain)
                            {
                                int x = mapRow / Game.GameOrder;
                                int y = c / Game.GameOrder;
                                // check if cell corresponds to a block where already there is the same value
                                for (int m = x * Game.GameOrder; m < (x + 1) * Game.GameOrder; ++m)
                                {
                                    for (int l = y * Game.GameOrder; l < (y + 1) * Game.GameOrder; ++l)
                                    {
                                        if (completeGrid[m, l] == iValue)
                                        {
                                            row.Remove(c);
                                            loopAgain = true;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (!loopAgain)
                    {
                        // if execution gets here then the cell is open to have value iValue assigned
                        completeGrid[mapRow, c] = iValue;
                        col.Add(new System.Drawing.Point(mapRow, c));

                        // copying into problemGrid
                        problemGrid[mapRow, c] = completeGrid[mapRow, c];
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns a problem that has a unique solution.
        /// </summary>
        private Game creatProblemGrid()
        {
            Random rand = new Random();

            // an index that is used to limit the number of numbers eliminated from the complete problem grid
            // 51 numbers should be the limit for any sudoku so it terminates early in those cases; this helps performance greatly
            int nElimin = 0;

            List<System.Drawing.Point> problemGridCellsOpenForProposingProblem = new List<System.Drawing.Point>();

            for (int rr = 0; rr < Game.GameSize; rr++)
            {
                for (int k = 0; k < Game.GameSize; k++)
                {
                    problemGridCellsOpenForProposingProblem.Add(new System.Drawing.Point(rr, k));
                }
            }

            Game generatedGame = new Game();

            // start with the complete problem
            for (Cell cell = Cell.First; cell <= Cell.Last; cell++)
            {
                generatedGame.SetBoard(cell, problemGrid[cell.Row, cell.Col]);
                generatedGame.SetAssigned(cell, true);
                generatedGame.SetGame(cell, true);
            }
            while (true)
            {
                if (problemGridCellsOpenForProposingProblem.Count == 0)
                    return null;

                int random = rand.Next(0, problemGridCellsOpenForProposingProblem.Count);

                System.Drawing.Point randomPoint = problemGridCellsOpenForProposingProblem[random];
                int rRow = randomPoint.X;
                int cCol = randomPoint.Y;
                

                Cell currentCell = new Cell(rRow, cCol);
                generatedGame.SetAssigned(currentCell, false);
                generatedGame.SetGame(currentCell, false);
                int oldCellValue = 0;

                generatedGame.GetBoard(currentCell).GetSingleElement(ref oldCellValue);
                generatedGame.SetBoard(currentCell, Set.UniverseSet);

                generatedGame.UpdateBoard();
                nElimin++;

                ArrayList resolutions = MainForm.MAINFORM.SolveGame(generatedGame, true);

                if (resolutions.Count > 1) //generates a sudoku with more than one solution
                {
                    generatedGame.SetAssigned(currentCell, true);
                    generatedGame.SetGame(currentCell, true);

                    generatedGame.SetBoard(currentCell, oldCellValue);
                    nElimin--;
                    generatedGame.UpdateBoard();
                    MainForm.MAINFORM.SolveGame(generatedGame, true);
                    return generatedGame;
                } 
                else if (resolutions.Count == 1 && nElimin >= 51)
                {
                    return generatedGame;
                }
                else if (resolutions.Count == 0) //generates a sudoku with no solution
                {
                    generatedGame.SetAssigned(currentCell, true);
                    generatedGame.SetGame(currentCell, true);
                    generatedGame.SetBoard(currentCell, oldCellValue);
                    nElimin--;
                }

                problemGridCellsOpenForProposingProblem.RemoveAt(random);
            }
        }

        public Game GenerateProblem()
        {
            System.Diagnostics.Stopwatch creationTime = System.Diagnostics.Stopwatch.StartNew();
            int looper = 0;
            while (creatCompleteGrid() == false)
            {
                looper++;
                GC.Collect();
            }
            
            creationTime.Stop();
            TimeSpan ts = creationTime.Elapsed;
            System.Windows.Forms.MessageBox.Show(String.Format("Creation time = {0}; loops = {1}", ts, looper));
            creationTime.Reset();
            creationTime.Start();

            looper = 0;
            Game generatedGame;
            while ((generatedGame = creatProblemGrid()) == null)
            {
                looper++;
                problemGrid = (int[,])completeGrid.Clone();
            }
            creationTime.Stop();

            ts = creationTime.Elapsed;
            System.Windows.Forms.MessageBox.Show(String.Format("Problem time = {0}; loops = {1}", ts, looper));
            return generatedGame;
        }

        #endregion
    }
    

}
