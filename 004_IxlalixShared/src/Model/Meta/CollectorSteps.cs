/*
 * Records named, timed steps of a run in UTC: Start appends a step, and Stop stamps its end time
 * and item count.
 */
namespace Ixlalix.Shared.Model.Meta;

public class CollectorSteps
{
    public List<CollectorStep> Steps { get; set; } = new();
    public void Start(string stepName)
    {
        Steps.Add(new CollectorStep() { StepName=stepName, StartTime = DateTime.UtcNow});
    }

    public void Stop(string stepName, int itemCount=1)
    {
        // Only the first step with this name is updated; an unknown name is ignored.
        var step = Steps.Find(s => s.StepName == stepName);

        if (step != null)
        {
            step.EndTime = DateTime.UtcNow;
            step.TotalItems = itemCount;
        }
    }

}

public class CollectorStep
{
    public string StepName { get; set; } = "";
    public DateTime StartTime { get; set; } = DateTime.MinValue;
    public DateTime EndTime { get; set; } = DateTime.MinValue;
    public int TotalItems { get; set; }
    /// <summary>
    /// Negative until Stop sets EndTime, because EndTime still holds MinValue.
    /// </summary>
    public TimeSpan Duration => EndTime - StartTime;
}
