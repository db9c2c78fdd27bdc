using ComponentFactory.Krypton.Ribbon;
using TeamEXPRO.Controls;

namespace TeamEXPRO
{
    partial class CheckInForm
    {
        private System.ComponentModel.IContainer components;
        private ComponentFactory.Krypton.Toolkit.KryptonManager kryptonManager;
        private ComponentFactory.Krypton.Toolkit.KryptonPanel kryptonPanel;
        private ComponentFactory.Krypton.Toolkit.KryptonButton ButtonOK;
        private ComponentFactory.Krypton.Toolkit.KryptonButton ButtonCancel;
        private ComponentFactory.Krypton.Toolkit.KryptonCheckBox GetLatestRecursive;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private SpellCheckTextBox CodeReviewer;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private SpellCheckTextBox SecurityReviewer;
        private SpellCheckTextBox PerformanceReviewer;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Navigator.KryptonNavigator kryptonNavigator1;
        private ComponentFactory.Krypton.Navigator.KryptonPage OptionsPage;
        private ComponentFactory.Krypton.Navigator.KryptonPage WorkItemsPage;
        private WorkListControl workListControl1;
        private PreviousCommentsControl previousCommentsControl1;
        private SpellCheckTextBox CommentBox;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.ButtonSpecAny DisplayHelpFile;
      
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
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckInForm));
            this.kryptonManager = new ComponentFactory.Krypton.Toolkit.KryptonManager(this.components);
            this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.kryptonNavigator1 = new ComponentFactory.Krypton.Navigator.KryptonNavigator();
            this.OptionsPage = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.CommentBox = new TeamEXPRO.Controls.SpellCheckTextBox();
            this.previousCommentsControl1 = new TeamEXPRO.PreviousCommentsControl();
            this.SecurityReviewer = new TeamEXPRO.Controls.SpellCheckTextBox();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.PerformanceReviewer = new TeamEXPRO.Controls.SpellCheckTextBox();
            this.GetLatestRecursive = new ComponentFactory.Krypton.Toolkit.KryptonCheckBox();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.CodeReviewer = new TeamEXPRO.Controls.SpellCheckTextBox();
            this.WorkItemsPage = new ComponentFactory.Krypton.Navigator.KryptonPage();
            this.workListControl1 = new TeamEXPRO.Controls.WorkListControl();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.ButtonOK = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.ButtonCancel = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.DisplayHelpFile = new ComponentFactory.Krypton.Toolkit.ButtonSpecAny();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
            this.kryptonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonNavigator1)).BeginInit();
            this.kryptonNavigator1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OptionsPage)).BeginInit();
            this.OptionsPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WorkItemsPage)).BeginInit();
            this.WorkItemsPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // kryptonManager
            // 
            this.kryptonManager.GlobalPaletteMode = ComponentFactory.Krypton.Toolkit.PaletteModeManager.Office2007Silver;
            // 
            // kryptonPanel
            // 
            this.kryptonPanel.Controls.Add(this.kryptonNavigator1);
            this.kryptonPanel.Controls.Add(this.ButtonOK);
            this.kryptonPanel.Controls.Add(this.ButtonCancel);
            this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new System.Drawing.Size(491, 321);
            this.kryptonPanel.TabIndex = 0;
            // 
            // kryptonNavigator1
            // 
            this.kryptonNavigator1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.kryptonNavigator1.Button.ButtonDisplayLogic = ComponentFactory.Krypton.Navigator.ButtonDisplayLogic.None;
            this.kryptonNavigator1.Button.CloseButtonDisplay = ComponentFactory.Krypton.Navigator.ButtonDisplay.Hide;
            this.kryptonNavigator1.Location = new System.Drawing.Point(12, 8);
            this.kryptonNavigator1.Name = "kryptonNavigator1";
            this.kryptonNavigator1.NavigatorMode = ComponentFactory.Krypton.Navigator.NavigatorMode.BarRibbonTabGroup;
            this.kryptonNavigator1.Pages.AddRange(new ComponentFactory.Krypton.Navigator.KryptonPage[] {
            this.OptionsPage,
            this.WorkItemsPage});
            this.kryptonNavigator1.SelectedIndex = 0;
            this.kryptonNavigator1.Size = new System.Drawing.Size(467, 269);
            this.kryptonNavigator1.TabIndex = 3;
            this.kryptonNavigator1.Text = "kryptonNavigator1";
            // 
            // OptionsPage
            // 
            this.OptionsPage.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.OptionsPage.Controls.Add(this.CommentBox);
            this.OptionsPage.Controls.Add(this.previousCommentsControl1);
            this.OptionsPage.Controls.Add(this.SecurityReviewer);
            this.OptionsPage.Controls.Add(this.kryptonLabel2);
            this.OptionsPage.Controls.Add(this.kryptonLabel1);
            this.OptionsPage.Controls.Add(this.kryptonLabel3);
            this.OptionsPage.Controls.Add(this.PerformanceReviewer);
            this.OptionsPage.Controls.Add(this.GetLatestRecursive);
            this.OptionsPage.Controls.Add(this.kryptonLabel4);
            this.OptionsPage.Controls.Add(this.CodeReviewer);
            this.OptionsPage.Flags = 65534;
            this.OptionsPage.ImageSmall = global::TeamEXPRO.Properties.Resources.checkin16x16;
            this.OptionsPage.LastVisibleSet = true;
            this.OptionsPage.MinimumSize = new System.Drawing.Size(50, 50);
            this.OptionsPage.Name = "OptionsPage";
            this.OptionsPage.Size = new System.Drawing.Size(465, 240);
            this.OptionsPage.Text = "Options";
            this.OptionsPage.ToolTipTitle = "Page ToolTip";
            this.OptionsPage.UniqueName = "5278E8F28A3E4096C69BACA6EBC4AF33";
            // 
            // CommentBox
            // 
            this.CommentBox.Location = new System.Drawing.Point(17, 28);
            this.CommentBox.Name = "CommentBox";
            this.CommentBox.Size = new System.Drawing.Size(386, 83);
            this.CommentBox.TabIndex = 10;
            this.CommentBox.Text = "";
            this.CommentBox.Leave += new System.EventHandler(this.CommentBoxLeave);
            // 
            // previousCommentsControl1
            // 
            this.previousCommentsControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.previousCommentsControl1.Location = new System.Drawing.Point(433, 30);
            this.previousCommentsControl1.Name = "previousCommentsControl1";
            this.previousCommentsControl1.Size = new System.Drawing.Size(15, 25);
            this.previousCommentsControl1.TabIndex = 2;
            this.previousCommentsControl1.CommentSelected += new PreviousCommentsControl.OnCommentSelected(this.PreviousCommentsControl1CommentSelected);
            // 
            // SecurityReviewer
            // 
            this.SecurityReviewer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SecurityReviewer.Location = new System.Drawing.Point(161, 177);
            this.SecurityReviewer.Name = "SecurityReviewer";
            this.SecurityReviewer.Size = new System.Drawing.Size(287, 20);
            this.SecurityReviewer.TabIndex = 8;
            this.SecurityReviewer.Text = "";
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.kryptonLabel2.Location = new System.Drawing.Point(12, 125);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new System.Drawing.Size(94, 20);
            this.kryptonLabel2.TabIndex = 3;
            this.kryptonLabel2.Values.Text = "Code Reviewer:";
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point(11, 10);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(67, 20);
            this.kryptonLabel1.TabIndex = 0;
            this.kryptonLabel1.Values.Text = "Comment:";
            // 
            // kryptonLabel3
            // 
            this.kryptonLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.kryptonLabel3.Location = new System.Drawing.Point(12, 151);
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Size = new System.Drawing.Size(135, 20);
            this.kryptonLabel3.TabIndex = 5;
            this.kryptonLabel3.Values.Text = "Performance Reviewer:";
            // 
            // PerformanceReviewer
            // 
            this.PerformanceReviewer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PerformanceReviewer.Location = new System.Drawing.Point(161, 151);
            this.PerformanceReviewer.Name = "PerformanceReviewer";
            this.PerformanceReviewer.Size = new System.Drawing.Size(287, 20);
            this.PerformanceReviewer.TabIndex = 6;
            this.PerformanceReviewer.Text = "";
            // 
            // GetLatestRecursive
            // 
            this.GetLatestRecursive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.GetLatestRecursive.Location = new System.Drawing.Point(18, 208);
            this.GetLatestRecursive.Name = "GetLatestRecursive";
            this.GetLatestRecursive.Size = new System.Drawing.Size(75, 20);
            this.GetLatestRecursive.TabIndex = 9;
            this.GetLatestRecursive.Values.Text = "&Recursive";
            // 
            // kryptonLabel4
            // 
            this.kryptonLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.kryptonLabel4.Location = new System.Drawing.Point(12, 177);
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Size = new System.Drawing.Size(109, 20);
            this.kryptonLabel4.TabIndex = 7;
            this.kryptonLabel4.Values.Text = "Security Reviewer:";
            // 
            // CodeReviewer
            // 
            this.CodeReviewer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CodeReviewer.Location = new System.Drawing.Point(161, 125);
            this.CodeReviewer.Name = "CodeReviewer";
            this.CodeReviewer.Size = new System.Drawing.Size(287, 20);
            this.CodeReviewer.TabIndex = 4;
            this.CodeReviewer.Text = "";
            // 
            // WorkItemsPage
            // 
            this.WorkItemsPage.AutoHiddenSlideSize = new System.Drawing.Size(200, 200);
            this.WorkItemsPage.Controls.Add(this.workListControl1);
            this.WorkItemsPage.Controls.Add(this.kryptonLabel5);
            this.WorkItemsPage.Flags = 65534;
            this.WorkItemsPage.ImageSmall = global::TeamEXPRO.Properties.Resources.workitem16x16;
            this.WorkItemsPage.LastVisibleSet = true;
            this.WorkItemsPage.MinimumSize = new System.Drawing.Size(50, 50);
            this.WorkItemsPage.Name = "WorkItemsPage";
            this.WorkItemsPage.Size = new System.Drawing.Size(465, 236);
            this.WorkItemsPage.Text = "Work Items";
            this.WorkItemsPage.ToolTipTitle = "Page ToolTip";
            this.WorkItemsPage.UniqueName = "797FFE65954D41EF1FADBD480957DE92";
            // 
            // workListControl1
            // 
            this.workListControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.workListControl1.Location = new System.Drawing.Point(0, 0);
            this.workListControl1.Name = "workListControl1";
            this.workListControl1.Size = new System.Drawing.Size(465, 191);
            this.workListControl1.TabIndex = 0;
            // 
            // kryptonLabel5
            // 
            this.kryptonLabel5.AutoSize = false;
            this.kryptonLabel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.kryptonLabel5.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.TitlePanel;
            this.kryptonLabel5.Location = new System.Drawing.Point(0, 191);
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Size = new System.Drawing.Size(465, 45);
            this.kryptonLabel5.StateCommon.Padding = new System.Windows.Forms.Padding(4, -1, -1, -1);
            this.kryptonLabel5.TabIndex = 4;
            this.kryptonLabel5.Values.Image = global::TeamEXPRO.Properties.Resources.checkbox16x16;
            this.kryptonLabel5.Values.Text = " Check all completed work items above that are associated with this check-in.";
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(289, 285);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(90, 25);
            this.ButtonOK.TabIndex = 2;
            this.ButtonOK.Values.Image = global::TeamEXPRO.Properties.Resources.ok16x16;
            this.ButtonOK.Values.Text = "&Ok";
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOkClick);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(388, 285);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(90, 25);
            this.ButtonCancel.TabIndex = 0;
            this.ButtonCancel.Values.Image = global::TeamEXPRO.Properties.Resources.cancel16x16;
            this.ButtonCancel.Values.Text = "C&ancel";
            // 
            // DisplayHelpFile
            // 
            this.DisplayHelpFile.Image = global::TeamEXPRO.Properties.Resources.help16x16;
            this.DisplayHelpFile.UniqueName = "2C06F9E899C14491D893E74E0B625B38";
            this.DisplayHelpFile.Click += new System.EventHandler(this.DisplayHelpFile_Click);
            // 
            // CheckInForm
            // 
            this.AcceptButton = this.ButtonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ButtonSpecs.AddRange(new ComponentFactory.Krypton.Toolkit.ButtonSpecAny[] {
            this.DisplayHelpFile});
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(491, 321);
            this.Controls.Add(this.kryptonPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckInForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Check In...";
            this.TextExtra = "Team EXPRO";
            this.Load += new System.EventHandler(this.CheckInForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonNavigator1)).EndInit();
            this.kryptonNavigator1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OptionsPage)).EndInit();
            this.OptionsPage.ResumeLayout(false);
            this.OptionsPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WorkItemsPage)).EndInit();
            this.WorkItemsPage.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
