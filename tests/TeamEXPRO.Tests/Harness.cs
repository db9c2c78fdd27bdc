using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The tests share environment variables, settings and the stand-in store: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TeamEXPRO.Tests
{
    /// <summary>
    /// Points every user-data folder (Servers.dat, settings, isolated storage) and the stand-in
    /// store at folders under one temporary root, before the program first looks at them.
    /// </summary>
    public static class Env
    {
        public const string CollectionUri = "http://localhost:8080/tfs/DefaultCollection";
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "teamexpro-tests-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        private static int _count;

        static Env()
        {
            foreach (var name in new[] { "HOME", "XDG_CONFIG_HOME", "XDG_DATA_HOME" })
                Environment.SetEnvironmentVariable(name, NewDir(name));
            // A registered-program opener that only notes what it was asked to open.
            var bin = NewDir("bin");
            Ui.Script("echo \"$1\" >> \"" + Ui.OpenedLog + "\"", Path.Combine(bin, "xdg-open"));
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            AppDomain.CurrentDomain.DomainUnload += (s, e) => { try { Directory.Delete(Root, true); } catch (Exception) { } };
        }

        public static string NewDir(string name)
        {
            var dir = Path.Combine(Root, name + "-" + ++_count);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>A fresh copy of the stand-in's sample store, made the current one.</summary>
        public static string NewStore()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "TeamFoundation", "SampleStore")))
                dir = dir.Parent;
            var source = Path.Combine(dir.FullName, "stubs", "TeamFoundation", "SampleStore");
            var store = NewDir("store");
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var target = store + file.Substring(source.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            Environment.SetEnvironmentVariable("TFS_STANDIN_HOME", store);
            return store;
        }
    }

    /// <summary>
    /// Answers modal dialogs as a user would: each dialog that opens takes the next answer; one
    /// that opens with no answer left is noted and cancelled, so no test hangs on it.
    /// </summary>
    public static class Modal
    {
        private static readonly Queue<Action<Form>> Answers = new Queue<Action<Form>>();
        private static readonly HashSet<Form> Seen = new HashSet<Form>();
        public static readonly List<string> Unexpected = new List<string>();
        private static Exception _error;
        private static bool _hooked;

        public static void Next(Action<Form> answer)
        {
            Answers.Enqueue(answer);
            if (!_hooked)
                Application.Idle += OnIdle;
            _hooked = true;
        }

        /// <summary>The next dialog: set its controls, then press the named button.</summary>
        public static void Press(string button, Action<Form> set = null)
        {
            Next(f =>
            {
                if (set != null) set(f);
                Find<Button>(f, button).PerformClick();
            });
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return parent.Controls.Find(name, true).OfType<T>().First();
        }

        /// <summary>The next dialog (a message box) is answered with the given button.</summary>
        public static void Reply(DialogResult result)
        {
            Next(f => f.DialogResult = result);
        }

        /// <summary>The text a message box shows.</summary>
        public static string Text(Form f)
        {
            var field = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            return field == null ? f.Text : f.Text + ": " + field.GetValue(f);
        }

        private static void OnIdle(object sender, EventArgs e)
        {
            var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            if (form == null || !Seen.Add(form))
                return;
            if (Answers.Count == 0)
            {
                Unexpected.Add(Text(form));
                form.DialogResult = DialogResult.Cancel;
                return;
            }
            try
            {
                Answers.Dequeue()(form);
            }
            catch (Exception ex)
            {
                _error = _error ?? ex;
                form.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>Fails when an answer went wrong, was not used, or a dialog came unasked.</summary>
        public static void Verify()
        {
            var error = _error;
            var left = Answers.Count;
            var unexpected = string.Join(" / ", Unexpected);
            Answers.Clear();
            Unexpected.Clear();
            Seen.Clear();
            _error = null;
            if (error != null) throw new Exception("A dialog answer failed", error);
            Assert.True(left == 0, left + " expected dialog(s) did not open");
            Assert.True(unexpected.Length == 0, "Unexpected dialog: " + unexpected);
        }
    }

    /// <summary>Each test starts with fresh settings and checks that its dialogs went as planned.</summary>
    public abstract class TestBase : IDisposable
    {
        protected TestBase()
        {
            Assert.NotNull(Env.Root);
            Properties.Settings.Default.Reset();
            File.Delete(SourceControlServers.GetServersFileName());
        }

        public virtual void Dispose()
        {
            Modal.Verify();
        }
    }

    /// <summary>
    /// A copy of the sample store with a connected server and a workspace mapping $/Demo (or the
    /// given server folder) to a new local folder, opened the way Connect Workspace opens it.
    /// </summary>
    public class World
    {
        public readonly LogControl Log = new LogControl();
        public readonly TfsSourceControlServer Server;
        public readonly string Local;
        public readonly string Store;

        public World(string serverFolder = "$/Demo")
        {
            Store = Env.NewStore();
            Local = Env.NewDir("ws");
            Server = Ui.NewServer(Log);
            Assert.True(Server.Connect(), Server.LastError);
            Assert.True(Workspace.CreateWorkspace("TestWs", serverFolder, Local));
            Assert.True(Workspace.OpenDefaultWorkspace());
        }

        public SourceControlWorkspace Workspace
        {
            get { return Server.GetWorkspace(); }
        }

        /// <summary>The item at a server path, as the tree and the file list get it.</summary>
        public SourceControlItem Item(string serverPath)
        {
            var parent = serverPath.Substring(0, serverPath.LastIndexOf('/'));
            var set = new TfsSourceControlItemSet(Server, Workspace, parent, SourceControlItemSet.RecurseMode.OneLevel, Log);
            return set.First(i => i.FullServerPath == serverPath);
        }

        /// <summary>The pending changes, as the Pending Changes node lists them.</summary>
        public List<SourceControlItem> Pending()
        {
            return Workspace.GetItemSetForPendingChanges(Workspace.GetPendingChanges()).ToList();
        }

        public string LocalPath(string serverPath)
        {
            return Path.Combine(Local, serverPath.Substring("$/Demo/".Length).Replace('/', Path.DirectorySeparatorChar));
        }

        /// <summary>The log's rows, newest first, as "action: text".</summary>
        public List<string> LogRows(LogControl log = null)
        {
            return Modal.Find<ListView>(log ?? Log, "listView1").Items.Cast<ListViewItem>()
                .Select(row => row.SubItems[1].Text + ": " + row.SubItems[2].Text).ToList();
        }

        /// <summary>Gets the whole mapped folder, as Get Latest on it does.</summary>
        public void GetAll()
        {
            new TfsSourceControlItemSet(Server, Workspace, "$/Demo", SourceControlItemSet.RecurseMode.OneLevel, Log)[0].GetLatest(true, null, true);
        }

        /// <summary>A file's content as the store holds it at a changeset.</summary>
        public string Content(int changeSet, string serverPath)
        {
            return File.ReadAllText(Path.Combine(Store, "localhost_8080", "DefaultCollection", "content", changeSet.ToString(), serverPath.Substring(2)));
        }

        public NodeContextMenuStrip Menu(params SourceControlItem[] items)
        {
            return new NodeContextMenuStrip { ItemNodeList = items.ToList() };
        }
    }
}
