/*
 * A DevExpress user control that shows a bound list of ImageItem objects as cards and lets the
 * user filter them by byte size, tick them, and act on one card through a right-click menu. Items
 * sets the grid's data source. The size filters do two things with the same bounds: they set a
 * grid filter on the ContentLength column, and they rebuild filteredList, which SetAllChecked
 * works on. GetCheckedImageGridItems reads the full Items list instead. A right click records the
 * card under the mouse, and the menu handlers raise SaveSingularImage, SaveLinkImage or
 * SiteUriChanged with that item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using JalleTec.Media.Core.ImageExtractor;
using JalleTec.Media.Core.Base;
using DevExpress.XtraEditors;
using StreamCatcher.Main;
using StreamCatcher.Config;
using DevExpress.XtraGrid.Columns;

namespace StreamCatcher.ImageExtractor
{
    public partial class ThumbnailPanel : DevExpress.XtraEditors.XtraUserControl, ISiteUriChanged
    {
        private string[] mVisibleAttributes;
        /// <summary>
        /// Holds the items that bulk checking applies to. It is the whole list until a size filter
        /// narrows it, and Items or ClearFilter reset it to the whole list.
        /// </summary>
        private BindingList<ImageItem> filteredList;
        public event ImageItemEventDelegate SaveSingularImage;
        public event ImageItemEventDelegate SaveLinkImage;
        private ImageItem mCurrentImageItem;

        public ThumbnailPanel()
        {
            this.InitializeComponent();
            // Items reads the grid's data source through an `as` cast, so filteredList starts as
            // that list, or null if the source is not a BindingList of ImageItem.
            this.filteredList = Items;
        }

        public string[] VisibleAttributes
        {
            get
            {
                return this.mVisibleAttributes;
            }
            set
            {
                this.mVisibleAttributes = value;
                // A null array leaves every column as it was. Otherwise all columns are hidden
                // first, then only those whose field name matches are shown; unknown names are
                // skipped.
                if (this.mVisibleAttributes != null)
                {
                    for (int i = 0; i < this.cardViewThumbnails.Columns.Count; i++)
                    {
                        this.cardViewThumbnails.Columns[i].Visible = false;
                    }
                    for (int i = 0; i < this.mVisibleAttributes.Length; i++)
                    {
                        GridColumn col = this.cardViewThumbnails.Columns.ColumnByFieldName(this.mVisibleAttributes[i]);
                        if (col != null)
                        {
                            col.Visible = true;
                        }
                    }
                }
            }
        }

        public void ClearFilter()
        {
            this.gridColumnContentLength.ClearFilter();
            // Widens filteredList back to the whole data source so that SetAllChecked again
            // reaches every item.
            this.filteredList = this.gridThumbnails.DataSource as BindingList<ImageItem>;
        }

        public void SmallFilter()
        {
            // The configured sizes are in kilobytes and multiplied by 1024 to get bytes; a small
            // limit of 50 gives the range 0 to 51200.
            int smaller = UserConfiguration.GetInstance().PictureConfiguration.PictureSizeSmall;
            this.SetFilter(0, smaller * 1024);
        }

        public void MediumFilter()
        {
            int smaller = UserConfiguration.GetInstance().PictureConfiguration.PictureSizeSmall;
            int bigger = UserConfiguration.GetInstance().PictureConfiguration.PictureSizeMedium;
            // Both bounds are inclusive, so an item of exactly smaller * 1024 bytes falls in both
            // the small and the medium band.
            this.SetFilter(smaller * 1024, bigger * 1024);
        }

        public void BigFilter()
        {
            int bigger = UserConfiguration.GetInstance().PictureConfiguration.PictureSizeMedium;
            // int.MaxValue as the upper bound leaves the big band without an upper limit.
            this.SetFilter(bigger * 1024, int.MaxValue);
        }

        private void SetFilter(int minLength, int maxLength)
        {
            this.gridColumnContentLength.ClearFilter();

            // The grid filter and the loop below use the same bounds, so that checking all reaches
            // exactly the cards left visible. Items must be set before a filter is applied.
            this.gridColumnContentLength.FilterInfo = new ColumnFilterInfo(string.Format("[ContentLength] >= {0} AND [ContentLength] <= {1}", minLength, maxLength), "");

            this.filteredList = new BindingList<ImageItem>();
            foreach (ImageItem imageItem in (this.gridThumbnails.DataSource as BindingList<ImageItem>))
            {
                if (imageItem.ContentLength >= minLength && imageItem.ContentLength <= maxLength)
                {
                    this.filteredList.Add(imageItem);
                }
            }
        }

        public BindingList<ImageItem> Items
        {
            get
            {
                return this.gridThumbnails.DataSource as BindingList<ImageItem>;
            }
            set
            {
                // Assigning a new list makes filteredList the whole new list.
                this.filteredList = value;
                this.gridThumbnails.DataSource = value;
            }
        }

        public void SetAllChecked(bool value)
        {
            if (this.filteredList != null)
            {
                foreach (ImageItem imageItem in this.filteredList)
                {
                    imageItem.Checked = value;
                }
            }
        }

        public List<ImageItem> GetCheckedImageGridItems()
        {
            // While the check-box editor is open, moving focus to row handle -1 closes it so that
            // a pending tick reaches its item before the list is read.
            if (this.cardViewThumbnails.ActiveEditor != null)
            {
                this.cardViewThumbnails.FocusedRowHandle = -1;
            }
            // Reads the full Items list, so checked items hidden by a size filter are still
            // returned.
            List<ImageItem> checkedList = new List<ImageItem>();
            if (this.Items != null)
            {
                foreach (ImageItem imageItem in this.Items)
                {
                    if (imageItem.Checked) checkedList.Add(imageItem);
                }
            }
            return checkedList;
        }

        private void gridThumbnails_MouseUp(object sender, MouseEventArgs e)
        {

            if (e.Button == MouseButtons.Right)
            {
                
                DevExpress.XtraGrid.Views.Card.ViewInfo.CardHitInfo hitInfo = this.cardViewThumbnails.CalcHitInfo(e.Location);
                if (hitInfo.InCard)
                {
                    // The row handle is converted to a data-source index because the card order
                    // can differ from the list order, for example under a filter.
                    ImageItem item = this.Items[this.cardViewThumbnails.GetDataSourceRowIndex(hitInfo.RowHandle)];

                    // The Save entry stays enabled in every case. The two link entries are
                    // exclusive: an image link can be saved, and any other link can be opened.
                    if (item.LinkUri != null)
                    {
                        // The test ignores case and looks only at the path, so an image served
                        // through a query string counts as a page to open.
                        string linkPath = item.LinkUri.AbsolutePath.ToLower();
                        if (linkPath.EndsWith(".jpg") || linkPath.EndsWith(".jpeg") || linkPath.EndsWith(".png") || linkPath.EndsWith(".gif"))
                        {
                            btnPopupSaveLink.Enabled = true;
                            btnPopupNavigateLink.Enabled = false;
                        }
                        else
                        {
                            btnPopupSaveLink.Enabled = false;
                            btnPopupNavigateLink.Enabled = true;
                        }
                    }
                    else
                    {
                        btnPopupSaveLink.Enabled = false;
                        btnPopupNavigateLink.Enabled = false;
                    }
                    // Kept so that the menu handlers, which receive no card information, know
                    // which item the menu was opened for.
                    this.mCurrentImageItem = item;
                    this.popupMenu1.ShowPopup(this.PointToScreen(e.Location));

                }
                

            }
        }


        private void btnPopupSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // With no subscriber or no recorded item, the click does nothing.
            if (this.mCurrentImageItem != null && SaveSingularImage != null)
            {
                SaveSingularImage(this, this.mCurrentImageItem);
            }
        }

        public event SiteUriChangedDelegate SiteUriChanged;

        private void btnPopupNavigateLink_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (this.mCurrentImageItem != null && SiteUriChanged != null)
            {
                // Passes the card's link URI on to whoever handles SiteUriChanged.
                SiteUriChanged(this, new SiteUriChangedArgs(this.mCurrentImageItem.LinkUri));
            }
        }

        private void btnPopupSaveLink_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (this.mCurrentImageItem != null && SaveLinkImage != null)
            {
                SaveLinkImage(this, this.mCurrentImageItem);
            }

        }

        private void cardViewThumbnails_CustomDrawCardCaption(object sender, DevExpress.XtraGrid.Views.Card.CardCaptionCustomDrawEventArgs e)
        {
            DevExpress.XtraGrid.Views.Card.ViewInfo.CardInfo info = e.CardInfo as DevExpress.XtraGrid.Views.Card.ViewInfo.CardInfo;
            // Moves the caption text to start 8 pixels to the right of the card's left edge.
            info.CaptionInfo.CaptionTextBounds.X = info.Bounds.X + 8;
        }
    }
}
