/*
 * Wraps the Win32 hook API so managed code can watch system events of one HookType. A constructor
 * fixes the hook type and the filter delegate. The filter is either the class's own CoreHookProc,
 * which turns each call into a HookInvoked event, or a function the caller supplies. Install
 * registers that delegate with SetWindowsHookEx and keeps the returned handle in m_hook.
 * CoreHookProc then forwards every call along the chain with that handle, and Uninstall releases
 * it, so Install must run before events are expected and Uninstall once they are no longer wanted.
 */
using System;
using System.Runtime.InteropServices;

namespace Utilities {
	/// <summary>
	/// General hook class: Can be used to monitor or intercept various activities
	/// with Windows.
	/// </summary>
	public class WindowsHook {
		/// <summary>Handler for hook events.</summary>
		public delegate void HookEventHandler( object sender, HookEventArgs e );

		// WindowsHook callbacks
		/// <summary>Wraps WindowsHook event so users can respond.</summary>
		public event HookEventHandler HookInvoked;

		/// <summary>Called when event happens.</summary>
		protected void OnHookInvoked( HookEventArgs e ) {
			// Raising is skipped when no handler is attached, so a hook with no subscribers still
			// just passes calls on.
			if( HookInvoked != null )
				HookInvoked( this, e );
		}

		/// <summary>Prototype of filter function that processes hooked event.
		/// Return non-zero to prevent processing by other hooks.</summary>
		//C-signature: int HookProc(int code, WPRAM wParam, LPRAM lParam);
		public delegate int HookProc( int code, IntPtr wParam, IntPtr lParam );

		/// <summary>Encapsulated filter function.</summary>
		protected HookProc m_filterFunc;

		/// <summary>Encapsulated HookType.</summary>
		protected HookType m_hookType;
		//C-signature: DWORD GetLastError(void);
		[DllImport( "kernel32.dll", EntryPoint = "GetLastError",
		CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall )]
		private static extern uint GetLastError();

		//C-signature: HMODULE GetModuleHandle(LPCTSTR modname);
		[DllImport( "kernel32.dll", EntryPoint = "GetModuleHandle", CharSet = CharSet.Auto,
		SetLastError = true )]
		private static extern IntPtr GetModuleHandle( string lpModuleName );

		//C-signature: int SetWindowsHookEx(int id, HOOKPROC proc, HINSTANCE hInstance,
		//   DWORD ThreadId);
		[DllImport( "user32.dll", EntryPoint = "SetWindowsHookEx", CharSet = CharSet.Auto,
		SetLastError = true, CallingConvention = CallingConvention.StdCall )]
		private static extern IntPtr SetWindowsHookEx( HookType code,
		HookProc func, IntPtr hInstance, int threadID );

		//C-signature: int UnhookWindowsHookEx(int HHOOK);
		[DllImport( "user32.dll", EntryPoint = "UnhookWindowsHookEx", CharSet = CharSet.Auto,
		SetLastError = true, CallingConvention = CallingConvention.StdCall )]
		private static extern int UnhookWindowsHookEx( IntPtr hhook );

		//C-signature: LRESULT CallNextHookEx(
		//    HHOOK hhk, 
		//    int nCode, 
		//    WPARAM wParam, 
		//    LPARAM lParam );
		[DllImport( "user32.dll", EntryPoint = "CallNextHookEx", CharSet = CharSet.Auto,
		CallingConvention = CallingConvention.StdCall )]
		private static extern int CallNextHookEx( IntPtr hhook, int code,
		IntPtr wParam, IntPtr lParam );

		/// <summary>Handle to encapsulated hook.</summary>
		protected IntPtr m_hook = IntPtr.Zero;

		/// <summary>Constructor.</summary>
		/// <param name="hook">HookType hook is installed for.</param>
		public WindowsHook( HookType hook ) {
			m_hookType = hook;
			// The delegate is held in a field so it stays referenced for as long as native code
			// may call it; a delegate only passed to SetWindowsHookEx could be garbage collected
			// while the hook is still live.
			m_filterFunc = new HookProc( this.CoreHookProc );
		}

		/// <summary>Constructor that allows filter function to be chained.</summary>
		/// <param name="hook">HookType hook is installed for.</param>
		/// <param name="func">Filter function that will process the hooked event.</param>
		public WindowsHook( HookType hook, HookProc func ) {
			m_hookType = hook;
			// A supplied filter takes the place of CoreHookProc, which is the one place in this
			// class that raises HookInvoked.
			m_filterFunc = func;
		}

		/// <summary>Standard hook Proc.</summary>
		private int CoreHookProc( int code, IntPtr wParam, IntPtr lParam ) {
			// Negative codes are passed straight on without raising the event, as the Windows hook
			// contract requires.
			if( code >= 0 ) {
				HookEventArgs e = new HookEventArgs();
				e.HookCode = code;
				e.wParam = wParam;
				e.lParam = lParam;
				OnHookInvoked( e );
			}
			// The next hook's result is always returned, so this filter only observes and never
			// swallows an event.
			return CallNextHookEx( m_hook, code, wParam, lParam );
		}

		/// <summary>Determines which kind of hook to install: global, or thread specific.
		/// 
		/// Installing global hooks of some type -- e.g., keyboard hook -- may require
		/// passing over to a separate thread that has a message loop. Note also that
		/// only active hooks are called, and this may change while your program is
		/// running. Your hook is placed in the last position, and is NOT moved back
		/// to last position when another hook is activated.
		/// 
		/// To ensure that your hook is always activated try: Uninstall(); Install();
		/// </summary>
		/// <param name="bGlobal">true = install hook globally, false = only for this thread.</param>
		public bool Install( bool bGlobal ) {
			// A thread id of 0 asks Windows for a hook on all threads; otherwise only the calling
			// thread's events are hooked.
			int thread = bGlobal ? 0 : AppDomain.GetCurrentThreadId();
			System.Diagnostics.ProcessModule module
			= System.Diagnostics.Process.GetCurrentProcess().MainModule;
			// The main module's handle is passed as the instance that holds the filter; m_hook
			// becomes IntPtr.Zero if registration fails.
			m_hook = SetWindowsHookEx( m_hookType, m_filterFunc,
				GetModuleHandle( module.ModuleName ), thread );

			// Return success or failure
			if( m_hook != IntPtr.Zero )
				return true;
			return false;
		}

		/// <summary>Release hook.</summary>
		public void Uninstall() {
			// Releases the handle stored by the last Install; m_hook itself keeps its value
			// afterwards.
			UnhookWindowsHookEx( m_hook );
		}

	}
}
