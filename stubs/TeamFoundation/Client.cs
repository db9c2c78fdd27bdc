// Stands in for the Team Foundation client libraries (Microsoft.TeamFoundation.Client): connections to a
// team project collection of the file-backed stand-in server (see Common.cs). Sign-in is a plain stand-in:
// any credentials are accepted for a collection that exists in the store.
using System;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Microsoft.TeamFoundation.Common;
using Microsoft.TeamFoundation.Framework.Client;
using Microsoft.TeamFoundation.Framework.Common;
using Microsoft.TeamFoundation.VersionControl.Client;

namespace Microsoft.TeamFoundation.Client
{
    public class TfsTeamProjectCollection
    {
        private readonly ICredentials _credentials;
        private VersionControlServer _versionControl;

        public TfsTeamProjectCollection(Uri uri)
            : this(uri, CredentialCache.DefaultCredentials)
        {
        }

        public TfsTeamProjectCollection(Uri uri, ICredentials credentials)
        {
            Uri = uri;
            _credentials = credentials;
        }

        public Uri Uri { get; private set; }

        /// <summary>"host\Collection", as the real client names a collection.</summary>
        public string Name
        {
            get { return Uri.Host + "\\" + StandInStore.CollectionName(Uri); }
        }

        internal string StoreDirectory
        {
            get { return StandInStore.CollectionDirectory(Uri); }
        }

        /// <summary>The credential's user name, or the login name when it has none (default credentials).</summary>
        internal string AuthorizedUser
        {
            get
            {
                var credential = _credentials as NetworkCredential;
                return credential != null && !string.IsNullOrEmpty(credential.UserName) ? credential.UserName : Environment.UserName;
            }
        }

        /// <summary>
        /// Only checks that the collection's folder holds collection.xml; the credentials are never
        /// sent or checked, whereas the real client authenticates them with the server.
        /// </summary>
        public void EnsureAuthenticated()
        {
            if (!File.Exists(Path.Combine(StoreDirectory, "collection.xml")))
                throw new InvalidOperationException(string.Format(
                    "TF31002: Unable to connect to {0}: the server has no team project collection named '{1}'.",
                    Uri, StandInStore.CollectionName(Uri)));
        }

        /// <summary>
        /// Empty in this stub, so no connection is made; the real client contacts the server here.
        /// </summary>
        public void Connect(ConnectOptions connectOptions)
        {
        }

        /// <summary>
        /// Serves only VersionControlServer, one instance per collection; any other type gives
        /// null, though the real collection offers many services.
        /// </summary>
        public T GetService<T>()
        {
            if (typeof(T) == typeof(VersionControlServer))
                return (T)(object)(_versionControl ?? (_versionControl = new VersionControlServer(this)));
            return default(T);
        }
    }

    public class TfsConfigurationServer
    {
        private readonly Uri _uri;

        internal TfsConfigurationServer(Uri uri)
        {
            _uri = uri;
        }

        /// <summary>
        /// Serves only ITeamProjectCollectionService; any other type gives null.
        /// </summary>
        public T GetService<T>()
        {
            if (typeof(T) == typeof(ITeamProjectCollectionService))
                return (T)(object)new TeamProjectCollectionService(StandInStore.ServerDirectory(_uri));
            return default(T);
        }
    }

    public static class TfsConfigurationServerFactory
    {
        public static TfsConfigurationServer GetConfigurationServer(Uri uri)
        {
            return new TfsConfigurationServer(uri);
        }
    }

    /// <summary>The stand-in signs in with any credentials, so there is nothing to prompt for.</summary>
    public class UICredentialsProvider
    {
        public ICredentials GetCredentials(Uri uri, ICredentials failedCredentials)
        {
            return failedCredentials;
        }
    }

    /// <summary>Asks for a server address, lists that server's collections and returns the chosen one.</summary>
    public class TeamProjectPicker : Form
    {
        private Label LabelServer;
        private TextBox ServerAddress;
        private Button ButtonConnect;
        private Label LabelCollections;
        private ListBox Collections;
        private Button ButtonOK;
        private Button ButtonCancel;

        public TeamProjectPicker()
        {
            InitializeComponent();
        }

        public TfsTeamProjectCollection SelectedTeamProjectCollection { get; private set; }

        private void ButtonConnect_Click(object sender, EventArgs e)
        {
            Collections.Items.Clear();
            var server = TfsConfigurationServerFactory.GetConfigurationServer(new Uri(ServerAddress.Text.TrimEnd('/')));
            foreach (var collection in server.GetService<ITeamProjectCollectionService>().GetCollections())
            {
                Collections.Items.Add(collection.Name);
                if (collection.IsDefault)
                    Collections.SelectedIndex = Collections.Items.Count - 1;
            }
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            if (Collections.SelectedItem == null)
            {
                DialogResult = DialogResult.None;
                return;
            }
            SelectedTeamProjectCollection = new TfsTeamProjectCollection(
                new Uri(ServerAddress.Text.TrimEnd('/') + "/" + Uri.EscapeDataString((string)Collections.SelectedItem)));
        }

        private void InitializeComponent()
        {
            this.LabelServer = new Label();
            this.ServerAddress = new TextBox();
            this.ButtonConnect = new Button();
            this.LabelCollections = new Label();
            this.Collections = new ListBox();
            this.ButtonOK = new Button();
            this.ButtonCancel = new Button();
            this.SuspendLayout();
            // 
            // LabelServer
            // 
            this.LabelServer.AutoSize = true;
            this.LabelServer.Location = new System.Drawing.Point(12, 15);
            this.LabelServer.Name = "LabelServer";
            this.LabelServer.Text = "Team Foundation Server address:";
            // 
            // ServerAddress
            // 
            this.ServerAddress.Location = new System.Drawing.Point(12, 34);
            this.ServerAddress.Name = "ServerAddress";
            this.ServerAddress.Size = new System.Drawing.Size(285, 20);
            this.ServerAddress.TabIndex = 0;
            this.ServerAddress.Text = "http://localhost:8080/tfs";
            // 
            // ButtonConnect
            // 
            this.ButtonConnect.Location = new System.Drawing.Point(303, 32);
            this.ButtonConnect.Name = "ButtonConnect";
            this.ButtonConnect.Size = new System.Drawing.Size(75, 23);
            this.ButtonConnect.TabIndex = 1;
            this.ButtonConnect.Text = "&Connect";
            this.ButtonConnect.Click += new EventHandler(this.ButtonConnect_Click);
            // 
            // LabelCollections
            // 
            this.LabelCollections.AutoSize = true;
            this.LabelCollections.Location = new System.Drawing.Point(12, 64);
            this.LabelCollections.Name = "LabelCollections";
            this.LabelCollections.Text = "Team project collections:";
            // 
            // Collections
            // 
            this.Collections.Location = new System.Drawing.Point(12, 83);
            this.Collections.Name = "Collections";
            this.Collections.Size = new System.Drawing.Size(366, 121);
            this.Collections.TabIndex = 2;
            // 
            // ButtonOK
            // 
            this.ButtonOK.DialogResult = DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(222, 215);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 3;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.Click += new EventHandler(this.ButtonOK_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.DialogResult = DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(303, 215);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 4;
            this.ButtonCancel.Text = "Cancel";
            // 
            // TeamProjectPicker
            // 
            this.AcceptButton = this.ButtonOK;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(390, 250);
            this.Controls.Add(this.LabelServer);
            this.Controls.Add(this.ServerAddress);
            this.Controls.Add(this.ButtonConnect);
            this.Controls.Add(this.LabelCollections);
            this.Controls.Add(this.Collections);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.ButtonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TeamProjectPicker";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Connect to Team Foundation Server";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
