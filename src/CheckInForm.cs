/*
 * Shows a check-in dialog that collects a comment, three reviewer notes and a recursive flag.
 * These values are copied into read-only properties only when OK is clicked, so the caller reads
 * them after the dialog closes with OK. A non-empty comment is pushed onto a '|'-separated history
 * kept in user settings. On load, the Work Items page is shown and filled only if the workspace
 * supports work items.
 */
using System;
using ComponentFactory.Krypton.Toolkit;
using TeamEXPRO.Properties;

namespace TeamEXPRO
{
    /// <summary>
    /// Summary description for CheckInForm.
    /// </summary>
    public partial class CheckInForm : KryptonForm
    {
        /// <summary>
        /// These stay at their defaults (false and null) until ButtonOkClick copies them from the
        /// controls, so they keep those defaults if the dialog is cancelled.
        /// </summary>
        private bool _recursive;
        private string _comment;
        private string _codeReviewerComment;
        private string _performanceReviewerComment;
        private string _securityReviewerComment;
        private readonly SourceControlWorkspace _workspace;

        public bool Recursive
        {
            get { return _recursive; }
        }

        public string Comment
        {
            get { return _comment; }
        }

        public string CodeReviewerComment
        {
            get { return _codeReviewerComment; }
        }

        public string PerformanceReviewerComment
        {
            get { return _performanceReviewerComment; }
        }

        public string SecurityReviewerComment
        {
            get { return _securityReviewerComment; }
        }

        /// <summary>
        /// The workspace is kept for CheckInForm_Load, which runs after this constructor and needs
        /// it to decide whether to show work items.
        /// </summary>
        public CheckInForm(SourceControlWorkspace workspace)
        {
            InitializeComponent();
            _workspace = workspace;
        }

        private void ButtonOkClick(object sender, EventArgs e)
        {
            _recursive = GetLatestRecursive.Checked;
            _comment = CommentBox.Text;
            _codeReviewerComment = CodeReviewer.Text;
            _securityReviewerComment = SecurityReviewer.Text;
            _performanceReviewerComment = PerformanceReviewer.Text;

            // The new history puts the newest comment first, followed by at most 10 older entries,
            // so the setting holds at most 11. Example: with "a||b" stored and the new comment
            // "x|y", the result is "x y|a|b", because RemoveEmptyEntries drops the empty segment.
            if (!String.IsNullOrEmpty(_comment))
            {
                //Save this as a previous comment
                string[] previousComments = Settings.Default.PreviousComments.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                int keptCount = 0;
                // '|' is used as a string separator in settings, so can't be allowed in a stored comment
                string newSettingsString = _comment.Replace('|', ' ');

                foreach (string previousComment in previousComments)
                {
                    newSettingsString += '|' + previousComment;
                    keptCount++;

                    if (keptCount == 10)
                        break;
                }
                
                Settings.Default.PreviousComments = newSettingsString;
                Settings.Default.Save();
            } 
        }

        /// <summary>
        /// Raised by the previous-comments control; the chosen entry replaces the current comment
        /// text rather than being appended to it.
        /// </summary>
        private void PreviousCommentsControl1CommentSelected(string comment)
        {
            CommentBox.Text = comment;
        }

        private void CommentBoxLeave(object sender, EventArgs e)
        {
            // '|' is used as a string separator in settings, so can't be allowed in comments etc.
            string text = CommentBox.Text;
            text = text.Replace('|', ' ');
            CommentBox.Text = text;
        }

        private void CommentBox_TextChanged(object sender, EventArgs e)
        {

        }

        private void CheckInForm_Load(object sender, EventArgs e)
        {
            // Hides the Work Items tab for workspaces without work-item support; only workspaces
            // that support it get the list filled through workListControl1.Get.
            WorkItemsPage.Visible = _workspace.SupportsWorkItems;

            //Display the Work Items that have been assigned to current user so that user can associate them with the CheckIn
            if (_workspace.SupportsWorkItems)
                workListControl1.Get(_workspace);
        }

        private void DisplayHelpFile_Click(object sender, EventArgs e)
        {
            MainForm.DisplayHelp();
        }
    }
}
