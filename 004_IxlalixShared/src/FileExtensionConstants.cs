/*
 * File extensions with their leading dot, the same form Path.GetExtension returns, so the two
 * compare directly.
 */
namespace Ixlalix.Shared;

public static class FileExtensionConstants
{
    public const string Key = ".key";
    public const string Lnk = ".lnk";
    public const string Qvd = ".qvd";
    public const string Png = ".png";
    public const string Xml = ".xml";
    public const string Config = ".config";
}
