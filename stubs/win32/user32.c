/*
 * Stand-in for the Windows API's user32.dll under Mono on Linux (libuser32.so).
 * It holds the hook calls that Utilities/WindowsHook.cs makes. SetWindowsHookEx hands back a
 * handle that is not zero, so the hook counts as installed, but no event is ever delivered:
 * there is no system-wide mouse hook here. Unhooking and chaining succeed.
 */
#include <stdint.h>

static intptr_t next_handle = 0;

intptr_t SetWindowsHookEx(int id, void *func, intptr_t instance, int thread)
{
	(void)id; (void)func; (void)instance; (void)thread;
	return ++next_handle;
}

int UnhookWindowsHookEx(intptr_t hook)
{
	return hook != 0;
}

intptr_t CallNextHookEx(intptr_t hook, int code, intptr_t wParam, intptr_t lParam)
{
	(void)hook; (void)code; (void)wParam; (void)lParam;
	return 0;
}
