/*
 * Exception type with the three standard constructors and the Serializable attribute, and no other
 * members.
 */
namespace Ixlalix.Shared.Exceptions;

[Serializable]
public class QlikApiException : Exception
{
    public QlikApiException()
    {
    }

    public QlikApiException(string message)
        : base(message)
    {
        
    }

    public QlikApiException(string message, Exception inner)
        : base(message, inner)
    {
        
    }
}
