/*
 * Stored compare-program settings are loaded into the three text boxes when the form is built and
 * written back only by the OK handler, so closing with Cancel or the close box leaves the settings
 * as they were. Browse changes only the executable box, and nothing from it is stored until OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TeamEXPRO.Properties;

namespace TeamEXPRO
{
  /// <summary>
  /// Sets the compare program: its name, its executable and the arguments it is started with,
  /// saved to the settings on OK.
  /// </summary>
  public class ConfigureMergeProgramForm : KryptonForm
  {
    private IContainer components;
    private KryptonManager kryptonManager;
    private KryptonPanel kryptonPanel;
    private KryptonLabel kryptonLabel1;
    private KryptonTextBox CompareName;
    private KryptonLabel kryptonLabel2;
    private KryptonTextBox CompareExe;
    private KryptonButton ButtonBrowse;
    private KryptonLabel kryptonLabel3;
    private KryptonTextBox CompareParams;
    private KryptonLabel kryptonLabel4;
    private KryptonButton ButtonOK;
    private KryptonButton ButtonCancel;
    private ButtonSpecAny DisplayHelpFile;

    public ConfigureMergeProgramForm()
    {
      InitializeComponent();
      CompareName.Text = Settings.Default.CompareName;
      CompareExe.Text = Settings.Default.CompareExe;
      CompareParams.Text = Settings.Default.CompareParams;
    }

    private void ButtonBrowseClick(object sender, EventArgs e)
    {
      using (var dialog = new OpenFileDialog())
      {
        // Starting from the path already typed lets the dialog open on that file's folder.
        dialog.FileName = CompareExe.Text;
        dialog.Title = "Compare Program";
        // Cancelling the file dialog keeps whatever path was typed before.
        if (dialog.ShowDialog(this) == DialogResult.OK)
          CompareExe.Text = dialog.FileName;
      }
    }

    /// <summary>
    /// ButtonOK has DialogResult OK, so the form closes by itself after this handler; the handler
    /// only has to store the values.
    /// </summary>
    private void ButtonOkClick(object sender, EventArgs e)
    {
      Settings.Default.CompareName = CompareName.Text;
      Settings.Default.CompareExe = CompareExe.Text;
      Settings.Default.CompareParams = CompareParams.Text;
      // Without Save the new values would be held only in memory and lost when the program exits.
      Settings.Default.Save();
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
      kryptonLabel1 = new KryptonLabel();
      CompareName = new KryptonTextBox();
      kryptonLabel2 = new KryptonLabel();
      CompareExe = new KryptonTextBox();
      ButtonBrowse = new KryptonButton();
      kryptonLabel3 = new KryptonLabel();
      CompareParams = new KryptonTextBox();
      kryptonLabel4 = new KryptonLabel();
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
      kryptonPanel.Controls.Add(CompareName);
      kryptonPanel.Controls.Add(kryptonLabel2);
      kryptonPanel.Controls.Add(CompareExe);
      kryptonPanel.Controls.Add(ButtonBrowse);
      kryptonPanel.Controls.Add(kryptonLabel3);
      kryptonPanel.Controls.Add(CompareParams);
      kryptonPanel.Controls.Add(kryptonLabel4);
      kryptonPanel.Controls.Add(ButtonOK);
      kryptonPanel.Controls.Add(ButtonCancel);
      kryptonPanel.Dock = DockStyle.Fill;
      kryptonPanel.Location = new Point(0, 0);
      kryptonPanel.Name = "kryptonPanel";
      kryptonPanel.Size = new Size(424, 206);
      kryptonPanel.TabIndex = 0;
      // 
      // kryptonLabel1
      // 
      kryptonLabel1.Location = new Point(12, 14);
      kryptonLabel1.Name = "kryptonLabel1";
      kryptonLabel1.Size = new Size(80, 20);
      kryptonLabel1.TabIndex = 0;
      kryptonLabel1.Values.Text = "Name:";
      // 
      // CompareName
      // 
      CompareName.Location = new Point(100, 12);
      CompareName.Name = "CompareName";
      CompareName.Size = new Size(216, 20);
      CompareName.TabIndex = 1;
      // 
      // kryptonLabel2
      // 
      kryptonLabel2.Location = new Point(12, 48);
      kryptonLabel2.Name = "kryptonLabel2";
      kryptonLabel2.Size = new Size(80, 20);
      kryptonLabel2.TabIndex = 2;
      kryptonLabel2.Values.Text = "Program:";
      // 
      // CompareExe
      // 
      CompareExe.Location = new Point(100, 46);
      CompareExe.Name = "CompareExe";
      CompareExe.Size = new Size(216, 20);
      CompareExe.TabIndex = 3;
      // 
      // ButtonBrowse
      // 
      ButtonBrowse.Location = new Point(322, 43);
      ButtonBrowse.Name = "ButtonBrowse";
      ButtonBrowse.Size = new Size(90, 25);
      ButtonBrowse.TabIndex = 4;
      ButtonBrowse.Values.Text = "&Browse...";
      ButtonBrowse.Click += ButtonBrowseClick;
      // 
      // kryptonLabel3
      // 
      kryptonLabel3.Location = new Point(12, 82);
      kryptonLabel3.Name = "kryptonLabel3";
      kryptonLabel3.Size = new Size(80, 20);
      kryptonLabel3.TabIndex = 5;
      kryptonLabel3.Values.Text = "Arguments:";
      // 
      // CompareParams
      // 
      CompareParams.Location = new Point(100, 80);
      CompareParams.Name = "CompareParams";
      CompareParams.Size = new Size(312, 20);
      CompareParams.TabIndex = 6;
      // 
      // kryptonLabel4
      // 
      kryptonLabel4.AutoSize = false;
      kryptonLabel4.Location = new Point(100, 106);
      kryptonLabel4.Name = "kryptonLabel4";
      kryptonLabel4.Size = new Size(312, 40);
      kryptonLabel4.TabIndex = 7;
      kryptonLabel4.Values.Text = "%1 stands for the server version, %2 for the local copy.";
      // 
      // ButtonOK
      // 
      ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      ButtonOK.DialogResult = DialogResult.OK;
      ButtonOK.Location = new Point(226, 170);
      ButtonOK.Name = "ButtonOK";
      ButtonOK.Size = new Size(90, 25);
      ButtonOK.TabIndex = 8;
      ButtonOK.Values.Image = Resources.ok16x16;
      ButtonOK.Values.Text = "&Ok";
      ButtonOK.Click += ButtonOkClick;
      // 
      // ButtonCancel
      // 
      ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      ButtonCancel.DialogResult = DialogResult.Cancel;
      ButtonCancel.Location = new Point(322, 170);
      ButtonCancel.Name = "ButtonCancel";
      ButtonCancel.Size = new Size(90, 25);
      ButtonCancel.TabIndex = 9;
      ButtonCancel.Values.Image = Resources.cancel16x16;
      ButtonCancel.Values.Text = "C&ancel";
      // 
      // DisplayHelpFile
      // 
      DisplayHelpFile.Image = Resources.help16x16;
      DisplayHelpFile.UniqueName = "6C2F8A0D1E9B47C3A5D2F6B8E0C41A97";
      DisplayHelpFile.Click += DisplayHelpFile_Click;
      // 
      // ConfigureMergeProgramForm
      // 
      AcceptButton = ButtonOK;
      AutoScaleMode = AutoScaleMode.None;
      ButtonSpecs.AddRange(new ButtonSpecAny[] { DisplayHelpFile });
      CancelButton = ButtonCancel;
      ClientSize = new Size(424, 206);
      Controls.Add(kryptonPanel);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "ConfigureMergeProgramForm";
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Compare Program";
      TextExtra = "Team EXPRO";
      ((ISupportInitialize)kryptonPanel).EndInit();
      kryptonPanel.ResumeLayout(false);
      kryptonPanel.PerformLayout();
      ResumeLayout(false);
    }
  }
}
