/*
 * A small borderless, always-on-top black window showing one red time string. It starts as
 * 00:00:00, and SetTime replaces the label text, which fills the form.
 */
using System.ComponentModel;

using DevExpress.XtraEditors;

namespace StreamCatcher.Recorder.View
{
  public class TimeForm : XtraForm
  {
    private DevExpress.XtraEditors.LabelControl labelControl1;

    private System.ComponentModel.IContainer components;

    protected override void Dispose( bool disposing )
    {
      if( disposing && components != null ) {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      this.SuspendLayout();
      // 
      // labelControl1
      // 
      this.labelControl1.Appearance.BackColor = System.Drawing.Color.Black;
      this.labelControl1.Appearance.BorderColor = System.Drawing.Color.Red;
      this.labelControl1.Appearance.ForeColor = System.Drawing.Color.Red;
      this.labelControl1.Appearance.Options.UseBackColor = true;
      this.labelControl1.Appearance.Options.UseBorderColor = true;
      this.labelControl1.Appearance.Options.UseForeColor = true;
      this.labelControl1.Appearance.Options.UseTextOptions = true;
      this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.labelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
      this.labelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.labelControl1.Location = new System.Drawing.Point(0, 0);
      this.labelControl1.Name = "labelControl1";
      this.labelControl1.Size = new System.Drawing.Size(71, 39);
      this.labelControl1.TabIndex = 0;
      this.labelControl1.Text = "00:00:00";
      // 
      // TimeForm
      // 
      this.Appearance.BackColor = System.Drawing.Color.Black;
      this.Appearance.Options.UseBackColor = true;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(71, 39);
      this.Controls.Add(this.labelControl1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Name = "TimeForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "TimeForm";
      this.TopMost = true;
      this.ResumeLayout(false);
    }

    public TimeForm()
    {
      InitializeComponent();
    }

    public void SetTime(string time)
    {
      this.labelControl1.Text = time;
    }
  }
}
