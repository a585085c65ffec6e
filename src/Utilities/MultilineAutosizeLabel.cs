using System;
using System.Windows.Forms;
using System.Drawing;

namespace Utilities
{
	public class MultilineAutosizeLabel : System.Windows.Forms.Label
	{
		private char[] m_breakChars = new char[] {' ', '\n'};			// line breaks occur only at these chars
		private string m_sOriginalText = "";
		private bool m_bOKToCall_AutoSizeToText = true;
		public FontFamily m_FontFamily = null;
		public float      m_fFontSize;
		private Font      m_Font = null;				// the last font made here, disposed when the next replaces it

		public MultilineAutosizeLabel()
		{
			this.TextChanged += new EventHandler (TextChangedHandler);
			this.MouseClick  += new MouseEventHandler (CyviRo.MainForm.MAINFORM.Label_MouseClick);
		}

		// This event handler is invoked whenever our Text property changes
		//		1.  handler stores the new text string in m_sOriginalText
		//		2.  then it calls AutoSizeToText()
		private void TextChangedHandler(object sender, System.EventArgs e)
		{
			if( m_bOKToCall_AutoSizeToText )
			{
				m_sOriginalText = string.Copy( this.Text );
				m_sOriginalText = m_sOriginalText.Replace("\r", null);	// ignore Microsoft's extra '\r'
				this.AutoSizeToText();
			}
		}

		public void AutoSizeToText()
		{
			int nLinesNeeded = 0;
			int nStartLine, nLengthOfLine, nPixelsOfLine;		// passed to function GetLengthOfOneLine() and output
			int nMaxWidthNeeded = 0;
			Size textMetrics = new Size(0,0);
			float fFontSize = m_fFontSize;
			string s = string.Empty;			// s is a working copy of the text
			string sNext;
			string sText = string.Empty;

			// if there is no space to display the text in, then don't do anything
			if( this.MaximumSize.Height <= 0 || this.MaximumSize.Width <= 0 )
				return;

			while( true )		// loop for decreasing font size
			{
				if( fFontSize < 3 )
					break;
				if( m_FontFamily == null )
					return;
				Font font = new Font(m_FontFamily, fFontSize, FontStyle.Regular, GraphicsUnit.Pixel);
				this.Font = font;
				if( m_Font != null )
					m_Font.Dispose();
				m_Font = font;

				nLinesNeeded = 0;
				nStartLine = 0;
				nMaxWidthNeeded = 0;
				bool bTextFitsInAllotedSpace = true;

				// copy the English string we were given and insert '\n' characters to force line breaks
				s = string.Copy( m_sOriginalText );

				int nIndent = CountLeadingSpaces( s );

				while( nStartLine < s.Length )		// loop through all lines
				{
					nLinesNeeded++;
					sNext = s.Substring( nStartLine );

					
					bTextFitsInAllotedSpace = GetLengthOfOneLine( sNext, out nLengthOfLine, out nPixelsOfLine );
					if( !bTextFitsInAllotedSpace )
						break;			// font is too large to fit into allotted space
					nMaxWidthNeeded = Math.Max( nMaxWidthNeeded, nPixelsOfLine );
					sText = sNext.Substring( 0, nLengthOfLine );

					if( nLengthOfLine != sNext.Length )
					{
						int nBreakCharPosition = nStartLine+nLengthOfLine;
						if( s[nBreakCharPosition] == ' ' )
						{
							s = s.Substring(0,nBreakCharPosition)
								+ "\n" + new string(' ', nIndent) + s.Substring(nBreakCharPosition+1);
						}
						else
						{
							nIndent = CountLeadingSpaces( s.Substring( nBreakCharPosition+1 ) );
						}
					}
					nStartLine += nLengthOfLine + 1;		// account for the space character just replaced with '\n'
				}


				if( bTextFitsInAllotedSpace )
				{       // MeasureText() only gets the size height and not the width of text (with the next line down cut off)
					textMetrics = TextRenderer.MeasureText( sText, this.Font, this.MaximumSize );
					if( (nLinesNeeded * textMetrics.Height) <= this.MaximumSize.Height ) 
					{
						break;
					}
				}

				// font is too large to fit into allotted space so reduce it and try again
				fFontSize = 0.9f * fFontSize;

			}

			this.Size = new Size( nMaxWidthNeeded, nLinesNeeded*textMetrics.Height );
			m_bOKToCall_AutoSizeToText = false;		// next line will invoke the event handler TextChanged*(), which would call back here
			this.Text = string.Copy( s );
			m_bOKToCall_AutoSizeToText = true;
		}

		// input: text
		// output: nChars
		// output: nPixels
		//
		// parameter 'text' can have 1+ spaces that could break a line length of text greater than this.MaximumSize.Width into
		//   2 lines, but it might also have a space that breaks the text into 2 lines whose lengths are less than 
		//   this.MaximumSize.Width.  This function returns the length and pixel width needed for the first line.

		private bool GetLengthOfOneLine(string text, out int nChars, out int nPixels)
		{
			int nBreakChar = -1;
			int nBreakCharPrevious;
			Size textMetrics = new Size( 0, 0 );
			int nPixelsPrevious;
			string subString;
			bool bFits = true;
			int nLoopCount = 0;

			while( true )
			{
				nLoopCount++;
				nBreakCharPrevious = nBreakChar;
				nPixelsPrevious = textMetrics.Width;
				nBreakChar = text.IndexOfAny( m_breakChars, nBreakChar+1 );
				bool bForcedLineBreakAtEndOfString = (nBreakChar >= 0) && (text[nBreakChar] == '\n');
				if( nBreakChar == (-1) )
					nBreakChar = text.Length;
				subString = text.Substring( 0, nBreakChar );
				textMetrics = TextRenderer.MeasureText(subString, this.Font );
				if( textMetrics.Width > this.MaximumSize.Width || nLoopCount > 25 )
				{	// new subString is too wide so we revert to the previous one
					if( nBreakCharPrevious < 1 )
						nBreakCharPrevious = 1;		// single word is too large, but at least we need to be able to get into the loop
					nChars = nBreakCharPrevious;
					nPixels = nPixelsPrevious;
					return !bFits;
				}

				if( subString.Length == text.Length )
				{	// text is so short that we completed the while() loop, so return
					nChars = text.Length;
					nPixels = textMetrics.Width;
					return true;
				}

				if( bForcedLineBreakAtEndOfString )	// don't fit the string, because the text embedded a NewLine here
				{	// break here
					nChars = nBreakChar;
					nPixels = textMetrics.Width;
					return true;
				}

				bFits = false;
			}
		}

		private int CountLeadingSpaces( string s )
		{
			for( int i=0; i<s.Length; i++ )
			{
				if( s[i] != ' ' )
					return i;
			}
			return s.Length;
		}
	}
}
