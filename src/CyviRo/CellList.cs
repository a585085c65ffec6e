/*
 * Keeps lists of grid cells and gives them set-like behaviour. The + operators and the Add
 * overloads skip cells already present, * keeps the cells of the first list that also occur in the
 * second, and equality ignores order by comparing sorted clones. The GetListOfPeers family finds
 * the cells that share a row, column or block with one or more given cells, using Game.GameSize as
 * the length of a unit and Block divided or taken modulo Game.GameOrder to place a block. Write
 * stores a marker key, a count and then each cell, and Read expects that same layout back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Utilities;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CyviRo
{
    public class CellList : List<Cell>
    {
        #region Constructors
        public CellList()
            : base()
        {
        }

        /// <summary>
        /// Copies every element in order and keeps duplicates, unlike Add(CellList), which skips
        /// cells already present.
        /// </summary>
        public CellList(CellList cellList)
            : base()
        {
            for (int i = 0; i < cellList.Count; i++)
                base.Add(cellList[i]);
        }

        public CellList(Cell cell)
        {
            base.Add(cell);
        }
        #endregion
        #region Equals & GetHashCode & compare
        public override bool Equals(object obj)
        {
            Program.Enter("CellList.Equals 1");
            bool ret;
            if (obj == null)
                ret = false;
            else
            {
                CellList cellListToCompare = obj as CellList;
                if (cellListToCompare == null)
                    ret = false;
                else
                    ret = Equals(cellListToCompare);
            }

            Program.Exit("CellList.Equals 1");
            return ret;
        }

        /// <summary>
        /// Lists are equal when they hold the same cells with the same multiplicity in any order:
        /// [a,b] equals [b,a], but [a,a,b] differs from [a,b,b]. Sorting is done on clones, so
        /// neither list is reordered by the comparison.
        /// </summary>
        public bool Equals(CellList cellList2)
        {
            if (cellList2 == null)
                return false;

            CellList cellList1 = this;

            if (cellList1.Count != cellList2.Count)
                return false;
            else
            {
                cellList1 = cellList1.Clone();
                cellList2 = cellList2.Clone();
                cellList1.Sort(CompareCells);
                cellList2.Sort(CompareCells);
                bool ret = true;
                for (int i = 0; i < cellList1.Count && ret; i++)
                    if (cellList1[i] != cellList2[i])
                        ret = false;

                return ret;
            }
        }

        /// <summary>
        /// Orders cells with Cell's own &lt; and == operators so that Sort can line up equal cells
        /// at the same index.
        /// </summary>
        static int CompareCells(Cell cell1, Cell cell2) //helper func for equality
        {
            if (cell1 < cell2)
                return -1;
            else if (cell1 == cell2)
                return 0;
            else
                return 1;
        }

        /// <summary>
        /// Multiplies (Row+2)*(Col+2) over all cells and reduces modulo 2^24 after each step, so
        /// the result ignores order just as Equals does. For example, cells (0,0) and (1,2) give
        /// 1*4=4, then 4*12=48.
        /// </summary>
        public override int GetHashCode()
        {
            int ret = 1;
            for (int i = 0; i < this.Count; i++)
            {
                ret *= (this[i].Row + 2) * (this[i].Col + 2);

                ret %= (1 << 24);
            }

            return ret;
        }
        #endregion
        #region Addition/Subtraction/Intersection operators
        /// <summary>
        /// Returns a new list and leaves cellList1 unchanged. Duplicates already in cellList1 are
        /// kept.
        /// </summary>
        public static CellList operator +(CellList cellList1, Cell cell) //union
        {
            CellList ret = new CellList(cellList1);

            if (!ret.Contains(cell))
                ret.Add(cell);

            return ret;
        }

        public static CellList operator +(CellList cellList1, BICell bicell) //union
        {
            CellList ret = new CellList(cellList1);

            if (!ret.Contains(bicell.Cell))
                ret.Add(bicell.Cell);

            return ret;
        }

        public static CellList operator +(CellList cellList1, CellList cellList2) //addition
        {
            CellList ret = new CellList(cellList1);
            for (int i = 0; i < cellList2.Count; i++)
            {
                Cell cell = cellList2[i];
                if (!ret.Contains(cell))
                    ret.Add(cell);
            }

            return ret;
        }

        /// <summary>
        /// List.Remove deletes only the first matching cell, so a duplicated cell still appears
        /// once in the result.
        /// </summary>
        public static CellList operator -(CellList cellList1, Cell cell)
        {
            CellList ret = new CellList(cellList1);

            ret.Remove(cell);
            return ret;
        }

        /// <summary>
        /// Changes this list in place, while the operators above build new lists.
        /// </summary>
        public void Add(BICell bicell)
        {
            if (!Contains(bicell.Cell))
                base.Add(bicell.Cell);
        }

        public void Add(CellList cellList)
        {
            for (int i = 0; i < cellList.Count; i++)
                if (!Contains(cellList[i]))
                    base.Add(cellList[i]);
        }

        /// <summary>
        /// Keeps the order of cellList1 and any duplicates it holds.
        /// </summary>
        public static CellList operator *(CellList cellList1, CellList cellList2) //intersection
        {
            CellList ret = new CellList();

            foreach (Cell cell in cellList1)
                if (cellList2.Contains(cell))
                    ret.Add(cell);

            return ret;
        }
        #endregion
        #region GetListOfPeers
        /// <summary>
        /// For each i this adds the row cell at column i, the column cell at row i and the i-th
        /// cell of the block. The block cell is skipped when it shares the row or column, because
        /// those cells were already added. The cell itself is never added. With GameSize 9 and
        /// GameOrder 3 the result is 8+8+4=20 cells.
        /// </summary>
        public static CellList GetListOfPeers(Cell cell) //peers = in same block, row or col.
        {
            CellList ret;
            ret = new CellList();

            int block;
            block = cell.Block;
            for (int i = 0; i < Game.GameSize; i++)
            {
                if (i != cell.Col)
                    ret.Add(new Cell(cell.Row, i));

                if (i != cell.Row)
                    ret.Add(new Cell(i, cell.Col));

                BICell bicell = new BICell(block, i);
                if (bicell.Row != cell.Row && bicell.Col != cell.Col)
                    ret.Add(bicell.Cell);
            }
            return ret;
        }

        /// <summary>
        /// When the two cells are equal this asserts and returns an empty list. Otherwise it keeps
        /// the peers of cell1 that are also peers of cell2, leaving out cell2 itself; cell1 is
        /// never among its own peers.
        /// </summary>
        public static CellList GetListOfPeers(Cell cell1, Cell cell2) //common peers of cell1 and cell2
        {
            CellList ret;
            ret = new CellList();
            if (cell1 == cell2)
                MainForm.ASSERT(false);
            else
            {
                CellList listOfPeers = GetListOfPeers(cell1);
                for (int i = 0; i < listOfPeers.Count; i++)
                {
                    Cell c = listOfPeers[i];
                    if (c != cell2 && CellList.CellsArePeers(c, cell2))
                        ret.Add(c);
                }
            }
            return ret;
        }

        /// <summary>
        /// cellList needs at least one cell, because every branch reads index 0.
        /// </summary>
        public static CellList GetListOfPeers(CellList cellList) //returns all peers (excluding the cells) of the cells in the list that are common to all of them
        {
            CellList ret;
            ret = new CellList();

            if (cellList.Count == 1)
                ret = GetListOfPeers(cellList[0]);
            else
            {
                bool rowMatch = true, colMatch = true, blockMatch = true;
                for (int i = 1; i < cellList.Count; i++)
                {
                    rowMatch = rowMatch && cellList[0].Row == cellList[i].Row;
                    colMatch = colMatch && cellList[0].Col == cellList[i].Col;
                    blockMatch = blockMatch && cellList[0].Block == cellList[i].Block;
                }

                // When all cells are in one row, the result is the rest of that row. If they also
                // share a block, the block cells outside that row are added as well.
                if (rowMatch)
                {
                    ret.Add(CellList.GetListOfPeersInRow(cellList));
                    if (blockMatch)
                    {
                        for (int i = 0; i < Game.GameSize; i++)
                        {
                            BICell bicell = new BICell(cellList[0].Block, i);
                            if (bicell.Row != cellList[0].Row)
                                ret.Add(bicell);
                        }
                    }
                }
                else if (colMatch)
                {
                    ret.Add(CellList.GetListOfPeersInCol(cellList));
                    if (blockMatch)
                    {
                        for (int i = 0; i < Game.GameSize; i++)
                        {
                            BICell bicell = new BICell(cellList[0].Block, i);
                            if (bicell.Col != cellList[0].Col)
                                ret.Add(bicell);
                        }
                    }
                }
                else if (blockMatch)
                    ret.Add(CellList.GetListOfPeersInBlock(cellList));
                else if (cellList.Count == 2 && cellList[0].Block / Game.GameOrder != cellList[1].Block / Game.GameOrder
                    && cellList[0].Block % Game.GameOrder != cellList[1].Block % Game.GameOrder)
                {
                    ret.Add(new Cell(cellList[0].Row, cellList[1].Col));
                    ret.Add(new Cell(cellList[1].Row, cellList[0].Col));
                }
                else
                {
                    // General case: start from the peers of the first cell and drop any cell that
                    // fails to be a peer of another listed cell, or that is one of them. The loop
                    // walks backwards so that removing an item does not shift items not yet
                    // checked.
                    ret = CellList.GetListOfPeers(cellList[0]);
                    for (int i = ret.Count - 1; i >= 0; i--)
                    {
                        for (int j = 1; j < cellList.Count; j++)
                        {
                            if (!CellList.CellsArePeers(ret[i], cellList[j]) || ret[i] == cellList[j])
                            {
                                ret.Remove(ret[i]);
                                break;
                            }
                        }
                    }
                }
            }

            return ret;
        }

        public static CellList GetListOfPeersInRow(Cell cell)
        {
            return GetListOfPeersInRow(new CellList(cell));
        }

        /// <summary>
        /// Gathers the columns of the given cells into a Set and returns the cells of the same row
        /// whose columns are not in it. Every cell must lie in the first cell's row, which is
        /// checked by assertion.
        /// </summary>
        public static CellList GetListOfPeersInRow(CellList cellList)
        {
            Set set;
            set = Set.EmptySet;

            for (int i = 0; i < cellList.Count; i++)
            {
                MainForm.ASSERT(cellList[0].Row == cellList[i].Row); //they gotta be in the same row

                set = set + cellList[i].Col;
            }

            CellList ret;
            ret = new CellList();

            Cell cell;
            cell = Cell.Null;
            // A single template cell has its row fixed here and its column changed for each cell
            // added.
            cell.Row = cellList[0].Row;

            for (int i = 0; i < Game.GameSize; i++)
            {
                if (!set.Contains(i))
                {
                    cell.Col = i;
                    ret.Add(cell);
                }
            }

            return ret;
        }

        public static CellList GetListOfPeersInCol(Cell cell)
        {
            return GetListOfPeersInCol(new CellList(cell));
        }

        /// <summary>
        /// The same as the row version with rows and columns swapped: it returns the cells of the
        /// shared column at rows not held by the input.
        /// </summary>
        public static CellList GetListOfPeersInCol(CellList cellList)
        {
            Set set;
            set = Set.EmptySet;

            for (int i = 0; i < cellList.Count; i++)
            {
                MainForm.ASSERT(cellList[0].Col == cellList[i].Col); //they gotta be in the same col

                set = set + cellList[i].Row;
            }

            CellList ret;
            ret = new CellList();

            Cell cell;
            cell = Cell.Null;
            cell.Col = cellList[0].Col;

            for (int i = 0; i < Game.GameSize; i++)
            {
                if (!set.Contains(i))
                {
                    cell.Row = i;
                    ret.Add(cell);
                }
            }

            return ret;
        }

        public static CellList GetListOfPeersInBlock(Cell cell)
        {
            return GetListOfPeersInBlock(new CellList(cell));
        }

        /// <summary>
        /// Works like the row version, but uses positions inside the block (Index) and builds the
        /// result through BICell with the block fixed. Add(BICell) stores bicell.Cell.
        /// </summary>
        public static CellList GetListOfPeersInBlock(CellList cellList)
        {
            Set set;
            set = Set.EmptySet;

            for (int i = 0; i < cellList.Count; i++)
            {
                MainForm.ASSERT(cellList[0].Block == cellList[i].Block); //they gotta be in the same block

                set = set + cellList[i].Index;
            }

            CellList ret;
            ret = new CellList();

            Cell cell;
            cell = Cell.Null;
            BICell bicell;
            bicell = cell.BICell;
            bicell.Block = cellList[0].Block;

            for (int i = 0; i < Game.GameSize; i++)
            {
                if (!set.Contains(i))
                {
                    bicell.Index = i;
                    ret.Add(bicell);
                }
            }

            return ret;
        }
        #endregion
        #region GetListOfPeersInCellList & CellsArePeers
        /// <summary>
        /// The cell is included when it appears in cellList, since CellsArePeers treats a cell as
        /// its own peer.
        /// </summary>
        public static CellList GetListOfPeersInCellList(Cell cell, CellList cellList) //gets list of peers of cell in the cellList.
        {
            CellList ret;
            ret = new CellList();
            foreach (Cell c in cellList)
                if (CellList.CellsArePeers(cell, c))
                    ret.Add(c);

            return ret;
        }

        /// <summary>
        /// True when the cells share a row, a column or a block, so it is also true for identical
        /// cells.
        /// </summary>
        public static bool CellsArePeers(Cell cell1, Cell cell2)
        {
            return cell1.Row == cell2.Row || cell1.Col == cell2.Col || cell1.Block == cell2.Block;
        }

        /// <summary>
        /// True only when all three pairs of cells are peers.
        /// </summary>
        public static bool CellsArePeers(Cell cell1, Cell cell2, Cell cell3)
        {
            return CellsArePeers(cell1, cell2) && CellsArePeers(cell2, cell3) && CellsArePeers(cell3, cell1);
        }
        #endregion
        #region Misc
        /// <summary>
        /// Builds each element with new Cell(this[i]) and adds it straight to the new list.
        /// </summary>
        public CellList Clone()
        {
            CellList ret;
            ret = new CellList();

            for (int i = 0; i < Count; i++)
            {
                Cell cell;
                cell = new Cell(this[i]);

                ret.Add(cell);
            }

            return ret;
        }

        /// <summary>
        /// Appends to whatever the list already holds rather than replacing it. When
        /// Game.FileReadVersion is below 9, nothing is read from the stream and the method still
        /// returns true.
        /// </summary>
        public bool Read(BinaryReader reader)
        {
            if (Game.FileReadVersion >= 9)
            {
                int key = reader.ReadInt32();
                // A key other than the one Write emits means the stream is not at a cell list, so
                // reading stops with an exception.
                if (key != m_CellListKey)
                    throw new Exception();

                // Read the number of cells in the list
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    Cell cell = new Cell();
                    cell.Read(reader);
                    base.Add(cell);
                }
            }

            return true;
        }

        /// <summary>
        /// Writes the marker key, the Int32 count and then each cell, in the order that Read
        /// consumes them.
        /// </summary>
        public bool Write(BinaryWriter writer)
        {
            writer.Write(m_CellListKey);
            // Write the number of cells in the list
            writer.Write(Count);
            for (int i = 0; i < Count; i++)
                this[i].Write(writer);

            return true;
        }
        #endregion
        /// <summary>
        /// Marker value written before every list and checked by Read.
        /// </summary>
        private static int m_CellListKey = 11215;
    }
}
