namespace StreamCatcher.UI.Progress
{
    /// <summary>The "please wait" window.</summary>
    public class PleaseWaitForm : PleaseWaitFormWithCancelButton
    {
    }
}
