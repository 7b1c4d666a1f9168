/*
 * Starts the application as a single-instance Windows Forms program and redirects console output
 * for the whole run. Main picks a debug writer from the command line: a log file for
 * "-debug=path", a form loaded from DebugForm.dll for "-console", otherwise the existing console.
 * It then gives the filter manager its locator from configuration, builds the main application
 * context, and runs it only if that context produced a live main form. Exceptions are logged to
 * the redirected console and shown to the user, and the finally block restores the original writer
 * before disposing the debug writer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Microsoft.VisualBasic.ApplicationServices;
using System.Reflection;
using System.Threading;
using JalleTec.Media.Core.Base.Filter;
using JalleTec.Media.Core.Base;

namespace StreamCatcher
{
    class Program : WindowsFormsApplicationBase
    {
        public static bool EnableAdditionalDebugging = false;
        /// <summary>
        /// Static so that both the debug form's closing handler and the finally block in Main can
        /// put the original console writer back.
        /// </summary>
        static TextWriter defaultOut;

        public Program()
        {
            // In single-instance mode a second launch does not start a new run; the framework
            // calls OnStartupNextInstance in the running instance instead, which brings its window
            // to the front.
            IsSingleInstance = true;
        }

        protected override void OnStartupNextInstance(StartupNextInstanceEventArgs eventArgs)
        {
            base.OnStartupNextInstance(eventArgs);
            eventArgs.BringToForeground = true;
        }

        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Thread.CurrentThread.Name = "Streamcatcher Hauptthread";

            defaultOut = Console.Out;
            // Must come before any Console.WriteLine so that "Start" and all later output go to
            // the chosen writer.
            TextWriter dtw = GetDebugConsoleTextWriter(args);
            Console.SetOut(dtw);

            try
            {
                Console.WriteLine("Start");

                FilterManager.GetInstance().FilterLocator = StreamCatcher.Config.FilterConfiguration.GetInstance().FilterLocator;
                        
                // Hier wird die Anwendung initialisiert und gestartet
                Program app = new Program();
                Main.StreamCatcherApplication appContext = new Main.StreamCatcherApplication();
                // The context may have created no form or already closed it; then Run is skipped
                // and Main goes straight to the finally block.
                if (appContext.MainForm != null && !appContext.MainForm.IsDisposed)
                {
                    app.ApplicationContext.MainForm = appContext.MainForm;
                    if (app.ApplicationContext.MainForm != null)
                    app.Run(args);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
                StreamCatcher.Services.UI.ErrorHandling.ShowErrorMessage(e.Message);
            }
            finally
            {
                Console.WriteLine("Weitere Destruktoraufrufe werden ab hier nicht mehr geloggt");
                // The original writer is restored first, so output written while or after dtw is
                // disposed reaches a live writer.
                Console.SetOut(defaultOut);
                if (dtw != null)
                {
                    dtw.Dispose();
                }
            }
        }

        static TextWriter GetDebugConsoleTextWriter(string[] args)
        {
            List<string> argl = new List<string>(args);
            TextWriter retVal = Console.Out;// erster Versuch
            // debug=...
            string path = GetLogfilePath(args);
            // "-debug=" takes precedence over "-console"; a bare "-debug=" yields an empty path
            // and counts as not given.
            if (!String.IsNullOrEmpty(path))
            {
                retVal = new StreamWriter(path);
                EnableAdditionalDebugging = true;
            }
            else if (argl.Contains("-console"))
            {
                try
                {
                    string debugFormPath = Path.Combine(Application.StartupPath, "DebugForm.dll");
                    if (File.Exists(debugFormPath))
                    {
                        Form debugForm = CreateDebugForm(debugFormPath);
                        // After the debug form closes, its writer is no longer used and output
                        // returns to the original console.
                        debugForm.FormClosing += delegate { Console.SetOut(defaultOut); };
                        debugForm.Show();
                        retVal = (TextWriter)debugForm.GetType().InvokeMember("GetWriter", System.Reflection.BindingFlags.InvokeMethod, null, debugForm, null);
                    }
                    else
                    {
                        throw new Exception(debugFormPath + " existiert nicht");
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
            }
            return retVal;
        }

        static Form CreateDebugForm(string path) 
        {

            Assembly logAssembly = Assembly.LoadFile(path);
            Type debugFormType = logAssembly.GetType("Logging.DebugForm");
            Object o = Activator.CreateInstance(debugFormType);
            if (!(o is Form))
                throw new Exception("LogForm ist kein Form");
            return o as Form;
        }

        static string GetLogfilePath(string[] args)
        {
            string retVal = "";
            foreach (string arg in args)
            {
                if (arg.StartsWith("-debug="))
                {
                    // Later matches overwrite earlier ones: for "-debug=a.log -debug=b.log" the
                    // result is "b.log".
                    retVal = arg.Substring("-debug=".Length);
                }
            }
            return retVal;
        }
    }
}
