using System.Text.Json;
using Qlik.Engine;
using Qlik.Sense.RestClient;
using Ixlalix.Service.MetaCollectors;
using Ixlalix.Service.MetaCollectors.Collectors;
using Ixlalix.Shared.Model.Base;
using Ixlalix.Shared.Model.Extended;

namespace Ixlalix.Service.Helpers;

public static class Expressions
{
    /// <summary>
    /// SEI Expression base Meta Extraction.
    /// Expressions provided by user for e.g. SEI for Object, dimensions, Expressions, variables etc - require similar logic
    /// The only real difference is the base Expression class we create and how the App.Expression(XYZ) function is called
    /// e.g. App.Expression("ObjectId", MetaDef)
    /// App.Expression(MetaDef)
    /// App.VariableByName(var).Expression
    /// App.Expression($"[INLINE]{MetaDef}") - we don't use this, as not compatible for all Qlik releases. Keep an option for future
    /// If not compatible, the Expression can only be retrieved via aw app.GetObjectProperties and looking up the relevant value.
    /// A bit of a hassle to create a specialist schema for each Visualisation type. Wait for better ways
    /// Inline not considered as Dynamic: For e.g. Counter = $(='1' & 'st')
    /// </summary>
    /// <param name="app"></param>
    /// <param name="objId">e.g. "chart-1", blank if not base object e.g. dim measure</param>
    /// <param name="def">a formula</param>
    /// <param name="location">its location in the json meta</param>
    /// <returns>Misc.ExpressionMetaBase and errors</returns>
    public static async Task<(ExpressionMetaBase meta, IEnumerable<CollectorError> errors)>
        MakeBaseExpression(IApp app, string objId, string def, string location)
    {
        // Default timeout of 300 seconds, i.e. five minutes, for the engine expansion.
        return await MakeBaseExpression(app, objId, def, location, TimeSpan.FromSeconds(300));
    }

    /// <summary>
    /// Collect Expression metadata.
    /// </summary>
    /// <param name="app"></param>
    /// <param name="objId"></param>
    /// <param name="def"></param>
    /// <param name="location"></param>
    /// <param name="timeout"></param>
    /// <returns></returns>
    public static async Task<(ExpressionMetaBase meta, IEnumerable<CollectorError> errors)>
        MakeBaseExpression(IApp app, string objId, string def, string location, TimeSpan timeout)
    {
        // The returned meta always holds the raw definition and location, even when expansion or
        // checking fails.
        var meta = new ExpressionMetaBase()
        {
            ObjectId = objId,
            Def = def,
            PropertyPath = location,
        };

        var errors = new List<CollectorError>();
        try
        {
            // WaitAsync stops waiting after the timeout and throws a TimeoutException, which the
            // catch below turns into a collector error.
            meta.DefExpanded = await app.ExpandExpressionAsync(meta.Def).WaitAsync(timeout);
            meta.CheckResult = QlikAppUtility.CheckExpression(app, meta.DefExpanded);
        }
        catch (Exception ex)
        {
            errors.Add(ErrorCollector.CollectError(meta, $"CheckExpression: {ex.Message}", ex));
            meta.CheckResult = $"CheckExpression: {ex.Message}";
        }

        return (meta, errors);
    }
}
