/*
 * Names one cell of the board by block and index: the block number counts the GameOrder by
 * GameOrder blocks row-major from the top left, and the index counts the cells inside that block
 * row-major in the same way. Row, Col and Cell give the same cell in row and column form, reading
 * Game.GameOrder at each call.
 */
using System;

namespace CyviRo
{
    public struct BICell
    {
        private int m_nBlock;
        private int m_nIndex;

        public BICell(int block, int index)
        {
            m_nBlock = block;
            m_nIndex = index;
        }

        public int Block
        {
            get => m_nBlock;
            set => m_nBlock = value;
        }

        public int Index
        {
            get => m_nIndex;
            set => m_nIndex = value;
        }

        public int Row => ToRow(m_nBlock, m_nIndex);

        public int Col => ToCol(m_nBlock, m_nIndex);

        public Cell Cell => new Cell(Row, Col);

        // With order 3, index 4 of block 5 lies in row 4.
        public static int ToRow(int block, int index)
        {
            return block / Game.GameOrder * Game.GameOrder + index / Game.GameOrder;
        }

        // With order 3, index 4 of block 5 lies in column 7.
        public static int ToCol(int block, int index)
        {
            return block % Game.GameOrder * Game.GameOrder + index % Game.GameOrder;
        }
    }
}
