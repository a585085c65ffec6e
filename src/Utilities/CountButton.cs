/*
 * One of the buttons under the board: a digit, or the clear button, with a small count. Every
 * button draws its Count small in the count rectangle at its top and its BaseString large below.
 * The fonts, that rectangle and the string format are shared by all of them and come from
 * Setup, which MainForm.PaintBitmap calls each time the board is laid out.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Utilities
{
	public class CountButton : System.Windows.Forms.Button
	{
		private static Font m_CountFont = null;
		private static Font m_SmallFont = null;
		private static RectangleF m_CountRect = new RectangleF();
		private static StringFormat m_Format = null;

		private int m_nButtonNumber;
		private string m_sBaseString = string.Empty;
		private int m_nCount = 0;

		/// <summary>1-based: a digit button sets its digit, GameSize + 1 is the clear button.</summary>
		public int ButtonNumber
		{
			get
			{
				return m_nButtonNumber;
			}
			set
			{
				m_nButtonNumber = value;
			}
		}

		/// <summary>The digit or the clear symbol, drawn large.</summary>
		public string BaseString
		{
			get
			{
				return m_sBaseString;
			}
			set
			{
				if (m_sBaseString != value)
				{
					m_sBaseString = value;
					Invalidate();
				}
			}
		}

		/// <summary>Drawn small in the count rectangle.</summary>
		public int Count
		{
			get
			{
				return m_nCount;
			}
			set
			{
				if (m_nCount != value)
				{
					m_nCount = value;
					Invalidate();
				}
			}
		}

		/// <summary>Fonts, count rectangle (relative to the button) and format for all buttons.</summary>
		public static void Setup(Font countFont, Font smallFont, RectangleF rect, StringFormat format)
		{
			m_CountFont = countFont;
			m_SmallFont = smallFont;
			m_CountRect = rect;
			m_Format = format;
		}

		/// <summary>Shows the button for the digits of the current game size, hides it otherwise.</summary>
		public void SetActive(bool bActive)
		{
			Visible = bActive;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (m_CountFont == null)
				return;

			Color color = Enabled ? ForeColor : SystemColors.GrayText;
			using (SolidBrush brush = new SolidBrush(color))
			{
				// the count rectangle is the top band; the base string is centred in the rest
				RectangleF baseRect = new RectangleF(0, m_CountRect.Bottom, Width, Height - m_CountRect.Bottom);
				e.Graphics.DrawString(m_sBaseString, m_CountFont, brush, baseRect, m_Format);
				e.Graphics.DrawString(m_nCount.ToString(), m_SmallFont, brush, m_CountRect, m_Format);
			}
		}
	}
}
