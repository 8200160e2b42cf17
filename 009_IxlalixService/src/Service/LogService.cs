/*
 * Reads and changes, at runtime, the minimum level of the last NLog rule that writes to the target
 * named "f".
 */
using NLog;
using NLog.Config;
using LogLevel = NLog.LogLevel;
using System.Linq;

namespace Ixlalix.Service.Service;

public static class LogService
{
    private static readonly Logger logger = LogManager.GetCurrentClassLogger();

    public static string GetMinLogLevel()
    {
        var fileLoggingRule = GetFileLoggingRule(targetName: "f");
        // Takes the rule's first enabled level as its minimum; returns an empty string when no
        // such rule exists or it has no levels.
        return fileLoggingRule?.Levels.FirstOrDefault()?.Name ?? string.Empty;
    }

    public static void SetMinLogLevel(string newLoglevel)
    {
        SetLogLevel(LogLevel.FromString(newLoglevel));
    }

    private static void SetLogLevel(LogLevel logLevel)
    {
        var fileLoggingRule = GetFileLoggingRule("f");
        if (fileLoggingRule is not null)
        {
            // Enables every level from the given one up to Fatal, so Warn enables Warn, Error and
            // Fatal; the reconfigure call applies this to loggers already created.
            fileLoggingRule.SetLoggingLevels(logLevel, LogLevel.Fatal);
            LogManager.ReconfigExistingLoggers();
            logger.Info($"New log level -> {logLevel.Name}");
        }
    }

    // find the last file logging rule with the targetName
    private static LoggingRule GetFileLoggingRule(string targetName)
    {
        return LogManager.Configuration.LoggingRules.Where(x => x.Targets.Any(t => t.Name == targetName)).LastOrDefault();
    }
}
