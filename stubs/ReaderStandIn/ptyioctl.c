/*
 * Part of the reader stand-in: preloaded (LD_PRELOAD) into a Mono process that opens the
 * stand-in's pseudo-terminal with System.IO.Ports.SerialPort. A pty has no modem lines, so the
 * DTR/RTS ioctls Mono makes fail with ENOTTY and Open throws; here they answer success instead.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, ...);
	va_list args;
	void *argument;
	int result;

	va_start(args, request);
	argument = va_arg(args, void *);
	va_end(args);

	if (real_ioctl == NULL)
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

	result = real_ioctl(fd, request, argument);
	if (result == -1 && errno == ENOTTY
		&& (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
		if (request == TIOCMGET && argument != NULL)
			*(int *)argument = TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
		result = 0;
	}
	return result;
}
