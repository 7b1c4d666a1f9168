/*
 * Describes one entry of a context menu as a tree: its text, an action delegate that receives the
 * DevExpress BarItem, an image, an item type, a checked state, a flag that starts a new group,
 * child entries and an object slot for the control built from it. AddMenuItem creates a child,
 * appends it to this item's list and returns it, so the caller can set more on it or add
 * grandchildren.
 */
using System.Collections.Generic;
using DevExpress.XtraBars;
using System.Drawing;

namespace StreamCatcher.UI{
    /// <summary>
    /// Class that represents an item in the ContextMenu
    /// </summary>
    public class MenuItem
    {
        private MenuItemType menuItemType;
        string text;
        public MenuActionDelegate action;
        private Image mImage;
        /// <summary>
        /// Starts true, so an item made with the two-argument constructor or the three-argument
        /// AddMenuItem counts as checked.
        /// </summary>
        private bool isChecked = true;
        private bool isNewGroup;
        private List<MenuItem> menuItems;
        object mMenuItemControl;

        public MenuItem(string text, MenuActionDelegate action)
        {
            this.text = text;
            this.action = action;
        }

        public MenuItem(string text, MenuActionDelegate action, MenuItemType itemType, bool check): this(text, action)
        {
            this.menuItemType = itemType;
            this.isChecked = check;
        }

        public MenuItemType MenuItemType
        {
            get { return menuItemType; }
            set { menuItemType = value; }
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public MenuActionDelegate Action
        {
            get { return action; }
            set { action = value; }
        }

        public Image Image
        {
            get { return mImage; }
            set { mImage = value; }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }

        public bool IsNewGroup
        {
            get { return isNewGroup; }
            set { isNewGroup = value; }
        }

        /// <summary>
        /// Submenu MenuItems which are contained in this MenuItem.
        /// </summary>
        public List<MenuItem> MenuItems
        {
            get
            {
                // The list is created on first read, so the getter never returns null, even after
                // the setter was given null.
                if (menuItems == null)
                {
                    menuItems = new List<MenuItem>();
                }

                return menuItems;
            }
            set { menuItems = value; }
        }

        /// <summary>
        /// Adds an MenuItem to the current MenuItem add returns the newly created MenuItem.
        /// </summary>
        public MenuItem AddMenuItem(string text, MenuActionDelegate action, Image image)
        {
            MenuItem item = new MenuItem(text, action);
            item.Image = image;
            this.MenuItems.Add(item);
            
            return item;
        }

        public MenuItem AddMenuItem(string text, MenuActionDelegate action, Image image, MenuItemType itemType, bool isChecked)
        {
            // Builds and appends through the other overload, then overwrites its defaults for
            // checked state and type.
            MenuItem item = AddMenuItem(text, action, image);
            item.isChecked = isChecked;
            item.menuItemType = itemType;
            return item;
        }

        /// <summary>
        /// Typed as object, so any control can be stored here; nothing in this class reads it.
        /// </summary>
        public object MenuItemControl
        {
            get { return mMenuItemControl; }
            set { mMenuItemControl = value; }
        }

        public delegate void MenuActionDelegate(BarItem item);

    }
}
