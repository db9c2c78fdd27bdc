namespace TeamEXPRO
{
    partial class LogControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ListViewEx listView1;
        private System.Windows.Forms.ColumnHeader clmHdrAction;
        private System.Windows.Forms.ColumnHeader clmHdrData;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader clmHdrDateTime;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogControl));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.listView1 = new ListViewEx();
            this.clmHdrDateTime = new System.Windows.Forms.ColumnHeader();
            this.clmHdrAction = new System.Windows.Forms.ColumnHeader();
            this.clmHdrData = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "logget16x16.ico");
            this.imageList1.Images.SetKeyName(1, "logcheckin16x16.ico");
            this.imageList1.Images.SetKeyName(2, "logcheckout16x16.ico");
            this.imageList1.Images.SetKeyName(3, "logcreatefolder16x16.ico");
            this.imageList1.Images.SetKeyName(4, "sortaz16x16.ico");
            this.imageList1.Images.SetKeyName(5, "sortza16x16.ico");
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmHdrDateTime,
            this.clmHdrAction,
            this.clmHdrData});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(521, 241);
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // clmHdrDateTime
            // 
            this.clmHdrDateTime.Text = "DateTime";
            this.clmHdrDateTime.Width = 128;
            // 
            // clmHdrAction
            // 
            this.clmHdrAction.Text = "Action";
            this.clmHdrAction.Width = 107;
            // 
            // clmHdrData
            // 
            this.clmHdrData.Text = "Data";
            this.clmHdrData.Width = 290;
            // 
            // LogControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView1);
            this.Name = "LogControl";
            this.Size = new System.Drawing.Size(521, 241);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
