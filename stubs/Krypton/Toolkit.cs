// Stands in for the Krypton toolkit (ComponentFactory.Krypton.Toolkit): each Krypton control is the plain
// Windows Forms control that does its work. Palette and style settings are kept and otherwise ignored.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    public enum PaletteModeManager
    {
        ProfessionalSystem,
        Office2007Blue,
        Office2007Silver,
        Office2007Black
    }

    public enum PaletteBackStyle
    {
        ControlClient,
        ControlCustom1
    }

    public enum LabelStyle
    {
        NormalControl,
        BoldPanel,
        ItalicPanel,
        TitlePanel
    }

    public enum PaletteTrackBarSize
    {
        Small,
        Medium,
        Large
    }

    public class PaletteContent
    {
        public Color Color1 { get; set; }
    }

    public class PaletteState
    {
        public PaletteContent ShortText { get; } = new PaletteContent();
        public Padding Padding { get; set; }
    }

    /// <summary>
    /// Text and image of a control, shown by the control itself.
    /// </summary>
    public class ContentValues
    {
        private readonly Control _owner;
        private readonly Action<Image> _imageChanged;
        private Image _image;

        internal ContentValues(Control owner, Action<Image> imageChanged)
        {
            _owner = owner;
            _imageChanged = imageChanged;
        }

        public string Text
        {
            get { return _owner.Text; }
            set { _owner.Text = value; }
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                _imageChanged(value);
            }
        }
    }

    public class GroupBoxValues
    {
        private readonly Control _owner;

        internal GroupBoxValues(Control owner)
        {
            _owner = owner;
        }

        public string Heading
        {
            get { return _owner.Text; }
            set { _owner.Text = value; }
        }
    }

    public class KryptonManager : Component
    {
        public KryptonManager(IContainer container)
        {
            container.Add(this);
        }

        public PaletteModeManager GlobalPaletteMode { get; set; }
    }

    public class KryptonPanel : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>
    /// A label whose image is drawn before its text.
    /// </summary>
    public class KryptonLabel : Label
    {
        public KryptonLabel()
        {
            AutoSize = true;
            TextAlign = ContentAlignment.MiddleLeft;
            Values = new ContentValues(this, image =>
            {
                Padding = new Padding(image == null ? 0 : image.Width + 2, 0, 0, 0);
                Invalidate();
            });
        }

        public ContentValues Values { get; }

        public PaletteState StateCommon { get; } = new PaletteState();

        public LabelStyle LabelStyle { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Image image = Values.Image;
            if (image != null)
                e.Graphics.DrawImage(image, 0, (Height - image.Height) / 2, image.Width, image.Height);
        }
    }

    public class KryptonButton : Button
    {
        public KryptonButton()
        {
            TextImageRelation = TextImageRelation.ImageBeforeText;
            Values = new ContentValues(this, image => Image = image);
        }

        public ContentValues Values { get; }
    }

    /// <summary>
    /// A button that opens its context menu below itself when clicked.
    /// </summary>
    public class KryptonDropButton : KryptonButton
    {
        public KryptonContextMenu KryptonContextMenu { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            KryptonContextMenu?.Show(this, PointToScreen(new Point(0, Height)));
        }
    }

    public class KryptonCheckBox : CheckBox
    {
        public KryptonCheckBox()
        {
            AutoSize = true;
            Values = new ContentValues(this, image => Image = image);
        }

        public ContentValues Values { get; }
    }

    public class KryptonRadioButton : RadioButton
    {
        public KryptonRadioButton()
        {
            AutoSize = true;
            Values = new ContentValues(this, image => Image = image);
        }

        public ContentValues Values { get; }
    }

    public class KryptonTextBox : TextBox
    {
    }

    public class KryptonComboBox : ComboBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class KryptonListBox : ListBox
    {
    }

    public class KryptonNumericUpDown : NumericUpDown
    {
    }

    public class KryptonTrackBar : TrackBar
    {
        public KryptonTrackBar()
        {
            AutoSize = false;
        }

        public PaletteBackStyle BackStyle { get; set; }

        public bool DrawBackground { get; set; }

        public PaletteTrackBarSize TrackBarSize { get; set; }

        public bool VolumeControl { get; set; }
    }

    /// <summary>
    /// A group box whose contents go into its Panel, below the heading.
    /// </summary>
    public class KryptonGroupBox : GroupBox, ISupportInitialize
    {
        public KryptonGroupBox()
        {
            Controls.Add(Panel);
            Values = new GroupBoxValues(this);
        }

        public KryptonPanel Panel { get; } = new KryptonPanel { Dock = DockStyle.Fill };

        public GroupBoxValues Values { get; }

        public PaletteBackStyle GroupBackStyle { get; set; }

        /// <summary>
        /// Sizes the panel at once, even while layout is suspended, so that its children are
        /// anchored against the panel's real size.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Panel.Bounds = DisplayRectangle;
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>
    /// A button shown on a KryptonForm; clicking it raises Click.
    /// </summary>
    public class ButtonSpecAny : Component
    {
        public Image Image { get; set; }

        public string UniqueName { get; set; }

        public event EventHandler Click;

        public void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ButtonSpecAnyCollection : Collection<ButtonSpecAny>
    {
        private readonly KryptonForm _owner;

        internal ButtonSpecAnyCollection(KryptonForm owner)
        {
            _owner = owner;
        }

        public void AddRange(ButtonSpecAny[] specs)
        {
            foreach (ButtonSpecAny spec in specs)
                Add(spec);
        }

        /// <summary>
        /// Only insertion is handled, so a spec that is removed, replaced or cleared keeps its
        /// button on the form, whereas in Krypton the ButtonSpecs collection alone decides which
        /// buttons the form shows.
        /// </summary>
        protected override void InsertItem(int index, ButtonSpecAny item)
        {
            base.InsertItem(index, item);
            _owner.AddSpecButton(item);
        }
    }

    /// <summary>
    /// A form whose caption is its Text followed by TextExtra, and which shows each of its ButtonSpecs
    /// as a small button in the top right corner of the client area.
    /// </summary>
    public class KryptonForm : Form
    {
        private readonly List<Button> _specButtons = new List<Button>();
        private string _text = "";
        private string _textExtra = "";
        private bool _settingCaption;

        public KryptonForm()
        {
            ButtonSpecs = new ButtonSpecAnyCollection(this);
        }

        public ButtonSpecAnyCollection ButtonSpecs { get; }

        public override string Text
        {
            get { return _settingCaption ? base.Text : _text; }
            set
            {
                _text = value ?? "";
                UpdateCaption();
            }
        }

        public string TextExtra
        {
            get { return _textExtra; }
            set
            {
                _textExtra = value ?? "";
                UpdateCaption();
            }
        }

        private string Caption
        {
            get { return _textExtra.Length == 0 ? _text : _text + " - " + _textExtra; }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Caption = Caption;
                return cp;
            }
        }

        private void UpdateCaption()
        {
            _settingCaption = true;
            try
            {
                base.Text = Caption;
            }
            finally
            {
                _settingCaption = false;
            }
        }

        internal void AddSpecButton(ButtonSpecAny spec)
        {
            // The image is copied here once, so setting spec.Image later leaves the button
            // unchanged, unlike Krypton, which redraws a ButtonSpec when its image changes.
            var button = new Button { Size = new Size(22, 22), Image = spec.Image, TabStop = false };
            button.Click += (sender, e) => spec.PerformClick();
            _specButtons.Add(button);
            Controls.Add(button);
            button.BringToFront();
            PerformLayout();
        }

        /// <summary>
        /// Buttons are placed right to left at y 2 in the client area, each 2 pixels left of the
        /// one before. With a client width of 284, 22-pixel buttons sit at x 260 and 236. Krypton
        /// draws ButtonSpecs in the caption bar instead, so here they can cover controls in that
        /// corner.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int x = ClientSize.Width;
            foreach (Button button in _specButtons)
            {
                x -= button.Width + 2;
                button.Location = new Point(x, 2);
            }
        }
    }

    public class KryptonCommand : Component
    {
        public string Text { get; set; }

        public event EventHandler Execute;

        public void PerformExecute()
        {
            Execute?.Invoke(this, EventArgs.Empty);
        }
    }

    public abstract class KryptonContextMenuItemBase : Component
    {
        public bool Visible { get; set; } = true;

        internal abstract void AddTo(ToolStripItemCollection items);
    }

    /// <summary>
    /// A heading line of a context menu, shown in bold and not clickable.
    /// </summary>
    public class KryptonContextMenuHeading : KryptonContextMenuItemBase
    {
        public string Text { get; set; }

        public string ExtraText { get; set; }

        internal override void AddTo(ToolStripItemCollection items)
        {
            var label = new ToolStripLabel(string.IsNullOrEmpty(ExtraText) ? Text : Text + " " + ExtraText);
            label.Font = new Font(label.Font, FontStyle.Bold);
            items.Add(label);
        }
    }

    /// <summary>
    /// A group of items inside a context menu.
    /// </summary>
    public class KryptonContextMenuItems : KryptonContextMenuItemBase
    {
        public List<KryptonContextMenuItemBase> Items { get; } = new List<KryptonContextMenuItemBase>();

        internal override void AddTo(ToolStripItemCollection items)
        {
            foreach (KryptonContextMenuItemBase item in Items)
                if (item.Visible)
                    item.AddTo(items);
        }
    }

    /// <summary>
    /// A clickable menu item; a click raises Click and then runs its command's Execute.
    /// </summary>
    public class KryptonContextMenuItem : KryptonContextMenuItemBase
    {
        public string Text { get; set; }

        public Image Image { get; set; }

        public KryptonCommand KryptonCommand { get; set; }

        public event EventHandler Click;

        public void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            KryptonCommand?.PerformExecute();
        }

        internal override void AddTo(ToolStripItemCollection items)
        {
            var item = new ToolStripMenuItem(Text, Image);
            item.Click += (sender, e) => PerformClick();
            items.Add(item);
        }
    }

    /// <summary>
    /// A context menu built, each time it is shown, as a ContextMenuStrip of its visible items.
    /// </summary>
    public class KryptonContextMenu : Component
    {
        public List<KryptonContextMenuItemBase> Items { get; } = new List<KryptonContextMenuItemBase>();

        /// <summary>
        /// The strip built by the last Show; its items' PerformClick runs them as a click does.
        /// </summary>
        public ContextMenuStrip ContextMenuStrip { get; private set; }

        /// <summary>
        /// Always returns true, even when no item is visible, whereas Krypton's Show reports
        /// whether the menu was actually displayed.
        /// </summary>
        public bool Show(object caller, Point screenPt)
        {
            ContextMenuStrip?.Dispose();
            ContextMenuStrip = new ContextMenuStrip();
            foreach (KryptonContextMenuItemBase item in Items)
                if (item.Visible)
                    item.AddTo(ContextMenuStrip.Items);
            ContextMenuStrip.Show(screenPt);
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ContextMenuStrip?.Dispose();
            base.Dispose(disposing);
        }
    }
}
