// Stand-in for the DevExpress WinForms editors (DevExpress.XtraEditors and its Controls,
// Repository and Mask namespaces), which these machines cannot have. Each editor does its work
// on the Windows Forms control it resembles: a TextBox, ComboBox, NumericUpDown, CheckBox, radio
// buttons, TrackBar or ProgressBar inside the editor. EditValue is the editor's value; setting it
// raises EditValueChanging (which may cancel or replace the value) and EditValueChanged.
// Appearance, LookAndFeel and border settings hold their values and do not change the painting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, OK, Plus, Minus, Ellipsis, Combo, Delete }
    public enum PictureSizeMode { Clip, Stretch, Zoom, Squeeze }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum StringId { TextEditMenuUndo, TextEditMenuCut, TextEditMenuCopy, TextEditMenuPaste, TextEditMenuDelete, TextEditMenuSelectAll }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis) { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        public ButtonPredefines Kind { get; set; }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        internal event EventHandler Changed;
        public void AddRange(EditorButton[] buttons) { foreach (EditorButton b in buttons) Add(b); }
        protected override void InsertItem(int index, EditorButton item) { base.InsertItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }
        private void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; private set; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; private set; }
        public object NewValue { get; set; }
    }
    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class RadioGroupItem
    {
        public RadioGroupItem() { }
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public object Value { get; set; }
        public string Description { get; set; }
    }

    public class RadioGroupItemCollection : Collection<RadioGroupItem>
    {
        internal event EventHandler Changed;
        public void AddRange(RadioGroupItem[] items) { foreach (RadioGroupItem i in items) Add(i); }
        protected override void InsertItem(int index, RadioGroupItem item) { base.InsertItem(index, item); if (Changed != null) Changed(this, EventArgs.Empty); }
        protected override void ClearItems() { base.ClearItems(); if (Changed != null) Changed(this, EventArgs.Empty); }
    }

    /// <summary>The strings the editors show; set Active to a subclass to translate them.</summary>
    public class Localizer
    {
        private static Localizer sActive = new Localizer();
        public static Localizer Active { get { return sActive; } set { sActive = value ?? new Localizer(); } }

        public virtual string GetLocalizedString(StringId id)
        {
            switch (id)
            {
                case StringId.TextEditMenuUndo: return "Undo";
                case StringId.TextEditMenuCut: return "Cut";
                case StringId.TextEditMenuCopy: return "Copy";
                case StringId.TextEditMenuPaste: return "Paste";
                case StringId.TextEditMenuDelete: return "Delete";
                default: return "Select All";
            }
        }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, Numeric, RegEx, Simple, Regular }

    public class MaskProperties
    {
        public string EditMask { get; set; }
        public MaskType MaskType { get; set; }
    }

    /// <summary>The text box inside a text editor.</summary>
    public class TextBoxMaskBox : TextBox { }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>An editor's settings; the grid uses them for its columns' editors too.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public event EventHandler PropertiesChanged;
        public string Name { get; set; }
        /// <summary>
        /// AutoHeight does nothing here, so editors keep the 100 by 20 size BaseEdit gives them;
        /// DevExpress fits an editor's height to its content when it is set.
        /// </summary>
        public bool AutoHeight { get; set; } = true;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public HorzAlignment GlyphAlignment { get; set; }
        public BorderStyles BorderStyle { get; set; }
        protected void OnPropertiesChanged() { if (PropertiesChanged != null) PropertiesChanged(this, EventArgs.Empty); }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        /// <summary>
        /// NullText is never shown, so a null value leaves the box blank; DevExpress draws NullText
        /// in an editor whose value is null.
        /// </summary>
        public string NullText { get; set; } = "";
        public DefaultBoolean AllowNullInput { get; set; }
        /// <summary>
        /// EditMask and MaskType are only held and never limit what is typed, unlike DevExpress
        /// text editors, which apply the mask to input.
        /// </summary>
        public MaskProperties Mask { get; } = new MaskProperties();
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit()
        {
            Buttons.Changed += delegate { OnPropertiesChanged(); };
        }
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        private TextEditStyles mTextEditStyle;
        public TextEditStyles TextEditStyle { get { return mTextEditStyle; } set { mTextEditStyle = value; OnPropertiesChanged(); } }
        public event ButtonPressedEventHandler ButtonClick;
        internal void RaiseButtonClick(object sender, EditorButton button)
        {
            if (ButtonClick != null) ButtonClick(sender, new ButtonPressedEventArgs(button));
        }
    }

    /// <summary>The items of a combo box editor.</summary>
    public class ComboBoxItemCollection : CollectionBase
    {
        internal event EventHandler Changed;
        public object this[int index] { get { return List[index]; } set { List[index] = value; } }
        public int Add(object item) { return List.Add(item); }
        public void AddRange(IEnumerable items) { foreach (object i in items) List.Add(i); }
        public bool Contains(object item) { return List.Contains(item); }
        public int IndexOf(object item) { return List.IndexOf(item); }
        public void Remove(object item) { List.Remove(item); }
        public void Insert(int index, object item) { List.Insert(index, item); }
        protected override void OnValidate(object value) { }
        protected override void OnClearComplete() { OnChanged(); }
        protected override void OnInsertComplete(int index, object value) { OnChanged(); }
        protected override void OnRemoveComplete(int index, object value) { OnChanged(); }
        protected override void OnSetComplete(int index, object oldValue, object newValue) { OnChanged(); }
        private void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox()
        {
            Items.Changed += delegate { OnPropertiesChanged(); };
        }
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
        /// <summary>
        /// Sorted is only stored, so the list keeps the order items were added in; DevExpress sorts
        /// the dropdown list when it is set.
        /// </summary>
        public bool Sorted { get; set; }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private decimal mMin, mMax = 100;
        public decimal MinValue { get { return mMin; } set { mMin = value; OnPropertiesChanged(); } }
        public decimal MaxValue { get { return mMax; } set { mMax = value; OnPropertiesChanged(); } }
        public bool IsFloatValue { get; set; } = true;
        public bool ValidateOnEnterKey { get; set; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string mCaption = "";
        public string Caption { get { return mCaption; } set { mCaption = value; OnPropertiesChanged(); } }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RepositoryItemRadioGroup()
        {
            Items.Changed += delegate { OnPropertiesChanged(); };
        }
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
    }

    public class RepositoryItemTrackBar : RepositoryItem
    {
        private int mMin, mMax = 10;
        public int Minimum { get { return mMin; } set { mMin = value; OnPropertiesChanged(); } }
        public int Maximum { get { return mMax; } set { mMax = value; OnPropertiesChanged(); } }
        public int TickFrequency { get; set; } = 1;
        public int LargeChange { get; set; } = 5;
        public TickStyle TickStyle { get; set; } = TickStyle.BottomRight;
        public bool AutoSize { get; set; }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        private int mMin, mMax = 100;
        public int Minimum { get { return mMin; } set { mMin = value; OnPropertiesChanged(); } }
        public int Maximum { get { return mMax; } set { mMax = value; OnPropertiesChanged(); } }
        /// <summary>
        /// Step is only stored, as this ProgressBarControl has no PerformStep, which in DevExpress
        /// adds Step to Position.
        /// </summary>
        public int Step { get; set; } = 10;
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public int CustomHeight { get; set; }
        public PictureSizeMode SizeMode { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    public static class XtraMessageBox
    {
        /// <summary>
        /// Each overload passes straight to the WinForms MessageBox, so boxes keep the system look
        /// instead of the DevExpress skin.
        /// </summary>
        public static DialogResult Show(string text) { return MessageBox.Show(text); }
        public static DialogResult Show(string text, string caption) { return MessageBox.Show(text, caption); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(text, caption, buttons); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(text, caption, buttons, icon); }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) { return MessageBox.Show(text, caption, buttons, icon, defaultButton); }
        public static DialogResult Show(IWin32Window owner, string text) { return MessageBox.Show(owner, text); }
        public static DialogResult Show(IWin32Window owner, string text, string caption) { return MessageBox.Show(owner, text, caption); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) { return MessageBox.Show(owner, text, caption, buttons); }
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) { return MessageBox.Show(owner, text, caption, buttons, icon); }
    }

    public class XtraForm : Form
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class XtraUserControl : UserControl
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class StyleController : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public StyleController() { }
        public StyleController(IContainer container) { container.Add(this); }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public new BorderStyles BorderStyle { get; set; }
    }

    public class GroupControl : PanelControl { }

    public class LabelControl : Label
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public new BorderStyles BorderStyle { get; set; }
        private LabelAutoSizeMode mAutoSizeMode = LabelAutoSizeMode.Default;
        /// <summary>
        /// Horizontal and Vertical both turn on plain Label AutoSize, which grows in width without
        /// wrapping; in DevExpress, Vertical keeps the width and wraps the text onto more lines.
        /// </summary>
        public new LabelAutoSizeMode AutoSizeMode
        {
            get { return mAutoSizeMode; }
            set { mAutoSizeMode = value; AutoSize = value != LabelAutoSizeMode.None; }
        }
    }

    public class SimpleButton : Button
    {
        private readonly ToolTip mToolTip = new ToolTip();
        private string mToolTipText;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public BorderStyles ButtonStyle { get; set; }
        /// <summary>
        /// The controller is only held, and ToolTip text is shown by a WinForms ToolTip; DevExpress
        /// shows it through the controller when one is set.
        /// </summary>
        public ToolTipController ToolTipController { get; set; }
        public bool AllowFocus { get { return TabStop; } set { TabStop = value; } }
        public string ToolTip { get { return mToolTipText; } set { mToolTipText = value; mToolTip.SetToolTip(this, value); } }
    }

    /// <summary>Base of the editors: holds EditValue and the Properties, raises the value events.</summary>
    public class BaseEdit : Control, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        private readonly ToolTip mToolTip = new ToolTip();
        private string mToolTipText;
        private object mEditValue;
        private readonly RepositoryItem mProperties;
        internal bool mUpdating;

        public BaseEdit()
        {
            mProperties = CreateRepositoryItem();
            mProperties.PropertiesChanged += delegate { OnPropertiesChanged(); };
            Size = new Size(100, 20);
        }

        protected virtual RepositoryItem CreateRepositoryItem() { return new RepositoryItem(); }
        public RepositoryItem Properties { get { return mProperties; } }

        public event ChangingEventHandler EditValueChanging;
        public event EventHandler EditValueChanged;
        /// <summary>
        /// Only held: the controller's LookAndFeel never reaches this editor, unlike DevExpress,
        /// where a StyleController sets the look of the editors linked to it.
        /// </summary>
        public StyleController StyleController { get; set; }
        public string ToolTip { get { return mToolTipText; } set { mToolTipText = value; mToolTip.SetToolTip(this, value); } }

        public virtual object EditValue
        {
            get { return mEditValue; }
            set
            {
                if (Equals(mEditValue, value)) return;
                if (EditValueChanging != null)
                {
                    ChangingEventArgs e = new ChangingEventArgs(mEditValue, value);
                    EditValueChanging(this, e);
                    if (e.Cancel) { ShowEditValue(); return; }
                    value = e.NewValue;
                }
                mEditValue = value;
                ShowEditValue();
                OnEditValueChanged();
            }
        }

        protected virtual void OnEditValueChanged() { if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty); }

        /// <summary>Puts EditValue into the inner control without raising its change handlers.</summary>
        protected void ShowEditValue()
        {
            mUpdating = true;
            try { UpdateInnerControl(); } finally { mUpdating = false; }
        }

        protected virtual void UpdateInnerControl() { }
        protected virtual void OnPropertiesChanged() { ShowEditValue(); }
    }

    public class TextEdit : BaseEdit
    {
        protected readonly Control mEditor;

        public TextEdit()
        {
            mEditor = CreateEditor();
            mEditor.Dock = DockStyle.Fill;
            Controls.Add(mEditor);
            mEditor.TextChanged += delegate { if (!mUpdating) OnEditorTextChanged(); };
            mEditor.KeyDown += delegate(object s, KeyEventArgs e) { OnKeyDown(e); };
            mEditor.GotFocus += delegate { InvokeGotFocus(this, EventArgs.Empty); };
            mEditor.LostFocus += delegate { InvokeLostFocus(this, EventArgs.Empty); };
            TextBox box = mEditor as TextBox;
            if (box != null)
            {
                ContextMenuStrip menu = new ContextMenuStrip();
                menu.Opening += delegate { FillTextMenu(menu, box); };
                box.ContextMenuStrip = menu;
            }
        }

        protected virtual Control CreateEditor() { return new TextBoxMaskBox(); }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(); }
        public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }

        /// <summary>An emptied editor holds null where null input is allowed.</summary>
        protected virtual void OnEditorTextChanged()
        {
            EditValue = mEditor.Text.Length == 0 && Properties.AllowNullInput == DefaultBoolean.True ? null : mEditor.Text;
        }

        public override string Text
        {
            get { return mEditor == null ? base.Text : mEditor.Text; }
            set { if (mEditor == null) base.Text = value; else EditValue = value; }
        }

        protected override void UpdateInnerControl()
        {
            mEditor.Text = EditValue == null ? "" : EditValue.ToString();
        }

        private static void FillTextMenu(ContextMenuStrip menu, TextBox box)
        {
            Localizer l = Localizer.Active;
            menu.Items.Clear();
            menu.Items.Add(l.GetLocalizedString(StringId.TextEditMenuUndo), null, delegate { box.Undo(); });
            menu.Items.Add(l.GetLocalizedString(StringId.TextEditMenuCut), null, delegate { box.Cut(); });
            menu.Items.Add(l.GetLocalizedString(StringId.TextEditMenuCopy), null, delegate { box.Copy(); });
            menu.Items.Add(l.GetLocalizedString(StringId.TextEditMenuPaste), null, delegate { box.Paste(); });
            menu.Items.Add(l.GetLocalizedString(StringId.TextEditMenuDelete), null, delegate { box.SelectedText = ""; });
            menu.Items.Add(l.GetLocalizedString(StringId.TextEditMenuSelectAll), null, delegate { box.SelectAll(); });
        }
    }

    /// <summary>A text editor with buttons at its right edge.</summary>
    public class ButtonEdit : TextEdit
    {
        private readonly FlowLayoutPanel mButtonPanel = new FlowLayoutPanel();

        public ButtonEdit()
        {
            mButtonPanel.Dock = DockStyle.Right;
            mButtonPanel.AutoSize = true;
            mButtonPanel.WrapContents = false;
            mButtonPanel.Margin = Padding.Empty;
            Controls.Add(mButtonPanel);
        }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemButtonEdit(); }
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }
        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;

        /// <summary>Raises the button events as a click on the editor's button does.</summary>
        public void PerformClick(EditorButton button)
        {
            ButtonPressedEventArgs e = new ButtonPressedEventArgs(button);
            if (ButtonPressed != null) ButtonPressed(this, e);
            if (ButtonClick != null) ButtonClick(this, e);
            Properties.RaiseButtonClick(this, button);
        }

        protected virtual bool ShowsButton(EditorButton button) { return true; }

        protected override void OnPropertiesChanged()
        {
            mButtonPanel.Controls.Clear();
            foreach (EditorButton b in Properties.Buttons)
            {
                if (!ShowsButton(b)) continue;
                EditorButton button = b;
                Button control = new Button { Width = 22, Margin = Padding.Empty, Dock = DockStyle.Right };
                control.Text = button.Kind == ButtonPredefines.Ellipsis ? "..." : button.Kind == ButtonPredefines.Combo ? "v" : "";
                control.Click += delegate { PerformClick(button); };
                mButtonPanel.Controls.Add(control);
            }
            mEditor.Enabled = Properties.TextEditStyle != TextEditStyles.DisableTextEditor || this is ComboBoxEdit;
            TextBox box = mEditor as TextBox;
            if (box != null) box.ReadOnly = Properties.TextEditStyle == TextEditStyles.HideTextEditor;
            base.OnPropertiesChanged();
        }
    }

    /// <summary>A ComboBox; EditValue is the selected item.</summary>
    public class ComboBoxEdit : ButtonEdit
    {
        public ComboBoxEdit()
        {
            ComboBox box = (ComboBox)mEditor;
            box.SelectedIndexChanged += delegate
            {
                if (!mUpdating && box.SelectedIndex >= 0) EditValue = Properties.Items[box.SelectedIndex];
            };
        }

        protected override Control CreateEditor() { return new ComboBox(); }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemComboBox(); }
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }
        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;

        public int SelectedIndex
        {
            get { return Properties.Items.IndexOf(EditValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null; }
        }

        protected override bool ShowsButton(EditorButton button) { return button.Kind != ButtonPredefines.Combo; }

        protected override void OnEditorTextChanged()
        {
            ComboBox box = (ComboBox)mEditor;
            if (box.SelectedIndex < 0 && Properties.TextEditStyle == TextEditStyles.Standard) EditValue = box.Text;
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
            if (SelectedValueChanged != null) SelectedValueChanged(this, EventArgs.Empty);
        }

        /// <summary>The ComboBox's list follows the items; a value change only moves the selection.</summary>
        protected override void OnPropertiesChanged()
        {
            ComboBox box = (ComboBox)mEditor;
            mUpdating = true;
            try
            {
                box.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
                box.Items.Clear();
                foreach (object item in Properties.Items) box.Items.Add(item ?? "");
            }
            finally { mUpdating = false; }
            base.OnPropertiesChanged();
        }

        protected override void UpdateInnerControl()
        {
            ComboBox box = (ComboBox)mEditor;
            int index = SelectedIndex;
            box.SelectedIndex = index;
            if (index < 0 && box.DropDownStyle == ComboBoxStyle.DropDown) box.Text = EditValue == null ? "" : EditValue.ToString();
        }
    }

    /// <summary>A NumericUpDown; EditValue and Value are decimals kept between MinValue and MaxValue.</summary>
    public class SpinEdit : ButtonEdit
    {
        public SpinEdit()
        {
            NumericUpDown box = (NumericUpDown)mEditor;
            box.ValueChanged += delegate { if (!mUpdating) EditValue = box.Value; };
            base.EditValue = 0m;
        }

        protected override Control CreateEditor() { return new NumericUpDown { Maximum = decimal.MaxValue, Minimum = decimal.MinValue }; }
        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemSpinEdit(); }
        public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }
        protected override void OnEditorTextChanged() { }

        public override object EditValue
        {
            get { return base.EditValue; }
            set
            {
                decimal v = value == null ? 0m : Convert.ToDecimal(value);
                if (Properties.MaxValue > Properties.MinValue) v = Math.Max(Properties.MinValue, Math.Min(Properties.MaxValue, v));
                if (!Properties.IsFloatValue) v = Math.Round(v);
                base.EditValue = v;
            }
        }

        public decimal Value { get { return Convert.ToDecimal(EditValue); } set { EditValue = value; } }

        protected override void UpdateInnerControl()
        {
            NumericUpDown box = (NumericUpDown)mEditor;
            box.DecimalPlaces = Properties.IsFloatValue ? 2 : 0;
            box.Value = Value;
        }
    }

    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox mBox = new CheckBox { Dock = DockStyle.Fill };

        public CheckEdit()
        {
            Controls.Add(mBox);
            mBox.CheckedChanged += delegate { if (!mUpdating) EditValue = mBox.Checked; };
            base.EditValue = false;
        }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemCheckEdit(); }
        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }
        public event EventHandler CheckedChanged;
        public bool Checked { get { return true.Equals(EditValue); } set { EditValue = value; } }
        public override string Text { get { return Properties.Caption; } set { Properties.Caption = value; } }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (CheckedChanged != null) CheckedChanged(this, EventArgs.Empty);
        }

        protected override void UpdateInnerControl()
        {
            mBox.Text = Properties.Caption;
            mBox.Checked = Checked;
        }
    }

    /// <summary>Radio buttons, one per item; EditValue is the chosen item's value.</summary>
    public class RadioGroup : BaseEdit
    {
        private readonly FlowLayoutPanel mPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
        private int mSelectedIndex = -1;
        private bool mSelecting;

        public RadioGroup() { Controls.Add(mPanel); }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemRadioGroup(); }
        public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)base.Properties; } }
        public event EventHandler SelectedIndexChanged;

        /// <summary>The chosen item; items may share a value, so the index is kept for itself.</summary>
        public int SelectedIndex
        {
            get { return mSelectedIndex; }
            set
            {
                if (value < 0 || value >= Properties.Items.Count || value == mSelectedIndex) return;
                mSelectedIndex = value;
                mSelecting = true;
                try { EditValue = Properties.Items[value].Value; } finally { mSelecting = false; }
                ShowEditValue();
                if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (mSelecting) return;
            for (int i = 0; i < Properties.Items.Count; i++)
                if (Equals(Properties.Items[i].Value, EditValue)) { SelectedIndex = i; return; }
        }

        protected override void OnPropertiesChanged()
        {
            mPanel.Controls.Clear();
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                int index = i;
                RadioButton button = new RadioButton { Text = Properties.Items[i].Description, AutoSize = true };
                button.CheckedChanged += delegate { if (!mUpdating && button.Checked) SelectedIndex = index; };
                mPanel.Controls.Add(button);
            }
            base.OnPropertiesChanged();
        }

        protected override void UpdateInnerControl()
        {
            for (int i = 0; i < mPanel.Controls.Count; i++)
                ((RadioButton)mPanel.Controls[i]).Checked = i == mSelectedIndex;
        }
    }

    public class TrackBarControl : BaseEdit
    {
        private readonly TrackBar mBar = new TrackBar { Dock = DockStyle.Fill };

        public TrackBarControl()
        {
            Controls.Add(mBar);
            mBar.ValueChanged += delegate { if (!mUpdating) EditValue = mBar.Value; };
            base.EditValue = 0;
        }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTrackBar(); }
        public new RepositoryItemTrackBar Properties { get { return (RepositoryItemTrackBar)base.Properties; } }
        public event EventHandler ValueChanged;

        public override object EditValue
        {
            get { return base.EditValue; }
            set { base.EditValue = Math.Max(Properties.Minimum, Math.Min(Properties.Maximum, value == null ? 0 : Convert.ToInt32(value))); }
        }

        public int Value { get { return (int)EditValue; } set { EditValue = value; } }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
        }

        protected override void UpdateInnerControl()
        {
            mBar.Minimum = Properties.Minimum;
            mBar.Maximum = Properties.Maximum;
            mBar.TickFrequency = Properties.TickFrequency;
            mBar.LargeChange = Properties.LargeChange;
            mBar.TickStyle = Properties.TickStyle;
            mBar.Value = Value;
        }
    }

    public class ProgressBarControl : BaseEdit
    {
        private readonly ProgressBar mBar = new ProgressBar { Dock = DockStyle.Fill };

        public ProgressBarControl()
        {
            Controls.Add(mBar);
            base.EditValue = 0;
        }

        protected override RepositoryItem CreateRepositoryItem() { return new RepositoryItemProgressBar(); }
        public new RepositoryItemProgressBar Properties { get { return (RepositoryItemProgressBar)base.Properties; } }

        public override object EditValue
        {
            get { return base.EditValue; }
            set { base.EditValue = Math.Max(Properties.Minimum, Math.Min(Properties.Maximum, value == null ? 0 : Convert.ToInt32(value))); }
        }

        public int Position { get { return (int)EditValue; } set { EditValue = value; } }

        protected override void UpdateInnerControl()
        {
            mBar.Minimum = Properties.Minimum;
            mBar.Maximum = Properties.Maximum;
            mBar.Value = Position;
        }
    }
}
