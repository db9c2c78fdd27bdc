/*
 * A modal dialog that collects a comment and a recursive flag for an import. The constructor uses
 * its two arguments to decide whether the comment box can be edited and whether the note is shown.
 * The OK handler copies the box text and the check state into fields that the caller reads after
 * ShowDialog returns OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TeamEXPRO.Controls;
using TeamEXPRO.Properties;

namespace TeamEXPRO.Dialogs
{
  /// <summary>
  /// Asks how local items are imported into source control: recursively or not, and with a
  /// comment where the workspace takes one on import. A note tells when some of the selected
  /// items cannot be imported.
  /// </summary>
  public class ImportForm : KryptonForm
  {
    private IContainer components;
    private KryptonManager kryptonManager;
    private KryptonPanel kryptonPanel;
    private KryptonLabel kryptonLabel1;
    private SpellCheckTextBox CommentBox;
    private KryptonCheckBox RecursiveCheckBox;
    private KryptonLabel NonImportableNote;
    private KryptonButton ButtonOK;
    private KryptonButton ButtonCancel;
    private ButtonSpecAny DisplayHelpFile;
    /// <summary>
    /// Null until OK is clicked, so it stays null after Cancel.
    /// </summary>
    private string _comment;
    private bool _recursive;

    public string Comment
    {
      get { return _comment; }
    }

    public bool Recursive
    {
      get { return _recursive; }
    }

    public ImportForm(SourceControlWorkspace workspace, bool nonImportableExist)
    {
      InitializeComponent();
      // A disabled box keeps the empty text InitializeComponent gave it, so Comment reads an empty
      // string after OK when the workspace takes no comment on import.
      CommentBox.Enabled = workspace.CanAttachCommentOnImport;
      // Controls have fixed positions, so hiding the note leaves its space blank rather than
      // moving the buttons.
      NonImportableNote.Visible = nonImportableExist;
    }

    /// <summary>
    /// Copies the choices into fields, since the caller reads them after ShowDialog returns OK.
    /// </summary>
    private void ButtonOkClick(object sender, EventArgs e)
    {
      _comment = CommentBox.Text;
      _recursive = RecursiveCheckBox.Checked;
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
      CommentBox = new SpellCheckTextBox();
      RecursiveCheckBox = new KryptonCheckBox();
      NonImportableNote = new KryptonLabel();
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
      kryptonPanel.Controls.Add(CommentBox);
      kryptonPanel.Controls.Add(RecursiveCheckBox);
      kryptonPanel.Controls.Add(NonImportableNote);
      kryptonPanel.Controls.Add(ButtonOK);
      kryptonPanel.Controls.Add(ButtonCancel);
      kryptonPanel.Dock = DockStyle.Fill;
      kryptonPanel.Location = new Point(0, 0);
      kryptonPanel.Name = "kryptonPanel";
      kryptonPanel.Size = new Size(404, 226);
      kryptonPanel.TabIndex = 0;
      // 
      // kryptonLabel1
      // 
      kryptonLabel1.Location = new Point(12, 10);
      kryptonLabel1.Name = "kryptonLabel1";
      kryptonLabel1.Size = new Size(67, 20);
      kryptonLabel1.TabIndex = 0;
      kryptonLabel1.Values.Text = "Comment:";
      // 
      // CommentBox
      // 
      CommentBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      CommentBox.Location = new Point(14, 34);
      CommentBox.Name = "Comment";
      CommentBox.Size = new Size(378, 83);
      CommentBox.TabIndex = 1;
      CommentBox.Text = "";
      // 
      // RecursiveCheckBox
      // 
      RecursiveCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      RecursiveCheckBox.Location = new Point(12, 126);
      RecursiveCheckBox.Name = "Recursive";
      RecursiveCheckBox.Size = new Size(200, 20);
      RecursiveCheckBox.TabIndex = 2;
      RecursiveCheckBox.Values.Text = "&Recursive";
      // 
      // NonImportableNote
      // 
      NonImportableNote.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      NonImportableNote.AutoSize = false;
      NonImportableNote.Location = new Point(12, 152);
      NonImportableNote.Name = "NonImportableNote";
      NonImportableNote.Size = new Size(380, 34);
      NonImportableNote.TabIndex = 3;
      NonImportableNote.Values.Text = "Some selected items cannot be imported (they are already under source control or have pending changes) and are left as they are.";
      // 
      // ButtonOK
      // 
      ButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      ButtonOK.DialogResult = DialogResult.OK;
      ButtonOK.Location = new Point(206, 190);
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
      ButtonCancel.Location = new Point(302, 190);
      ButtonCancel.Name = "ButtonCancel";
      ButtonCancel.Size = new Size(90, 25);
      ButtonCancel.TabIndex = 5;
      ButtonCancel.Values.Image = Resources.cancel16x16;
      ButtonCancel.Values.Text = "C&ancel";
      // 
      // DisplayHelpFile
      // 
      DisplayHelpFile.Image = Resources.help16x16;
      DisplayHelpFile.UniqueName = "5F0E2C8B93D74A61B4E7C2A9D1F36B08";
      DisplayHelpFile.Click += DisplayHelpFile_Click;
      // 
      // ImportForm
      // 
      AcceptButton = ButtonOK;
      AutoScaleMode = AutoScaleMode.None;
      ButtonSpecs.AddRange(new ButtonSpecAny[] { DisplayHelpFile });
      CancelButton = ButtonCancel;
      ClientSize = new Size(404, 226);
      Controls.Add(kryptonPanel);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "ImportForm";
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Import";
      TextExtra = "Team EXPRO";
      ((ISupportInitialize)kryptonPanel).EndInit();
      kryptonPanel.ResumeLayout(false);
      kryptonPanel.PerformLayout();
      ResumeLayout(false);
    }
  }
}
