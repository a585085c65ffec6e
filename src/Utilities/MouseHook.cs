/*
 * A low-level mouse hook (WH_MOUSE_LL) on top of WindowsHook. The handler given to the
 * constructor receives every hook call through HookInvoked: e.wParam holds the mouse message id
 * and e.lParam points at an MSLLHOOKSTRUCT, whose point is in screen coordinates.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Utilities
{
	public class MouseHook : WindowsHook
	{
		/// <summary>The data of a low-level mouse event, as Windows lays it out.</summary>
		[StructLayout( LayoutKind.Sequential )]
		public struct MSLLHOOKSTRUCT
		{
			public Point point;
			public int mouseData;		// high word: wheel delta
			public int flags;
			public int time;
			public IntPtr dwExtraInfo;
		}

		/// <summary>Constructor.</summary>
		/// <param name="handler">Called for every mouse event while the hook is installed.</param>
		public MouseHook( HookEventHandler handler ) : base( HookType.WH_MOUSE_LL )
		{
			HookInvoked += handler;
		}

		/// <summary>Installs the hook for all threads, as low-level hooks always are.</summary>
		public bool Install()
		{
			return Install( true );
		}
	}
}
