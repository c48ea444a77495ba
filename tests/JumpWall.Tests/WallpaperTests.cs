using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace JumpWall.Tests
{
  /// <summary>
  /// The jobs of Program.Main that need no WPF: Wallpaper wired to Program's own
  /// MemoryCurrentWallpaper as Main wires it, on the user32 stand-in in stubs/ and Mono's registry.
  /// All in one class, so that they never run in parallel on that shared state.
  /// </summary>
  public class WallpaperTests : IDisposable
  {
    readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
    readonly StringCollection history = new StringCollection();
    readonly Wallpaper wallpaper = new Wallpaper();
    // Opened afresh at each use, since under Mono closing one key of a path, as Wallpaper.Style
    // does, closes every other one too.
    RegistryKey desktop => Registry.CurrentUser.CreateSubKey("Control Panel\\Desktop");

    public WallpaperTests()
    {
      var memory = Assembly.Load("JumpWallman").GetType("JumpWallman.Program")
        .GetMethod("MemoryCurrentWallpaper", BindingFlags.NonPublic | BindingFlags.Static);
      EventHandler record = (_, __) => memory.Invoke(null, new object[] { wallpaper, history });
      wallpaper.PathChanging += record;
      wallpaper.PathChanged += record;
      wallpaper.StyleChanged += record;
      // Windows always has this key; Mono's registry gets it here.
      desktop.Close();
      // Each test starts from a plain colour, set with no event, so that nothing is recorded.
      wallpaper.IsSingleColor = true;
    }

    public void Dispose()
    {
      Directory.Delete(folder, true);
    }

    string Picture(string name)
    {
      var path = Path.Combine(folder, name);
      File.WriteAllText(path, string.Empty);
      return path;
    }

    [Fact]
    public void PicturePathBecomesTheBackgroundAndEntersHistoryNewestFirst()
    {
      var first = Picture("a b.jpg");
      var second = Picture("c.jpg");

      wallpaper.Path = first;
      wallpaper.Path = second;

      Assert.Equal(second, wallpaper.Path);
      Assert.False(wallpaper.IsSingleColor);
      Assert.Equal(new[] { second, first }, history.Cast<string>());
    }

    [Fact]
    public void MissingFileIsRefusedAndChangesNothing()
    {
      var picture = Picture("a.jpg");
      wallpaper.Path = picture;

      Assert.Throws<ArgumentException>(() => wallpaper.Path = Path.Combine(folder, "missing.jpg"));

      Assert.Equal(picture, wallpaper.Path);
      Assert.Equal(new[] { picture }, history.Cast<string>());
    }

    [Fact]
    public void PlainColourIsNeverRecorded()
    {
      var picture = Picture("a.jpg");
      wallpaper.Path = picture;

      wallpaper.Path = string.Empty;

      Assert.True(wallpaper.IsSingleColor);
      Assert.Equal(new[] { picture }, history.Cast<string>());
    }

    [Theory]
    [InlineData(WallpaperStyle.Filled, "10", "0")]
    [InlineData(WallpaperStyle.Fit, "6", "0")]
    [InlineData(WallpaperStyle.Stretched, "2", "0")]
    [InlineData(WallpaperStyle.Tiled, "0", "1")]
    [InlineData(WallpaperStyle.Centered, "0", "0")]
    public void StyleIsWrittenToTheRegistryAndReappliedToThePicture(WallpaperStyle style, string wallpaperStyle, string tileWallpaper)
    {
      var picture = Picture("a.jpg");
      wallpaper.Path = picture;
      history.Clear();

      wallpaper.Style = style;

      Assert.Equal(wallpaperStyle, desktop.GetValue("WallpaperStyle"));
      Assert.Equal(tileWallpaper, desktop.GetValue("TileWallpaper"));
      Assert.Equal(style, wallpaper.Style);
      Assert.Equal(picture, wallpaper.Path);
      Assert.Equal(new[] { picture }, history.Cast<string>());
    }

    [Fact]
    public void TileWallpaperOneReadsAsTiledAndAnUnknownStyleAsFilled()
    {
      desktop.SetValue("WallpaperStyle", "10");
      desktop.SetValue("TileWallpaper", "1");
      Assert.Equal(WallpaperStyle.Tiled, wallpaper.Style);

      desktop.SetValue("WallpaperStyle", "22");
      desktop.SetValue("TileWallpaper", "0");
      Assert.Equal(WallpaperStyle.Filled, wallpaper.Style);
    }

    [Fact]
    public void HistoryMovesARepeatToTheFrontAndKeepsFive()
    {
      var pictures = "abcdef".Select(name => Picture(name + ".jpg")).ToArray();
      foreach (var picture in pictures)
        wallpaper.Path = picture;

      wallpaper.Path = pictures[3];

      Assert.Equal(new[] { pictures[3], pictures[5], pictures[4], pictures[2], pictures[1] }, history.Cast<string>());
    }
  }
}
