using System.Collections.Generic;
using Microsoft.TeamFoundation.VersionControl.Client;

namespace TeamEXPRO
{
	public class TfsSourceControlBranch : SourceControlBranch
	{
		private readonly BranchRelative _relative;

		public TfsSourceControlBranch(BranchRelative relative)
		{
			_relative = relative;
		}

		public override string ServerPath
		{
			get { return _relative.BranchToItem.ServerItem; }
		}

		public override string BranchedFrom
		{
			get { return _relative.BranchFromItem.ServerItem; }
		}

		/// <summary>
		/// Walks every branch history tree and returns each item that was branched from another;
		/// the root of a tree, branched from nothing, is not a branch.
		/// </summary>
		public static List<SourceControlBranch> FromHistory(BranchHistoryTreeItem[][] history)
		{
			var branches = new List<SourceControlBranch>();
			foreach (BranchHistoryTreeItem[] tree in history)
			{
				foreach (BranchHistoryTreeItem treeItem in tree)
				{
					AddBranches(treeItem, branches);
				}
			}
			return branches;
		}

		private static void AddBranches(BranchHistoryTreeItem treeItem, List<SourceControlBranch> branches)
		{
			if (treeItem.Relative != null && treeItem.Relative.BranchFromItem != null)
			{
				branches.Add(new TfsSourceControlBranch(treeItem.Relative));
			}
			foreach (BranchHistoryTreeItem child in treeItem.Children)
			{
				AddBranches(child, branches);
			}
		}
	}
}
