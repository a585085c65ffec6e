/*
 * A tool-strip button that toggles on click. MainForm.PaintBitmap reads Checked and fills every
 * cell that holds all the checked notes with SelectedColor, so a click also repaints the board.
 * The checked button is drawn in SelectedColor with a border.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Utilities
{
	public class BorderButton : System.Windows.Forms.ToolStripButton
	{
		private static readonly Color m_SelectedColor = Color.FromArgb(176, 232, 232);
		private Size m_LaidOutSize = Size.Empty;

		/// <summary>The fill of the cells the checked buttons highlight.</summary>
		public static Color SelectedColor
		{
			get
			{
				return m_SelectedColor;
			}
		}

		public void SetChecked(bool bChecked)
		{
			Checked = bChecked;
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			SetChecked(!Checked);
			CyviRo.MainForm.MAINFORM.InvalidateBoard();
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
			if (!Checked)
			{
				base.OnPaint(e);
				return;
			}

			Graphics g = e.Graphics;
			Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
			using (SolidBrush brush = new SolidBrush(m_SelectedColor))
			{
				g.FillRectangle(brush, r);
			}
			g.DrawRectangle(SystemPens.ControlDarkDark, r);
			TextRenderer.DrawText(g, Text, Font, r, ForeColor,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
		}
	}
}
