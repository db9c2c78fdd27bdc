/*
 * Keeps a newest-first list of version control actions and persists it to isolated storage. Log
 * inserts a row at the top with a timestamp, action label and icon key; SaveData writes every row
 * to a binary file, and LoadData reads them back in the same field order and appends them to the
 * list. Clear only empties the view, so the file changes on the next SaveData.
 */
using System;
using System.Windows.Forms;
using System.IO.IsolatedStorage;
using System.IO;
using Microsoft.TeamFoundation.VersionControl.Client;

namespace TeamEXPRO
{
    public partial class LogControl : System.Windows.Forms.UserControl
    {
        public LogControl()
        {
            InitializeComponent(); 
        }

        /// <summary>
        /// Isolated storage file shared by LoadData and SaveData.
        /// </summary>
        private const string LogFilename = "teamexpro.log";

        public enum LogAction
        {
            Get,
            CreatingFolder,
            CheckOut,
            CheckIn
        }

        public void Clear()
        {
            // Button2 makes No the default, so pressing Enter keeps the log.
            if (MessageBox.Show("Are you sure you want to clear the log?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                listView1.Items.Clear();
            }
        }

        public void LoadData()
        {
            IsolatedStorageFileStream stream;
            // Any failure to open, such as no saved log yet, returns silently and leaves the list
            // as it is.
            try
            {
                stream = new IsolatedStorageFileStream(LogFilename, FileMode.Open, FileAccess.Read);
            }
            catch (Exception)
            {
                return;
            }

            listView1.BeginUpdate();
            BinaryReader reader = new BinaryReader(stream);

            // Leading format number, written as 1 by SaveData.
            int version = reader.ReadInt32();

            int len = reader.ReadInt32();
            for (int i = 0; i < len; i++)
            {
                // Fields are read in the exact order SaveData writes them; ReadString expects the
                // length prefix that BinaryWriter.Write(string) emits.
                string imageKey = reader.ReadString();

                string date = reader.ReadString();

                string action = reader.ReadString();

                string text = reader.ReadString();

                ListViewItem listViewItem = listView1.Items.Add(date);
                listViewItem.SubItems.Add(action);
                listViewItem.SubItems.Add(text);
                listViewItem.ImageKey = imageKey;
            }
            reader.Close();
            stream.Close();
            // Index 0 is the newest entry, because Log inserts at the top.
            if (listView1.Items.Count > 0)
            {
                listView1.Items[0].Selected = true;
                listView1.Items[0].EnsureVisible();
            }
            listView1.EndUpdate();
        }

        public void SaveData()
        {
            // FileMode.Create replaces any existing file, so each save writes the whole list.
            IsolatedStorageFileStream stream = new IsolatedStorageFileStream(LogFilename, FileMode.Create, FileAccess.Write);
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(1);

            writer.Write(listView1.Items.Count);
            foreach (ListViewItem item in listView1.Items)
            {
                writer.Write(item.ImageKey);
                writer.Write(item.Text);
                // Columns 1 and 2 hold the action label and text that Log adds.
                writer.Write(item.SubItems[1].Text);
                writer.Write(item.SubItems[2].Text);
            }
            writer.Close();
            stream.Close();
        }

        public void Log(LogAction action, string text)
        {
            ListViewItem item = new ListViewItem(DateTime.Now.ToString());
            listView1.Items.Insert(0, item);
            switch (action)
            {
                case LogAction.Get:
                    item.SubItems.Add("Get");
                    // These keys match the names given to imageList1, so the icon resolves by key.
                    item.ImageKey = "logget16x16.ico";
                    break;
                case LogAction.CreatingFolder:
                    item.SubItems.Add("Create Folder");
                    item.ImageKey = "logcreatefolder16x16.ico";
                    break;
                case LogAction.CheckOut:
                    item.SubItems.Add("Check Out");
                    item.ImageKey = "logcheckout16x16.ico";
                    break;
                case LogAction.CheckIn:
                    item.SubItems.Add("Check In");
                    item.ImageKey = "logcheckin16x16.ico";
                    break;
                default:
                    return;
            }
            item.SubItems.Add(text);
            item.Selected = true;
            item.EnsureVisible();
        }
    }
}
