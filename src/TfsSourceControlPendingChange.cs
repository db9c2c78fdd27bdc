/*
 * Wraps a TFS PendingChange so the rest of the program can treat it as a
 * SourceControlPendingChange. Each overridden member forwards to the wrapped object on every read
 * with nothing cached, so values reflect the PendingChange as it is at that moment.
 */
using Microsoft.TeamFoundation.VersionControl.Client;

namespace TeamEXPRO
{
    public class TfsSourceControlPendingChange : SourceControlPendingChange 
    {
        private readonly PendingChange _pendingChange;

        /// <summary>
        /// The argument is not checked here, so a null only fails later, when a property is first
        /// read.
        /// </summary>
        public TfsSourceControlPendingChange(PendingChange pendingChange)
        {
            _pendingChange = pendingChange;
        }

        /// <summary>
        /// Gives callers the underlying TFS object for operations that the base type's members do
        /// not offer.
        /// </summary>
        public PendingChange PendingChange { get { return _pendingChange; } }

        public override string Name
        {
            get
            {
                // Name is the change's local file path, not its server path.
                return _pendingChange.LocalItem;
            }
        }

        public override bool IsAdd
        {
            get
            {
                return _pendingChange.IsAdd;
            }
        }

        public override bool IsBranch
        {
            get
            {
                return _pendingChange.IsBranch;
            }
        }

        public override bool IsLock
        {
            get
            {
                return _pendingChange.IsLock;
            }
        }

        public override bool IsMerge
        {
            get
            {
                return _pendingChange.IsMerge;
            }
        }

        public override bool IsRename
        {
            get
            {
                return _pendingChange.IsRename;
            }
        }

        public override bool IsRollback
        {
            get
            {
                return _pendingChange.IsRollback;
            }
        }

        public override bool IsUndelete
        {
            get
            {
                return _pendingChange.IsUndelete;
            }
        }

        public override bool IsUnshelvedChange
        {
            get
            {
                return _pendingChange.IsUnshelvedChange;
            }
        }

        public override bool IsEdit
        {
            get
            {
                return _pendingChange.IsEdit;
            }
        }

        public override bool IsDelete
        {
            get
            {
                return _pendingChange.IsDelete;
            }
        }
    }
}
