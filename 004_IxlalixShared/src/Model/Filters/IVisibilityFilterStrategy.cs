/*
 * Supplies, for any meta item type, a function that filters a sequence of those items.
 */
using System;
using System.Collections.Generic;
using Ixlalix.Shared.Model.Base;

namespace Ixlalix.Shared.Model.Filters;

public interface IVisibilityFilterStrategy
{
    Func<IEnumerable<T>, IEnumerable<T>> GetFilter<T>() where T : IMetaBase;
}
