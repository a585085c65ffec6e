/*
 * The vertical scroll bar that MyListBox docks at its right edge.
 */
using System.Windows.Forms;

namespace Utilities
{
	public class MyVScrollBar : VScrollBar
	{
	}
}
