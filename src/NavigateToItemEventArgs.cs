/*
 * Event data that carries the single SourceControlItem to navigate to, fixed when the object is
 * constructed.
 */
using System;

namespace TeamEXPRO
{
  public class NavigateToItemEventArgs : EventArgs
  {
    public readonly SourceControlItem ItemNode;

    public NavigateToItemEventArgs(SourceControlItem itemNode)
    {
      this.ItemNode = itemNode;
    }
  }
}
