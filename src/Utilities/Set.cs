/*
 * Holds a set of small non-negative integers, the Sudoku candidate digits, as the bits of one
 * UInt32, with element i stored in bit i. A static UniverseSize shared by every Set bounds the
 * element asserts, Size, enumeration and UniverseSet, so it must be set before those are used.
 * Every operator builds and returns a new value and leaves its operands unchanged. Elements map to
 * characters through Game.Digits(), and Read and Write move the bits to and from game files, with
 * the width read depending on FileReadVersion.
 */
using System;
using System.IO;

namespace Utilities {
	// A 32-bit set class. With default universe of 9 items,
	// suitable for determining unique Sudoku answers while
	// leaving room for more digits to be added later.

	/// <summary>
	/// Mutable Set class.
	/// Supports up to 32 unique elements (set bits).
	/// </summary>
	public struct Set {
		/// <summary>
		/// Zero until assigned, so until then Size is 0 and enumeration finds nothing.
		/// </summary>
		private static int m_nUniverseSize = 0;
		/// <summary>
		/// Determines the number of bits used by sets.
		/// </summary>
		public static int UniverseSize {
			get {
				return m_nUniverseSize;
			}
			set {
				m_nUniverseSize = value;
			}
		}

		private UInt32 m_s;

		/// <summary>
		/// Union operator.
		/// </summary>
		public static Set operator +( Set set1, Set set2 ) {
			Set set;
			set.m_s = set1.m_s | set2.m_s;
			return set;
		}

		/// <summary>
		/// Adds an element to set.
		/// </summary>
		public static Set operator +( Set set, int element ) {
			CyviRo.MainForm.ASSERT( element >= 0 && element < m_nUniverseSize );
			Set newSet;
			// Element 3 sets bit 3, which adds 8 to the mask.
			newSet.m_s = set.m_s | ( (UInt32)1 << element );
			return newSet;
		}

		// difference
		/// <summary>
		/// Returns set1 - set2.
		/// </summary>
		public static Set operator -( Set set1, Set set2 ) {
			Set set;
			// Keeps the bits of set1 that are not in set2, so {1,2,3} - {2} gives {1,3}.
			set.m_s = set1.m_s & ~set2.m_s;
			return set;
		}

		/// <summary>
		/// Removes element from set.
		/// Note that if you try to remove an element not in set, we just return the set.
		/// </summary>
		public static Set operator -( Set set, int element ) {
			CyviRo.MainForm.ASSERT( element >= 0 && element < m_nUniverseSize );
			Set newSet;
			newSet.m_s = set.m_s & ~( (UInt32)1 << element );
			return newSet;
		}

		/// <summary>
		/// Intersection.
		/// </summary>
		public static Set operator *( Set set1, Set set2 ) {
			Set set;
			set.m_s = set1.m_s & set2.m_s;
			return set;
		}

		/// <summary>
		/// Exclusive or. Any set, e.g., Set ^ Set.UniverseSet lets you complement
		/// (NOT) any Set.
		/// </summary>
		public static Set operator ^( Set set1, Set set2 ) {
			Set set;
			set.m_s = set1.m_s ^ set2.m_s;
			return set;
		}
		/// <summary>
		/// Exclusive or. Any set, e.g., Set ^ Set.UniverseSet lets you complement
		/// (NOT) any Set.
		/// </summary>
		public static Set operator ^( Set set, int element ) {
			CyviRo.MainForm.ASSERT( element >= 0 && element < m_nUniverseSize );
			Set newSet;
			newSet.m_s = set.m_s ^ ( (UInt32)1 << element );
			return newSet;
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public Set( Set set ) {
			this = set;
		}

		/// <summary>
		/// Creates a set containing 1 element.
		/// </summary>
		public Set( int element ) {
			// Unlike the element operators, these constructors do not assert that the element is
			// in range.
			m_s = (UInt32)1 << element;
		}

		/// <summary>
		/// Creates a set containing 2 elements.
		/// </summary>
		public Set( int element1, int element2 ) {
			m_s = ( (UInt32)1 << element1 ) | ( (UInt32)1 << element2 );
		}

		/// <summary>
		/// Returns empty set.
		/// </summary>
		public static Set EmptySet {
			get {
				Set set;
				set.m_s = 0;
				return set;
			}
		}

		/// <summary>
		/// Returns universal set.
		/// (Set{0-UniverseSize}).
		/// </summary>
		public static Set UniverseSet {
			get {
				Set set;
				// A universe of 9 gives 2^9 - 1 = 511, which is bits 0 through 8.
				set.m_s = ( (UInt32)1 << m_nUniverseSize ) - 1;
				return set;
			}
		}
		public override int GetHashCode() {
			// The hash is the bit pattern itself, so equal sets hash alike.
			return (int)m_s;
		}

		public static bool operator ==( Set set1, Set set2 ) {
			return set1.m_s == set2.m_s;
		}

		public static bool operator ==( Set set, int element ) {
			// True only when the set is exactly {element}, so {3,5} == 3 is false.
			return set.m_s == ( (UInt32)1 << element );
		}

		/// <summary>
		/// Comparison operator.
		/// </summary>
		public static bool operator !=( Set set1, Set set2 ) {
			return !( set1 == set2 );
		}

		/// <summary>
		/// Comparison operator.
		/// </summary>
		public static bool operator !=( Set set, int element ) {
			return !( set == element );
		}

		/// <summary>
		/// Tests for empty set.
		/// </summary>
		public bool IsEmpty {
			get {
				return m_s == 0;
			}
		}

		/// <summary>
		/// Determines if set has a single element.
		/// </summary>
		public bool IsSingle {
			get {
				return Size == 1;
			}
		}

		/// <summary>
		/// Test is element set is a member of current set.
		/// </summary>
		public bool Contains( int element ) {
			CyviRo.MainForm.ASSERT( element >= 0 && element < m_nUniverseSize );
			return ( ( m_s & ( (UInt32)1 << element ) ) != 0 );
		}

		/// <summary>
		/// Tests to see if current set contains set.
		/// </summary>
		public bool Contains( Set set ) {
			// Every bit of set must be present, so the empty set is contained in any set.
			return ( m_s & set.m_s ) == set.m_s;
		}

		/// <summary>
		/// Test to see if current set is a subset of otherSet.
		/// </summary>
		public bool IsASubsetOf( Set set ) {
			return set.Contains( this );
		}

		/// <summary>
		/// For use in enumeration.
		/// </summary>
		public bool GetSingleElement( ref int element ) {
			int current = 0;
			int next = 0;
			bool b;
			// One element means a first exists and no next follows it; an empty or larger set
			// returns false and leaves element unchanged.
			if( GetFirstElement( ref current ) && !GetNextElement( current, ref next ) ) {
				element = current;
				b = true;
			} else
				b = false;
			return b;
		}

		/// <summary>
		/// For use in enumeration.
		/// </summary>
		public bool GetFirstElement( ref int element ) {
			bool found = false;
			for( int i = 0; i < m_nUniverseSize && !found; i++ ) {
				if( Contains( i ) ) {
					element = i;
					found = true;
				}
			}
			return found;
		}

		/// <summary>
		/// For use in enumeration.
		/// </summary>
		private bool GetNextElement( int prevElement, ref int element ) {
			bool found = false;
			for( int i = prevElement + 1; i < m_nUniverseSize; i++ ) {
				if( Contains( i ) ) {
					element = i;
					found = true;
					break;
				}
			}
			return found;
		}

		/// <summary>
		/// For use in direct access (GetFirstElement, GetNextElement are most efficient).
		/// </summary>
		public bool GetElement( int index, ref int element ) {
			CyviRo.MainForm.ASSERT( index >= 0 );
			// Walks forward from the first element index times; for {1,4,6}, index 2 steps from 1
			// to 4 and returns 6.
			bool b = GetFirstElement( ref element );
			if( index == 0 )
				return b;
			else {
				int current = element;
				for( int i = 1; i < index; i++ ) {
					GetNextElement( current, ref current );
				}
				return GetNextElement( current, ref element );
			}
		}

		///////////////////////////////
		// routines using characters //
		///////////////////////////////

		public bool GetSingleElement( ref char c ) {
			int element = -1;
			bool b = GetSingleElement( ref element );
			// The char overloads map the found element through Game.Digits() and leave c alone
			// when nothing is found.
			if( b )
				c = CyviRo.Game.Digits()[element];
			return b;
		}

		public bool GetFirstElement( ref char c ) {
			int element = -1;
			bool b = GetFirstElement( ref element );
			if( b )
				c = CyviRo.Game.Digits()[element];
			return b;
		}

		public bool GetElement( int index, ref char c ) {
			int element = -1;
			bool b = GetElement( index, ref element );
			if( b )
				c = CyviRo.Game.Digits()[element];
			return b;
		}

		public static char ElementToChar( int element ) {
			return CyviRo.Game.Digits()[element];
		}

		public static int CharToElement( char c ) {
			// A character not in Game.Digits() maps to element 0.
			int element = CyviRo.Game.Digits().IndexOf( c );
			if( element < 0 )
				element = 0;
			return element;
		}

		/// <summary>
		/// Divides universe into all possible subsets of desired size.
		/// </summary>
		public static Set[] GetAllKSubsets( int n, int k ) {
			CyviRo.MainForm.ASSERT( n <= 16 );
			// Tries every mask below 2^n in ascending order and keeps those with k bits; n = 4 and
			// k = 2 yield 3, 5, 6, 9, 10 and 12, six subsets matching the binomial coefficient
			// checked at the end.
			int nSize = MyMath.BinomialCoefficient( n, k );					// the number of subsets we'll get from this
			int index = 0;
			Set[] array = new Set[nSize];

			Set set;
			for( int i = 0; i < ( 1 << n ); i++ ) {
				set.m_s = (UInt32)i;
				if( set.Size == k ) {
					array[index] = set;
					index++;
				}
			}

			CyviRo.MainForm.ASSERT( index == nSize );
			return array;
		}

		/// <summary>
		/// Determines the size (number of bits set) set.
		/// </summary>
		public int Size {
			get {
				int size = 0;
				// Counts only the bits below UniverseSize, so any bits above it are ignored here.
				for( int i = 0; i < m_nUniverseSize; i++ ) {
					if( Contains( i ) )
						size++;
				}
				return size;
			}
		}

		public bool Read( BinaryReader reader ) {
			// Version 10 and later, and versions before 6, read 32 bits; versions 6 through 9 read
			// 16 bits, which is enough for a 9-element universe.
			if( CyviRo.Game.FileReadVersion >= 10 ) {
				m_s = reader.ReadUInt32();
			} else {
				if( CyviRo.Game.FileReadVersion < 6 ) {
					m_s = reader.ReadUInt32();
				} else {
					m_s = reader.ReadUInt16();
				}
			}
			return true;
		}

		public bool Write( BinaryWriter writer ) {
			// Always writes all 32 bits, the width that the version-10 branch of Read expects.
			writer.Write( m_s );
			return true;
		}

		public override string ToString() {
			string s = "{";
			int added = 0;
			string digits = CyviRo.Game.Digits();
			// Lists members in ascending order as their digit characters, comma-separated in
			// braces; elements 1 and 4 give "{" + digits[1] + "," + digits[4] + "}".
			for( int i = 0; i < UniverseSize; i++ ) {
				if( Contains( i ) ) {
					if( added > 0 )
						s += ",";
					s += digits[i].ToString();
					added++;
				}
			}
			s += "}";
			return s;
		}

	}
}
