using System;
using DevExpress.XtraEditors;
using System.Diagnostics;
using System.Drawing;

namespace StreamCatcher.Main.View
{
    partial class ApplicationHomepageLink
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this._weiterePluginsLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // _weiterePluginsLabelControl
            // 
            this._weiterePluginsLabelControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._weiterePluginsLabelControl.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline);
            this._weiterePluginsLabelControl.Appearance.ForeColor = System.Drawing.Color.Blue;
            this._weiterePluginsLabelControl.Appearance.Options.UseBackColor = true;
            this._weiterePluginsLabelControl.Appearance.Options.UseFont = true;
            this._weiterePluginsLabelControl.Appearance.Options.UseForeColor = true;
            this._weiterePluginsLabelControl.Cursor = System.Windows.Forms.Cursors.Hand;
            this._weiterePluginsLabelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._weiterePluginsLabelControl.Location = new System.Drawing.Point(0, 0);
            this._weiterePluginsLabelControl.Name = "_weiterePluginsLabelControl";
            this._weiterePluginsLabelControl.Size = new System.Drawing.Size(263, 13);
            this._weiterePluginsLabelControl.TabIndex = 2;
            this._weiterePluginsLabelControl.Text = "Weitere Plugins finden Sie auf www.product-site.example";
            this._weiterePluginsLabelControl.MouseLeave += new System.EventHandler(this._weiterePluginsLabelControl_MouseLeave);
            this._weiterePluginsLabelControl.Click += new System.EventHandler(this._weiterePluginsLabelControl_Click);
            this._weiterePluginsLabelControl.MouseEnter += new System.EventHandler(this._weiterePluginsLabelControl_MouseEnter);
            // 
            // ApplicationHomepageLink
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._weiterePluginsLabelControl);
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "ApplicationHomepageLink";
            this.Size = new System.Drawing.Size(270, 19);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private void _weiterePluginsLabelControl_Click(object sender, EventArgs e)
        {
            StreamCatcherApplication.OpenLink(mURL);
        }

        private DevExpress.XtraEditors.LabelControl _weiterePluginsLabelControl;

        private String mURL = "http://www.product-site.example/";
        private Color mLinkColor = Color.Blue;
        private Color mMouseOverColor = Color.Red;

        private void _weiterePluginsLabelControl_MouseEnter(object sender, EventArgs e)
        {
            _weiterePluginsLabelControl.ForeColor = mMouseOverColor;
        }

        private void _weiterePluginsLabelControl_MouseLeave(object sender, EventArgs e)
        {
            _weiterePluginsLabelControl.ForeColor = mLinkColor;
        }

        public override string Text
        {
            get { return _weiterePluginsLabelControl.Text; }
            set { _weiterePluginsLabelControl.Text = value; }
        }

        public String URL
        {
            get { return mURL; }
            set { mURL = value; }
        }

        public Color LinkColor
        {
            get { return mLinkColor; }
            set { mLinkColor = value; _weiterePluginsLabelControl.ForeColor = value; }
        }

        public Color MouseOverColor
        {
            get { return mMouseOverColor; }
            set { mMouseOverColor = value; }
        }

        public LabelControl LinkLabelControl { get { return _weiterePluginsLabelControl; } }
    }
}
