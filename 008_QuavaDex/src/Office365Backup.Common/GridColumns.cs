using System;
using System.Data;
using System.Windows.Forms;

namespace Office365Backup.Common
{
    /// <summary>
    /// Declares a grid's columns from the DataTable it is bound to (one column per table column, same name
    /// and order), because Mono's DataGridView makes no column for a byte[] (image) column: without this the
    /// later columns shift and the views' Columns[n]/Cells[n] indexes miss.
    /// </summary>
    internal static class GridColumns
    {
        /// <summary>
        /// Replaces the columns of p_Grid by text, check box (bool) and image (byte[]) columns bound to p_Table's columns.
        /// </summary>
        internal static void Declare(DataGridView p_Grid, DataTable p_Table)
        {
            try
            {
                // Auto-generation must be off, or binding adds the grid's own columns beside these
                // and the indexes shift again.
                p_Grid.AutoGenerateColumns = false;
                p_Grid.Columns.Clear();
                foreach (DataColumn l_Column in p_Table.Columns)
                {
                    DataGridViewColumn l_GridColumn;
                    if (l_Column.DataType == typeof(byte[]))
                        l_GridColumn = new DataGridViewImageColumn();
                    else if (l_Column.DataType == typeof(bool))
                        l_GridColumn = new DataGridViewCheckBoxColumn();
                    else
                        l_GridColumn = new DataGridViewTextBoxColumn();
                    // Name, header and DataPropertyName all equal the table column name, so lookup
                    // by name and by index both line up with the DataTable.
                    l_GridColumn.Name = l_GridColumn.HeaderText = l_GridColumn.DataPropertyName = l_Column.ColumnName;
                    p_Grid.Columns.Add(l_GridColumn);
                }
            }
            catch (Exception ex)
            {
                // On failure the grid keeps the columns added so far, and the caller is not told.
                MessageConst.m_ExceptionLogger.LogError("GridColumns", "Declare", ex);
            }
        }
    }
}
