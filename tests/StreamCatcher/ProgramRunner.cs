using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JalleTec.Media.Core.Base.Filter;
using StreamCatcher.Config;
using StreamCatcher.Main.View;
using StreamCatcher.Recorder.View;
using StreamCatcher.Services;

namespace StreamCatcher.Tests.StreamCatcher
{
    /// <summary>
    /// Starts the program as Program.Main joins it (filter locator, then the application object)
    /// and answers its modal startup screen with "free start". Message boxes that come up are
    /// closed and their texts kept in Messages, so a test fails instead of waiting.
    /// </summary>
    static class ProgramRunner
    {
        public static readonly Assembly Program = typeof(CapToolBarForm).Assembly;
        public static readonly List<string> Messages = new List<string>();

        /// <summary>What answers a dialog of the type when it comes up.</summary>
        public static readonly Dictionary<Type, Action<Form>> Answers = new Dictionary<Type, Action<Form>> { { typeof(StartupScreen), Press("btnOk") } };

        /// <summary>Presses the dialog's button (field name).</summary>
        public static Action<Form> Press(string button)
        {
            return form => Get<Button>(form, button).PerformClick();
        }
        private static Timer sWatcher;

        /// <summary>
        /// The program reads its data from Resources, and the start option -console loads
        /// DebugForm.dll, beside the running executable, which under a test runner is the runner's
        /// folder: both are copied there once.
        /// </summary>
        static ProgramRunner()
        {
            CopyDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"), Path.Combine(Application.StartupPath, "Resources"));
            string debugForm = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DebugForm.dll"), beside = Path.Combine(Application.StartupPath, "DebugForm.dll");
            if (debugForm != beside) File.Copy(debugForm, beside, true);
        }

        private static void CopyDirectory(string source, string target)
        {
            if (source == target) return;
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source)) File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            foreach (string dir in Directory.GetDirectories(source)) CopyDirectory(dir, Path.Combine(target, Path.GetFileName(dir)));
        }

        /// <summary>Closes open message boxes and keeps their texts; answers the dialogs of Answers and closes other dialogs.</summary>
        public static void Watch()
        {
            if (sWatcher != null) return;
            sWatcher = new Timer { Interval = 200 };
            sWatcher.Tick += delegate
            {
                foreach (Form form in new List<Form>(EnumerateForms()))
                {
                    if (form.GetType().Name.Contains("MessageBox") && form.Visible)
                    {
                        Messages.Add(Texts(form));
                        form.Close();
                    }
                    else if (Answers.ContainsKey(form.GetType()) && form.Visible)
                    {
                        Answers[form.GetType()](form);
                    }
                    else if (form.Modal && form.Visible)
                    {
                        Messages.Add("unanswered dialog " + form.GetType().Name);
                        form.Close();
                    }
                }
            };
            sWatcher.Start();
        }

        private static IEnumerable<Form> EnumerateForms()
        {
            foreach (Form form in Application.OpenForms) yield return form;
        }

        private static string Texts(Control control)
        {
            FieldInfo message = control.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            string text = control.Text + (message != null ? " " + message.GetValue(control) : "");
            foreach (Control child in control.Controls) text += " " + Texts(child);
            return text;
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static T Call<T>(object target, string method, params object[] args)
        {
            return (T)target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>Runs the start; returns the application context (its MainForm is the program's main form).</summary>
        public static ApplicationContext Start()
        {
            FilterManager.GetInstance().FilterLocator = FilterConfiguration.GetInstance().FilterLocator;
            Messages.Clear();
            Watch();
            ApplicationContext app = (ApplicationContext)Activator.CreateInstance(Program.GetType("StreamCatcher.Main.StreamCatcherApplication"), true);
            // As Application.Run does with the context's main form.
            if (app.MainForm != null) app.MainForm.Visible = true;
            return app;
        }

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr window);

        /// <summary>Makes the form the active window, as the desktop does when it is clicked.</summary>
        public static void Activate(Form form)
        {
            SetForegroundWindow(form.Handle);
            Pump(100);
        }

        /// <summary>A first start: no saved settings, and every media type records into the folder.</summary>
        public static ApplicationContext FreshStart(string folder)
        {
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(Path.Combine(Application.StartupPath, "Resources"), "*.xml"))
            {
                File.Delete(file);
            }
            foreach (MediaTypeConst mediaType in Enum.GetValues(typeof(MediaTypeConst)))
            {
                UserConfiguration.GetInstance().SetDefaultWorkingPathForMediaType(mediaType, folder);
            }
            return Start();
        }

        /// <summary>Handles the forms' messages until the condition holds, at most for the time given.</summary>
        public static bool WaitUntil(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition() && DateTime.Now < end)
            {
                Pump(20);
            }
            return condition();
        }

        /// <summary>
        /// Runs xdotool with the arguments while the program handles its messages: its key presses
        /// and pointer moves go through the X server, as a user's do.
        /// </summary>
        public static void Xdotool(string arguments)
        {
            Process xdotool = Process.Start("xdotool", arguments);
            WaitUntil(() => xdotool.HasExited, 10000);
            Pump(500);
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
