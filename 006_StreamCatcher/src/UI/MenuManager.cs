/*
 * Builds DevExpress menu bars and ribbon toolbar entries from a tree of MenuItem objects. Leaf
 * items become check or button items, and items with children become sub-menus filled recursively.
 * Each created bar item stores its MenuItem in Tag, and the MenuItem gets the bar item back in
 * MenuItemControl. One click handler reads that Tag to run the MenuItem's Action, so bar and
 * ribbon entries share one dispatch path. One shared instance is created on the first GetInstance
 * call and returned from then on.
 */
using System;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;

namespace StreamCatcher.UI
{
    public class MenuManager
    {
        private static MenuManager mInstance;

        private MenuManager()
        {
        }

        public static MenuManager GetInstance()
        {
            if (mInstance == null)
            {
                mInstance = new MenuManager();
            }
            return mInstance;
        }

        /// <summary>
        /// Names the bar after the root item and adds the root's children, not the root itself, as
        /// the bar's top-level entries.
        /// </summary>
        public void AddItemToMenuBar(BarManager manager, Bar bar, MenuItem item)
        {
            bar.BarName = item.Text;
            bar.Text = item.Text;

            foreach (MenuItem menuItem in item.MenuItems)
            {
                AddMenuItemToMenuBar(manager, bar, menuItem);
            }
        }

        /// <summary>
        /// Adds only the root's first child to the ribbon toolbar, with Id 0; that child's own
        /// children are nested under it.
        /// </summary>
        public void AddItemToRibbon(RibbonControl ribbon, MenuItem item)
        {            
            int counter = 0;
            
            AddMenuItemToRibbonToolbar(ribbon, null, item.MenuItems[0], counter++);            
        }

        /// <summary>
        /// A top-level call (menuBar null) adds the item to the ribbon's item collection and its
        /// toolbar. Recursive calls for sub-menu children link each item into the parent BarSubItem
        /// and pass -1 as Id.
        /// </summary>
        private void AddMenuItemToRibbonToolbar(RibbonControl ribbon, BarLinksHolder menuBar, MenuItem item, int id)
        {
            BarItem barItem;
            if (item.MenuItems.Count == 0)
            {
                if (item.MenuItemType == MenuItemType.CheckBox)
                {
                    // Check items raise the shared handler on CheckedChanged rather than
                    // ItemClick, so toggling the check runs the Action.
                    barItem = new BarCheckItem();
                    ((BarCheckItem)barItem).Checked = item.IsChecked;
                    barItem.Caption = item.Text;
                    (barItem as BarCheckItem).CheckedChanged += new ItemClickEventHandler(barItem_ItemClick);
                }
                else
                {
                    barItem = new BarButtonItem();
                    barItem.Caption = item.Text;
                    barItem.ItemClick += new ItemClickEventHandler(barItem_ItemClick);
                }

                barItem.Hint = item.Text;
                if (item.Image != null)
                {
                    barItem.Glyph = item.Image;
                }
            }
            else
            {
                barItem = new BarSubItem();
                Console.WriteLine(barItem.Id);
                barItem.Caption = item.Text;
                foreach (MenuItem menuItem in item.MenuItems)
                {
                    AddMenuItemToRibbonToolbar(ribbon, (BarSubItem)barItem, menuItem, -1);
                }
            }

            barItem.Tag = item;
            barItem.Id = id;
            item.MenuItemControl = barItem;
            if (menuBar != null)
            {
                // IsNewGroup goes into the link info and is also set on the returned link so a
                // group separator appears before the item.
                BarItemLink link = menuBar.AddItem(barItem, new LinkPersistInfo(barItem, item.IsNewGroup));
                if (item.IsNewGroup)
                {
                    link.BeginGroup = true;
                }
            }
            else
            {
                ribbon.Items.Add(barItem);
                ribbon.Toolbar.ItemLinks.Add(barItem, item.IsNewGroup);
            }
        }

        /// <summary>
        /// Unlike the ribbon path, items are created through the BarManager constructors, and every
        /// item, top-level or nested, is linked into the holder passed in.
        /// </summary>
        private void AddMenuItemToMenuBar(BarManager manager, BarLinksHolder menuBar, MenuItem item)
        {
            BarItem barItem;
            if (item.MenuItems.Count == 0)
            {
                if (item.MenuItemType == MenuItemType.CheckBox)
                {
                    barItem = new BarCheckItem(manager, item.IsChecked);
                    barItem.Caption = item.Text;
                    (barItem as BarCheckItem).CheckedChanged += new ItemClickEventHandler(barItem_ItemClick);
                }
                else
                {
                    barItem = new BarButtonItem(manager, item.Text);
                    barItem.ItemClick += new ItemClickEventHandler(barItem_ItemClick);
                }
                
                barItem.Hint = item.Text;
                if (item.Image != null)
                {
                    barItem.Glyph = item.Image;
                }                
            }
            else
            {
                barItem = new BarSubItem(manager, item.Text);
                foreach (MenuItem menuItem in item.MenuItems)
                {
                    AddMenuItemToMenuBar(manager, (BarSubItem)barItem, menuItem);
                }                
            }
            
            barItem.Tag = item;
            item.MenuItemControl = barItem;
            BarItemLink link = menuBar.AddItem(barItem, new LinkPersistInfo(barItem, item.IsNewGroup));
            if (item.IsNewGroup)
            {
                link.BeginGroup = true;
            }
        }

        /// <summary>
        /// Serves both clicks and check changes; items whose Tag is not a MenuItem, or whose Action
        /// is null, are ignored.
        /// </summary>
        private void barItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            MenuItem item = e.Item.Tag as MenuItem;
            if (item != null)
            {
                if (item.Action != null)
                {
                    item.Action(e.Item);
                }
            }
        }
    }
}
