/*
 * Holds solving hints as a tree in which each node carries a rule, an explanation, a set and three
 * cell lists, and each leaf is the end of one hint path. Add and Remove keep cached leaf and node
 * counts up to date on every ancestor, and GetLeafHint, HintCount and GetHint rely on those counts
 * to turn a flat index into a root-to-leaf path. Prune compares leaves pairwise and cuts duplicate
 * or deeper branches until a whole pass removes nothing. GetHint joins the explanations and cell
 * lists found along the chosen path. Read and Write store the tree recursively, and the field
 * order in one must match the field order in the other.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CyviRo
{
    public class Hint
    {
        /// <summary>
        /// Prune depends on the order of these values. It tests the ranges
        /// ePlainSingle..eHiddenSingleBlock, ePlainSubsetRow..ePlainSubsetBlock and
        /// eHiddenSubsetRow..eHiddenSubsetBlock, and it drops the hint with the larger value, so
        /// reordering or inserting members changes which hints survive.
        /// </summary>
        public enum HintRule
        {
            eInvalid,
            ePlainSingle,
            eHiddenSingleRow,
            eHiddenSingleCol,
            eHiddenSingleBlock,
            ePlainSubsetRow,
            ePlainSubsetCol,
            ePlainSubsetBlock,
            eHiddenSubsetRow,
            eHiddenSubsetCol,
            eHiddenSubsetBlock,
            eBlockDominatesRow,
            eBlockDominatesCol,
            eRowDominatesBlock,
            eColDominatesBlock,
            eUniqueRectangle,
            eXWing,
            eXWing2,
            eXYWing,
            eXYZWing,
            eXYChain,
            eColoring1,
            eColoring
        }

        private const int nDumpIndent = 5;

        private string m_sExplanation;
        private CellList m_CellList1;
        private CellList m_CellList2;
        private CellList m_CellList3;
        private HintRule m_nRule;
        private Utilities.Set m_Set;
        private Hint m_Parent;
        private List<Hint> m_SubhintList = new List<Hint>();
        private bool m_bSubhintRequired;
        /// <summary>
        /// Number of leaves under this node. A node with no children counts itself, so the smallest
        /// value is 1 and never 0.
        /// </summary>
        private int m_nLeafNodes;
        /// <summary>
        /// Starts at 1 and goes up or down by one on this node and on every ancestor for each Add
        /// or Remove, whatever the size of the attached subtree.
        /// </summary>
        private int m_nTotalNodes;
        private int m_nNodeNumber = -1;
        /// <summary>
        /// Taken from the static counter by the default constructor, copied by the copy constructor
        /// and replaced by Read.
        /// </summary>
        private int m_nHintNumber = -1;
        static private int m_nNodeNumberStart;
        static private int m_nNodeNumberCount = 0;
        static private int m_nHintNumberCount = 0;
        private bool m_bAlreadyShown;
        private bool m_bAlreadyExplained;
        /// <summary>
        /// Written at the start of every serialized hint and checked at the start of every read
        /// one, so the reader stops when it is out of step with the data.
        /// </summary>
        static private int m_HintKey = 0x1134C;  

        static private int recursionDepth = 0;

        /// <summary>
        /// The three cell lists start empty rather than null because GetHashCode, Matches and Write
        /// use them without checking for null.
        /// </summary>
        public Hint()
        {
            m_CellList1 = new CellList();
            m_CellList2 = new CellList();
            m_CellList3 = new CellList();

            m_nRule = HintRule.eInvalid;
            m_nHintNumber = m_nHintNumberCount++;

            LeafNodes = 1;
            TotalNodes = 1;
        }

        /// <summary>
        /// Makes a deep copy that is detached from any parent. The cell lists are cloned and each
        /// child is copied recursively. Counts are reset to 1 and rebuilt by Add as the copied
        /// children are attached. The hint number is kept, so the copy and the source share it.
        /// </summary>
        public Hint( Hint hIn )                   
        {
            m_Parent = null;
            m_bSubhintRequired = hIn.m_bSubhintRequired;
            m_nLeafNodes = 1;
            m_nTotalNodes = 1;
            m_nNodeNumber = -1;
            m_nHintNumber = hIn.m_nHintNumber;
            m_bAlreadyShown = hIn.m_bAlreadyShown;
            m_bAlreadyExplained = hIn.m_bAlreadyExplained;

            Explanation = hIn.Explanation;
            // Set is assigned directly, not cloned the way the cell lists are.
            Set = hIn.Set;
            Rule = hIn.Rule;

            if( hIn.CellList1 != null )
            {
                CellList1 = hIn.CellList1.Clone();
            }
            else
            {
                CellList1 = null;
            }

            if( hIn.CellList2 != null )
            {
                CellList2 = hIn.CellList2.Clone();
            }
            else
            {
                CellList2 = null;
            }

            if( hIn.CellList3 != null )
            {
                CellList3 = hIn.CellList3.Clone();
            }
            else
            {
                CellList3 = null;
            }

            // Create a deep copy of the SubhintList.
            SubhintList = new List<Hint>();

            // Each child is copied and attached with Add so that this copy's LeafNodes and
            // TotalNodes come out the same as they would for a freshly built tree.
            for( int i = 0; i < hIn.SubhintList.Count; ++i )
            {
                Hint hint = new Hint(hIn.SubhintList[i]);
                this.Add( hint );
            }
        }

        /// <summary>
        /// Attaches a child and adjusts the counts on this node and every ancestor up to the root.
        /// Example: a childless node (1 leaf) that gets a child with 3 leaves gains 2 and now has
        /// 3; a second child with 2 leaves adds 2 more, giving 5.
        /// </summary>
        public void Add( Hint hint )
        {
            hint.Parent = this;
            SubhintList.Add( hint );

            // If we've already added one child node, then adding another child node only
            // adds enough to delete.
            int nNewLeafNodeCount;

            // The first child replaces this node as a leaf, so one is taken off the child's leaf
            // count.
            if( SubhintList.Count == 1 )
            {
                nNewLeafNodeCount = hint.LeafNodes - 1;
            }
            else
            {
                nNewLeafNodeCount = hint.LeafNodes;
            }

            // We need to update the leaf node count and total node count of all of
            // our parent nodes.
            for( Hint h = this; h != null; h = h.Parent )
            {
                // Every ancestor gets the same change because each ancestor's leaf set contains
                // this node's leaves.
                h.LeafNodes += nNewLeafNodeCount;
                h.TotalNodes += 1;
            }
        }

        /// <summary>
        /// Adds the hint only if no node on the chain from this node up to the root has the same
        /// hash. This stops a hint from repeating one of its own ancestors. Siblings are not
        /// checked, and only the hash is compared, not Matches. Returns whether the hint was added.
        /// </summary>
        public bool AddIfNew( Hint hint )
        {
            bool bRetVal = true;

            int nKey = hint.GetHashCode();
            for( Hint hInt = this; hInt != null; hInt = hInt.Parent )
            {
                if( hInt.GetHashCode() == nKey )
                {
                    bRetVal = false;
                    break;
                }
            }

            if( bRetVal == true )
            {
                this.Add( hint );
            }

            return bRetVal;
        }

        /// <summary>
        /// Reverses Add. It detaches the child and subtracts its leaves and one node from this node
        /// and from every ancestor. Returns false and changes nothing if the hint is not a direct
        /// child.
        /// </summary>
        public bool Remove( Hint hint )
        {
            bool bRetVal = SubhintList.Remove( hint );
            if( bRetVal == true )
            {
                // We're no longer the parent.
                hint.Parent = null;

                // If we had only one child node, then deleting that child node removes
                // them all.
                int nRemovedLeafNodeCount;

                // When the last child goes, this node becomes a leaf again and counts as 1, so one
                // fewer leaf is subtracted.
                if( SubhintList.Count == 0 )
                {
                    nRemovedLeafNodeCount = hint.LeafNodes - 1;
                }
                else
                {
                    nRemovedLeafNodeCount = hint.LeafNodes;
                }

                // We need to update the leaf node count and total node count of all of
                // our parent nodes.
                for( Hint h = this; h != null; h = h.Parent )
                {
                    h.LeafNodes -= nRemovedLeafNodeCount;
                    h.TotalNodes -= 1;
                }
            }

            return bRetVal;
        }

        public void Dump()
        {
            m_nNodeNumberStart = m_nNodeNumberCount++;

            Dump2( 0 );
        }

        /// <summary>
        /// Empties the whole subtree by repeatedly taking leaf 0 and detaching it from its parent.
        /// A parent whose last child is removed becomes a leaf itself, so interior nodes are
        /// removed on later rounds. The loop ends when this node has no children.
        /// </summary>
        public void Clear()
        {
            while( SubhintList.Count > 0 )
            {
                Hint hint = GetLeafHint( 0 );
                hint.Parent.Remove( hint );
            }
        }

        private void Dump2( int nChildDepth )
        {
        }

        /// <summary>
        /// Adds up the rule, the explanation, the set and every cell's hash. Because addition does
        /// not depend on order, the same cells in another order or in another of the three lists
        /// give the same value. Null cell lists are not handled here.
        /// </summary>
        public override int GetHashCode()
        {
            int nRetVal = 0;

            nRetVal += (int)Rule;
            if( Explanation != null )
            {
                nRetVal += Explanation.GetHashCode();
            }
            nRetVal += Set.GetHashCode();
            
            for( int i = 0; i < CellList1.Count; ++i )
            {
                nRetVal += CellList1[i].GetHashCode();
            }

            for( int i = 0; i < CellList2.Count; ++i )
            {
                nRetVal += CellList2[i].GetHashCode();
            }

            for( int i = 0; i < CellList3.Count; ++i )
            {
                nRetVal += CellList3[i].GetHashCode();
            }

            return nRetVal;
        }

        /// <summary>
        /// Runs passes over all leaves. After any removal the pass is abandoned and restarted,
        /// because removing a branch shifts the leaf indices and changes LeafNodes. The method
        /// returns only after a full pass removes nothing.
        /// </summary>
        public void Prune()
        {
            bool bPruning;
            do
            {
                bPruning = false;
                // The bPruning test in both loop conditions ends the scan right after one removal.
                for( int i = 0; ( i < LeafNodes ) && ( bPruning == false ); ++i )
                {
                    Hint hint1 = GetLeafHint(i);

                    // We should never see one of these.
                    if( hint1.SubhintRequired == true )
                    {
                        // A leaf still marked as needing a subhint is an unfinished path, so only
                        // that leaf is removed.
                        RemoveBranch( hint1, 1 );
                        bPruning = true;
                        break;
                    }

                    for( int j = i + 1; ( j < LeafNodes ) && ( bPruning == false ); ++j )
                    {
                        Hint hint2 = GetLeafHint( j );

                        // Do they belong to the same hierarchy?
                        int nPathLength = GetMatchingPathLength( hint1, hint2 );
                        // A positive length means the two leaves match each other, and possibly
                        // some ancestors match too. The deeper path is removed. When both paths
                        // have the same depth this test removes nothing and the rule tests below
                        // decide.
                        if( nPathLength > 0 )
                        {
                            int nHint1PathLength = GetPathLength( hint1 );
                            int nHint2PathLength = GetPathLength( hint2 );

                            // Remove the longest of the two.
                            if( nHint1PathLength > nHint2PathLength )
                            {
                                // RemoveBranch climbs at most nPathLength levels and stops at the
                                // first ancestor that still has other children, so shared
                                // ancestors counted in the length are not removed.
                                RemoveBranch( hint1, nPathLength );
                                bPruning = true;
                            }
                            else if( nHint2PathLength > nHint1PathLength )
                            {
                                RemoveBranch( hint2, nPathLength );
                                bPruning = true;
                            }
                        }

                        // If they're both plain singles or pointing sets remove the
                        // later of the two.
                        if( ( bPruning == false ) &&
                            ( hint1.Rule >= HintRule.ePlainSingle ) &&
                            ( hint1.Rule <= HintRule.eHiddenSingleBlock) &&
                            ( hint2.Rule >= HintRule.ePlainSingle ) &&
                            ( hint2.Rule <= HintRule.eHiddenSingleBlock) )
                        {
                            // If the pointing sets are different, don't prune.
                            if( hint1.CellList1.Equals( hint2.CellList1 ) )
                            {
                                // Of two single-type hints with equal CellList1, the one with the
                                // larger rule value is dropped. When the rules are equal, hint2
                                // (the higher leaf index) is dropped.
                                if( hint1.Rule > hint2.Rule )
                                {
                                    RemoveBranch( hint1, 1 );
                                }
                                else
                                {
                                    RemoveBranch( hint2, 1 );
                                }

                                bPruning = true;
                            }
                        }

                        // If they're both plain subsets remove the later of the two
                        if( ( bPruning == false ) &&
                            ( hint1.Rule >= HintRule.ePlainSubsetRow ) &&
                            ( hint1.Rule <= HintRule.ePlainSubsetBlock) &&
                            ( hint2.Rule >= HintRule.ePlainSubsetRow ) &&
                            ( hint2.Rule <= HintRule.ePlainSubsetBlock) )
                        {
                            // If the pointing sets are different, don't prune.
                            if( hint1.CellList2.Equals( hint2.CellList2 ) )
                            {
                                // Plain subsets are compared by CellList2, while singles and
                                // hidden subsets are compared by CellList1.
                                if( hint1.Rule > hint2.Rule )
                                {
                                    RemoveBranch( hint1, 1 );
                                }
                                else
                                {
                                    RemoveBranch( hint2, 1 );
                                }

                                bPruning = true;
                            }
                        }

                        // If they're both hidden subsets remove the later of the two
                        if( ( bPruning == false ) &&
                            ( hint1.Rule >= HintRule.eHiddenSubsetRow ) &&
                            ( hint1.Rule <= HintRule.eHiddenSubsetBlock) &&
                            ( hint2.Rule >= HintRule.eHiddenSubsetRow ) &&
                            ( hint2.Rule <= HintRule.eHiddenSubsetBlock) )
                        {
                            // If the pointing sets are different, don't prune.
                            if( hint1.CellList1.Equals( hint2.CellList1 ) )
                            {
                                if( hint1.Rule > hint2.Rule )
                                {
                                    RemoveBranch( hint1, 1 );
                                }
                                else
                                {
                                    RemoveBranch( hint2, 1 );
                                }

                                bPruning = true;
                            }
                        }
                    }
                }

            } while( bPruning == true );
        }

        /// <summary>
        /// Removes the leaf, then keeps removing each parent that has been left without children,
        /// for up to nLength levels in total. It stops at the first parent that still has children.
        /// </summary>
        private void RemoveBranch( Hint hint, int nLength )
        {
            Hint hParent;
            for( int i = 0; i < nLength; ++i )
            {
                hParent = hint.Parent;
                hParent.Remove( hint );

                // A parent that still has other children stays. Since Remove has already turned an
                // emptied parent back into a leaf, the next step can remove that parent the same
                // way.
                if( hParent.SubhintList.Count > 0 )
                {
                    break;
                }

                hint = hParent;
            }
        }

        /// <summary>
        /// Counts the nodes from hint up to and including this node. This node alone gives 1 and a
        /// direct child gives 2. Returns 0 after the assert if the root is reached without meeting
        /// this node.
        /// </summary>
        private int GetPathLength( Hint hint )
        {
            Hint hParent;
            Hint hInt = hint;
            int nRetVal = 1;

            while( hInt != this )
            {
                hParent = hInt.Parent;
                if( hParent == null )
                {
                    MainForm.ASSERT( false );
                    nRetVal = 0;
                    break;
                }

                ++nRetVal;
                hInt = hParent;
            }

            return nRetVal;
        }

        // Returns 0 if they don't match, or the number of nodes between
        // top of hierarchy and first non-matching node, exclusive. Assumes hint1
        // comes first in testing explanations.
        private int GetMatchingPathLength( Hint hint1, Hint hint2 )
        {
            // The walk below moves both nodes up one level per step. If the two paths join, the
            // shared ancestors match themselves and are counted, and the walk can continue past
            // this node up to the top of the tree.
            MainForm.ASSERT( ( hint1.SubhintList.Count == 0 ) && ( hint2.SubhintList.Count == 0 ) );
            int nRetVal = 0;

            Hint h1, h2;
            for( h1 = hint1, h2 = hint2;
                 ( h1 != null ) && ( h2 != null );
                 h1 = h1.Parent, h2 = h2.Parent )
            {
                if( Matches( h1, h2 ) == false )
                {
                    break;
                }
                else
                {
                    ++nRetVal;
                }
            }

            return nRetVal;
        }

        static private bool Matches( Hint hint1, Hint hint2 )
        {
            // Explanation is compared with the string == operator, so equal text matches even when
            // the string instances differ.
            bool bRetVal = ( hint1.Explanation == hint2.Explanation ) &&
                            ( hint1.CellList1.Equals( hint2.CellList1 ) ) &&
                            ( hint1.CellList2.Equals( hint2.CellList2 ) ) &&
                            ( hint1.CellList3.Equals( hint2.CellList3 ) ) &&
                            ( hint1.Set == hint2.Set ) &&
                            ( hint1.Rule == hint2.Rule );

            return bRetVal;
        }

        /// <summary>
        /// Finds the n-th leaf, counting from zero, in depth-first order. Each child takes up a
        /// range of indices as wide as its LeafNodes. Example: children with 2 and 3 leaves give
        /// ranges 0–1 and 2–4, so n = 3 goes to the second child as its local leaf 1.
        /// </summary>
        public Hint GetLeafHint( int n )
        {
            Hint hint = null;
            MainForm.ASSERT( ( n >= 0 ) && ( n < LeafNodes ) );

            // A childless node is its own single leaf and is returned for n = 0.
            if( SubhintList.Count == 0 )
            {
                hint = this;
            }
            else
            {
                int nIndex = 0;
                for( int i = 0; i < SubhintList.Count; ++i )
                {
                    int nHintCount = SubhintList[i].LeafNodes;
                    if( nIndex + nHintCount > n )
                    {
                        hint = SubhintList[i].GetLeafHint( n - nIndex );
                        break;
                    }
                    else
                    {
                        nIndex += nHintCount;
                    }
                }
            }

            return hint;
        }

        public int HintCount
        {
            get
            {
                // A root with nothing attached has no hints, even though its LeafNodes is 1. A
                // childless node that does have a parent counts as one hint.
                if( ( Parent == null ) && ( TotalNodes == 1 ) )
                {
                    return 0;
                }

                return LeafNodes;
            }
        }

        private int LeafNodes
        {
            get { return m_nLeafNodes; }

            set
            { m_nLeafNodes = value;
            }
        }

        private int TotalNodes
        {
            get { return m_nTotalNodes; }

            set
            {
                m_nTotalNodes = value;
            }
        }


        /// <summary>
        /// Creates fresh output lists and an empty string, then follows the path to hint number
        /// nHint. Returns false when nHint is outside the range of hints this tree holds.
        /// </summary>
        public bool GetHint( int nHint, out CellList hintCellList1, out CellList hintCellList2, out CellList hintCellList3, out string s )
        {
            hintCellList1 = new CellList();
            hintCellList2 = new CellList();
            hintCellList3 = new CellList();

            s = String.Empty;
            return GetHint2( nHint, ref hintCellList1, ref hintCellList2, ref hintCellList3, ref s );
        }

        /// <summary>
        /// Chooses a child by the running HintCount totals, the same way GetLeafHint does. On the
        /// way down it adds each ancestor's explanation, separated by new lines, and adds each
        /// ancestor's CellList2. At the leaf it replaces list 1, adds lists 2 and 3, and adds the
        /// leaf's explanation after a space.
        /// </summary>
        private bool GetHint2( int nHint, ref CellList hintCellList1, ref CellList hintCellList2, ref CellList hintCellList3, ref string s )
        {
            bool bRetVal = false;
            Hint hintRV = new Hint();

            int nIndex = 0;
            if( SubhintList.Count == 0 )
            {
                // Only list 1 is cleared, so lists 2 and 3 keep whatever the ancestors added on
                // the way down.
                hintCellList1.Clear();
                hintCellList1 += CellList1;
                hintCellList2 += CellList2;
                hintCellList3 += CellList3;

                if( s.Length != 0 )
                {
                    s += " ";
                }
        
                s += Explanation;

                bRetVal = true;
            }
            else
            {
                foreach( Hint hint in SubhintList )
                {
                    int nHintCount = hint.HintCount;
                    // Example: children holding 2 and 1 hints with nHint = 2 skip the first child
                    // (nIndex becomes 2) and ask the second child for its hint 0.
                    if( nHint < nIndex + nHintCount )
                    {
                        if( s.Length != 0 )
                        {
                            s += Environment.NewLine;
                        }

                        s += Explanation;

                        hintCellList2 += CellList2;

                        // The index is rebased so that the child counts from zero within its own
                        // range.
                        int nSubHint = nHint - nIndex;
                        bRetVal = hint.GetHint2( nSubHint, ref hintCellList1, ref hintCellList2, ref hintCellList3, ref s );
                        break;
                    }
                    else
                    {
                        nIndex += nHintCount;
                    }
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Rebuilds the hint from data laid out in the order Write uses. The key check throws on a
        /// mismatch. Each child is read recursively and attached with Add so that the cached counts
        /// are rebuilt. For version numbers below 9 nothing is read and true is returned.
        /// </summary>
        public bool Read( BinaryReader reader )
        {
            if( Game.FileReadVersion >= 9 )
            {
                int nReadHintKey = reader.ReadInt32();
                if( nReadHintKey != m_HintKey )
                {
                    throw new Exception();
                }

                m_nHintNumber = reader.ReadInt32();

                Explanation = reader.ReadString();
                // Reads into the existing m_Set instead of creating a new one.
                m_Set.Read( reader );
                Rule = (Hint.HintRule)reader.ReadInt32();
                m_bSubhintRequired = reader.ReadBoolean();
                m_bAlreadyShown = reader.ReadBoolean();
                m_bAlreadyExplained = reader.ReadBoolean();
                m_nNodeNumber = reader.ReadInt32();

                // The copy constructor can leave a cell list null when its source had a null list,
                // so a list is created before it is read into.
                if( CellList1 == null )
                {
                    CellList1 = new CellList();
                }

                if( CellList2 == null )
                {
                    CellList2 = new CellList();
                }

                if( CellList3 == null )
                {
                    CellList3 = new CellList();
                }

                CellList1.Read( reader );
                CellList2.Read( reader );

                // For versions below 12 the third cell list is not read and stays as it was.
                if( Game.m_nReadFileVersion >= 12 )
                {
                    CellList3.Read( reader );
                }

                int nSubhintCount = reader.ReadInt32();

                for( int i = 0; i < nSubhintCount; ++i )
                {
                    Hint newhint = new Hint();
                    ++recursionDepth;
                    newhint.Read( reader );
                    --recursionDepth;
                    Add( newhint );
                }
            }

            return true;
        }

        /// <summary>
        /// Writes the key, then the fields, then the child count and each child recursively. The
        /// order must stay in step with Read. Always returns true.
        /// </summary>
        public bool Write( BinaryWriter writer )
        {
            writer.Write( m_HintKey );

            writer.Write( m_nHintNumber );

            // BinaryWriter.Write(string) throws on null, so a missing explanation is stored as an
            // empty string.
            if( Explanation == null )
            {
                Explanation = String.Empty;
            }

            writer.Write( Explanation );
            m_Set.Write( writer );
            writer.Write( (int)m_nRule );
            writer.Write( m_bSubhintRequired );
            writer.Write( m_bAlreadyShown );
            writer.Write( m_bAlreadyExplained );
            writer.Write( m_nNodeNumber );
            m_CellList1.Write( writer );
            m_CellList2.Write( writer );
            // The third list is always written, which matches Read at versions of 12 and above.
            m_CellList3.Write( writer );

            writer.Write( SubhintList.Count );

            for( int i = 0; i < SubhintList.Count; ++i )
            {
                ++recursionDepth;
                SubhintList[i].Write( writer );
                --recursionDepth;
            }

            return true;
        }

        public string Explanation
        {
            get { return m_sExplanation; }

            set
            {
                m_sExplanation = value;
            }
        }

        public CellList CellList1
        {
            get { return m_CellList1; }

            set
            {
                m_CellList1 = value;
            }
        }

        public CellList CellList2
        {
            get { return m_CellList2; }

            set
            { m_CellList2 = value;
            }
        }

        public CellList CellList3
        {
            get { return m_CellList3; }

            set
            { m_CellList3 = value;
            }
        }

        public Utilities.Set Set
        {
            get { return m_Set; }

            set
            {
                m_Set = value;
            }
        }

        /// <summary>
        /// Meant for a single-node hint. It returns the first rule other than eInvalid found by
        /// walking from this node toward the root. Example: an eInvalid leaf under an eXWing parent
        /// gives eXWing.
        /// </summary>
        public HintRule EffectiveRule
        {
            get
            {
                MainForm.ASSERT( this.TotalNodes == 1 ); // Test hint.
                Hint hint = this;
                while( (hint.Rule == HintRule.eInvalid ) && ( hint.Parent != null ) )
                {
                    hint = hint.Parent;
                }

                MainForm.ASSERT( hint.Rule != HintRule.eInvalid ); // We got to the top of the heirarchy, and didn't find a valid rule.
                return hint.Rule;
            }
        }

        public HintRule Rule
        {
            get { return m_nRule; }

            set
            { m_nRule = value;
            }
        }

        public Hint Parent
        {
            get { return m_Parent; }

            set
            { m_Parent = value;
            }
        }

        public List<Hint> SubhintList
        {
            get { return m_SubhintList; }

            set
            { m_SubhintList = value;
            }
        }

        public bool SubhintRequired
        {
            get { return m_bSubhintRequired; }

            set
            {
                m_bSubhintRequired = value;
            }
        }

        public bool AlreadyExplained
        {
            get { return m_bAlreadyExplained; }

            set
            { m_bAlreadyExplained = value;
            }
        }
    }
}
