/*
 * Supplies a filter that keeps only items whose visibility is App, Base or Unknown and drops every
 * other value, such as Community and Private. The filter is lazy and runs only when the returned
 * sequence is enumerated.
 */
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Base;
using System;
using System.Collections.Generic;
using System.Linq;

#nullable enable

namespace Ixlalix.Shared.Model.Filters
{
    public class BaseVisibilityFilterStrategy : IVisibilityFilterStrategy
    {
        static readonly MetaItemVisibility[] metaItemVisibilities = new MetaItemVisibility[] { 
            MetaItemVisibility.App, 
            MetaItemVisibility.Base, 
            MetaItemVisibility.Unknown 
        };
        public Func<IEnumerable<T>, IEnumerable<T>> GetFilter<T>() where T : IMetaBase
        {
            return items => items.Where(x => metaItemVisibilities.Contains(x.ItemVisibility));
        }
    }
}
