namespace StreamCatcher.Recorder.View.Settings
{
    partial class FormatSettingsVideoCapture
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
            this.components = new System.ComponentModel.Container();
            this.lblMaxHardwareAcceleration = new System.Windows.Forms.Label();
            this.lblNoHardwareAcceleration = new System.Windows.Forms.Label();
            this.trackBarHardwareAcceleration = new DevExpress.XtraEditors.TrackBarControl();
            this.styleController = new DevExpress.XtraEditors.StyleController(this.components);
            this.chkCaptureMousePointer = new DevExpress.XtraEditors.CheckEdit();
            this.pnlBitrate = new DevExpress.XtraEditors.PanelControl();
            this.spinMinBitrate = new DevExpress.XtraEditors.SpinEdit();
            this.spinAvgBitrate = new DevExpress.XtraEditors.SpinEdit();
            this.spinMaxBitrate = new DevExpress.XtraEditors.SpinEdit();
            this.comboBitrateMode = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblMaxBitrate = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblMinBitrate = new System.Windows.Forms.Label();
            this.pnlCompressors = new DevExpress.XtraEditors.PanelControl();
            this.lblVideoCompressor = new System.Windows.Forms.Label();
            this.lblAudioCompressor = new System.Windows.Forms.Label();
            this.comboAudioCompressor = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboVideoCompressor = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblFormat = new System.Windows.Forms.Label();
            this.comboExportMedium = new DevExpress.XtraEditors.ComboBoxEdit();
            this.pnlProfiles = new System.Windows.Forms.Panel();
            this.lblProfile = new System.Windows.Forms.Label();
            this.comboProfiles = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblFps = new System.Windows.Forms.Label();
            this.spinFPS = new DevExpress.XtraEditors.SpinEdit();
            this.pnlResolution = new System.Windows.Forms.Panel();
            this.lblResolution = new System.Windows.Forms.Label();
            this.comboResolution = new DevExpress.XtraEditors.ComboBoxEdit();
            this.spinRecordingDuration = new DevExpress.XtraEditors.SpinEdit();
            this.lblRecordingDuration = new System.Windows.Forms.Label();
            this.comboStretchMode = new DevExpress.XtraEditors.ComboBoxEdit();
            this._countdownTimerLabelControl = new DevExpress.XtraEditors.LabelControl();
            this._countdownTimerSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this._countdownTimerSecLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.spinQuality = new DevExpress.XtraEditors.SpinEdit();
            this.lblQuality = new System.Windows.Forms.Label();
            this.lblDurLimited = new System.Windows.Forms.Label();
            this.infoControl = new StreamCatcher.UI.Utils.InfoControl();
            this.panelHardwareAcceleration = new StreamCatcher.UI.Utils.CustomPanelControl();
            this.panelCaptureArea = new StreamCatcher.UI.Utils.CustomPanelControl();
            this.panelControlFormat = new StreamCatcher.UI.Utils.CustomPanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarHardwareAcceleration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarHardwareAcceleration.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCaptureMousePointer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBitrate)).BeginInit();
            this.pnlBitrate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinMinBitrate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinAvgBitrate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinMaxBitrate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBitrateMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCompressors)).BeginInit();
            this.pnlCompressors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboAudioCompressor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboVideoCompressor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboExportMedium.Properties)).BeginInit();
            this.pnlProfiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboProfiles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinFPS.Properties)).BeginInit();
            this.pnlResolution.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboResolution.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinRecordingDuration.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboStretchMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._countdownTimerSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinQuality.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMaxHardwareAcceleration
            // 
            this.lblMaxHardwareAcceleration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMaxHardwareAcceleration.AutoSize = true;
            this.lblMaxHardwareAcceleration.BackColor = System.Drawing.Color.FromArgb(54, 58, 62);
            this.lblMaxHardwareAcceleration.ForeColor = System.Drawing.Color.White;
            this.lblMaxHardwareAcceleration.Location = new System.Drawing.Point(961, 25);
            this.lblMaxHardwareAcceleration.Name = "lblMaxHardwareAcceleration";
            this.lblMaxHardwareAcceleration.Size = new System.Drawing.Size(170, 13);
            this.lblMaxHardwareAcceleration.TabIndex = 37;
            this.lblMaxHardwareAcceleration.Text = "Not Localized: de general.maximal";
            // 
            // lblNoHardwareAcceleration
            // 
            this.lblNoHardwareAcceleration.AutoSize = true;
            this.lblNoHardwareAcceleration.BackColor = System.Drawing.Color.FromArgb(54, 58, 62);
            this.lblNoHardwareAcceleration.ForeColor = System.Drawing.Color.White;
            this.lblNoHardwareAcceleration.Location = new System.Drawing.Point(17, 25);
            this.lblNoHardwareAcceleration.Name = "lblNoHardwareAcceleration";
            this.lblNoHardwareAcceleration.Size = new System.Drawing.Size(157, 13);
            this.lblNoHardwareAcceleration.TabIndex = 36;
            this.lblNoHardwareAcceleration.Text = "Not Localized: de general.keine";
            // 
            // trackBarHardwareAcceleration
            // 
            this.trackBarHardwareAcceleration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBarHardwareAcceleration.EditValue = null;
            this.trackBarHardwareAcceleration.Location = new System.Drawing.Point(52, 21);
            this.trackBarHardwareAcceleration.Name = "trackBarHardwareAcceleration";
            this.trackBarHardwareAcceleration.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(54, 58, 62);
            this.trackBarHardwareAcceleration.Properties.Appearance.Options.UseBackColor = true;
            this.trackBarHardwareAcceleration.Properties.AutoSize = false;
            this.trackBarHardwareAcceleration.Properties.LookAndFeel.SkinName = "Office 2007 Black";
            this.trackBarHardwareAcceleration.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.trackBarHardwareAcceleration.Size = new System.Drawing.Size(905, 30);
            this.trackBarHardwareAcceleration.TabIndex = 38;
            // 
            // styleController
            // 
            this.styleController.LookAndFeel.SkinName = "DBSkin";
            this.styleController.LookAndFeel.UseDefaultLookAndFeel = false;
            // 
            // chkCaptureMousePointer
            // 
            this.chkCaptureMousePointer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkCaptureMousePointer.Location = new System.Drawing.Point(13, 247);
            this.chkCaptureMousePointer.Name = "chkCaptureMousePointer";
            this.chkCaptureMousePointer.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.chkCaptureMousePointer.Properties.Appearance.ForeColor = System.Drawing.Color.White;
            this.chkCaptureMousePointer.Properties.Appearance.Options.UseBackColor = true;
            this.chkCaptureMousePointer.Properties.Appearance.Options.UseForeColor = true;
            this.chkCaptureMousePointer.Properties.Caption = "Mauszeiger anzeigen";
            this.chkCaptureMousePointer.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.chkCaptureMousePointer.Size = new System.Drawing.Size(137, 20);
            this.chkCaptureMousePointer.StyleController = this.styleController;
            this.chkCaptureMousePointer.TabIndex = 45;
            // 
            // pnlBitrate
            // 
            this.pnlBitrate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlBitrate.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlBitrate.Appearance.Options.UseBackColor = true;
            this.pnlBitrate.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlBitrate.Controls.Add(this.spinMinBitrate);
            this.pnlBitrate.Controls.Add(this.spinAvgBitrate);
            this.pnlBitrate.Controls.Add(this.spinMaxBitrate);
            this.pnlBitrate.Controls.Add(this.comboBitrateMode);
            this.pnlBitrate.Controls.Add(this.lblMaxBitrate);
            this.pnlBitrate.Controls.Add(this.label1);
            this.pnlBitrate.Controls.Add(this.lblMinBitrate);
            this.pnlBitrate.Location = new System.Drawing.Point(121, 184);
            this.pnlBitrate.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pnlBitrate.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlBitrate.Name = "pnlBitrate";
            this.pnlBitrate.Size = new System.Drawing.Size(221, 63);
            this.pnlBitrate.TabIndex = 64;
            this.pnlBitrate.Text = "panelControl1";
            // 
            // spinMinBitrate
            // 
            this.spinMinBitrate.EditValue = new decimal(new int[] {
                0,
                0,
                0,
                0});
            this.spinMinBitrate.Location = new System.Drawing.Point(3, 43);
            this.spinMinBitrate.Name = "spinMinBitrate";
            this.spinMinBitrate.Properties.Appearance.BackColor = System.Drawing.Color.Black;
            this.spinMinBitrate.Properties.Appearance.ForeColor = System.Drawing.Color.White;
            this.spinMinBitrate.Properties.Appearance.Options.UseBackColor = true;
            this.spinMinBitrate.Properties.Appearance.Options.UseForeColor = true;
            this.spinMinBitrate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinMinBitrate.Properties.IsFloatValue = false;
            this.spinMinBitrate.Properties.Mask.EditMask = "N00";
            this.spinMinBitrate.Properties.MaxValue = new decimal(new int[] {
                99999,
                0,
                0,
                0});
            this.spinMinBitrate.Properties.ValidateOnEnterKey = true;
            this.spinMinBitrate.Size = new System.Drawing.Size(63, 20);
            this.spinMinBitrate.StyleController = this.styleController;
            this.spinMinBitrate.TabIndex = 75;
            this.spinMinBitrate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spin_EditValueChanging);
            this.spinMinBitrate.Validated += new System.EventHandler(this.spinMinBitrate_Validated);
            // 
            // spinAvgBitrate
            // 
            this.spinAvgBitrate.EditValue = new decimal(new int[] {
                0,
                0,
                0,
                0});
            this.spinAvgBitrate.Location = new System.Drawing.Point(79, 43);
            this.spinAvgBitrate.Name = "spinAvgBitrate";
            this.spinAvgBitrate.Properties.Appearance.BackColor = System.Drawing.Color.Black;
            this.spinAvgBitrate.Properties.Appearance.ForeColor = System.Drawing.Color.White;
            this.spinAvgBitrate.Properties.Appearance.Options.UseBackColor = true;
            this.spinAvgBitrate.Properties.Appearance.Options.UseForeColor = true;
            this.spinAvgBitrate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinAvgBitrate.Properties.IsFloatValue = false;
            this.spinAvgBitrate.Properties.Mask.EditMask = "N00";
            this.spinAvgBitrate.Properties.MaxValue = new decimal(new int[] {
                99999,
                0,
                0,
                0});
            this.spinAvgBitrate.Properties.ValidateOnEnterKey = true;
            this.spinAvgBitrate.Size = new System.Drawing.Size(63, 20);
            this.spinAvgBitrate.StyleController = this.styleController;
            this.spinAvgBitrate.TabIndex = 74;
            this.spinAvgBitrate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spin_EditValueChanging);
            this.spinAvgBitrate.Validated += new System.EventHandler(this.spinAvgBitrate_Validated);
            // 
            // spinMaxBitrate
            // 
            this.spinMaxBitrate.EditValue = new decimal(new int[] {
                0,
                0,
                0,
                0});
            this.spinMaxBitrate.Location = new System.Drawing.Point(156, 43);
            this.spinMaxBitrate.Name = "spinMaxBitrate";
            this.spinMaxBitrate.Properties.Appearance.BackColor = System.Drawing.Color.Black;
            this.spinMaxBitrate.Properties.Appearance.ForeColor = System.Drawing.Color.White;
            this.spinMaxBitrate.Properties.Appearance.Options.UseBackColor = true;
            this.spinMaxBitrate.Properties.Appearance.Options.UseForeColor = true;
            this.spinMaxBitrate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinMaxBitrate.Properties.IsFloatValue = false;
            this.spinMaxBitrate.Properties.Mask.EditMask = "N00";
            this.spinMaxBitrate.Properties.MaxValue = new decimal(new int[] {
                99999,
                0,
                0,
                0});
            this.spinMaxBitrate.Properties.ValidateOnEnterKey = true;
            this.spinMaxBitrate.Size = new System.Drawing.Size(63, 20);
            this.spinMaxBitrate.StyleController = this.styleController;
            this.spinMaxBitrate.TabIndex = 73;
            this.spinMaxBitrate.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spin_EditValueChanging);
            this.spinMaxBitrate.Validated += new System.EventHandler(this.spinMaxBitrate_Validated);
            // 
            // comboBitrateMode
            // 
            this.comboBitrateMode.Location = new System.Drawing.Point(3, 3);
            this.comboBitrateMode.Name = "comboBitrateMode";
            this.comboBitrateMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBitrateMode.Properties.LookAndFeel.SkinName = "DBSkin";
            this.comboBitrateMode.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.comboBitrateMode.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBitrateMode.Size = new System.Drawing.Size(216, 20);
            this.comboBitrateMode.TabIndex = 3;
            // 
            // lblMaxBitrate
            // 
            this.lblMaxBitrate.AutoSize = true;
            this.lblMaxBitrate.BackColor = System.Drawing.Color.FromArgb(54, 58, 62);
            this.lblMaxBitrate.ForeColor = System.Drawing.Color.White;
            this.lblMaxBitrate.Location = new System.Drawing.Point(156, 27);
            this.lblMaxBitrate.Name = "lblMaxBitrate";
            this.lblMaxBitrate.Size = new System.Drawing.Size(169, 13);
            this.lblMaxBitrate.TabIndex = 57;
            this.lblMaxBitrate.Text = "Not Localized: de general.maxKbs";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.FromArgb(54, 58, 62);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(79, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(169, 13);
            this.label1.TabIndex = 55;
            this.label1.Text = "Not Localized: de general.mittlKbs";
            // 
            // lblMinBitrate
            // 
            this.lblMinBitrate.AutoSize = true;
            this.lblMinBitrate.BackColor = System.Drawing.Color.FromArgb(54, 58, 62);
            this.lblMinBitrate.ForeColor = System.Drawing.Color.White;
            this.lblMinBitrate.Location = new System.Drawing.Point(3, 26);
            this.lblMinBitrate.Name = "lblMinBitrate";
            this.lblMinBitrate.Size = new System.Drawing.Size(165, 13);
            this.lblMinBitrate.TabIndex = 53;
            this.lblMinBitrate.Text = "Not Localized: de general.minKbs";
            // 
            // pnlCompressors
            // 
            this.pnlCompressors.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlCompressors.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlCompressors.Appearance.Options.UseBackColor = true;
            this.pnlCompressors.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlCompressors.Controls.Add(this.lblVideoCompressor);
            this.pnlCompressors.Controls.Add(this.lblAudioCompressor);
            this.pnlCompressors.Controls.Add(this.comboAudioCompressor);
            this.pnlCompressors.Controls.Add(this.comboVideoCompressor);
            this.pnlCompressors.Location = new System.Drawing.Point(505, 161);
            this.pnlCompressors.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.pnlCompressors.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlCompressors.Name = "pnlCompressors";
            this.pnlCompressors.Size = new System.Drawing.Size(335, 60);
            this.pnlCompressors.TabIndex = 63;
            this.pnlCompressors.Text = "panelControl1";
            // 
            // lblVideoCompressor
            // 
            this.lblVideoCompressor.AutoSize = true;
            this.lblVideoCompressor.ForeColor = System.Drawing.Color.White;
            this.lblVideoCompressor.Location = new System.Drawing.Point(10, 2);
            this.lblVideoCompressor.Name = "lblVideoCompressor";
            this.lblVideoCompressor.Size = new System.Drawing.Size(216, 13);
            this.lblVideoCompressor.TabIndex = 33;
            this.lblVideoCompressor.Text = "Not Localized: de general.OutputFormVideo";
            // 
            // lblAudioCompressor
            // 
            this.lblAudioCompressor.AutoSize = true;
            this.lblAudioCompressor.ForeColor = System.Drawing.Color.White;
            this.lblAudioCompressor.Location = new System.Drawing.Point(10, 27);
            this.lblAudioCompressor.Name = "lblAudioCompressor";
            this.lblAudioCompressor.Size = new System.Drawing.Size(217, 13);
            this.lblAudioCompressor.TabIndex = 35;
            this.lblAudioCompressor.Text = "Not Localized: de general.OutputFormAudio";
            // 
            // comboAudioCompressor
            // 
            this.comboAudioCompressor.Location = new System.Drawing.Point(116, 25);
            this.comboAudioCompressor.Name = "comboAudioCompressor";
            this.comboAudioCompressor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
                new DevExpress.XtraEditors.Controls.EditorButton()});
            this.comboAudioCompressor.Properties.LookAndFeel.SkinName = "DBSkin";
            this.comboAudioCompressor.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.comboAudioCompressor.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboAudioCompressor.Size = new System.Drawing.Size(216, 20);
            this.comboAudioCompressor.TabIndex = 6;
            this.comboAudioCompressor.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.comboAudioCompressor_ButtonClick);
            // 
            // comboVideoCompressor
            // 
            this.comboVideoCompressor.Location = new System.Drawing.Point(116, 0);
            this.comboVideoCompressor.Name = "comboVideoCompressor";
            this.comboVideoCompressor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
                new DevExpress.XtraEditors.Controls.EditorButton()});
            this.comboVideoCompressor.Properties.LookAndFeel.SkinName = "DBSkin";
            this.comboVideoCompressor.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.comboVideoCompressor.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboVideoCompressor.Size = new System.Drawing.Size(216, 20);
            this.comboVideoCompressor.TabIndex = 4;
            this.comboVideoCompressor.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.comboVideoCompressor_ButtonClick);
            // 
            // lblFormat
            // 
            this.lblFormat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFormat.AutoSize = true;
            this.lblFormat.BackColor = System.Drawing.Color.Transparent;
            this.lblFormat.ForeColor = System.Drawing.Color.White;
            this.lblFormat.Location = new System.Drawing.Point(17, 138);
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Size = new System.Drawing.Size(224, 13);
            this.lblFormat.TabIndex = 62;
            this.lblFormat.Text = "Not Localized: de general.OutputFormFormat";
            // 
            // comboExportMedium
            // 
            this.comboExportMedium.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comboExportMedium.Location = new System.Drawing.Point(123, 136);
            this.comboExportMedium.Name = "comboExportMedium";
            this.comboExportMedium.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboExportMedium.Properties.LookAndFeel.SkinName = "DBSkin";
            this.comboExportMedium.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.comboExportMedium.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboExportMedium.Size = new System.Drawing.Size(216, 20);
            this.comboExportMedium.TabIndex = 61;
            // 
            // pnlProfiles
            // 
            this.pnlProfiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlProfiles.Controls.Add(this.lblProfile);
            this.pnlProfiles.Controls.Add(this.comboProfiles);
            this.pnlProfiles.Location = new System.Drawing.Point(505, 239);
            this.pnlProfiles.Name = "pnlProfiles";
            this.pnlProfiles.Size = new System.Drawing.Size(335, 24);
            this.pnlProfiles.TabIndex = 68;
            // 
            // lblProfile
            // 
            this.lblProfile.AutoSize = true;
            this.lblProfile.ForeColor = System.Drawing.Color.White;
            this.lblProfile.Location = new System.Drawing.Point(10, 3);
            this.lblProfile.Name = "lblProfile";
            this.lblProfile.Size = new System.Drawing.Size(35, 13);
            this.lblProfile.TabIndex = 47;
            this.lblProfile.Text = "Profil:";
            // 
            // comboProfiles
            // 
            this.comboProfiles.Location = new System.Drawing.Point(116, 0);
            this.comboProfiles.Name = "comboProfiles";
            this.comboProfiles.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboProfiles.Properties.LookAndFeel.SkinName = "DBSkin";
            this.comboProfiles.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.comboProfiles.Properties.Sorted = true;
            this.comboProfiles.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboProfiles.Size = new System.Drawing.Size(216, 20);
            this.comboProfiles.TabIndex = 4;
            // 
            // lblFps
            // 
            this.lblFps.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblFps.AutoSize = true;
            this.lblFps.ForeColor = System.Drawing.Color.White;
            this.lblFps.Location = new System.Drawing.Point(566, 268);
            this.lblFps.Name = "lblFps";
            this.lblFps.Size = new System.Drawing.Size(187, 13);
            this.lblFps.TabIndex = 72;
            this.lblFps.Text = "Not Localized: de general.framesProS";
            this.lblFps.Visible = false;
            // 
            // spinFPS
            // 
            this.spinFPS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.spinFPS.EditValue = new decimal(new int[] {
                25,
                0,
                0,
                0});
            this.spinFPS.Location = new System.Drawing.Point(623, 265);
            this.spinFPS.Name = "spinFPS";
            this.spinFPS.Properties.Appearance.BackColor = System.Drawing.Color.Black;
            this.spinFPS.Properties.Appearance.ForeColor = System.Drawing.Color.White;
            this.spinFPS.Properties.Appearance.Options.UseBackColor = true;
            this.spinFPS.Properties.Appearance.Options.UseForeColor = true;
            this.spinFPS.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinFPS.Properties.IsFloatValue = false;
            this.spinFPS.Properties.Mask.EditMask = "N00";
            this.spinFPS.Properties.MaxValue = new decimal(new int[] {
                30,
                0,
                0,
                0});
            this.spinFPS.Properties.MinValue = new decimal(new int[] {
                1,
                0,
                0,
                0});
            this.spinFPS.Properties.ValidateOnEnterKey = true;
            this.spinFPS.Size = new System.Drawing.Size(63, 20);
            this.spinFPS.StyleController = this.styleController;
            this.spinFPS.TabIndex = 74;
            // 
            // pnlResolution
            // 
            this.pnlResolution.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlResolution.Controls.Add(this.lblResolution);
            this.pnlResolution.Controls.Add(this.comboResolution);
            this.pnlResolution.Location = new System.Drawing.Point(7, 160);
            this.pnlResolution.Name = "pnlResolution";
            this.pnlResolution.Size = new System.Drawing.Size(335, 24);
            this.pnlResolution.TabIndex = 75;
            // 
            // lblResolution
            // 
            this.lblResolution.AutoSize = true;
            this.lblResolution.ForeColor = System.Drawing.Color.White;
            this.lblResolution.Location = new System.Drawing.Point(10, 3);
            this.lblResolution.Name = "lblResolution";
            this.lblResolution.Size = new System.Drawing.Size(189, 13);
            this.lblResolution.TabIndex = 47;
            this.lblResolution.Text = "Not Localized: de general.aufloesung:";
            // 
            // comboResolution
            // 
            this.comboResolution.Location = new System.Drawing.Point(116, 0);
            this.comboResolution.Name = "comboResolution";
            this.comboResolution.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboResolution.Properties.LookAndFeel.SkinName = "DBSkin";
            this.comboResolution.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.comboResolution.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboResolution.Size = new System.Drawing.Size(216, 20);
            this.comboResolution.TabIndex = 4;
            this.comboResolution.SelectedIndexChanged += new System.EventHandler(this.comboResolution_SelectedIndexChanged);
            // 
            // spinRecordingDuration
            // 
            this.spinRecordingDuration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.spinRecordingDuration.EditValue = new decimal(new int[] {
                0,
                0,
                0,
                0});
            this.spinRecordingDuration.Location = new System.Drawing.Point(277, 249);
            this.spinRecordingDuration.Name = "spinRecordingDuration";
            this.spinRecordingDuration.Properties.Appearance.BackColor = System.Drawing.Color.Black;
            this.spinRecordingDuration.Properties.Appearance.ForeColor = System.Drawing.Color.White;
            this.spinRecordingDuration.Properties.Appearance.Options.UseBackColor = true;
            this.spinRecordingDuration.Properties.Appearance.Options.UseForeColor = true;
            this.spinRecordingDuration.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinRecordingDuration.Properties.IsFloatValue = false;
            this.spinRecordingDuration.Properties.Mask.EditMask = "N00";
            this.spinRecordingDuration.Properties.MaxValue = new decimal(new int[] {
                99999,
                0,
                0,
                0});
            this.spinRecordingDuration.Properties.ValidateOnEnterKey = true;
            this.spinRecordingDuration.Size = new System.Drawing.Size(63, 20);
            this.spinRecordingDuration.StyleController = this.styleController;
            this.spinRecordingDuration.TabIndex = 79;
            this.spinRecordingDuration.EditValueChanged += new System.EventHandler(this.spinRecordingDuration_EditValueChanged);
            this.spinRecordingDuration.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spin_EditValueChanging);
            // 
            // lblRecordingDuration
            // 
            this.lblRecordingDuration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblRecordingDuration.ForeColor = System.Drawing.Color.White;
            this.lblRecordingDuration.Location = new System.Drawing.Point(124, 250);
            this.lblRecordingDuration.Name = "lblRecordingDuration";
            this.lblRecordingDuration.Size = new System.Drawing.Size(151, 18);
            this.lblRecordingDuration.TabIndex = 78;
            this.lblRecordingDuration.Text = "Aufnahmedauer (Min.):";
            this.lblRecordingDuration.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboStretchMode
            // 
            this.comboStretchMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comboStretchMode.Enabled = false;
            this.comboStretchMode.Location = new System.Drawing.Point(199, 276);
            this.comboStretchMode.Name = "comboStretchMode";
            this.comboStretchMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboStretchMode.Properties.LookAndFeel.SkinName = "DBSkin";
            this.comboStretchMode.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.comboStretchMode.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboStretchMode.Size = new System.Drawing.Size(140, 20);
            this.comboStretchMode.TabIndex = 80;
            // 
            // _countdownTimerLabelControl
            // 
            this._countdownTimerLabelControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._countdownTimerLabelControl.Appearance.ForeColor = System.Drawing.Color.White;
            this._countdownTimerLabelControl.Appearance.Options.UseBackColor = true;
            this._countdownTimerLabelControl.Appearance.Options.UseForeColor = true;
            this._countdownTimerLabelControl.Location = new System.Drawing.Point(20, 83);
            this._countdownTimerLabelControl.Name = "_countdownTimerLabelControl";
            this._countdownTimerLabelControl.Size = new System.Drawing.Size(67, 13);
            this._countdownTimerLabelControl.TabIndex = 82;
            this._countdownTimerLabelControl.Text = "Countdown...";
            // 
            // _countdownTimerSpinEdit
            // 
            this._countdownTimerSpinEdit.EditValue = new decimal(new int[] {
                0,
                0,
                0,
                0});
            this._countdownTimerSpinEdit.Location = new System.Drawing.Point(123, 80);
            this._countdownTimerSpinEdit.Name = "_countdownTimerSpinEdit";
            this._countdownTimerSpinEdit.Properties.Appearance.BackColor = System.Drawing.Color.Black;
            this._countdownTimerSpinEdit.Properties.Appearance.ForeColor = System.Drawing.Color.White;
            this._countdownTimerSpinEdit.Properties.Appearance.Options.UseBackColor = true;
            this._countdownTimerSpinEdit.Properties.Appearance.Options.UseForeColor = true;
            this._countdownTimerSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            this._countdownTimerSpinEdit.Properties.Mask.EditMask = "N00";
            this._countdownTimerSpinEdit.Size = new System.Drawing.Size(63, 20);
            this._countdownTimerSpinEdit.StyleController = this.styleController;
            this._countdownTimerSpinEdit.TabIndex = 85;
            this._countdownTimerSpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this._countdownTimerSpinEdit_EditValueChanging);
            // 
            // _countdownTimerSecLabelControl
            // 
            this._countdownTimerSecLabelControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this._countdownTimerSecLabelControl.Appearance.ForeColor = System.Drawing.Color.White;
            this._countdownTimerSecLabelControl.Appearance.Options.UseBackColor = true;
            this._countdownTimerSecLabelControl.Appearance.Options.UseForeColor = true;
            this._countdownTimerSecLabelControl.Location = new System.Drawing.Point(192, 83);
            this._countdownTimerSecLabelControl.Name = "_countdownTimerSecLabelControl";
            this._countdownTimerSecLabelControl.Size = new System.Drawing.Size(5, 13);
            this._countdownTimerSecLabelControl.TabIndex = 86;
            this._countdownTimerSecLabelControl.Text = "s";
            // 
            // spinQuality
            // 
            this.spinQuality.EditValue = new decimal(new int[] {
                0,
                0,
                0,
                0});
            this.spinQuality.Location = new System.Drawing.Point(123, 185);
            this.spinQuality.Name = "spinQuality";
            this.spinQuality.Properties.Appearance.BackColor = System.Drawing.Color.Black;
            this.spinQuality.Properties.Appearance.ForeColor = System.Drawing.Color.White;
            this.spinQuality.Properties.Appearance.Options.UseBackColor = true;
            this.spinQuality.Properties.Appearance.Options.UseForeColor = true;
            this.spinQuality.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinQuality.Properties.IsFloatValue = false;
            this.spinQuality.Properties.Mask.EditMask = "N00";
            this.spinQuality.Properties.MaxValue = new decimal(new int[] {
                99999,
                0,
                0,
                0});
            this.spinQuality.Properties.ValidateOnEnterKey = true;
            this.spinQuality.Size = new System.Drawing.Size(216, 20);
            this.spinQuality.StyleController = this.styleController;
            this.spinQuality.TabIndex = 88;
            this.spinQuality.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spinQuality_EditValueChanging);
            // 
            // lblQuality
            // 
            this.lblQuality.AutoSize = true;
            this.lblQuality.BackColor = System.Drawing.Color.FromArgb(54, 58, 62);
            this.lblQuality.ForeColor = System.Drawing.Color.White;
            this.lblQuality.Location = new System.Drawing.Point(17, 189);
            this.lblQuality.Name = "lblQuality";
            this.lblQuality.Size = new System.Drawing.Size(41, 13);
            this.lblQuality.TabIndex = 87;
            this.lblQuality.Text = "Quality";
            // 
            // lblDurLimited
            // 
            this.lblDurLimited.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblDurLimited.ForeColor = System.Drawing.Color.White;
            this.lblDurLimited.Location = new System.Drawing.Point(157, 267);
            this.lblDurLimited.Name = "lblDurLimited";
            this.lblDurLimited.Size = new System.Drawing.Size(118, 33);
            this.lblDurLimited.TabIndex = 89;
            this.lblDurLimited.Text = "In FREE Version auf 5 Min. beschränkt.";
            // 
            // infoControl
            // 
            this.infoControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.infoControl.Location = new System.Drawing.Point(1011, 25);
            this.infoControl.Name = "infoControl";
            this.infoControl.Size = new System.Drawing.Size(16, 16);
            this.infoControl.TabIndex = 69;
            // 
            // panelHardwareAcceleration
            // 
            this.panelHardwareAcceleration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.panelHardwareAcceleration.BackColor = System.Drawing.Color.FromArgb(141, 142, 143);
            this.panelHardwareAcceleration.Location = new System.Drawing.Point(0, 0);
            this.panelHardwareAcceleration.Name = "panelHardwareAcceleration";
            this.panelHardwareAcceleration.Size = new System.Drawing.Size(1042, 54);
            this.panelHardwareAcceleration.TabIndex = 35;
            // 
            // panelCaptureArea
            // 
            this.panelCaptureArea.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.panelCaptureArea.BackColor = System.Drawing.Color.FromArgb(141, 142, 143);
            this.panelCaptureArea.Location = new System.Drawing.Point(0, 54);
            this.panelCaptureArea.Name = "panelCaptureArea";
            this.panelCaptureArea.Size = new System.Drawing.Size(1042, 60);
            this.panelCaptureArea.TabIndex = 39;
            // 
            // panelControlFormat
            // 
            this.panelControlFormat.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.panelControlFormat.BackColor = System.Drawing.Color.FromArgb(141, 142, 143);
            this.panelControlFormat.Location = new System.Drawing.Point(0, 114);
            this.panelControlFormat.Name = "panelControlFormat";
            this.panelControlFormat.Size = new System.Drawing.Size(1042, 190);
            this.panelControlFormat.TabIndex = 44;
            // 
            // FormatSettingsVideoCapture
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(54, 58, 62);
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lblDurLimited);
            this.Controls.Add(this.spinQuality);
            this.Controls.Add(this.lblQuality);
            this.Controls.Add(this.chkCaptureMousePointer);
            this.Controls.Add(this._countdownTimerSecLabelControl);
            this.Controls.Add(this._countdownTimerSpinEdit);
            this.Controls.Add(this._countdownTimerLabelControl);
            this.Controls.Add(this.spinRecordingDuration);
            this.Controls.Add(this.lblRecordingDuration);
            this.Controls.Add(this.pnlResolution);
            this.Controls.Add(this.spinFPS);
            this.Controls.Add(this.lblFps);
            this.Controls.Add(this.infoControl);
            this.Controls.Add(this.pnlProfiles);
            this.Controls.Add(this.pnlCompressors);
            this.Controls.Add(this.comboExportMedium);
            this.Controls.Add(this.lblFormat);
            this.Controls.Add(this.lblMaxHardwareAcceleration);
            this.Controls.Add(this.lblNoHardwareAcceleration);
            this.Controls.Add(this.trackBarHardwareAcceleration);
            this.Controls.Add(this.panelHardwareAcceleration);
            this.Controls.Add(this.panelCaptureArea);
            this.Controls.Add(this.pnlBitrate);
            this.Controls.Add(this.panelControlFormat);
            this.Controls.Add(this.comboStretchMode);
            this.DoubleBuffered = true;
            this.LookAndFeel.SkinName = "DBSkin";
            this.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Name = "FormatSettingsVideoCapture";
            this.Size = new System.Drawing.Size(1042, 304);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarHardwareAcceleration.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarHardwareAcceleration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.styleController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCaptureMousePointer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBitrate)).EndInit();
            this.pnlBitrate.ResumeLayout(false);
            this.pnlBitrate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinMinBitrate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinAvgBitrate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinMaxBitrate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBitrateMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCompressors)).EndInit();
            this.pnlCompressors.ResumeLayout(false);
            this.pnlCompressors.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboAudioCompressor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboVideoCompressor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboExportMedium.Properties)).EndInit();
            this.pnlProfiles.ResumeLayout(false);
            this.pnlProfiles.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboProfiles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinFPS.Properties)).EndInit();
            this.pnlResolution.ResumeLayout(false);
            this.pnlResolution.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboResolution.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinRecordingDuration.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboStretchMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._countdownTimerSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinQuality.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblMaxHardwareAcceleration;
        private System.Windows.Forms.Label lblNoHardwareAcceleration;
        private DevExpress.XtraEditors.TrackBarControl trackBarHardwareAcceleration;
        private StreamCatcher.UI.Utils.CustomPanelControl panelHardwareAcceleration;
        private StreamCatcher.UI.Utils.CustomPanelControl panelCaptureArea;
        private DevExpress.XtraEditors.StyleController styleController;
        private StreamCatcher.UI.Utils.CustomPanelControl panelControlFormat;
        private DevExpress.XtraEditors.CheckEdit chkCaptureMousePointer;
        private DevExpress.XtraEditors.PanelControl pnlBitrate;
        private DevExpress.XtraEditors.ComboBoxEdit comboBitrateMode;
        private System.Windows.Forms.Label lblMaxBitrate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblMinBitrate;
        private DevExpress.XtraEditors.PanelControl pnlCompressors;
        private System.Windows.Forms.Label lblVideoCompressor;
        private System.Windows.Forms.Label lblAudioCompressor;
        private DevExpress.XtraEditors.ComboBoxEdit comboAudioCompressor;
        private DevExpress.XtraEditors.ComboBoxEdit comboVideoCompressor;
        private DevExpress.XtraEditors.ComboBoxEdit comboExportMedium;
        private System.Windows.Forms.Label lblFormat;
        private System.Windows.Forms.Panel pnlProfiles;
        private System.Windows.Forms.Label lblProfile;
        private DevExpress.XtraEditors.ComboBoxEdit comboProfiles;
        private StreamCatcher.UI.Utils.InfoControl infoControl;
        private System.Windows.Forms.Label lblFps;
        private DevExpress.XtraEditors.SpinEdit spinMaxBitrate;
        private DevExpress.XtraEditors.SpinEdit spinMinBitrate;
        private DevExpress.XtraEditors.SpinEdit spinAvgBitrate;
        private DevExpress.XtraEditors.SpinEdit spinFPS;
        private System.Windows.Forms.Panel pnlResolution;
        private System.Windows.Forms.Label lblResolution;
        private DevExpress.XtraEditors.ComboBoxEdit comboResolution;
        private DevExpress.XtraEditors.SpinEdit spinRecordingDuration;
        private System.Windows.Forms.Label lblRecordingDuration;
        private DevExpress.XtraEditors.ComboBoxEdit comboStretchMode;
        private DevExpress.XtraEditors.LabelControl _countdownTimerLabelControl;
        private DevExpress.XtraEditors.SpinEdit _countdownTimerSpinEdit;
        private DevExpress.XtraEditors.LabelControl _countdownTimerSecLabelControl;
        private DevExpress.XtraEditors.SpinEdit spinQuality;
        private System.Windows.Forms.Label lblQuality;
        private System.Windows.Forms.Label lblDurLimited;
    }
}
