/*
 * Two sort directions; the grid omits Ascending from client state.
 */
namespace Ajax.Controls
{
    public enum GridSortOrder
    {
        Ascending,
        Descending
    }
}
