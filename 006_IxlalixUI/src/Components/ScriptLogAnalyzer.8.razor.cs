/*
 * Nested helper types for the script log analyzer: DisplayItem holds one statement or a group and
 * sums their DurationMs, while the records locate an error and number script lines.
 */
using Microsoft.AspNetCore.Components;
using Ixlalix.Shared.Models.ScriptLog;

namespace Ixlalix.UI.Components;

public partial class ScriptLogAnalyzer : ComponentBase, IDisposable
{
    private class DisplayItem
    {
        public List<ScriptLogStatement> Statements { get; init; } = new();
        public bool IsGroup { get; init; }
        public int GroupId { get; init; }
        public TimeSpan TotalDuration => TimeSpan.FromMilliseconds(Statements.Sum(s => s.DurationMs));
        /// <summary>
        /// Summed again on each read; an empty Statements list gives zero.
        /// </summary>
        public double TotalDurationMs => Statements.Sum(s => s.DurationMs);
    }

    private record ErrorLocation(int LogLineNumber, int? GroupId, int? CallBlockLogLineNumber);

    private record ScriptLine(int LineNumber, string Text, bool IsBlank);
}
