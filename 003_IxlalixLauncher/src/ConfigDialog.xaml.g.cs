using System;
using System.Net.Http;
using System.Threading.Tasks;
using Ixlalix.Launcher.Resources;
using Ixlalix.Shared.Product;

namespace Ixlalix.Launcher {
    
    public partial class ConfigDialog : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Style", "IDE0060:Remove unused parameter", Justification = "<M..>")]
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e) {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            e.Handled = true;
        }
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Style", "IDE0060:Remove unused parameter", Justification = "<M..>")]
        private void Save_Click(object sender, System.Windows.RoutedEventArgs e) {
            adminPasswordBox.PasswordChanged -= this.AdminPasswordBox_OnPasswordChanged;      
            _configuration.SaveRequested = true;
            this.Close();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Style", "IDE0060:Remove unused parameter", Justification = "<M..>")]
        private void Cancel_Click(object sender, System.Windows.RoutedEventArgs e) {
            adminPasswordBox.PasswordChanged -= this.AdminPasswordBox_OnPasswordChanged;
            _configuration.SaveRequested = false;
            this.Close();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Style", "IDE0060:Remove unused parameter", Justification = "<M..>")]
        private void Help_Click(object sender, System.Windows.RoutedEventArgs e) {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(ProductInfo.HelpSite + "/Help/display/660275301/Launcher") { UseShellExecute = true });
            e.Handled = true;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Style", "IDE0060:Remove unused parameter", Justification = "<M..>")]
        private async void TestConnection_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                statusText.Text = Strings.ConfigDialog_TestingConnection;
                statusText.Foreground = System.Windows.Media.Brushes.DarkBlue;

                var success = await TestBitbucketConnectionAsync();
                
                if (success)
                {
                    var timeOffset = DateTime.Now.ToString("HH:mm:ss");
                    statusText.Text = string.Format(Strings.ConfigDialog_TestSuccess, timeOffset);
                    statusText.Foreground = System.Windows.Media.Brushes.DarkGreen;
                }
                else
                {
                    statusText.Text = Strings.ConfigDialog_TestFailedTimeout;
                    statusText.Foreground = System.Windows.Media.Brushes.DarkRed;
                }
            }
            catch (HttpRequestException httpEx)
            {
                var errorMessage = GetNetworkErrorMessage(httpEx);
                statusText.Text = errorMessage;
                statusText.Foreground = System.Windows.Media.Brushes.DarkRed;
            }
            catch (Exception ex)
            {
                statusText.Text = string.Format(Strings.ConfigDialog_TestFailed, ex.Message);
                statusText.Foreground = System.Windows.Media.Brushes.DarkRed;
            }
        }

        private async Task<bool> TestBitbucketConnectionAsync()
        {
            var testUrl = ProductInfo.UpdateServerPrimary + ProductInfo.UpdateServerPath + "/" + ProductInfo.LauncherSetupUpdate;

            using var handler = CreateTestHttpHandler();
            using var client = new HttpClient(handler);
            client.Timeout = TimeSpan.FromSeconds(15);

            using var request = new HttpRequestMessage(HttpMethod.Head, testUrl);
            using var response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead);
            
            return response.StatusCode == System.Net.HttpStatusCode.OK;
        }

        private static string GetNetworkErrorMessage(HttpRequestException ex)
        {
            var message = Strings.ConfigDialog_NetworkError;
            
            if (ex.Message.Contains("proxy", StringComparison.OrdinalIgnoreCase))
            {
                message = Strings.ConfigDialog_ProxyConnectionFailed;
                if (ex.Message.Contains("407", StringComparison.OrdinalIgnoreCase))
                {
                    message += "\n" + Strings.ConfigDialog_InvalidCredentials;
                }
            }
            else if (ex.Message.Contains("timeout", StringComparison.OrdinalIgnoreCase))
            {
                message = Strings.ConfigDialog_RequestTimeout;
            }
            else if (ex.Message.Contains("name resolution", StringComparison.OrdinalIgnoreCase) || 
                     ex.Message.Contains("DNS", StringComparison.OrdinalIgnoreCase))
            {
                message = Strings.ConfigDialog_DnsResolutionFailed;
            }
            
            return string.Format(Strings.ConfigDialog_TestFailed, message + "\n" + ex.Message);
        }

        private HttpClientHandler CreateTestHttpHandler()
        {
            var handler = new HttpClientHandler();
            
            if (_configuration.UseProxy && !string.IsNullOrEmpty(_configuration.ProxyHost))
            {
                var proxy = new System.Net.WebProxy(_configuration.ProxyHost, _configuration.ProxyPort);
                
                if (!string.IsNullOrEmpty(_configuration.ProxyCredentialUserid))
                {
                    proxy.Credentials = new System.Net.NetworkCredential(
                        _configuration.ProxyCredentialUserid, _configuration.ProxyCredentialPassword, _configuration.ProxyCredentialDomain ?? string.Empty);
                }
                
                proxy.BypassProxyOnLocal = true;
                handler.Proxy = proxy;
                handler.UseProxy = true;
            }
            else
            {
                handler.Proxy = System.Net.Http.HttpClient.DefaultProxy;
                handler.UseDefaultCredentials = true;
                handler.UseProxy = true;
            }

            return handler;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Style", "IDE0060:Remove unused parameter", Justification = "<M..>")]
        private void AdminPasswordBox_OnPasswordChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            _configuration.AdminPassword = adminPasswordBox.Password;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Style", "IDE0060:Remove unused parameter", Justification = "<M..>")]
        private void ProxyPasswordBox_OnPasswordChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            _configuration.ProxyCredentialPassword = proxyPasswordBox.Password;
        }

    }
}
