/*
 * Shows the names of the configured source control servers in a list box, with an Add drop button
 * whose menu adds a Team Foundation Server project collection. Choosing that menu item opens a
 * project picker, appends the chosen collection to the shared MainForm.Servers list, rewrites the
 * servers file and shows the new name. LoadConfig rebuilds the list box from the same shared list.
 */
namespace TeamEXPRO.Controls
{
    using System;
    using System.Windows.Forms;

    using Microsoft.TeamFoundation.Client;
    using Microsoft.TeamFoundation.VersionControl.Client;

    public class WorkspaceListControl : System.Windows.Forms.UserControl
    {
        // this is a workspace list control
        // which lists all servers

        private System.ComponentModel.IContainer components;
        private ComponentFactory.Krypton.Toolkit.KryptonListBox WorkspacesList;
        private ComponentFactory.Krypton.Toolkit.KryptonDropButton ButtonAdd;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenu AddWorkspaceContextMenu;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuHeading kryptonContextMenuHeading2;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems kryptonContextMenuItems1;
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem1;
        /// <summary>
        /// Command bound to the Team Foundation Server menu item; its Execute event is what
        /// performs the add.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonCommand AddTFSWorkspace;
        /// <summary>
        /// Hidden menu entry with no command attached, so it has no action even if made visible.
        /// </summary>
        private ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem kryptonContextMenuItem2;

        public WorkspaceListControl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.WorkspacesList = new ComponentFactory.Krypton.Toolkit.KryptonListBox();
            this.ButtonAdd = new ComponentFactory.Krypton.Toolkit.KryptonDropButton();
            this.AddWorkspaceContextMenu = new ComponentFactory.Krypton.Toolkit.KryptonContextMenu();
            this.kryptonContextMenuHeading2 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuHeading();
            this.kryptonContextMenuItems1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItems();
            this.kryptonContextMenuItem1 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.AddTFSWorkspace = new ComponentFactory.Krypton.Toolkit.KryptonCommand();
            this.kryptonContextMenuItem2 = new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItem();
            this.SuspendLayout();
            // 
            // WorkspacesList
            // 
            this.WorkspacesList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WorkspacesList.Location = new System.Drawing.Point(1, 2);
            this.WorkspacesList.Name = "WorkspacesList";
            this.WorkspacesList.Size = new System.Drawing.Size(255, 216);
            this.WorkspacesList.TabIndex = 5;
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ButtonAdd.KryptonContextMenu = this.AddWorkspaceContextMenu;
            this.ButtonAdd.Location = new System.Drawing.Point(3, 222);
            this.ButtonAdd.Name = "ButtonAdd";
            this.ButtonAdd.Size = new System.Drawing.Size(114, 25);
            this.ButtonAdd.TabIndex = 7;
            this.ButtonAdd.Values.Image = global::TeamEXPRO.Properties.Resources.addworkspace16x16;
            this.ButtonAdd.Values.Text = "&Add";
            // 
            // AddWorkspaceContextMenu
            // 
            this.AddWorkspaceContextMenu.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuHeading2,
            this.kryptonContextMenuItems1});
            // 
            // kryptonContextMenuHeading2
            // 
            this.kryptonContextMenuHeading2.ExtraText = "";
            this.kryptonContextMenuHeading2.Text = "Source Control Providers";
            // 
            // kryptonContextMenuItems1
            // 
            this.kryptonContextMenuItems1.Items.AddRange(new ComponentFactory.Krypton.Toolkit.KryptonContextMenuItemBase[] {
            this.kryptonContextMenuItem1,
            this.kryptonContextMenuItem2});
            // 
            // kryptonContextMenuItem1
            // 
            this.kryptonContextMenuItem1.Image = global::TeamEXPRO.Properties.Resources.serverpreview16x16;
            this.kryptonContextMenuItem1.KryptonCommand = this.AddTFSWorkspace;
            this.kryptonContextMenuItem1.Text = "Team Foundation Server";
            // 
            // AddTFSWorkspace
            // 
            this.AddTFSWorkspace.Text = "Add Team Foundation Server Workspace";
            this.AddTFSWorkspace.Execute += new System.EventHandler(this.AddTFSWorkspace_Execute);
            // 
            // kryptonContextMenuItem2
            // 
            this.kryptonContextMenuItem2.Image = global::TeamEXPRO.Properties.Resources.serverpreview16x16;
            this.kryptonContextMenuItem2.Text = "Alienbrain";
            this.kryptonContextMenuItem2.Visible = false;
            // 
            // WorkspaceListControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ButtonAdd);
            this.Controls.Add(this.WorkspacesList);
            this.DoubleBuffered = true;
            this.Name = "WorkspaceListControl";
            this.Size = new System.Drawing.Size(258, 250);
            this.ResumeLayout(false);
        }

        private void AddTFSWorkspace_Execute(object sender, EventArgs e)
        {
            TeamProjectPicker picker = new TeamProjectPicker();

            if(picker.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // we have a tfs server
                var server = new TfsSourceControlServer(null)
                {
                    Name = picker.SelectedTeamProjectCollection.Name,
                    Uri = picker.SelectedTeamProjectCollection.Uri,
                    Port = picker.SelectedTeamProjectCollection.Uri.Port
                };
                // The servers file is written straight after the add, so it includes the new
                // server.
                MainForm.Servers.Add(server);
                MainForm.Servers.Serialize(SourceControlServers.GetServersFileName());

                // Only the name is shown, appended at the end, matching how LoadConfig fills the
                // list.
                WorkspacesList.Items.Add(server.Name);
            }
            // Disposed only after the selected collection has been read from it.
            picker.Dispose();
        }

        public void LoadConfig()
        {
            // BeginUpdate and EndUpdate bracket the rebuild so the list repaints once rather than
            // once per server.
            WorkspacesList.BeginUpdate();
            WorkspacesList.Items.Clear();
            // get a list of all the servers
            foreach (SourceControlServer server in MainForm.Servers)
            {
                WorkspacesList.Items.Add(server.Name);
            }
            WorkspacesList.EndUpdate();
        }
    }
}
