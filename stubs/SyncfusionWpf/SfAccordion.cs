// Stand-in for Syncfusion WPF (SfAccordion, SfAccordionItem, Syncfusion.Licensing) written from the launcher's usages:
// an accordion is a list of expanders, of which one is open at a time.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.syncfusion.com/wpf", "Syncfusion.Windows.Controls.Layout")]

namespace Syncfusion.Windows.Controls.Layout
{
    public class SfAccordion : ItemsControl
    {
        protected override bool IsItemItsOwnContainerOverride(object item) => item is SfAccordionItem;

        protected override DependencyObject GetContainerForItemOverride() => new SfAccordionItem();

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            if (element is SfAccordionItem accordionItem)
            {
                accordionItem.Expanded -= OnItemExpanded;
                accordionItem.Expanded += OnItemExpanded;
                if (Items.IndexOf(item) == 0 && !Items.OfType<SfAccordionItem>().Any(x => x.IsExpanded)) accordionItem.IsExpanded = true;
            }
        }

        private void OnItemExpanded(object sender, RoutedEventArgs e)
        {
            foreach (var other in Items.OfType<SfAccordionItem>().Where(x => x != sender)) other.IsExpanded = false;
        }
    }

    public class SfAccordionItem : Expander { }
}

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        /// <summary>The stand-in needs no licence key: this does nothing.</summary>
        public static void RegisterLicense(string licenseKey) { }
    }
}
