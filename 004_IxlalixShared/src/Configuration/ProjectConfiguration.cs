/*
 * Per-project analysis settings keyed by name. Create returns a one-element list holding an
 * unnamed default project whose flag list has a Warning entry for every AnalysisFlagType value,
 * plus default collector options. GetProperties looks a flag up and falls back to a Warning entry
 * when it is absent. Projects are equal by name and flag entries by flag type, so hash-based
 * collections and list lookups treat same-named projects as one. ProjectProperties holds the
 * thresholds and the rule for applying recommendations.
 */
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Persistence;
using Ixlalix.Shared.Protection;

namespace Ixlalix.Shared.Configuration;

public class ProjectConfiguration : IEquatable<ProjectConfiguration>
{
    public string Name { get; set; } = "";
    public List<AnalysisFlagProperties>? FlagProperties { get; set; }
    public ProjectProperties ProjectProperties { get; set; } = new ProjectProperties();
    public CollectorOptions? CollectorOptionsProperties { get; set; }
    public AnalysisScoreWeights AnalysisScoreWeights { get; set; } = new AnalysisScoreWeights();

    public static List<ProjectConfiguration> Create()
    {
        List<ProjectConfiguration> configurations = new();
        List<AnalysisFlagProperties> list = new();
        foreach (AnalysisFlagType value in Enum.GetValues(typeof(AnalysisFlagType)))
            list.Add(new AnalysisFlagProperties { Key = value, Level = AnalysisFlagLevel.Warning });

        configurations.Add(new ProjectConfiguration
        {
            Name = "",
            FlagProperties = list,
            CollectorOptionsProperties = new CollectorOptions()
        });

        return configurations;
    }

    public AnalysisFlagProperties GetProperties(AnalysisFlagType type)
    {
        // FlagProperties must not be null here. The fallback is built fresh and is not added to
        // FlagProperties, so changes made to it are not kept.
        var properties = FlagProperties.FirstOrDefault(x => x.Key == type);
        if (properties == null)
        {
            properties = new AnalysisFlagProperties();
            properties.Key = type;
            properties.Level = AnalysisFlagLevel.Warning;
        }
        return properties;
    }

    public class AnalysisFlagProperties : IEquatable<AnalysisFlagProperties>
    {
        public AnalysisFlagType Key { get; set; }
        public AnalysisFlagLevel Level { get; set; }

        public bool Equals(AnalysisFlagProperties? other)
        {
            // Delegates to the object override so that typed and untyped comparisons agree; the
            // exact-type check keeps a subclass instance from ever equaling its base.
            return Equals((object?)other);
        }

        public override bool Equals(object? other)
        {
            if (other is null || GetType() != other.GetType())
                return false;

            var obj = (AnalysisFlagProperties)other;
            // Level is ignored: two entries for the same flag with different levels compare equal.
            return Key == obj.Key;
        }

        public override int GetHashCode()
        {
            return Key.GetHashCode();
        }
    }

    public bool Equals(ProjectConfiguration? other)
    {
        return Equals((object?)other);
    }

    public override bool Equals(object? other)
    {
        if (other is null || GetType() != other.GetType())
            return false;

        var obj = (ProjectConfiguration)other;
        // Compares only Name, ordinally and case-sensitively, which matches GetHashCode hashing
        // Name alone.
        return Name == obj.Name;
    }

    public override int GetHashCode()
    {
        return Name.GetHashCode();
    }
}

public class ProjectProperties
{
    public double AppMemQuotaThreshold { get; set; } = 0.3;
    public int RepeatingExpressionThreshold { get; set; } = 2;
    public bool AllowApplyRecommendation { get; set; } = false;
    public string ReportTemplatePath { get; set; } = ConfigurationRepository.DefaultTemplateFolder;
    public bool AllowChangesPublishedApp { get; set; } = false;
    public string AllowApplyRecommendationUserList { get; set; } = string.Empty;
    public bool ShowAnalysisScores { get; set; } = true;

    public bool IsApplyRecommendationAllowed(bool published)
    {
        // Unpublished apps need only AllowApplyRecommendation, while published apps also need
        // AllowChangesPublishedApp. Example: with true and false, the result is true when the app
        // is unpublished and false when it is published.
        if (!published)
            return AllowApplyRecommendation;

        return AllowApplyRecommendation && AllowChangesPublishedApp;
    }
}
