using System;
using System.Collections;
using System.Windows.Forms;

namespace ESRI.ArcGIS.JTXUI
{
    /// <summary>
    /// Sorts the rows of a ListView by the text in one column. With Order None the rows keep
    /// their order.
    /// </summary>
    public class ListViewColumnSorter : IComparer
    {
        public int SortColumn { get; set; }

        public SortOrder Order { get; set; }

        public int Compare(object x, object y)
        {
            if (Order == SortOrder.None)
            {
                return 0;
            }
            int result = string.Compare(((ListViewItem)x).SubItems[SortColumn].Text,
                ((ListViewItem)y).SubItems[SortColumn].Text, StringComparison.CurrentCultureIgnoreCase);
            return Order == SortOrder.Ascending ? result : -result;
        }
    }
}
