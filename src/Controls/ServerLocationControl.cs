/*
 * Exposes the server address, port and login fields as internal properties that read and write the
 * controls directly, so the values are never cached and always reflect what is currently entered.
 */
using System;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace TeamEXPRO.Controls
{
    public partial class ServerLocationControl : UserControl
    {
        public ServerLocationControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The underlying NumericUpDown has a range of 0 to 65535 and starts at 8080; setting a
        /// value outside that range throws ArgumentOutOfRangeException.
        /// </summary>
        internal decimal Port
        {
            get { return this.TFSPort.Value; }
            set { this.TFSPort.Value = value; }
        }

        internal string Url
        {
            get { return this.TFSLocation.Text; }
            set { this.TFSLocation.Text = value; }
        }

        internal string UserName
        {
            get { return this.LoginUserName.Text; }
            set { this.LoginUserName.Text = value; }
        }

        internal string Password
        {
            get { return this.LoginPassword.Text; }
            set { this.LoginPassword.Text = value; }
        }

        internal string Domain
        {
            get { return this.LoginDomain.Text; }
            set { this.LoginDomain.Text = value; }
        }

        private void ServerLocationControl_Load(object sender, EventArgs e)
        {
        }
    }
}
