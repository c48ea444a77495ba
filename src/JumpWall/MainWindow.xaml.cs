using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Reflection;
using System.Windows.Resources;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace JumpWall
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // アセンブリ情報アクセス用オブジェクトの取得
            AssemblyName assemblyName = Assembly.GetEntryAssembly().GetName();

            // アセンブリ名と，アセンブリのバージョンの設定
            this.textBlockAppName.Text = assemblyName.Name;
            // Version.ToString() gives all four parts, for example 1.0.0.0.
            this.textBlockAppVersion.Text = assemblyName.Version.ToString();

            // アプリケーションのアイコンを取得
            Icon appIcon = System.Drawing.Icon.ExtractAssociatedIcon(Environment.GetCommandLineArgs()[0]);

            // 取得したアイコンを設定
            this.imageAppIcon.Source = Imaging.CreateBitmapSourceFromHIcon(
                appIcon.Handle,
                System.Windows.Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
            // The icon is disposed only after CreateBitmapSourceFromHIcon has used its handle.
            appIcon.Dispose();

            // コピーライトを取得する
            string copyright = "-";
            object[] customAttributesCopyright = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            if (customAttributesCopyright != null && customAttributesCopyright.Length > 0)
            {
                copyright = ((AssemblyCopyrightAttribute)customAttributesCopyright[0]).Copyright;
            }

            // アセンブリの説明を取得する
            string description = "-";
            object[] customAttributesDescription = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            if (customAttributesDescription != null && customAttributesDescription.Length > 0)
            {
                description = ((AssemblyDescriptionAttribute)customAttributesDescription[0]).Description;
            }

            // 拡張テキスト，コピーライト，説明の設定
            this.textBlockDescription.Text =
                assemblyName.FullName.Replace(", ", "\n")
               + "\n\n"
               + description
               + "\n\n"
               + copyright;

            this.Title = assemblyName.Name;

            // Closeボタンのイベントを登録
            button1.Click += (_, __) => { this.Close(); };
        }
    }
}
