namespace Ixlalix.Shared.Text;

/// <summary>
/// Messages the collectors controller answers with. Ok is the result text of a successful command.
/// </summary>
public static class Texts
{
    public const string Ok = "Success";
    public const string ServiceRunningMessage = "Service is running";
    public const string BadRequestMessage = "Bad request: ";
    public const string CollectionAlreadyLoaded = "The collection is already loaded.";
    public const string CollectionIsError = "The collection ended with an error.";
    public const string CollectionNotReady = "The collection is not ready.";
    public const string CollectionWithIdNotFound = "No collection found with id ";
    public const string CollectionMetaIdNotFound = "The meta id '";
}
