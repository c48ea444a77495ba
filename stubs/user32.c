/*
 * Stand-in for the Windows desktop's user32.dll, so that JumpWall's Win32API runs under Mono on
 * Linux. Only SystemParametersInfoW, as src/JumpWall/Win32API.cs calls it: SPI_SETDESKWALLPAPER
 * keeps the given UTF-16 path ("" is a plain colour) as the desktop's wallpaper for the life of
 * the process, and SPI_GETDESKWALLPAPER copies it back into the caller's buffer of uParam
 * characters. There is no desktop to repaint, so the SPIF flags change nothing.
 */
#include <stdint.h>

#define SPI_SETDESKWALLPAPER 0x14
#define SPI_GETDESKWALLPAPER 0x73
#define MAX_PATH 260

static uint16_t wallpaper[MAX_PATH];

int SystemParametersInfoW(unsigned int uAction, unsigned int uParam, void *lpvParam, unsigned int fuWinIni)
{
  uint16_t *text = lpvParam;
  unsigned int i;

  (void)fuWinIni;
  switch (uAction)
  {
    case SPI_SETDESKWALLPAPER:
      /* A path longer than the buffer is refused, as Windows does. */
      for (i = 0; text != 0 && text[i] != 0; i++)
        if (i + 1 >= MAX_PATH) return 0;
      wallpaper[i] = 0;
      while (i-- > 0) wallpaper[i] = text[i];
      return 1;
    case SPI_GETDESKWALLPAPER:
      if (text == 0 || uParam == 0) return 0;
      for (i = 0; i + 1 < uParam && wallpaper[i] != 0; i++)
        text[i] = wallpaper[i];
      text[i] = 0;
      return 1;
  }
  return 0;
}
