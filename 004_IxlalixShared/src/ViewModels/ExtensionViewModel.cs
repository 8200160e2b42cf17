/*
 * Describes an extension for display: its name, version, bundle, author and description, how often
 * it is used, and whether it is marked missing.
 */
using System.ComponentModel.DataAnnotations;
using System;
using Ixlalix.Shared.Extensions;

namespace Ixlalix.Shared.ViewModels
{
	public class ExtensionViewModel : MetaBaseViewModel
	{
        public string Name { get; set; }
        public string Version { get; set; }
        public string BundleId { get; set; }
        public string BundleName { get; set; }
        public string Author { get; set; }
        public string Description { get; set; }
        public int UseCount { get; set; }
        public bool ExtensionMissing { get; set; }
    }
}
