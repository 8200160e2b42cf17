/*
 * Holds string constants used as cache keys; the app list key is the only one.
 */
namespace Ixlalix.Shared.Enums;

public class CacheKey
{
    public const string APPLIST = "APPLIST"; 
}
