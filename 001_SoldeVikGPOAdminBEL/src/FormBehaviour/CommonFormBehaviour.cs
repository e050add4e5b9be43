/*
 * Holds the state that every form behaviour shares, and the grid set-up they call.
 * PrepareGridColumns applies a view's list of header, visibility and order settings to a
 * DataGridView.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using SoldeVik.GPOAdmin.Common.Entities;
using SoldeVik.GPOAdmin.Common;
using SoldeVik.Logger;

namespace SoldeVik.GPOAdmin.BEL.FormBehaviour
{
    public abstract class CommonFormBehaviour
    {
        public static AD_Domain objAdDomain;
        public static DataTable dtAllGpos;

        public static bool isWFAdmin;
        public static bool isNormalUser;

        public void PrepareGridColumns(List<GridColumn> lstGrdColumns, DataGridView dgv)
        {
            try
            {
                foreach (GridColumn grdCol in lstGrdColumns)
                {
                    // Each column has its own try, so a name missing from the grid skips only that
                    // column. Columns not in the list keep their defaults.
                    try
                    {
                        dgv.Columns[grdCol.ColumnName].HeaderText = grdCol.HeaderText;
                        dgv.Columns[grdCol.ColumnName].Visible = grdCol.Visible;
                        dgv.Columns[grdCol.ColumnName].MinimumWidth = 100;
                        // -1 leaves the grid's own display order for that column.
                        if (grdCol.DisplayIndex != -1)
                        {
                            dgv.Columns[grdCol.ColumnName].DisplayIndex = grdCol.DisplayIndex;
                        }
                    }
                    catch (Exception)
                    { }
                }
                // Index 1 is the second column in the grid's collection, not in display order.
                // With fewer columns, the outer catch swallows the error.
                dgv.Columns[1].MinimumWidth = 300;
            }
            catch (Exception)
            { }
        }
    }
}
