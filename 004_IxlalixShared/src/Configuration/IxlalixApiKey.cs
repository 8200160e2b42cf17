/*
 * API key record whose token is held unprotected in memory and handed out through Token only in
 * protected form.
 */
using Ixlalix.Shared.Protection;

namespace Ixlalix.Shared.Configuration;

[Serializable]
public class IxlalixApiKey  : ProtectedDataBase
{
  public Guid Id { get; set; } = Guid.NewGuid();
  public string Name { get; set; } = "";
  public DateTime IssuedAt { get; set; }
  public DateTime ExpiresAt { get; set; }
  public bool NeverExpires { get; set; }
  public bool Enabled { get; set; } = true;
  public DateTime? LastUsedAt { get; set; }

  private string _token = "";

  public string Token
  {
    get => Protect(_token);
    set => _token = Unprotect(value);
  }

  /// <summary>
  /// NeverExpires overrides ExpiresAt; otherwise the key counts as expired from the moment UtcNow
  /// reaches ExpiresAt.
  /// </summary>
  public bool IsExpired => !NeverExpires && DateTime.UtcNow >= ExpiresAt;
}
