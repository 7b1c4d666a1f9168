namespace StreamCatcher.ImageExtractor
{
    partial class URLControl
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private StreamCatcher.UI.Utils.CustomPanelControl panelURL;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(URLControl));
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.panelURL = new StreamCatcher.UI.Utils.CustomPanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // simpleButton2
            // 
            this.simpleButton2.Image = ((System.Drawing.Image)(resources.GetObject("simpleButton2.Image")));
            this.simpleButton2.Location = new System.Drawing.Point(330, 20);
            this.simpleButton2.LookAndFeel.SkinName = "DBSkin";
            this.simpleButton2.LookAndFeel.UseDefaultLookAndFeel = false;
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(34, 30);
            this.simpleButton2.TabIndex = 4;
            this.simpleButton2.ToolTip = StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.urlAusInternetExplorerUebernehmen");
            this.simpleButton2.ToolTipController = this.toolTipController1;
            this.simpleButton2.Click += new System.EventHandler(this.simpleButton2_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(58)))), ((int)(((byte)(62)))));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(19, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.toolTipController1.SetSuperTip(this.label1, null);
            this.label1.TabIndex = 2;
            this.label1.Text = StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.url");
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.Location = new System.Drawing.Point(92, 26);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit1.Properties.LookAndFeel.SkinName = "DBSkin";
            this.comboBoxEdit1.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.comboBoxEdit1.Size = new System.Drawing.Size(241, 20);
            this.comboBoxEdit1.TabIndex = 3;
            this.comboBoxEdit1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxEdit1_KeyDown);
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(301, 20);
            this.simpleButton1.LookAndFeel.SkinName = "DBSkin";
            this.simpleButton1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(34, 30);
            this.simpleButton1.TabIndex = 1;
            this.simpleButton1.Text = StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.go");
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // panelURL
            // 
            this.panelURL.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(141)))), ((int)(((byte)(142)))), ((int)(((byte)(143)))));
            this.panelURL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelURL.Location = new System.Drawing.Point(0, 0);
            this.panelURL.Name = "panelURL";
            this.panelURL.Size = new System.Drawing.Size(372, 62);
            this.toolTipController1.SetSuperTip(this.panelURL, null);
            this.panelURL.TabIndex = 38;
            // 
            // URLControl
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(211)))), ((int)(((byte)(212)))));
            this.Appearance.Options.UseBackColor = true;
            this.Controls.Add(this.simpleButton2);
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.comboBoxEdit1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panelURL);
            this.Name = "URLControl";
            this.Size = new System.Drawing.Size(372, 62);
            this.toolTipController1.SetSuperTip(this, null);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
