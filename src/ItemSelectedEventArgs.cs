/*
 * Carries a list of selected source-control items and a separately supplied selection count, as
 * read-only fields, to item-selection event handlers.
 */
using System;
using System.Collections.Generic;

namespace TeamEXPRO
{
    public class ItemSelectedEventArgs : EventArgs
    {
        public readonly List<SourceControlItem> ItemNodes;
        public readonly int NumSelected;

        public ItemSelectedEventArgs(List<SourceControlItem> itemNodes, int numSelected)
        {
            ItemNodes = itemNodes;
            NumSelected = numSelected;
        }
    }
}
