using Microsoft.Win32;

namespace JumpWall
{
    /// <summary>
    /// Represents the way which is wallpaper is displayed.
    /// </summary>
    public enum WallpaperStyle
    {
      /// <summary>
      /// Setting Wallpaper.Style writes these members to the registry through its mapping.
      /// </summary>
      Filled,
      Fit,
      Stretched,
      Tiled,
      Centered
    }
}
