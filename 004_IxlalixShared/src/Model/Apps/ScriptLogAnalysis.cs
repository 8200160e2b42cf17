namespace Ixlalix.Shared.Model.Apps;

public class ScriptLogAnalysis
{
	public List<ScriptLogLine> Lines { get; set; } = new();

	public List<ScriptLogOperation> Operations { get; set; } = new();

	/// <summary>
	/// Assumes Lines are in time order; with no lines both ends are MinValue and LogDuration is
	/// zero.
	/// </summary>
	public DateTime LogStartTime => Lines.Count > 0 ? Lines[0].Timestamp : DateTime.MinValue;
	public DateTime LogEndTime => Lines.Count > 0 ? Lines.Last().Timestamp : DateTime.MinValue;
	public TimeSpan LogDuration => LogEndTime - LogStartTime;

	public string Error { get; set; } = "";


	public List<ScriptLogOperationGroup> GetOperationGroups()
	{
		// Totals per operation name; group order follows each name's first appearance in
		// Operations.
		var groupedOperations = Operations
		  .GroupBy(x => x.Operation)
		  .Select(g => new ScriptLogOperationGroup
		  {
			  Operation = g.Key,
			  Count = g.Count(),
			  Duration = new(g.Sum(op => op.Duration.Ticks)),
			  LineCount = g.Sum(op => op.LineCount)
		  })
		  .ToList();

		return groupedOperations;
	}

	/// <summary>
	/// Create consolidated operations with variable threshold size ordered by start
	/// </summary>
	/// <param name="threshold">operations at or above this duration are kept as single entries; consecutive shorter ones are grouped together</param>
	/// <returns></returns>
	public List<ConsolidatedScriptLogOperation> GetConsolidationOperations(TimeSpan threshold)
	{
		List<ConsolidatedScriptLogOperation> results = new();

		ConsolidatedScriptLogOperation consolidated = null;

		// Closes the current run; a no-op when nothing is pending, so back-to-back calls are
		// harmless.
		void FlushOutOperation()
		{
			if (consolidated is not null)
			{
				results.Add(consolidated);
				consolidated = null;
			}
		}

		// Operations is taken in stored order, so that order must already be by start time.
		foreach (var operation in Operations)
		{
			// if duration is greater than threshold, we flush the current operations and adding it as a single entry
			if (operation.Duration >= threshold)
			{
				// A long operation first closes the run of short ones before it, so it never joins
				// them.
				FlushOutOperation();
			}

			// Short operations pile into the open run; e.g. with 1s threshold, durations
			// 0.2,0.3,5,0.1 give [0.2,0.3],[5],[0.1].
			consolidated ??= new();
			consolidated.OperationsList.Add(operation);

			// if we reached the threshold, we flush out a new operation
			if (operation.Duration >= threshold)
			{
				// Also closes the run holding only the long operation, so it stands alone.
				FlushOutOperation();
			}
		}

		// Emits the trailing run of short operations, if any.
		FlushOutOperation();

		return results;
	}
}

public class ScriptLogOperation
{
	public string Operation { get; set; }
	public TimeSpan Duration { get; set; }
	public TimeSpan RelativeStartTime { get; set; }
	public int StartLineNumber { get; set; } = -1;
	public int EndLineNumber { get; set; } = -1;

	/// <summary>
	/// Inclusive range: lines 10 to 12 count 3; unset bounds give 0.
	/// </summary>
	public int LineCount => (StartLineNumber != -1 && EndLineNumber != -1) ? EndLineNumber - StartLineNumber + 1 : 0;
}

public class ConsolidatedScriptLogOperation
{
	public List<ScriptLogOperation> OperationsList { get; } = new();
	public int OperationCountLoad => OperationsList.Count(x => x.Operation == "Load");
	public int OperationCountOther => OperationsList.Count(x => x.Operation != "Load");
	/// <summary>
	/// Indexing throws on an empty list; the ?? only covers a null element. Every list built by
	/// GetConsolidationOperations holds at least one operation.
	/// </summary>
	public int StartLineNumber => OperationsList[0]?.StartLineNumber ?? -1;
	public int EndLineNumber => OperationsList[^1]?.EndLineNumber ?? -1;
	/// <summary>
	/// Sum of member durations, which leaves out any gaps between them.
	/// </summary>
	public TimeSpan Duration => TimeSpan.FromTicks(OperationsList.Sum(x => x.Duration.Ticks));
	public TimeSpan RelativeStartTime => OperationsList[0]?.RelativeStartTime ?? TimeSpan.Zero;
	/// <summary>
	/// Counts from the first member's start to the last member's end, so lines between members are
	/// included.
	/// </summary>
	public int LineCount => (StartLineNumber != -1 && EndLineNumber != -1) ? EndLineNumber - StartLineNumber + 1 : 0;
}

public class ScriptLogOperationGroup
{
	public string Operation { get; init; }
	public int Count { get; init; }
	public TimeSpan Duration { get; set; }
	public int LineCount { get; init; }
}
