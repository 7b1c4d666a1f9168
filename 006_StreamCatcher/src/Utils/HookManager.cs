using System.Windows.Forms;

/// <summary>
/// Raises GlobalKeyDown for every key pressed in any window of the program, before the focused
/// control gets it; a handler that sets Handled keeps the key from the control.
/// </summary>
public class HookManager : IMessageFilter
{
    private const int WM_KEYDOWN = 0x100;
    private const int WM_SYSKEYDOWN = 0x104;

    private event KeyEventHandler mGlobalKeyDown;

    /// <summary>The filter is installed with the first handler and removed with the last.</summary>
    public event KeyEventHandler GlobalKeyDown
    {
        add
        {
            if (mGlobalKeyDown == null)
            {
                Application.AddMessageFilter(this);
            }
            mGlobalKeyDown += value;
        }
        remove
        {
            mGlobalKeyDown -= value;
            if (mGlobalKeyDown == null)
            {
                Application.RemoveMessageFilter(this);
            }
        }
    }

    public bool PreFilterMessage(ref Message m)
    {
        if ((m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN) || mGlobalKeyDown == null)
        {
            return false;
        }
        KeyEventArgs e = new KeyEventArgs((Keys)(m.WParam.ToInt64() & 0xffff) | Control.ModifierKeys);
        mGlobalKeyDown(this, e);
        return e.Handled;
    }
}
