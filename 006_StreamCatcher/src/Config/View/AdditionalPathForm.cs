/*
 * Shows a dialog where the user edits a list of extra folder paths in a grid, each row with a
 * check box for whether it is used. The constructor lays out the controls, sets localized captions
 * and then copies the caller's entries into a binding list that the grid edits. Any entry whose
 * folder no longer exists comes in unchecked. The add, remove and cell-button handlers change that
 * list and refresh the grid, and the OK button closes the form with DialogResult.OK so the caller
 * can read AdditionalPaths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using StreamCatcher.Config.Model;
using StreamCatcher.Main;
using StreamCatcher.Services.UI;

namespace StreamCatcher.Config.View
{
    public class AdditionalPathForm : DevExpress.XtraEditors.XtraForm
    {
        #region FIELDS

        /// <summary>
        /// Holds copies made in Init, not the caller's objects, so edits here leave the list passed
        /// to the constructor unchanged.
        /// </summary>
        BindingList<AdditionalPath> _additionalPaths;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl _pathGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.SimpleButton _okSimpleButton;
        private DevExpress.XtraGrid.Columns.GridColumn _gridColumn1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit _repositoryItemCheckEdit;
        private DevExpress.XtraGrid.Columns.GridColumn _gridColumn2;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit _repositoryItemButtonEdit;
        private DevExpress.XtraEditors.SimpleButton _addNewPathSimpleButton;
        private DevExpress.XtraEditors.SimpleButton _removePathSimpleButton;

        #endregion

        #region PROPERTIES

        /// <summary>
        /// The caller reads this after the dialog closes; grid edits, additions and removals all
        /// land in this list.
        /// </summary>
        public BindingList<AdditionalPath> AdditionalPaths
        {
            get { return _additionalPaths; }
        }

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// InitializeComponent must run first, because Localize and Init both use the controls it
        /// creates.
        /// </summary>
        public AdditionalPathForm(List<AdditionalPath> additionalPaths)
        {
            InitializeComponent();
            this.Localize();
            this.Init(additionalPaths);
        }

        #endregion

        #region METHODS

        private void Init(List<AdditionalPath> additionalPaths)
        {
            this._additionalPaths = new BindingList<AdditionalPath>();
            // The field names bind the check column to AdditionalPath.Active and the path column
            // to AdditionalPath.Path, ahead of setting the data source.
            this._gridColumn1.FieldName = "Active";
            this._gridColumn2.FieldName = "Path";
            _pathGridControl.DataSource = _additionalPaths;

            foreach (AdditionalPath path in additionalPaths)
            {
                // Active is true only if it was true and the folder still exists; an active entry
                // whose folder is gone arrives unchecked but keeps its path.
                this._additionalPaths.Add(new AdditionalPath() { Active = path.Active && System.IO.Directory.Exists(path.Path), Path = path.Path });
            }
        }

        /// <summary>
        /// Handles the button inside a path cell and writes the chosen folder into the focused row;
        /// cancelling the folder dialog changes nothing.
        /// </summary>
        private void _repositoryItemButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog() { ShowNewFolderButton = false };
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                AdditionalPath focusedPath = gridView1.GetFocusedRow() as AdditionalPath;
                // With no focused row, for example an empty grid, nothing is written.
                if (focusedPath != null)
                    focusedPath.Path = dialog.SelectedPath;
                // Refreshes the view so the edited cell shows the chosen folder.
                gridView1.RefreshData();
            }
        }

        private void Localize()
        {
            _gridColumn1.Caption = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.diesenPfadBenutzen");
            _gridColumn2.Caption = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.pfad");
            _okSimpleButton.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.btnOK");
            _addNewPathSimpleButton.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.neuenPfadHinzufuegen");
            _removePathSimpleButton.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.pfadEntfernen");
            this.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.neuenPfadHinzufuegen");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The ButtonClick and Click handlers are wired here, and AcceptButton makes Enter act as
        /// the OK button.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdditionalPathForm));
            this._pathGridControl = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this._repositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this._gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this._repositoryItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this._okSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this._addNewPathSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this._removePathSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this._pathGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemButtonEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // _pathGridControl
            // 
            this._pathGridControl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this._pathGridControl.EmbeddedNavigator.Name = "";
            this._pathGridControl.Location = new Point(12, 12);
            this._pathGridControl.MainView = this.gridView1;
            this._pathGridControl.Name = "_pathGridControl";
            this._pathGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._repositoryItemCheckEdit,
            this._repositoryItemButtonEdit});
            this._pathGridControl.Size = new Size(638, 253);
            this._pathGridControl.TabIndex = 0;
            this._pathGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._gridColumn1,
            this._gridColumn2});
            this.gridView1.GridControl = this._pathGridControl;
            this.gridView1.Name = "gridView1";
            // 
            // _gridColumn1
            // 
            this._gridColumn1.Caption = "gridColumn1";
            this._gridColumn1.ColumnEdit = this._repositoryItemCheckEdit;
            this._gridColumn1.Name = "_gridColumn1";
            this._gridColumn1.Visible = true;
            this._gridColumn1.VisibleIndex = 0;
            this._gridColumn1.Width = 101;
            // 
            // _repositoryItemCheckEdit
            // 
            this._repositoryItemCheckEdit.AutoHeight = false;
            this._repositoryItemCheckEdit.Name = "_repositoryItemCheckEdit";
            // 
            // _gridColumn2
            // 
            this._gridColumn2.Caption = "gridColumn2";
            this._gridColumn2.ColumnEdit = this._repositoryItemButtonEdit;
            this._gridColumn2.Name = "_gridColumn2";
            this._gridColumn2.Visible = true;
            this._gridColumn2.VisibleIndex = 1;
            this._gridColumn2.Width = 516;
            // 
            // _repositoryItemButtonEdit
            // 
            this._repositoryItemButtonEdit.AutoHeight = false;
            this._repositoryItemButtonEdit.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
            this._repositoryItemButtonEdit.Name = "_repositoryItemButtonEdit";
            this._repositoryItemButtonEdit.ButtonClick += new ButtonPressedEventHandler(this._repositoryItemButtonEdit_ButtonClick);
            // 
            // _okSimpleButton
            // 
            this._okSimpleButton.Location = new Point(575, 271);
            this._okSimpleButton.Name = "_okSimpleButton";
            this._okSimpleButton.Size = new Size(75, 23);
            this._okSimpleButton.TabIndex = 1;
            this._okSimpleButton.Text = "ok";
            this._okSimpleButton.Click += new EventHandler(this._okSimpleButton_Click);
            // 
            // _addNewPathSimpleButton
            // 
            this._addNewPathSimpleButton.Location = new Point(435, 271);
            this._addNewPathSimpleButton.Name = "_addNewPathSimpleButton";
            this._addNewPathSimpleButton.Size = new Size(134, 23);
            this._addNewPathSimpleButton.TabIndex = 2;
            this._addNewPathSimpleButton.Text = "neuen pfad hinzufügen";
            this._addNewPathSimpleButton.Click += new EventHandler(this._addNewPathSimpleButton_Click);
            // 
            // _removePathSimpleButton
            // 
            this._removePathSimpleButton.Location = new Point(295, 271);
            this._removePathSimpleButton.Name = "_removePathSimpleButton";
            this._removePathSimpleButton.Size = new Size(134, 23);
            this._removePathSimpleButton.TabIndex = 3;
            this._removePathSimpleButton.Text = "pfad entfernen";
            this._removePathSimpleButton.Click += new EventHandler(this._removePathSimpleButton_Click);
            // 
            // AdditionalPathForm
            // 
            this.AcceptButton = this._okSimpleButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(662, 306);
            this.Controls.Add(this._removePathSimpleButton);
            this.Controls.Add(this._addNewPathSimpleButton);
            this.Controls.Add(this._okSimpleButton);
            this.Controls.Add(this._pathGridControl);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AdditionalPathForm";
            this.Text = "AdditionalPathForm";
            ((System.ComponentModel.ISupportInitialize)(this._pathGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemButtonEdit)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region EVENT HANDLERS

        private void _okSimpleButton_Click(object sender, EventArgs e)
        {
            // A form closed by its window box yields Cancel instead, which lets a caller tell the
            // two apart.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion

        #region EVENT HANDLERS

        private void _addNewPathSimpleButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog() { ShowNewFolderButton = false };
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // New entries start checked; cancelling the folder dialog adds nothing.
                _additionalPaths.Add(new AdditionalPath() { Active = true, Path = dialog.SelectedPath });
                gridView1.RefreshData();
            }
        }

        private void _removePathSimpleButton_Click(object sender, EventArgs e)
        {
            int[] selectedRows = gridView1.GetSelectedRows();
            // With no row selected, this branch is skipped and an info message is shown instead.
            if (selectedRows.Length > 0)
            {
                // The selected row handles follow the grid's sorting and grouping, not the list, so
                // the paths are taken from the grid first and then removed from the list.
                AdditionalPath[] selectedPaths = new AdditionalPath[selectedRows.Length];
                for (int i = 0; i < selectedRows.Length; i++)
                    selectedPaths[i] = gridView1.GetRow(selectedRows[i]) as AdditionalPath;
                // Remove matches by reference, so the objects taken from the grid rows are exactly
                // the list items removed.
                foreach (AdditionalPath selectedPath in selectedPaths)
                    _additionalPaths.Remove(selectedPath);

                gridView1.RefreshData();
                // Returning here keeps the no-selection message from showing after a removal.
                return;
            }

            ErrorHandling.ShowInfoMessage(StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.sieMuessenEinenPfadAusgeaehltHaben"));
        }
        #endregion
    }
}
