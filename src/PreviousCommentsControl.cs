/*
 * Fills a drop-down list once, at construction, from the '|'-separated PreviousComments setting,
 * dropping empty entries, so comments saved later show only in a newly built control. Choosing an
 * entry passes its text to CommentSelected and then resets the selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TeamEXPRO.Properties;

namespace TeamEXPRO
{
    /// <summary>
    /// Small drop-down beside a comment box listing the saved previous comments, newest first;
    /// picking one raises CommentSelected.
    /// </summary>
    public class PreviousCommentsControl : UserControl
    {
        public delegate void OnCommentSelected(string comment);

        public event OnCommentSelected CommentSelected;

        private KryptonComboBox Comments;

        public PreviousCommentsControl()
        {
            InitializeComponent();
            // Settings keep the comments '|'-separated, newest first.
            Comments.Items.AddRange(Settings.Default.PreviousComments.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
        }

        private void CommentsSelectedIndexChanged(object sender, EventArgs e)
        {
            // Setting SelectedIndex to -1 below raises this handler again, and this check ends
            // that second call without raising the event.
            if (Comments.SelectedIndex < 0)
                return;
            var comment = (string)Comments.Items[Comments.SelectedIndex];
            // Cleared so that the same comment can be picked again.
            Comments.SelectedIndex = -1;
            // With no subscriber the pick is dropped, but the selection is still cleared.
            if (CommentSelected != null)
                CommentSelected(comment);
        }

        private void InitializeComponent()
        {
            Comments = new KryptonComboBox();
            SuspendLayout();
            // 
            // Comments
            // 
            Comments.Dock = DockStyle.Fill;
            Comments.DropDownStyle = ComboBoxStyle.DropDownList;
            Comments.DropDownWidth = 400;
            Comments.Location = new Point(0, 0);
            Comments.Name = "Comments";
            Comments.Size = new Size(15, 21);
            Comments.TabIndex = 0;
            Comments.SelectedIndexChanged += CommentsSelectedIndexChanged;
            // 
            // PreviousCommentsControl
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.Transparent;
            Controls.Add(Comments);
            Name = "PreviousCommentsControl";
            Size = new Size(15, 25);
            ResumeLayout(false);
        }
    }
}
