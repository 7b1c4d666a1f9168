/*
 * Fades a form out by lowering its Opacity by 0.03 on each tick of a System.Threading.Timer until
 * it reaches the minimum, then raises FadedOut. Ticks arrive on a pool thread and are marshalled
 * to the form's thread with Invoke. _active switches fading on and off and is volatile because
 * both threads touch it. Moving the mouse onto the form or any of its controls pauses fading at
 * full opacity. Leaving resumes fading, or, with no fade time, drops straight to the minimum.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace StreamCatcher.UI.Utils
{
    class FadeControler : IDisposable
    {
        private const double _step = 0.03;

        public delegate void FadedOutEventHandler(object sender);
        public event FadedOutEventHandler FadedOut;

        private Form _form;
        private readonly bool _fading;
        private System.Threading.Timer _timer;
        private volatile bool _active;
        private readonly double _minOpacity;

        /// <summary>
        /// No fade time means no timer, so the form only jumps between full and minimum opacity on
        /// mouse enter and leave.
        /// </summary>
        public FadeControler(Form form, double minOpacity)
            : this(form, minOpacity, TimeSpan.Zero, true)
        { }

        public FadeControler(Form form, double minOpacity, TimeSpan fadeTime, bool restartOnMouseEnter)
        {
            _form = form;
            _minOpacity = minOpacity;
            if (restartOnMouseEnter)
            {
                // Handlers go onto the controls present now, at every nesting depth; controls
                // added later are not covered.
                SetOnControlsRecursively(form.Controls);
                form.MouseEnter += new System.EventHandler(control_MouseEnter);
                form.MouseLeave += new System.EventHandler(control_MouseLeave);
            }
            if (fadeTime > TimeSpan.Zero)
            {
                double totalOpacity = 1.0 - minOpacity;
                // The interval per step is the fade time divided by the number of 0.03 steps. For
                // minOpacity 0.4 and a fade time of 1.8 s: 0.6 / 0.03 = 20 steps, and 1800 / 20 =
                // 90 ms.
                long time = (long)(fadeTime.TotalMilliseconds / (totalOpacity / _step));

                // Fading starts by itself after the first interval, without waiting for a mouse
                // leave.
                _timer = new System.Threading.Timer(new TimerCallback(timer_Tick), form, time, time);
                _fading = true;
                _active = true;
            }
        }

        private void SetOnControlsRecursively(Control.ControlCollection controls)
        {
            foreach (Control c in controls)
            {
                c.MouseEnter += new EventHandler(control_MouseEnter);
                c.MouseLeave += new EventHandler(control_MouseLeave);
                SetOnControlsRecursively(c.Controls);
            }
        }

        private void control_MouseLeave(object sender, EventArgs e)
        {
            if (_fading)
                _active = true;
            else
                _form.Opacity = _minOpacity;
        }

        private delegate void TickImplDelegate();

        //Gets called by a separate thread from the Timer.
        private void timer_Tick(object sender)
        {
            // While inactive the tick does nothing, but the timer keeps firing until Dispose.
            if (_active)
            {
                try
                {
                    if (!_form.IsDisposed)
                    {
                        TickImplDelegate del = new TickImplDelegate(TickImpl);
                        if (_form.InvokeRequired)
                        {
                            _form.Invoke(del);
                        }
                        else
                        {
                            del();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    // Any exception while ticking stops fading through Deactivate, which also
                    // raises FadedOut.
                    if (!_form.IsDisposed)
                    {
                        TickImplDelegate del = new TickImplDelegate(Deactivate);
                        if (_form.InvokeRequired)
                        {
                            _form.Invoke(del);
                        }
                        else
                        {
                            del();
                        }
                    }
                }
            }
        }

        private void TickImpl()
        {
            Console.WriteLine(_form.Text + " has opacity " + _form.Opacity);

            _form.Opacity -= _step;
            if (_form.Opacity <= _minOpacity)
                Deactivate();
        }

        private void Deactivate()
        {
            _active = false;
            if (FadedOut != null)
            {
                FadedOut(this);
            }
        }

        private void control_MouseEnter(object sender, EventArgs e)
        {
            _active = false;
            _form.Opacity = 1.0;
        }

        /// <summary>
        /// Only stops the timer; the mouse handlers on the form and its controls stay attached.
        /// </summary>
        public void Dispose()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }
    }
}
