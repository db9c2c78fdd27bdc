/*
 * A history browser for one item. The constructor fills the list with one row per change from
 * GetHistory, in the order returned, and keeps each change object in its row's Tag, which
 * SelectedChange reads back. The three action buttons start disabled and are enabled only while a
 * row is selected; each passes the selected change to the item or its workspace. Close carries
 * DialogResult.OK and serves as both accept and cancel button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TeamEXPRO.Properties;

namespace TeamEXPRO.Dialogs
{
  /// <summary>
  /// Lists an item's changesets, newest first; the selected one can be compared with the local
  /// copy, fetched over the local copy, or rolled back to.
  /// </summary>
  public class ViewHistoryForm : KryptonForm
  {
    private IContainer components;
    private KryptonManager kryptonManager;
    private KryptonPanel kryptonPanel;
    private ListView HistoryList;
    private ColumnHeader ColumnChangeSet;
    private ColumnHeader ColumnDate;
    private ColumnHeader ColumnCommitter;
    private ColumnHeader ColumnChange;
    private ColumnHeader ColumnComment;
    private ColumnHeader ColumnCodeReviewer;
    private ColumnHeader ColumnPerformanceReviewer;
    private ColumnHeader ColumnSecurityReviewer;
    private KryptonButton ButtonCompare;
    private KryptonButton ButtonGetVersion;
    private KryptonButton ButtonRollback;
    private KryptonButton ButtonClose;
    private ButtonSpecAny DisplayHelpFile;
    private readonly SourceControlItem _item;

    public ViewHistoryForm(SourceControlItem item)
    {
      InitializeComponent();
      _item = item;
      // Runs after InitializeComponent, which sets the title to View History; in the other order
      // the designer title would overwrite the item path.
      Text = "History of " + item.FullServerPath;
      foreach (SourceControlItemChange change in item.GetHistory())
      {
        // The cell order must match the column order in HistoryList.Columns. ToLocalTime treats a
        // date of unspecified kind as UTC.
        var listItem = new ListViewItem(new[]
          {
            change.ChangeSetId.ToString(), change.CheckinDate.ToLocalTime().ToString(), change.Committer,
            ChangeKinds(change), change.Comment, change.CodeReviewerComment, change.PerformanceReviewerComment,
            change.SecurityReviewerComment
          });
        listItem.Tag = change;
        HistoryList.Items.Add(listItem);
      }
    }

    /// <summary>
    /// Appends one word per set flag in a fixed order. An added and edited change gives add, edit,
    /// and a change with no flag gives an empty cell.
    /// </summary>
    private static string ChangeKinds(SourceControlItemChange change)
    {
      var kinds = new List<string>();
      if (change.WasAdded)
        kinds.Add("add");
      if (change.WasEdited)
        kinds.Add("edit");
      if (change.WasDeleted)
        kinds.Add("delete");
      if (change.WasRenamed)
        kinds.Add("rename");
      if (change.WasRollback)
        kinds.Add("rollback");
      return string.Join(", ", kinds.ToArray());
    }

    private SourceControlItemChange SelectedChange
    {
      // MultiSelect is off, so at most one row is selected and index 0 is that row.
      get { return HistoryList.SelectedItems.Count == 0 ? null : (SourceControlItemChange)HistoryList.SelectedItems[0].Tag; }
    }

    private void HistoryListSelectedIndexChanged(object sender, EventArgs e)
    {
      // The event also fires when the selection is cleared, which disables the buttons again, so
      // their handlers run only with a selected change.
      bool selected = SelectedChange != null;
      ButtonCompare.Enabled = selected;
      ButtonGetVersion.Enabled = selected;
      ButtonRollback.Enabled = selected;
    }

    private void ButtonCompareClick(object sender, EventArgs e)
    {
      _item.ShowDifferences(SelectedChange);
    }

    /// <summary>
    /// GetVersion writes the version to the path it is given, so the local copy itself becomes
    /// that version.
    /// </summary>
    private void ButtonGetVersionClick(object sender, EventArgs e)
    {
      _item.GetVersion(SelectedChange.ChangeSetId, false, _item.FullLocalPath);
    }

    private void ButtonRollbackClick(object sender, EventArgs e)
    {
      // The list is not reloaded afterwards, so any new history entry appears only when the form
      // is opened again.
      _item.Workspace.Rollback(_item, SelectedChange);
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
      HistoryList = new ListView();
      ColumnChangeSet = new ColumnHeader();
      ColumnDate = new ColumnHeader();
      ColumnCommitter = new ColumnHeader();
      ColumnChange = new ColumnHeader();
      ColumnComment = new ColumnHeader();
      ColumnCodeReviewer = new ColumnHeader();
      ColumnPerformanceReviewer = new ColumnHeader();
      ColumnSecurityReviewer = new ColumnHeader();
      ButtonCompare = new KryptonButton();
      ButtonGetVersion = new KryptonButton();
      ButtonRollback = new KryptonButton();
      ButtonClose = new KryptonButton();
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
      kryptonPanel.Controls.Add(HistoryList);
      kryptonPanel.Controls.Add(ButtonCompare);
      kryptonPanel.Controls.Add(ButtonGetVersion);
      kryptonPanel.Controls.Add(ButtonRollback);
      kryptonPanel.Controls.Add(ButtonClose);
      kryptonPanel.Dock = DockStyle.Fill;
      kryptonPanel.Location = new Point(0, 0);
      kryptonPanel.Name = "kryptonPanel";
      kryptonPanel.Size = new Size(664, 341);
      kryptonPanel.TabIndex = 0;
      // 
      // HistoryList
      // 
      HistoryList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      HistoryList.Columns.AddRange(new[]
        {
          ColumnChangeSet, ColumnDate, ColumnCommitter, ColumnChange, ColumnComment, ColumnCodeReviewer,
          ColumnPerformanceReviewer, ColumnSecurityReviewer
        });
      HistoryList.FullRowSelect = true;
      HistoryList.HideSelection = false;
      HistoryList.Location = new Point(12, 28);
      HistoryList.MultiSelect = false;
      HistoryList.Name = "HistoryList";
      HistoryList.Size = new Size(640, 266);
      HistoryList.TabIndex = 0;
      HistoryList.UseCompatibleStateImageBehavior = false;
      HistoryList.View = View.Details;
      HistoryList.SelectedIndexChanged += HistoryListSelectedIndexChanged;
      // 
      // ColumnChangeSet
      // 
      ColumnChangeSet.Text = "Changeset";
      ColumnChangeSet.Width = 70;
      // 
      // ColumnDate
      // 
      ColumnDate.Text = "Date";
      ColumnDate.Width = 130;
      // 
      // ColumnCommitter
      // 
      ColumnCommitter.Text = "User";
      ColumnCommitter.Width = 80;
      // 
      // ColumnChange
      // 
      ColumnChange.Text = "Change";
      ColumnChange.Width = 70;
      // 
      // ColumnComment
      // 
      ColumnComment.Text = "Comment";
      ColumnComment.Width = 150;
      // 
      // ColumnCodeReviewer
      // 
      ColumnCodeReviewer.Text = "Code Reviewer";
      ColumnCodeReviewer.Width = 90;
      // 
      // ColumnPerformanceReviewer
      // 
      ColumnPerformanceReviewer.Text = "Performance Reviewer";
      ColumnPerformanceReviewer.Width = 90;
      // 
      // ColumnSecurityReviewer
      // 
      ColumnSecurityReviewer.Text = "Security Reviewer";
      ColumnSecurityReviewer.Width = 90;
      // 
      // ButtonCompare
      // 
      ButtonCompare.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      ButtonCompare.Enabled = false;
      ButtonCompare.Location = new Point(12, 304);
      ButtonCompare.Name = "ButtonCompare";
      ButtonCompare.Size = new Size(90, 25);
      ButtonCompare.TabIndex = 1;
      ButtonCompare.Values.Image = Resources.merge16x16;
      ButtonCompare.Values.Text = "Co&mpare";
      ButtonCompare.Click += ButtonCompareClick;
      // 
      // ButtonGetVersion
      // 
      ButtonGetVersion.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      ButtonGetVersion.Enabled = false;
      ButtonGetVersion.Location = new Point(108, 304);
      ButtonGetVersion.Name = "ButtonGetVersion";
      ButtonGetVersion.Size = new Size(130, 25);
      ButtonGetVersion.TabIndex = 2;
      ButtonGetVersion.Values.Image = Resources.getlatest16x16;
      ButtonGetVersion.Values.Text = "&Get This Version";
      ButtonGetVersion.Click += ButtonGetVersionClick;
      // 
      // ButtonRollback
      // 
      ButtonRollback.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      ButtonRollback.Enabled = false;
      ButtonRollback.Location = new Point(244, 304);
      ButtonRollback.Name = "ButtonRollback";
      ButtonRollback.Size = new Size(100, 25);
      ButtonRollback.TabIndex = 3;
      ButtonRollback.Values.Image = Resources.undo16x16;
      ButtonRollback.Values.Text = "&Roll Back";
      ButtonRollback.Click += ButtonRollbackClick;
      // 
      // ButtonClose
      // 
      ButtonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      ButtonClose.DialogResult = DialogResult.OK;
      ButtonClose.Location = new Point(562, 304);
      ButtonClose.Name = "ButtonClose";
      ButtonClose.Size = new Size(90, 25);
      ButtonClose.TabIndex = 4;
      ButtonClose.Values.Image = Resources.ok16x16;
      ButtonClose.Values.Text = "&Close";
      // 
      // DisplayHelpFile
      // 
      DisplayHelpFile.Image = Resources.help16x16;
      DisplayHelpFile.UniqueName = "A7C3E1F95B2D4086C9E4B7A1D3F5C210";
      DisplayHelpFile.Click += DisplayHelpFile_Click;
      // 
      // ViewHistoryForm
      // 
      AcceptButton = ButtonClose;
      AutoScaleMode = AutoScaleMode.None;
      ButtonSpecs.AddRange(new ButtonSpecAny[] { DisplayHelpFile });
      CancelButton = ButtonClose;
      ClientSize = new Size(664, 341);
      Controls.Add(kryptonPanel);
      MaximizeBox = false;
      MinimizeBox = false;
      MinimumSize = new Size(480, 240);
      Name = "ViewHistoryForm";
      ShowInTaskbar = false;
      SizeGripStyle = SizeGripStyle.Show;
      StartPosition = FormStartPosition.CenterParent;
      Text = "View History";
      TextExtra = "Team EXPRO";
      ((ISupportInitialize)kryptonPanel).EndInit();
      kryptonPanel.ResumeLayout(false);
      ResumeLayout(false);
    }
  }
}
