/*
 * Holds one bool per cell of the board, GameSize by GameSize, on the row-major grid of Array12.
 * The size is taken from Game.GameSize when the matrix is built. Equals and GetHashCode go by the
 * values held, not by reference, and the copy constructor copies every value. Read and Write move
 * the values in row-major order to and from game files.
 */
using System;
using System.IO;

namespace CyviRo
{
    public class BoolMatrix : Array12<bool>
    {
        public BoolMatrix(bool b)
            : base(Game.GameSize, Game.GameSize)
        {
            for (int i = 0; i < Length; ++i)
                this[i] = b;
        }

        public BoolMatrix(BoolMatrix matrix)
            : base(matrix.GetLength2(0), matrix.GetLength2(1))
        {
            for (int i = 0; i < Length; ++i)
                this[i] = matrix[i];
        }

        public bool this[Cell cell]
        {
            get => this[cell.Row, cell.Col];
            set => this[cell.Row, cell.Col] = value;
        }

        // Row r of the result is column r of this matrix.
        public BoolMatrix Transpose()
        {
            BoolMatrix matrix = new BoolMatrix(this);
            for (int row = 0; row < GetLength2(0); ++row)
            {
                for (int col = 0; col < GetLength2(1); ++col)
                    matrix[col, row] = this[row, col];
            }
            return matrix;
        }

        public override bool Equals(object obj)
        {
            BoolMatrix matrix = obj as BoolMatrix;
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
                hash = hash * 31 + (this[i] ? 1 : 0);
            return hash;
        }

        public bool Read(BinaryReader reader)
        {
            for (int i = 0; i < Length; ++i)
                this[i] = reader.ReadBoolean();
            return true;
        }

        public bool Write(BinaryWriter writer)
        {
            for (int i = 0; i < Length; ++i)
                writer.Write(this[i]);
            return true;
        }
    }
}
