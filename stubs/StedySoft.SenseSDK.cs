// Stand-in for StedySoft.SenseSDK, the handheld's list UI toolkit, on plain Windows Forms
// controls: a list that shows one level of items under another and opens an item's children in
// its place. No touch scrolling, animation or theming.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.Drawing.Imaging;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;

namespace StedySoft.SenseSDK
{
    public class SenseListControl : Control
    {
        public interface ISenseListItem
        {
            Rectangle ClientRectangle { get; set; }
            int Height { get; set; }
            bool Visible { get; set; }
            void OnRender(Graphics g);
            event RequestActionHandler RequestAction;
            event RequestParentHandler RequestParent;
        }

        public delegate void RequestActionHandler(object sender, RequestActionEventArgs e);
        public delegate SenseListControl RequestParentHandler();
        public delegate void BeforeShowItemChildrenHandler(ISenseListItem Sender, ref bool Cancel);
        public delegate void ItemChildrenHandler(ISenseListItem Sender);

        public class RequestActionEventArgs : EventArgs
        {
            public RequestActionEventArgs(string action)
            {
                Action = action;
            }

            public string Action { get; private set; }
        }

        public event BeforeShowItemChildrenHandler OnBeforeShowItemChildren;
        public event ItemChildrenHandler OnShowItemChildren;
        public event ItemChildrenHandler OnHideItemChildren;

        public ISenseListItem FocusedItem { get; set; }
        /// <summary>
        /// From here to Velocity the touch-scrolling settings are only stored in this stub and
        /// nothing reads them, so they change nothing on screen, unlike the handheld toolkit, whose
        /// list scrolls by touch.
        /// </summary>
        public bool IsSecondaryScrollType { get; set; }
        public int MinimumMovement { get; set; }
        public bool ShowScrollIndicator { get; set; }
        public float Springback { get; set; }
        public int ThreadSleep { get; set; }
        public int TopIndex { get; set; }
        public float Velocity { get; set; }

        private readonly List<ISenseListItem> _items = new List<ISenseListItem>();
        private readonly Stack<SensePanelMoreItem> _opened = new Stack<SensePanelMoreItem>();
        private readonly Dictionary<ISenseListItem, Control> _hosts = new Dictionary<ISenseListItem, Control>();
        private readonly Panel _panel = new Panel();
        private List<ISenseListItem> _shown = new List<ISenseListItem>();

        public SenseListControl()
        {
            _panel.Dock = DockStyle.Fill;
            _panel.AutoScroll = true;
            Controls.Add(_panel);
        }

        public void AddItem(ISenseListItem item)
        {
            _items.Add(item);
            if (_opened.Count == 0)
                _show(_items);
        }

        public void Clear()
        {
            _items.Clear();
            _opened.Clear();
            _show(_items);
        }

        /// <summary>
        /// Goes back one level; at the top level there is nothing to go back to.
        /// </summary>
        public void ShowParent()
        {
            if (_opened.Count == 0)
                return;

            SensePanelMoreItem item = _opened.Pop();
            _show(_opened.Count == 0 ? _items : _opened.Peek().Children);
            if (OnHideItemChildren != null)
                OnHideItemChildren(item);
        }

        internal void ShowChildren(SensePanelMoreItem item)
        {
            bool cancel = false;
            if (OnBeforeShowItemChildren != null)
                OnBeforeShowItemChildren(item, ref cancel);
            if (cancel)
                return;

            _opened.Push(item);
            _show(item.Children);
            if (OnShowItemChildren != null)
                OnShowItemChildren(item);
        }

        private void _show(List<ISenseListItem> items)
        {
            _shown = items;
            _panel.SuspendLayout();
            _panel.Controls.Clear();
            _panel.AutoScrollPosition = Point.Empty;
            foreach (ISenseListItem item in items)
            {
                Control control = _controlOf(item);
                control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                _panel.Controls.Add(control);
            }
            _layout();
            _panel.ResumeLayout();
        }

        /// <summary>
        /// Stacks the shown items one under another, each as tall as its Height, across the list.
        /// </summary>
        private void _layout()
        {
            int top = _panel.AutoScrollPosition.Y;
            foreach (ISenseListItem item in _shown)
            {
                _controlOf(item).SetBounds(0, top, _panel.ClientSize.Width, item.Height);
                if (item.Visible)
                    top += item.Height;
            }
        }

        private Control _controlOf(ISenseListItem item)
        {
            SensePanelItemBase own = item as SensePanelItemBase;
            if (own != null)
            {
                own.List = this;
                return own.Control;
            }

            Control host;
            if (!_hosts.TryGetValue(item, out host))
            {
                host = new ItemHost(item, this);
                _hosts.Add(item, host);
            }
            return host;
        }

        internal void Redraw()
        {
            _panel.Invalidate(true);
        }

        private SenseListControl _parent()
        {
            return this;
        }

        /// <summary>
        /// Shows an item of another class: the item draws itself into this control, which is
        /// drawn again whenever the item asks for it.
        /// </summary>
        private class ItemHost : Control
        {
            private readonly ISenseListItem _item;
            private readonly SenseListControl _list;

            public ItemHost(ISenseListItem item, SenseListControl list)
            {
                _item = item;
                _list = list;
                DoubleBuffered = true;
                Visible = item.Visible;
                item.RequestParent += list._parent;
                item.RequestAction += _onRequestAction;
            }

            private void _onRequestAction(object sender, RequestActionEventArgs e)
            {
                Visible = _item.Visible;
                _list._layout();
                Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                _item.ClientRectangle = ClientRectangle;
                _item.OnRender(e.Graphics);
            }
        }
    }

    /// <summary>
    /// The stand-in's own items: each is shown as one panel of plain controls.
    /// </summary>
    public abstract class SensePanelItemBase : SenseListControl.ISenseListItem
    {
        internal readonly Panel Control = new Panel();
        internal SenseListControl List;
        private bool _visible = true;

        protected SensePanelItemBase(string name, int height)
        {
            Control.Name = name;
            Control.Height = height;
        }

        public Rectangle ClientRectangle { get; set; }

        public int Height
        {
            get { return Control.Height; }
            set { Control.Height = value; }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                Control.Visible = value;
            }
        }

        /// <summary>
        /// Empty in this stub, whose own items are made of plain Windows Forms controls, unlike the
        /// handheld toolkit, which draws its list items itself.
        /// </summary>
        public void OnRender(Graphics g)
        {
        }

        public event SenseListControl.RequestActionHandler RequestAction { add { } remove { } }
        public event SenseListControl.RequestParentHandler RequestParent { add { } remove { } }

        /// <summary>
        /// Adds a control that takes the given edge of the panel, after the ones added before it.
        /// </summary>
        protected T Add<T>(T control, DockStyle dock) where T : Control
        {
            control.Dock = dock;
            Control.Controls.Add(control);
            control.BringToFront();
            return control;
        }

        protected Label AddLabel()
        {
            Label label = Add(new Label(), DockStyle.Left);
            label.Width = 70;
            label.TextAlign = ContentAlignment.MiddleLeft;
            return label;
        }

        /// <summary>
        /// A text change draws the whole shown level again, with the items that draw themselves.
        /// </summary>
        protected void Redraw()
        {
            if (List != null)
                List.Redraw();
        }

        protected static ContentAlignment Align(SenseFont.PanelTextAlignment alignment)
        {
            return alignment == SenseFont.PanelTextAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
        }
    }

    /// <summary>
    /// An item that opens its children in the list when it is clicked.
    /// </summary>
    public class SensePanelMoreItem : SensePanelItemBase
    {
        private readonly Button _button;
        private string _primaryText = string.Empty;
        private string _secondaryText = string.Empty;

        public SensePanelMoreItem(string name) : base(name, 44)
        {
            Children = new List<SenseListControl.ISenseListItem>();
            _button = Add(new Button(), DockStyle.Fill);
            _button.TextAlign = ContentAlignment.MiddleLeft;
            _button.Click += delegate
            {
                if (List != null)
                    List.ShowChildren(this);
            };
        }

        /// <summary>
        /// Only stored in this stub and never read, since it has no button animation.
        /// </summary>
        public bool ButtonAnimation { get; set; }
        public bool ProcessEntireButton { get; set; }
        public List<SenseListControl.ISenseListItem> Children { get; set; }

        public string PrimaryText
        {
            get { return _primaryText; }
            set
            {
                _primaryText = value;
                _button.Text = _primaryText + Environment.NewLine + _secondaryText;
            }
        }

        public string SecondaryText
        {
            get { return _secondaryText; }
            set
            {
                _secondaryText = value;
                _button.Text = _primaryText + Environment.NewLine + _secondaryText;
            }
        }
    }

    public class SensePanelDividerItem : SensePanelItemBase
    {
        public SensePanelDividerItem(string name, string text) : base(name, 20)
        {
            Label label = Add(new Label(), DockStyle.Fill);
            label.Text = text;
            label.Font = new Font(label.Font, FontStyle.Bold);
            label.BackColor = Color.Silver;
        }
    }

    public class SensePanelItem : SensePanelItemBase
    {
        private readonly Label _primary;
        private readonly Label _secondary;
        private SenseFont.PanelTextAlignment _primaryTextAlignment;
        private SenseFont.PanelTextAlignment _secondaryTextAlignment;

        public SensePanelItem(string name) : base(name, 40)
        {
            _primary = Add(new Label(), DockStyle.Top);
            _secondary = Add(new Label(), DockStyle.Top);
        }

        public string PrimaryText
        {
            get { return _primary.Text; }
            set
            {
                _primary.Text = value;
                Redraw();
            }
        }

        public string SecondaryText
        {
            get { return _secondary.Text; }
            set
            {
                _secondary.Text = value;
                Redraw();
            }
        }

        public SenseFont.PanelTextAlignment PrimaryTextAlignment
        {
            get { return _primaryTextAlignment; }
            set
            {
                _primaryTextAlignment = value;
                _primary.TextAlign = Align(value);
            }
        }

        public SenseFont.PanelTextAlignment SecondaryTextAlignment
        {
            get { return _secondaryTextAlignment; }
            set
            {
                _secondaryTextAlignment = value;
                _secondary.TextAlign = Align(value);
            }
        }
    }

    public class SensePanelTextboxItem : SensePanelItemBase
    {
        private readonly Label _label;
        private readonly TextBox _textBox;

        public SensePanelTextboxItem(string name) : base(name, 26)
        {
            _label = AddLabel();
            _textBox = Add(new TextBox(), DockStyle.Fill);
        }

        public bool ShowSeparator { get; set; }

        public string LabelText
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        public string Text
        {
            get { return _textBox.Text; }
            set { _textBox.Text = value; }
        }

        /// <summary>
        /// The width of label and box together; the box no longer fills the row.
        /// </summary>
        public int Width
        {
            get { return _label.Width + _textBox.Width; }
            set
            {
                _textBox.Dock = DockStyle.Left;
                _textBox.Width = value - _label.Width;
            }
        }

        public int MaxLength
        {
            get { return _textBox.MaxLength; }
            set { _textBox.MaxLength = value; }
        }

        public bool Multiline
        {
            get { return _textBox.Multiline; }
            set { _textBox.Multiline = value; }
        }
    }

    public class SensePanelComboItem : SensePanelItemBase
    {
        public class Item
        {
            public Item(string text, object value)
            {
                Text = text;
                Value = value;
            }

            public string Text { get; private set; }
            public object Value { get; private set; }

            public override string ToString()
            {
                return Text;
            }
        }

        /// <summary>
        /// The items; each one added shows in the drop-down list.
        /// </summary>
        public class ItemCollection : Collection<Item>
        {
            private readonly ComboBox _comboBox;

            internal ItemCollection(ComboBox comboBox)
            {
                _comboBox = comboBox;
            }

            protected override void InsertItem(int index, Item item)
            {
                base.InsertItem(index, item);
                _comboBox.Items.Insert(index, item);
            }

        }

        private readonly Label _label;
        private readonly ComboBox _comboBox;

        public SensePanelComboItem(string name) : base(name, 26)
        {
            _label = AddLabel();
            _comboBox = Add(new ComboBox(), DockStyle.Fill);
            _comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            Items = new ItemCollection(_comboBox);
        }

        public ItemCollection Items { get; private set; }

        public string LabelText
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        public int SelectedIndex
        {
            get { return _comboBox.SelectedIndex; }
            set { _comboBox.SelectedIndex = value; }
        }

        public Item SelectedItem
        {
            get { return (Item)_comboBox.SelectedItem; }
        }
    }

    public class SensePanelButtonItem : SensePanelItemBase
    {
        public delegate void ClickEventHandler(object Sender);

        public event ClickEventHandler OnClick;

        private readonly Label _label;
        private readonly Button _button;

        public SensePanelButtonItem(string name) : base(name, 30)
        {
            _label = Add(new Label(), DockStyle.Left);
            _label.AutoSize = true;
            _button = Add(new Button(), DockStyle.Fill);
            _button.Click += delegate
            {
                if (OnClick != null)
                    OnClick(this);
            };
        }

        public string LabelText
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        public string Text
        {
            get { return _button.Text; }
            set { _button.Text = value; }
        }

        public bool Enabled
        {
            get { return _button.Enabled; }
            set { _button.Enabled = value; }
        }
    }

    /// <summary>
    /// The header line: shows its Text.
    /// </summary>
    public class SenseHeaderControl : Control
    {
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }

    public enum SenseMessageBoxButtons
    {
        OK
    }

    public static class SenseMessageBox
    {
        /// <summary>
        /// Set only by a test's own call: answers in place of the modal box, so no test waits on
        /// one.
        /// </summary>
        public static Func<string, string, DialogResult> TestAnswer;

        public static DialogResult Show(string text, string caption, SenseMessageBoxButtons buttons)
        {
            if (TestAnswer != null)
                return TestAnswer(text, caption);
            return MessageBox.Show(text, caption, MessageBoxButtons.OK);
        }
    }

    public static class SenseColors
    {
        public static readonly Color List_Background = Color.White;
    }

    public static class SenseFontNames
    {
        public static readonly string Header = FontFamily.GenericSansSerif.Name;
    }

    public static class SenseFontSizes
    {
        public const float Header = 10F;
    }

    public static class SenseMouse
    {
        public const int MinimumMovement_VGA = 30;
        public const int MinimumMovement_QVGA = 15;
    }

    public static class Resolution
    {
        /// <summary>
        /// True when the display runs at VGA density (192 dpi).
        /// </summary>
        public static bool ScreenIsVGA
        {
            get
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    return g.DpiX >= 192;
                }
            }
        }
    }
}

namespace StedySoft.SenseSDK.DrawingCE
{
    public static class ImageUtils
    {
        /// <summary>
        /// A bitmap of its own, which the caller may dispose; none when there is no image.
        /// </summary>
        public static Bitmap IBitmapImageToBitmap(IBitmapImage image)
        {
            if (image == null)
                return null;
            return new Bitmap(((DecodedImage)image).Bitmap);
        }
    }
}

namespace StedySoft.SenseSDK.DrawingCE.SenseAPIs
{
    public static class SenseFont
    {
        public enum PanelTextAlignment
        {
            Left,
            Center
        }
    }
}
