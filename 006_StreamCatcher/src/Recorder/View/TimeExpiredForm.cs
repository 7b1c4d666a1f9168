/*
 * Shows a fixed dialog telling the user that recording is limited to the configured maximum time.
 * It has an OK button that just closes it and a buy button that opens a shop link taken from the
 * localizer and then closes. The constructor builds the controls, and Localize then replaces their
 * placeholder texts, so the designer strings never reach the screen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using StreamCatcher.Recorder.Controller;
using System.Diagnostics;
using StreamCatcher.Localization;



namespace StreamCatcher.Recorder.View
{
    public class TimeExpiredForm : XtraForm
    {
        private IContainer components;

        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnBuy;
        private Label lblText;
        private PictureBox pictureBox1;
       
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnBuy = new DevExpress.XtraEditors.SimpleButton();
            this.lblText = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(275, 104);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(112, 25);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "Not Localized: de general.btnOK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnBuy
            // 
            this.btnBuy.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnBuy.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnBuy.Location = new System.Drawing.Point(157, 104);
            this.btnBuy.Name = "btnBuy";
            this.btnBuy.Size = new System.Drawing.Size(112, 25);
            this.btnBuy.TabIndex = 30;
            this.btnBuy.Text = "Not Localized: de general.btnOK";
            this.btnBuy.Click += new System.EventHandler(this.btnBuy_Click);
            // 
            // lblText
            // 
            this.lblText.ForeColor = System.Drawing.Color.Black;
            this.lblText.Location = new System.Drawing.Point(73, 24);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(314, 69);
            this.lblText.TabIndex = 32;
            this.lblText.Text = "Die Aufnahme ist auf 5 Minuten \\n";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::StreamCatcher.Properties.Resources.Symbol_Information_32;
            this.pictureBox1.Location = new System.Drawing.Point(12, 24);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(39, 43);
            this.pictureBox1.TabIndex = 33;
            this.pictureBox1.TabStop = false;
            // 
            // TimeExpiredForm
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(403, 141);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnBuy);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TimeExpiredForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StartupScreen";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private bool mFindEdges = true;

        public TimeExpiredForm()
        {
            // Localize must run after this call, because it writes into the controls created here.
            InitializeComponent();

            Localize();
        }

        private void Localize()
        {
            StreamCatcherLocalizer localizer = Main.StreamCatcherApplication.GetLocalizer();
            btnOk.Text = localizer.GetLocalizedString("general.btnOK");
            btnBuy.Text = localizer.GetLocalizedString("general.vollversionKaufen");
            this.Text = localizer.GetLocalizedString("general.startupScreenTitle");
            // The maximum recording time is inserted as argument {0} of the localized message
            // template.
            lblText.Text = string.Format(localizer.GetLocalizedString("general.aufnahmeBegrenzt"), Config.UserConfiguration.MaxRecordingTime);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The button's DialogResult is Cancel, so a caller using ShowDialog can tell a buy click
        /// from OK.
        /// </summary>
        private void btnBuy_Click(object sender, EventArgs e)
        {
            string buyUrl = Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.dbShopLink");
            // The shop link comes from localization, so each language can point to its own page;
            // OpenLink opens it with the default handler.
            Main.StreamCatcherApplication.OpenLink(buyUrl);
            this.Close();
        }


       
    }
}
