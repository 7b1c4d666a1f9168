using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Logging
{
    /// <summary>
    /// The debug window of the start option -console: a read-only text box that shows what the
    /// program writes to the console through the writer of GetWriter.
    /// </summary>
    public class DebugForm : Form
    {
        private readonly TextBox mText = new TextBox();

        public DebugForm()
        {
            this.Text = "Debug";
            this.Size = new Size(640, 400);
            mText.Multiline = true;
            mText.ReadOnly = true;
            mText.WordWrap = false;
            mText.ScrollBars = ScrollBars.Both;
            mText.Dock = DockStyle.Fill;
            this.Controls.Add(mText);
        }

        /// <summary>The form's handle must exist (the form is shown) before the writer is used.</summary>
        public TextWriter GetWriter()
        {
            return new TextBoxWriter(this);
        }

        /// <summary>
        /// Appends what is written to the text box. Any thread may write; the text is handed to the
        /// window's thread. Once the window is closed, text goes nowhere.
        /// </summary>
        private class TextBoxWriter : TextWriter
        {
            private readonly DebugForm mForm;

            public TextBoxWriter(DebugForm form)
            {
                mForm = form;
            }

            public override Encoding Encoding
            {
                get { return Encoding.Unicode; }
            }

            public override void Write(char value)
            {
                Write(value.ToString());
            }

            public override void Write(char[] buffer, int index, int count)
            {
                Write(new string(buffer, index, count));
            }

            public override void Write(string value)
            {
                if (!mForm.IsDisposed && mForm.IsHandleCreated)
                {
                    mForm.BeginInvoke((MethodInvoker)delegate { mForm.mText.AppendText(value); });
                }
            }
        }
    }
}
