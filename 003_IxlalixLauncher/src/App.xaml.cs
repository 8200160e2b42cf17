/*
 * Sets the UI culture from stored configuration at startup, after registering the component
 * library license, and lets the main window be swapped at runtime. RecreateMainWindow builds and
 * shows a fresh MainWindow, makes it the application's main window, then closes the old one with
 * SkipShutdown set.
 */
using System.Windows;
using Ixlalix.Shared.Persistence;

namespace Ixlalix.Launcher
{
    /// <summary>
    /// App.xaml のイベント ロジック
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            // Register Syncfusion license
            Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("Mzk4MDIyMkAzMzMwMmUzMDJlMzBHejZETE0zUWp6eDNqbHJvQUJnUHBDS0kzS2VCblFKTkh5N2dVYURsZXpZPQ==");

            // 言語をConfigurationから読み込んで適用
            ApplyLanguageFromConfiguration();
        }

        private static void ApplyLanguageFromConfiguration()
        {
            // Any failure, such as an unreadable configuration or an unknown culture name, leaves
            // the default culture in place.
            try
            {
                var config = ConfigurationRepository.GetConfiguration();
                if (!string.IsNullOrEmpty(config.Language))
                {
                    var culture = new System.Globalization.CultureInfo(config.Language);
                    System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
                    // The current thread covers this startup thread, while the default also
                    // applies to threads created later.
                    System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = culture;
                }
            }
            catch
            {
                // ignore
            }
        }

        /// <summary>
        /// 現在のMainWindowを閉じて新しいウィンドウに差し替える
        /// </summary>
        public static void RecreateMainWindow()
        {
            var oldWindow = Current.MainWindow;

            var newWindow = new MainWindow();
            // The new window is registered and shown before the old one closes, so a main window
            // is always open.
            Current.MainWindow = newWindow;
            newWindow.Show();

            // 古いウィンドウを閉じる（アプリケーションの終了を阻止）
            if (oldWindow is MainWindow oldMain)
            {
                oldMain.SkipShutdown = true;
                oldMain.Close();
            }
        }
    }
}
