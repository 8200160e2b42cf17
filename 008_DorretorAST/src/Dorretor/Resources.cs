namespace Dorretor
{
    /// <summary>Messages of the issues that QlikParserFacade reports.</summary>
    public static class Resources
    {
        public static string PARSER_EXTRA_CHARACTERS_AFTER_EOF => "Extra characters after the end of the expression";

        public static string SEMANTIC_DATEVARIABLE => "A date variable is not allowed here";
    }
}
