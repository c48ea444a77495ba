/*
 * Declares user32's SystemParametersInfo with a Unicode string parameter, plus the action and flag
 * codes Wallpaper passes to read or set the desktop wallpaper.
 */
using System.Runtime.InteropServices;

namespace JumpWall
{
  class Win32API
  {
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    public static extern int SystemParametersInfo(
      int    uAction,
      int    uParam,
      string lpvParam,
      int    fuWinIni);

    public static readonly int SPI_GETDESKWALLPAPER  = 0x73;
    public static readonly int SPI_SETDESKWALLPAPER  = 0x14;
    public static readonly int SPIF_UPDATEINIFILE    = 0x01;
    public static readonly int SPIF_SENDWININICHANGE = 0x02;
  }
}
