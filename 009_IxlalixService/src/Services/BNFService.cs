/*
 * Supplies expression BNF metadata and the function names derived from it. GetExpressionBNF
 * returns the model's own BNF when it holds at least one definition. Otherwise it returns a static
 * cache shared by all instances, filled under a lock from a compressed embedded resource on first
 * use. A load that finds no resource or fails leaves the cache null, so later calls try again and
 * GetFunctionList yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using NLog;
using Ixlalix.Shared.Connection;
using Ixlalix.Shared.Helpers;
using Ixlalix.Shared.Model.Extended;
using Ixlalix.Shared.Model.Meta;

namespace Ixlalix.Service.Services;

/// <summary>
/// Service for expression BNF meta data
/// </summary>
public class BNFService : IBNFService
{
    public BNFService()
    {
    }

    private static readonly NLog.Logger Logger = LogManager.GetCurrentClassLogger();
    private static readonly Object LockObject = new object();

    /// <summary>
    /// This cache is written only inside the lock in LoadStaticDataFromResource and is returned as
    /// is once set.
    /// </summary>
    private static ExpressionBNFMeta _expressionBnfCache;

    

    /// <summary>
    /// Expression function meta data
    /// </summary>
    public ExpressionBNFMeta GetExpressionBNF(MetaModel model)
    {
        if (IsValidModel(model))
        {
            Logger.Debug($"Reusing BNF meta from cache ({model.ExpressionBNF.Definitions.Count} definitions)");
            return model.ExpressionBNF;
        }

        Logger.Debug($"Getting BNF from resources");
        return LoadStaticDataFromResource();
    }

    /// <summary>
    /// Get list of all function names
    /// </summary>
    public IEnumerable<string> GetFunctionList(MetaModel model)
    {
        var expressionFunctions = GetExpressionBNF(model);
        // The null-conditional hands null definitions on when no BNF could be loaded, and that
        // gives an empty sequence.
        return GetFunctionsFromExpressionBnf(expressionFunctions?.Definitions);
    }

    private ExpressionBNFMeta LoadStaticDataFromResource()
    {
        lock (LockObject)
        {
            // The cache is checked inside the lock, so concurrent first callers load the resource
            // only once.
            if (_expressionBnfCache != null)
            {
                return _expressionBnfCache;
            }

            try
            {
                _expressionBnfCache = LoadFromResource();

                if (_expressionBnfCache != null)
                {
                    Logger.Info($"Loaded BNF data cache ({_expressionBnfCache.Definitions.Count} definitions)");
                    return _expressionBnfCache;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error unpacking BNF data from resource - LoadStaticDataFromResource()");
            }

            return _expressionBnfCache;
        }
    }

    /// <summary>
    /// Keeps named definitions flagged QvFunc or AggrFunc with BnfLiteral true, then lowercases and
    /// dedupes them and sorts them longest first. For example, 'Sum', 'SUM' and 'Count' become
    /// ['count','sum']. Any exception while enumerating is logged and gives an empty sequence.
    /// </summary>
    private IEnumerable<string> GetFunctionsFromExpressionBnf(IEnumerable<Qlik.Engine.BNFDef> definitions)
    {
        if (definitions == null || !definitions.Any()) return Enumerable.Empty<string>();

        try
        {
            var functionsToReturn = definitions.Where(x => (x.QvFunc || x.AggrFunc) && x.BnfLiteral == true)
                .Where(x => !string.IsNullOrEmpty(x.Name)).Select(x => x.Name.ToLowerInvariant()).Distinct()
                .OrderByDescending(f => f.Length).ToList();

            return functionsToReturn;
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error getting functions from expression BNF - GetFunctionsFromExpressionBnf()");
            return Enumerable.Empty<string>();
        }
    }

    /// <summary>
    /// A null model, a null BNF or an empty definition list all fall back to the resource cache.
    /// </summary>
    private bool IsValidModel(MetaModel model) => model?.ExpressionBNF?.Definitions != null &&
                                                  model.ExpressionBNF.Definitions.Any();


    private static ExpressionBNFMeta LoadFromResource()
    {
        var assembly = Assembly.GetExecutingAssembly();
        var resources = assembly.GetManifestResourceNames();
        // The first resource whose name ends with ExpressionBnf.dat is used. If none exists, a
        // warning is logged and null is returned.
        var resourceName = resources.FirstOrDefault(str => str.EndsWith("ExpressionBnf.dat"));

        if (string.IsNullOrEmpty(resourceName))
        {
            Logger.Warn("BNF data resource 'ExpressionBnf.dat' not found in assembly");
            return null;
        }

        using (var stream = assembly.GetManifestResourceStream(resourceName))
        {
            if (stream == null) return null;
            
            using (var memoryStream = new MemoryStream())
            {
                stream.CopyTo(memoryStream);
                byte[] compressedBytes = memoryStream.ToArray();
                // The resource bytes are decompressed to JSON text, which is deserialized with
                // case-insensitive property names.
                string json = Util.DecompressString(compressedBytes);
                var jsonSerializerOptions = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
                return JsonSerializer.Deserialize<ExpressionBNFMeta>(json, jsonSerializerOptions);
            }
        }
    }
}
