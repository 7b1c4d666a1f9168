/*
 * Shows error, warning and information boxes with DevExpress XtraMessageBox and echoes each
 * message to the console. Short overloads look up the title through the application localizer and
 * pass on to the full overload. Overloads that take a handle show the box owned by that window. A
 * ThreadStateException raised while showing a box is written to the console and swallowed; any
 * other exception reaches the caller.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using StreamCatcher.Localization;
using StreamCatcher.Main;

namespace StreamCatcher.Services.UI
{
  public static class ErrorHandling
  {

    /// <summary>
    /// Writes the stack trace to the console but shows only the exception message to the user.
    /// </summary>
    public static void ShowException(Exception ex)
    {
        System.Console.WriteLine(ex.StackTrace);
        ShowErrorMessage(ex.Message);
    }

    public static void ShowException(IWin32Window handle, Exception ex)
    {
        System.Console.WriteLine(ex.StackTrace);
        ShowErrorMessage(handle, ex.Message);
    }

    public static void ShowErrorMessage(string msg)
    {
        // The title comes from the "general.error" key, so the localizer must be constructible at
        // this point.
        string title = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.error");
        ShowErrorMessage(msg, title);
    }

    public static void ShowErrorMessage(IWin32Window handle, string msg)
    {
        string title = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.error");
        ShowErrorMessage(handle, msg, title);
    }
		

    /// <summary>
    /// Only ThreadStateException is caught here, so a failure of another type propagates out of
    /// every error overload.
    /// </summary>
    public static void ShowErrorMessage(string msg, string title)
    {
      try
			{
				System.Console.WriteLine("ShowErrorMessage(" + msg + ", " + title + ");");
				XtraMessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			catch (System.Threading.ThreadStateException tsEx)
			{
				System.Console.WriteLine(tsEx.Message);
			}
    }

    public static void ShowErrorMessage(IWin32Window handle, string msg, string title)
    {
			try
			{
				System.Console.WriteLine("ShowErrorMessage(" + msg + ", " + title + ");");
				// With an owner window given, the box is shown in front of that window.
				XtraMessageBox.Show(handle, msg, title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			catch (System.Threading.ThreadStateException tsEx)
			{
				System.Console.WriteLine(tsEx.Message);
			}
    }


		/// <summary>
		/// Unlike ShowException, nothing is written to the console except the message line from
		/// ShowWarningMessage, and the box uses the warning icon.
		/// </summary>
		public static void ShowWarning(Exception ex)
		{
			ShowWarningMessage(ex.Message);
		}

		public static void ShowWarningMessage(string msg)
		{
			string title = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.warning");
			ShowWarningMessage(msg, title);
		}

		public static void ShowWarningMessage(string msg, string title)
    {
        try
        {
            System.Console.WriteLine("ShowWarningMessage(" + msg + ", " + title + ");");
            XtraMessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        catch (System.Threading.ThreadStateException tsEx)
        {
            System.Console.WriteLine(tsEx.Message);
        }
    }

    public static void ShowInfoMessage(string msg)
    {
			// The title comes from the "general.information" key.
			ShowInfoMessage(msg, StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.information"));
    }

    public static void ShowInfoMessage(string msg, string title)
    {
			try
			{
				System.Console.WriteLine("ShowInfoMessage(" + msg + ", " + title + ");");
				XtraMessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (System.Threading.ThreadStateException tsEx)
			{
				System.Console.WriteLine(tsEx.Message);
			}
    }
		
		public static void ShowInfoMessage(IWin32Window handle, string msg)
		{
			ShowInfoMessage(handle, msg, StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.information"));
		}
		
		public static void ShowInfoMessage(IWin32Window handle, string msg, string title)
		{
			try
			{
				System.Console.WriteLine("ShowInfoMessage(" + msg + ", " + title + ");");
				XtraMessageBox.Show(handle, msg, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (System.Threading.ThreadStateException tsEx)
			{
				System.Console.WriteLine(tsEx.Message);
			}
		}

  }


}
