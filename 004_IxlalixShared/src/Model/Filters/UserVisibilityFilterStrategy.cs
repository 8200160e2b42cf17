/*
 * Supplies a filter that keeps items with App, Community or Private visibility. Base and Unknown
 * items are dropped, including analysis flags without a referenced object. Filtering happens
 * lazily on enumeration.
 */
using Ixlalix.Shared.Enums;
using Ixlalix.Shared.Model.Base;
using System;
using System.Collections.Generic;
using System.Linq;

#nullable enable

namespace Ixlalix.Shared.Model.Filters
{
    public class UserVisibilityFilterStrategy : IVisibilityFilterStrategy
    {
        static readonly MetaItemVisibility[] metaItemVisibilities = new MetaItemVisibility[] { 
            MetaItemVisibility.App, 
            MetaItemVisibility.Community, 
            MetaItemVisibility.Private 
        };
        public Func<IEnumerable<T>, IEnumerable<T>> GetFilter<T>() where T : IMetaBase
        {
            return items => items.Where(x => metaItemVisibilities.Contains(x.ItemVisibility));
        }
    }
}
