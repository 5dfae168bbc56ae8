/* Stand-in for Windows DLL entry points under Mono: shared types and the stand-in data folder. */
#ifndef WIN32_STANDIN_H
#define WIN32_STANDIN_H
#include <stdint.h>
#include <stdlib.h>
#include <stdio.h>
#include <string.h>

typedef int BOOL;
typedef uint32_t DWORD;
typedef uint16_t WCHAR;
#define TRUE 1
#define FALSE 0

/* Stand-in data lives in the folder named by WIN32_STANDIN_DATA (default: /etc/win32-standin). */
static inline void standin_path(char *out, size_t size, const char *file)
{
    const char *dir = getenv("WIN32_STANDIN_DATA");
    snprintf(out, size, "%s/%s", dir && *dir ? dir : "/etc/win32-standin", file);
}
#endif
