/*
 * Stand-in for the Windows screen API (GetDC and ReleaseDC of user32.dll, GetDeviceCaps of
 * gdi32.dll) that MathUtil.GetPPI calls: a single 96-DPI screen. brireTor.dll.config maps both
 * DLLs to this library.
 */
#define LOGPIXELSX 88
#define LOGPIXELSY 90
#define SCREEN_DPI 96

static int screen_dc;

void *GetDC(void *hwnd)
{
    (void)hwnd;
    return &screen_dc;
}

int ReleaseDC(void *hwnd, void *hdc)
{
    (void)hwnd;
    return hdc == &screen_dc;
}

int GetDeviceCaps(void *hdc, int index)
{
    if (hdc != &screen_dc)
        return 0;
    return index == LOGPIXELSX || index == LOGPIXELSY ? SCREEN_DPI : 0;
}
