/*
 * Shows a 16-by-16 information icon that pops up a DevExpress SuperToolTip with a title and text
 * while the mouse is over it. InitControl must be called after construction: it stores the strings
 * and wires the icon's mouse enter and leave handlers, so no tooltip appears before it. Entering
 * the icon shows the tip at the icon's top-right corner, and leaving hides it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace StreamCatcher.UI.Utils
{
    public class InfoControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelInfo;
        private DevExpress.Utils.ToolTipController toolTipController;

        private string mTitle;
        private string mText;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelInfo = new System.Windows.Forms.Panel();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.SuspendLayout();
            // 
            // panelInfo
            // 
            this.panelInfo.BackgroundImage = global::StreamCatcher.Properties.Resources.Symbol_Information_16;
            this.panelInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelInfo.Location = new System.Drawing.Point(0, 0);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Size = new System.Drawing.Size(16, 16);
            this.toolTipController.SetSuperTip(this.panelInfo, null);
            this.panelInfo.TabIndex = 3;
            // 
            // toolTipController
            // 
            this.toolTipController.InitialDelay = 200;
            this.toolTipController.ReshowDelay = 300;
            this.toolTipController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            // 
            // InfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelInfo);
            this.Name = "InfoControl";
            this.Size = new System.Drawing.Size(56, 50);
            this.toolTipController.SetSuperTip(this, null);
            this.ResumeLayout(false);

        }

        #endregion

        #region Constructor
        public InfoControl() {
            InitializeComponent();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Each call adds another pair of handlers. The strings are read at show time, so a later
        /// call changes what the next tip displays.
        /// </summary>
        public void InitControl(string title, string text)
        {
            this.panelInfo.MouseLeave += new EventHandler(panelInfo_MouseLeave);
            this.panelInfo.MouseEnter += new EventHandler(panelInfo_MouseEnter);

            this.mTitle = title;
            this.mText = text;
        }
        
        #endregion


        private void ShowSuperToolTip()
        {

            // Skipped while this control is already the active tooltip object, so repeated enter
            // events do not rebuild the tip.
            if (!this.Equals(this.toolTipController.ActiveObject))
            {
                // The SuperToolTip is created on the first show, registered for this control and
                // then reused; its title and contents are refilled on each show.
                DevExpress.Utils.SuperToolTip t = this.toolTipController.GetSuperTip(this);
                if (t == null)
                {
                    t = new DevExpress.Utils.SuperToolTip();
                    this.toolTipController.SetSuperTip(this, t);
                }

                DevExpress.Utils.ToolTipControlInfo ci = new DevExpress.Utils.ToolTipControlInfo();
                ci.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
                ci.SuperTip = t;
                ci.ImmediateToolTip = false;
                ci.Object = this;
                // Screen coordinates of the icon's top-right corner.
                ci.ToolTipPosition = this.panelInfo.PointToScreen(new Point(this.panelInfo.Width, 0));
                ci.ToolTipLocation = DevExpress.Utils.ToolTipLocation.BottomCenter;

                DevExpress.Utils.SuperToolTipSetupArgs args = new DevExpress.Utils.SuperToolTipSetupArgs();

                args.Title.Text = this.mTitle;
                args.Contents.Text = this.mText;
                
                t.Setup(args);
                this.toolTipController.ShowHint(ci);
            }
        }

        private void HideSuperToolTip() {
            // Hiding passes ShowHint an info with no object, and happens only when the controller
            // currently has an active object.
            if (this.toolTipController.ActiveObjectInfo != null && this.toolTipController.ActiveObjectInfo.Object != null) {
                DevExpress.Utils.ToolTipControlInfo x = new DevExpress.Utils.ToolTipControlInfo();
                x.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
                x.ImmediateToolTip = false;
                x.Object = null;
                this.toolTipController.ShowHint(x);                
            }
        }

        

        private void panelInfo_MouseEnter(object sender, EventArgs e)
        {
            this.ShowSuperToolTip();
        }

        private void panelInfo_MouseLeave(object sender, EventArgs e)
        {
            this.HideSuperToolTip();
        }


    }

}
