/*
 * A modal dialog that returns two delete choices through read-only properties. The server box
 * starts checked and the local box unchecked. The OK button carries DialogResult.OK, and its click
 * handler copies both check states into fields that the caller reads once ShowDialog returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TeamEXPRO.Properties;

namespace TeamEXPRO.Dialogs
{
  /// <summary>
  /// Asks which copies of the selected items are deleted: the server copy (as a pending delete),
  /// the local copy on disk, or both.
  /// </summary>
  public class DeleteForm : KryptonForm
  {
    private IContainer components;
    private KryptonManager kryptonManager;
    private KryptonPanel kryptonPanel;
    private KryptonLabel kryptonLabel1;
    private KryptonCheckBox DeleteServerCheckBox;
    private KryptonCheckBox DeleteLocalCheckBox;
    private KryptonButton ButtonOK;
    private KryptonButton ButtonCancel;
    private ButtonSpecAny DisplayHelpFile;
    /// <summary>
    /// Stays false unless OK is clicked, so after Cancel both properties read false even though the
    /// server box starts checked.
    /// </summary>
    private bool _deleteServer;
    private bool _deleteLocal;

    public bool DeleteServer
    {
      get { return _deleteServer; }
    }

    public bool DeleteLocal
    {
      get { return _deleteLocal; }
    }

    public DeleteForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Copies the choices into fields, since the caller reads them after ShowDialog returns OK.
    /// </summary>
    private void ButtonOkClick(object sender, EventArgs e)
    {
      // Both boxes may be unchecked; OK then returns with both properties false.
      _deleteServer = DeleteServerCheckBox.Checked;
      _deleteLocal = DeleteLocalCheckBox.Checked;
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
      kryptonLabel1 = new KryptonLabel();
      DeleteServerCheckBox = new KryptonCheckBox();
      DeleteLocalCheckBox = new KryptonCheckBox();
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
      kryptonPanel.Controls.Add(kryptonLabel1);
      kryptonPanel.Controls.Add(DeleteServerCheckBox);
      kryptonPanel.Controls.Add(DeleteLocalCheckBox);
      kryptonPanel.Controls.Add(ButtonOK);
      kryptonPanel.Controls.Add(ButtonCancel);
      kryptonPanel.Dock = DockStyle.Fill;
      kryptonPanel.Location = new Point(0, 0);
      kryptonPanel.Name = "kryptonPanel";
      kryptonPanel.Size = new Size(312, 136);
      kryptonPanel.TabIndex = 0;
      // 
      // kryptonLabel1
      // 
      kryptonLabel1.Location = new Point(12, 12);
      kryptonLabel1.Name = "kryptonLabel1";
      kryptonLabel1.Size = new Size(220, 20);
      kryptonLabel1.TabIndex = 0;
      kryptonLabel1.Values.Text = "Delete the selected items:";
      // 
      // DeleteServerCheckBox
      // 
      DeleteServerCheckBox.Checked = true;
      DeleteServerCheckBox.Location = new Point(20, 40);
      DeleteServerCheckBox.Name = "DeleteServer";
      DeleteServerCheckBox.Size = new Size(270, 20);
      DeleteServerCheckBox.TabIndex = 1;
      DeleteServerCheckBox.Values.Text = "From the &server (pending delete)";
      // 
      // DeleteLocalCheckBox
      // 
      DeleteLocalCheckBox.Location = new Point(20, 66);
      DeleteLocalCheckBox.Name = "DeleteLocal";
      DeleteLocalCheckBox.Size = new Size(270, 20);
      DeleteLocalCheckBox.TabIndex = 2;
      DeleteLocalCheckBox.Values.Text = "From the &local disk";
      // 
      // ButtonOK
      // 
      ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      ButtonOK.DialogResult = DialogResult.OK;
      ButtonOK.Location = new Point(114, 100);
      ButtonOK.Name = "ButtonOK";
      ButtonOK.Size = new Size(90, 25);
      ButtonOK.TabIndex = 3;
      ButtonOK.Values.Image = Resources.ok16x16;
      ButtonOK.Values.Text = "&Ok";
      ButtonOK.Click += ButtonOkClick;
      // 
      // ButtonCancel
      // 
      ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      ButtonCancel.DialogResult = DialogResult.Cancel;
      ButtonCancel.Location = new Point(210, 100);
      ButtonCancel.Name = "ButtonCancel";
      ButtonCancel.Size = new Size(90, 25);
      ButtonCancel.TabIndex = 4;
      ButtonCancel.Values.Image = Resources.cancel16x16;
      ButtonCancel.Values.Text = "C&ancel";
      // 
      // DisplayHelpFile
      // 
      DisplayHelpFile.Image = Resources.help16x16;
      DisplayHelpFile.UniqueName = "D41C7A9E0F2B48E3A6C5B1E9F7D20C14";
      DisplayHelpFile.Click += DisplayHelpFile_Click;
      // 
      // DeleteForm
      // 
      AcceptButton = ButtonOK;
      AutoScaleMode = AutoScaleMode.None;
      ButtonSpecs.AddRange(new ButtonSpecAny[] { DisplayHelpFile });
      CancelButton = ButtonCancel;
      ClientSize = new Size(312, 136);
      Controls.Add(kryptonPanel);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "DeleteForm";
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Delete";
      TextExtra = "Team EXPRO";
      ((ISupportInitialize)kryptonPanel).EndInit();
      kryptonPanel.ResumeLayout(false);
      kryptonPanel.PerformLayout();
      ResumeLayout(false);
    }
  }
}
