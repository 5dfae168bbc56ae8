/* Stand-in for the wtsapi32.dll entry points the code calls, answering from the stand-in data
 * file "sessions". A user token is the user's uid, as Mono's WindowsIdentity takes it. */
#include "win32.h"
#define ERROR_NO_TOKEN 1008

BOOL WTSQueryUserToken(DWORD sessionId, void **token)
{
    DWORD id;
    long uid;
    char user[128], domain[128];
    if (!find_session(sessionId, &id, &uid, user, domain))
    {
        errno = ERROR_NO_TOKEN;
        return FALSE;
    }
    *token = (void *)(intptr_t)uid;
    return TRUE;
}
