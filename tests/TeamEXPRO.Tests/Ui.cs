/*
 * Helpers for tests that act on the Windows Forms screen. Some build a TFS server entry, save the
 * server list, host controls in their own forms and pump the message queue. Others walk and pick
 * tree nodes by backslash path, read private fields, call protected event methods through
 * reflection, and click menu items by name. Script writes shell scripts that an opener can run,
 * and Opened reads back, one line per call, the files that were logged; the static _opened counter
 * is the only state shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TeamEXPRO.Tests
{
    /// <summary>Small steps a user takes on the screen, and what the tests read back from it.</summary>
    public static class Ui
    {
        public static string OpenedLog { get { return Path.Combine(Env.Root, "opened.log"); } }
        /// <summary>
        /// Count of opened.log lines already returned by Opened; it is static, so it carries over
        /// between tests in the same process.
        /// </summary>
        private static int _opened;

        public static TfsSourceControlServer NewServer(LogControl log)
        {
            return new TfsSourceControlServer(log) { Name = "DefaultCollection", Uri = new Uri(Env.CollectionUri) };
        }

        public static void SaveServers(params SourceControlServer[] servers)
        {
            var list = new SourceControlServers(null);
            list.AddRange(servers);
            // Started calls this before creating MainForm, so the servers are on file when the
            // window starts.
            list.Serialize(SourceControlServers.GetServersFileName());
        }

        /// <summary>Shows the control in a form of its own.</summary>
        public static Form Host(Control control)
        {
            var form = new Form { Width = 800, Height = 600 };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Settle();
            return form;
        }

        public static void Settle()
        {
            // Five rounds of DoEvents let queued messages such as layout, painting and posted
            // callbacks run; work on other threads is not waited for.
            for (var i = 0; i < 5; i++)
                Application.DoEvents();
        }

        /// <summary>A tree of the world's server, connected as Connect Workspace does.</summary>
        public static FolderControl Connected(World w)
        {
            var folders = new FolderControl { LoggingControl = w.Log };
            Host(folders);
            folders.Connect(true, NewServer(w.Log));
            folders.Connect();
            Settle();
            return folders;
        }

        /// <summary>The main window with the world's server saved, connected as Connect Workspace does.</summary>
        public static MainForm Started(World w)
        {
            SaveServers(NewServer(w.Log));
            Properties.Settings.Default.WelcomeDialogAtStartup = false;
            var main = new MainForm();
            main.Show();
            Settle();
            Modal.Find<FolderControl>(main, "FolderControl").Connect();
            return main;
        }

        /// <summary>Right-clicks a tree node: selects it and hands its item to the tree's menu.</summary>
        public static NodeContextMenuStrip TreeMenu(FolderControl folders, string path)
        {
            var node = Node(folders, path);
            // Setting SelectedNode stands in for the selection a right-click makes; the menu is
            // never opened, so its ItemNodeList is filled by hand instead.
            Modal.Find<TreeView>(folders, "treeView1").SelectedNode = node;
            var menu = Field<NodeContextMenuStrip>(folders, "nodeContextMenuStrip1");
            menu.ItemNodeList = new List<SourceControlItem> { (SourceControlItem)node.Tag };
            return menu;
        }

        public static List<string> TreePaths(FolderControl folders)
        {
            var paths = new List<string>();
            Action<TreeNodeCollection> walk = null;
            walk = nodes =>
            {
                foreach (TreeNode node in nodes)
                {
                    // FullPath joins node texts with the tree's separator, so with a backslash
                    // separator these strings can be passed back to Node.
                    paths.Add(node.FullPath);
                    walk(node.Nodes);
                }
            };
            walk(Modal.Find<TreeView>(folders, "treeView1").Nodes);
            return paths;
        }

        public static TreeNode Node(FolderControl folders, string path)
        {
            TreeNode node = null;
            // A path such as "$\Project\Folder" is matched one segment at a time against the
            // children of the node found so far; Single throws if a segment is missing or two
            // siblings share the text.
            foreach (var name in path.Split('\\'))
                node = (node == null ? Modal.Find<TreeView>(folders, "treeView1").Nodes : node.Nodes).Cast<TreeNode>().Single(n => n.Text == name);
            return node;
        }

        public static T Field<T>(object owner, string name)
        {
            // GetField returns null for an unknown name, so a wrong name fails here with a
            // NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Raises a control's event as the user's mouse would.</summary>
        public static void Raise(Control control, string onEvent, EventArgs e)
        {
            // The method is found by name and by the runtime type of e, for example OnMouseDown
            // with MouseEventArgs, so the control's handlers run without real input.
            control.GetType().GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        public static string[] Column(ListView list, int column)
        {
            // An item with fewer sub-items than column makes this throw.
            return list.Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();
        }

        public static void Click(ToolStrip menu, string name)
        {
            Func<ToolStripItemCollection, ToolStripItem> find = null;
            // This is a depth-first search in menu order: an item matching name wins, otherwise
            // its drop-down is searched. If nothing matches, null reaches PerformClick and throws.
            find = items => items.Cast<ToolStripItem>().Select(i => i.Name == name ? i
                : i is ToolStripDropDownItem ? find(((ToolStripDropDownItem)i).DropDownItems) : null).FirstOrDefault(i => i != null);
            find(menu.Items).PerformClick();
        }

        /// <summary>An executable shell script.</summary>
        public static string Script(string body, string path = null)
        {
            path = path ?? Path.Combine(Env.NewDir("script"), "run.sh");
            File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
            // This waits for chmod to exit so the script is executable before its path is
            // returned; it needs a Unix-like system.
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
            return path;
        }

        /// <summary>The next file handed to the registered-program opener, or null.</summary>
        public static string Opened()
        {
            // The loop polls up to 30 times at 100 ms, about three seconds, and pumps messages
            // between tries. It rereads the whole log, returns the line at index _opened and then
            // advances the counter, so each line is returned once.
            for (var i = 0; i < 30; i++)
            {
                var lines = File.Exists(OpenedLog) ? File.ReadAllLines(OpenedLog) : new string[0];
                if (lines.Length > _opened)
                    return lines[_opened++];
                Thread.Sleep(100);
                Application.DoEvents();
            }
            return null;
        }
    }
}
