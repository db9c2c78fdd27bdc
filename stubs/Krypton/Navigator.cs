// Stands in for the Krypton toolkit (ComponentFactory.Krypton.Navigator): the navigator is a plain
// TabControl showing one tab for each visible KryptonPage; style settings are kept and otherwise ignored.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Navigator
{
    public enum NavigatorMode
    {
        BarTabGroup,
        BarRibbonTabGroup
    }

    public enum ButtonDisplayLogic
    {
        None,
        Context,
        NextPrevious,
        ContextNextPrevious
    }

    public enum ButtonDisplay
    {
        Hide,
        ShowDisabled,
        ShowEnabled,
        Logic
    }

    /// <summary>
    /// Settings of the navigator's own buttons; the tabs show no such buttons.
    /// </summary>
    public class NavigatorButton
    {
        public ButtonDisplayLogic ButtonDisplayLogic { get; set; }
        public ButtonDisplay CloseButtonDisplay { get; set; }
    }

    public class KryptonPageCollection : Collection<KryptonPage>
    {
        private readonly KryptonNavigator _owner;

        internal KryptonPageCollection(KryptonNavigator owner)
        {
            _owner = owner;
        }

        public void AddRange(KryptonPage[] pages)
        {
            foreach (KryptonPage page in pages)
                Add(page);
        }

        protected override void InsertItem(int index, KryptonPage item)
        {
            base.InsertItem(index, item);
            _owner.UpdateTabs();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            _owner.UpdateTabs();
        }

        protected override void SetItem(int index, KryptonPage item)
        {
            base.SetItem(index, item);
            _owner.UpdateTabs();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _owner.UpdateTabs();
        }
    }

    public class KryptonNavigator : TabControl, ISupportInitialize
    {
        private readonly ImageList _images = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };

        public KryptonNavigator()
        {
            Pages = new KryptonPageCollection(this);
            Button = new NavigatorButton();
            ImageList = _images;
        }

        public KryptonPageCollection Pages { get; }

        public NavigatorButton Button { get; }

        public NavigatorMode NavigatorMode { get; set; }

        /// <summary>
        /// Rebuilds the tabs from the pages, in their order, leaving out the pages made invisible.
        /// </summary>
        internal void UpdateTabs()
        {
            TabPage selected = SelectedTab;
            SuspendLayout();
            TabPages.Clear();
            _images.Images.Clear();
            foreach (KryptonPage page in Pages)
            {
                page.Navigator = this;
                if (!page.LastVisibleSet)
                    continue;
                page.Tab.ImageIndex = -1;
                if (page.ImageSmall != null)
                {
                    _images.Images.Add(page.ImageSmall);
                    page.Tab.ImageIndex = _images.Images.Count - 1;
                }
                TabPages.Add(page.Tab);
            }
            if (selected != null && TabPages.Contains(selected))
                SelectedTab = selected;
            ResumeLayout();
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Tabs of hidden pages are not among the TabPages, so they are disposed here.
                foreach (KryptonPage page in Pages)
                    page.Tab.Dispose();
                _images.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A page of a navigator: a panel on its tab. Setting Visible to false takes its tab away.
    /// </summary>
    public class KryptonPage : Panel, ISupportInitialize
    {
        private bool _lastVisibleSet = true;
        private Image _imageSmall;
        internal readonly TabPage Tab = new TabPage();
        internal KryptonNavigator Navigator;

        /// <summary>
        /// The page keeps the size the designer gave it, against which its children are anchored,
        /// until its tab is sized; from then on it fills the tab.
        /// </summary>
        public KryptonPage()
        {
            Tab.Controls.Add(this);
            Tab.Resize += (sender, e) => Size = Tab.ClientSize;
        }

        public Size AutoHiddenSlideSize { get; set; }

        public int Flags { get; set; }

        public string ToolTipTitle { get; set; }

        public string UniqueName { get; set; }

        public Image ImageSmall
        {
            get { return _imageSmall; }
            set
            {
                _imageSmall = value;
                Navigator?.UpdateTabs();
            }
        }

        /// <summary>
        /// The value Visible was last set to, which decides whether the page has a tab.
        /// </summary>
        public bool LastVisibleSet
        {
            get { return _lastVisibleSet; }
            set
            {
                _lastVisibleSet = value;
                Navigator?.UpdateTabs();
            }
        }

        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            LastVisibleSet = value;
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Tab.Text = Text;
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
