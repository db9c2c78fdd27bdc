/*
 * Shows the name of the compare program stored in Settings.Default.CompareName and lets the user
 * change it through ConfigureMergeProgramForm. The label is read again from the setting when that
 * dialog closes with OK, when UpdateControl is called, and when a child control is added. Until
 * one of these runs, the label shows its designer text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TeamEXPRO.Properties;

namespace TeamEXPRO.Controls
{
    public class CompareProviderControl : UserControl
    {
        private IContainer components;
        private KryptonButton ButtonChangeCompare;
        private KryptonLabel kryptonLabel1;
        private KryptonLabel CurrentCompareProgram;
        private KryptonButton ButtonSearch;

        public CompareProviderControl()
        {
            InitializeComponent();
        }

        private void ButtonChangeCompareClick(object sender, EventArgs e)
        {
            ConfigureMergeProgramForm dialog = new ConfigureMergeProgramForm();
            // Only OK reads the setting again; Cancel leaves the label as it was. The dialog is
            // disposed in both cases.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                CurrentCompareProgram.Text = Settings.Default.CompareName;
            }
            dialog.Dispose();
        }

        /// <summary>
        /// Lets a parent form update the label after the compare setting was changed somewhere
        /// else.
        /// </summary>
        public void UpdateControl()
        {
            CurrentCompareProgram.Text = Settings.Default.CompareName;
        }

        private void CompareProviderControlControlAdded(object sender, ControlEventArgs e)
        {
            CurrentCompareProgram.Text = Settings.Default.CompareName;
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
            ButtonChangeCompare = new KryptonButton();
            kryptonLabel1 = new KryptonLabel();
            CurrentCompareProgram = new KryptonLabel();
            ButtonSearch = new KryptonButton();
            SuspendLayout();
            // 
            // ButtonChangeCompare
            // 
            ButtonChangeCompare.Location = new Point(4, 29);
            ButtonChangeCompare.Name = "ButtonChangeCompare";
            ButtonChangeCompare.Size = new Size(90, 25);
            ButtonChangeCompare.TabIndex = 4;
            ButtonChangeCompare.Values.Text = "C&hange...";
            ButtonChangeCompare.Click += new EventHandler(ButtonChangeCompareClick);
            // 
            // kryptonLabel1
            // 
            kryptonLabel1.Location = new Point(3, 3);
            kryptonLabel1.Name = "kryptonLabel1";
            kryptonLabel1.Size = new Size(103, 20);
            kryptonLabel1.TabIndex = 3;
            kryptonLabel1.Values.Text = "Current Provider:";
            // 
            // CurrentCompareProgram
            // 
            CurrentCompareProgram.LabelStyle = LabelStyle.ItalicPanel;
            CurrentCompareProgram.Location = new Point(100, 0);
            CurrentCompareProgram.Name = "CurrentCompareProgram";
            CurrentCompareProgram.Size = new Size(90, 26);
            CurrentCompareProgram.TabIndex = 2;
            CurrentCompareProgram.Values.Text = "Araxis Merge";
            // 
            // ButtonSearch
            // 
            ButtonSearch.Location = new Point(100, 29);
            ButtonSearch.Name = "ButtonSearch";
            ButtonSearch.Size = new Size(90, 25);
            ButtonSearch.TabIndex = 4;
            ButtonSearch.Values.Text = "S&earch";
            ButtonSearch.Visible = false;
            ButtonSearch.Click += new EventHandler(ButtonChangeCompareClick);
            // 
            // CompareProviderControl
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.Transparent;
            Controls.Add(ButtonSearch);
            Controls.Add(ButtonChangeCompare);
            Controls.Add(kryptonLabel1);
            Controls.Add(CurrentCompareProgram);
            DoubleBuffered = true;
            Name = "CompareProviderControl";
            Size = new Size(247, 58);
            ControlAdded += new ControlEventHandler(CompareProviderControlControlAdded);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
