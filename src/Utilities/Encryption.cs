/*
 * Maps a value below 2^24 to a 32-bit code and back by modular exponentiation. Encrypt sets bit 31
 * as a marker and raises the result to EncKey1. Decrypt raises a code to EncKey2 and throws unless
 * that marker is set and no bit at 24 or above remains.
 */
using System;

namespace Utilities
{
	class Encryption
	{
		// Encryption keys
		static uint EncKey1     = 13879;
		static uint EncKey2     = 300967;
		static uint EncModulus  = 4177250261;
		static int  EncMaxAllowedShift = 24;
		static int  EncSeedShift = 31;
		static uint EncSeed    = 1u<<EncSeedShift;


		public static int Encrypt(int n)				// input is signed
		{
			unchecked	// disable overflow checking
			{
				CyviRo.MainForm.ASSERT( (uint)n < (1<<EncMaxAllowedShift) );	// (1<<24) is 16,777,216
				CyviRo.MainForm.ASSERT( EncSeed < EncModulus );

				return (int)PowerMod( (uint)n | EncSeed, EncKey1, EncModulus );
			}
		}
		public static int Decrypt(uint n)
		{
			uint nDecrypted;
			unchecked
			{   // disable overflow checking
				nDecrypted = PowerMod( n, EncKey2, EncModulus );
			}
			if( (nDecrypted & EncSeed) != EncSeed )
			{
				throw new Exception();
			}
			// clear the seed bits that were used when encrypting
			uint nSignedInt = unchecked((uint)( nDecrypted & ~EncSeed ));
			if( nSignedInt >> EncMaxAllowedShift != 0 )
			{
				throw new Exception();
			}
			return (int)nSignedInt;
		}

		// taken from Wikipedia: 
		// https://en.wikipedia.org/wiki/Modular_exponentiation
		private static uint PowerMod(uint n, uint e, uint modulus)
		{
			CyviRo.MainForm.ASSERT( n>=1 && e>=0 && modulus>=2 );
			ulong nBase = n;
			ulong nResult = 1;
			// Square-and-multiply from the lowest exponent bit: for e=5 (binary 101), nResult goes
			// n, n, n^5 while nBase goes n^2, n^4, n^8. Using ulong keeps each product of two
			// factors below the modulus from overflowing.
			for( uint nExponent = e; nExponent!=0; nExponent=nExponent>>1 )
			{
				if( (nExponent&1)!=0 )
				{
					nResult = nResult*nBase % modulus;
				}
				nBase = nBase*nBase % modulus;
			}
			return (uint)nResult;
		}
	}
}
