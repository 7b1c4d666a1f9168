/*
 * Runs work supplied by the caller on a BackgroundWorker behind a small progress dialog, and
 * closes the dialog when the work ends. Callers subscribe to DoWorkAsync, and optionally to
 * ProgressChanged and Completed, then call Run. The handler runs on a worker thread and reports
 * through the worker. The worker's progress and completion events return on the starting thread,
 * where they update the bar and the label. BackgroundWorkerProgressWrapper lets code written
 * against IProgress report through the same worker.
 */
using System;
using System.ComponentModel;
using StreamCatcher.Main;



namespace StreamCatcher.UI.Progress
{
    /// <summary>
    /// "The ownership of EVERY asynchronous event is with the UI thread, ...". Hide your dirty background-work in a cleaner form.  (It's better than nothing.)
    /// </summary>
	public class BackgroundWorkerForm : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;
        private System.Windows.Forms.Label lblInfo;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;

        public event WorkingDelegate DoWorkAsync;
        public event ProgressedDelegate ProgressChanged;
        public event CompletedDelegate Completed;		

		public BackgroundWorkerForm(string title, string infoText, int totalTicks, bool allowCancel)
		{
            InitializeComponent();
            // Must run after InitializeComponent, because it overwrites designer defaults such as
            // the cancel flag.
            Init(title, infoText, totalTicks, allowCancel);
		}

        private void Init(string title, string infoText, int totalTicks, bool allowCancel)
        {
            this.Text = title;
            lblInfo.Text = infoText;
            this.TopMost = true;            

            progressBarControl1.EditValue = 0;
            this.progressBarControl1.Properties.Maximum = totalTicks; 
            // One flag sets both the button's visibility and whether the worker accepts
            // cancellation, replacing the designer's true.
            this.btnCancel.Visible = backgroundWorker1.WorkerSupportsCancellation = allowCancel;
        }

        public void Run()
        {
            // RunWorkerAsync throws if the worker is already busy, so only one job can run at a
            // time.
            backgroundWorker1.RunWorkerAsync();
        }

        public void Run(object aObject)
        {
            backgroundWorker1.RunWorkerAsync(aObject);
        }
		
		private void ProgressTo(int ticks)
		{
            int _ticks = ticks; 
            // Values above Maximum are clamped: with 50 total ticks, a report of 80 shows as 50.
            if (_ticks > this.progressBarControl1.Properties.Maximum)
            {
                _ticks = this.progressBarControl1.Properties.Maximum;
            }
            this.progressBarControl1.EditValue = _ticks;
            // Forces an immediate repaint, so the new value shows before the next message is
            // processed.
            this.Refresh();
		}

		private void ProgressTo(string  message, int ticks)
		{
            lblInfo.Text = message;
            ProgressTo(ticks);
		}

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (backgroundWorker1.IsBusy && backgroundWorker1.WorkerSupportsCancellation)
            {
                // CancelAsync only sets CancellationPending; the work handler has to check that
                // flag and stop on its own.
                backgroundWorker1.CancelAsync();
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.UserState != null)
                {
                    // A message passed with the report replaces the label; without one, the label
                    // shows a localized text formatted with the reported value.
                    ProgressTo(e.UserState.ToString(), e.ProgressPercentage);
                }
                else
                {
                    ProgressTo(string.Format(StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.fortschrittNPercent"), e.ProgressPercentage), e.ProgressPercentage);
                }
                if (ProgressChanged != null)
                {
                    // user event to execute
                    ProgressChanged(e);
                }
            }
            catch (Exception _ex)
            {
                Console.WriteLine(_ex.Message);
            }
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {          

            try
            {
                ProgressTo(100);
                if (Completed != null)
                {
                    Completed(e);
                }
            }
             catch (Exception _ex)
            {
                Console.WriteLine(_ex.Message);
            }
             finally
            {
                // Runs even if the Completed handler throws. IsBusy is already false at this
                // point, so FormClosing does not refuse this close.
                this.Close();
            }
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            if (DoWorkAsync != null)
            {
                // Runs on the worker thread. The handler gets the worker itself, so it can report
                // progress and check for cancellation. Without a subscriber the job ends at once
                // and the form closes.
                DoWorkAsync((BackgroundWorker)sender, e);
            }
        }

        private void BackgroundWorkerForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Only user-initiated closes during work are handled: the close is refused, and with
            // cancellation support the worker is cancelled. The UI thread keeps serving the work
            // meanwhile, and the worker's completion closes the form.
            if (e.CloseReason == System.Windows.Forms.CloseReason.UserClosing && backgroundWorker1.IsBusy)
            {
                if (backgroundWorker1.WorkerSupportsCancellation)
                {
                    backgroundWorker1.CancelAsync();
                }
                e.Cancel = true;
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
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
            this.lblInfo = new System.Windows.Forms.Label();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(230, 113);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 25);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.cancel");
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // progressBarControl1
            // 
            this.progressBarControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarControl1.Location = new System.Drawing.Point(11, 80);
            this.progressBarControl1.Name = "progressBarControl1";
            this.progressBarControl1.Size = new System.Drawing.Size(299, 26);
            this.progressBarControl1.TabIndex = 4;
            // 
            // lblInfo
            // 
            this.lblInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInfo.Location = new System.Drawing.Point(11, 9);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(299, 64);
            this.lblInfo.TabIndex = 3;
            this.lblInfo.Text = "";
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            // 
            // BackgroundWorkerForm
            // 
            this.ClientSize = new System.Drawing.Size(321, 146);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.progressBarControl1);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BackgroundWorkerForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BackgroundWorkerForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BackgroundWorkerForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).EndInit();
            this.ResumeLayout(false);
        }
	}

       

    public class BackgroundWorkerProgressWrapper: IProgress
    {
        private BackgroundWorker mWorker;

        public BackgroundWorkerProgressWrapper(BackgroundWorker worker)
        {
            mWorker = worker;
        }

        #region IProgress Members

        /// <summary>
        /// Does nothing here; with the form, its constructor sets the title, text, total and cancel
        /// option instead.
        /// </summary>
        void IProgress.InitTickStyle(string title, string infoText, int totalTicks, bool allowCancel, bool topMost)
        {
        }

        bool IProgress.IsCancelled
        {
            // Becomes true once cancellation has been requested, for example by the form's cancel
            // button.
            get { return mWorker.CancellationPending; }
        }

        void IProgress.Complete()
        {
            // Reports 100 as a tick value, which the form's ProgressTo clamps to its Maximum when
            // the worker belongs to a BackgroundWorkerForm.
            mWorker.ReportProgress(100);
        }

        /// <summary>
        /// Ticks pass unchanged through ReportProgress's percentage argument, and the form uses
        /// them as bar ticks rather than as a percentage.
        /// </summary>
        void IProgress.ProgressTo(int ticks)
        {
            // report progress to parent
            mWorker.ReportProgress(ticks);
        }

        void IProgress.ProgressTo(string message, int ticks)
        {
            // report progress to parent
            mWorker.ReportProgress(ticks, message);
        }

        void IProgress.Progress(int ticks)
        {
        }

        void IProgress.SetText(string message)
        {
        }

        public void Hide()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Show()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
