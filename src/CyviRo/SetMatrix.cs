/*
 * Holds one Utilities.Set per cell of the board, GameSize by GameSize, on the row-major grid of
 * Array12. The size is taken from Game.GameSize when the matrix is built. A cell is reached either
 * by a Cell or by row and column. Equals and GetHashCode go by the sets held, not by reference,
 * and the copy constructor copies every set. Read and Write move the sets in row-major order to
 * and from game files.
 */
using System;
using System.IO;
using Set = Utilities.Set;

namespace CyviRo
{
    public class SetMatrix : Array12<Set>
    {
        // Every set starts empty.
        public SetMatrix()
            : base(Game.GameSize, Game.GameSize)
        {
        }

        public SetMatrix(Set set)
            : base(Game.GameSize, Game.GameSize)
        {
            for (int i = 0; i < Length; ++i)
                this[i] = set;
        }

        public SetMatrix(SetMatrix matrix)
            : base(matrix.GetLength2(0), matrix.GetLength2(1))
        {
            for (int i = 0; i < Length; ++i)
                this[i] = matrix[i];
        }

        public Set this[Cell cell]
        {
            get => this[cell.Row, cell.Col];
            set => this[cell.Row, cell.Col] = value;
        }

        // Row r of the result is column r of this matrix.
        public SetMatrix Transpose()
        {
            SetMatrix matrix = new SetMatrix(this);
            for (int row = 0; row < GetLength2(0); ++row)
            {
                for (int col = 0; col < GetLength2(1); ++col)
                    matrix[col, row] = this[row, col];
            }
            return matrix;
        }

        public override bool Equals(object obj)
        {
            SetMatrix matrix = obj as SetMatrix;
            if (matrix == null || matrix.Length != Length)
                return false;

            for (int i = 0; i < Length; ++i)
            {
                if (this[i] != matrix[i])
                    return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            int hash = 0;
            for (int i = 0; i < Length; ++i)
                hash = hash * 31 + this[i].GetHashCode();
            return hash;
        }

        public bool Read(BinaryReader reader)
        {
            for (int i = 0; i < Length; ++i)
            {
                Set set = default(Set);
                set.Read(reader);
                this[i] = set;
            }
            return true;
        }

        public bool Write(BinaryWriter writer)
        {
            for (int i = 0; i < Length; ++i)
                this[i].Write(writer);
            return true;
        }
    }
}
