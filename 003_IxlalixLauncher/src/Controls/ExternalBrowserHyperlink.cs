/*
 * A hyperlink that opens its target with the operating system's default handler instead of
 * navigating inside the WPF window.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Navigation;

namespace Ixlalix.Launcher.Controls;

public class ExternalBrowserHyperlink : Hyperlink
{
    public ExternalBrowserHyperlink()
    {
        RequestNavigate += new RequestNavigateEventHandler(RequestNavigate_External);
    }

    private void RequestNavigate_External(object sender, RequestNavigateEventArgs e)
    {
        Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
        // Marking the event handled stops it from routing on to other handlers.
        e.Handled = true;
    }
}
