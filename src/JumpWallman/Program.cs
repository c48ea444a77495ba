using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Shell;
using System.IO;

namespace JumpWallman
{
  class Program
  {
    [STAThread]
    public static void Main(string[] args)
    {
      JumpWall.Wallpaper wallpaper = new JumpWall.Wallpaper();

      // When the background screen image changes, add it to history and rearrange it.
      var history = Properties.Settings.Default.History;
      // The user-scoped History setting has no default value, so on first run it comes back null
      // and a fresh collection is used.
      if (history == null) history = new System.Collections.Specialized.StringCollection();
      // Recording on PathChanging stores the picture being replaced, and on PathChanged the new
      // one, so both ends of a switch enter the history.
      wallpaper.PathChanging += (_, __) => MemoryCurrentWallpaper(wallpaper, history);
      wallpaper.PathChanged += (_, __) => MemoryCurrentWallpaper(wallpaper, history);
      wallpaper.StyleChanged += (_, __) => MemoryCurrentWallpaper(wallpaper, history);

      // Toggle the wallpaper if no argument is given.
      if (Environment.GetCommandLineArgs().Length < 2)
      {
        // Toggle between the picture and a plain colour.
        if (wallpaper.IsSingleColor)
        {
          // Restores the picture saved by the last switch to plain colour; if that file no longer
          // exists the ArgumentException is only printed, and the jump list is still rebuilt.
          try
          {
            wallpaper.Path = Properties.Settings.Default.Path;
          }
          catch (Exception exception)
          {
            Console.WriteLine(exception.Message);
          }
        }
        else
        {
          // The current picture is saved before clearing, otherwise the next bare run would have
          // no picture to restore.
          Properties.Settings.Default.Path = wallpaper.Path;
          Properties.Settings.Default.Save();
          wallpaper.Path = string.Empty;
        }

        // Add entry of this application to JumpList and exit.
        PrepareJumpList(new Application(), history);
      }
      else
      {
        var arg = Environment.GetCommandLineArgs()[1];
        Application application;

        switch (arg)
        {
          case "/about":
            application = new Application();
            PrepareJumpList(application, history);
            application.Run(new JumpWall.MainWindow());
            return;
          case "/filled":
            wallpaper.Style = JumpWall.WallpaperStyle.Filled;
            break;
          case "/fit":
            wallpaper.Style = JumpWall.WallpaperStyle.Fit;
            break;
          case "/stretched":
            wallpaper.Style = JumpWall.WallpaperStyle.Stretched;
            break;
          case "/tiled":
            wallpaper.Style = JumpWall.WallpaperStyle.Tiled;
            break;
          case "/centered":
            wallpaper.Style = JumpWall.WallpaperStyle.Centered;
            break;
          default:
            // Any argument that is not a switch is taken as a picture path; a missing file raises
            // ArgumentException, which is only printed, and the jump list is still rebuilt.
            try
            {
              wallpaper.Path = arg;
            }
            catch (Exception exception)
            {
              Console.WriteLine(exception.Message);
            }
            break;
        }

        PrepareJumpList(new Application(), history);
      }
    }


    /// <summary>
    /// The function in charge of the memorization processing by PathChanged and StyleChanged event.
    /// </summary>
    /// <param name="wallpaper">Wallpaper object.</param>
    /// <param name="history">Wallpaper history collection.</param>
    static void MemoryCurrentWallpaper(JumpWall.Wallpaper wallpaper, System.Collections.Specialized.StringCollection history)
    {
      // Ignore wallpaper-resetting.
      var path = wallpaper.Path;
      // An empty path means a plain-colour background and is never stored as history.
      if (path == string.Empty) return;

      // Remove overlapping histories and insert one to the top of the list.
      if (history.Contains(path)) history.Remove(path);
      // Newest first with duplicates removed: picking "b" with history [a, b, c] gives [b, a, c].
      history.Insert(0, path);

      // Remove histories-excess over five entries.
      while (history.Count > 5)
        history.RemoveAt(5);

      // Save
      Properties.Settings.Default.History = history;
      // Saves at once because the process ends after a single action.
      Properties.Settings.Default.Save();
    }


    /// <summary>
    /// The function in charge the preparation of JumpList.
    /// </summary>
    /// <param name="app">An Application object.</param>
    /// <param name="history">Wallpaper history collection.</param>
    static void PrepareJumpList(Application app, System.Collections.Specialized.StringCollection history)
    {
      // The whole jump list is rebuilt on each run, so history entries always match the stored
      // collection.
      var jumpList = new JumpList();

      var appPath = Environment.GetCommandLineArgs()[0];

      // Add to JumpList items that corresponds to history of background screen.
      foreach (string wallpaper in history)
        jumpList.JumpItems.Add(new JumpTask {
          Title              = Path.GetFileName(wallpaper),
          ApplicationPath    = appPath,
          IconResourcePath   = wallpaper,
          // Quoted, since Windows splits a task's arguments at spaces.
          Arguments          = "\"" + wallpaper + "\"",
          CustomCategory     = "履歴"
        });

      // Add items on setup panel of the background screen.
      jumpList.JumpItems.Add(new JumpTask {
        Title              = "デスクトップの背景の変更",
        Description        = "［デスクトップの背景の変更］を開きます。",
        ApplicationPath    = @"%windir%\system32\control.exe",
        IconResourcePath   = @"%windir%\system32\control.exe",
        Arguments          = @"/name Microsoft.Personalization /page pageWallpaper",
        CustomCategory     = "デスクトップの背景のカスタマイズ"
      });
      // The icon indexes 1 to 6 select icons embedded in this executable by position.
      jumpList.JumpItems.Add(new JumpTask {
        Title              = "ページ横幅に合わせる",
        ApplicationPath    = appPath,
        IconResourcePath   = appPath,
        IconResourceIndex  = 2,
        Arguments          = "/filled",
        CustomCategory     = "デスクトップの背景のカスタマイズ"
      });
      jumpList.JumpItems.Add(new JumpTask {
        Title              = "ページ縦幅に合わせる",
        ApplicationPath    = appPath,
        IconResourcePath   = appPath,
        IconResourceIndex  = 3,
        Arguments          = "/fit",
        CustomCategory     = "デスクトップの背景のカスタマイズ"
      });
      jumpList.JumpItems.Add(new JumpTask {
        Title              = "画像に合わせて伸縮",
        ApplicationPath    = appPath,
        IconResourcePath   = appPath,
        IconResourceIndex  = 4,
        Arguments          = "/stretched",
        CustomCategory     = "デスクトップの背景のカスタマイズ"
      });
      jumpList.JumpItems.Add(new JumpTask {
        Title              = "並べて表示",
        ApplicationPath    = appPath,
        IconResourcePath   = appPath,
        IconResourceIndex  = 5,
        Arguments          = "/tiled",
        CustomCategory     = "デスクトップの背景のカスタマイズ"
      });
      jumpList.JumpItems.Add(new JumpTask {
        Title              = "中央に表示",
        ApplicationPath    = appPath,
        IconResourcePath   = appPath,
        IconResourceIndex  = 6,
        Arguments          = "/centered",
        CustomCategory     = "デスクトップの背景のカスタマイズ"
      });

      // Add about dialog item.
      jumpList.JumpItems.Add(new JumpTask {
        Title              = "バージョン情報",
        ApplicationPath    = appPath,
        IconResourcePath   = appPath,
        Arguments          = "/about",
        CustomCategory     = "そのほか"
      });

      // Add a web link to myself.
      jumpList.JumpItems.Add(new JumpTask {
        Title              = "作者のWebサイトへ",
        ApplicationPath    = "http://author.example/",
        IconResourcePath   = appPath,
        IconResourceIndex  = 1,
        CustomCategory     = "そのほか"
      });

      // Apply JumpList.
      JumpList.SetJumpList(app, jumpList);
    }
  }
}
