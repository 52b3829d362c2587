/*
 * Adds LastRow to DataGridView, which returns the final row, or null when the grid has no rows.
 */
using System.Windows.Forms;

namespace APIUtilidades
{
    public static class GridViewExtension
    {
        public static DataGridViewRow LastRow(this DataGridView grid)
        {
            if (grid.Rows.Count <= 0)
                return null;

            return grid.Rows[grid.Rows.Count - 1];
        }
    }
}
