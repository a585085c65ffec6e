namespace CyviRo
{
    public class Solution
    {
        public int m_nCells;
        public int[] m_board;

        private Solution() { } // so it can't be called

        // A new solution containing unassigned cells
        public Solution(int nCells)
        {
            m_nCells = nCells;
            m_board = new int[nCells];
        }
    }
}
