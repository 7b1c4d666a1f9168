// Stand-in for the DevExpress WinForms grid (DevExpress.XtraGrid and its Columns, Localization
// and Views namespaces), which these machines cannot have. The grid shows its data source as a
// plain list of cards (CardView) or rows (GridView): each visible column as a check box (bool),
// picture (Image), button (a button-edit column) or label. Check boxes write back to the row.
// A column filter of the form "[Field] >= 1 AND [Field] <= 2" hides the rows it does not match.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card.ViewInfo;

namespace DevExpress.XtraGrid.Localization
{
    public enum GridStringId
    {
        MenuColumnGroupBox, MenuColumnSortAscending, MenuColumnSortDescending, MenuColumnGroup, MenuColumnUnGroup,
        MenuColumnColumnCustomization, MenuColumnBestFit, MenuColumnFilter, MenuColumnClearFilter, MenuColumnBestFitAllColumns,
        MenuColumnClearSorting, CustomizationCaption, MenuGroupPanelClearGrouping, MenuGroupPanelFullExpand, MenuGroupPanelFullCollapse,
        PopupFilterAll, PopupFilterBlanks, PopupFilterCustom, PopupFilterNonBlanks, CustomFilterDialog2FieldCheck,
        CustomFilterDialogCancelButton, CustomFilterDialogCaption, CustomFilterDialogClearFilter, CustomFilterDialogConditionBlanks,
        CustomFilterDialogConditionEQU, CustomFilterDialogConditionGT, CustomFilterDialogConditionGTE, CustomFilterDialogConditionLike,
        CustomFilterDialogConditionLT, CustomFilterDialogConditionLTE, CustomFilterDialogConditionNEQ, CustomFilterDialogConditionNonBlanks,
        CustomFilterDialogConditionNotLike, CustomFilterDialogFormCaption, CustomFilterDialogOkButton, CustomFilterDialogRadioAnd,
        CustomFilterDialogRadioOr
    }

    /// <summary>The strings the grid shows; set Active to a subclass to translate them.</summary>
    public class GridLocalizer
    {
        private static GridLocalizer sActive = new GridLocalizer();
        public static GridLocalizer Active { get { return sActive; } set { sActive = value ?? new GridLocalizer(); } }
        /// <summary>
        /// This stub returns the enum name, such as MenuColumnSortAscending, while the DevExpress
        /// localizer returns English captions.
        /// </summary>
        public virtual string GetLocalizedString(GridStringId id) { return id.ToString(); }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>A filter condition: comparisons of a field with a number or text, joined by AND.</summary>
    public class ColumnFilterInfo
    {
        private readonly List<string[]> mConditions = new List<string[]>();

        public ColumnFilterInfo() : this("", "") { }

        /// <summary>
        /// Only parts of the form "[Field] op value" joined by " AND " are kept here, and a part of
        /// any other shape is dropped. DevExpress parses its whole criteria language, including OR,
        /// IN and functions.
        /// </summary>
        public ColumnFilterInfo(string filterString, string displayText)
        {
            FilterString = filterString ?? "";
            DisplayText = displayText;
            foreach (string part in FilterString.Split(new[] { " AND " }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] words = part.Trim().Split(new[] { ' ' }, 3);
                if (words.Length == 3) mConditions.Add(new[] { words[0].Trim('[', ']'), words[1], words[2].Trim('\'') });
            }
        }

        public string FilterString { get; private set; }
        public string DisplayText { get; private set; }

        internal bool Matches(object row)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(row);
            foreach (string[] c in mConditions)
            {
                PropertyDescriptor p = props[c[0]];
                object value = p == null ? null : p.GetValue(row);
                int cmp;
                double a, b;
                if (value != null && double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out a)
                    && double.TryParse(c[2], NumberStyles.Any, CultureInfo.InvariantCulture, out b))
                    cmp = a.CompareTo(b);
                else
                    cmp = string.Compare(Convert.ToString(value), c[2], StringComparison.Ordinal);
                bool ok;
                switch (c[1])
                {
                    case ">=": ok = cmp >= 0; break;
                    case "<=": ok = cmp <= 0; break;
                    case ">": ok = cmp > 0; break;
                    case "<": ok = cmp < 0; break;
                    case "<>": ok = cmp != 0; break;
                    default: ok = cmp == 0; break;
                }
                if (!ok) return false;
            }
            return true;
        }
    }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
    }

    public class GridColumn : Component
    {
        private bool mVisible;
        private ColumnFilterInfo mFilterInfo = new ColumnFilterInfo();
        internal ColumnView View;

        public string FieldName { get; set; }
        public string Caption { get; set; }
        public string Name { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public int VisibleIndex { get; set; }
        public int Width { get; set; } = 75;
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        public bool Visible { get { return mVisible; } set { mVisible = value; Changed(); } }
        public ColumnFilterInfo FilterInfo { get { return mFilterInfo; } set { mFilterInfo = value ?? new ColumnFilterInfo(); Changed(); } }
        public void ClearFilter() { FilterInfo = null; }

        private void Changed() { if (View != null) View.RefreshData(); }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly ColumnView mView;
        internal GridColumnCollection(ColumnView view) { mView = view; }

        public void AddRange(GridColumn[] columns) { foreach (GridColumn c in columns) Add(c); }

        public GridColumn ColumnByFieldName(string fieldName)
        {
            foreach (GridColumn c in this) if (c.FieldName == fieldName) return c;
            return null;
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            item.View = mView;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ScrollVisibility { Never, Always, Auto }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    public class BaseView : Component, ISupportInitialize
    {
        private GridControl mGridControl;
        /// <summary>
        /// Both calls are empty in this stub, so a column change between them refreshes at once.
        /// DevExpress holds updates until EndInit.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
        public string Name { get; set; }

        public GridControl GridControl
        {
            get { return mGridControl; }
            set { mGridControl = value; RefreshData(); }
        }

        public virtual void RefreshData() { }
    }

    /// <summary>A view of the grid's rows; a row handle is the row's place among the shown rows.</summary>
    public class ColumnView : BaseView
    {
        protected readonly List<object> mRows = new List<object>();
        protected readonly List<Control> mRowControls = new List<Control>();

        public ColumnView() { Columns = new GridColumnCollection(this); }

        public GridColumnCollection Columns { get; private set; }
        public int FocusedRowHandle { get; set; } = -1;
        /// <summary>
        /// This is always null in this stub, even while a cell is being edited. DevExpress returns
        /// the open editor.
        /// </summary>
        public object ActiveEditor { get { return null; } }
        public ScrollVisibility VertScrollVisibility { get; set; }

        public int RowCount { get { return mRows.Count; } }

        public object GetRow(int rowHandle) { return rowHandle >= 0 && rowHandle < mRows.Count ? mRows[rowHandle] : null; }
        public object GetFocusedRow() { return GetRow(FocusedRowHandle); }
        /// <summary>
        /// This stub gives at most the focused row. DevExpress returns every selected row when
        /// multiple selection is on.
        /// </summary>
        public int[] GetSelectedRows() { return FocusedRowHandle >= 0 && FocusedRowHandle < mRows.Count ? new[] { FocusedRowHandle } : new int[0]; }

        public int GetDataSourceRowIndex(int rowHandle)
        {
            IList list = GridControl == null ? null : GridControl.DataSource as IList;
            return list == null || GetRow(rowHandle) == null ? -1 : list.IndexOf(mRows[rowHandle]);
        }

        /// <summary>Reads the data source again and shows the rows that pass every column filter.</summary>
        public override void RefreshData()
        {
            mRows.Clear();
            IEnumerable list = GridControl == null ? null : GridControl.DataSource as IEnumerable;
            if (list != null)
                foreach (object row in list)
                {
                    bool shown = true;
                    foreach (GridColumn c in Columns) shown &= c.FilterInfo.Matches(row);
                    if (shown) mRows.Add(row);
                }
            if (FocusedRowHandle >= mRows.Count) FocusedRowHandle = mRows.Count - 1;
            if (GridControl != null && GridControl.MainView == this) GridControl.ShowRows(this);
        }

        internal virtual int RowWidth(int clientWidth) { return Math.Max(clientWidth - 25, 50); }

        internal List<GridColumn> VisibleColumns()
        {
            List<GridColumn> shown = new List<GridColumn>();
            foreach (GridColumn c in Columns) if (c.Visible) shown.Add(c);
            shown.Sort(delegate(GridColumn a, GridColumn b) { return a.VisibleIndex.CompareTo(b.VisibleIndex); });
            return shown;
        }

        /// <summary>Builds the control that shows one row.</summary>
        internal virtual Control CreateRowControl(int rowHandle, int width)
        {
            object row = mRows[rowHandle];
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(row);
            FlowLayoutPanel panel = new FlowLayoutPanel { Width = width, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, BorderStyle = BorderStyle.FixedSingle, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            foreach (GridColumn column in VisibleColumns())
            {
                PropertyDescriptor p = props[column.FieldName];
                object value = p == null ? null : p.GetValue(row);
                Control cell;
                if (value is bool || column.ColumnEdit is RepositoryItemCheckEdit)
                {
                    CheckBox box = new CheckBox { Checked = true.Equals(value), Enabled = column.OptionsColumn.AllowEdit && p != null && !p.IsReadOnly, AutoSize = true };
                    box.CheckedChanged += delegate { p.SetValue(row, box.Checked); };
                    cell = box;
                }
                else if (value is Image || column.ColumnEdit is RepositoryItemPictureEdit)
                {
                    RepositoryItemPictureEdit edit = column.ColumnEdit as RepositoryItemPictureEdit;
                    cell = new PictureBox { Image = value as Image, Width = width - 8, Height = edit != null && edit.CustomHeight > 0 ? edit.CustomHeight : 100, SizeMode = PictureBoxSizeMode.Zoom };
                }
                else if (column.ColumnEdit is RepositoryItemButtonEdit)
                {
                    RepositoryItemButtonEdit edit = (RepositoryItemButtonEdit)column.ColumnEdit;
                    Button button = new Button { Text = Convert.ToString(value), AutoSize = true };
                    button.Click += delegate
                    {
                        FocusedRowHandle = rowHandle;
                        edit.RaiseButtonClick(edit, edit.Buttons.Count > 0 ? edit.Buttons[0] : new EditorButton());
                    };
                    cell = button;
                }
                else
                {
                    cell = new Label { Text = Convert.ToString(value), AutoSize = true };
                }
                panel.Controls.Add(cell);
            }
            return panel;
        }

        internal void SetRowControls(List<Control> controls)
        {
            mRowControls.Clear();
            mRowControls.AddRange(controls);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : DevExpress.XtraGrid.Views.Base.ColumnView { }
}

namespace DevExpress.XtraGrid.Views.Card.ViewInfo
{
    public class CardCaptionInfo
    {
        public Rectangle CaptionTextBounds;
    }

    public class CardInfo
    {
        public CardInfo(int rowHandle, Rectangle bounds)
        {
            RowHandle = rowHandle;
            Bounds = bounds;
            CaptionInfo.CaptionTextBounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, 16);
        }
        public int RowHandle { get; private set; }
        public Rectangle Bounds { get; private set; }
        public CardCaptionInfo CaptionInfo { get; } = new CardCaptionInfo();
    }

    public class CardHitInfo
    {
        public bool InCard { get; internal set; }
        public int RowHandle { get; internal set; } = -1;
    }
}

namespace DevExpress.XtraGrid.Views.Card
{
    public class CardCaptionCustomDrawEventArgs : EventArgs
    {
        public CardCaptionCustomDrawEventArgs(CardInfo info) { CardInfo = info; }
        public object CardInfo { get; private set; }
    }
    public delegate void CardCaptionCustomDrawEventHandler(object sender, CardCaptionCustomDrawEventArgs e);

    public class CardAppearances
    {
        public AppearanceObject FieldValue { get; } = new AppearanceObject();
    }

    public class CardOptionsBehavior
    {
        public bool FieldAutoHeight { get; set; }
    }

    public class CardOptionsView
    {
        public bool ShowCardExpandButton { get; set; } = true;
        public bool ShowFieldCaptions { get; set; } = true;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool ShowLines { get; set; } = true;
        public bool ShowQuickCustomizeButton { get; set; } = true;
    }

    /// <summary>Shows each row as a card of CardWidth with a caption from CardCaptionFormat
    /// ({0} the view's name, {1} the row handle, {2} the card number).</summary>
    public class CardView : ColumnView
    {
        public CardAppearances Appearance { get; } = new CardAppearances();
        public string CardCaptionFormat { get; set; } = "{2}";
        public int CardWidth { get; set; } = 200;
        public int FocusedCardTopFieldIndex { get; set; }
        public CardOptionsBehavior OptionsBehavior { get; } = new CardOptionsBehavior();
        public CardOptionsView OptionsView { get; } = new CardOptionsView();
        public event CardCaptionCustomDrawEventHandler CustomDrawCardCaption;

        internal override int RowWidth(int clientWidth) { return CardWidth; }

        internal override Control CreateRowControl(int rowHandle, int width)
        {
            Control fields = base.CreateRowControl(rowHandle, width);
            Panel card = new Panel { Width = width, Height = fields.Height + 18, BorderStyle = BorderStyle.FixedSingle };
            fields.Location = new Point(0, 18);
            ((Panel)fields).BorderStyle = BorderStyle.None;
            card.Controls.Add(fields);
            card.Paint += delegate(object s, PaintEventArgs e)
            {
                CardInfo info = new CardInfo(rowHandle, card.ClientRectangle);
                // This stub draws the default caption whatever the handler did. In DevExpress a
                // handler can set Handled to paint the caption itself and skip the default.
                if (CustomDrawCardCaption != null) CustomDrawCardCaption(this, new CardCaptionCustomDrawEventArgs(info));
                string caption = string.Format(CardCaptionFormat, Name, rowHandle, rowHandle + 1);
                TextRenderer.DrawText(e.Graphics, caption, card.Font, info.CaptionInfo.CaptionTextBounds, card.ForeColor, TextFormatFlags.Left);
            };
            return card;
        }

        /// <summary>The card under a point of the grid.</summary>
        public CardHitInfo CalcHitInfo(Point point)
        {
            CardHitInfo hit = new CardHitInfo();
            for (int i = 0; i < mRowControls.Count; i++)
            {
                Control c = mRowControls[i];
                Rectangle bounds = GridControl.RectangleToClient(c.RectangleToScreen(c.ClientRectangle));
                if (bounds.Contains(point)) { hit.InCard = true; hit.RowHandle = i; }
            }
            return hit;
        }
    }
}

namespace DevExpress.XtraGrid
{
    public class GridNavigator
    {
        public string Name { get; set; }
    }

    public class GridControl : Control, ISupportInitialize
    {
        private readonly FlowLayoutPanel mPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
        private object mDataSource;
        private BaseView mMainView;

        public GridControl()
        {
            Controls.Add(mPanel);
            mPanel.MouseUp += delegate(object s, MouseEventArgs e) { OnMouseUp(e); };
        }

        public void BeginInit() { }
        public void EndInit() { }
        public GridNavigator EmbeddedNavigator { get; } = new GridNavigator();
        public ItemCollection<RepositoryItem> RepositoryItems { get; } = new ItemCollection<RepositoryItem>();
        public ItemCollection<BaseView> ViewCollection { get; } = new ItemCollection<BaseView>();

        public BaseView MainView
        {
            get { return mMainView; }
            set { mMainView = value; if (value != null && value.GridControl != this) value.GridControl = this; else RefreshDataSource(); }
        }

        public object DataSource
        {
            get { return mDataSource; }
            set
            {
                IBindingList old = mDataSource as IBindingList;
                if (old != null) old.ListChanged -= DataSourceListChanged;
                mDataSource = value;
                IBindingList list = value as IBindingList;
                if (list != null) list.ListChanged += DataSourceListChanged;
                RefreshDataSource();
            }
        }

        private void DataSourceListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType != ListChangedType.ItemChanged) RefreshDataSource();
        }

        public void RefreshDataSource()
        {
            if (mMainView != null) mMainView.RefreshData();
        }

        internal void ShowRows(ColumnView view)
        {
            mPanel.SuspendLayout();
            foreach (Control c in mPanel.Controls) c.Dispose();
            mPanel.Controls.Clear();
            List<Control> rows = new List<Control>();
            for (int i = 0; i < view.RowCount; i++)
            {
                int handle = i;
                Control row = view.CreateRowControl(i, view.RowWidth(ClientSize.Width));
                ForwardMouse(row, handle, view);
                rows.Add(row);
                mPanel.Controls.Add(row);
            }
            view.SetRowControls(rows);
            mPanel.ResumeLayout();
        }

        /// <summary>A mouse release on a row focuses it and reaches the grid's MouseUp in grid coordinates.</summary>
        private void ForwardMouse(Control control, int rowHandle, ColumnView view)
        {
            control.MouseUp += delegate(object s, MouseEventArgs e)
            {
                view.FocusedRowHandle = rowHandle;
                Point p = PointToClient(control.PointToScreen(e.Location));
                OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
            };
            foreach (Control child in control.Controls) ForwardMouse(child, rowHandle, view);
        }
    }

    public class ItemCollection<T> : Collection<T>
    {
        public void AddRange(T[] items) { foreach (T i in items) Add(i); }
    }
}
