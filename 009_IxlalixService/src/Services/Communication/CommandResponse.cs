/*
 * Carries a command's result string and its id, both fixed at construction because their setters
 * are private.
 */
using Ixlalix.Shared.Dto;

namespace Ixlalix.Service.Services.Communication
{
  public class CommandResponse
  {
    /// <summary>
    /// Arguments are stored as given, nulls included.
    /// </summary>
    public CommandResponse(string result, string id)
    {
      setResult(result);
      setId(id);
    }

    public string Result { get; private set; }

    private void setResult(string result)
    {
      Result = result;
    }

    public string Id { get; private set; }
    private void setId(string id)
    {
      Id = id;
    }
  }
}
