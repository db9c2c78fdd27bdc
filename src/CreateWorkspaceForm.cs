/*
 * The constructor fills the server list from MainForm.Servers in the same order and proposes the
 * machine name as the workspace name. The OK handler builds a fresh server object from the
 * selected entry, connects it and has it create and map the workspace. ButtonOK has no
 * DialogResult of its own, so the form closes only when the handler sets one after success; any
 * failure shows a warning and keeps the dialog open.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace TeamEXPRO
{
    /// <summary>
    /// Creates a workspace on one of the saved servers, mapping a server folder to a local folder.
    /// Connect Workspace on the server's node opens it afterwards.
    /// </summary>
    public class CreateWorkspaceForm : KryptonForm
    {
        private System.ComponentModel.IContainer components = null;
        private KryptonPanel kryptonPanel;
        private KryptonLabel kryptonLabel1;
        private KryptonLabel kryptonLabel2;
        private KryptonLabel kryptonLabel3;
        private KryptonLabel kryptonLabel4;
        private KryptonComboBox ServerName;
        private KryptonTextBox WorkspaceName;
        private KryptonTextBox ServerFolder;
        private KryptonTextBox LocalFolder;
        private KryptonButton ButtonBrowse;
        private KryptonButton ButtonOK;
        private KryptonButton ButtonCancel;
        private ButtonSpecAny DisplayHelpFile;

        public CreateWorkspaceForm()
        {
            InitializeComponent();
            foreach (var server in MainForm.Servers)
                ServerName.Items.Add(server.Name);
            // With no saved servers nothing is selected, and OK then goes straight to the warning.
            if (ServerName.Items.Count > 0)
                ServerName.SelectedIndex = 0;
            WorkspaceName.Text = Environment.MachineName;
        }

        /// <summary>
        /// A connected copy of the chosen server creates the workspace, so the server in the tree
        /// keeps its state: Connect Workspace stays offered for it, and a workspace it has open is
        /// not replaced. The dialog stays open when the workspace cannot be created, and a workspace
        /// made before its mapping failed is deleted again. The local folder is made once the
        /// workspace exists, since connecting watches it.
        /// </summary>
        private void ButtonOkClick(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected; otherwise it indexes MainForm.Servers
            // directly, because the items were added in that list's order.
            if (ServerName.SelectedIndex >= 0)
            {
                var saved = MainForm.Servers[ServerName.SelectedIndex];
                // Every connection field is copied from the saved entry, so the new object
                // connects with the same address, port and credentials.
                var server = new TfsSourceControlServer(null)
                {
                    Name = saved.Name, Uri = saved.Uri, Port = saved.Port, UseWindowsCredentials = saved.UseWindowsCredentials,
                    LoginUserName = saved.LoginUserName, LoginPassword = saved.LoginPassword, LoginDomain = saved.LoginDomain
                };
                if (server.Connect())
                {
                    // Checked before creating, so when creation fails a workspace of this name
                    // that already existed is left alone and only a newly made one is deleted.
                    var existed = server.VCS.GetWorkspace(WorkspaceName.Text, server.VCS.AuthorizedUser) != null;
                    if (server.GetWorkspace().CreateWorkspace(WorkspaceName.Text, ServerFolder.Text, LocalFolder.Text))
                    {
                        // CreateDirectory does nothing for an existing folder and also creates any
                        // missing parent folders.
                        Directory.CreateDirectory(LocalFolder.Text);
                        // Setting DialogResult closes the modal form; the return skips the warning
                        // below.
                        DialogResult = DialogResult.OK;
                        return;
                    }
                    if (!existed)
                        server.GetWorkspace().DeleteWorkspace(WorkspaceName.Text, server.VCS.AuthorizedUser);
                }
            }
            // Reached when no server is selected, the connection fails or the creation fails.
            MessageBox.Show("The workspace could not be created.", "Create Workspace", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void ButtonBrowseClick(object sender, EventArgs e)
        {
            // The folder browser starts at the folder already typed.
            using (var dlg = new FolderBrowserDialog { SelectedPath = LocalFolder.Text })
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    LocalFolder.Text = dlg.SelectedPath;
            }
        }

        private void DisplayHelpFile_Click(object sender, EventArgs e)
        {
            MainForm.DisplayHelp();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.ServerName = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.WorkspaceName = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.ServerFolder = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.LocalFolder = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.ButtonBrowse = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.ButtonOK = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.ButtonCancel = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.DisplayHelpFile = new ComponentFactory.Krypton.Toolkit.ButtonSpecAny();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
            this.kryptonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ServerName)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonPanel
            // 
            this.kryptonPanel.Controls.Add(this.kryptonLabel1);
            this.kryptonPanel.Controls.Add(this.ServerName);
            this.kryptonPanel.Controls.Add(this.kryptonLabel2);
            this.kryptonPanel.Controls.Add(this.WorkspaceName);
            this.kryptonPanel.Controls.Add(this.kryptonLabel3);
            this.kryptonPanel.Controls.Add(this.ServerFolder);
            this.kryptonPanel.Controls.Add(this.kryptonLabel4);
            this.kryptonPanel.Controls.Add(this.LocalFolder);
            this.kryptonPanel.Controls.Add(this.ButtonBrowse);
            this.kryptonPanel.Controls.Add(this.ButtonOK);
            this.kryptonPanel.Controls.Add(this.ButtonCancel);
            this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new System.Drawing.Size(434, 181);
            this.kryptonPanel.TabIndex = 0;
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point(12, 14);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(110, 20);
            this.kryptonLabel1.TabIndex = 0;
            this.kryptonLabel1.Values.Text = "Server:";
            // 
            // ServerName
            // 
            this.ServerName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ServerName.Location = new System.Drawing.Point(128, 12);
            this.ServerName.Name = "ServerName";
            this.ServerName.Size = new System.Drawing.Size(276, 21);
            this.ServerName.TabIndex = 1;
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.Location = new System.Drawing.Point(12, 44);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new System.Drawing.Size(110, 20);
            this.kryptonLabel2.TabIndex = 2;
            this.kryptonLabel2.Values.Text = "Workspace Name:";
            // 
            // WorkspaceName
            // 
            this.WorkspaceName.Location = new System.Drawing.Point(128, 42);
            this.WorkspaceName.Name = "WorkspaceName";
            this.WorkspaceName.Size = new System.Drawing.Size(294, 20);
            this.WorkspaceName.TabIndex = 3;
            // 
            // kryptonLabel3
            // 
            this.kryptonLabel3.Location = new System.Drawing.Point(12, 74);
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Size = new System.Drawing.Size(110, 20);
            this.kryptonLabel3.TabIndex = 4;
            this.kryptonLabel3.Values.Text = "Server Folder:";
            // 
            // ServerFolder
            // 
            this.ServerFolder.Location = new System.Drawing.Point(128, 72);
            this.ServerFolder.Name = "ServerFolder";
            this.ServerFolder.Size = new System.Drawing.Size(294, 20);
            this.ServerFolder.TabIndex = 5;
            this.ServerFolder.Text = "$/";
            // 
            // kryptonLabel4
            // 
            this.kryptonLabel4.Location = new System.Drawing.Point(12, 104);
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Size = new System.Drawing.Size(110, 20);
            this.kryptonLabel4.TabIndex = 6;
            this.kryptonLabel4.Values.Text = "Local Folder:";
            // 
            // LocalFolder
            // 
            this.LocalFolder.Location = new System.Drawing.Point(128, 102);
            this.LocalFolder.Name = "LocalFolder";
            this.LocalFolder.Size = new System.Drawing.Size(208, 20);
            this.LocalFolder.TabIndex = 7;
            // 
            // ButtonBrowse
            // 
            this.ButtonBrowse.Location = new System.Drawing.Point(342, 100);
            this.ButtonBrowse.Name = "ButtonBrowse";
            this.ButtonBrowse.Size = new System.Drawing.Size(80, 25);
            this.ButtonBrowse.TabIndex = 8;
            this.ButtonBrowse.Values.Text = "&Browse...";
            this.ButtonBrowse.Click += new System.EventHandler(this.ButtonBrowseClick);
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.Location = new System.Drawing.Point(236, 144);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(90, 25);
            this.ButtonOK.TabIndex = 9;
            this.ButtonOK.Values.Image = global::TeamEXPRO.Properties.Resources.ok16x16;
            this.ButtonOK.Values.Text = "&OK";
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOkClick);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(332, 144);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(90, 25);
            this.ButtonCancel.TabIndex = 10;
            this.ButtonCancel.Values.Image = global::TeamEXPRO.Properties.Resources.cancel16x16;
            this.ButtonCancel.Values.Text = "C&ancel";
            // 
            // DisplayHelpFile
            // 
            this.DisplayHelpFile.Image = global::TeamEXPRO.Properties.Resources.help16x16;
            this.DisplayHelpFile.UniqueName = "8E4F2A6C1D3B4C5E9F7A0B2C4D6E8F1A";
            this.DisplayHelpFile.Click += new System.EventHandler(this.DisplayHelpFile_Click);
            // 
            // CreateWorkspaceForm
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecAny[] {
            this.DisplayHelpFile});
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(434, 181);
            this.Controls.Add(this.kryptonPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateWorkspaceForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create Workspace";
            this.TextExtra = "Team EXPRO";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            this.kryptonPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ServerName)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
