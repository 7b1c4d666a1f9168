namespace StreamCatcher.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("StreamCatcher.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap Audio_16 {
            get {
                object obj = ResourceManager.GetObject("Audio_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Audio_24 {
            get {
                object obj = ResourceManager.GetObject("Audio_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Audio_32 {
            get {
                object obj = ResourceManager.GetObject("Audio_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap audio_convert {
            get {
                object obj = ResourceManager.GetObject("audio_convert", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Audio_Edit_16 {
            get {
                object obj = ResourceManager.GetObject("Audio_Edit_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Audio_Edit_24 {
            get {
                object obj = ResourceManager.GetObject("Audio_Edit_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Audio_Edit_32 {
            get {
                object obj = ResourceManager.GetObject("Audio_Edit_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Audio_Refresh_16 {
            get {
                object obj = ResourceManager.GetObject("Audio_Refresh_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Audio_Refresh_24 {
            get {
                object obj = ResourceManager.GetObject("Audio_Refresh_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Audio_Refresh_32 {
            get {
                object obj = ResourceManager.GetObject("Audio_Refresh_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap audioeditor_form_picture {
            get {
                object obj = ResourceManager.GetObject("audioeditor_form_picture", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap audioeditor_form_picture_ot {
            get {
                object obj = ResourceManager.GetObject("audioeditor_form_picture_ot", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap audioeditor_toolbar_bottom_left_corner {
            get {
                object obj = ResourceManager.GetObject("audioeditor_toolbar_bottom_left_corner", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap audioeditor_toolbar_left {
            get {
                object obj = ResourceManager.GetObject("audioeditor_toolbar_left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap audioeditor_toolbar_picture {
            get {
                object obj = ResourceManager.GetObject("audioeditor_toolbar_picture", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap banner_assistent_1 {
            get {
                object obj = ResourceManager.GetObject("banner_assistent_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Configuration_16 {
            get {
                object obj = ResourceManager.GetObject("Configuration_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Configuration_24 {
            get {
                object obj = ResourceManager.GetObject("Configuration_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Configuration_32 {
            get {
                object obj = ResourceManager.GetObject("Configuration_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Configuration_Tools_16 {
            get {
                object obj = ResourceManager.GetObject("Configuration_Tools_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Configuration_Tools_24 {
            get {
                object obj = ResourceManager.GetObject("Configuration_Tools_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Configuration_Tools_32 {
            get {
                object obj = ResourceManager.GetObject("Configuration_Tools_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap control_button_edit_off {
            get {
                object obj = ResourceManager.GetObject("control_button_edit_off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap control_combo_background {
            get {
                object obj = ResourceManager.GetObject("control_combo_background", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap control_combo_button_off {
            get {
                object obj = ResourceManager.GetObject("control_combo_button_off", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string disabledAVIAudioCodecs {
            get {
                return ResourceManager.GetString("disabledAVIAudioCodecs", resourceCulture);
            }
        }
        
        internal static string disabledAVIVideoCodecs {
            get {
                return ResourceManager.GetString("disabledAVIVideoCodecs", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap HDX4 {
            get {
                object obj = ResourceManager.GetObject("HDX4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap moveViewPort {
            get {
                object obj = ResourceManager.GetObject("moveViewPort", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Movie_Production_16 {
            get {
                object obj = ResourceManager.GetObject("Movie_Production_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Movie_Production_24 {
            get {
                object obj = ResourceManager.GetObject("Movie_Production_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Movie_Production_32 {
            get {
                object obj = ResourceManager.GetObject("Movie_Production_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap panel_border_bottom {
            get {
                object obj = ResourceManager.GetObject("panel_border_bottom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap panel_border_bottom_left {
            get {
                object obj = ResourceManager.GetObject("panel_border_bottom_left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap panel_border_bottom_right {
            get {
                object obj = ResourceManager.GetObject("panel_border_bottom_right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap panel_border_left {
            get {
                object obj = ResourceManager.GetObject("panel_border_left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap panel_border_right {
            get {
                object obj = ResourceManager.GetObject("panel_border_right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap panel_border_top {
            get {
                object obj = ResourceManager.GetObject("panel_border_top", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap panel_border_top_left {
            get {
                object obj = ResourceManager.GetObject("panel_border_top_left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap panel_border_top_right {
            get {
                object obj = ResourceManager.GetObject("panel_border_top_right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_border_bottom {
            get {
                object obj = ResourceManager.GetObject("recorder_border_bottom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_border_bottom_left {
            get {
                object obj = ResourceManager.GetObject("recorder_border_bottom_left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_border_bottom_right {
            get {
                object obj = ResourceManager.GetObject("recorder_border_bottom_right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_border_form_left {
            get {
                object obj = ResourceManager.GetObject("recorder_border_form_left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_border_left {
            get {
                object obj = ResourceManager.GetObject("recorder_border_left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_border_left_bottom {
            get {
                object obj = ResourceManager.GetObject("recorder_border_left_bottom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_border_right {
            get {
                object obj = ResourceManager.GetObject("recorder_border_right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_border_right_bottom {
            get {
                object obj = ResourceManager.GetObject("recorder_border_right_bottom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_border_right_top {
            get {
                object obj = ResourceManager.GetObject("recorder_border_right_top", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_border_top {
            get {
                object obj = ResourceManager.GetObject("recorder_border_top", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_border_top_left {
            get {
                object obj = ResourceManager.GetObject("recorder_border_top_left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_border_top_left_corner {
            get {
                object obj = ResourceManager.GetObject("recorder_border_top_left_corner", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_border_top_right {
            get {
                object obj = ResourceManager.GetObject("recorder_border_top_right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_bottom_left_corner {
            get {
                object obj = ResourceManager.GetObject("recorder_bottom_left_corner", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_bottom_right_corner {
            get {
                object obj = ResourceManager.GetObject("recorder_bottom_right_corner", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_button_bottom_right {
            get {
                object obj = ResourceManager.GetObject("recorder_button_bottom_right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_button_close {
            get {
                object obj = ResourceManager.GetObject("recorder_button_close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_button_right {
            get {
                object obj = ResourceManager.GetObject("recorder_button_right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_form_picture_audiocapture {
            get {
                object obj = ResourceManager.GetObject("recorder_form_picture_audiocapture", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_form_picture_audiocapture_ot {
            get {
                object obj = ResourceManager.GetObject("recorder_form_picture_audiocapture_ot", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_form_picture_dvbt {
            get {
                object obj = ResourceManager.GetObject("recorder_form_picture_dvbt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_form_picture_dvbt_ot {
            get {
                object obj = ResourceManager.GetObject("recorder_form_picture_dvbt_ot", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_form_picture_imageextract {
            get {
                object obj = ResourceManager.GetObject("recorder_form_picture_imageextract", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_form_picture_imageextract_ot {
            get {
                object obj = ResourceManager.GetObject("recorder_form_picture_imageextract_ot", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_form_picture_nothing {
            get {
                object obj = ResourceManager.GetObject("recorder_form_picture_nothing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_form_picture_screencapture {
            get {
                object obj = ResourceManager.GetObject("recorder_form_picture_screencapture", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_form_picture_screencapture_ot {
            get {
                object obj = ResourceManager.GetObject("recorder_form_picture_screencapture_ot", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_form_picture_screenshot {
            get {
                object obj = ResourceManager.GetObject("recorder_form_picture_screenshot", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_form_picture_screenshot_ot {
            get {
                object obj = ResourceManager.GetObject("recorder_form_picture_screenshot_ot", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_form_picture_videocapture {
            get {
                object obj = ResourceManager.GetObject("recorder_form_picture_videocapture", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_form_picture_videocapture_ot {
            get {
                object obj = ResourceManager.GetObject("recorder_form_picture_videocapture_ot", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_toolbar_bottom_left {
            get {
                object obj = ResourceManager.GetObject("recorder_toolbar_bottom_left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_toolbar_picture_audiocapture {
            get {
                object obj = ResourceManager.GetObject("recorder_toolbar_picture_audiocapture", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_toolbar_picture_dvbt {
            get {
                object obj = ResourceManager.GetObject("recorder_toolbar_picture_dvbt", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_toolbar_picture_imageextract {
            get {
                object obj = ResourceManager.GetObject("recorder_toolbar_picture_imageextract", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_toolbar_picture_screenshot {
            get {
                object obj = ResourceManager.GetObject("recorder_toolbar_picture_screenshot", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_toolbar_picture_videocapture {
            get {
                object obj = ResourceManager.GetObject("recorder_toolbar_picture_videocapture", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap recorder_toolbar_top_left {
            get {
                object obj = ResourceManager.GetObject("recorder_toolbar_top_left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Save_16 {
            get {
                object obj = ResourceManager.GetObject("Save_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Save_24 {
            get {
                object obj = ResourceManager.GetObject("Save_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Save_32 {
            get {
                object obj = ResourceManager.GetObject("Save_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Search_16 {
            get {
                object obj = ResourceManager.GetObject("Search_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Search_24 {
            get {
                object obj = ResourceManager.GetObject("Search_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Search_32 {
            get {
                object obj = ResourceManager.GetObject("Search_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Selection_16 {
            get {
                object obj = ResourceManager.GetObject("Selection_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Sound_Mixing_Board_16 {
            get {
                object obj = ResourceManager.GetObject("Sound_Mixing_Board_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Sound_Mixing_Board_24 {
            get {
                object obj = ResourceManager.GetObject("Sound_Mixing_Board_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Sound_Mixing_Board_32 {
            get {
                object obj = ResourceManager.GetObject("Sound_Mixing_Board_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Speaker_16 {
            get {
                object obj = ResourceManager.GetObject("Speaker_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Speaker_24 {
            get {
                object obj = ResourceManager.GetObject("Speaker_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Speaker_32 {
            get {
                object obj = ResourceManager.GetObject("Speaker_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon StreamCatcherIcon {
            get {
                object obj = ResourceManager.GetObject("StreamCatcherIcon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Symbol_Information_16 {
            get {
                object obj = ResourceManager.GetObject("Symbol_Information_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Symbol_Information_32 {
            get {
                object obj = ResourceManager.GetObject("Symbol_Information_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Symbol_Record_16 {
            get {
                object obj = ResourceManager.GetObject("Symbol_Record_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Symbol_Record_24 {
            get {
                object obj = ResourceManager.GetObject("Symbol_Record_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Symbol_Record_32 {
            get {
                object obj = ResourceManager.GetObject("Symbol_Record_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap The_Internet_ico_2 {
            get {
                object obj = ResourceManager.GetObject("The_Internet_ico_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap toolbar_separator {
            get {
                object obj = ResourceManager.GetObject("toolbar_separator", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap video_toolbar_left {
            get {
                object obj = ResourceManager.GetObject("video_toolbar_left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Warning_16 {
            get {
                object obj = ResourceManager.GetObject("Warning_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Warning_24 {
            get {
                object obj = ResourceManager.GetObject("Warning_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Warning_32 {
            get {
                object obj = ResourceManager.GetObject("Warning_32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap window_border_bottom_right_corner_noresize {
            get {
                object obj = ResourceManager.GetObject("window_border_bottom_right_corner_noresize", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
