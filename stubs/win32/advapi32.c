/* Stand-in for the advapi32.dll entry points the code calls: the machine's SID (made from the
 * machine name) and LogonUser, which accepts only the user and password pairs of the stand-in
 * data file "users". */
#include "win32.h"
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_LOGON_FAILURE 1326
#define SID_SIZE 24

static void machine_sid(const char *name, uint8_t *sid)
{
    uint32_t sub[4] = {21, 2166136261u, 16777619u, 0};
    for (const char *p = name; *p; p++)
    {
        sub[1] = (sub[1] ^ (uint8_t)*p) * 16777619u;
        sub[2] = sub[2] * 31 + (uint8_t)*p;
        sub[3] += (uint8_t)*p;
    }
    memset(sid, 0, SID_SIZE);
    sid[0] = 1; /* revision */
    sid[1] = 4; /* sub-authority count */
    sid[7] = 5; /* NT authority */
    memcpy(sid + 8, sub, sizeof sub);
}

BOOL LookupAccountNameW(const WCHAR *system, const WCHAR *account, uint8_t *sid, DWORD *sidSize,
                        WCHAR *domain, DWORD *domainSize, int *use)
{
    char name[256];
    from_wide(account, name, sizeof name);
    if (!sid || *sidSize < SID_SIZE || !domain || *domainSize <= strlen(name))
    {
        *sidSize = SID_SIZE;
        *domainSize = (DWORD)strlen(name) + 1;
        errno = ERROR_INSUFFICIENT_BUFFER;
        return FALSE;
    }
    machine_sid(name, sid);
    to_wide(name, domain);
    *use = 3; /* SidTypeDomain */
    return TRUE;
}

BOOL LookupAccountName(const WCHAR *system, const WCHAR *account, uint8_t *sid, DWORD *sidSize,
                       WCHAR *domain, DWORD *domainSize, int *use)
{
    return LookupAccountNameW(system, account, sid, sidSize, domain, domainSize, use);
}

BOOL ConvertSidToStringSidW(const uint8_t *sid, WCHAR **out)
{
    char text[128];
    int n = snprintf(text, sizeof text, "S-%u-%u", sid[0], sid[7]);
    for (int i = 0; i < sid[1]; i++)
    {
        uint32_t sub;
        memcpy(&sub, sid + 8 + 4 * i, 4);
        n += snprintf(text + n, sizeof text - n, "-%u", sub);
    }
    *out = malloc((n + 1) * sizeof(WCHAR));
    to_wide(text, *out);
    return TRUE;
}

BOOL ConvertSidToStringSid(const uint8_t *sid, WCHAR **out)
{
    return ConvertSidToStringSidW(sid, out);
}

BOOL LogonUserW(const WCHAR *user, const WCHAR *domain, const WCHAR *password, int type, int provider, void **token)
{
    char path[1024], line[512], u[256], p[256], wantUser[256], wantPassword[256];
    from_wide(user, wantUser, sizeof wantUser);
    from_wide(password, wantPassword, sizeof wantPassword);
    standin_path(path, sizeof path, "users");
    FILE *f = fopen(path, "r");
    BOOL ok = FALSE;
    while (f && !ok && fgets(line, sizeof line, f))
        ok = sscanf(line, "%255s %255s", u, p) == 2 && strcmp(u, wantUser) == 0 && strcmp(p, wantPassword) == 0;
    if (f)
        fclose(f);
    *token = ok ? (void *)1 : NULL;
    if (!ok)
        errno = ERROR_LOGON_FAILURE;
    return ok;
}

BOOL LogonUser(const WCHAR *user, const WCHAR *domain, const WCHAR *password, int type, int provider, void **token)
{
    return LogonUserW(user, domain, password, type, provider, token);
}
