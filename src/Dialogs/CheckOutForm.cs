/*
 * The form shows one check box with OK and Cancel. OK's handler copies the box state into
 * _recursive, which Recursive exposes read-only, and the button's OK DialogResult then closes the
 * form.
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
  /// Asks whether a folder is checked out together with everything below it.
  /// </summary>
  public class CheckOutForm : KryptonForm
  {
    private IContainer components;
    private KryptonManager kryptonManager;
    private KryptonPanel kryptonPanel;
    private KryptonCheckBox RecursiveCheckBox;
    private KryptonButton ButtonOK;
    private KryptonButton ButtonCancel;
    private ButtonSpecAny DisplayHelpFile;
    /// <summary>
    /// Stays false unless OK is clicked with the box checked, so after Cancel Recursive reads
    /// false.
    /// </summary>
    private bool _recursive;

    public bool Recursive
    {
      get { return _recursive; }
    }

    public CheckOutForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Copies the choice into a field, since the caller reads it after ShowDialog returns OK.
    /// </summary>
    private void ButtonOkClick(object sender, EventArgs e)
    {
      _recursive = RecursiveCheckBox.Checked;
    }

    private void DisplayHelpFile_Click(object sender, EventArgs e)
    {
      MainForm.DisplayHelp();
    }

    protected override void Dispose(bool disposing)
    {
      // components owns the KryptonManager, so disposing it here releases the manager together
      // with the form.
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
      kryptonPanel.Controls.Add(ButtonOK);
      kryptonPanel.Controls.Add(ButtonCancel);
      kryptonPanel.Dock = DockStyle.Fill;
      kryptonPanel.Location = new Point(0, 0);
      kryptonPanel.Name = "kryptonPanel";
      kryptonPanel.Size = new Size(292, 86);
      kryptonPanel.TabIndex = 0;
      // 
      // RecursiveCheckBox
      // 
      RecursiveCheckBox.Location = new Point(12, 14);
      RecursiveCheckBox.Name = "Recursive";
      RecursiveCheckBox.Size = new Size(200, 20);
      RecursiveCheckBox.TabIndex = 0;
      RecursiveCheckBox.Values.Text = "&Recursive (folders only)";
      // 
      // ButtonOK
      // 
      ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      ButtonOK.DialogResult = DialogResult.OK;
      ButtonOK.Location = new Point(94, 50);
      ButtonOK.Name = "ButtonOK";
      ButtonOK.Size = new Size(90, 25);
      ButtonOK.TabIndex = 1;
      ButtonOK.Values.Image = Resources.ok16x16;
      ButtonOK.Values.Text = "&Ok";
      ButtonOK.Click += ButtonOkClick;
      // 
      // ButtonCancel
      // 
      ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      ButtonCancel.DialogResult = DialogResult.Cancel;
      ButtonCancel.Location = new Point(190, 50);
      ButtonCancel.Name = "ButtonCancel";
      ButtonCancel.Size = new Size(90, 25);
      ButtonCancel.TabIndex = 2;
      ButtonCancel.Values.Image = Resources.cancel16x16;
      ButtonCancel.Values.Text = "C&ancel";
      // 
      // DisplayHelpFile
      // 
      DisplayHelpFile.Image = Resources.help16x16;
      DisplayHelpFile.UniqueName = "8E1A6F0C2B7D4E5A9C3F1B2D4A6E8C01";
      DisplayHelpFile.Click += DisplayHelpFile_Click;
      // 
      // CheckOutForm
      // 
      AcceptButton = ButtonOK;
      AutoScaleMode = AutoScaleMode.None;
      ButtonSpecs.AddRange(new ButtonSpecAny[] { DisplayHelpFile });
      CancelButton = ButtonCancel;
      ClientSize = new Size(292, 86);
      Controls.Add(kryptonPanel);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "CheckOutForm";
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Check Out";
      TextExtra = "Team EXPRO";
      ((ISupportInitialize)kryptonPanel).EndInit();
      kryptonPanel.ResumeLayout(false);
      kryptonPanel.PerformLayout();
      ResumeLayout(false);
    }
  }
}
