/*
 * Get fills a details list with one row per work item the workspace returns, each row with a check
 * box. Each row's Tag holds its work item object, so a row can be mapped back to its item.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TeamEXPRO.Controls
{
    /// <summary>
    /// Lists the workspace's work items (id, type, title, state, assigned to), each with a check
    /// box so the user can mark those the check-in completes.
    /// </summary>
    public class WorkListControl : UserControl
    {
        private ListView WorkItemsList;
        private ColumnHeader ColumnId;
        private ColumnHeader ColumnType;
        private ColumnHeader ColumnTitle;
        private ColumnHeader ColumnState;
        private ColumnHeader ColumnAssignedTo;

        public WorkListControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the list with the workspace's current work items.
        /// </summary>
        public void Get(SourceControlWorkspace workspace)
        {
            // BeginUpdate holds off repainting until every row is added, so a long list is drawn
            // once at EndUpdate; Clear also drops check marks set by an earlier call.
            WorkItemsList.BeginUpdate();
            WorkItemsList.Items.Clear();
            foreach (SourceControlWorkItem workItem in workspace.GetWorkingItems())
            {
                // The five strings fill the columns in order: ID, Type, Title, State, Assigned To;
                // Id and WorkItemType become text through ToString.
                var item = new ListViewItem(new[] { workItem.Id.ToString(), workItem.WorkItemType.ToString(),
                    workItem.Title, workItem.State, workItem.AssignedTo });
                item.Tag = workItem;
                WorkItemsList.Items.Add(item);
            }
            WorkItemsList.EndUpdate();
        }

        private void InitializeComponent()
        {
            WorkItemsList = new ListView();
            ColumnId = new ColumnHeader();
            ColumnType = new ColumnHeader();
            ColumnTitle = new ColumnHeader();
            ColumnState = new ColumnHeader();
            ColumnAssignedTo = new ColumnHeader();
            SuspendLayout();
            // 
            // WorkItemsList
            // 
            WorkItemsList.CheckBoxes = true;
            WorkItemsList.Columns.AddRange(new[] { ColumnId, ColumnType, ColumnTitle, ColumnState, ColumnAssignedTo });
            WorkItemsList.Dock = DockStyle.Fill;
            WorkItemsList.FullRowSelect = true;
            WorkItemsList.HideSelection = false;
            WorkItemsList.Location = new Point(0, 0);
            WorkItemsList.Name = "WorkItemsList";
            WorkItemsList.Size = new Size(465, 191);
            WorkItemsList.TabIndex = 0;
            WorkItemsList.UseCompatibleStateImageBehavior = false;
            WorkItemsList.View = View.Details;
            // 
            // ColumnId
            // 
            ColumnId.Text = "ID";
            ColumnId.Width = 50;
            // 
            // ColumnType
            // 
            ColumnType.Text = "Type";
            ColumnType.Width = 70;
            // 
            // ColumnTitle
            // 
            ColumnTitle.Text = "Title";
            ColumnTitle.Width = 170;
            // 
            // ColumnState
            // 
            ColumnState.Text = "State";
            ColumnState.Width = 70;
            // 
            // ColumnAssignedTo
            // 
            ColumnAssignedTo.Text = "Assigned To";
            ColumnAssignedTo.Width = 90;
            // 
            // WorkListControl
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(WorkItemsList);
            Name = "WorkListControl";
            Size = new Size(465, 191);
            ResumeLayout(false);
        }
    }
}
