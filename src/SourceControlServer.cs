/*
 * Base for a source control server connection: it keeps the address, name, port and login
 * settings, leaves connecting and all lookups to subclasses, and saves or restores those settings
 * through a binary stream. Serialize and Deserialize must keep the same field order, and the
 * password is stored protected for the current Windows user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace TeamEXPRO
{
	public abstract class SourceControlServer : SourceControlBase
	{
		public Uri Uri;
		public string Name;
		/// <summary>
		/// Set by subclasses when a connection succeeds; IsConnected reports it.
		/// </summary>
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

		/// <summary>
		/// Name and Uri must be set before writing; the three login strings are written as empty
		/// strings when null.
		/// </summary>
		public void Serialize(BinaryWriter bw)
		{
			bw.Write(Name);
			bw.Write(Uri.ToString());
			bw.Write(Port);
			bw.Write(UseWindowsCredentials);
			bw.Write(string.IsNullOrEmpty(LoginUserName) ? string.Empty : LoginUserName);
			// The password goes through UTF-8, DPAPI with CurrentUser scope, then Base64, so only
			// the same Windows user can read it back.
			bw.Write(string.IsNullOrEmpty(LoginPassword) ? string.Empty : Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(LoginPassword), null, DataProtectionScope.CurrentUser)));
			bw.Write(string.IsNullOrEmpty(LoginDomain) ? string.Empty : LoginDomain);
		}

		public void Deserialize(BinaryReader br)
		{
			Name = br.ReadString();
			Uri = new Uri(br.ReadString());
			Port = br.ReadDecimal();
			UseWindowsCredentials = br.ReadBoolean();
			LoginUserName = br.ReadString();
			LoginPassword = Unprotect(br.ReadString());
			LoginDomain = br.ReadString();
		}

		/// <summary>
		/// The password as Serialize stores it, protected for the current user; a file written
		/// before holds it as plain text, which is taken as it is.
		/// </summary>
		private static string Unprotect(string stored)
		{
			try
			{
				return string.IsNullOrEmpty(stored) ? stored : Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser));
			}
			catch (Exception ex) when (ex is FormatException || ex is CryptographicException)
			{
				// This also covers a protected value written by a different Windows user, which
				// comes back as its Base64 text.
				return stored;
			}
		}
	}
}
