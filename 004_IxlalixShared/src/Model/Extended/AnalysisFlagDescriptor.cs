/*
 * Catalogue entry for one flag type, set only at initialization and filled by
 * AnalysisFlag.GetDescriptors.
 */
using System;

namespace Ixlalix.Shared.Model.Extended
{
    public class AnalysisFlagDescriptor
    {
        public string Type { get; init; }
        public string Category { get; init; }
        public string Label { get; init; }
        public string Description { get; init; }
    }
}
