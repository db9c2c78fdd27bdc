using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace TeamEXPRO
{
	public abstract class SourceControlServer : SourceControlBase
	{
		public Uri Uri;
		public string Name;
		protected bool _connected;
		public ICredentials CurrentCredentials;
		public bool UseWindowsCredentials;
		public string LoginUserName;
		public string LoginPassword;
		public string LoginDomain;

		public abstract SourceControlWorkspace GetWorkspace();
		public abstract SourceControlChangeSet GetChangeSet(int changeSetId);
		public abstract List<SourceControlCollection> GetCollections();
		public abstract SourceControlItemSet GetItemSetForItem(SourceControlItem item);
		public abstract SourceControlItemSet RootItemSet { get; }
		public abstract bool Connect(Uri uri, string userName, string password, string domain, bool useWindowsCredentials);
		public abstract bool Connect();

		public decimal Port = 8080;

		protected SourceControlServer(LogControl logControl)
			: base(logControl)
		{
		}

		public bool IsConnected
		{
			get { return _connected; }
		}

		public void Serialize(BinaryWriter bw)
		{
			bw.Write(Name);
			bw.Write(Uri.ToString());
			bw.Write(Port);
			bw.Write(UseWindowsCredentials);
			bw.Write(string.IsNullOrEmpty(LoginUserName) ? string.Empty : LoginUserName);
			bw.Write(string.IsNullOrEmpty(LoginPassword) ? string.Empty : LoginPassword);
			bw.Write(string.IsNullOrEmpty(LoginDomain) ? string.Empty : LoginDomain);
		}

		public void Deserialize(BinaryReader br)
		{
			Name = br.ReadString();
			Uri = new Uri(br.ReadString());
			Port = br.ReadDecimal();
			UseWindowsCredentials = br.ReadBoolean();
			LoginUserName = br.ReadString();
			LoginPassword = br.ReadString();
			LoginDomain = br.ReadString();
		}
	}
}
