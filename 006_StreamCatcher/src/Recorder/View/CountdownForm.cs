/*
 * Shows a number in large bold text in a borderless, always-on-top window. The pink background
 * matches TransparencyKey, so only the text stays visible.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace StreamCatcher.Recorder.View
{
    public class CountdownForm : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _timeLabel;
        
        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        
        private void InitializeComponent()
        {
            this._timeLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _timeLabel
            // 
            this._timeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._timeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._timeLabel.Location = new System.Drawing.Point(0, 0);
            this._timeLabel.Name = "_timeLabel";
            this._timeLabel.Size = new System.Drawing.Size(292, 266);
            this._timeLabel.TabIndex = 0;
            this._timeLabel.Text = "59";
            this._timeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CountdownForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Pink;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                        this._timeLabel});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CountdownForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.Pink;
            this.ResumeLayout(false);
        }

        public CountdownForm()
        {
            InitializeComponent();
            // Clears the designer placeholder, so the window shows nothing until ShowCountdown is
            // called.
            _timeLabel.Text = "";
            
        }

        public void ShowCountdown(Int32 ms)
        {
            // The value is shown as given, so 3000 displays as 3000 with no conversion.
            _timeLabel.Text = ms.ToString();
        }
        
    }
}
