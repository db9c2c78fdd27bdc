/*
 * Abstract description of one pending change: a Name plus ten boolean flags for the kinds of
 * change, such as edit, add, delete, rename or merge, which subclasses must supply.
 */
namespace TeamEXPRO
{
  public abstract class SourceControlPendingChange
  {
    protected SourceControlPendingChange()
    {
    }

    public abstract string Name { get; }
    public abstract bool IsEdit { get; }
    public abstract bool IsAdd { get; }
    public abstract bool IsDelete { get; }
    public abstract bool IsBranch { get; }
    public abstract bool IsLock { get; }
    public abstract bool IsMerge { get; }
    public abstract bool IsRename { get; }
    public abstract bool IsRollback { get; }
    public abstract bool IsUndelete { get; }
    public abstract bool IsUnshelvedChange { get; }
  }
}
