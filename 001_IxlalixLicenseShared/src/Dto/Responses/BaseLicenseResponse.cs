/*
 * Generic envelope that holds either data and success or an error message.
 */
namespace Ixlalix.License.Shared.Dto.Responses;

public class BaseLicenseResponse<T>
{
    public T? Data
    {
        get; set;
    }

    public bool IsSuccessful
    {
        get; set;
    }

    public string? Message
    {
        get;
        set;
    }

    // Default constructor for serialization
    public BaseLicenseResponse()
    {
        // Leaves a failed, empty response for deserializers to fill in.
        Data = default;
        IsSuccessful = false;
        Message = null;
    }

    // Successful response constructor
    public BaseLicenseResponse( T data )
    {

        Data = data;
        IsSuccessful = true;
        Message = null;
    }

    // Error response constructor
    public BaseLicenseResponse( string errorMessage )
    {
        // When T is string, a call with one string argument binds here rather than to the data
        // constructor, because C# prefers the non-generic parameter type, so the result is a
        // failure.
        Data = default;
        IsSuccessful = false;
        Message = errorMessage;
    }
}
