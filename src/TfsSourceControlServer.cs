/*
 * Connects to a TFS server and hands out its version control service. Connect stores the settings,
 * builds Windows or explicit credentials and tests them by authenticating a team project
 * collection; on success it fetches the collection service and the VersionControlServer that VCS
 * exposes to the workspace. One workspace is made lazily and shared by the item-set members.
 * LastError keeps the message of the latest failed authentication or change-set lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.Framework.Client;
using Microsoft.TeamFoundation.Framework.Common;
using Microsoft.TeamFoundation.VersionControl.Client;
using System.Net;

namespace TeamEXPRO
{
	public class TfsSourceControlServer : SourceControlServer
	{
		private TfsTeamProjectCollection _tpc;
		private TfsConfigurationServer _configurationServer;
		private ITeamProjectCollectionService _collectionService;
		private VersionControlServer _vcs;
		private string _lastError;
		private SourceControlWorkspace _workspace;

		public TfsSourceControlServer(LogControl logControl)
			: base(logControl)
		{
		}

		/// <summary>
		/// Valid only after a successful Connect, which is where the collection service is
		/// obtained.
		/// </summary>
		public override List<SourceControlCollection> GetCollections()
		{
			var items = _collectionService.GetCollections().Select(tpc => new TfsSourceControlCollection(tpc)).Cast<SourceControlCollection>();
			return items.ToList();
		}

		public VersionControlServer VCS
		{
			get { return _vcs; }
		}

		/// <summary>
		/// The error message is kept for LastError before the exception is rethrown.
		/// </summary>
		public override SourceControlChangeSet GetChangeSet(int changeSetId)
		{
			try
			{
				var changeset = VCS.GetChangeset(changeSetId);
				return new TfsSourceControlChangeSet(changeset);
			}
			catch (Exception ex)
			{
				_lastError = ex.Message;
				throw;
			}
		}

		public string LastError
		{
			get{ return _lastError;}
		}

		public override SourceControlWorkspace GetWorkspace()
		{
			if (_workspace == null)
				_workspace = new TfsSourceControlWorkspace(this);
			return _workspace;
		}

		public override SourceControlItemSet RootItemSet
		{
			get
			{
				var workspace = GetWorkspace();
				// The root set recurses fully, while GetItemSetForItem below lists only one level
				// under the item.
				return new TfsSourceControlItemSet(this, workspace, workspace.RootServerPath,
					SourceControlItemSet.RecurseMode.Full, _logControl);
			}
		}

		public override SourceControlItemSet GetItemSetForItem(SourceControlItem item)
		{
			var workspace = GetWorkspace();
			return new TfsSourceControlItemSet(this, workspace, item.FullServerPath,
				SourceControlItemSet.RecurseMode.OneLevel, _logControl);
		}

		public override bool Connect()
		{
			return Connect(Uri, LoginUserName, LoginPassword, LoginDomain, UseWindowsCredentials);
		}

		/// <summary>
		/// Builds a new collection from the Uri field, which Connect assigns before calling; null
		/// credentials fail without changing LastError.
		/// </summary>
		private bool TestCredentials(Uri uri, ICredentials credentials)
		{
			if (credentials == null)
				return false;

			_tpc = new TfsTeamProjectCollection(Uri, credentials);
			try
			{
				_tpc.EnsureAuthenticated();
				_lastError = String.Empty;
			}
			catch (Exception ex)
			{
				_lastError = ex.Message;
				return false;
			}
			return true;
		}

		public override bool Connect(Uri uri, string userName, string password, string domain, bool useWindowsCredentials)
		{
			if (String.IsNullOrEmpty(uri.AbsoluteUri)) return false;

			Uri = uri;
			LoginUserName = userName;
			LoginPassword = password;
			LoginDomain = domain;
			UseWindowsCredentials = useWindowsCredentials;
            ICredentials credential;

			if (useWindowsCredentials)
				credential = CredentialCache.DefaultCredentials;
			else
				credential = new NetworkCredential(userName, password, domain);

			// With times at 3, a failed test leads to a prompt, then a second test and prompt,
			// then a third test after which the loop stops: three tests, two prompts.
			int times = 3;
			do
			{
				bool credentialsWork = TestCredentials(Uri, credential);
				if (credentialsWork)
				{
					CurrentCredentials = credential;

					_configurationServer = TfsConfigurationServerFactory.GetConfigurationServer(uri);
					_collectionService = _configurationServer.GetService<ITeamProjectCollectionService>();

					// The collection must be connected with services before VersionControlServer
					// is requested from it.
					_tpc.Connect(ConnectOptions.IncludeServices);
					_vcs = _tpc.GetService<VersionControlServer>();

					_connected = true;
					return true;
				}

				if (--times == 0) break;

				var provider = new UICredentialsProvider();
				credential = provider.GetCredentials(Uri, credential);
			} while (times > 0);

			return false;
		}
	}
}
