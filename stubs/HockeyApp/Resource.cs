// Stand-in for the resource ids of HockeyApp's Android library (HockeySDK.Xamarin), the fields that
// the app's Resource.UpdateIdValues sets; HockeyApp itself is not rebuilt.

namespace HockeyApp
{
    public partial class Resource
    {
        public partial class Color
        {
            public static int hockeyapp_background_header = 2131427412;
            public static int hockeyapp_background_light = 2131427413;
            public static int hockeyapp_background_white = 2131427414;
            public static int hockeyapp_button_background = 2131427415;
            public static int hockeyapp_button_background_pressed = 2131427416;
            public static int hockeyapp_button_background_selected = 2131427417;
            public static int hockeyapp_text_black = 2131427418;
            public static int hockeyapp_text_light = 2131427419;
            public static int hockeyapp_text_normal = 2131427420;
            public static int hockeyapp_text_white = 2131427421;
        }

        public partial class Drawable
        {
            public static int hockeyapp_btn_background = 2130837599;
        }

        public partial class Id
        {
            public static int button_add_response = 2131493106;
            public static int button_attachment = 2131493101;
            public static int button_login = 2131493111;
            public static int button_refresh = 2131493107;
            public static int button_send = 2131493102;
            public static int button_update = 2131493115;
            public static int input_email = 2131493097;
            public static int input_message = 2131493099;
            public static int input_name = 2131493096;
            public static int input_password = 2131493110;
            public static int input_subject = 2131493098;
            public static int label_author = 2131493117;
            public static int label_date = 2131493118;
            public static int label_last_updated = 2131493104;
            public static int label_message = 2131493093;
            public static int label_text = 2131493119;
            public static int label_title = 2131493113;
            public static int label_version = 2131493114;
            public static int list_attachments = 2131493120;
            public static int list_feedback_messages = 2131493108;
            public static int text_headline = 2131493109;
            public static int view_header = 2131493112;
            public static int web_update_details = 2131493116;
            public static int wrapper_attachments = 2131493100;
            public static int wrapper_feedback = 2131493095;
            public static int wrapper_feedback_scroll = 2131493094;
            public static int wrapper_messages = 2131493103;
            public static int wrapper_messages_buttons = 2131493105;
        }

        public partial class Layout
        {
            public static int hockeyapp_activity_expiry_info = 2130968654;
            public static int hockeyapp_activity_feedback = 2130968655;
            public static int hockeyapp_activity_login = 2130968656;
            public static int hockeyapp_fragment_update = 2130968657;
            public static int hockeyapp_view_feedback_message = 2130968658;
        }

        public partial class String
        {
            public static int hockeyapp_crash_dialog_app_name_fallback = 2131165226;
            public static int hockeyapp_crash_dialog_message = 2131165227;
            public static int hockeyapp_crash_dialog_negative_button = 2131165228;
            public static int hockeyapp_crash_dialog_neutral_button = 2131165229;
            public static int hockeyapp_crash_dialog_positive_button = 2131165230;
            public static int hockeyapp_crash_dialog_title = 2131165231;
            public static int hockeyapp_dialog_error_message = 2131165232;
            public static int hockeyapp_dialog_error_title = 2131165233;
            public static int hockeyapp_dialog_positive_button = 2131165234;
            public static int hockeyapp_download_failed_dialog_message = 2131165235;
            public static int hockeyapp_download_failed_dialog_negative_button = 2131165236;
            public static int hockeyapp_download_failed_dialog_positive_button = 2131165237;
            public static int hockeyapp_download_failed_dialog_title = 2131165238;
            public static int hockeyapp_error_install_form_unknown_sources_disabled = 2131165239;
            public static int hockeyapp_error_no_external_storage_permission = 2131165240;
            public static int hockeyapp_error_no_network_message = 2131165241;
            public static int hockeyapp_expiry_info_text = 2131165242;
            public static int hockeyapp_expiry_info_title = 2131165243;
            public static int hockeyapp_feedback_attach_file = 2131165244;
            public static int hockeyapp_feedback_attach_picture = 2131165245;
            public static int hockeyapp_feedback_attachment_added = 2131165246;
            public static int hockeyapp_feedback_attachment_button_text = 2131165247;
            public static int hockeyapp_feedback_attachment_error = 2131165248;
            public static int hockeyapp_feedback_attachment_loading = 2131165249;
            public static int hockeyapp_feedback_attachment_remove_description = 2131165250;
            public static int hockeyapp_feedback_attachment_removed = 2131165251;
            public static int hockeyapp_feedback_email_hint = 2131165252;
            public static int hockeyapp_feedback_email_hint_required = 2131165253;
            public static int hockeyapp_feedback_fetching_feedback_text = 2131165254;
            public static int hockeyapp_feedback_last_updated_text = 2131165255;
            public static int hockeyapp_feedback_max_attachments_allowed = 2131165256;
            public static int hockeyapp_feedback_message_hint = 2131165257;
            public static int hockeyapp_feedback_message_hint_required = 2131165258;
            public static int hockeyapp_feedback_name_hint = 2131165259;
            public static int hockeyapp_feedback_name_hint_required = 2131165260;
            public static int hockeyapp_feedback_new_answer_notification_message = 2131165261;
            public static int hockeyapp_feedback_notification_channel = 2131165310;
            public static int hockeyapp_feedback_notification_title = 2131165262;
            public static int hockeyapp_feedback_refresh_button_text = 2131165263;
            public static int hockeyapp_feedback_response_button_text = 2131165264;
            public static int hockeyapp_feedback_screenshot_fail = 2131165265;
            public static int hockeyapp_feedback_screenshot_notification_message = 2131165266;
            public static int hockeyapp_feedback_select_file = 2131165267;
            public static int hockeyapp_feedback_select_picture = 2131165268;
            public static int hockeyapp_feedback_send_button_text = 2131165269;
            public static int hockeyapp_feedback_send_generic_error = 2131165270;
            public static int hockeyapp_feedback_send_network_error = 2131165271;
            public static int hockeyapp_feedback_sending_feedback_text = 2131165272;
            public static int hockeyapp_feedback_sent_toast = 2131165273;
            public static int hockeyapp_feedback_subject_hint = 2131165274;
            public static int hockeyapp_feedback_subject_hint_required = 2131165275;
            public static int hockeyapp_feedback_title = 2131165276;
            public static int hockeyapp_feedback_validate_email_empty = 2131165277;
            public static int hockeyapp_feedback_validate_email_error = 2131165278;
            public static int hockeyapp_feedback_validate_name_error = 2131165279;
            public static int hockeyapp_feedback_validate_subject_error = 2131165280;
            public static int hockeyapp_feedback_validate_text_error = 2131165281;
            public static int hockeyapp_login_email_hint_required = 2131165282;
            public static int hockeyapp_login_headline_text = 2131165283;
            public static int hockeyapp_login_headline_text_email_only = 2131165284;
            public static int hockeyapp_login_login_button_text = 2131165285;
            public static int hockeyapp_login_missing_credentials_toast = 2131165286;
            public static int hockeyapp_login_password_hint_required = 2131165287;
            public static int hockeyapp_paint_dialog_message = 2131165288;
            public static int hockeyapp_paint_dialog_negative_button = 2131165289;
            public static int hockeyapp_paint_dialog_neutral_button = 2131165290;
            public static int hockeyapp_paint_dialog_positive_button = 2131165291;
            public static int hockeyapp_paint_indicator_toast = 2131165292;
            public static int hockeyapp_paint_menu_clear = 2131165293;
            public static int hockeyapp_paint_menu_save = 2131165294;
            public static int hockeyapp_paint_menu_undo = 2131165295;
            public static int hockeyapp_update_already_installed = 2131165296;
            public static int hockeyapp_update_button = 2131165297;
            public static int hockeyapp_update_dialog_message = 2131165298;
            public static int hockeyapp_update_dialog_negative_button = 2131165299;
            public static int hockeyapp_update_dialog_positive_button = 2131165300;
            public static int hockeyapp_update_dialog_title = 2131165301;
            public static int hockeyapp_update_loading = 2131165302;
            public static int hockeyapp_update_mandatory_toast = 2131165303;
            public static int hockeyapp_update_newest_version = 2131165304;
            public static int hockeyapp_update_no_info = 2131165305;
            public static int hockeyapp_update_restore = 2131165306;
            public static int hockeyapp_update_title = 2131165307;
            public static int hockeyapp_update_unknown_size = 2131165308;
            public static int hockeyapp_update_version = 2131165309;
            public static int hockeyapp_update_version_details_label = 2131165311;
            public static int library_name = 2131165219;
        }

        public partial class Style
        {
            public static int HockeyApp_ButtonStyle = 2131296630;
            public static int HockeyApp_EditTextStyle = 2131296631;
            public static int HockeyApp_SingleLineInputStyle = 2131296632;
        }
    }
}
