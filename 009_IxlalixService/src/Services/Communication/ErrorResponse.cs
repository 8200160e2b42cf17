/*
 * Describes an error by the type and value of the entity involved plus a message, all three set
 * only by the constructor and read-only afterwards.
 */
namespace Ixlalix.Service.Services.Communication
{
  public class ErrorResponse
  {
    /// <summary>
    /// No checks are made, so null or empty arguments are stored unchanged.
    /// </summary>
    public ErrorResponse(string entityType, string entityValue, string message)
    {
      setEntityType(entityType);
      setEntityValue(entityValue);
      setMessage(message);
    }

    public string ErrorEntityType { get; private set; }
    private void setEntityType(string entityType)
    {
      ErrorEntityType = entityType;
    }
    public string ErrorEntityValue { get; private set; }
    private void setEntityValue(string entityValue)
    {
      ErrorEntityValue = entityValue;
    }

    public string Message { get; private set; }
    private void setMessage(string message)
    {
      Message = message;
    }
  }
}
