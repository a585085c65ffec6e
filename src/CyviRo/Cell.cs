/*
 * Names one cell of the board by its row and column, both counted from 0. Block and Index give the
 * same cell as a block number and a position inside that block, both counted row-major, and Element
 * reads a cell of a note grid (GameOrder by GameOrder) as the note it stands for. First, Last and the
 * ++ operator walk every cell of the board in row-major order; the board size is read from
 * Game.GameSize at each call, since it changes with the puzzle order. Null, at (-1, -1), is the cell
 * that names nothing.
 */
using System;
using System.IO;

namespace CyviRo
{
    public struct Cell
    {
        private int m_nRow;
        private int m_nCol;

        public Cell(int row, int col)
        {
            m_nRow = row;
            m_nCol = col;
        }

        public Cell(Cell cell)
        {
            m_nRow = cell.m_nRow;
            m_nCol = cell.m_nCol;
        }

        public int Row
        {
            get => m_nRow;
            set => m_nRow = value;
        }

        public int Col
        {
            get => m_nCol;
            set => m_nCol = value;
        }

        // With order 3, cell (4, 7) lies in block 5.
        public int Block => ToBlock(m_nRow, m_nCol);

        // Position inside the block; with order 3, cell (4, 7) is index 4 of its block.
        public int Index => m_nRow % Game.GameOrder * Game.GameOrder + m_nCol % Game.GameOrder;

        public BICell BICell => new BICell(Block, Index);

        // The note a sub-cell of a cell's note grid stands for; with order 3, sub-cell (1, 2) is note 6.
        public int Element => m_nRow * Game.GameOrder + m_nCol + 1;

        public bool IsValid => m_nRow >= 0 && m_nRow < Game.GameSize && m_nCol >= 0 && m_nCol < Game.GameSize;

        public Cell Transpose => new Cell(m_nCol, m_nRow);

        public void Clear()
        {
            this = Null;
        }

        public static Cell First => new Cell(0, 0);

        public static Cell Last => new Cell(Game.GameSize - 1, Game.GameSize - 1);

        public static Cell Null => new Cell(-1, -1);

        public static int ToBlock(int row, int col)
        {
            return row / Game.GameOrder * Game.GameOrder + col / Game.GameOrder;
        }

        // Steps row-major: after the last column comes column 0 of the next row, so one step past
        // Last gives (GameSize, 0), which is greater than Last and ends a First..Last loop.
        public static Cell operator ++(Cell cell)
        {
            Cell next = cell;
            ++next.m_nCol;
            if (next.m_nCol >= Game.GameSize)
            {
                next.m_nCol = 0;
                ++next.m_nRow;
            }
            return next;
        }

        // Cells are ordered by row-major position: by row first, then by column.
        public static bool operator <(Cell cell1, Cell cell2)
        {
            return cell1.m_nRow < cell2.m_nRow || (cell1.m_nRow == cell2.m_nRow && cell1.m_nCol < cell2.m_nCol);
        }

        public static bool operator >(Cell cell1, Cell cell2)
        {
            return cell2 < cell1;
        }

        public static bool operator <=(Cell cell1, Cell cell2)
        {
            return !(cell2 < cell1);
        }

        public static bool operator >=(Cell cell1, Cell cell2)
        {
            return !(cell1 < cell2);
        }

        public static bool operator ==(Cell cell1, Cell cell2)
        {
            return cell1.m_nRow == cell2.m_nRow && cell1.m_nCol == cell2.m_nCol;
        }

        public static bool operator !=(Cell cell1, Cell cell2)
        {
            return !(cell1 == cell2);
        }

        public override bool Equals(object obj)
        {
            return obj is Cell && this == (Cell)obj;
        }

        public override int GetHashCode()
        {
            return (m_nRow << 8) ^ m_nCol;
        }

        // Hint explanations format cells as text, counted from 1: cell (1, 4) reads "r2c5".
        public override string ToString()
        {
            return "r" + (m_nRow + 1) + "c" + (m_nCol + 1);
        }

        public bool Read(BinaryReader reader)
        {
            m_nRow = reader.ReadInt32();
            m_nCol = reader.ReadInt32();
            return true;
        }

        public bool Write(BinaryWriter writer)
        {
            writer.Write(m_nRow);
            writer.Write(m_nCol);
            return true;
        }
    }
}
