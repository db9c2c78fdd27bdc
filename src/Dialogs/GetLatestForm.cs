/*
 * A modal dialog that collects a recursive flag and a target folder. The constructor seeds the
 * folder box from the item's local path, and Browse lets the user replace it through a folder
 * picker. The OK handler copies the check state and the box text into fields that the caller reads
 * after ShowDialog returns OK; after Cancel they stay false and null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TeamEXPRO.Properties;

namespace TeamEXPRO.Dialogs
{
  /// <summary>
  /// Asks whether folders are fetched with everything below them, and the folder a file is
  /// written into (at first the folder that holds the item's local copy).
  /// </summary>
  public class GetLatestForm : KryptonForm
  {
    private IContainer components;
    private KryptonManager kryptonManager;
    private KryptonPanel kryptonPanel;
    private KryptonCheckBox RecursiveCheckBox;
    private KryptonLabel kryptonLabel1;
    private KryptonTextBox UserFolderBox;
    private KryptonButton ButtonBrowse;
    private KryptonButton ButtonOK;
    private KryptonButton ButtonCancel;
    private ButtonSpecAny DisplayHelpFile;
    private bool _recursive;
    /// <summary>
    /// Holds the box text exactly as typed or picked; nothing here checks that the folder exists.
    /// </summary>
    private string _userFolder;

    public bool Recursive
    {
      get { return _recursive; }
    }

    public string UserFolder
    {
      get { return _userFolder; }
    }

    public GetLatestForm(SourceControlItem item)
    {
      InitializeComponent();
      // Path.GetDirectoryName yields the parent folder, so C:\ws\src\a.cs gives C:\ws\src; for a
      // root path it returns null and the box stays empty.
      UserFolderBox.Text = Path.GetDirectoryName(item.FullLocalPath);
    }

    private void ButtonBrowseClick(object sender, EventArgs e)
    {
      using (var dialog = new FolderBrowserDialog())
      {
        // Starts the picker at the box text; if the picker is cancelled, the box keeps what it
        // had.
        dialog.SelectedPath = UserFolderBox.Text;
        if (dialog.ShowDialog(this) == DialogResult.OK)
          UserFolderBox.Text = dialog.SelectedPath;
      }
    }

    /// <summary>
    /// Copies the choices into fields, since the caller reads them after ShowDialog returns OK.
    /// </summary>
    private void ButtonOkClick(object sender, EventArgs e)
    {
      _recursive = RecursiveCheckBox.Checked;
      _userFolder = UserFolderBox.Text;
    }

    private void DisplayHelpFile_Click(object sender, EventArgs e)
    {
      MainForm.DisplayHelp();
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
      kryptonManager = new KryptonManager(components);
      kryptonPanel = new KryptonPanel();
      RecursiveCheckBox = new KryptonCheckBox();
      kryptonLabel1 = new KryptonLabel();
      UserFolderBox = new KryptonTextBox();
      ButtonBrowse = new KryptonButton();
      ButtonOK = new KryptonButton();
      ButtonCancel = new KryptonButton();
      DisplayHelpFile = new ButtonSpecAny();
      ((ISupportInitialize)kryptonPanel).BeginInit();
      kryptonPanel.SuspendLayout();
      SuspendLayout();
      // 
      // kryptonManager
      // 
      kryptonManager.GlobalPaletteMode = PaletteModeManager.Office2007Silver;
      // 
      // kryptonPanel
      // 
      kryptonPanel.Controls.Add(RecursiveCheckBox);
      kryptonPanel.Controls.Add(kryptonLabel1);
      kryptonPanel.Controls.Add(UserFolderBox);
      kryptonPanel.Controls.Add(ButtonBrowse);
      kryptonPanel.Controls.Add(ButtonOK);
      kryptonPanel.Controls.Add(ButtonCancel);
      kryptonPanel.Dock = DockStyle.Fill;
      kryptonPanel.Location = new Point(0, 0);
      kryptonPanel.Name = "kryptonPanel";
      kryptonPanel.Size = new Size(404, 136);
      kryptonPanel.TabIndex = 0;
      // 
      // RecursiveCheckBox
      // 
      RecursiveCheckBox.Location = new Point(12, 12);
      RecursiveCheckBox.Name = "Recursive";
      RecursiveCheckBox.Size = new Size(200, 20);
      RecursiveCheckBox.TabIndex = 0;
      RecursiveCheckBox.Values.Text = "&Recursive (folders only)";
      // 
      // kryptonLabel1
      // 
      kryptonLabel1.Location = new Point(12, 42);
      kryptonLabel1.Name = "kryptonLabel1";
      kryptonLabel1.Size = new Size(200, 20);
      kryptonLabel1.TabIndex = 1;
      kryptonLabel1.Values.Text = "Write files into this folder:";
      // 
      // UserFolderBox
      // 
      UserFolderBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      UserFolderBox.Location = new Point(14, 66);
      UserFolderBox.Name = "UserFolder";
      UserFolderBox.Size = new Size(282, 20);
      UserFolderBox.TabIndex = 2;
      // 
      // ButtonBrowse
      // 
      ButtonBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      ButtonBrowse.Location = new Point(302, 63);
      ButtonBrowse.Name = "ButtonBrowse";
      ButtonBrowse.Size = new Size(90, 25);
      ButtonBrowse.TabIndex = 3;
      ButtonBrowse.Values.Text = "&Browse...";
      ButtonBrowse.Click += ButtonBrowseClick;
      // 
      // ButtonOK
      // 
      ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      ButtonOK.DialogResult = DialogResult.OK;
      ButtonOK.Location = new Point(206, 100);
      ButtonOK.Name = "ButtonOK";
      ButtonOK.Size = new Size(90, 25);
      ButtonOK.TabIndex = 4;
      ButtonOK.Values.Image = Resources.ok16x16;
      ButtonOK.Values.Text = "&Ok";
      ButtonOK.Click += ButtonOkClick;
      // 
      // ButtonCancel
      // 
      ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      ButtonCancel.DialogResult = DialogResult.Cancel;
      ButtonCancel.Location = new Point(302, 100);
      ButtonCancel.Name = "ButtonCancel";
      ButtonCancel.Size = new Size(90, 25);
      ButtonCancel.TabIndex = 5;
      ButtonCancel.Values.Image = Resources.cancel16x16;
      ButtonCancel.Values.Text = "C&ancel";
      // 
      // DisplayHelpFile
      // 
      DisplayHelpFile.Image = Resources.help16x16;
      DisplayHelpFile.UniqueName = "3B9D2E7F41A64C08B5E1D7C9A2F4E602";
      DisplayHelpFile.Click += DisplayHelpFile_Click;
      // 
      // GetLatestForm
      // 
      AcceptButton = ButtonOK;
      AutoScaleMode = AutoScaleMode.None;
      ButtonSpecs.AddRange(new ButtonSpecAny[] { DisplayHelpFile });
      CancelButton = ButtonCancel;
      ClientSize = new Size(404, 136);
      Controls.Add(kryptonPanel);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "GetLatestForm";
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Get Latest";
      TextExtra = "Team EXPRO";
      ((ISupportInitialize)kryptonPanel).EndInit();
      kryptonPanel.ResumeLayout(false);
      kryptonPanel.PerformLayout();
      ResumeLayout(false);
    }
  }
}
