/*
 * One-line extension wrappers that pass informational, debug and error messages, and exceptions
 * with or without a message, straight to the matching NLog Logger methods without any formatting
 * or filtering.
 */
using NLog;

namespace Ixlalix.Shared.Extensions;

public static class NLogExtensions
{
    public static void LogInfo(this Logger logger, string message) => logger.Info(message);
    public static void LogDebug(this Logger logger, string message) => logger.Debug(message);
    public static void LogError(this Logger logger, string message) => logger.Error(message);
    public static void LogError(this Logger logger, Exception ex) => logger.Error(ex);
    public static void LogError(this Logger logger, Exception ex, string message) => logger.Error(ex,message);
}
