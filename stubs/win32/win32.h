/* Stand-in for Windows DLL entry points under Mono: shared types, UTF-16 helpers and the
 * stand-in data folder ($WIN32_STANDIN_DATA, default /etc/win32-standin), which holds
 *   users     lines "USER PASSWORD": the accounts LogonUser accepts
 *   sessions  lines "SESSION_ID UID USER DOMAIN STATE": the Windows sessions (STATE Active ...)
 *   tile.png  the user tile shell32 #261 names, if present
 */
#ifndef WIN32_STANDIN_H
#define WIN32_STANDIN_H
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int BOOL;
typedef uint32_t DWORD;
typedef uint16_t WCHAR;
#define TRUE 1
#define FALSE 0

static inline void standin_path(char *out, size_t size, const char *file)
{
    const char *dir = getenv("WIN32_STANDIN_DATA");
    snprintf(out, size, "%s/%s", dir && *dir ? dir : "/etc/win32-standin", file);
}

/* UTF-16 (as Mono marshals CharSet.Unicode) to ASCII; other characters become '?'. */
static inline void from_wide(const WCHAR *in, char *out, size_t size)
{
    size_t i = 0;
    for (; in && in[i] && i + 1 < size; i++)
        out[i] = in[i] < 128 ? (char)in[i] : '?';
    out[i] = 0;
}

static inline void to_wide(const char *in, WCHAR *out)
{
    size_t i = 0;
    for (; in[i]; i++)
        out[i] = (unsigned char)in[i];
    out[i] = 0;
}

/* The session line of the stand-in data whose first field is id (or, with id < 0, whose state is
 * Active): fills uid, user and domain. */
static inline BOOL find_session(long id, DWORD *found, long *uid, char *user, char *domain)
{
    char path[1024], line[512], state[64];
    long sid;
    standin_path(path, sizeof path, "sessions");
    FILE *f = fopen(path, "r");
    if (!f)
        return FALSE;
    BOOL ok = FALSE;
    while (!ok && fgets(line, sizeof line, f))
    {
        if (sscanf(line, "%ld %ld %127s %127s %63s", &sid, uid, user, domain, state) == 5
            && (id >= 0 ? sid == id : strcmp(state, "Active") == 0))
        {
            *found = (DWORD)sid;
            ok = TRUE;
        }
    }
    fclose(f);
    return ok;
}
#endif
