/*
 * Per-user UI state for one flag category; each section starts collapsed.
 */
using Ixlalix.Shared.Model.Extended;

namespace Ixlalix.Shared.Model.User
{
    public class FlagCategoryState
    {
        public AnalysisFlagCategory Category { get; set; }

        public bool Collapsed { get; set; } = true;
    }
}
