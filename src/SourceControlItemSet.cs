/*
 * Builds the list of SourceControlItem nodes for one server folder. With no server path, the list
 * holds a single root node that stands for the server itself. Otherwise the TFS version-control
 * service is queried one level deep or fully, and each returned Item is wrapped with its parent
 * path, leaf name, workspace, server, changeset id, file/folder type and mapped local path.
 */
using System;
using System.Collections.Generic;

using Microsoft.TeamFoundation.VersionControl.Client;

namespace TeamEXPRO
{
    public abstract class SourceControlItemSet : List<SourceControlItem>
    {
        #region Nested type: RecurseMode

        public enum RecurseMode
        {
            OneLevel,
            Full
        }

        #endregion
    }

    public class TfsSourceControlItemSet : SourceControlItemSet
    {
        private readonly ItemSet _itemSet;
        private readonly LogControl _logControl;

        /// <summary>
        /// Leaves the list empty and _itemSet null.
        /// </summary>
        public TfsSourceControlItemSet(LogControl logControl)
        {
            _logControl = logControl;
        }

        public TfsSourceControlItemSet(TfsSourceControlServer server, SourceControlWorkspace workspace, string serverPath, RecurseMode recurseMode, LogControl logControl)
        {
            _logControl = logControl;

            // A null or empty path skips the server query and yields one root node named after the
            // server.
            if (string.IsNullOrEmpty(serverPath))
            {
                var item = new TfsSourceControlItem(logControl);
                item.IsRoot = true;
                item.Workspace = workspace;
                item.Server = server;
                item.LocalFileNameOnly = server.Name;
                Add(item);
            }
            else
            {
                RecursionType recursion = RecursionType.OneLevel;
                if (recurseMode == RecurseMode.Full)
                    recursion = RecursionType.Full;
                // The queried folder itself comes back in the result. The ServerItem == serverPath
                // test below marks it as root.
                _itemSet = server.VCS.GetItems(serverPath, recursion);

                Clear();

                foreach (Item item in _itemSet.Items)
                {
                    var itemNode = new TfsSourceControlItem(_logControl);

                    itemNode.Item = item;
                    // Only the entry whose path equals the queried path becomes root, so children
                    // of a full recursion stay non-root.
                    if (item.ServerItem == serverPath)
                        itemNode.IsRoot = true;

                    string serverItem = item.ServerItem;
                    // Server paths use '/'. For "$/Proj/a.cs", ParentName is "$/Proj" and the name
                    // is "a.cs"; for "$/Proj" it is the root folder "$/". A path with no '/' gives -1,
                    // and Substring(0, -1) throws.
                    int lastSlashPos = serverItem.LastIndexOf("/");
                    // The server root "$/" itself has length 2, so it gets ParentName "$" and an
                    // empty LocalFileNameOnly.
                    itemNode.ParentName = serverItem.Substring(0, lastSlashPos == 1 && serverItem.Length > 2 ? 2 : lastSlashPos);
                    itemNode.FullServerPath = serverItem;
                    itemNode.LocalFileNameOnly = serverItem.Substring(lastSlashPos + 1);
                    itemNode.Workspace = workspace;
                    itemNode.Server = server;
                    itemNode.ChangeSetId = item.ChangesetId;
                    VersionControlArtifactProvider provider = server.VCS.ArtifactProvider;
                    provider.GetLatestItemVersion(item.ArtifactUriLatestItemVersion);
                    itemNode.ItemType = item.ItemType == Microsoft.TeamFoundation.VersionControl.Client.ItemType.Folder
                        ? SourceControlItemType.Folder
                        : SourceControlItemType.File;
                    // Runs after the node's paths and type are set, because the whole node is
                    // handed to the workspace to map to a local path.
                    itemNode.FullLocalPath = workspace.GetWorkingFolderForServerItem(itemNode);

                    Add(itemNode);
                }
            }
        }
    }
}
