using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace StreamCatcher.Main.View
{
    /// <summary>Asks whether the sound card's Stereo Mix input is to be activated; answers Yes or No.</summary>
    public class DoyouWantToActivateAudioDeviceFrom : XtraForm
    {
        public DoyouWantToActivateAudioDeviceFrom()
        {
            LabelControl lblQuestion = new LabelControl();
            lblQuestion.AutoSizeMode = LabelAutoSizeMode.None;
            lblQuestion.SetBounds(12, 12, 316, 60);
            lblQuestion.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.wollenSieDenStereomixKanalAktivieren");
            SimpleButton btnYes = new SimpleButton();
            btnYes.SetBounds(68, 80, 100, 26);
            btnYes.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.ja");
            btnYes.DialogResult = DialogResult.Yes;
            SimpleButton btnNo = new SimpleButton();
            btnNo.SetBounds(174, 80, 100, 26);
            btnNo.Text = StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.nein");
            btnNo.DialogResult = DialogResult.No;
            Controls.AddRange(new Control[] { lblQuestion, btnYes, btnNo });
            AcceptButton = btnYes;
            CancelButton = btnNo;
            ClientSize = new Size(340, 118);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = StreamCatcherApplication.ApplicationTitle;
        }
    }
}
