/* Stand-in for wininet.dll: reports a LAN connection when an interface other than loopback is up
 * (getifaddrs); with only loopback it reports no connection (FALSE, flags 0). */
#include "win32.h"
#include <ifaddrs.h>
#include <net/if.h>

BOOL InternetGetConnectedState(DWORD *flags, DWORD reserved)
{
    struct ifaddrs *list, *i;
    *flags = 0;
    if (getifaddrs(&list) != 0)
        return FALSE;
    for (i = list; i; i = i->ifa_next)
        if ((i->ifa_flags & IFF_UP) && !(i->ifa_flags & IFF_LOOPBACK))
            *flags = 0x02; /* INTERNET_CONNECTION_LAN */
    freeifaddrs(list);
    return *flags != 0;
}
