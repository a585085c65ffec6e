/*
 * Holds the state of one puzzle game on a GameSize-by-GameSize grid, and handles moves, candidate
 * elimination, undo and redo, and binary save and load. The grid size comes from the static
 * GameOrder, which runs from 2 to 4 and gives 4, 9 or 16 cells per side. Per-cell data lives in
 * parallel matrices: candidate sets in m_board, computer and user notes, a solution, and flags for
 * assigned, solved and game cells. UpdateBoard recomputes the candidates of unassigned cells from
 * their assigned peers and is rerun after moves, undo and redo. Loading starts with ReadGameOrder,
 * which sets the static read version and order that Read, ReadGame and ReadStats then branch on,
 * while notes mode, colouring and the current cell are exchanged with the static MainForm.
 */
using System;
using System.IO;
using Utilities;
using Set = Utilities.Set;

namespace CyviRo
{
    public class Game
    {
        /// <summary>
        /// Set.UniverseSize is assigned before any set is built, so the universe holds elements 0
        /// to GameSize, and SetOfAllElements then drops element 0. With order 3 the size is 10, and
        /// EraseBoard leaves every cell as {1..9}.
        /// </summary>
        public Game()
        {
            Set.UniverseSize = GameSize + 1;
            m_ActionList = new ActionList();
            Initialize(Set.EmptySet);
            EraseBoard(false);
            GameComplete = false;
        }

        /// <summary>
        /// Deep-copies the seven per-cell matrices and the complete and changed flags. The original
        /// board, stats and time keep their field defaults, and the copy gets a new ActionList
        /// instead of sharing this game's undo history.
        /// </summary>
        public Game(Game b)
        {
            m_board = new SetMatrix(b.m_board);
            m_notes = new SetMatrix(b.m_notes);
            m_userNotes = new SetMatrix(b.m_userNotes);
            m_solution = new SetMatrix(b.m_solution);
            m_bAssigned = new BoolMatrix(b.m_bAssigned);
            m_bSolved = new BoolMatrix(b.m_bSolved);
            m_bGame = new BoolMatrix(b.m_bGame);

            GameComplete = b.GameComplete;
            m_Changed = b.m_Changed;

            m_ActionList = new ActionList();
        }

        public enum GameStatus { eInvalid, eValid, eComplete, eConflict };
        public enum eStatusMessageType { INITIAL_HELP = 2 };

        /// <summary>
        /// WriteGame stamps this version on every save. ReadGameOrder rejects files whose version
        /// is above it, and the read paths compare the loaded version against thresholds up to this
        /// number.
        /// </summary>
        public static readonly int m_nWriteFileVersion = 28;

        /// <summary>
        /// Shared by every Game instance; GameSize, GameCells and Digits all derive from it.
        /// </summary>
        private static int m_nGameOrder = 3;

        public static int GameOrder
        {
            get => m_nGameOrder;
            // Values outside 2..4 trigger an assertion and fall back to 3. The highlight buttons
            // are rebuilt on every assignment, so setting the order needs MainForm.MAINFORM to
            // exist.
            set
            {
                if (value >= 2 && value <= 4)
                {
                    m_nGameOrder = value;
                }
                else
                {
                    MainForm.ASSERT(false);
                    m_nGameOrder = 3;
                }
                MainForm.MAINFORM.SetupHighlightButtons(m_nGameOrder);
            }
        }

        /// <summary>
        /// Side length of the grid and the largest element: order 3 gives 9 and order 4 gives 16.
        /// </summary>
        public static int GameSize => GameOrder * GameOrder;

        /// <summary>
        /// Total cell count, for example 81 for order 3 and 256 for order 4.
        /// </summary>
        public static int GameCells => GameSize * GameSize;

        /// <summary>
        /// Index 1 is used because index 0 stands for element 0, which SetOfAllElements excludes.
        /// Order 3 gives '1' and order 4 gives 'A'.
        /// </summary>
        public static char FirstDigit()
        {
            return Digits()[1];
        }

        public static string Digits()
        {
            return Digits(GameOrder);
        }

        /// <summary>
        /// Character i of the returned string is the symbol for element i, so each string has
        /// GameSize + 1 characters: 5, 10 and 17 for orders 2, 3 and 4. Unsupported orders assert
        /// and fall back to the order-3 string.
        /// </summary>
        public static string Digits(int gameOrder)
        {
            switch (gameOrder)
            {
                case 2:
                    return "01234";
                case 3:
                    return "0123456789";
                case 4:
                    return "0ABCDEFGHIJKLMNOP";
                default:
                    MainForm.ASSERT(false);
                    return "0123456789";
            }
        }

        /// <summary>
        /// Marker that Write puts before the board block and that Read checks for files of version
        /// 3 or later; a mismatch throws.
        /// </summary>
        const int m_BoardKey = 10388;
        /// <summary>
        /// Marker written after the version in the game header and checked by ReadGameOrder.
        /// </summary>
        const int m_GameKey = 50491;

        /// <summary>
        /// Candidate set per cell. ValidateBoard, UpdateBoard and GetNumberCount read an assigned
        /// cell's value through GetSingleElement, so they expect that cell to hold one element.
        /// </summary>
        private SetMatrix m_board;
        /// <summary>
        /// Notes for the computer notes mode; GetDisplayed and IsSingle intersect them with the
        /// board.
        /// </summary>
        private SetMatrix m_notes;
        /// <summary>
        /// Notes used while MainForm.UserAddsNotes is set; ToggleNote, GetEffectiveNotes and
        /// NotesMatrix choose between this and m_notes by that flag.
        /// </summary>
        private SetMatrix m_userNotes;
        /// <summary>
        /// One element per cell, read by GetSolution and the single-argument SolveCell.
        /// </summary>
        private SetMatrix m_solution;
        /// <summary>
        /// Cells holding a placed element. Only these count as peers in ValidateCell and
        /// UpdateBoard, and UpdateGameComplete needs every cell to be set here.
        /// </summary>
        private BoolMatrix m_bAssigned;
        /// <summary>
        /// Set by both SolveCell overloads for cells filled from a solution.
        /// </summary>
        private BoolMatrix m_bSolved;
        /// <summary>
        /// Undo and redo skip cells marked here. Restart sets the flag for single-element cells and
        /// SolveCell sets it for solved cells.
        /// </summary>
        private BoolMatrix m_bGame;

        public SetMatrix OriginalBoard
        {
            get => m_originalBoard;
            set => m_originalBoard = value;
        }
        /// <summary>
        /// Snapshots the current board, including the candidate sets of unassigned cells, whereas
        /// SetRestartCopy resets those cells to all elements.
        /// </summary>
        public void SetOriginalBoard()
        {
            m_originalBoard = new SetMatrix(m_board);
        }

        /// <summary>
        /// The board that Restart copies back. It is filled by SetOriginalBoard, SetRestartCopy, or
        /// Read for files of version 25 and later.
        /// </summary>
        SetMatrix m_originalBoard = new SetMatrix();
        bool m_bGameComplete;

        /// <summary>
        /// Version of the file being loaded, set by ReadGameOrder and shared by all instances
        /// through FileReadVersion. A load needs it set before Read or ReadGame branch on it.
        /// </summary>
        public static int m_nReadFileVersion;

        System.TimeSpan m_Time = new TimeSpan(0, 0, 0);

        /// <summary>
        /// Cleared by EraseBoard, by ReadGame, and by WriteGame when bUserSave is true.
        /// </summary>
        bool m_Changed;

        private bool m_bUserHasAddedAllNotes;

        public bool UserHasAddedAllNotes
        {
            get => m_bUserHasAddedAllNotes;
            set => m_bUserHasAddedAllNotes = value;
        }
        // Actions
        private ActionList m_ActionList;

        // Stats
        int m_nMoves;
        int m_nHints;
        int m_nExplanations;
        int m_nHighlights;
        int m_nRestarts;
        int m_nSolves;
        private int m_nScore;

        /// <summary>
        /// Builds fresh matrices filled with set; user notes use the SetMatrix default, and every
        /// flag starts false. The constructor passes the empty set, and EraseBoard then fills the
        /// board and notes with all elements.
        /// </summary>
        private void Initialize(Set set)
        {
            m_board = new SetMatrix(set);
            m_notes = new SetMatrix(set);
            m_userNotes = new SetMatrix();
            m_solution = new SetMatrix(set);
            m_bAssigned = new BoolMatrix(false);
            m_bSolved = new BoolMatrix(false);
            m_bGame = new BoolMatrix(false);
        }

        /// <summary>
        /// Turns every cell into an unassigned cell with all elements as candidates and notes, no
        /// user notes and no flags. It then erases the action lists and zeroes stats and time.
        /// Restarts becomes 0 only when bClearRestarts is true, and 1 otherwise.
        /// </summary>
        public void EraseBoard(bool bClearRestarts)
        {
            for (Cell c = Cell.First; c <= Cell.Last; ++c)
            {
                SetBoard(c, SetOfAllElements());
                SetNotes(c, SetOfAllElements());
                SetUserNotes(c, Set.EmptySet);
                SetAssigned(c, false);
                SetSolved(c, false);
                SetGame(c, false);
            }
            m_ActionList.EraseLists();
            Moves = Hints = Explanations
                = Highlights = Solves = 0;

            if (bClearRestarts)
                Restarts = 0;
            else
                Restarts = 1;

            Time = TimeSpan.Zero;
            Changed = false;
        }


        public bool GameComplete
        {
            get => m_bGameComplete;
            set => m_bGameComplete = value;
        }

        /// <summary>
        /// Complete means every cell is assigned; conflicts are not checked here. The loop returns
        /// at the first unassigned cell, leaving the flag false.
        /// </summary>
        public void UpdateGameComplete()
        {
            GameComplete = true;
            for (Cell c = Cell.First; c <= Cell.Last; ++c)
            {
                if (!GetAssigned(c))
                {
                    GameComplete = false;
                    return;
                }
            }
        }

        /// <summary>
        /// The copy constructor makes deep copies, and the initializer then replaces each of the
        /// seven per-cell matrices with that matrix's Transpose result. Stats and flags such as
        /// GameComplete carry over unchanged.
        /// </summary>
        public Game Transpose()
        {
            Game b = new Game(this)
            {
                m_board = m_board.Transpose(),
                m_notes = m_notes.Transpose(),
                m_userNotes = m_userNotes.Transpose(),
                m_solution = m_solution.Transpose(),
                m_bAssigned = m_bAssigned.Transpose(),
                m_bSolved = m_bSolved.Transpose(),
                m_bGame = m_bGame.Transpose()
            };
            return b;
        }



        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            Game b = obj as Game;
            if (b == null)
                return false;

            return Equals(b);
        }

        /// <summary>
        /// Compares the seven per-cell matrices; original board, stats, time and action lists are
        /// ignored. Once one comparison fails, &amp;&amp; skips the rest.
        /// </summary>
        public bool Equals(Game b)
        {
            bool bEqual = true;

            if (b == null)
                bEqual = false;
            else
            {
                bEqual = bEqual && m_board.Equals(b.m_board);
                bEqual = bEqual && m_notes.Equals(b.m_notes);
                bEqual = bEqual && m_userNotes.Equals(b.m_userNotes);
                bEqual = bEqual && m_solution.Equals(b.m_solution);
                bEqual = bEqual && m_bAssigned.Equals(b.m_bAssigned);
                bEqual = bEqual && m_bSolved.Equals(b.m_bSolved);
                bEqual = bEqual && m_bGame.Equals(b.m_bGame);
            }
            return bEqual;
        }

        /// <summary>
        /// Combines a subset of the matrices that Equals compares, so equal games always hash
        /// equally. User notes and solution are left out of the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return 0
                ^ m_board.GetHashCode()
                ^ m_notes.GetHashCode()
                ^ m_bAssigned.GetHashCode()
                ^ m_bSolved.GetHashCode()
                ^ m_bGame.GetHashCode();
        }


        /// <summary>
        /// Removes set from the candidates of every cell in row, assigned cells included.
        /// </summary>
        public void RemoveFromRow(int row, Set set)
        {
            for (int col = 0; col < GameSize; ++col)
            {
                Cell u = new Cell(row, col);
                RemoveFromBoard(u, set);
            }
        }


        public void RemoveFromCol(int col, Set set)
        {
            for (int row = 0; row < GameSize; ++row)
            {
                Cell u = new Cell(row, col);
                RemoveFromBoard(u, set);
            }
        }

        /// <summary>
        /// Visits the GameSize cells of block by element index, turning each block and element pair
        /// into a cell through BICell.
        /// </summary>
        public void RemoveFromBlock(int block, Set set)
        {
            for (int elem = 0; elem < GameSize; ++elem)
            {
                BICell u = new BICell(block, elem);
                RemoveFromBoard(u.Cell, set);
            }
        }


        /// <summary>
        /// Reads the board block in the layout chosen by the static FileReadVersion, so
        /// ReadGameOrder must run first. Each field is read only from the version that added it:
        /// notes from 8, solution from 16, user notes from 18, original board from 25, and the
        /// all-notes flag from 26. A key mismatch throws; otherwise the method returns true.
        /// </summary>
        public bool Read(BinaryReader reader)
        {
            if (FileReadVersion >= 3)
            {
                int key = reader.ReadInt32();
                if (key != m_BoardKey)
                    throw new Exception();
            }
            if (FileReadVersion >= 6)
            {
                m_board.Read(reader);
                if (FileReadVersion >= 8)
                    m_notes.Read(reader);
                // User notes come before the solution in the stream, even though they were added
                // in a later version, because that is the order Write uses.
                if (FileReadVersion >= 18)
                    m_userNotes.Read(reader);
                if (FileReadVersion >= 16)
                    m_solution.Read(reader);
                m_bAssigned.Read(reader);
                if (FileReadVersion >= 15)
                    m_bSolved.Read(reader);
                m_bGame.Read(reader);
                if (FileReadVersion >= 25)
                    m_originalBoard.Read(reader);
                if (FileReadVersion >= 26)
                    UserHasAddedAllNotes = reader.ReadBoolean();
                else
                    UserHasAddedAllNotes = false;
            }
            else
            {
                // old format
                for (Cell c = Cell.First; c <= Cell.Last; ++c)
                {
                    // Files before version 6 store each cell's set followed by its assigned flag,
                    // cell by cell. Notes, solution and the other flags keep whatever the matrices
                    // already held.
                    Set set = default(Set);
                    set.Read(reader);
                    m_board[c] = set;
                    bool b = reader.ReadBoolean();
                    m_bAssigned[c] = b;
                }
            }

            return true;
        }

        /// <summary>
        /// Always writes the newest layout, in the same order as Read's version-26 path. The header
        /// and stats are written separately by WriteGame.
        /// </summary>
        public bool Write(BinaryWriter writer)
        {
            writer.Write(m_BoardKey);
            m_board.Write(writer);
            m_notes.Write(writer);
            m_userNotes.Write(writer);
            m_solution.Write(writer);
            m_bAssigned.Write(writer);
            m_bSolved.Write(writer);
            m_bGame.Write(writer);
            m_originalBoard.Write(writer);
            writer.Write(UserHasAddedAllNotes);
            return true;
        }


        public Set GetBoard(Cell cell)
        {
            return m_board[cell];
        }

        public Set GetBoard(BICell bicell)
        {
            return m_board[bicell.Cell];
        }

        public Set GetBoard(int row, int col)
        {
            return m_board[row, col];
        }

        public void SetBoard(Cell cell, Set set)
        {
            m_board[cell] = set;
        }

        public void SetBoard(Cell cell, int element)
        {
            Set set = new Set(element);
            SetBoard(cell, set);
        }

        public void AddToBoard(Cell cell, Set set)
        {
            SetBoard(cell, GetBoard(cell) + set);
        }

        public void AddToBoard(Cell cell, int element)
        {
            SetBoard(cell, GetBoard(cell) + element);
        }

        public void RemoveFromBoard(Cell cell, Set set)
        {
            SetBoard(cell, GetBoard(cell) - set);
        }

        public void RemoveFromBoard(Cell cell, int element)
        {
            SetBoard(cell, GetBoard(cell) - element);
        }

        /// <summary>
        /// ^ with an element flips its membership: {2,5} becomes {2} for 5 and {2,5,7} for 7.
        /// </summary>
        public void ToggleInBoard(Cell cell, int element)
        {
            SetBoard(cell, GetBoard(cell) ^ element);
        }

        /// <summary>
        /// Restart treats every single-element cell of this snapshot as assigned and as a game
        /// cell, so the snapshot decides which cells come back after a restart.
        /// </summary>
        public void SetRestartCopy()
        {
            m_originalBoard = new SetMatrix(m_board);
            // Only the givens are kept: an empty cell restarts with every digit possible.
            for (Cell c = Cell.First; c <= Cell.Last; ++c)
            {
                if (!m_bAssigned[c])
                    m_originalBoard[c] = SetOfAllElements();
            }
        }

        /// <summary>
        /// Rebuilds the board from the snapshot and derives the assigned flags from it:
        /// single-element cells become assigned game cells, and every other cell becomes
        /// unassigned. Notes, user notes, solved flags and the game flags of other cells are left
        /// as they were, and candidates are not recomputed here.
        /// </summary>
        public void Restart()
        {
            m_board = new SetMatrix(m_originalBoard);

            for (Cell c = Cell.First; c <= Cell.Last; ++c)
            {
                if (m_board[c].IsSingle)
                {
                    m_bAssigned[c] = true;
                    m_bGame[c] = true;
                }
                else
                    m_bAssigned[c] = false;
            }
        }

        /// <summary>
        /// elem starts at 0 and then holds whatever GetSingleElement stores from the cell's
        /// solution set.
        /// </summary>
        public int GetSolution(Cell cell)
        {
            int elem = 0;
            m_solution[cell].GetSingleElement(ref elem);
            return elem;
        }

        public void SetSolution(Cell cell, int element)
        {
            Set elemSet = new Set(element);
            m_solution[cell] = elemSet;
        }

        /// <summary>
        /// The solution board is a flat row-major array: with order 3, cell (2, 4) is at 2 * 9 + 4
        /// = 22. The cell is rewritten and flagged only when it is unassigned or holds a different
        /// set, and peers' candidates are not updated here.
        /// </summary>
        public void SolveCell(Cell cell, Solution solution)
        {
            int[] board = solution.m_board;
            int cellOffset = cell.Row * GameSize + cell.Col;
            Set set = new Set(board[cellOffset]);
            if (!m_bAssigned[cell] || m_board[cell] != set)
            {
                m_board[cell] = set;
                m_bGame[cell] = true;
                m_bSolved[cell] = true;
                m_bAssigned[cell] = true;
            }
        }

        /// <summary>
        /// Works like the other overload but takes the element from m_solution, and its result
        /// reports whether the cell changed.
        /// </summary>
        public bool SolveCell(Cell cell)
        {
            int elem = 0;
            m_solution[cell].GetSingleElement(ref elem);
            if (!m_bAssigned[cell] || m_board[cell] != elem)
            {
                m_board[cell] = new Set(elem);
                m_bGame[cell] = true;
                m_bSolved[cell] = true;
                m_bAssigned[cell] = true;
                return true;
            }
            return false;
        }
        public void RemoveFromRow(int row, int element)
        {
            Set set = new Set(element);
            RemoveFromRow(row, set);
        }

        public void RemoveFromCol(int col, int element)
        {
            Set set = new Set(element);
            RemoveFromCol(col, set);
        }

        public void RemoveFromBlock(int block, int element)
        {
            Set set = new Set(element);
            RemoveFromBlock(block, set);
        }
        
        public Set GetNotes(Cell cell)
        {
            return m_notes[cell];
        }

        public Set GetNotes(int row, int col)
        {
            return m_notes[row, col];
        }


        public void SetNotes(Cell cell, Set set)
        {
            m_notes[cell] = set;
        }

        public bool GetAssigned(Cell cell)
        {
            return m_bAssigned[cell];
        }

        public void SetAssigned(Cell cell, bool b)
        {
            m_bAssigned[cell] = b;
        }

        public Set GetUserNotes(Cell cell)
        {
            return m_userNotes[cell];
        }

        public void SetUserNotes(Cell cell, Set set)
        {
            m_userNotes[cell] = set;
        }

        /// <summary>
        /// Chooses user or computer notes by the global MainForm.UserAddsNotes mode, the same way
        /// ToggleNote and NotesMatrix do.
        /// </summary>
        public Set GetEffectiveNotes(Cell cell)
        {
            if (MainForm.UserAddsNotes)
                return GetUserNotes(cell);
            else
                return GetNotes(cell);
        }

        public bool GetSolved(Cell cell)
        {
            return m_bSolved[cell];
        }

        public void SetSolved(Cell cell, bool b)
        {
            m_bSolved[cell] = b;
        }

        public bool GetGame(Cell cell)
        {
            return m_bGame[cell];
        }

        public void SetGame(Cell cell, bool b)
        {
            m_bGame[cell] = b;
        }

        /// <summary>
        /// Intersects cell by cell: a cell holding {1,3,5} intersected with {3,5,7} keeps {3,5}.
        /// </summary>
        public void IntersectBoard(SetMatrix b)
        {
            for (Cell c = Cell.First; c <= Cell.Last; ++c)
            {
                m_board[c] = m_board[c] * b[c];
            }
        }

        /// <summary>
        /// After this call, the board and user notes are the same matrix object, so a change
        /// through one shows in the other.
        /// </summary>
        public void SetBoardToUserNotes()
        {
            m_board = m_userNotes;
        }

        /// <summary>
        /// Appends to cellList each assigned peer that already holds element, and returns false if
        /// there is any. The first loop covers peers sharing the row or column, and the block loop
        /// skips those cells, so each peer is added at most once. cellList is not cleared first.
        /// </summary>
        public bool ValidateCell(Cell cell, int element, ref CellList cellList)
        {
            MainForm.ASSERT(cell.IsValid);
            bool b = true;
            for (int i = 0; i < GameSize; ++i)
            {
                if (i != cell.Row)
                {
                    Cell u = new Cell(i, cell.Col);
                    if (GetAssigned(u) && GetBoard(u) == element)
                    {
                        b = false;
                        cellList.Add(u);
                    }
                }
                if (i != cell.Col)
                {
                    Cell u = new Cell(cell.Row, i);
                    if (GetAssigned(u) && GetBoard(u) == element)
                    {
                        b = false;
                        cellList.Add(u);
                    }
                }
            }

            // Top-left corner of the cell's block: with order 3, cell (4, 7) gives rowStart 3 and
            // colStart 6.
            int rowStart = cell.Row / GameOrder * GameOrder;
            int colStart = cell.Col / GameOrder * GameOrder;
            for (int rr = rowStart; rr < rowStart + GameOrder; ++rr)
            {
                for (int cc = colStart; cc < colStart + GameOrder; ++cc)
                {
                    if (rr != cell.Row && cc != cell.Col)
                    {
                        Cell u = new Cell(rr, cc);
                        if (GetAssigned(u) && GetBoard(u) == element)
                        {
                            b = false;
                            cellList.Add(u);
                        }
                    }
                }
            }
            return b;
        }

        /// <summary>
        /// True when no assigned cell clashes with an assigned peer. After the first clash,
        /// &amp;&amp; skips further ValidateCell calls, and each cell list is discarded.
        /// </summary>
        public bool ValidateBoard()
        {
            bool b = true;
            for (Cell c = Cell.First; c <= Cell.Last; ++c)
            {
                if (GetAssigned(c))
                {
                    int elem = 0;
                    GetBoard(c).GetSingleElement(ref elem);
                    CellList cellList = new CellList();
                    b = b && ValidateCell(c, elem, ref cellList);
                }
            }
            return b;
        }

        public GameStatus UpdateBoard()
        {
            CellList cellList = new CellList();
            return UpdateBoard(ref cellList);
        }

        /// <summary>
        /// Recomputes the candidates of unassigned cells from scratch: each is reset to all
        /// elements, then the values of assigned cells in its row, column and block are removed.
        /// Status is eComplete when every cell is assigned and eValid otherwise, and becomes
        /// eInvalid if any cell ends with no candidates. cellList is cleared and then receives
        /// those empty cells.
        /// </summary>
        public GameStatus UpdateBoard(ref CellList cellList)
        {
            int elem = 0;
            bool b;
            GameStatus status = GameStatus.eComplete;

            cellList.Clear();

            for (Cell c = Cell.First; c <= Cell.Last; ++c)
            {
                if (!GetAssigned(c))
                {
                    status = GameStatus.eValid;
                    SetBoard(c, SetOfAllElements());
                }
            }

            // Repeats until a pass removes nothing. Only unassigned cells change inside the loop,
            // so the loop ends after at most two passes. For example, with order 3 an unassigned
            // cell whose row holds an assigned 5 and whose block holds an assigned 3 ends as
            // {1,2,4,6,7,8,9}.
            do
            {
                b = false;
                for (Cell c = Cell.First; c <= Cell.Last; ++c)
                {
                    if (!GetAssigned(c))
                    {
                        for (int i = 0; i < GameSize; ++i)
                        {
                            if (i != c.Col)
                            {
                                Cell u = new Cell(c.Row, i);
                                if (GetAssigned(u))
                                {
                                    GetBoard(u).GetSingleElement(ref elem);
                                    if (GetBoard(c).Contains(elem))
                                    {
                                        RemoveFromBoard(c, elem);
                                        b = true;
                                    }
                                }
                            }
                            if (i != c.Row)
                            {
                                Cell u = new Cell(i, c.Col);
                                if (GetAssigned(u))
                                {
                                    GetBoard(u).GetSingleElement(ref elem);
                                    if (GetBoard(c).Contains(elem))
                                    {
                                        RemoveFromBoard(c, elem);
                                        b = true;
                                    }
                                }
                            }
                        }
                        int rowStart = c.Row / GameOrder * GameOrder;
                        int colStart = c.Col / GameOrder * GameOrder;
                        for (int row = rowStart; row < rowStart + GameOrder; ++row)
                        {
                            for (int col = colStart; col < colStart + GameOrder; ++col)
                            {
                                Cell u = new Cell(row, col);
                                if (u != c)
                                {
                                    if (GetAssigned(u))
                                    {
                                        GetBoard(u).GetSingleElement(ref elem);
                                        if (GetBoard(c).Contains(elem))
                                        {
                                            RemoveFromBoard(c, elem);
                                            b = true;
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            } while (b);


            // An empty candidate set after elimination is a contradiction, and it overrides
            // eComplete or eValid.
            for (Cell c = Cell.First; c <= Cell.Last; ++c)
            {
                if (GetBoard(c).IsEmpty)
                {
                    cellList.Add(c);
                    status = GameStatus.eInvalid;
                }
            }

            return status;
        }


        /// <summary>
        /// Places element and then recomputes all candidates, returning false when some cell has no
        /// candidates left. The move stays on the board either way, and no undo action is recorded
        /// here.
        /// </summary>
        public bool MakeMove(Cell cell, int element)
        {
            SetBoard(cell, element);
            SetAssigned(cell, true);


            return UpdateBoard() != GameStatus.eInvalid;
        }

        /// <summary>
        /// Consumes the next undo action and reverses it unless its cell is a game cell; a skipped
        /// action is still consumed. The notes mode is restored first, so ToggleNote works on the
        /// matrix the action used. cell1 is the undone cell, and cell2 is the next undo action's
        /// cell, or Cell.Null when none remains, with the notes mode then set to that action's
        /// mode.
        /// </summary>
        public Cell UndoOneAction(out Cell cell1, out Cell cell2)
        {
            MainForm.ASSERT(m_ActionList.IsUndoListPopulated());
            Action action = m_ActionList.GetAndMoveNextUndoAction();

            cell1 = action.m_Cell;
            cell2 = Cell.Null;

            MainForm.UserAddsNotes = action.m_bUserAddsNotes;
            if (!m_bGame[action.m_Cell])
            {
                switch (action.m_eType)
                {
                    case Action.ActionType.eAssignAction:
                        SetBoard(action.m_Cell, action.m_OldBoardSet);
                        SetNotes(action.m_Cell, action.m_OldNotesSet);
                        SetUserNotes(action.m_Cell, action.m_OldUserNotesSet);
                        SetAssigned(action.m_Cell, action.m_bOldUser);
                        UpdateBoard();
                        break;

                    // A toggle is its own inverse, so toggling the element again removes or
                    // restores the note. ToggleNote changes nothing on an assigned cell.
                    case Action.ActionType.eUserAddNoteAction:
                    case Action.ActionType.eComputerAddNoteAction:
                        ToggleNote(action.m_Cell, action.m_nElement);
                        break;

                    // Other action types are not reversed here; EraseLists is called instead.
                    default:
                        m_ActionList.EraseLists();
                        break;
                }
                MainForm.MAINFORM.UpdateElementCounts();
            }

            if (m_ActionList.IsUndoListPopulated())
            {
                action = m_ActionList.GetUndoAction(0);
                cell2 = action.m_Cell;
                MainForm.UserAddsNotes = action.m_bUserAddsNotes;
            }

            return cell1;
        }

        /// <summary>
        /// Mirrors UndoOneAction using the action's new values: a game cell is skipped, but the
        /// action is still consumed. Returns a new Cell built from the action's cell.
        /// </summary>
        public Cell RedoOneAction()
        {
            MainForm.ASSERT(m_ActionList.IsRedoListPopulated());
            Action action = m_ActionList.GetAndMoveNextRedoAction();

            MainForm.UserAddsNotes = action.m_bUserAddsNotes;
            if (!m_bGame[action.m_Cell])
            {
                switch (action.m_eType)
                {
                    case Action.ActionType.eAssignAction:
                        SetBoard(action.m_Cell, action.m_NewBoardSet);
                        SetNotes(action.m_Cell, action.m_NewNotesSet);
                        SetUserNotes(action.m_Cell, action.m_NewUserNotesSet);
                        SetAssigned(action.m_Cell, action.m_bNewUser);
                        UpdateBoard();
                        break;

                    case Action.ActionType.eUserAddNoteAction:
                    case Action.ActionType.eComputerAddNoteAction:
                        ToggleNote(action.m_Cell, action.m_nElement);
                        break;

                    default:
                        m_ActionList.EraseLists();
                        break;
                }
                MainForm.MAINFORM.UpdateElementCounts();
            }
            return new Cell(action.m_Cell);
        }

        public Action.ActionType UndoActionType()
        {
            return m_ActionList.UndoActionType();
        }

        public Action.ActionType RedoActionType()
        {
            return m_ActionList.RedoActionType();
        }

        /// <summary>
        /// Reads the header that WriteGame writes first: the version, then the key from version 3,
        /// then the order from version 9, with older files taken as order 3. The read version is
        /// stored before GameOrder is set, and ReadGame depends on both.
        /// </summary>
        public void ReadGameOrder(BinaryReader reader)
        {
            int ver = reader.ReadInt32();
            // Version 0, negative versions and versions newer than m_nWriteFileVersion are
            // rejected.
            if (ver < 1 || ver > m_nWriteFileVersion)
                throw new Exception();

            if (ver >= 3)
            {
                int key = reader.ReadInt32();
                if (key != m_GameKey)
                    throw new Exception();
            }

            int order;
            if (ver >= 9)
            {
                order = reader.ReadInt32();
                if (order != 2 && order != 3 && order != 4)
                    throw new Exception();
            }
            else
                order = 3;

            m_nReadFileVersion = ver;
            GameOrder = order;
        }

        /// <summary>
        /// Reads the body that follows the header: the board block, fix-ups of notes for old
        /// versions, action list, stats, user colouring, and from version 22 the current cell.
        /// Changed is cleared, and completion is recomputed from the assigned flags.
        /// </summary>
        public void ReadGame(BinaryReader reader)
        {
            Read(reader);
            // Version 7 files store notes as a second board block, which is read into a temporary
            // Game whose board becomes the notes. Files before version 7 carry no notes, so notes
            // start as all elements.
            if (FileReadVersion == 7)
            {
                Game b = new Game();
                b.Read(reader);
                m_notes = b.m_board;
            }
            else if (FileReadVersion < 7)
            {
                m_notes = new SetMatrix(SetOfAllElements());
            }


            m_ActionList.Read(reader);

            ReadStats(reader);
            ReadUserColoring(reader);
            if (FileReadVersion >= 22)
            {
                Cell c = Cell.Null;
                c.Read(reader);
                MainForm.MAINFORM.CurrentCell = c;
            }

            Changed = false;

            UpdateGameComplete();
        }

        /// <summary>
        /// Writes the header and then the body, in the order that ReadGameOrder and ReadGame read
        /// them. Changed is cleared only for a user save, and other writes leave it as it was.
        /// </summary>
        public bool WriteGame(BinaryWriter writer, bool bUserSave)
        {
            writer.Write(m_nWriteFileVersion);
            writer.Write(m_GameKey);
            writer.Write(GameOrder);

            Write(writer);
            m_ActionList.Write(writer);

            WriteStats(writer);
            WriteUserColoring(writer);
            MainForm.MAINFORM.CurrentCell.Write(writer);

            if (bUserSave)
                Changed = false;

            return true;
        }

        /// <summary>
        /// Files before version 21 carry no colouring, so the form's current lists and buttons are
        /// kept. No button count is stored, so the form needs as many colour and selection buttons
        /// as it had when the file was written. A true colour flag checks that button, and a false
        /// one leaves it as it is.
        /// </summary>
        private void ReadUserColoring(BinaryReader reader)
        {
            if (m_nReadFileVersion >= 21)
            {
                MainForm.MAINFORM.m_UserCellList1.Read(reader);
                MainForm.MAINFORM.m_UserCellList2.Read(reader);
                MainForm.MAINFORM.m_UserCellList3.Read(reader);
                MainForm.MAINFORM.m_UserCellList4.Read(reader);
                for (int i = 0; i < MainForm.MAINFORM.colorButtons.Length; ++i)
                {
                    if (reader.ReadBoolean())
                        MainForm.MAINFORM.colorButtons[i].SetCheck();
                }
                for (int i = 0; i < MainForm.MAINFORM.selectionButtons.Length; ++i)
                {
                    bool b = reader.ReadBoolean();
                    MainForm.MAINFORM.selectionButtons[i].SetChecked(b);
                }
                // Discards the trailing flag that WriteUserColoring writes as false, which keeps
                // the stream aligned for the current cell that follows.
                reader.ReadBoolean();
            }

        }

        private void WriteUserColoring(BinaryWriter writer)
        {
            MainForm.MAINFORM.m_UserCellList1.Write(writer);
            MainForm.MAINFORM.m_UserCellList2.Write(writer);
            MainForm.MAINFORM.m_UserCellList3.Write(writer);
            MainForm.MAINFORM.m_UserCellList4.Write(writer);
            for (int i = 0; i < MainForm.MAINFORM.colorButtons.Length; ++i)
            {
                writer.Write(MainForm.MAINFORM.colorButtons[i].IsChecked());
            }
            for (int i = 0; i < MainForm.MAINFORM.selectionButtons.Length; ++i)
            {
                writer.Write(MainForm.MAINFORM.selectionButtons[i].Checked);
            }
            writer.Write(false);
        }

        /// <summary>
        /// Returns the live matrix rather than a copy, so changes made through it change the game's
        /// notes.
        /// </summary>
        public SetMatrix NotesMatrix
        {
            get
            {
                if (MainForm.UserAddsNotes)
                    return m_userNotes;
                else
                    return m_notes;

            }
        }

        /// <summary>
        /// Candidates shown with computer notes are the board intersected with the notes: board
        /// {2,5,7} and notes {5,7,9} give {5,7}.
        /// </summary>
        public Set GetDisplayed(Cell cell)
        {
            return GetBoard(cell) * GetNotes(cell);
        }

        public Set GetDisplayed(int row, int col)
        {
            return GetBoard(row, col) * GetNotes(row, col);
        }

        public Set GetUserDisplayed(Cell cell)
        {
            return GetBoard(cell) * GetUserNotes(cell);
        }

        public Set GetEffectiveDisplayed(Cell cell)
        {
            if (MainForm.UserAddsNotes)
                return GetUserDisplayed(cell);
            else
                return GetDisplayed(cell);
        }

        /// <summary>
        /// Uses the computer notes whatever the UserAddsNotes mode is.
        /// </summary>
        public bool IsSingle(Cell cell)
        {
            return GetDisplayed(cell).IsSingle;
        }




        /// <summary>
        /// Element 0 is in the universe but is never a playable value; with order 3 this gives
        /// {1..9}.
        /// </summary>
        public static Set SetOfAllElements()
        {
            return Set.UniverseSet - 0;
        }


        public void AddUndoActionAndClearRedoList(Action action)
        {
            m_ActionList.AddUndoActionAndClearRedoList(action);
        }

        public bool IsUndoListPopulated()
        {
            return m_ActionList.IsUndoListPopulated();
        }

        public bool IsRedoListPopulated()
        {
            return m_ActionList.IsRedoListPopulated();
        }

        public bool Changed
        {
            get => m_Changed;
            set => m_Changed = value;
        }

        public int UndoActionListSize { get { return m_ActionList.UndoActionListSize; } }
        public int RedoActionListSize { get { return m_ActionList.RedoActionListSize; } }
        public Action GetUndoAction(int n) { return m_ActionList.GetUndoAction(n); }
        public Action GetRedoAction(int n) { return m_ActionList.GetRedoAction(n); }

        public void ClearActionLists()
        {
            m_ActionList.EraseLists();
        }

        /// <summary>
        /// Assigned cells refuse notes and return false. Otherwise ^ flips the element in the notes
        /// matrix chosen by the current mode, so two calls restore the notes.
        /// </summary>
        public bool ToggleNote(Cell cell, int element)
        {
            if (GetAssigned(cell))
            {
                return false;
            }

            if (MainForm.UserAddsNotes)
                SetUserNotes(cell, GetUserNotes(cell) ^ element);
            else
                SetNotes(cell, GetNotes(cell) ^ element);
            return true;
        }

        /// <summary>
        /// For an element up to GameSize, counts the assigned cells holding it; any larger element
        /// counts unassigned cells instead. With order 3, GetNumberCount(10) gives the number of
        /// empty cells.
        /// </summary>
        public int GetNumberCount(int element)
        {
            int count = 0;
            int elem = 0;
            if (element <= GameSize)
            {
                for (Cell c = Cell.First; c <= Cell.Last; ++c)
                {
                    {
                        if (GetAssigned(c))
                        {
                            if (m_board[c].GetSingleElement(ref elem))
                                if (elem == element)
                                    ++count;
                        }
                    }
                }
            }
            else
            {
                for (Cell c = Cell.First; c <= Cell.Last; ++c)
                {
                    {
                        if (!GetAssigned(c))
                        {
                            ++count;
                        }
                    }
                }
            }

            return count;
        }
        static public int FileReadVersion => m_nReadFileVersion;

        /// <summary>
        /// From version 7, stats are stored encrypted in WriteStats order: moves, hints,
        /// explanations and seconds, then solves from version 27, and highlights and restarts from
        /// version 28. Fields a file lacks, and every stat of older files, default to zero.
        /// </summary>
        private void ReadStats(BinaryReader reader)
        {
            if (FileReadVersion >= 7)
            {
                Moves = Encryption.Decrypt(reader.ReadUInt32());
                Hints = Encryption.Decrypt(reader.ReadUInt32());
                Explanations = Encryption.Decrypt(reader.ReadUInt32());
                int seconds = Encryption.Decrypt(reader.ReadUInt32());
                Time = new TimeSpan(0, 0, seconds);
                if (FileReadVersion >= 27)
                    Solves = Encryption.Decrypt(reader.ReadUInt32());
                else
                    Solves = 0;
                if (FileReadVersion >= 28)
                {
                    Highlights = Encryption.Decrypt(reader.ReadUInt32());
                    Restarts = Encryption.Decrypt(reader.ReadUInt32());
                }
                else
                {
                    Highlights = 0;
                    Restarts = 0;
                }
            }
            else
            {
                Moves = 0;
                Hints = 0;
                Explanations = 0;
                int seconds = 0;
                Time = new TimeSpan(0, 0, seconds);
                Solves = 0;
                Highlights = 0;
                Restarts = 0;
            }
        }

        /// <summary>
        /// Time is stored in whole seconds, and the cast drops any fraction, so 90.7 seconds is
        /// saved as 90. Score is not written.
        /// </summary>
        private void WriteStats(BinaryWriter writer)
        {
            writer.Write(Encryption.Encrypt(Moves));
            writer.Write(Encryption.Encrypt(Hints));
            writer.Write(Encryption.Encrypt(Explanations));
            writer.Write(Encryption.Encrypt((int)Time.TotalSeconds));
            writer.Write(Encryption.Encrypt(Solves));
            writer.Write(Encryption.Encrypt(Highlights));
            writer.Write(Encryption.Encrypt(Restarts));
        }



        public int Moves
        {
            get => m_nMoves;
            set => m_nMoves = value;
        }

        public int Hints
        {
            get => m_nHints;
            set => m_nHints = value;
        }
        public int Explanations
        {
            get => m_nExplanations;
            set => m_nExplanations = value;
        }
        public int Highlights
        {
            get => m_nHighlights;
            set => m_nHighlights = value;
        }
        public int Restarts
        {
            get => m_nRestarts;
            set => m_nRestarts = value;
        }
        public int Solves
        {
            get => m_nSolves;
            set => m_nSolves = value;
        }
        /// <summary>
        /// Not saved or loaded by WriteStats and ReadStats, and not reset by EraseBoard.
        /// </summary>
        public int Score
        {
            get => m_nScore;
            set => m_nScore = value;
        }

        public TimeSpan Time
        {
            get => m_Time;
            set => m_Time = value;
        }

        /// <summary>
        /// Gives callers the same ActionList this game uses, not a copy.
        /// </summary>
        public ActionList ActionList => m_ActionList;
    }
}
