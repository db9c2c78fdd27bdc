/*
 * Options dialog that shows and edits saved settings on a General page and a Compare page. On
 * Load, DisplayOptions copies the saved settings into the controls, refreshes the compare provider
 * control and writes the preview cache usage into a label. Each checkbox or combo change writes
 * straight back to Settings.Default and saves at once, so there is no separate apply step and
 * Close only dismisses the form. Clearing the cache reruns DisplayOptions so that the size label
 * shows the emptied cache.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Navigator;
using ComponentFactory.Krypton.Toolkit;
using TeamEXPRO.Controls;
using TeamEXPRO.DiffMerge;
using TeamEXPRO.Properties;
using TeamEXPRO.Utility;

namespace TeamEXPRO
{
  public class OptionsForm : KryptonForm
  {
    private IContainer components;
    private KryptonManager kryptonManager;
    private KryptonPanel kryptonPanel;
    private KryptonButton ButtonOK;
    private KryptonNavigator kryptonNavigator1;
    private KryptonPage kryptonPage1;
    private ButtonSpecAny DisplayHelpFile;
    private KryptonPage kryptonPage2;
    private KryptonCheckBox ShowWelcomeDialogAtStartup;
    private CompareProviderControl compareProviderControl1;
    private KryptonGroupBox ClearCacheGroup;
    private KryptonButton ClearCache;
    private KryptonLabel PreviewLabel;
    private KryptonComboBox PreviewOption;
    private KryptonLabel CacheAmount;
    private KryptonComboBox FileSizeFormat;
    private KryptonLabel kryptonLabel1;

    /// <summary>
    /// Setting Checked and SelectedIndex here can raise the change handlers wired in
    /// InitializeComponent, which then save the same values back.
    /// </summary>
    private void DisplayOptions()
    {
      ShowWelcomeDialogAtStartup.Checked = Settings.Default.WelcomeDialogAtStartup;
      PreviewOption.SelectedIndex = Settings.Default.PreviewOption;
      compareProviderControl1.UpdateControl();
      // When TotalSize equals long.MaxValue, only the current size is shown; otherwise the label
      // reads as the size, a slash, then the total.
      if (PreviewServerCacheManager.Instance.TotalSize == long.MaxValue)
        CacheAmount.Text = FileSize.ToString(PreviewServerCacheManager.Instance.Size);
      else
        CacheAmount.Text = string.Format("{0} / {1}", FileSize.ToString(PreviewServerCacheManager.Instance.Size), FileSize.ToString(PreviewServerCacheManager.Instance.TotalSize));
    }

    public OptionsForm()
    {
      InitializeComponent();
    }

    private void OptionsFormLoad(object sender, EventArgs e)
    {
      DisplayOptions();
    }

    private void DisplayHelpFile_Click(object sender, EventArgs e)
    {
      MainForm.DisplayHelp();
    }

    private void ShowWelcomeDialogAtStartupCheckedChanged(object sender, EventArgs e)
    {
      Settings.Default.WelcomeDialogAtStartup = ShowWelcomeDialogAtStartup.Checked;
      Settings.Default.Save();
    }

    private void PreviewOptionSelectedIndexChanged(object sender, EventArgs e)
    {
      Settings.Default.PreviewOption = PreviewOption.SelectedIndex;
      Settings.Default.Save();
    }

    private void ClearCacheClick(object sender, EventArgs e)
    {
      PreviewServerCacheManager.Instance.Clear();
      DisplayOptions();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(OptionsForm));
      kryptonManager = new KryptonManager(components);
      kryptonPanel = new KryptonPanel();
      kryptonNavigator1 = new KryptonNavigator();
      kryptonPage2 = new KryptonPage();
      FileSizeFormat = new KryptonComboBox();
      PreviewLabel = new KryptonLabel();
      PreviewOption = new KryptonComboBox();
      ClearCacheGroup = new KryptonGroupBox();
      CacheAmount = new KryptonLabel();
      ClearCache = new KryptonButton();
      ShowWelcomeDialogAtStartup = new KryptonCheckBox();
      kryptonPage1 = new KryptonPage();
      compareProviderControl1 = new CompareProviderControl();
      ButtonOK = new KryptonButton();
      DisplayHelpFile = new ButtonSpecAny();
      kryptonLabel1 = new KryptonLabel();
      ((ISupportInitialize)kryptonPanel).BeginInit();
      kryptonPanel.SuspendLayout();
      ((ISupportInitialize)kryptonNavigator1).BeginInit();
      kryptonNavigator1.SuspendLayout();
      ((ISupportInitialize)kryptonPage2).BeginInit();
      kryptonPage2.SuspendLayout();
      ((ISupportInitialize)FileSizeFormat).BeginInit();
      ((ISupportInitialize)PreviewOption).BeginInit();
      ((ISupportInitialize)ClearCacheGroup).BeginInit();
      ClearCacheGroup.Panel.SuspendLayout();
      ClearCacheGroup.SuspendLayout();
      ((ISupportInitialize)kryptonPage1).BeginInit();
      kryptonPage1.SuspendLayout();
      SuspendLayout();
      // 
      // kryptonManager
      // 
      kryptonManager.GlobalPaletteMode = PaletteModeManager.Office2007Silver;
      // 
      // kryptonPanel
      // 
      kryptonPanel.Controls.Add(kryptonNavigator1);
      kryptonPanel.Controls.Add(ButtonOK);
      kryptonPanel.Dock = DockStyle.Fill;
      kryptonPanel.Location = new Point(0, 0);
      kryptonPanel.Name = "kryptonPanel";
      kryptonPanel.Size = new Size(429, 327);
      kryptonPanel.TabIndex = 0;
      // 
      // kryptonNavigator1
      // 
      kryptonNavigator1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      kryptonNavigator1.Button.ButtonDisplayLogic = ButtonDisplayLogic.None;
      kryptonNavigator1.Button.CloseButtonDisplay = ButtonDisplay.Hide;
      kryptonNavigator1.Location = new Point(12, 12);
      kryptonNavigator1.Name = "kryptonNavigator1";
      kryptonNavigator1.NavigatorMode = NavigatorMode.BarRibbonTabGroup;
      kryptonNavigator1.Pages.AddRange(new KryptonPage[] { kryptonPage2, kryptonPage1 });
      kryptonNavigator1.SelectedIndex = 0;
      kryptonNavigator1.Size = new Size(405, 272);
      kryptonNavigator1.TabIndex = 2;
      kryptonNavigator1.Text = "kryptonNavigator1";
      // 
      // kryptonPage2
      // 
      kryptonPage2.AutoHiddenSlideSize = new Size(200, 200);
      kryptonPage2.Controls.Add(FileSizeFormat);
      kryptonPage2.Controls.Add(kryptonLabel1);
      kryptonPage2.Controls.Add(PreviewLabel);
      kryptonPage2.Controls.Add(PreviewOption);
      kryptonPage2.Controls.Add(ClearCacheGroup);
      kryptonPage2.Controls.Add(ShowWelcomeDialogAtStartup);
      kryptonPage2.Flags = 65534;
      kryptonPage2.ImageSmall = Resources.generalsettings16x16;
      kryptonPage2.LastVisibleSet = true;
      kryptonPage2.MinimumSize = new Size(50, 50);
      kryptonPage2.Name = "kryptonPage2";
      kryptonPage2.Size = new Size(403, 243);
      kryptonPage2.Text = "General";
      kryptonPage2.ToolTipTitle = "Page ToolTip";
      kryptonPage2.UniqueName = "D935DD7C97E04DE11F8FEEA6F7BC91FD";
      // 
      // FileSizeFormat
      // 
      FileSizeFormat.DropDownStyle = ComboBoxStyle.DropDownList;
      FileSizeFormat.DropDownWidth = 238;
      FileSizeFormat.Items.AddRange(new object[] { "Explorer-Style (in KB)" });
      FileSizeFormat.Location = new Point(14, 147);
      FileSizeFormat.Name = "FileSizeFormat";
      FileSizeFormat.Size = new Size(238, 21);
      FileSizeFormat.TabIndex = 5;
      FileSizeFormat.Visible = false;
      // 
      // PreviewLabel
      // 
      PreviewLabel.Location = new Point(9, 194);
      PreviewLabel.Name = "PreviewLabel";
      PreviewLabel.Size = new Size(55, 20);
      PreviewLabel.TabIndex = 4;
      PreviewLabel.Values.Text = "Preview:";
      PreviewLabel.Visible = false;
      // 
      // PreviewOption
      // 
      PreviewOption.DropDownStyle = ComboBoxStyle.DropDownList;
      PreviewOption.DropDownWidth = 236;
      PreviewOption.Items.AddRange(new object[] { "Local Only", "Local and Server" });
      PreviewOption.Location = new Point(14, 215);
      PreviewOption.Name = "PreviewOption";
      PreviewOption.Size = new Size(236, 21);
      PreviewOption.TabIndex = 3;
      PreviewOption.Visible = false;
      PreviewOption.SelectedIndexChanged += PreviewOptionSelectedIndexChanged;
      // 
      // ClearCacheGroup
      // 
      ClearCacheGroup.GroupBackStyle = PaletteBackStyle.ControlClient;
      ClearCacheGroup.Location = new Point(14, 50);
      ClearCacheGroup.Name = "ClearCacheGroup";
      ClearCacheGroup.Panel.Controls.Add(CacheAmount);
      ClearCacheGroup.Panel.Controls.Add(ClearCache);
      ClearCacheGroup.Size = new Size(238, 65);
      ClearCacheGroup.TabIndex = 2;
      ClearCacheGroup.Values.Heading = "Cache";
      // 
      // CacheAmount
      // 
      CacheAmount.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      CacheAmount.AutoSize = false;
      CacheAmount.Location = new Point(109, 8);
      CacheAmount.Name = "CacheAmount";
      CacheAmount.Size = new Size(111, 25);
      CacheAmount.TabIndex = 3;
      CacheAmount.Values.Text = "-";
      // 
      // ClearCache
      // 
      ClearCache.Location = new Point(13, 8);
      ClearCache.Name = "ClearCache";
      ClearCache.Size = new Size(90, 25);
      ClearCache.TabIndex = 2;
      ClearCache.Values.Text = "&Clear...";
      ClearCache.Click += ClearCacheClick;
      // 
      // ShowWelcomeDialogAtStartup
      // 
      ShowWelcomeDialogAtStartup.Location = new Point(14, 16);
      ShowWelcomeDialogAtStartup.Name = "ShowWelcomeDialogAtStartup";
      ShowWelcomeDialogAtStartup.Size = new Size(204, 20);
      ShowWelcomeDialogAtStartup.TabIndex = 0;
      ShowWelcomeDialogAtStartup.Values.Text = "Show &Welcome Dialog at Startup";
      ShowWelcomeDialogAtStartup.CheckedChanged += ShowWelcomeDialogAtStartupCheckedChanged;
      // 
      // kryptonPage1
      // 
      kryptonPage1.AutoHiddenSlideSize = new Size(200, 200);
      kryptonPage1.Controls.Add(compareProviderControl1);
      kryptonPage1.Flags = 65534;
      kryptonPage1.ImageSmall = Resources.merge16x16;
      kryptonPage1.LastVisibleSet = true;
      kryptonPage1.MinimumSize = new Size(50, 50);
      kryptonPage1.Name = "kryptonPage1";
      kryptonPage1.Size = new Size(403, 239);
      kryptonPage1.Text = "Compare";
      kryptonPage1.ToolTipTitle = "Page ToolTip";
      kryptonPage1.UniqueName = "C0ADB12061344B6A83BC81D94C97A83F";
      // 
      // compareProviderControl1
      // 
      compareProviderControl1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      compareProviderControl1.BackColor = Color.Transparent;
      compareProviderControl1.Location = new Point(14, 16);
      compareProviderControl1.Name = "compareProviderControl1";
      compareProviderControl1.Size = new Size(373, 61);
      compareProviderControl1.TabIndex = 0;
      // 
      // ButtonOK
      // 
      ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      ButtonOK.DialogResult = DialogResult.OK;
      ButtonOK.Location = new Point(327, 293);
      ButtonOK.Name = "ButtonOK";
      ButtonOK.Size = new Size(90, 25);
      ButtonOK.TabIndex = 0;
      ButtonOK.Values.Image = Resources.ok16x16;
      ButtonOK.Values.Text = "&Close";
      // 
      // DisplayHelpFile
      // 
      DisplayHelpFile.Image = Resources.help16x16;
      DisplayHelpFile.UniqueName = "627D168CDD614CFB57A8CA8D3B4E7925";
      DisplayHelpFile.Click += DisplayHelpFile_Click;
      // 
      // kryptonLabel1
      // 
      kryptonLabel1.Location = new Point(14, 121);
      kryptonLabel1.Name = "kryptonLabel1";
      kryptonLabel1.Size = new Size(99, 20);
      kryptonLabel1.TabIndex = 4;
      kryptonLabel1.Values.Text = "File Size Format:";
      kryptonLabel1.Visible = false;
      // 
      // OptionsForm
      // 
      AcceptButton = ButtonOK;
      AutoScaleMode = AutoScaleMode.None;
      ButtonSpecs.AddRange(new ButtonSpecAny[] { DisplayHelpFile });
      CancelButton = ButtonOK;
      ClientSize = new Size(429, 327);
      Controls.Add(kryptonPanel);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      Icon = (Icon)resources.GetObject("$this.Icon");
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "OptionsForm";
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Options";
      TextExtra = "Team EXPRO";
      Load += OptionsFormLoad;
      ((ISupportInitialize)kryptonPanel).EndInit();
      kryptonPanel.ResumeLayout(false);
      ((ISupportInitialize)kryptonNavigator1).EndInit();
      kryptonNavigator1.ResumeLayout(false);
      ((ISupportInitialize)kryptonPage2).EndInit();
      kryptonPage2.ResumeLayout(false);
      kryptonPage2.PerformLayout();
      ((ISupportInitialize)FileSizeFormat).EndInit();
      ((ISupportInitialize)PreviewOption).EndInit();
      ClearCacheGroup.Panel.ResumeLayout(false);
      ((ISupportInitialize)ClearCacheGroup).EndInit();
      ClearCacheGroup.ResumeLayout(false);
      ((ISupportInitialize)kryptonPage1).EndInit();
      kryptonPage1.ResumeLayout(false);
      ResumeLayout(false);
    }
  }
}
