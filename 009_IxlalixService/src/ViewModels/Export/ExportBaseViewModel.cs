/*
 * Base class for export view models: each instance records the product version when it is
 * constructed, and only this class can change it.
 */
using Ixlalix.Shared.Product;
using System;

namespace Ixlalix.Service.ViewModels.Export
{
    public class ExportBaseViewModel
    {
        public ExportBaseViewModel()
        {
            IxlalixVersion = ProductInfo.Version;
        }

        public string IxlalixVersion { get; private set; }

        public string MetaId { get; set; }
    }
}
