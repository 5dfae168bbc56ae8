/* Stand-in for shell32.dll ordinal #261 (the user tile's path): the stand-in data's tile.png if
 * it exists, else a failing HRESULT. */
#include "win32.h"
#include <unistd.h>

int32_t user_tile_path(const WCHAR *user, DWORD flags, WCHAR *path, int size) __asm__("\"#261\"");

int32_t user_tile_path(const WCHAR *user, DWORD flags, WCHAR *path, int size)
{
    char file[1024];
    standin_path(file, sizeof file, "tile.png");
    if (access(file, R_OK) != 0 || (int)strlen(file) >= size)
        return (int32_t)0x80004005; /* E_FAIL */
    to_wide(file, path);
    return 0;
}
