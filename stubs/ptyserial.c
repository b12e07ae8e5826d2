/* Stand-in for the serial port's hardware, preloaded into mono (LD_PRELOAD) so that
   SerialPort can open a pseudo-terminal: the modem lines (TIOCMGET, TIOCMSET) that a
   pty refuses with ENOTTY succeed, and tcsetattr gets the parity bit cleared, since a
   pty carries none. Nothing else is changed. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real)(int, unsigned long, void *);
	va_list ap;
	va_start(ap, request);
	void *arg = va_arg(ap, void *);
	va_end(ap);
	if (!real)
		real = dlsym(RTLD_NEXT, "ioctl");
	int r = real(fd, request, arg);
	if (r == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET)) {
		if (request == TIOCMGET)
			*(int *)arg = 0;
		return 0;
	}
	return r;
}

int tcsetattr(int fd, int action, const struct termios *t)
{
	static int (*real)(int, int, const struct termios *);
	struct termios copy = *t;
	copy.c_cflag &= ~(PARENB | PARODD);
	if (!real)
		real = dlsym(RTLD_NEXT, "tcsetattr");
	return real(fd, action, &copy);
}
