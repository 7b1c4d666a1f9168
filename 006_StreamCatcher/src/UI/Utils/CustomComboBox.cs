using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace StreamCatcher.UI.Utils
{
    /// <summary>A combo box of the toolbar; Rounded gives it rounded corners.</summary>
    public class CustomComboBox : XtraUserControl
    {
        private readonly ComboBoxEdit mComboBox = new ComboBoxEdit();
        private bool mRounded;

        public CustomComboBox()
        {
            mComboBox.Dock = DockStyle.Fill;
            mComboBox.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            Controls.Add(mComboBox);
        }

        public ComboBoxEdit ComboBoxControl
        {
            get { return mComboBox; }
        }

        public bool Rounded
        {
            get { return mRounded; }
            set
            {
                mRounded = value;
                SetRegion();
            }
        }

        public bool Sorted
        {
            get { return mComboBox.Properties.Sorted; }
            set { mComboBox.Properties.Sorted = value; }
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            SetRegion();
        }

        private void SetRegion()
        {
            Region = mRounded ? GDIUtils.GetRoundedRect(ClientRectangle, 6, 6, 6, 6) : null;
        }
    }
}
