using System;
using System.Reflection;
using System.Windows.Forms;
using JalleTec.Media.Core.Base.Filter;
using StreamCatcher.Config;
using StreamCatcher.Main.View;
using StreamCatcher.Recorder.View;

namespace StreamCatcher.Tests.StreamCatcher
{
    /// <summary>
    /// Starts the program as Program.Main joins it (filter locator, then the application object)
    /// and answers its modal startup screen with "free start".
    /// </summary>
    static class ProgramRunner
    {
        public static readonly Assembly Program = typeof(CapToolBarForm).Assembly;

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static T Call<T>(object target, string method, params object[] args)
        {
            return (T)target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>Runs the start; returns the application context (its MainForm is the hidden main form).</summary>
        public static ApplicationContext Start()
        {
            FilterManager.GetInstance().FilterLocator = FilterConfiguration.GetInstance().FilterLocator;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is StartupScreen && form.Visible)
                    {
                        timer.Stop();
                        Get<Button>(form, "btnOk").PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
            try
            {
                return (ApplicationContext)Activator.CreateInstance(Program.GetType("StreamCatcher.Main.StreamCatcherApplication"), true);
            }
            finally
            {
                timer.Dispose();
            }
        }

        /// <summary>Lets the forms handle their pending messages for a while.</summary>
        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }
}
