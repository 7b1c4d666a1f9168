// Stand-in for the DevExpress WinForms suite's look-and-feel, skin and tool-tip types
// (DevExpress.Utils, .LookAndFeel, .Skins, .UserSkins), which these machines cannot have.
// Skins are DevExpress's renderer: the stand-in accepts the calls and paints nothing itself;
// appearance settings hold their values. Tool tips show as a plain WinForms ToolTip.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum ToolTipLocation { Default, BottomCenter }
    public enum ToolTipType { Default, Standard, SuperTip }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public Font Font { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
    }

    public class SuperToolTipSetupArgs
    {
        public ToolTipItem Title { get; } = new ToolTipItem();
        public ToolTipItem Contents { get; } = new ToolTipItem();
    }

    public class SuperToolTip
    {
        public string Title { get; private set; }
        public string Text { get; private set; }

        public void Setup(SuperToolTipSetupArgs args)
        {
            Title = args.Title.Text;
            Text = args.Contents.Text;
        }
    }

    public class ToolTipControlInfo
    {
        public ToolTipType ToolTipType { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public bool ImmediateToolTip { get; set; }
        public object Object { get; set; }
        public Point ToolTipPosition { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
    }

    public class ToolTipController : Component
    {
        private readonly Dictionary<Control, SuperToolTip> mTips = new Dictionary<Control, SuperToolTip>();
        private readonly ToolTip mToolTip = new ToolTip();

        public ToolTipController() { }
        public ToolTipController(IContainer container) { container.Add(this); }

        public int InitialDelay { get { return mToolTip.InitialDelay; } set { mToolTip.InitialDelay = value; } }
        public int ReshowDelay { get { return mToolTip.ReshowDelay; } set { mToolTip.ReshowDelay = value; } }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipControlInfo ActiveObjectInfo { get; private set; }
        public object ActiveObject { get { return ActiveObjectInfo == null ? null : ActiveObjectInfo.Object; } }

        public void SetSuperTip(Control control, SuperToolTip tip)
        {
            if (tip == null) mTips.Remove(control); else mTips[control] = tip;
        }

        public SuperToolTip GetSuperTip(Control control)
        {
            SuperToolTip tip;
            return mTips.TryGetValue(control, out tip) ? tip : null;
        }

        /// <summary>Shows the info's tip at its screen position; an info without object hides the tip.</summary>
        public void ShowHint(ToolTipControlInfo info)
        {
            Control owner = ActiveObjectInfo == null ? null : ActiveObjectInfo.Object as Control;
            if (owner != null) mToolTip.Hide(owner);
            ActiveObjectInfo = info.Object == null ? null : info;
            owner = info.Object as Control;
            if (owner != null && info.SuperTip != null && owner.IsHandleCreated)
            {
                string text = string.IsNullOrEmpty(info.SuperTip.Title) ? info.SuperTip.Text : info.SuperTip.Title + Environment.NewLine + info.SuperTip.Text;
                mToolTip.Show(text ?? "", owner, owner.PointToClient(info.ToolTipPosition));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) mToolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }

    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        public string SkinName { get; set; } = "DevExpress Style";
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }

        public void SetSkinStyle(string skinName)
        {
            SkinName = skinName;
            Style = LookAndFeelStyle.Skin;
            UseWindowsXPTheme = false;
        }

        public void SetWindowsXPStyle()
        {
            UseWindowsXPTheme = true;
        }
    }
}

namespace DevExpress.Skins
{
    public class SkinManager
    {
        public static SkinManager Default { get; } = new SkinManager();
        public static bool AllowFormSkins { get; private set; }

        public static void EnableFormSkins() { AllowFormSkins = true; }

        /// <summary>
        /// This stub registers nothing. DevExpress loads the skins that the assembly contains.
        /// </summary>
        public void RegisterAssembly(System.Reflection.Assembly assembly) { }
    }

    /// <summary>A skin's colours; the stand-in paints with the system colours.</summary>
    public class Skin
    {
        public string Name { get; internal set; }
        /// <summary>
        /// The colour comes back unchanged here. DevExpress maps it to the skin's own colour.
        /// </summary>
        public System.Drawing.Color GetSystemColor(System.Drawing.Color color) { return color; }
    }

    public static class CommonSkins
    {
        public static Skin GetSkin(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel)
        {
            return new Skin { Name = lookAndFeel.SkinName };
        }
    }
}

namespace DevExpress.UserSkins
{
    /// <summary>
    /// Both Register calls do nothing in this stub. DevExpress adds its bonus and Office skins.
    /// </summary>
    public class BonusSkins { public static void Register() { } }
    public class OfficeSkins { public static void Register() { } }
    public class DBSkin { }
}
