/*
 * Supplies a pass-through filter that returns the same sequence unchanged, so no item is dropped
 * whatever its visibility.
 */
using Ixlalix.Shared.Model.Base;
using System;
using System.Collections.Generic;

#nullable enable

namespace Ixlalix.Shared.Model.Filters
{
    public class NoVisibilityFilterStrategy : IVisibilityFilterStrategy
    {
        public Func<IEnumerable<T>, IEnumerable<T>> GetFilter<T>() where T : IMetaBase
        {
            return items => items;
        }
    }
}
