/*
 * Single-character delimiters as char constants; Quote here is the double quote, unlike the
 * single-quote string in Constants.
 */
namespace Ixlalix.Shared;
public static class CharConstants
{
    public const char Comma = ',';
    public const char Colon = ':';
    public const char Quote = '"';
    public const char Space = ' ';
    public const char Semicolon = ';';
    public const char Pipe = '|';
    public const char NewLine = '\n';
    public const char CarriageReturn = '\r';
}
