/*
 * Declares an enumeration of tool kinds whose integer values count up from zero in declaration
 * order.
 */
namespace brireTor
{
    public enum Tools
    {
        /// <summary>
        /// None equals zero, so it is the default value of any unset Tools variable.
        /// </summary>
        None,
        Select,
        Label,
        Line,
        Frame,
        RoundFrame,
        Ellipse,
        Polygon,
        Image,
        ToolTip,
        Highlighter,
        Arrow,
        Field,
        Checkbox,
        Selection,
        Table,
        Freehand,
        Suppressor
    }
}
