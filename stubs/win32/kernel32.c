/* Stand-in for the kernel32.dll entry points the code calls. */
#include "win32.h"
#include <time.h>

uint64_t GetTickCount64(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (uint64_t)ts.tv_sec * 1000 + ts.tv_nsec / 1000000;
}

void *LocalFree(void *memory)
{
    free(memory);
    return NULL;
}

/* The session of the stand-in data file "sessions" whose state is Active. */
DWORD WTSGetActiveConsoleSessionId(void)
{
    DWORD id;
    long uid;
    char user[128], domain[128];
    return find_session(-1, &id, &uid, user, domain) ? id : 0xFFFFFFFF;
}

BOOL CloseHandle(void *handle)
{
    return TRUE;
}

/* Only FORMAT_MESSAGE_FROM_SYSTEM is asked for (ANSI form): the C library's text for that number. */
DWORD FormatMessage(DWORD flags, void *source, DWORD messageId, DWORD languageId, char *buffer, int size, void *arguments)
{
    if (!buffer || size <= 0)
        return 0;
    snprintf(buffer, size, "error %u: %s", messageId, strerror((int)messageId));
    return (DWORD)strlen(buffer);
}
