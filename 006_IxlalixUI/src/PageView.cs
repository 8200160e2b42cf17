/*
 * Names the views a page can show, one member each, such as summary, fields, sheets and script.
 */
namespace Ixlalix.UI
{
    public enum PageView
    {
        SUMMARY,
        BOOKMARKS,
        DIMENSIONS,
        ERRORS,
        EXPRESSIONS,
        FIELDS,
        FLAGPANE,
        FLAGNOTES,
        FUNCTIONS,
        KEYS,
        OBJECTS,
        TABLES,
        SHEETS,
        VARIABLES,
        ACTIONS,
        SCRIPT,
    }
}
