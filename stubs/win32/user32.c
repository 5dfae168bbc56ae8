/* Stand-in for user32.dll: there is no Windows desktop to lock here; the lock is only reported. */
#include "win32.h"

BOOL LockWorkStation(void)
{
    fprintf(stderr, "[user32 stand-in] LockWorkStation\n");
    return TRUE;
}
