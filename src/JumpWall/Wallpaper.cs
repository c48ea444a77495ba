using System;
using System.IO;
using Microsoft.Win32;

namespace JumpWall
{
  /// <summary>
  /// Reads and writes the desktop background through SystemParametersInfo and the current user's
  /// desktop registry key.
  /// </summary>
  public class Wallpaper : IDisposable
  {
    // File path of the currently displayed wallpaper.
    public string Path
    {
      get
      {
          return GetWallpaper();
      }

      set
      {
        // Only an existing file or an empty string is accepted; the empty string selects a plain
        // colour.
        if (File.Exists(value) || value == string.Empty)
        {
          // Notify this setting is about to be done.
          if (PathChanging != null)
            PathChanging(this, System.EventArgs.Empty);

          SetWallpaper(value);

          // Notify this setting is done.
          if (PathChanged != null)
            PathChanged(this, System.EventArgs.Empty);
        }
        else
        {
          throw new ArgumentException("Wallpaper::Path must be File or null.");
        }
      }
    }

    // Whether the current wallpaper is a solid color.
    public bool IsSingleColor
    {
      get
      {
        // An empty wallpaper path is what marks a plain-colour background.
        return GetWallpaper() == string.Empty;
      }

      set
      {
        // Setting false does nothing, since there is no picture to go back to here.
        if (value) SetWallpaper(string.Empty);
      }
    }

    // Occurs when a wallpaper is being changed
    public event System.EventHandler PathChanging;

    // Occurs when a wallpaper is changed
    public event System.EventHandler PathChanged;

    // Occurs when a wallpaper style is changed
    public event System.EventHandler StyleChanged;

    // The style of the wallpaper. [Filled | Fit | Stretched| Tiled | Centered]
    public JumpWall.WallpaperStyle Style
    {
      set
      {
        RegistryKey registryKey = Registry.CurrentUser.OpenSubKey("Control Panel\\Desktop", true);

        switch (value)
        {
          case WallpaperStyle.Filled:
            registryKey.SetValue("WallpaperStyle",  "10");
            registryKey.SetValue("TileWallpaper",   "0");
            break;
          case WallpaperStyle.Fit:
            registryKey.SetValue("WallpaperStyle",  "6");
            registryKey.SetValue("TileWallpaper",   "0");
            break;
          case WallpaperStyle.Stretched:
            registryKey.SetValue("WallpaperStyle",  "2");
            registryKey.SetValue("TileWallpaper",   "0");
            break;
          case WallpaperStyle.Tiled:
            registryKey.SetValue("WallpaperStyle",  "0");
            registryKey.SetValue("TileWallpaper",   "1");
            break;
          case WallpaperStyle.Centered:
            registryKey.SetValue("WallpaperStyle",  "0");
            registryKey.SetValue("TileWallpaper",   "0");
            break;
        }
        registryKey.Close();

        // Re-applies the current path so the system picks up the new registry style straight away.
        Win32API.SystemParametersInfo(
          Win32API.SPI_SETDESKWALLPAPER,
          0,
          GetWallpaper(),
          Win32API.SPIF_UPDATEINIFILE | Win32API.SPIF_SENDWININICHANGE);

        // Notify this setting is done.
        if (StyleChanged != null)
          StyleChanged(this, System.EventArgs.Empty);
      }

      get
      {
        using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey("Control Panel\\Desktop", true))
        {
          // TileWallpaper equal to 1 means Tiled whatever WallpaperStyle says, so it is checked
          // first.
          if (Convert.ToInt32(registryKey.GetValue("TileWallpaper", 0)) == 1)
          {
            return WallpaperStyle.Tiled;
          }

          switch (Convert.ToInt32(registryKey.GetValue("WallpaperStyle")))
          {
            case 10:
              return WallpaperStyle.Filled;
            case 6:
              return WallpaperStyle.Fit;
            case 2:
              return WallpaperStyle.Stretched;
            case 0:
              return WallpaperStyle.Centered;
          }

          // Unknown or missing WallpaperStyle values are reported as Filled.
          return WallpaperStyle.Filled;
        }
      }
    }


    /// <summary>
    /// Maximum length of a file path.
    /// </summary>
    static readonly int MAX_PATH = 260;


    /// <summary>
    /// The system call function which acquires the file path of the currently displayed wallpaper.
    /// </summary>
    private static string GetWallpaper()
    {
      // A MAX_PATH buffer of nulls is handed to the call to be filled in place.
      var buffer  = new string('\0', MAX_PATH);

      // Get wallpaper
      Win32API.SystemParametersInfo(
        Win32API.SPI_GETDESKWALLPAPER,
        buffer.Length,
        buffer,
        0);

      // The part before the first null is the path; an empty result means no picture is set.
      return buffer.Split('\0')[0];
    }


    /// <summary>
    /// The system call function which sets the file path of a currently displayed wallpaper.
    /// </summary>
    /// <param name="path">The path of the wallpaper to be displayed.</param>
    private static void SetWallpaper(string path)
    {
      // Set wallpaper
      Win32API.SystemParametersInfo(
        Win32API.SPI_SETDESKWALLPAPER,
        0,
        path,
        Win32API.SPIF_UPDATEINIFILE | Win32API.SPIF_SENDWININICHANGE);
    }

    #region IDisposable メンバ

    public void Dispose()
    {
      GC.SuppressFinalize(this);
    }

    #endregion
  }
}
