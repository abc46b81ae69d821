/* Stand-in for the Windows version: loaded with LD_PRELOAD, it makes uname() report the release
   named by WINDOWS_VERSION (6.1.7601 is Seven, 6.0.6002 Vista), which Mono's
   Environment.OSVersion reads. Without WINDOWS_VERSION the real release is reported. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>
#include <sys/utsname.h>

int uname(struct utsname *buf)
{
    int (*real_uname)(struct utsname *) = (int (*)(struct utsname *))dlsym(RTLD_NEXT, "uname");
    int result = real_uname(buf);
    const char *version = getenv("WINDOWS_VERSION");
    if (result == 0 && version != NULL)
    {
        strncpy(buf->release, version, sizeof(buf->release) - 1);
        buf->release[sizeof(buf->release) - 1] = '\0';
    }
    return result;
}
