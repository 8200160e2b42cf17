/*
 * Edits an IxlalixConfiguration in place: it becomes the DataContext for the window's bindings,
 * PasswordChanged handlers copy password text into it, and Save or Cancel later sets SaveRequested
 * before closing.
 */
using System;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using Ixlalix.Launcher.Resources;
using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Product;

namespace Ixlalix.Launcher
{
    public partial class ConfigDialog
    {
        private readonly IxlalixConfiguration _configuration;

        public ConfigDialog( IxlalixConfiguration config)
        {
            InitializeComponent();

            _configuration = config;
            DataContext = _configuration;

            if (_configuration.HasAdminPassword)
            {
                adminPasswordBox.Password = "*********";
            }
            
            if ( !String.IsNullOrEmpty(_configuration.ProxyCredentialPassword))
            {
                proxyPasswordBox.Password = "*********";
            }

            // The masks above are set before these handlers are attached, so they show that a
            // password exists without being copied into the configuration as its new value.
            adminPasswordBox.PasswordChanged += AdminPasswordBox_OnPasswordChanged;
            proxyPasswordBox.PasswordChanged += ProxyPasswordBox_OnPasswordChanged;
            helpLink.NavigateUri = new Uri(ProductInfo.HelpSite + "/Help/display/660275301/Launcher");
        }
    }
}
