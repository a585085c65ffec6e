/*
 * The Windows hook ids that WindowsHook passes to SetWindowsHookEx. Only the low-level mouse hook
 * that MouseHook installs is used.
 */
namespace Utilities
{
	/// <summary>Hook types of SetWindowsHookEx, marshalled as the Win32 int id.</summary>
	public enum HookType : int
	{
		WH_MOUSE_LL = 14
	}
}
