using Ixlalix.Shared.Configuration;
using Ixlalix.Shared.Protection;

namespace Ixlalix.Shared.Configuration;

/// <summary>
/// Holds the signing secret and the issued keys. A new instance gets a random secret.
/// </summary>
[Serializable]
public class IxlalixApiKeyConfiguration : ProtectedDataBase
{
  private string _signingSecret = Guid.NewGuid().ToString(); 
  
  /// <summary>
  /// Protected on read and unprotected on write, the same way as IxlalixApiKey.Token.
  /// </summary>
  public string SigningSecret
  {
    get => Protect(_signingSecret);
    set => _signingSecret = Unprotect(value);
  }

  public List<IxlalixApiKey> ApiKeys { get; set; } = new List<IxlalixApiKey>();
}
