/*
 * Holds a list of analysis flags and derives lookups from it: finding a flag by MetaId.Id,
 * counting flags per category, and counting per type key within one category. Flags must be set
 * before any of these is called.
 */
using Ixlalix.Shared.Model.Extended;
using System.Collections.Generic;
using System.Linq;

namespace Ixlalix.Shared.ViewModels
{
    public class FlagViewContainerViewModel
	{
        public record CategoryCount()
        {
            public AnalysisFlagCategory Category { get; init; }
            public int Count { get; init; }
        }
        public record TypeCount()
        {
            public AnalysisFlagType Type { get; init; }
            public string TypeKey { get; init; }
            public bool IsCustomFlag => Type == AnalysisFlagType.CustomFlag;
            public int Count { get; init; }
        }

        /// <summary>
        /// List.Find returns the first flag with that id, or null when none matches.
        /// </summary>
        public AnalysisFlagViewModel GetFlag(int id) => Flags.Find(x => x.MetaId.Id == id);
		public List<AnalysisFlagViewModel> Flags { get; set; }

        public IEnumerable<CategoryCount> GetCategoriesCount() =>
                Flags.GroupBy(x => x.Category).Select(g => new CategoryCount
                {
                    Category = g.Key,
                    Count = g.Count(),
                });
        /// <summary>
        /// Groups by TypeKey and takes each group's Type from its first flag, so flags that share a
        /// key but differ in Type are counted under the first one's Type.
        /// </summary>
        public IEnumerable<TypeCount> GetTypesCount(AnalysisFlagCategory category) =>
            Flags.Where(x => x.Category == category)
                .GroupBy(x => x.TypeKey)
                .Select(g => new TypeCount
                {
                    TypeKey = g.Key,
                    Count = g.Count(),
                    Type = g.FirstOrDefault().Type
                });
    }
}
