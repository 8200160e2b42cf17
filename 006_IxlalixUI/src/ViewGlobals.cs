namespace Ixlalix.UI
{
    /// <summary>
    /// Static class that contains data used to configure the front-end
    /// </summary>
    #pragma warning disable MA0048 // File name must match class name
    public static class ViewGlobals
    #pragma warning restore MA0048 // File name must match class name
    {
        /// <summary>
        /// Font Awesome style prefix used for menu icons.
        /// </summary>
        public const string MenuIconStyle = "fal";

        /// <summary>
        /// CSS class that gives a grid the page's remaining height.
        /// </summary>
        public const string GridHeight = "grid-height";

        /// <summary>
        /// Default width for numeric columns in Grid at 200% zoom
        /// </summary>
        public const string GridNumericColumnWidth = "120";

        /// <summary>
        /// Default width for true/false columns in Grid at 200% zoom
        /// </summary>
        public const string GridTrueFalseColumnWidth = "100";

        /// <summary>
        /// Default width for string columns in Grid at 200% zoom
        /// </summary>
        public const string GridStringColumnWidth = "200";

        /// <summary>
        /// Default width for timestamp columns in Grid at 200% zoom
        /// </summary>
        public const string GridTimestampColumnWidth = "160";

        /// <summary>
        /// Default width for UserId columns in Grid at 200% zoom
        /// </summary>
        public const string GridUseridColumnWidth = "200";

        /// <summary>
        /// Expression display limit
        /// </summary>
        public const int ExpressionDisplayLength = 200;

        /// <summary>
        /// Gets a FilterSettings instance configured for "contains" filtering.
        /// </summary>
        /// <remarks>
        /// The same shared instance is returned on each access.
        /// </remarks>
        public static Syncfusion.Blazor.Grids.FilterSettings Contains => ContainsFilter;

        // Define a shared FilterSettings instance that is configured for "contains" filtering
        static readonly Syncfusion.Blazor.Grids.FilterSettings ContainsFilter = new()
        {
            // Use the "contains" operator
            Operator = Syncfusion.Blazor.Operator.Contains
        };

        /// <summary>
        /// Page-size choices offered by grids; the smallest comes first.
        /// </summary>
        public static readonly int[] PageSizes = { 200, 500, 1000 };

        /// <summary>
        /// Chart series colours, used in this order.
        /// </summary>
        public static readonly string[] ChartPallete = { "#0078d7", "#ff8c00" };

        /// <summary>
        /// Const, so every grid that reads it gets the same grouping setting at compile time.
        /// </summary>
        public const bool GridAllowGrouping = true;

        /// <summary>
        /// These class strings pair the theme font class with a Font Awesome style and icon; all
        /// parts are needed for the glyph to render.
        /// </summary>
        public const string FlagCustomIconClass = "theme-ixlalix-fontawsome fadt fa-flag";

        /// <summary>
        /// Icon shown on the action that applies a fix for a flag.
        /// </summary>
        public const string FlagApplyIconClass = "theme-ixlalix-fontawsome fadt fa-hammer";
        /// <summary>
        /// Icon shown on the action that undoes an applied fix.
        /// </summary>
        public const string FlagUndoIconClass = "theme-ixlalix-fontawsome fadr fa-undo";
        /// <summary>
        /// Icon shown on the action that opens flag notes.
        /// </summary>
        public const string FlagNotesIconClass = "theme-ixlalix-fontawsome fadt fa-note-sticky";
    }
}
