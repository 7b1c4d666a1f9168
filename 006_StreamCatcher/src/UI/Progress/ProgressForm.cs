using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using StreamCatcher.Main;

namespace StreamCatcher.UI.Progress
{
    /// <summary>A progress window with a text, a progress bar and, if allowed, a cancel button that raises CancelEvent.</summary>
    public class ProgressForm : XtraForm, IProgress
    {
        private readonly LabelControl lblText = new LabelControl();
        private readonly ProgressBarControl progressBar = new ProgressBarControl();
        private readonly SimpleButton btnCancel = new SimpleButton();
        private bool mCancelled;

        public event EventHandler CancelEvent;

        public ProgressForm()
        {
            lblText.AutoSizeMode = LabelAutoSizeMode.None;
            lblText.SetBounds(10, 10, 300, 40);
            progressBar.SetBounds(10, 55, 300, 20);
            btnCancel.SetBounds(110, 85, 100, 26);
            btnCancel.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.cancel");
            btnCancel.Click += new EventHandler(this.btnCancel_Click);
            ClientSize = new Size(320, 120);
            Controls.AddRange(new Control[] { lblText, progressBar, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
        }

        public bool IsCancelled
        {
            get { return mCancelled; }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            mCancelled = true;
            if (CancelEvent != null)
            {
                CancelEvent(this, EventArgs.Empty);
            }
        }

        public void InitTickStyle(string title, string infoText, int totalTicks, bool allowCancel, bool topMost)
        {
            Text = title;
            SetText(infoText);
            progressBar.Properties.Maximum = totalTicks;
            btnCancel.Visible = allowCancel;
            TopMost = topMost;
        }

        public void SetText(string message)
        {
            lblText.Text = message;
        }

        public void ProgressTo(int tick)
        {
            progressBar.Position = tick;
        }

        public void ProgressTo(string message, int ticks)
        {
            SetText(message);
            ProgressTo(ticks);
        }

        public void Progress(int ticksToProgress)
        {
            ProgressTo(progressBar.Position + ticksToProgress);
        }

        public void Complete()
        {
            Close();
        }
    }
}
