using System;
using System.Windows.Forms;
using System.Drawing;
using StreamCatcher.Recorder.View;

namespace StreamCatcher.Recorder.Controller
{
    ///<summary>
    /// Dieser Controler zeigt ein TimeForm mit der bisher aufgenommenen Zeit an und prüft, ob die Aufnahme vorzeitig beendet werden muss.
    ///</summary>
    class RecordTimeControler
    {
        private TimeForm _timeForm = new TimeForm();
        /// <summary>
        /// WinForms timer, so ticks and the expiry event run on the UI thread.
        /// </summary>
        private Timer _timer = new Timer();

        ///<summary> Die Zeit, zu der das Recording gestartet wurde, im Systemtemp von DateTime.Now</summary>
        private DateTime _recordingStartTime;
        ///<summary> Die Zeit, zu der das Recording abgebrochen/beendet aufhören soll. 
        ///Wenn eine maximale Aufnahmezeit vorgegeben ist, gibt es ein RecordTimeExpired Event vom RecordTimeControler. Wenn sie null ist, ist das Event nicht zu erwarten.</summary>
        private DateTime? _recordingStopTime;

        public delegate void RecordTimeExpiredEventHandler(object sender);

        /// <summary>
        /// Wird bei Überschreitung des Zeitlimits ausgelöst.
        /// </summary>
        public event RecordTimeExpiredEventHandler RecordTimeExpired;


        /// <summary>
        /// CTOR. Setzt einen Timer, um die Aufnahmezeit in das Zeitfenster einzutragen.
        /// </summary>
        public RecordTimeControler()
        {
            _timer.Interval = 100;
            _timer.Tick += _timer_Tick;
        }


        private string TimeString
        {
            get
            {
                TimeSpan recordTime = DateTime.Now - _recordingStartTime;
                // Hours wrap at 24 because Days is not shown: 25 hours of recording appears as
                // 01:00:00.
                return String.Format("{0:00}:{1:00}:{2:00}", recordTime.Hours, recordTime.Minutes, recordTime.Seconds);
            }
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            _timeForm.SetTime(TimeString);
            // Fires on every 100 ms tick once the limit has passed, until Stop is called;
            // subscribers must cope with repeated calls.
            if (_recordingStopTime != null
                && DateTime.Now > _recordingStopTime 
                && RecordTimeExpired != null)
            {
               RecordTimeExpired(this);
            }
        }

        public void Start(Rectangle bounds, TimeSpan? maximalRecordingDuration)
        {
            // Start und Stop Zeit setzen
            _recordingStartTime = DateTime.Now;
            if (maximalRecordingDuration != null)
            {
                // Not reset when no limit is given, so a limit from an earlier Start stays in
                // force.
                _recordingStopTime = _recordingStartTime + maximalRecordingDuration;
            }

            // Start Time anzeigen
            _timeForm.SetTime(TimeString);
            _timeForm.Bounds = bounds;
            _timeForm.Show();
            // Bounds are set both before and after Show, since showing the form can change its
            // position.
            _timeForm.Bounds = bounds;

            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
            _timeForm.Hide();
        }
    }
}
