/*
 * Stand-in for the CTI adapter's serial modem lines (LD_PRELOAD).
 * Mono's SerialPort.Open reads and sets the modem lines with ioctl, which a
 * pseudo-terminal refuses. On a terminal that refuses them, TIOCMGET answers
 * "no lines set" and TIOCMSET, TIOCMBIS and TIOCMBIC succeed; every other
 * call goes to the real ioctl.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (real == NULL)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int res = real(fd, request, arg);
    if (res < 0 && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)
        && isatty(fd)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        errno = 0;
        res = 0;
    }
    return res;
}
