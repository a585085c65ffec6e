/*
 * Solves Sudoku boards of order 2, 3 or 4 (16, 81 or 256 characters) as an exact-cover problem
 * over a linked matrix of nodes. The constructor builds one matrix row per candidate placement and
 * one column per constraint, with four nodes per row. It then strips every row that clashes with
 * each given digit. Solve searches recursively: it covers a chosen row's columns, records undo
 * steps on a local stack, and replays them in reverse before trying the next row. The node pool,
 * row and column indexes and solution arrays are static, so all Solver instances share them, and
 * each construction with a valid length rebuilds them from the start.
 */
using System;
using System.Collections;

namespace CyviRo
{
    public class Solver
    {
        /// <summary>
        /// One cell of the matrix. Depending on how it is created, it is the root, a column header
        /// or a constraint node.
        /// </summary>
        private class Node
        {
            public Solver.Node up;
            public Solver.Node down;
            public Solver.Node left;
            public Solver.Node right;
            /// <summary>
            /// Column header this node belongs to. It is null for the root and for headers.
            /// </summary>
            public Solver.Node head;
            /// <summary>
            /// Only meaningful on headers: the number of rows currently linked into the column.
            /// Solve uses it to pick the column with the fewest choices.
            /// </summary>
            public short size;
            /// <summary>
            /// Candidate index. The largest value is 4095 at order 4, so it fits a short.
            /// </summary>
            public short row;
            public short column;
            /// <summary>
            /// Tracks whether the node is currently linked in. The assertions in RemoveRow,
            /// InsertRow, RemoveColumn and InsertColumn use it to catch a node being unlinked or
            /// relinked twice.
            /// </summary>
            public bool included;
            public string name;
        }

        /// <summary>
        /// Fixed pool sized for the largest board: 16384 constraint nodes (4096 candidates times 4)
        /// plus 1024 headers plus one root. Nodes are handed out in order through nNodesInUse.
        /// </summary>
        private static Solver.Node[] nodes;

        private static int nNodesInUse;

        private const int nMaxGameOrder = 4;

        private const int nMaxGameSize = 16;

        private const int nMaxGameCells = 256;

        private string m_sGameBeingSolved;

        private const int nMaxCandidates = 4096;

        private const int nMaxConstraints = 1024;

        private const int nMaxConstraintNodes = 16384;

        private Solver.Node root;

        /// <summary>
        /// First constraint node of each candidate row. Rows are null-terminated lists followed
        /// through right, not circular ones.
        /// </summary>
        private static Solver.Node[] rows;

        /// <summary>
        /// Header node for each constraint column, indexed by type * nGameCells + position.
        /// </summary>
        private static Solver.Node[] columns;

        private int nGameOrder;

        private int nGameSize
        {
            get
            {
                return this.nGameOrder * this.nGameOrder;
            }
        }

        private int nGameCells
        {
            get
            {
                return this.nGameOrder * this.nGameOrder * this.nGameOrder * this.nGameOrder;
            }
        }

        /// <summary>
        /// Depth of the current Solve call. It is used so that only the outermost call resets
        /// m_bFoundAllSolutions.
        /// </summary>
        private int nRecursion;

        private int ConstraintCount()
        {
            return Solver.ConstraintCount(this.nGameOrder);
        }

        private static int ConstraintCount(int nOrder)
        {
            // Four constraint kinds (cell, row-digit, column-digit, block-digit), each with
            // nGameCells columns. Order 3 gives 4 * 81 = 324.
            return 4 * nOrder * nOrder * nOrder * nOrder;
        }

        private int CandidateCount()
        {
            return Solver.CandidateCount(this.nGameOrder);
        }

        private static int CandidateCount(int nOrder)
        {
            // Every cell times every digit. Order 3 gives 81 * 9 = 729 rows.
            return nOrder * nOrder * nOrder * nOrder * nOrder * nOrder;
        }

        static Solver()
        {
            Solver.nodes = new Solver.Node[nMaxConstraintNodes + nMaxConstraints + 1];
            for (int i = 0; i < Solver.nodes.Length; i++)
            {
                Solver.nodes[i] = new Solver.Node();
            }
            Solver.rows = new Solver.Node[nMaxCandidates];
            Solver.columns = new Solver.Node[nMaxConstraints];
            Solver.m_SolutionArray = new int[nMaxGameCells];
            Solver.m_Solution = new int[nMaxGameCells];
        }
        /// <summary>
        /// Constructor for Solver given a game to solve
        /// </summary>
        /// <param name="s">Game in string form</param>
        public Solver(string s)
        {
            this.m_sGameBeingSolved = s;
            int nChar = s.Length;
            // The board length fixes the order, from 16 = 4x4 up to 256 = 16x16. Any other length
            // reaches the assertion call and returns before any matrix is built.
            switch (nChar)
            {
                case 16:
                    this.nGameOrder = 2;
                    break;
                case 81:
                    this.nGameOrder = 3;
                    break;
                case 256:
                    this.nGameOrder = 4;
                    break;
                default:
                    MainForm.ASSERT(false);
                    return;
            }
            this.m_nSolutionArraySize = 0;
            // Resetting the pool index reuses the static nodes from the start. Anything an earlier
            // Solver built is overwritten.
            Solver.nNodesInUse = 0;
            this.root = this.CreateRootNode();
            // Headers are created in index order, so columns[i] ends up with column number i.
            for (int i = 0; i < 4 * this.nGameCells; i++)
            {
                Solver.columns[i] = this.CreateHeaderNode(this.root);
            }
            for (int iRow = 0; iRow < this.nGameSize; iRow++)
            {
                for (int iCol = 0; iCol < this.nGameSize; iCol++)
                {
                    int nBlock = Cell.ToBlock(iRow, iCol);
                    for (int iDigit = 0; iDigit < this.nGameSize; iDigit++)
                    {
                        // Candidate index packs row, column and digit. At order 3, row 2, column
                        // 4, digit 6 gives 81*2 + 9*4 + 6 = 204.
                        int row = this.nGameCells * iRow + this.nGameSize * iCol + iDigit;
                        string sRowName = "row=" + this.RowName(row);
                        int nType = 0;
                        int iDigitInCell = this.nGameSize * iRow + iCol;
                        int column = nType * this.nGameCells + iDigitInCell;
                        string sCol = "col=" + this.ColumnName(column);
                        string sConstraint = sRowName + " " + sCol;
                        // The first node of each candidate starts the row list and is stored in
                        // rows. The next three nodes are appended to its right, one for each
                        // remaining constraint type.
                        Solver.Node node = this.CreateConstraintNode(row, null, Solver.columns[column], sConstraint);
                        Solver.rows[row] = node;
                        nType = 1;
                        iDigitInCell = this.nGameSize * iRow + iDigit;
                        column = nType * this.nGameCells + iDigitInCell;
                        sCol = "col=" + this.ColumnName(column);
                        sConstraint = sRowName + " " + sCol;
                        node = this.CreateConstraintNode(row, node, Solver.columns[column], sConstraint);
                        nType = 2;
                        iDigitInCell = this.nGameSize * iCol + iDigit;
                        column = nType * this.nGameCells + iDigitInCell;
                        sCol = "col=" + this.ColumnName(column);
                        sConstraint = sRowName + " " + sCol;
                        node = this.CreateConstraintNode(row, node, Solver.columns[column], sConstraint);
                        nType = 3;
                        // Block constraint. For example, at order 3 block 4 with digit 6 lands in
                        // column 3*81 + 9*4 + 6 = 285.
                        iDigitInCell = this.nGameSize * nBlock + iDigit;
                        column = nType * this.nGameCells + iDigitInCell;
                        sCol = "col=" + this.ColumnName(column);
                        sConstraint = sRowName + " " + sCol;
                        node = this.CreateConstraintNode(row, node, Solver.columns[column], sConstraint);
                    }
                }
            }
            this.DumpMatrix("Complete Matrix");
            string sGameDigits = Game.Digits(this.nGameOrder);
            // With the first character dropped, IndexOf returns the zero-based digit. Characters
            // not found in the rest leave that cell open.
            sGameDigits = sGameDigits.Substring(1);
            for (int i = 0; i < s.Length; i++)
            {
                int index = sGameDigits.IndexOf(s[i]);
                if (index >= 0)
                {
                    int iSudokuRow = i / this.nGameSize;
                    int iSudokuColumn = i % this.nGameSize;
                    int iSudokuElement = index;
                    int row = this.Row(iSudokuRow, iSudokuColumn, iSudokuElement);
                    // Each given digit is kept as the only row in its four columns. The search is
                    // then forced to choose it, because those columns have size 1.
                    this.RemoveConflictingRows(row);
                }
            }
            this.DumpMatrix("Game Matrix");
        }

        private int Row(int nSudokuRow, int nSudokuColumn, int nSudokuElement)
        {
            return this.nGameCells * nSudokuRow + this.nGameSize * nSudokuColumn + nSudokuElement;
        }

        private string RowName(int row)
        {
            int iElement = row % this.nGameSize;
            // The middle part of the index is the board column. For 204 at order 3 the parts are
            // row 2, column 4 and element 6.
            int iCell = row % this.nGameCells / this.nGameSize;
            int iRow = row / this.nGameCells;
            // One character per coordinate, offset from Game.FirstDigit. Because the offsets grow
            // with the value, ordinal sorting of these names orders cells row by row.
            return string.Empty + ((char)(iRow + Game.FirstDigit())).ToString() + ((char)(iCell + Game.FirstDigit())).ToString() + ((char)(iElement + Game.FirstDigit())).ToString();
        }

        private string ColumnName(int column)
        {
            // Reverses the column indexing from the constructor. The quotient gives the constraint
            // type and the remainder gives the position within that type, reported 1-based.
            int nType = column / this.nGameCells;
            int iDigitInCell = column % this.nGameCells;
            switch (nType)
            {
                case 0:
                    {
                        int iRow = iDigitInCell / this.nGameSize + 1;
                        int iCol = iDigitInCell % this.nGameSize + 1;
                        return "cell " + iRow.ToString() + iCol.ToString() + " has only one element";
                    }
                case 1:
                    {
                        int iRow = iDigitInCell / this.nGameSize + 1;
                        int iDigit = iDigitInCell % this.nGameSize + 1;
                        return "row " + iRow.ToString() + " has a unique " + iDigit.ToString();
                    }
                case 2:
                    {
                        int iCol = iDigitInCell / this.nGameSize + 1;
                        int iDigit = iDigitInCell % this.nGameSize + 1;
                        return "column " + iCol.ToString() + " has a unique " + iDigit.ToString();
                    }
                case 3:
                    {
                        int iBox = iDigitInCell / this.nGameSize + 1;
                        int iDigit = iDigitInCell % this.nGameSize + 1;
                        return "block " + iBox.ToString() + " has a unique " + iDigit.ToString();
                    }
                default:
                    MainForm.ASSERT(false);
                    return "unknown";
            }
        }

        public bool FoundAllSolutions
        {
            get
            {
                return this.m_bFoundAllSolutions;
            }
        }
        /// <summary>
        /// Each full cover found appends a Solution here. The list is never cleared, so repeated
        /// Solve calls on one instance keep adding to it.
        /// </summary>
        public ArrayList SolutionSet = new ArrayList();


        /// <summary>
        /// To solve this game use Algorithm X
        /// </summary>
        public ArrayList Solve(bool bAtMostTwoSolutions)
        {
            bool bDump = false;
            // Only the outermost call starts from true. Nested calls leave the flag as the deeper
            // search set it.
            if (this.nRecursion == 0)
            {
                this.m_bFoundAllSolutions = true;
            }
            this.nRecursion++;
            int nTotalNodes = this.nGameCells;
            // Undo log for this level. A positive entry means row index + 1 and a negative entry
            // means -(column index + 1). For example, row 0 is stored as 1 and column 0 as -1, so
            // zero never occurs and the sign tells the two kinds apart.
            int[] stack = new int[nTotalNodes];
            int sp = 0;
            // With no header left, every constraint is covered and the chosen rows form a full
            // board.
            if (this.root.right == this.root)
            {
                this.m_nNumberOfSolutions++;
                Solution sol = new Solution(this.m_nSolutionArraySize);

                if (bDump)
                {
                    Program.DebugWriteLine("Solution:");
                }
                MainForm.ASSERT(this.nGameCells == this.m_nSolutionArraySize);
                string[] asCells = new string[this.nGameCells];
                for (int i = 0; i < this.m_nSolutionArraySize; i++)
                {
                    asCells[i] = this.RowName(Solver.m_SolutionArray[i]);
                }
                // Sorting the names puts the chosen candidates in board order. The third character
                // of each name, minus FirstDigit, plus 1, is then the 1-based digit for that cell.
                Array.Sort<string>(asCells, StringComparer.Ordinal);
                for (int i = 0; i < this.m_nSolutionArraySize; i++)
                {
                    char cElement = asCells[i][2];
                    Solver.m_Solution[i] = cElement - Game.FirstDigit() + 1;
                    sol.m_board[i] = Solver.m_Solution[i];
                }
                if (bDump)
                {
                    for (int i = 0; i < this.m_nSolutionArraySize; i++)
                    {
                        Program.DebugWrite(asCells[i][2].ToString() + " ");
                        if ((i + 1) % this.nGameSize == 0)
                        {
                            Program.DebugWriteLine();
                        }
                    }
                }
                this.SolutionSet.Add(sol);
                if (bDump)
                {
                    Program.DebugWriteLine("End Of Solution");
                }
            }
            else
            {
                // The start value is above any short size, so the first header always becomes the
                // initial minimum. A column whose size is 0 yields no loop passes below, and that
                // branch simply backtracks.
                int nMin = 100000;
                Solver.Node columnMin = null;
                for (Solver.Node columnHead = this.root.right; columnHead != this.root; columnHead = columnHead.right)
                {
                    if (columnHead.size < nMin)
                    {
                        nMin = columnHead.size;
                        columnMin = columnHead;
                    }
                }
                for (Solver.Node node = columnMin.down; node != columnMin; node = node.down)
                {
                    int row = node.row;
                    // The chosen candidate is pushed onto the shared path. It is popped again at
                    // the end of this iteration.
                    Solver.m_SolutionArray[this.m_nSolutionArraySize++] = row;
                    for (Solver.Node node2 = Solver.rows[row]; node2 != null; node2 = node2.right)
                    {
                        // Every row in this column is unlinked, including the chosen row itself.
                        // Afterwards the column holds only its header, which is why RemoveColumn
                        // never meets a constraint node here.
                        for (Solver.Node node3 = node2.head.down; node3 != node2.head; node3 = node3.down)
                        {
                            this.RemoveRow(node3.row);
                            MainForm.ASSERT(sp + 1 < nTotalNodes);
                            stack[sp++] = node3.row + 1;
                        }
                        this.RemoveColumn(node2.column);
                        MainForm.ASSERT(sp < nTotalNodes);
                        stack[sp++] = -(node2.column + 1);
                    }
                    // The cap applies to the total count. Once it is reached, remaining branches
                    // are still covered and uncovered but not searched, and the result is marked
                    // as possibly incomplete.
                    int nMaxSolutions = bAtMostTwoSolutions ? 2 : 100;
                    if (this.m_nNumberOfSolutions < nMaxSolutions)
                    {
                        this.Solve(bAtMostTwoSolutions);
                    }
                    else
                    {
                        this.m_bFoundAllSolutions = false;
                    }
                    // Popping in reverse restores the links in the opposite order to their
                    // removal. Each restored node's own up, down, left and right still point at
                    // the neighbours it had when unlinked.
                    while (sp > 0)
                    {
                        int index = stack[--sp];
                        if (index > 0)
                        {
                            this.InsertRow(index - 1);
                        }
                        else
                        {
                            this.InsertColumn(-index - 1);
                        }
                    }
                    this.m_nSolutionArraySize--;
                }
            }
            this.nRecursion--;
            return this.SolutionSet;
        }

        private Solver.Node CreateRootNode()
        {
            MainForm.ASSERT(Solver.nNodesInUse == 0);
            Solver.Node node = Solver.nodes[Solver.nNodesInUse++];
            node.size = 0;
            node.left = node;
            node.right = node;
            node.up = null;
            node.down = null;
            node.head = null;
            node.row = -1;
            node.column = -1;
            node.included = true;
            node.name = "root";
            return node;
        }

        private Solver.Node CreateHeaderNode(Solver.Node root)
        {
            // The new header goes just left of the root, at the end of the header ring. Its column
            // number is one more than its left neighbour's, so the first header (next to the
            // root's -1) gets 0.
            Solver.Node node = Solver.nodes[Solver.nNodesInUse++];
            node.right = root;
            node.left = root.left;
            node.right.left = node;
            node.left.right = node;
            node.up = node;
            node.down = node;
            node.head = null;
            node.size = 0;
            node.row = -1;
            node.column = (short)(node.left.column + 1);
            node.included = true;
            int iConstraint = node.column / this.nGameCells;
            int iBlock = node.column % this.nGameCells;
            node.name = "head " + (iConstraint + 1).ToString() + "." + (iBlock + 1).ToString();
            return node;
        }

        /// <summary>
        /// Appends a node to the bottom of head's column, because head.up is the current last node.
        /// It also links the node to the right of last in the row list, leaving right null so the
        /// row stays null-terminated.
        /// </summary>
        private Solver.Node CreateConstraintNode(int nRow, Solver.Node last, Solver.Node head, string sName)
        {
            Solver.Node node = Solver.nodes[Solver.nNodesInUse++];
            node.size = 0;
            if (last != null)
            {
                MainForm.ASSERT(last.row == (short)nRow);
                node.left = last;
                node.right = null;
                node.left.right = node;
            }
            else
            {
                node.left = null;
                node.right = null;
            }
            node.head = head;
            head.size += 1;
            node.down = head;
            node.up = head.up;
            node.up.down = node;
            node.down.up = node;
            node.row = (short)nRow;
            node.column = head.column;
            node.included = true;
            node.name = sName;
            return node;
        }

        private void RemoveConflictingRows(int row)
        {
            // For each of the given row's columns, every other row in that column is unlinked. The
            // columns themselves and the given row stay in place.
            for (Solver.Node node = Solver.rows[row]; node != null; node = node.right)
            {
                Solver.Node head = node.head;
                for (Solver.Node next, node2 = head.down; node2 != head; node2 = next)
                {
                    // The next pointer is read before unlinking. This keeps the walk independent
                    // of whatever RemoveRow does to the links.
                    next = node2.down;
                    if (node2 != node)
                    {
                        this.RemoveRow(node2.row);
                    }
                }
            }
        }

        private void RemoveRow(int row)
        {
            // Unlinks each node of the row vertically and shrinks its column's size. The node
            // keeps its up and down pointers, so InsertRow can put it back in the same place.
            for (Solver.Node node = Solver.rows[row]; node != null; node = node.right)
            {
                MainForm.ASSERT(node.included);
                node.included = false;
                node.down.up = node.up;
                node.up.down = node.down;
                node.head.size -= 1;
            }
        }

        private void InsertRow(int row)
        {
            for (Solver.Node node = Solver.rows[row]; node != null; node = node.right)
            {
                MainForm.ASSERT(!node.included);
                node.included = true;
                node.down.up = node;
                node.up.down = node;
                node.head.size += 1;
            }
        }

        private void RemoveColumn(int column)
        {
            // Walks the column from its header, unlinking each node from its horizontal
            // neighbours. Solve calls this only after removing the column's rows, so the walk
            // touches just the header.
            Solver.Node node = Solver.columns[column];
            do
            {
                MainForm.ASSERT(node.included);
                node.included = false;
                node.right.left = node.left;
                node.left.right = node.right;
                node = node.down;
            }
            while (node != Solver.columns[column]);
        }

        private void InsertColumn(int column)
        {
            // Exact inverse of RemoveColumn. It must run after later removals have been undone, so
            // that the left and right neighbours are linked again.
            Solver.Node node = Solver.columns[column];
            do
            {
                MainForm.ASSERT(!node.included);
                node.included = true;
                node.right.left = node;
                node.left.right = node;
                node = node.down;
            }
            while (node != Solver.columns[column]);
        }

        public int NumberOfSolutions
        {
            get
            {
                return this.m_nNumberOfSolutions;
            }
        }

        /// <summary>
        /// Returns the static array, which holds the last full board written by Solve, one 1-based
        /// digit per cell in row-major order.
        /// </summary>
        public int[] Solution
        {
            get
            {
                return Solver.m_Solution;
            }
        }

        private void DumpMatrix(string sTitle)
        {
        }

        private bool m_bFoundAllSolutions;

        private int m_nNumberOfSolutions;

        /// <summary>
        /// Row indexes of the candidates chosen along the current search path. m_nSolutionArraySize
        /// is the current depth.
        /// </summary>
        private static int[] m_SolutionArray;

        private int m_nSolutionArraySize;

        private static int[] m_Solution;
    }
}
