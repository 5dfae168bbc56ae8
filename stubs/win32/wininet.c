/* Stand-in for wininet.dll: reports a LAN connection. */
#include "win32.h"

BOOL InternetGetConnectedState(DWORD *flags, DWORD reserved)
{
    *flags = 0x02; /* INTERNET_CONNECTION_LAN */
    return TRUE;
}
