/*
 * Stand-in for the Windows API's kernel32.dll under Mono on Linux (libkernel32.so).
 * It holds the calls that Utilities/WindowsHook.cs and Utilities.PerformanceCounter make:
 * GetModuleHandle returns a handle that is not null, GetLastError reports no error, and the
 * performance counter reads the monotonic clock in nanoseconds.
 */
#include <stdint.h>
#include <time.h>

static char module;

void *GetModuleHandle(const void *name)
{
	(void)name;
	return &module;
}

uint32_t GetLastError(void)
{
	return 0;
}

int QueryPerformanceCounter(int64_t *count)
{
	struct timespec ts;
	clock_gettime(CLOCK_MONOTONIC, &ts);
	*count = (int64_t)ts.tv_sec * 1000000000 + ts.tv_nsec;
	return 1;
}

int QueryPerformanceFrequency(int64_t *frequency)
{
	*frequency = 1000000000;
	return 1;
}
