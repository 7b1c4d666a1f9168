/*
 * Asks after a recording whether to keep it and lets the user give it a name and a target
 * directory. The constructor takes the name and current directory from the SettingsFolderControl
 * plus the recorded file name; Load fills in localized texts and points the directory selector at
 * the default working path. On Yes the file is moved when the directory or a typed name differs,
 * after the name passes FilenameValidator; each failure shows a message and sets DialogResult to
 * None so the dialog stays open. No only sets DialogResult.No.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using StreamCatcher.Localization;
using StreamCatcher.Config;
using System.IO;
using System;
using StreamCatcher.UI.Utils;
using StreamCatcher.Services;
using StreamCatcher.Services.UI;
using StreamCatcher.Recorder.View.Settings;
using StreamCatcher.Utils;
using StreamCatcher.Main;

namespace StreamCatcher.Recorder.View
{
    public partial class KeepRecordingForm : XtraForm, IRecordSettings
    {
        /// <summary>
        /// Directory holding the recording and its file name with extension; together they form the
        /// source path for a move.
        /// </summary>
        private string path;
        private string filename;

        /// <summary>
        /// Constructor.
        /// </summary>
        public KeepRecordingForm(SettingsFolderControl settings, string filename)
        {
            InitializeComponent();
            // A null or empty name leaves the text box empty, so its NullText placeholder from
            // Load is shown.
            if(settings.MediaName != null && settings.MediaName.Length > 0){
                _nameText.Text = settings.MediaName;
            }

            this.path = settings.Path;
            this.filename = filename;
        }

        /// <summary>
        /// Eventhandler for the load-event.
        /// </summary>
        private void KeepRecordingForm_Load(object sender, System.EventArgs e)
        {
            StreamCatcherLocalizer localizer = StreamCatcher.Main.StreamCatcherApplication.GetLocalizer();
            _keepRecordingLabelControl.Text = localizer.GetLocalizedString("general.aufnahmeBeibelahlten");
            Text = localizer.GetLocalizedString("general.aufnahmeBeibelahltenTitel");
            _noSimpleButton.Text = localizer.GetLocalizedString("general.nein");
            _yesSimpleButton.Text = localizer.GetLocalizedString("general.ja");
            _settingsGroupControl.Text = localizer.GetLocalizedString("general.einstellungen");
            this.lblDir.Text = localizer.GetLocalizedString("general.OutputFormDirectory");
            // The selector starts at the default working path, not at this.path, so whenever the
            // two differ, pressing Yes moves the file into the default working path.
            this.pathSelectorControlWithStyle1.Path = VideoConfiguration.GetInstance().DefaultWorkingPath;
            this._nameLabel.Text = localizer.GetLocalizedString("general.name");
            this._nameText.Properties.NullText = localizer.GetLocalizedString("general.autoAssign");
        }

        /// <summary>
        /// Eventhandler for the yes-event.
        /// </summary>
        private void _yesSimpleButton_Click(object sender, System.EventArgs e)
        {
            string destDir = pathSelectorControlWithStyle1.Path;
            
            // The empty check and the comparison with the localized placeholder both treat the
            // field as untyped; a move is considered only when the directory changed or a real
            // name was typed.
            if (!this.path.Equals(destDir) || (!string.IsNullOrEmpty(this.MediaName) && this.MediaName != StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.autoAssign"))){
                string filename = this.MediaName;
                // With no name typed, the original filename is reused without its extension, which
                // is appended below.
                if(string.IsNullOrEmpty(filename) || filename == StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.autoAssign")){
                    filename = Path.GetFileNameWithoutExtension(this.filename);
                }

                string ext = Path.GetExtension(this.filename);

                string source = Path.Combine(this.path, this.filename);
                // Example: path C:\rec, filename cap1.avi, name Concert and an unchanged directory
                // give source C:\rec\cap1.avi and dest C:\rec\Concert.avi.
                string dest = Path.Combine(destDir, filename + ext);

                // Typing the original base name in the same directory makes dest equal to source,
                // and then nothing is validated or moved.
                if (dest != source) {
                    FilenameValidator.FilenameValidatorResult result = FilenameValidator.ValidateFilename(filename);
                    if(result == FilenameValidator.FilenameValidatorResult.Valid){

                        if (File.Exists(dest)){
                            XtraMessageBox.Show(this,
                                    String.Format(StreamCatcherApplication.GetLocalizer().GetLocalizedString(
                                            "general.dateiExistiertBereitsAnderenNamenWaehlen"), dest));
                            // DialogResult None keeps the modal dialog open so the user can choose
                            // another name; the file stays where it was.
                            DialogResult = DialogResult.None;
                            return;
                        }

                        File.Move(source, dest);
                    }
                    else if (result == FilenameValidator.FilenameValidatorResult.DeviceName)
                    {
                        ErrorHandling.ShowInfoMessage(this,
                                StreamCatcherApplication.GetLocalizer().GetLocalizedString(
                                        "general.dateinameEntsprichtDemEinesGeraetes"));
                        DialogResult = DialogResult.None;
                        return;
                    }
                    else if (result == FilenameValidator.FilenameValidatorResult.InvalidCharacter)
                    {
                        ErrorHandling.ShowInfoMessage(this,
                                StreamCatcherApplication.GetLocalizer().GetLocalizedString(
                                        "general.dateinameEnthaeltUngueltigeZeichen"));
                        DialogResult = DialogResult.None;
                        return;
                    }
                }
            }

            // Reached when no move was needed or the move succeeded.
            DialogResult = DialogResult.Yes;
        }

        /// <summary>
        /// Eventhandler for the no-event.
        /// </summary>
        private void _noSimpleButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.No;
        }

        /// <summary>
        /// Returns the raw text of the name box, which is empty when nothing was typed.
        /// </summary>
        public string MediaName
        {
            get { return this._nameText.Text; }
        }
    }
}
