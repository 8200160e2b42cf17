/*
 * Plain settings pair: the URL to listen on and a host type name.
 */
namespace Ixlalix.Shared.Configuration;

public class HostProperties
{
  public string ListenUrl { get; set; } = null!;
  public string WebHostType { get; set; } = null!;
}
