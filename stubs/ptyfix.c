/* Stand-in for a real serial line's modem lines, preloaded (LD_PRELOAD) into the process that
 * opens the port. Mono's SerialPort sets DTR and RTS with TIOCMGET, TIOCMBIS and TIOCMBIC when it
 * opens a port; a pseudo-terminal answers those with ENOTTY, so Open would throw. Here they succeed
 * as on a port with no line set; every other ioctl passes through untouched. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    va_list list;
    va_start(list, request);
    void *arg = va_arg(list, void *);
    va_end(list);
    static int (*next)(int, unsigned long, void *);
    if (!next)
        next = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    int result = next(fd, request, arg);
    if (result == -1 && errno == ENOTTY
        && (request == TIOCMGET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
