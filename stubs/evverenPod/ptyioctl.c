/*
 * ptyioctl.c - part of the stand-in for the evverenPod instrument, written for this project.
 *
 * LD_PRELOAD library for Mono: SerialPort.Open() sets and reads the modem lines
 * (DTR, RTS, ...) with ioctl(), which a pseudo-terminal refuses with ENOTTY
 * ("Inappropriate ioctl for device"). This ioctl() forwards every call to the real one
 * and turns that refusal into success for the modem-line requests only; TIOCMGET then
 * reports DTR, RTS, CTS and DSR set.
 */

#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, ...);
	va_list ap;
	void *arg;
	int r;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	r = real_ioctl(fd, request, arg);
	if (r == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET ||
			request == TIOCMBIS || request == TIOCMBIC)) {
		if (request == TIOCMGET && arg)
			*(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR;
		errno = 0;
		return 0;
	}
	return r;
}
