/*
 * Carries the minimum log level as a string, with no default value.
 */
namespace Ixlalix.Shared.Configuration
{
  public class LogSettings
  {
    public string MinLogLevel { get; set; } = null!;
  }
}
