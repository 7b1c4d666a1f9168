namespace StreamCatcher.ImageExtractor
{
    partial class ThumbnailPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gridThumbnails = new DevExpress.XtraGrid.GridControl();
            this.cardViewThumbnails = new DevExpress.XtraGrid.Views.Card.CardView();
            this.gridColumnImage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnResolution = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnChecked = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumnWidth = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnHeight = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnContentLength = new DevExpress.XtraGrid.Columns.GridColumn();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnPopupSave = new DevExpress.XtraBars.BarButtonItem();
            this.btnPopupSaveLink = new DevExpress.XtraBars.BarButtonItem();
            this.btnPopupNavigateLink = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.gridThumbnails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardViewThumbnails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridThumbnails
            // 
            this.gridThumbnails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridThumbnails.EmbeddedNavigator.Name = "";
            this.gridThumbnails.Location = new System.Drawing.Point(0, 0);
            this.gridThumbnails.MainView = this.cardViewThumbnails;
            this.gridThumbnails.Name = "gridThumbnails";
            this.gridThumbnails.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPictureEdit1,
            this.repositoryItemCheckEdit1});
            this.gridThumbnails.Size = new System.Drawing.Size(575, 381);
            this.gridThumbnails.TabIndex = 1;
            this.gridThumbnails.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.cardViewThumbnails});
            this.gridThumbnails.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gridThumbnails_MouseUp);
            // 
            // cardViewThumbnails
            // 
            this.cardViewThumbnails.Appearance.FieldValue.Options.UseTextOptions = true;
            this.cardViewThumbnails.Appearance.FieldValue.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.cardViewThumbnails.CardCaptionFormat = "{2}";
            this.cardViewThumbnails.CardWidth = 150;
            this.cardViewThumbnails.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnImage,
            this.gridColumnName,
            this.gridColumnSize,
            this.gridColumnResolution,
            this.gridColumnChecked,
            this.gridColumnWidth,
            this.gridColumnHeight,
            this.gridColumnContentLength});
            this.cardViewThumbnails.FocusedCardTopFieldIndex = 0;
            this.cardViewThumbnails.GridControl = this.gridThumbnails;
            this.cardViewThumbnails.Name = "cardViewThumbnails";
            this.cardViewThumbnails.OptionsBehavior.FieldAutoHeight = true;
            this.cardViewThumbnails.OptionsView.ShowCardExpandButton = false;
            this.cardViewThumbnails.OptionsView.ShowFieldCaptions = false;
            this.cardViewThumbnails.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.cardViewThumbnails.OptionsView.ShowLines = false;
            this.cardViewThumbnails.OptionsView.ShowQuickCustomizeButton = false;
            this.cardViewThumbnails.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
            this.cardViewThumbnails.CustomDrawCardCaption += new DevExpress.XtraGrid.Views.Card.CardCaptionCustomDrawEventHandler(this.cardViewThumbnails_CustomDrawCardCaption);
            // 
            // gridColumnImage
            // 
            this.gridColumnImage.Caption = "gridColumnImage";
            this.gridColumnImage.ColumnEdit = this.repositoryItemPictureEdit1;
            this.gridColumnImage.FieldName = "Image";
            this.gridColumnImage.Name = "gridColumnImage";
            this.gridColumnImage.OptionsColumn.AllowEdit = false;
            this.gridColumnImage.OptionsColumn.AllowFocus = false;
            this.gridColumnImage.Visible = true;
            this.gridColumnImage.VisibleIndex = 0;
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.CustomHeight = 100;
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            this.repositoryItemPictureEdit1.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            // 
            // gridColumnName
            // 
            this.gridColumnName.Caption = "gridColumnName";
            this.gridColumnName.FieldName = "Name";
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.OptionsColumn.AllowEdit = false;
            this.gridColumnName.OptionsColumn.AllowFocus = false;
            // 
            // gridColumnSize
            // 
            this.gridColumnSize.Caption = "gridColumnSize";
            this.gridColumnSize.FieldName = "Size";
            this.gridColumnSize.Name = "gridColumnSize";
            this.gridColumnSize.OptionsColumn.AllowEdit = false;
            this.gridColumnSize.OptionsColumn.AllowFocus = false;
            this.gridColumnSize.Visible = true;
            this.gridColumnSize.VisibleIndex = 2;
            // 
            // gridColumnResolution
            // 
            this.gridColumnResolution.Caption = "gridColumnResolution";
            this.gridColumnResolution.FieldName = "Resolution";
            this.gridColumnResolution.Name = "gridColumnResolution";
            this.gridColumnResolution.OptionsColumn.AllowEdit = false;
            this.gridColumnResolution.OptionsColumn.AllowFocus = false;
            this.gridColumnResolution.Visible = true;
            this.gridColumnResolution.VisibleIndex = 1;
            // 
            // gridColumnChecked
            // 
            this.gridColumnChecked.Caption = "gridColumnChecked";
            this.gridColumnChecked.ColumnEdit = this.repositoryItemCheckEdit1;
            this.gridColumnChecked.FieldName = "Checked";
            this.gridColumnChecked.Name = "gridColumnChecked";
            this.gridColumnChecked.OptionsColumn.AllowFocus = false;
            this.gridColumnChecked.Visible = true;
            this.gridColumnChecked.VisibleIndex = 3;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // gridColumnWidth
            // 
            this.gridColumnWidth.Caption = "gridColumnWidth";
            this.gridColumnWidth.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gridColumnWidth.FieldName = "Width";
            this.gridColumnWidth.Name = "gridColumnWidth";
            this.gridColumnWidth.OptionsColumn.AllowEdit = false;
            this.gridColumnWidth.OptionsColumn.AllowFocus = false;
            // 
            // gridColumnHeight
            // 
            this.gridColumnHeight.Caption = "gridColumnHeight";
            this.gridColumnHeight.FieldName = "Height";
            this.gridColumnHeight.Name = "gridColumnHeight";
            this.gridColumnHeight.OptionsColumn.AllowEdit = false;
            this.gridColumnHeight.OptionsColumn.AllowFocus = false;
            // 
            // gridColumnContentLength
            // 
            this.gridColumnContentLength.Caption = "gridColumnContentLength";
            this.gridColumnContentLength.FieldName = "ContentLength";
            this.gridColumnContentLength.Name = "gridColumnContentLength";
            this.gridColumnContentLength.OptionsColumn.AllowEdit = false;
            this.gridColumnContentLength.OptionsColumn.AllowFocus = false;
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPopupSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPopupSaveLink),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPopupNavigateLink)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // btnPopupSave
            // 
            this.btnPopupSave.Caption = StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.save");
            this.btnPopupSave.Glyph = StreamCatcher.Properties.Resources.Save_16;
            this.btnPopupSave.Id = 0;
            this.btnPopupSave.Name = "btnPopupSave";
            this.btnPopupSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPopupSave_ItemClick);
            // 
            // btnPopupSaveLink
            // 
            this.btnPopupSaveLink.Caption = StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.verlinktesBildSpeichern");
            this.btnPopupSaveLink.Id = 1;
            this.btnPopupSaveLink.Name = "btnPopupSaveLink";
            this.btnPopupSaveLink.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPopupSaveLink_ItemClick);
            // 
            // btnPopupNavigateLink
            // 
            this.btnPopupNavigateLink.Caption = StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.linkOeffnen");
            this.btnPopupNavigateLink.Id = 2;
            this.btnPopupNavigateLink.Name = "btnPopupNavigateLink";
            this.btnPopupNavigateLink.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPopupNavigateLink_ItemClick);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnPopupSave,
            this.btnPopupSaveLink,
            this.btnPopupNavigateLink});
            this.barManager1.MaxItemId = 3;
            // 
            // ThumbnailPanel
            // 
            this.Controls.Add(this.gridThumbnails);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ThumbnailPanel";
            this.Size = new System.Drawing.Size(575, 381);
            ((System.ComponentModel.ISupportInitialize)(this.gridThumbnails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardViewThumbnails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraGrid.GridControl gridThumbnails;
        private DevExpress.XtraGrid.Views.Card.CardView cardViewThumbnails;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnImage;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSize;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnResolution;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnChecked;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnWidth;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnHeight;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnContentLength;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem btnPopupSave;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem btnPopupSaveLink;
        private DevExpress.XtraBars.BarButtonItem btnPopupNavigateLink;
    }
}
