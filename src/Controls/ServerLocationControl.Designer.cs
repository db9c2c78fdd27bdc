namespace TeamEXPRO.Controls
{
    partial class ServerLocationControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox TFSLocation;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel1;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton TFSHttp;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton TFSHttps;
        private ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown TFSPort;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel3;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel2;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox LoginUserName;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel4;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox LoginPassword;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton LoginUseWindowsCredentials;
        private ComponentFactory.Krypton.Toolkit.KryptonGroupBox Credentials;
        private ComponentFactory.Krypton.Toolkit.KryptonRadioButton LoginUseCustomCredentials;
        private ComponentFactory.Krypton.Toolkit.KryptonLabel kryptonLabel5;
        private ComponentFactory.Krypton.Toolkit.KryptonTextBox LoginDomain;
        private System.Windows.Forms.PictureBox pictureBox1;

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
            this.TFSLocation = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.TFSHttp = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.TFSHttps = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.TFSPort = new ComponentFactory.Krypton.Toolkit.KryptonNumericUpDown();
            this.kryptonLabel3 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.kryptonLabel2 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.LoginUserName = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.kryptonLabel4 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.LoginPassword = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.LoginUseWindowsCredentials = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.Credentials = new ComponentFactory.Krypton.Toolkit.KryptonGroupBox();
            this.LoginUseCustomCredentials = new ComponentFactory.Krypton.Toolkit.KryptonRadioButton();
            this.kryptonLabel5 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.LoginDomain = new ComponentFactory.Krypton.Toolkit.KryptonTextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.Credentials)).BeginInit();
            this.Credentials.Panel.SuspendLayout();
            this.Credentials.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // TFSLocation
            // 
            this.TFSLocation.Location = new System.Drawing.Point(49, 24);
            this.TFSLocation.Name = "TFSLocation";
            this.TFSLocation.Size = new System.Drawing.Size(250, 20);
            this.TFSLocation.TabIndex = 1;
            this.TFSLocation.Text = "http://tfs.example:8080/tfs";
            // 
            // kryptonLabel1
            // 
            this.kryptonLabel1.Location = new System.Drawing.Point(44, 4);
            this.kryptonLabel1.Name = "kryptonLabel1";
            this.kryptonLabel1.Size = new System.Drawing.Size(160, 20);
            this.kryptonLabel1.TabIndex = 0;
            this.kryptonLabel1.Values.Text = "Name of Website or Server:";
            // 
            // TFSHttp
            // 
            this.TFSHttp.Checked = true;
            this.TFSHttp.Enabled = false;
            this.TFSHttp.Location = new System.Drawing.Point(51, 50);
            this.TFSHttp.Name = "TFSHttp";
            this.TFSHttp.Size = new System.Drawing.Size(45, 20);
            this.TFSHttp.TabIndex = 2;
            this.TFSHttp.Values.Text = "http";
            // 
            // TFSHttps
            // 
            this.TFSHttps.Enabled = false;
            this.TFSHttps.Location = new System.Drawing.Point(102, 50);
            this.TFSHttps.Name = "TFSHttps";
            this.TFSHttps.Size = new System.Drawing.Size(50, 20);
            this.TFSHttps.TabIndex = 2;
            this.TFSHttps.Values.Text = "https";
            // 
            // TFSPort
            // 
            this.TFSPort.Enabled = false;
            this.TFSPort.Location = new System.Drawing.Point(366, 24);
            this.TFSPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.TFSPort.Name = "TFSPort";
            this.TFSPort.Size = new System.Drawing.Size(88, 22);
            this.TFSPort.TabIndex = 3;
            this.TFSPort.Value = new decimal(new int[] {
            8080,
            0,
            0,
            0});
            // 
            // kryptonLabel3
            // 
            this.kryptonLabel3.Location = new System.Drawing.Point(362, 4);
            this.kryptonLabel3.Name = "kryptonLabel3";
            this.kryptonLabel3.Size = new System.Drawing.Size(36, 20);
            this.kryptonLabel3.TabIndex = 0;
            this.kryptonLabel3.Values.Text = "Port:";
            // 
            // kryptonLabel2
            // 
            this.kryptonLabel2.Location = new System.Drawing.Point(12, 37);
            this.kryptonLabel2.Name = "kryptonLabel2";
            this.kryptonLabel2.Size = new System.Drawing.Size(74, 20);
            this.kryptonLabel2.TabIndex = 0;
            this.kryptonLabel2.Values.Text = "User Name:";
            // 
            // LoginUserName
            // 
            this.LoginUserName.Location = new System.Drawing.Point(17, 57);
            this.LoginUserName.Name = "LoginUserName";
            this.LoginUserName.Size = new System.Drawing.Size(417, 20);
            this.LoginUserName.TabIndex = 1;
            // 
            // kryptonLabel4
            // 
            this.kryptonLabel4.Location = new System.Drawing.Point(12, 85);
            this.kryptonLabel4.Name = "kryptonLabel4";
            this.kryptonLabel4.Size = new System.Drawing.Size(65, 20);
            this.kryptonLabel4.TabIndex = 0;
            this.kryptonLabel4.Values.Text = "Password:";
            // 
            // LoginPassword
            // 
            this.LoginPassword.Location = new System.Drawing.Point(17, 105);
            this.LoginPassword.Name = "LoginPassword";
            this.LoginPassword.Size = new System.Drawing.Size(417, 20);
            this.LoginPassword.TabIndex = 1;
            // 
            // LoginUseWindowsCredentials
            // 
            this.LoginUseWindowsCredentials.Enabled = false;
            this.LoginUseWindowsCredentials.Location = new System.Drawing.Point(12, 11);
            this.LoginUseWindowsCredentials.Name = "LoginUseWindowsCredentials";
            this.LoginUseWindowsCredentials.Size = new System.Drawing.Size(161, 20);
            this.LoginUseWindowsCredentials.TabIndex = 4;
            this.LoginUseWindowsCredentials.Values.Text = "Use Windows Credentials";
            // 
            // Credentials
            // 
            this.Credentials.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Credentials.Location = new System.Drawing.Point(6, 75);
            this.Credentials.Name = "Credentials";
            // 
            // Credentials.Panel
            // 
            this.Credentials.Panel.Controls.Add(this.LoginUseCustomCredentials);
            this.Credentials.Panel.Controls.Add(this.LoginUseWindowsCredentials);
            this.Credentials.Panel.Controls.Add(this.kryptonLabel5);
            this.Credentials.Panel.Controls.Add(this.LoginDomain);
            this.Credentials.Panel.Controls.Add(this.kryptonLabel2);
            this.Credentials.Panel.Controls.Add(this.LoginUserName);
            this.Credentials.Panel.Controls.Add(this.kryptonLabel4);
            this.Credentials.Panel.Controls.Add(this.LoginPassword);
            this.Credentials.Size = new System.Drawing.Size(448, 210);
            this.Credentials.TabIndex = 5;
            this.Credentials.Values.Heading = "Credentials";
            // 
            // LoginUseCustomCredentials
            // 
            this.LoginUseCustomCredentials.Checked = true;
            this.LoginUseCustomCredentials.Location = new System.Drawing.Point(198, 11);
            this.LoginUseCustomCredentials.Name = "LoginUseCustomCredentials";
            this.LoginUseCustomCredentials.Size = new System.Drawing.Size(184, 20);
            this.LoginUseCustomCredentials.TabIndex = 4;
            this.LoginUseCustomCredentials.Values.Text = "Use the Following Credentials";
            // 
            // kryptonLabel5
            // 
            this.kryptonLabel5.Location = new System.Drawing.Point(12, 131);
            this.kryptonLabel5.Name = "kryptonLabel5";
            this.kryptonLabel5.Size = new System.Drawing.Size(56, 20);
            this.kryptonLabel5.TabIndex = 0;
            this.kryptonLabel5.Values.Text = "Domain:";
            // 
            // LoginDomain
            // 
            this.LoginDomain.Location = new System.Drawing.Point(17, 151);
            this.LoginDomain.Name = "LoginDomain";
            this.LoginDomain.Size = new System.Drawing.Size(417, 20);
            this.LoginDomain.TabIndex = 1;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::TeamEXPRO.Properties.Resources.workspaces;
            this.pictureBox1.Location = new System.Drawing.Point(6, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // ServerLocationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.Credentials);
            this.Controls.Add(this.TFSPort);
            this.Controls.Add(this.TFSHttps);
            this.Controls.Add(this.TFSHttp);
            this.Controls.Add(this.TFSLocation);
            this.Controls.Add(this.kryptonLabel1);
            this.Controls.Add(this.kryptonLabel3);
            this.Name = "ServerLocationControl";
            this.Size = new System.Drawing.Size(462, 316);
            this.Load += new System.EventHandler(this.ServerLocationControl_Load);
            this.Credentials.Panel.ResumeLayout(false);
            this.Credentials.Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Credentials)).EndInit();
            this.Credentials.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
