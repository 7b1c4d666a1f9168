/*
 * Shows a startup dialog with a start button and a buy button, filled with localized texts and
 * optional banner images. The constructor lays out the controls and then localizes them. Images
 * load only from files that exist in the Resources folder under the startup path, and the
 * community text and link are hidden when the selected language is ES. The start button sets
 * StartupMode to RecorderModule and, through its Cancel DialogResult, closes a modal dialog, while
 * the buy button opens a link and leaves the form open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using StreamCatcher.Config;
using StreamCatcher.Localization;

namespace StreamCatcher.Main.View
{
    public class StartupScreen : XtraForm
    {
        #region FIELDS
        /// <summary>
        /// Stays at its default, None, unless the start button is clicked, so closing the form any
        /// other way reports None.
        /// </summary>
        StartupModeType mSelectedStartupMode;
        private System.ComponentModel.IContainer components;
        private SimpleButton btnOk;
        private ApplicationHomepageLink applicationHomepageLink1;
        private PictureBox pictureBox1;
        private SimpleButton btnBuy;
        private Label lblCommunityLinkText;
        private Label lblText;
        private PictureBox picBanner;
        #endregion
        #region ENUMS
        public enum StartupModeType
        {
            None,
            RecorderModule
        }
        #endregion
        #region PROPERTIES
        public StartupModeType StartupMode
        {
            get { return mSelectedStartupMode; }
        }
        #endregion
        #region CONSTRUCTORS
        public StartupScreen()
        {
            this.InitializeComponent();
            this.Localize();

        }
        #endregion

        #region METHODS

        /// <summary>
        /// Replaces the placeholder texts from InitializeComponent with localized strings.
        /// </summary>
        private void Localize()
        {
            StreamCatcherLocalizer localization = StreamCatcherApplication.GetLocalizer();
            btnOk.Text = localization.GetLocalizedString("general.freeStarten");
            btnBuy.Text = localization.GetLocalizedString("general.vollversionKaufen");
            this.Text = localization.GetLocalizedString("general.startupScreenTitle");
            lblCommunityLinkText.Text = localization.GetLocalizedString("general.werdenSieTeilDerCommunity");
            applicationHomepageLink1.Text = "www.recorder-homepage.example";
            // Takes its font from lblText, which is hidden and set to underlined Arial in the
            // designer.
            applicationHomepageLink1.LinkLabelControl.Font= lblText.Font;  

            string bannerImagePath = System.Windows.Forms.Application.StartupPath + @"\Resources\Free_Start_Banner.bmp";
            // If the file is missing, the picture box stays empty; pictureBox1 uses AutoSize, so a
            // loaded image sets its size.
            if (System.IO.File.Exists(bannerImagePath))
            {
                this.pictureBox1.ImageLocation = bannerImagePath;
            }
            bannerImagePath = System.Windows.Forms.Application.StartupPath + @"\Resources\Banner.bmp";
            if (System.IO.File.Exists(bannerImagePath))
            {
                this.picBanner.ImageLocation = bannerImagePath;
            }
            if (UserConfiguration.GetInstance().SelectedLanguage == LanguageType.ES)
            {
                lblCommunityLinkText.Visible = false;
                applicationHomepageLink1.Visible = false;
            }
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartupScreen));
            this.btnOk = new SimpleButton();
            this.pictureBox1 = new PictureBox();
            this.btnBuy = new SimpleButton();
            this.lblCommunityLinkText = new Label();
            this.applicationHomepageLink1 = new ApplicationHomepageLink();
            this.lblText = new Label();
            this.picBanner = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBanner)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOk.DialogResult = DialogResult.Cancel;
            this.btnOk.Location = new Point(450, 341);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(112, 25);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "Not Localized: de general.btnOK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new Point(0, 80);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(580, 250);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 29;
            this.pictureBox1.TabStop = false;
            // 
            // btnBuy
            // 
            this.btnBuy.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnBuy.Location = new Point(332, 341);
            this.btnBuy.Name = "btnBuy";
            this.btnBuy.Size = new Size(112, 25);
            this.btnBuy.TabIndex = 30;
            this.btnBuy.Text = "Not Localized: de general.btnOK";
            this.btnBuy.Click += new EventHandler(this.btnBuy_Click);
            // 
            // lblCommunityLinkText
            // 
            this.lblCommunityLinkText.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblCommunityLinkText.ForeColor = Color.White;
            this.lblCommunityLinkText.Location = new Point(12, 337);
            this.lblCommunityLinkText.Name = "lblCommunityLinkText";
            this.lblCommunityLinkText.Size = new Size(252, 42);
            this.lblCommunityLinkText.TabIndex = 31;
            this.lblCommunityLinkText.Text = "Werden Sie Teil der Stream Catcher 2 Community auf";
            // 
            // applicationHomepageLink1
            // 
            this.applicationHomepageLink1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.applicationHomepageLink1.Appearance.BackColor = Color.Transparent;
            this.applicationHomepageLink1.Appearance.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.applicationHomepageLink1.Appearance.Options.UseBackColor = true;
            this.applicationHomepageLink1.Appearance.Options.UseFont = true;
            this.applicationHomepageLink1.LinkColor = Color.White;
            this.applicationHomepageLink1.Location = new Point(109, 353);
            this.applicationHomepageLink1.LookAndFeel.Style = LookAndFeelStyle.Flat;
            this.applicationHomepageLink1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.applicationHomepageLink1.MouseOverColor = Color.White;
            this.applicationHomepageLink1.Name = "applicationHomepageLink1";
            this.applicationHomepageLink1.Size = new Size(215, 25);
            this.applicationHomepageLink1.TabIndex = 27;
            this.applicationHomepageLink1.URL = "http://www.recorder-homepage.example";
            // 
            // lblText
            // 
            this.lblText.AutoSize = true;
            this.lblText.Font = new Font("Arial", 9.75F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.lblText.Location = new Point(174, 134);
            this.lblText.Name = "lblText";
            this.lblText.Size = new Size(0, 16);
            this.lblText.TabIndex = 32;
            this.lblText.Visible = false;
            // 
            // picBanner
            // 
            this.picBanner.Location = new Point(0, 0);
            this.picBanner.Name = "picBanner";
            this.picBanner.Size = new Size(580, 80);
            this.picBanner.TabIndex = 15;
            this.picBanner.TabStop = false;
            // 
            // StartupScreen
            // 
            this.Appearance.BackColor = Color.FromArgb(64, 64, 64);
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(578, 378);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.btnBuy);
            this.Controls.Add(this.applicationHomepageLink1);
            this.Controls.Add(this.lblCommunityLinkText);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.picBanner);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Office 2007 Black";
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StartupScreen";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "StartupScreen";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBanner)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region EVENT HANDLERS
        private void btnOk_Click(object sender, EventArgs e)
        {
            // The button's designer DialogResult is Cancel, so a modal dialog closes once this
            // handler has set the mode.
            mSelectedStartupMode = StartupModeType.RecorderModule;
        }

        #endregion

        private void btnBuy_Click(object sender, EventArgs e)
        {
            // The shop address comes from the localizer, so each language can open its own page;
            // OpenLink hands it to the system's default handler.
            var link = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.dbShopLink");
            StreamCatcherApplication.OpenLink(link);
        }
    }
}
