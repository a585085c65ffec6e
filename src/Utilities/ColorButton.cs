/*
 * A tool-strip button drawn as a swatch of its Color. The buttons of one tool strip form a
 * group: SelectedButtonNumber holds the ButtonNumber of the checked one, or -1 when none is, so
 * checking one button unchecks the others. The checked button is drawn framed. A button with
 * Text draws it over the swatch (the clear button).
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Utilities
{
	public class ColorButton : System.Windows.Forms.ToolStripButton
	{
		private static int m_nSelectedButtonNumber = -1;
		private int m_nButtonNumber;
		private Color m_Color = Color.White;
		private Size m_LaidOutSize = Size.Empty;

		public ColorButton()
		{
			DisplayStyle = ToolStripItemDisplayStyle.None;
		}

		/// <summary>ButtonNumber of the checked button, -1 if none.</summary>
		public static int SelectedButtonNumber
		{
			get
			{
				return m_nSelectedButtonNumber;
			}
			set
			{
				m_nSelectedButtonNumber = value;
			}
		}

		/// <summary>1-based number of this button in its group.</summary>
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

		/// <summary>The colour of the swatch.</summary>
		public Color Color
		{
			get
			{
				return m_Color;
			}
			set
			{
				m_Color = value;
				Invalidate();
			}
		}

		public void SetCheck()
		{
			m_nSelectedButtonNumber = ButtonNumber;
			// the button that was checked before loses its frame
			if (Owner != null)
				Owner.Invalidate();
		}

		public void UnCheck()
		{
			if (m_nSelectedButtonNumber == ButtonNumber)
				m_nSelectedButtonNumber = -1;
			Invalidate();
		}

		public bool IsChecked()
		{
			return m_nSelectedButtonNumber == ButtonNumber;
		}

		// MainForm.ToolStrip1_SizeChanged resizes the buttons. Windows then lays out the tool strip
		// again; Mono does not, so the items after a resized button would keep their old places.
		protected override void OnBoundsChanged()
		{
			base.OnBoundsChanged();
			if (Owner != null && Size != m_LaidOutSize)
			{
				m_LaidOutSize = Size;
				Owner.PerformLayout();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Graphics g = e.Graphics;
			Rectangle r = new Rectangle(3, 3, Width - 6, Height - 6);
			Color color = Enabled ? m_Color : ControlPaint.Light(m_Color);
			using (SolidBrush brush = new SolidBrush(color))
			{
				g.FillRectangle(brush, r);
			}
			g.DrawRectangle(Enabled ? SystemPens.ControlDarkDark : SystemPens.ControlDark, r);
			if (!string.IsNullOrEmpty(Text))
			{
				TextRenderer.DrawText(g, Text, Font, r, Enabled ? ForeColor : SystemColors.GrayText,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
			}
			if (IsChecked())
			{
				using (Pen pen = new Pen(Color.Black, 2))
				{
					g.DrawRectangle(pen, 1, 1, Width - 2, Height - 2);
				}
			}
		}
	}
}
