using System.Collections.Generic;
using System.Windows.Forms;

namespace Elledor.UIControls.Windows.Forms
{
    /// <summary>
    /// Some helper methods for common UI tasks.
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// Auto-resizes the column widths of a list view. The widths are set based on the 
        /// width of the header text per column versus the longest text entry for that column.
        /// Whichever is longer gets the nod. In the event that the lv is initially empty (no
        /// items) each column will be resized to the column header strings of that column. If
        /// there are items already in the listview upon calling this method, all columns will
        /// be sized to the largest of the column headers or longest item text.
        /// 
        /// <para><b>Note: This method must created a Graphics object from the lv.Handle. As such,
        /// desktop session permissions are required.</b></para>
        /// </summary>
        /// <param name="lv">List view.</param>
        public static void AutoResizeListViewColumns(ListView lv)
        {
            // Create an array to hold column widths...
            int[] colWidths = new int[lv.Columns.Count];

            // Graphics object for doing measurements...
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(lv.Handle))
            {
                // Get the largest width of each subitem...
                foreach (ListViewItem lvi in lv.Items)
                {
                    // Each item must have no more subitems than lv.Columns.Count, or colWidths is
                    // indexed past its end.
                    for (int i = 0; i < lvi.SubItems.Count; i++)
                    {
                        // Each subitem is measured in its own font, which may differ from lv.Font
                        // used for the headers.
                        System.Drawing.SizeF s = g.MeasureString(lvi.SubItems[i].Text, lvi.SubItems[i].Font);
                        // ToSize truncates, so a measured width of 57.8 counts as 57.
                        System.Drawing.Size t = s.ToSize();
                        if (t.Width > colWidths[i]) colWidths[i] = t.Width;
                    }
                }

                // Now set each column based on the header or the
                // largest subitem...
                for (int i = 0; i < lv.Columns.Count; i++)
                {
                    // Get header size...
                    System.Drawing.Size size = g.MeasureString(lv.Columns[i].Text, lv.Font).ToSize();
                    // The measurements only choose the resize style, and AutoResizeColumn computes
                    // the real width. With no items every entry in colWidths is 0, so a non-empty
                    // header picks HeaderSize. Equal widths pick ColumnContent.
                    lv.AutoResizeColumn(i, size.Width > colWidths[i] ?
                        ColumnHeaderAutoResizeStyle.HeaderSize : ColumnHeaderAutoResizeStyle.ColumnContent);
                }
            }
        }
    }
}
