/*
 * Lets the user pick a folder through a button editor that shows the path but does not allow
 * typing. Clicking the button opens a folder dialog that starts at the current path. Confirming
 * the dialog updates Path and its tooltip, and while SavePath is true it also stores the folder as
 * the default working path for MediaType in UserConfiguration.
 */
using System.Collections.Generic;
using DevExpress.XtraEditors;
using StreamCatcher.Config;
using DevExpress.XtraEditors.Controls;

namespace StreamCatcher.UI.Utils
{
    public class PathSelectorControlWithStyle : XtraUserControl
    {
        private Services.MediaTypeConst mMediaType;
        private System.ComponentModel.IContainer components = null;
        private ButtonEdit bePathSelect;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        /// <summary>
        /// True by default, so a chosen folder is saved unless a caller turns this off.
        /// </summary>
        private bool mSavePath = true;
        public PathSelectorControlWithStyle()
        {
            InitializeComponent();
            bePathSelect.ButtonClick += new ButtonPressedEventHandler(bePathSelect_ButtonClick);

        }

        /// <summary>
        /// The setter also copies the value to the tooltip, so the full path stays readable when
        /// the editor is narrow.
        /// </summary>
        public string Path
        {
            get 
            { 
                return bePathSelect.Text; 
            }
            set 
            { 
                bePathSelect.Text = value; 
                bePathSelect.ToolTip = value;
            }
        }

        public Services.MediaTypeConst MediaType
        {
            get { return mMediaType; }
            set { mMediaType = value; }
        }

        public bool SavePath
        {
            get { return mSavePath; }
            set { mSavePath = value; }
        }

        /// <summary>
        /// Cancelling the dialog leaves Path and the configuration unchanged. MediaType should be
        /// set beforehand, because its current value picks which media type's default is
        /// overwritten.
        /// </summary>
        void bePathSelect_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            folderBrowserDialog1.SelectedPath = this.Path;
            if (folderBrowserDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Path = folderBrowserDialog1.SelectedPath;
                if (mSavePath)
                {
                    UserConfiguration.GetInstance().SetDefaultWorkingPathForMediaType(mMediaType, Path);
                }            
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

        /// <summary>
        /// Builds a single button editor anchored to top, left and right so that it stretches with
        /// the control. HideTextEditor limits input to the button and its dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.bePathSelect = new ButtonEdit();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.bePathSelect.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // bePathSelect
            // 
            this.bePathSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.bePathSelect.Location = new System.Drawing.Point(0, 0);
            this.bePathSelect.Name = "bePathSelect";
            this.bePathSelect.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton()});
            this.bePathSelect.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            this.bePathSelect.Size = new System.Drawing.Size(251, 20);
            this.bePathSelect.TabIndex = 13;
            // 
            // PathSelectorControlWithStyle
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.Controls.Add(this.bePathSelect);
            this.Name = "PathSelectorControlWithStyle";
            this.Size = new System.Drawing.Size(251, 32);
            ((System.ComponentModel.ISupportInitialize)(this.bePathSelect.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
