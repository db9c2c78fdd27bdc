/*
 * A fixed, non-interactive legend strip on a slate-gray background. It pairs file and folder
 * status icons with white captions. Icon-only labels sit just left of a captioned label and share
 * its text, and the "Legend" title is anchored top-right so it stays at the right edge when the
 * strip is resized.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TeamEXPRO.Properties;

namespace TeamEXPRO
{
    public class LegendControl : UserControl
    {
        private IContainer components;
        private KryptonLabel kryptonLabel1;
        private KryptonLabel kryptonLabel2;
        private KryptonLabel kryptonLabel3;
        private KryptonLabel kryptonLabel4;
        private KryptonLabel kryptonLabel5;
        private KryptonLabel kryptonLabel6;
        private KryptonLabel kryptonLabel7;
        private KryptonLabel kryptonLabel8;
        private KryptonLabel kryptonLabel9;
        private KryptonLabel kryptonLabel10;

        public LegendControl()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            kryptonLabel1 = new KryptonLabel();
            kryptonLabel2 = new KryptonLabel();
            kryptonLabel3 = new KryptonLabel();
            kryptonLabel4 = new KryptonLabel();
            kryptonLabel5 = new KryptonLabel();
            kryptonLabel6 = new KryptonLabel();
            kryptonLabel7 = new KryptonLabel();
            kryptonLabel8 = new KryptonLabel();
            kryptonLabel9 = new KryptonLabel();
            kryptonLabel10 = new KryptonLabel();
            SuspendLayout();
            // 
            // kryptonLabel1
            // 
            kryptonLabel1.Location = new Point(3, 3);
            kryptonLabel1.Name = "kryptonLabel1";
            kryptonLabel1.Size = new Size(22, 18);
            kryptonLabel1.StateCommon.ShortText.Color1 = Color.White;
            kryptonLabel1.TabIndex = 0;
            kryptonLabel1.Values.Image = Resources.file16x16;
            kryptonLabel1.Values.Text = "";
            // 
            // kryptonLabel2
            // 
            kryptonLabel2.Location = new Point(118, 2);
            kryptonLabel2.Name = "kryptonLabel2";
            kryptonLabel2.Size = new Size(98, 20);
            kryptonLabel2.StateCommon.ShortText.Color1 = Color.White;
            kryptonLabel2.TabIndex = 0;
            kryptonLabel2.Values.Image = Resources.filecheckedout16x16;
            kryptonLabel2.Values.Text = "Checked Out";
            // 
            // kryptonLabel3
            // 
            kryptonLabel3.Location = new Point(345, 3);
            kryptonLabel3.Name = "kryptonLabel3";
            kryptonLabel3.Size = new Size(78, 20);
            kryptonLabel3.StateCommon.ShortText.Color1 = Color.White;
            kryptonLabel3.TabIndex = 0;
            kryptonLabel3.Values.Image = Resources.createnewfolder16x16;
            kryptonLabel3.Values.Text = "Imported";
            // 
            // kryptonLabel4
            // 
            kryptonLabel4.Location = new Point(430, 4);
            kryptonLabel4.Name = "kryptonLabel4";
            kryptonLabel4.Size = new Size(22, 18);
            kryptonLabel4.StateCommon.ShortText.Color1 = Color.White;
            kryptonLabel4.TabIndex = 0;
            kryptonLabel4.Values.Image = Resources.filemissing16x16;
            kryptonLabel4.Values.Text = "";
            // 
            // kryptonLabel5
            // 
            kryptonLabel5.Location = new Point(575, 3);
            kryptonLabel5.Name = "kryptonLabel5";
            kryptonLabel5.Size = new Size(120, 20);
            kryptonLabel5.StateCommon.ShortText.Color1 = Color.White;
            kryptonLabel5.TabIndex = 0;
            kryptonLabel5.Values.Image = Resources.notlatestfile16x16;
            kryptonLabel5.Values.Text = "Newer On Server";
            // 
            // kryptonLabel6
            // 
            kryptonLabel6.Location = new Point(25, 2);
            kryptonLabel6.Name = "kryptonLabel6";
            kryptonLabel6.Size = new Size(88, 20);
            kryptonLabel6.StateCommon.ShortText.Color1 = Color.White;
            kryptonLabel6.TabIndex = 0;
            kryptonLabel6.Values.Image = Resources.sccclosedfolder16x16;
            kryptonLabel6.Values.Text = "Checked In";
            // 
            // kryptonLabel7
            // 
            kryptonLabel7.Location = new Point(450, 3);
            kryptonLabel7.Name = "kryptonLabel7";
            kryptonLabel7.Size = new Size(119, 20);
            kryptonLabel7.StateCommon.ShortText.Color1 = Color.White;
            kryptonLabel7.TabIndex = 0;
            kryptonLabel7.Values.Image = Resources.foldermissing16x16;
            kryptonLabel7.Values.Text = "Folder On Server";
            // 
            // kryptonLabel8
            // 
            kryptonLabel8.Location = new Point(324, 3);
            kryptonLabel8.Name = "kryptonLabel8";
            kryptonLabel8.Size = new Size(22, 18);
            kryptonLabel8.StateCommon.ShortText.Color1 = Color.White;
            kryptonLabel8.TabIndex = 0;
            kryptonLabel8.Values.Image = Resources.fileimport16x16;
            kryptonLabel8.Values.Text = "";
            // 
            // kryptonLabel9
            // 
            kryptonLabel9.Location = new Point(220, 2);
            kryptonLabel9.Name = "kryptonLabel9";
            kryptonLabel9.Size = new Size(101, 20);
            kryptonLabel9.StateCommon.ShortText.Color1 = Color.White;
            kryptonLabel9.TabIndex = 0;
            kryptonLabel9.Values.Image = Resources.filecheckedoutmodified16x16;
            kryptonLabel9.Values.Text = "and Modified";
            // 
            // kryptonLabel10
            // 
            kryptonLabel10.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            kryptonLabel10.Location = new Point(730, 3);
            kryptonLabel10.Name = "kryptonLabel10";
            kryptonLabel10.Size = new Size(51, 20);
            kryptonLabel10.TabIndex = 1;
            kryptonLabel10.Values.Text = "Legend";
            // 
            // LegendControl
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.LightSlateGray;
            Controls.Add(kryptonLabel10);
            Controls.Add(kryptonLabel7);
            Controls.Add(kryptonLabel6);
            Controls.Add(kryptonLabel5);
            Controls.Add(kryptonLabel4);
            Controls.Add(kryptonLabel3);
            Controls.Add(kryptonLabel9);
            Controls.Add(kryptonLabel2);
            Controls.Add(kryptonLabel8);
            Controls.Add(kryptonLabel1);
            Name = "LegendControl";
            Size = new Size(784, 25);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
