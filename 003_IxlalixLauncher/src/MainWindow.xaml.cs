using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using Ixlalix.Launcher.Resources;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Persistence;
using Ixlalix.Shared.Product;
using Ixlalix.Shared.Service;

namespace Ixlalix.Launcher
{
    /// <summary>
    /// Starts and stops the API (009) and the web UI (006) as processes, shows their status and
    /// URLs, and opens the configuration dialog.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Set when the window is only being replaced (App.RecreateMainWindow): closing it then
        /// leaves the processes running.
        /// </summary>
        public bool SkipShutdown { get; set; }

        private IxlalixConfiguration _configuration;
        private Process _api;
        private Process _web;

        public MainWindow()
        {
            InitializeComponent();
            _configuration = ConfigurationRepository.GetConfiguration();
            Title = string.Format(Strings.MainWindow_TitleWithVersion, ProductInfo.Version);
            ShowState();
        }

        private static string ProgramPath(string name) => Path.Combine(AppContext.BaseDirectory, name);

        private void ShowState()
        {
            apiUrl.Text = _configuration.ApiUrl;
            apiLink.NavigateUri = new Uri(_configuration.ApiUrl);
            webUrl.Text = _configuration.UiUrl;
            webLink.NavigateUri = new Uri(_configuration.UiUrl);
            var apiRunning = _api is { HasExited: false };
            var webRunning = _web is { HasExited: false };
            apiStatus.Text = apiRunning ? Strings.MainWindow_Running : Strings.MainWindow_Stopped;
            webStatus.Text = webRunning ? Strings.MainWindow_Running : Strings.MainWindow_Stopped;
            apiButton.Content = apiRunning ? Strings.MainWindow_StopButton : Strings.MainWindow_StartButton;
            webButton.Content = webRunning ? Strings.MainWindow_StopButton : Strings.MainWindow_StartButton;
        }

        private Process StartProcess(string program, string arguments)
        {
            try
            {
                messageText.Text = Strings.MainWindow_StartingProcess;
                var process = Process.Start(new ProcessStartInfo(ProgramPath(program), arguments) { UseShellExecute = false, CreateNoWindow = true });
                messageText.Text = Strings.MainWindow_Started;
                return process;
            }
            catch (Exception ex)
            {
                messageText.Text = string.Format(Strings.MainWindow_ProcessStartError, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Asks the service to stop itself (POST shutdown/stop/{pid}); kills it when that fails.
        /// </summary>
        private void StopApi()
        {
            messageText.Text = Strings.MainWindow_Stopping;
            try
            {
                var client = new ControlPanelHttpClient(new Uri(_configuration.ApiBaseAddress + "/")).HttpClient;
                client.PostAsync($"shutdown/stop/{_api.Id}", null).GetAwaiter().GetResult().EnsureSuccessStatusCode();
                messageText.Text = Strings.MainWindow_ShutdownRequested;
                if (_api.WaitForExit(10000))
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                messageText.Text = string.Format(Strings.MainWindow_ShutdownError, ex.Message);
            }
            KillProcess(_api);
        }

        private void KillProcess(Process process)
        {
            try
            {
                process.Kill(true);
                messageText.Text = Strings.MainWindow_ProcessKilled;
            }
            catch (Exception ex)
            {
                messageText.Text = string.Format(Strings.MainWindow_ProcessKillError, ex.Message);
            }
        }

        private void ApiButton_Click(object sender, RoutedEventArgs e)
        {
            if (_api is { HasExited: false })
                StopApi();
            else
                _api = StartProcess("Ixlalix.Service.exe", $"--console --{Arguments.ProcessMode}");
            ShowState();
        }

        private void WebButton_Click(object sender, RoutedEventArgs e)
        {
            if (_web is { HasExited: false })
                KillProcess(_web);
            else
                _web = StartProcess("Ixlalix.UI.exe", $"--{Arguments.ProcessMode}");
            ShowState();
        }

        private void Configure_Click(object sender, RoutedEventArgs e)
        {
            var config = ConfigurationRepository.GetConfiguration();
            new ConfigDialog(config) { Owner = this }.ShowDialog();
            if (!config.SaveRequested)
            {
                messageText.Text = Strings.MainWindow_ConfigCancelled;
                return;
            }
            try
            {
                ConfigurationRepository.SaveConfiguration(config);
                _configuration = config;
                messageText.Text = Strings.MainWindow_ConfigSaved;
            }
            catch (Exception ex)
            {
                messageText.Text = string.Format(Strings.MainWindow_ConfigSaveError, ex.Message);
            }
            ShowState();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (!SkipShutdown)
            {
                if (_api is { HasExited: false })
                    StopApi();
                if (_web is { HasExited: false })
                    KillProcess(_web);
            }
            base.OnClosing(e);
        }
    }
}
