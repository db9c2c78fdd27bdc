/*
 * Shows the saved servers in a WorkspaceListControl, which LoadConfig fills in the constructor,
 * before the form can be shown. Its Close button is both the accept and the cancel button, so
 * Enter and Esc close the form with DialogResult.OK. The form's help button opens the help through
 * MainForm.DisplayHelp.
 */
using System;
using ComponentFactory.Krypton.Toolkit;
using TeamEXPRO.Controls;

namespace TeamEXPRO
{
    /// <summary>
    /// Lists the saved servers; its Add button adds a Team Foundation Server to them.
    /// </summary>
    public class WelcomeForm : KryptonForm
    {
        private System.ComponentModel.IContainer components = null;
        private KryptonPanel kryptonPanel;
        private KryptonLabel kryptonLabel1;
        private WorkspaceListControl WorkspaceList;
        private KryptonButton ButtonOK;
        private ButtonSpecAny DisplayHelpFile;

        public WelcomeForm()
        {
            InitializeComponent();
            // LoadConfig needs the list that InitializeComponent creates, so it must come after
            // that call.
            WorkspaceList.LoadConfig();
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
            this.WorkspaceList = new TeamEXPRO.Controls.WorkspaceListControl();
            this.ButtonOK = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.DisplayHelpFile = new ComponentFactory.Krypton.Toolkit.ButtonSpecAny();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
            this.kryptonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonPanel
            // 
            this.kryptonPanel.Controls.Add(this.kryptonLabel1);
            this.kryptonPanel.Controls.Add(this.WorkspaceList);
            this.kryptonPanel.Controls.Add(this.ButtonOK);
            this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new System.Drawing.Size(284, 321);
            this.kryptonPanel.TabIndex = 0;
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point(12, 9);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(180, 20);
            this.kryptonLabel1.TabIndex = 0;
            this.kryptonLabel1.Values.Text = "Source Control Servers:";
            // 
            // WorkspaceList
            // 
            this.WorkspaceList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.WorkspaceList.Location = new System.Drawing.Point(12, 32);
            this.WorkspaceList.Name = "WorkspaceList";
            this.WorkspaceList.Size = new System.Drawing.Size(258, 250);
            this.WorkspaceList.TabIndex = 1;
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(180, 288);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(90, 25);
            this.ButtonOK.TabIndex = 2;
            this.ButtonOK.Values.Image = global::TeamEXPRO.Properties.Resources.ok16x16;
            this.ButtonOK.Values.Text = "&Close";
            // 
            // DisplayHelpFile
            // 
            this.DisplayHelpFile.Image = global::TeamEXPRO.Properties.Resources.help16x16;
            this.DisplayHelpFile.UniqueName = "5C1B0A7E2F4D4E8A9B3C6D7E8F9A0B1C";
            this.DisplayHelpFile.Click += new System.EventHandler(this.DisplayHelpFile_Click);
            // 
            // WelcomeForm
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecAny[] {
            this.DisplayHelpFile});
            this.CancelButton = this.ButtonOK;
            this.ClientSize = new System.Drawing.Size(284, 321);
            this.Controls.Add(this.kryptonPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WelcomeForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Welcome";
            this.TextExtra = "Team EXPRO";
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            this.kryptonPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
