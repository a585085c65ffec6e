/*
 * Gathers small helpers: a timer over the Win32 high-resolution counter, a color scaler, hook
 * event arguments, and a tool strip renderer that outlines a drop-down's activating button. The
 * timer reads the counter frequency once in its constructor, so callers use Start, then Stop, then
 * DurationInNanoseconds on the stored ticks. The renderer paints nothing for item backgrounds,
 * draws three edges around the activating split button, and extends its two sides down to the
 * bottom of the parent strip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Utilities
{
	public class PerformanceCounter
	{
		[DllImport("KERNEL32", EntryPoint="QueryPerformanceCounter")]
		private static extern bool QueryPerformanceCounter(out long lpPerformanceCount);
		[DllImport("Kernel32.dll", EntryPoint="QueryPerformanceFrequency")]
		private static extern bool QueryPerformanceFrequency(out long lpFrequency);

		private double dNanosecondsPerSecond = 1E9;
		long nStart, nStop, nFrequency;


		public PerformanceCounter()
		{
			if(false == QueryPerformanceFrequency(out nFrequency))
			{
				throw new Win32Exception();
			}
		}

		public void Start()
		{
			QueryPerformanceCounter(out nStart);
		}

		public void Stop()
		{
			QueryPerformanceCounter(out nStop);
		}
		public double DurationInNanoseconds(int nIterations)
		{
			// Ticks divided by ticks per second give seconds, which are scaled to nanoseconds and
			// shared over the loop count: 3000 ticks at 3,000,000 per second over 10 iterations is
			// 0.001 s, or 1,000,000 ns, so 100,000 ns each.
			return ((double)(nStop-nStart)/nFrequency*dNanosecondsPerSecond/nIterations);
		}

	}

	// ******************************************************************************************************

	public class Generics
	{
		public static Color ScaleColor(double d, Color c)
		{
			var nR = (int)Math.Round( d * c.R );
			var nG = (int)Math.Round( d * c.G );
			var nB = (int)Math.Round( d * c.B );
			// Clamp to 0..255 because a factor above 1 or below 0 pushes channels out of range:
			// d=1.5 on R=200 gives 300, which is clamped to 255. The alpha of c is not carried
			// over.
			nR = Math.Max(0, Math.Min(255, nR));
			nG = Math.Max(0, Math.Min(255, nG));
			nB = Math.Max(0, Math.Min(255, nB));
			return Color.FromArgb( nR, nG, nB );
		}
	}

	// ******************************************************************************************************

	public class HookEventArgs : EventArgs
	{
		public int      HookCode;
		public IntPtr   wParam;
		public IntPtr   lParam;
	}

	// ******************************************************************************************************

	public class DropDownToolStripRenderer : System.Windows.Forms.ToolStripRenderer
	{
		private UndoRedoDropDown currentDropDown;

		public DropDownToolStripRenderer( UndoRedoDropDown dropDown )
		{
			currentDropDown = dropDown;
		}

		protected override void OnRenderItemBackground( ToolStripItemRenderEventArgs e )
		{
		}

		protected override void OnRenderSplitButtonBackground( ToolStripItemRenderEventArgs e )
		{
			ToolStripItem item = e.Item;
			
			if( item == this.currentDropDown.ActivatingButton ) 
			{
				Graphics g = e.Graphics;
				Pen p = new Pen ( Color.Black ); 
				
				g.DrawLine( p, 0, item.Height+10, 0, 0 );
				g.DrawLine( p, 0, 0, item.Width-1, 0 );
				g.DrawLine( p, item.Width-1, 0, item.Width-1, item.Height-1 );

				p.Dispose();
			}
		}

		protected override void OnRenderToolStripBackground( ToolStripRenderEventArgs e )
		{
			// Continues the button's left and right edges from its bottom down to the strip's
			// bottom, joining the outline drawn around the split button.
			ToolStrip parentToolStrip = currentDropDown.ActivatingButton.GetCurrentParent();
			int nLeft   = currentDropDown.ActivatingButton.Bounds.Left;
			int nRight  = currentDropDown.ActivatingButton.Bounds.Right-1;
			int nTop    = currentDropDown.ActivatingButton.Bounds.Bottom-1;
			int nBottom = parentToolStrip.Bounds.Bottom-1;

			Graphics g = e.Graphics;
			Pen p = new Pen ( Color.Black ); 

			g.DrawLine( p, nLeft, nTop, nLeft, nBottom );
			g.DrawLine( p, nRight, nTop, nRight, nBottom );

			p.Dispose();
		}
	} 
}
