/*
 * Orders the rows of a ListView by one column, comparing the chosen subitem text either as strings
 * or as parsed dates, according to a per-column type map. SetColumn chooses the column and the
 * direction. Compare reads the chosen subitem from both rows, swaps the rows for descending, and
 * hands the text to Sort. In column 0 it first uses the SourceControlItem tags to place folders
 * before files. Any exception or unmapped type makes the two rows compare as equal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TeamEXPRO
{
    public sealed class FileListSort : IComparer
    {
        public int ColumnIndex;
        public SortOrder SortOrder = SortOrder.Ascending;
        /// <summary>
        /// Maps a column index to typeof(string) or typeof(DateTime); a sorted column with no entry
        /// makes the lookup in Compare throw, which is caught and returns 0.
        /// </summary>
        public Dictionary<Int32, Type> ColumnTypes = new Dictionary<Int32, Type>();

        /// <summary>
        /// Picking the current column again flips the direction: column 2 chosen twice gives
        /// Ascending, then Descending, while any other index resets to Ascending.
        /// </summary>
        public void SetColumn(int index)
        {
            if (this.ColumnIndex == index)
            {
                this.SortOrder = (this.SortOrder == SortOrder.Ascending ?
                    SortOrder.Descending : SortOrder.Ascending);
            }
            else
            {
                this.ColumnIndex = index;
                this.SortOrder = SortOrder.Ascending;
            }
        }

        /// <summary>
        /// Blank dates become DateTime.MinValue, so empty cells come first in ascending order; a
        /// parse failure or any other type returns 0.
        /// </summary>
        private static int Sort(string x, string y, Type t)
        {
            try
            {
                if (t == typeof(string))
                {
                    return string.Compare(x, y);
                }
                else if (t == typeof (DateTime))
                {
                    DateTime d1 = string.IsNullOrEmpty(x) ? DateTime.MinValue : DateTime.Parse(x);
                    DateTime d2 = string.IsNullOrEmpty(y) ? DateTime.MinValue : DateTime.Parse(y);
                    return DateTime.Compare(d1, d2);
                }
            }
            catch (Exception)
            { }
            return 0;
        }

        public int Compare(object x, object y)
        {
            ListViewItem item1, item2;

            // Swapping the operands instead of negating the result is what reverses the order for
            // descending.
            if (this.SortOrder == SortOrder.Ascending)
            {
                item1 = (ListViewItem) x;
                item2 = (ListViewItem) y;
            }
            else
            {
                item2 = (ListViewItem)x;
                item1 = (ListViewItem)y;
            }

            // Rows with fewer subitems than ColumnIndex keep empty text and so compare as blank.
            string val1 = string.Empty;
            string val2 = string.Empty;
            try
            {                             
                if (this.ColumnIndex < item1.SubItems.Count)
                {
                    val1 = item1.SubItems[ColumnIndex].Text;
                }

                if (this.ColumnIndex < item2.SubItems.Count)
                {
                    val2 = item2.SubItems[ColumnIndex].Text;
                }

                // Column 0 keeps folders ahead of files in both directions, so the kinds are read
                // from x and y, not from the items swapped for descending; two folders or two
                // files fall through to a name comparison.
                if (this.ColumnIndex == 0)  //file/folder
                {
                    var mItem1 = (SourceControlItem)((ListViewItem)x).Tag;
                    var mItem2 = (SourceControlItem)((ListViewItem)y).Tag;
                    if (mItem1 == null || mItem2 == null)
                    {
                        return 0;
                    }

                    if (mItem1.IsFolder && mItem2.IsFile)
                        return -1;

                    if (mItem1.IsFile && mItem2.IsFolder)
                        return 1;
                }

                return Sort(val1, val2, this.ColumnTypes[ColumnIndex]);
            }
            catch (Exception)
            { }
            return 0;
        }
    }
}
