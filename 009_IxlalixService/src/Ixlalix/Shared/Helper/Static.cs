namespace Ixlalix.Shared.Helper;

/// <summary>
/// Fixed values: the licence date format and the name of the cookie that tells users apart in the
/// connection cache.
/// </summary>
public static class Static
{
    public const string FORMAT_DATE_LICENSE = "yyyy-MM-dd";

    public static class IxlalixCookie
    {
        public const string Name = "Ixlalix";
    }
}
