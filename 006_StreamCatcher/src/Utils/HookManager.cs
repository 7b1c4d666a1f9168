using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Raises GlobalKeyDown for every key pressed on the desktop, in this program's windows and in
/// any other, through a low-level keyboard hook. The modifiers come from the hook's own key events,
/// and the event is raised on the thread that added the first handler (the UI thread). A handler
/// that sets Handled keeps the key from the window that has the focus.
/// </summary>
public class HookManager
{
    private const int WH_KEYBOARD_LL = 13;
    private const int WM_KEYDOWN = 0x100;
    private const int WM_SYSKEYDOWN = 0x104;

    private delegate IntPtr LowLevelKeyboardProc(int code, IntPtr message, IntPtr info);

    [DllImport("user32.dll")]
    private static extern IntPtr SetWindowsHookEx(int hookType, LowLevelKeyboardProc proc, IntPtr module, uint threadId);
    [DllImport("user32.dll")]
    private static extern bool UnhookWindowsHookEx(IntPtr hook);
    [DllImport("user32.dll")]
    private static extern IntPtr CallNextHookEx(IntPtr hook, int code, IntPtr message, IntPtr info);

    private event KeyEventHandler mGlobalKeyDown;
    // Kept in a field, so the delegate that the system calls is not collected.
    private readonly LowLevelKeyboardProc mProc;
    private IntPtr mHook;
    private SynchronizationContext mContext;
    private Keys mModifiers;

    public HookManager()
    {
        mProc = HookProc;
    }

    /// <summary>The hook is installed with the first handler and removed with the last.</summary>
    public event KeyEventHandler GlobalKeyDown
    {
        add
        {
            if (mGlobalKeyDown == null)
            {
                mContext = SynchronizationContext.Current;
                mHook = SetWindowsHookEx(WH_KEYBOARD_LL, mProc, Marshal.GetHINSTANCE(typeof(HookManager).Module), 0);
            }
            mGlobalKeyDown += value;
        }
        remove
        {
            mGlobalKeyDown -= value;
            if (mGlobalKeyDown == null && mHook != IntPtr.Zero)
            {
                UnhookWindowsHookEx(mHook);
                mHook = IntPtr.Zero;
            }
        }
    }

    /// <summary>info points to a KBDLLHOOKSTRUCT, whose first field is the virtual-key code.</summary>
    private IntPtr HookProc(int code, IntPtr message, IntPtr info)
    {
        if (code >= 0)
        {
            Keys key = (Keys)Marshal.ReadInt32(info);
            bool down = message == (IntPtr)WM_KEYDOWN || message == (IntPtr)WM_SYSKEYDOWN;
            Keys modifier = key == Keys.LControlKey || key == Keys.RControlKey ? Keys.Control
                : key == Keys.LShiftKey || key == Keys.RShiftKey ? Keys.Shift
                : key == Keys.LMenu || key == Keys.RMenu ? Keys.Alt : Keys.None;
            if (modifier != Keys.None)
            {
                mModifiers = down ? mModifiers | modifier : mModifiers & ~modifier;
            }
            else if (down)
            {
                KeyEventArgs e = new KeyEventArgs(key | mModifiers);
                mContext.Send(delegate
                {
                    KeyEventHandler handler = mGlobalKeyDown;
                    if (handler != null) handler(this, e);
                }, null);
                if (e.Handled)
                {
                    return (IntPtr)1;
                }
            }
        }
        return CallNextHookEx(mHook, code, message, info);
    }
}
