// Stand-in for the DevExpress WinForms bars (DevExpress.XtraBars and its Docking, Localization and
// Ribbon namespaces), which these machines cannot have. Items and links are kept as given; a
// PopupMenu shows its links as a WinForms context menu and raises the items' ItemClick.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public enum DockVisibility { Visible, Hidden, AutoHide }
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
}

namespace DevExpress.XtraBars.Localization
{
    public enum BarString { PopupMenuEditor }

    /// <summary>The strings the bars show; set Active to a subclass to translate them.</summary>
    public class BarLocalizer
    {
        private static BarLocalizer sActive = new BarLocalizer();
        public static BarLocalizer Active { get { return sActive; } set { sActive = value ?? new BarLocalizer(); } }
        public virtual string GetLocalizedString(BarString id) { return "Menu"; }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonQuickAccessToolbar
    {
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    }

    /// <summary>
    /// This ribbon paints nothing and only holds its lists, while the DevExpress ribbon draws its
    /// items across the form.
    /// </summary>
    public class RibbonControl : Control
    {
        public Collection<BarItem> Items { get; } = new Collection<BarItem>();
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
    }
}

namespace DevExpress.XtraBars
{
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
    }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItem : Component
    {
        public string Caption { get; set; }
        public string Hint { get; set; }
        public Image Glyph { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public bool Enabled { get; set; } = true;
        public BarManager Manager { get; set; }
        public event ItemClickEventHandler ItemClick;

        /// <summary>Raises ItemClick as a click on one of the item's links does.</summary>
        public virtual void PerformClick()
        {
            if (Enabled && ItemClick != null) ItemClick(this, new ItemClickEventArgs(this));
        }
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption)
        {
            Caption = caption;
            if (manager != null) manager.Items.Add(this);
        }
    }

    public class BarCheckItem : BarItem
    {
        public BarCheckItem() { }
        public BarCheckItem(BarManager manager, bool check)
        {
            Checked = check;
            if (manager != null) manager.Items.Add(this);
        }

        public bool Checked { get; set; }
        public event ItemClickEventHandler CheckedChanged;

        public override void PerformClick()
        {
            if (!Enabled) return;
            Checked = !Checked;
            base.PerformClick();
            if (CheckedChanged != null) CheckedChanged(this, new ItemClickEventArgs(this));
        }
    }

    public class BarItemLink
    {
        public BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
        public bool BeginGroup { get; set; }
    }

    public class BarItemLinkCollection : Collection<BarItemLink>
    {
        public BarItemLink Add(BarItem item) { return Add(item, false); }
        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            BarItemLink link = new BarItemLink(item) { BeginGroup = beginGroup };
            Add(link);
            return link;
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; private set; }
        public bool BeginGroup { get; private set; }
    }

    public class LinksInfo : Collection<LinkPersistInfo>
    {
        internal BarItemLinkCollection Links;
        public void AddRange(LinkPersistInfo[] infos) { foreach (LinkPersistInfo i in infos) Add(i); }
        protected override void InsertItem(int index, LinkPersistInfo item)
        {
            base.InsertItem(index, item);
            Links.Add(item.Item, item.BeginGroup);
        }
    }

    /// <summary>An item that holds links to other items: a sub menu, a bar or a popup menu.</summary>
    public class BarLinksHolder : BarItem
    {
        public BarLinksHolder() { LinksPersistInfo.Links = ItemLinks; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();

        public BarItemLink AddItem(BarItem item, LinkPersistInfo info)
        {
            LinksPersistInfo.Add(new LinkPersistInfo(item, info.BeginGroup));
            return ItemLinks[ItemLinks.Count - 1];
        }
    }

    public class BarSubItem : BarLinksHolder
    {
        public BarSubItem() { }
        public BarSubItem(BarManager manager, string caption)
        {
            Caption = caption;
            if (manager != null) manager.Items.Add(this);
        }
    }

    /// <summary>
    /// A Bar here is only a list of links and is never drawn on the manager's Form, while
    /// DevExpress shows bars docked on that form.
    /// </summary>
    public class Bar : BarLinksHolder
    {
        public string BarName { get; set; }
        public string Text { get; set; }
    }

    public class BarDockControl : Control { }

    public class BarItems : Collection<BarItem>
    {
        public void AddRange(BarItem[] items) { foreach (BarItem i in items) Add(i); }
    }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager() { }
        public BarManager(IContainer container) { container.Add(this); }
        public void BeginInit() { }
        public void EndInit() { }

        public BarItems Items { get; } = new BarItems();
        public Collection<BarDockControl> DockControls { get; } = new Collection<BarDockControl>();
        public Control Form { get; set; }
        public int MaxItemId { get; set; }
    }

    /// <summary>Shows its links as a WinForms context menu.</summary>
    public class PopupMenu : BarLinksHolder, ISupportInitialize
    {
        private readonly ContextMenuStrip mMenu = new ContextMenuStrip();

        public PopupMenu() { }
        public PopupMenu(IContainer container) { container.Add(this); }
        public void BeginInit() { }
        public void EndInit() { }

        public void ShowPopup(Point screenPosition)
        {
            mMenu.Items.Clear();
            foreach (BarItemLink link in ItemLinks)
            {
                BarItem item = link.Item;
                if (link.BeginGroup && mMenu.Items.Count > 0) mMenu.Items.Add(new ToolStripSeparator());
                ToolStripItem entry = mMenu.Items.Add(item.Caption, item.Glyph, delegate { item.PerformClick(); });
                entry.Enabled = item.Enabled;
            }
            mMenu.Show(screenPosition);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) mMenu.Dispose();
            base.Dispose(disposing);
        }
    }
}
