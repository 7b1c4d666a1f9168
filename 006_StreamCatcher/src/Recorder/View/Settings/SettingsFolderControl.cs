/*
 * A settings panel that collects a media name and a target folder for one media type. A text box
 * holds the name, and a category-and-path selector holds the folder, both inside a borderless
 * panel. InitControl passes the media type and starting path to the selector. Path and MediaName
 * read the current values back.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using StreamCatcher.Services;
using StreamCatcher.UI.Utils;
using StreamCatcher.Main;

namespace StreamCatcher.Recorder.View.Settings
{
    public class SettingsFolderControl : UserControl
    {
        private IContainer components = null;
        private PanelControl panelControl1;
        private CategoryAndPathSelector categoryAndPathSelector1;
        private CustomPanelControl panelCaptureSettings;
        private TextEdit txtName;
        private Label lblName;

        public enum CaptureSettingType
        {
            AUDIO,
            FOLDER_CATEGORY,
            FORMAT_SETTINGS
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
            this.panelControl1 = new PanelControl();
            this.lblName = new Label();
            this.txtName = new TextEdit();
            this.categoryAndPathSelector1 = new CategoryAndPathSelector();
            this.panelCaptureSettings = new CustomPanelControl();
            ((ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((ISupportInitialize)(this.txtName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.lblName);
            this.panelControl1.Controls.Add(this.txtName);
            this.panelControl1.Controls.Add(this.categoryAndPathSelector1);
            this.panelControl1.Controls.Add(this.panelCaptureSettings);
            this.panelControl1.Dock = DockStyle.Fill;
            this.panelControl1.Location = new Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new Size(347, 85);
            this.panelControl1.TabIndex = 0;
            this.panelControl1.Text = "panelControl1";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.BackColor = Color.FromArgb(54, 58, 62);
            this.lblName.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblName.ForeColor = Color.White;
            this.lblName.Location = new Point(15, 26);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(162, 13);
            this.lblName.TabIndex = 53;
            this.lblName.Text = "Not Localized: de general.name:";
            // 
            // txtName
            // 
            this.txtName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.txtName.Location = new Point(82, 23);
            this.txtName.Name = "txtName";
            this.txtName.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.txtName.Properties.AutoHeight = false;
            this.txtName.Properties.LookAndFeel.SkinName = "DBSkin";
            this.txtName.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.txtName.Properties.Mask.EditMask = "[^/\\\\:*?\"<>]+|[a-zA-Z0-9]+";
            this.txtName.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.txtName.Properties.NullText = "Not Localized: de general.autoAssign";
            this.txtName.Size = new Size(243, 22);
            this.txtName.TabIndex = 0;
            // 
            // categoryAndPathSelector1
            // 
            this.categoryAndPathSelector1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.categoryAndPathSelector1.Appearance.BackColor = Color.FromArgb(54, 58, 62);
            this.categoryAndPathSelector1.Appearance.Options.UseBackColor = true;
            this.categoryAndPathSelector1.ForeColor = Color.White;
            this.categoryAndPathSelector1.Location = new Point(15, 48);
            this.categoryAndPathSelector1.LookAndFeel.SkinName = "Black";
            this.categoryAndPathSelector1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.categoryAndPathSelector1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.categoryAndPathSelector1.MediaType = MediaTypeConst.Video;
            this.categoryAndPathSelector1.Name = "categoryAndPathSelector1";
            this.categoryAndPathSelector1.Path = "";
            this.categoryAndPathSelector1.PathEditEnabled = true;
            this.categoryAndPathSelector1.Size = new Size(315, 33);
            this.categoryAndPathSelector1.TabIndex = 1;
            // 
            // panelCaptureSettings
            // 
            this.panelCaptureSettings.BackColor = Color.FromArgb(141, 142, 143);
            this.panelCaptureSettings.Dock = DockStyle.Fill;
            this.panelCaptureSettings.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.panelCaptureSettings.Location = new Point(0, 0);
            this.panelCaptureSettings.Name = "panelCaptureSettings";
            this.panelCaptureSettings.Size = new Size(347, 85);
            this.panelCaptureSettings.TabIndex = 36;
            // 
            // SettingsFolderControl
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(210, 211, 212);
            this.Controls.Add(this.panelControl1);
            this.DoubleBuffered = true;
            this.Name = "SettingsFolderControl";
            this.Size = new Size(347, 85);
            ((ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((ISupportInitialize)(this.txtName.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Both values go straight to the selector, so Path returns whatever the selector holds and
        /// this control keeps no copy of the folder.
        /// </summary>
        public void InitControl(MediaTypeConst mediaType, string path)
        {
            categoryAndPathSelector1.InitControl(mediaType, path);
        }

        public string Path
        {
            get { return categoryAndPathSelector1.Path; }
        }

        public string MediaName
        {
            get
            {
                // A null EditValue means no name was entered. The localized null text shows in
                // that case, and callers get null rather than an empty string.
                if (txtName.EditValue == null)
                    return null;
                return txtName.EditValue.ToString();
            }
        }
        public SettingsFolderControl()
        {
            // This must run first because it creates the label, text box and panel that the next
            // lines change. The localized strings then replace the placeholder texts set there.
            InitializeComponent();
            panelCaptureSettings.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.downloadVerzeichnis");
            lblName.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.nameDoppelpunkt");
            txtName.Properties.NullText  = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.autoAssign");
        }

        private void buttonEdit1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                dialog.ShowDialog();
        }
    }
}
