using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using StreamCatcher.Main;

namespace StreamCatcher.Recorder.View
{
    /// <summary>Asks for the name under which the current capture size is saved.</summary>
    public class ResolutionNameForm : XtraForm
    {
        private readonly TextEdit txtName = new TextEdit();

        public ResolutionNameForm()
        {
            LabelControl lblName = new LabelControl();
            lblName.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.name");
            lblName.Location = new Point(12, 15);
            txtName.SetBounds(80, 12, 200, 20);
            SimpleButton btnOk = new SimpleButton();
            btnOk.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.ok");
            btnOk.SetBounds(99, 45, 90, 26);
            btnOk.DialogResult = DialogResult.OK;
            SimpleButton btnCancel = new SimpleButton();
            btnCancel.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.cancel");
            btnCancel.SetBounds(195, 45, 90, 26);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { lblName, txtName, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(296, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.aufloesungSpeichern");
        }

        public string ResolutionName
        {
            get { return txtName.Text; }
            set { txtName.Text = value; }
        }
    }
}
