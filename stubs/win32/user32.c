/* Stand-in for user32.dll: there is no Windows desktop here; the lock is only reported. */
#include "win32.h"

BOOL LockWorkStation(void)
{
    fprintf(stderr, "[user32 stand-in] LockWorkStation\n");
    return TRUE;
}

/* No Windows edit control here to take the message (TextBoxExtensions' EM_GETRECT/EM_SETRECT): nothing is done. */
intptr_t SendMessage(void *window, uint32_t message, intptr_t wParam, void *lParam)
{
    return 0;
}

intptr_t SendMessageW(void *window, uint32_t message, intptr_t wParam, void *lParam)
{
    return 0;
}
