namespace Garrafen.Mobile {
    
    
    /// <summary>
    ///  Fields and methods for accessing application resources
    /// </summary>
    public partial class Resource {
        
        /// <summary>
        /// Animation resource ids use type byte 0x05; the ids added for the app follow the 14 that
        /// Resource.Designer.cs hands to Mobile.Common, from 0x7f05000e = 2131034126.
        /// </summary>
        public class Animation {
            
            // aapt resource value: 0x7f05000e
            public const int Activityfade_in = 2131034126;
            
            // aapt resource value: 0x7f05000f
            public const int Activityfade_out = 2131034127;
            
            // aapt resource value: 0x7f050010
            public const int server_login_page_close_backward = 2131034128;
            
            // aapt resource value: 0x7f050011
            public const int server_login_page_close_forward = 2131034129;
            
            /// <summary>
            /// Accessing a const id does not run this constructor.
            /// </summary>
            static Animation() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// A private constructor means the class cannot be instantiated; it only groups
            /// constants.
            /// </summary>
            private Animation() {
            }
        }
        
        /// <summary>
        /// Color resource ids use type byte 0x0b; the ids added for the app follow the last one that
        /// Resource.Designer.cs hands out (0x7f0b0074), from 0x7f0b0075 = 2131427445.
        /// </summary>
        public class Color {
            
            // aapt resource value: 0x7f0b0075
            public const int Teal_Low = 2131427445;
            
            // aapt resource value: 0x7f0b0076
            public const int background_dark = 2131427446;
            
            /// <summary>
            /// Accessing a const id does not run this constructor.
            /// </summary>
            static Color() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// A private constructor means the class cannot be instantiated; it only groups
            /// constants.
            /// </summary>
            private Color() {
            }
        }
        
        /// <summary>
        /// Each constant is a packed Android resource id of the form 0xPPTTEEEE: package byte, type
        /// byte, then entry index. Drawables here use package 0x7f and type 0x02. For example,
        /// 0x7f0200bc = 2130837504 + 0xbc (188) = 2130837692. Members are listed alphabetically,
        /// not by id, so the values are not in ascending order.
        /// </summary>
        public class Drawable {
            
            // aapt resource value: 0x7f0200bd
            public const int Accept = 2130837693;
            
            // aapt resource value: 0x7f0200be
            public const int ExclaimIcon = 2130837694;
            
            // aapt resource value: 0x7f020000
            public const int abc_ab_share_pack_mtrl_alpha = 2130837504;
            
            // aapt resource value: 0x7f020001
            public const int abc_action_bar_item_background_material = 2130837505;
            
            // aapt resource value: 0x7f020002
            public const int abc_btn_borderless_material = 2130837506;
            
            // aapt resource value: 0x7f020003
            public const int abc_btn_check_material = 2130837507;
            
            // aapt resource value: 0x7f020004
            public const int abc_btn_check_to_on_mtrl_000 = 2130837508;
            
            // aapt resource value: 0x7f020005
            public const int abc_btn_check_to_on_mtrl_015 = 2130837509;
            
            // aapt resource value: 0x7f020006
            public const int abc_btn_colored_material = 2130837510;
            
            // aapt resource value: 0x7f020007
            public const int abc_btn_default_mtrl_shape = 2130837511;
            
            // aapt resource value: 0x7f020008
            public const int abc_btn_radio_material = 2130837512;
            
            // aapt resource value: 0x7f020009
            public const int abc_btn_radio_to_on_mtrl_000 = 2130837513;
            
            // aapt resource value: 0x7f02000a
            public const int abc_btn_radio_to_on_mtrl_015 = 2130837514;
            
            // aapt resource value: 0x7f02000b
            public const int abc_btn_switch_to_on_mtrl_00001 = 2130837515;
            
            // aapt resource value: 0x7f02000c
            public const int abc_btn_switch_to_on_mtrl_00012 = 2130837516;
            
            // aapt resource value: 0x7f02000d
            public const int abc_cab_background_internal_bg = 2130837517;
            
            // aapt resource value: 0x7f02000e
            public const int abc_cab_background_top_material = 2130837518;
            
            // aapt resource value: 0x7f02000f
            public const int abc_cab_background_top_mtrl_alpha = 2130837519;
            
            // aapt resource value: 0x7f020010
            public const int abc_control_background_material = 2130837520;
            
            // aapt resource value: 0x7f020011
            public const int abc_dialog_material_background = 2130837521;
            
            // aapt resource value: 0x7f020012
            public const int abc_edit_text_material = 2130837522;
            
            // aapt resource value: 0x7f020013
            public const int abc_ic_ab_back_material = 2130837523;
            
            // aapt resource value: 0x7f020014
            public const int abc_ic_arrow_drop_right_black_24dp = 2130837524;
            
            // aapt resource value: 0x7f020015
            public const int abc_ic_clear_material = 2130837525;
            
            // aapt resource value: 0x7f020016
            public const int abc_ic_commit_search_api_mtrl_alpha = 2130837526;
            
            // aapt resource value: 0x7f020017
            public const int abc_ic_go_search_api_material = 2130837527;
            
            // aapt resource value: 0x7f020018
            public const int abc_ic_menu_copy_mtrl_am_alpha = 2130837528;
            
            // aapt resource value: 0x7f020019
            public const int abc_ic_menu_cut_mtrl_alpha = 2130837529;
            
            // aapt resource value: 0x7f02001a
            public const int abc_ic_menu_overflow_material = 2130837530;
            
            // aapt resource value: 0x7f02001b
            public const int abc_ic_menu_paste_mtrl_am_alpha = 2130837531;
            
            // aapt resource value: 0x7f02001c
            public const int abc_ic_menu_selectall_mtrl_alpha = 2130837532;
            
            // aapt resource value: 0x7f02001d
            public const int abc_ic_menu_share_mtrl_alpha = 2130837533;
            
            // aapt resource value: 0x7f02001e
            public const int abc_ic_search_api_material = 2130837534;
            
            // aapt resource value: 0x7f02001f
            public const int abc_ic_star_black_16dp = 2130837535;
            
            // aapt resource value: 0x7f020020
            public const int abc_ic_star_black_36dp = 2130837536;
            
            // aapt resource value: 0x7f020021
            public const int abc_ic_star_black_48dp = 2130837537;
            
            // aapt resource value: 0x7f020022
            public const int abc_ic_star_half_black_16dp = 2130837538;
            
            // aapt resource value: 0x7f020023
            public const int abc_ic_star_half_black_36dp = 2130837539;
            
            // aapt resource value: 0x7f020024
            public const int abc_ic_star_half_black_48dp = 2130837540;
            
            // aapt resource value: 0x7f020025
            public const int abc_ic_voice_search_api_material = 2130837541;
            
            // aapt resource value: 0x7f020026
            public const int abc_item_background_holo_dark = 2130837542;
            
            // aapt resource value: 0x7f020027
            public const int abc_item_background_holo_light = 2130837543;
            
            // aapt resource value: 0x7f020028
            public const int abc_list_divider_mtrl_alpha = 2130837544;
            
            // aapt resource value: 0x7f020029
            public const int abc_list_focused_holo = 2130837545;
            
            // aapt resource value: 0x7f02002a
            public const int abc_list_longpressed_holo = 2130837546;
            
            // aapt resource value: 0x7f02002b
            public const int abc_list_pressed_holo_dark = 2130837547;
            
            // aapt resource value: 0x7f02002c
            public const int abc_list_pressed_holo_light = 2130837548;
            
            // aapt resource value: 0x7f02002d
            public const int abc_list_selector_background_transition_holo_dark = 2130837549;
            
            // aapt resource value: 0x7f02002e
            public const int abc_list_selector_background_transition_holo_light = 2130837550;
            
            // aapt resource value: 0x7f02002f
            public const int abc_list_selector_disabled_holo_dark = 2130837551;
            
            // aapt resource value: 0x7f020030
            public const int abc_list_selector_disabled_holo_light = 2130837552;
            
            // aapt resource value: 0x7f020031
            public const int abc_list_selector_holo_dark = 2130837553;
            
            // aapt resource value: 0x7f020032
            public const int abc_list_selector_holo_light = 2130837554;
            
            // aapt resource value: 0x7f020033
            public const int abc_menu_hardkey_panel_mtrl_mult = 2130837555;
            
            // aapt resource value: 0x7f020034
            public const int abc_popup_background_mtrl_mult = 2130837556;
            
            // aapt resource value: 0x7f020035
            public const int abc_ratingbar_indicator_material = 2130837557;
            
            // aapt resource value: 0x7f020036
            public const int abc_ratingbar_material = 2130837558;
            
            // aapt resource value: 0x7f020037
            public const int abc_ratingbar_small_material = 2130837559;
            
            // aapt resource value: 0x7f020038
            public const int abc_scrubber_control_off_mtrl_alpha = 2130837560;
            
            // aapt resource value: 0x7f020039
            public const int abc_scrubber_control_to_pressed_mtrl_000 = 2130837561;
            
            // aapt resource value: 0x7f02003a
            public const int abc_scrubber_control_to_pressed_mtrl_005 = 2130837562;
            
            // aapt resource value: 0x7f02003b
            public const int abc_scrubber_primary_mtrl_alpha = 2130837563;
            
            // aapt resource value: 0x7f02003c
            public const int abc_scrubber_track_mtrl_alpha = 2130837564;
            
            // aapt resource value: 0x7f02003d
            public const int abc_seekbar_thumb_material = 2130837565;
            
            // aapt resource value: 0x7f02003e
            public const int abc_seekbar_tick_mark_material = 2130837566;
            
            // aapt resource value: 0x7f02003f
            public const int abc_seekbar_track_material = 2130837567;
            
            // aapt resource value: 0x7f020040
            public const int abc_spinner_mtrl_am_alpha = 2130837568;
            
            // aapt resource value: 0x7f020041
            public const int abc_spinner_textfield_background_material = 2130837569;
            
            // aapt resource value: 0x7f020042
            public const int abc_switch_thumb_material = 2130837570;
            
            // aapt resource value: 0x7f020043
            public const int abc_switch_track_mtrl_alpha = 2130837571;
            
            // aapt resource value: 0x7f020044
            public const int abc_tab_indicator_material = 2130837572;
            
            // aapt resource value: 0x7f020045
            public const int abc_tab_indicator_mtrl_alpha = 2130837573;
            
            // aapt resource value: 0x7f020046
            public const int abc_text_cursor_material = 2130837574;
            
            // aapt resource value: 0x7f020047
            public const int abc_text_select_handle_left_mtrl_dark = 2130837575;
            
            // aapt resource value: 0x7f020048
            public const int abc_text_select_handle_left_mtrl_light = 2130837576;
            
            // aapt resource value: 0x7f020049
            public const int abc_text_select_handle_middle_mtrl_dark = 2130837577;
            
            // aapt resource value: 0x7f02004a
            public const int abc_text_select_handle_middle_mtrl_light = 2130837578;
            
            // aapt resource value: 0x7f02004b
            public const int abc_text_select_handle_right_mtrl_dark = 2130837579;
            
            // aapt resource value: 0x7f02004c
            public const int abc_text_select_handle_right_mtrl_light = 2130837580;
            
            // aapt resource value: 0x7f02004d
            public const int abc_textfield_activated_mtrl_alpha = 2130837581;
            
            // aapt resource value: 0x7f02004e
            public const int abc_textfield_default_mtrl_alpha = 2130837582;
            
            // aapt resource value: 0x7f02004f
            public const int abc_textfield_search_activated_mtrl_alpha = 2130837583;
            
            // aapt resource value: 0x7f020050
            public const int abc_textfield_search_default_mtrl_alpha = 2130837584;
            
            // aapt resource value: 0x7f020051
            public const int abc_textfield_search_material = 2130837585;
            
            // aapt resource value: 0x7f020052
            public const int abc_vector_test = 2130837586;
            
            // aapt resource value: 0x7f020053
            public const int action_button = 2130837587;
            
            // aapt resource value: 0x7f020054
            public const int action_button_dark = 2130837588;
            
            // aapt resource value: 0x7f020055
            public const int action_button_dark_normal = 2130837589;
            
            // aapt resource value: 0x7f020056
            public const int action_button_dark_pressed = 2130837590;
            
            // aapt resource value: 0x7f020057
            public const int action_button_next = 2130837591;
            
            // aapt resource value: 0x7f020058
            public const int action_button_normal = 2130837592;
            
            // aapt resource value: 0x7f020059
            public const int action_button_pressed = 2130837593;
            
            // aapt resource value: 0x7f02005a
            public const int action_next_button_pressed = 2130837594;
            
            // aapt resource value: 0x7f02005b
            public const int category_bg = 2130837595;
            
            // aapt resource value: 0x7f02005c
            public const int centre_action_background = 2130837596;
            
            // aapt resource value: 0x7f0200bc
            public const int color_accent_dark = 2130837692;
            
            // aapt resource value: 0x7f0200bb
            public const int color_alternate_action = 2130837691;
            
            // aapt resource value: 0x7f0200bf
            public const int dispatch = 2130837695;
            
            // aapt resource value: 0x7f02005d
            public const int divider = 2130837597;
            
            // aapt resource value: 0x7f0200c0
            public const int done = 2130837696;
            
            // aapt resource value: 0x7f02005e
            public const int empty_divider_8dp = 2130837598;
            
            // aapt resource value: 0x7f0200c1
            public const int eod_purchases = 2130837697;
            
            // aapt resource value: 0x7f0200c2
            public const int fab_add = 2130837698;
            
            // aapt resource value: 0x7f0200c3
            public const int farmer_icon = 2130837699;
            
            // aapt resource value: 0x7f0200c4
            public const int fieldday_purchases = 2130837700;
            
            // aapt resource value: 0x7f02005f
            public const int hockeyapp_btn_background = 2130837599;
            
            // aapt resource value: 0x7f020060
            public const int horizontal_dashed_line = 2130837600;
            
            // aapt resource value: 0x7f020061
            public const int ic_action_adjust = 2130837601;
            
            // aapt resource value: 0x7f020062
            public const int ic_action_calender = 2130837602;
            
            // aapt resource value: 0x7f020063
            public const int ic_action_filter = 2130837603;
            
            // aapt resource value: 0x7f020064
            public const int ic_action_hamburger = 2130837604;
            
            // aapt resource value: 0x7f020065
            public const int ic_action_left_arrow = 2130837605;
            
            // aapt resource value: 0x7f020066
            public const int ic_action_logout = 2130837606;
            
            // aapt resource value: 0x7f020067
            public const int ic_action_payment = 2130837607;
            
            // aapt resource value: 0x7f020068
            public const int ic_action_select_all = 2130837608;
            
            // aapt resource value: 0x7f020069
            public const int ic_action_shopping_basket = 2130837609;
            
            // aapt resource value: 0x7f02006a
            public const int ic_action_sort = 2130837610;
            
            // aapt resource value: 0x7f02006b
            public const int ic_action_van = 2130837611;
            
            // aapt resource value: 0x7f0200c5
            public const int ic_add_box = 2130837701;
            
            // aapt resource value: 0x7f02006c
            public const int ic_adjust = 2130837612;
            
            // aapt resource value: 0x7f02006d
            public const int ic_backspace = 2130837613;
            
            // aapt resource value: 0x7f02006e
            public const int ic_check = 2130837614;
            
            // aapt resource value: 0x7f02006f
            public const int ic_chevron_right = 2130837615;
            
            // aapt resource value: 0x7f020070
            public const int ic_close = 2130837616;
            
            // aapt resource value: 0x7f020071
            public const int ic_close_of_day = 2130837617;
            
            // aapt resource value: 0x7f020072
            public const int ic_directions = 2130837618;
            
            // aapt resource value: 0x7f020073
            public const int ic_email = 2130837619;
            
            // aapt resource value: 0x7f020074
            public const int ic_error = 2130837620;
            
            // aapt resource value: 0x7f020075
            public const int ic_fab_accept = 2130837621;
            
            // aapt resource value: 0x7f020076
            public const int ic_fab_add = 2130837622;
            
            // aapt resource value: 0x7f020077
            public const int ic_heifer_logo = 2130837623;
            
            // aapt resource value: 0x7f020078
            public const int ic_inventory_large = 2130837624;
            
            // aapt resource value: 0x7f020079
            public const int ic_briteza_logo = 2130837625;
            
            // aapt resource value: 0x7f02007a
            public const int ic_launcher = 2130837626;
            
            // aapt resource value: 0x7f02007b
            public const int ic_list_grey = 2130837627;
            
            // aapt resource value: 0x7f02007c
            public const int ic_list_white = 2130837628;
            
            // aapt resource value: 0x7f02007d
            public const int ic_login_password = 2130837629;
            
            // aapt resource value: 0x7f02007e
            public const int ic_login_settings = 2130837630;
            
            // aapt resource value: 0x7f02007f
            public const int ic_login_user = 2130837631;
            
            // aapt resource value: 0x7f020080
            public const int ic_logo_a = 2130837632;
            
            // aapt resource value: 0x7f020081
            public const int ic_logo_b = 2130837633;
            
            // aapt resource value: 0x7f020082
            public const int ic_manage_outlet = 2130837634;
            
            // aapt resource value: 0x7f020083
            public const int ic_map = 2130837635;
            
            // aapt resource value: 0x7f020084
            public const int ic_more_vert_white_24dp = 2130837636;
            
            // aapt resource value: 0x7f020085
            public const int ic_narrow_shadow = 2130837637;
            
            // aapt resource value: 0x7f020086
            public const int ic_navigate_next_black_48dp = 2130837638;
            
            // aapt resource value: 0x7f020087
            public const int ic_new_shadow = 2130837639;
            
            // aapt resource value: 0x7f020088
            public const int ic_outlet = 2130837640;
            
            // aapt resource value: 0x7f020089
            public const int ic_outstandingpayments_reports = 2130837641;
            
            // aapt resource value: 0x7f02008a
            public const int ic_password = 2130837642;
            
            // aapt resource value: 0x7f02008b
            public const int ic_print = 2130837643;
            
            // aapt resource value: 0x7f02008c
            public const int ic_recent_orders = 2130837644;
            
            // aapt resource value: 0x7f02008d
            public const int ic_refresh = 2130837645;
            
            // aapt resource value: 0x7f02008e
            public const int ic_reports = 2130837646;
            
            // aapt resource value: 0x7f02008f
            public const int ic_reports_icon = 2130837647;
            
            // aapt resource value: 0x7f020090
            public const int ic_routes = 2130837648;
            
            // aapt resource value: 0x7f020091
            public const int ic_sales_report = 2130837649;
            
            // aapt resource value: 0x7f020092
            public const int ic_search = 2130837650;
            
            // aapt resource value: 0x7f020093
            public const int ic_settings = 2130837651;
            
            // aapt resource value: 0x7f020094
            public const int ic_settings_grey = 2130837652;
            
            // aapt resource value: 0x7f020095
            public const int ic_settings_white = 2130837653;
            
            // aapt resource value: 0x7f020096
            public const int ic_shopping_basket_large = 2130837654;
            
            // aapt resource value: 0x7f020097
            public const int ic_shopping_cart = 2130837655;
            
            // aapt resource value: 0x7f020098
            public const int ic_stock_report = 2130837656;
            
            // aapt resource value: 0x7f020099
            public const int ic_sync_grey = 2130837657;
            
            // aapt resource value: 0x7f02009a
            public const int ic_sync_white = 2130837658;
            
            // aapt resource value: 0x7f02009b
            public const int ic_take_stock = 2130837659;
            
            // aapt resource value: 0x7f02009c
            public const int ic_trash_bin = 2130837660;
            
            // aapt resource value: 0x7f02009d
            public const int ic_van_large = 2130837661;
            
            // aapt resource value: 0x7f02009e
            public const int Icon = 2130837662;
            
            // aapt resource value: 0x7f02009f
            public const int login_button_progress_clip = 2130837663;
            
            // aapt resource value: 0x7f0200c6
            public const int newOrder = 2130837702;
            
            // aapt resource value: 0x7f0200a0
            public const int notification_action_background = 2130837664;
            
            // aapt resource value: 0x7f0200a1
            public const int notification_bg = 2130837665;
            
            // aapt resource value: 0x7f0200a2
            public const int notification_bg_low = 2130837666;
            
            // aapt resource value: 0x7f0200a3
            public const int notification_bg_low_normal = 2130837667;
            
            // aapt resource value: 0x7f0200a4
            public const int notification_bg_low_pressed = 2130837668;
            
            // aapt resource value: 0x7f0200a5
            public const int notification_bg_normal = 2130837669;
            
            // aapt resource value: 0x7f0200a6
            public const int notification_bg_normal_pressed = 2130837670;
            
            // aapt resource value: 0x7f0200a7
            public const int notification_icon_background = 2130837671;
            
            // aapt resource value: 0x7f0200b9
            public const int notification_template_icon_bg = 2130837689;
            
            // aapt resource value: 0x7f0200ba
            public const int notification_template_icon_low_bg = 2130837690;
            
            // aapt resource value: 0x7f0200a8
            public const int notification_tile_bg = 2130837672;
            
            // aapt resource value: 0x7f0200a9
            public const int notify_panel_notification_icon_bg = 2130837673;
            
            // aapt resource value: 0x7f0200c7
            public const int noun_229508_cc = 2130837703;
            
            // aapt resource value: 0x7f0200aa
            public const int order_status_error_background = 2130837674;
            
            // aapt resource value: 0x7f0200ab
            public const int order_status_offline_background = 2130837675;
            
            // aapt resource value: 0x7f0200ac
            public const int order_status_sent_background = 2130837676;
            
            // aapt resource value: 0x7f0200ad
            public const int outlet_action_background = 2130837677;
            
            // aapt resource value: 0x7f0200ae
            public const int receive_payment_confirmed_payment_background = 2130837678;
            
            // aapt resource value: 0x7f0200af
            public const int receive_payment_existing_payment_background = 2130837679;
            
            // aapt resource value: 0x7f0200b0
            public const int rounded_bg = 2130837680;
            
            // aapt resource value: 0x7f0200b1
            public const int route_indicator = 2130837681;
            
            // aapt resource value: 0x7f0200b2
            public const int route_line = 2130837682;
            
            // aapt resource value: 0x7f0200b3
            public const int search_widget_background = 2130837683;
            
            // aapt resource value: 0x7f0200b4
            public const int shadow_category = 2130837684;
            
            // aapt resource value: 0x7f0200b5
            public const int shadow_stretch = 2130837685;
            
            // aapt resource value: 0x7f0200c8
            public const int sidebar_harvesticon = 2130837704;
            
            // aapt resource value: 0x7f0200c9
            public const int sidebar_icon_exit = 2130837705;
            
            // aapt resource value: 0x7f0200ca
            public const int sidebar_icon_load = 2130837706;
            
            // aapt resource value: 0x7f0200cb
            public const int sidebar_icon_routes = 2130837707;
            
            // aapt resource value: 0x7f0200cc
            public const int sidebar_icon_unload = 2130837708;
            
            // aapt resource value: 0x7f0200b6
            public const int spinner_selector = 2130837686;
            
            // aapt resource value: 0x7f0200b7
            public const int sync_view_inactive = 2130837687;
            
            // aapt resource value: 0x7f0200cd
            public const int task = 2130837709;
            
            // aapt resource value: 0x7f0200b8
            public const int toolbar_shadow = 2130837688;
            
            /// <summary>
            /// Reading a const field is replaced by its value where it is used, so it never
            /// triggers this static constructor. The constructor runs only on other access to the
            /// type, such as reflection.
            /// </summary>
            static Drawable() {
                // This lets the runtime adjust resource id values before the class is otherwise
                // used. The const values above are fixed at build time, so any adjustment cannot
                // reach callers that already embedded them.
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// A private constructor means the class cannot be instantiated; it only groups
            /// constants.
            /// </summary>
            private Drawable() {
            }
        }
        
        public class Id {
            
            // aapt resource value: 0x7f0c016f
            public const int AcquisitionNestedView = 2131493231;
            
            // aapt resource value: 0x7f0c0027
            public const int ClassicSpinner = 2131492903;
            
            // aapt resource value: 0x7f0c0170
            public const int CommodityTv = 2131493232;
            
            // aapt resource value: 0x7f0c0171
            public const int DispatchLoadCheckbox = 2131493233;
            
            // aapt resource value: 0x7f0c0172
            public const int DispatchSummarynameTv = 2131493234;
            
            // aapt resource value: 0x7f0c0173
            public const int DispatchSummarynumberTv = 2131493235;
            
            // aapt resource value: 0x7f0c0174
            public const int DispatchSummaryweightTv = 2131493236;
            
            // aapt resource value: 0x7f0c0028
            public const int FishSpinner = 2131492904;
            
            // aapt resource value: 0x7f0c0029
            public const int FivePulse = 2131492905;
            
            // aapt resource value: 0x7f0c002a
            public const int FourPulse = 2131492906;
            
            // aapt resource value: 0x7f0c002b
            public const int LineSpinner = 2131492907;
            
            // aapt resource value: 0x7f0c0175
            public const int LoadSummaryRegNoTv = 2131493237;
            
            // aapt resource value: 0x7f0c0176
            public const int LoadSummaryWeightLabelTv = 2131493238;
            
            // aapt resource value: 0x7f0c0177
            public const int NavigationContent = 2131493239;
            
            // aapt resource value: 0x7f0c0178
            public const int NetweightTv = 2131493240;
            
            // aapt resource value: 0x7f0c002c
            public const int PhoneWave = 2131492908;
            
            // aapt resource value: 0x7f0c0179
            public const int QtyLabelTv = 2131493241;
            
            // aapt resource value: 0x7f0c002d
            public const int Radar = 2131492909;
            
            // aapt resource value: 0x7f0c002e
            public const int Sharingan = 2131492910;
            
            // aapt resource value: 0x7f0c017a
            public const int SideMenu_Contents = 2131493242;
            
            // aapt resource value: 0x7f0c017b
            public const int SidePanelNavigationListview = 2131493243;
            
            // aapt resource value: 0x7f0c017c
            public const int SidePanel_FunctionIcon_Imageview = 2131493244;
            
            // aapt resource value: 0x7f0c017d
            public const int SidePanel_FunctionName_TextView = 2131493245;
            
            // aapt resource value: 0x7f0c017e
            public const int SidePanel_Navigation_Imageview = 2131493246;
            
            // aapt resource value: 0x7f0c017f
            public const int SidePanel_Reports_Imageview = 2131493247;
            
            // aapt resource value: 0x7f0c0180
            public const int SidePanel_Settings_Imageview = 2131493248;
            
            // aapt resource value: 0x7f0c0181
            public const int SidePanel_Sync_Imageview = 2131493249;
            
            // aapt resource value: 0x7f0c0182
            public const int TareweightTv = 2131493250;
            
            // aapt resource value: 0x7f0c002f
            public const int ThreePulse = 2131492911;
            
            // aapt resource value: 0x7f0c0030
            public const int TwinFishesSpinner = 2131492912;
            
            // aapt resource value: 0x7f0c0183
            public const int VehiclesListView = 2131493251;
            
            // aapt resource value: 0x7f0c0031
            public const int Whirlpool = 2131492913;
            
            // aapt resource value: 0x7f0c0032
            public const int Worm = 2131492914;
            
            // aapt resource value: 0x7f0c0184
            public const int acquisition_index_tv = 2131493252;
            
            // aapt resource value: 0x7f0c0083
            public const int acquisition_list = 2131492995;
            
            // aapt resource value: 0x7f0c0185
            public const int acquisition_number_tv = 2131493253;
            
            // aapt resource value: 0x7f0c0077
            public const int acquisition_statuses = 2131492983;
            
            // aapt resource value: 0x7f0c0087
            public const int acquisition_summary_container = 2131492999;
            
            // aapt resource value: 0x7f0c0186
            public const int acquisition_weight_tv = 2131493254;
            
            // aapt resource value: 0x7f0c0122
            public const int action0 = 2131493154;
            
            // aapt resource value: 0x7f0c0056
            public const int action_bar = 2131492950;
            
            // aapt resource value: 0x7f0c0000
            public const int action_bar_activity_content = 2131492864;
            
            // aapt resource value: 0x7f0c0055
            public const int action_bar_container = 2131492949;
            
            // aapt resource value: 0x7f0c0051
            public const int action_bar_root = 2131492945;
            
            // aapt resource value: 0x7f0c0001
            public const int action_bar_spinner = 2131492865;
            
            // aapt resource value: 0x7f0c0034
            public const int action_bar_subtitle = 2131492916;
            
            // aapt resource value: 0x7f0c0033
            public const int action_bar_title = 2131492915;
            
            // aapt resource value: 0x7f0c011f
            public const int action_container = 2131493151;
            
            // aapt resource value: 0x7f0c0057
            public const int action_context_bar = 2131492951;
            
            // aapt resource value: 0x7f0c0126
            public const int action_divider = 2131493158;
            
            // aapt resource value: 0x7f0c0120
            public const int action_image = 2131493152;
            
            // aapt resource value: 0x7f0c0002
            public const int action_menu_divider = 2131492866;
            
            // aapt resource value: 0x7f0c0003
            public const int action_menu_presenter = 2131492867;
            
            // aapt resource value: 0x7f0c0053
            public const int action_mode_bar = 2131492947;
            
            // aapt resource value: 0x7f0c0052
            public const int action_mode_bar_stub = 2131492946;
            
            // aapt resource value: 0x7f0c0035
            public const int action_mode_close_button = 2131492917;
            
            // aapt resource value: 0x7f0c0187
            public const int action_print = 2131493255;
            
            // aapt resource value: 0x7f0c0121
            public const int action_text = 2131493153;
            
            // aapt resource value: 0x7f0c012f
            public const int actions = 2131493167;
            
            // aapt resource value: 0x7f0c0188
            public const int active_touch_list_view = 2131493256;
            
            // aapt resource value: 0x7f0c0036
            public const int activity_chooser_view_content = 2131492918;
            
            // aapt resource value: 0x7f0c0018
            public const int @add = 2131492888;
            
            // aapt resource value: 0x7f0c0110
            public const int add_button = 2131493136;
            
            // aapt resource value: 0x7f0c0209
            public const int add_farmer = 2131493385;
            
            // aapt resource value: 0x7f0c009f
            public const int add_note_button = 2131493023;
            
            // aapt resource value: 0x7f0c0165
            public const int add_purchase = 2131493221;
            
            // aapt resource value: 0x7f0c0189
            public const int advanced_options = 2131493257;
            
            // aapt resource value: 0x7f0c004a
            public const int alertTitle = 2131492938;
            
            // aapt resource value: 0x7f0c001d
            public const int always = 2131492893;
            
            // aapt resource value: 0x7f0c00e4
            public const int amount_due = 2131493092;
            
            // aapt resource value: 0x7f0c007a
            public const int apply = 2131492986;
            
            // aapt resource value: 0x7f0c018a
            public const int apply_btn = 2131493258;
            
            // aapt resource value: 0x7f0c007b
            public const int aqcuisition_fragment_container = 2131492987;
            
            // aapt resource value: 0x7f0c0065
            public const int aquisitiontype_label = 2131492965;
            
            // aapt resource value: 0x7f0c0066
            public const int aquisitiontype_spinner = 2131492966;
            
            // aapt resource value: 0x7f0c0093
            public const int base_list_dialog_title = 2131493011;
            
            // aapt resource value: 0x7f0c00a0
            public const int basket_quantity = 2131493024;
            
            // aapt resource value: 0x7f0c001a
            public const int beginning = 2131492890;
            
            // aapt resource value: 0x7f0c0022
            public const int bottom = 2131492898;
            
            // aapt resource value: 0x7f0c018b
            public const int btnAdd = 2131493259;
            
            // aapt resource value: 0x7f0c018c
            public const int btnCloseReport = 2131493260;
            
            // aapt resource value: 0x7f0c018d
            public const int btnDetails = 2131493261;
            
            // aapt resource value: 0x7f0c018e
            public const int btnReport = 2131493262;
            
            // aapt resource value: 0x7f0c018f
            public const int btnWeigh = 2131493263;
            
            // aapt resource value: 0x7f0c0190
            public const int btn_Cancel = 2131493264;
            
            // aapt resource value: 0x7f0c0095
            public const int btn_done = 2131493013;
            
            // aapt resource value: 0x7f0c0191
            public const int button1 = 2131493265;
            
            // aapt resource value: 0x7f0c003d
            public const int buttonPanel = 2131492925;
            
            // aapt resource value: 0x7f0c00f2
            public const int button_add_response = 2131493106;
            
            // aapt resource value: 0x7f0c00ed
            public const int button_attachment = 2131493101;
            
            // aapt resource value: 0x7f0c0081
            public const int button_delete_item = 2131492993;
            
            // aapt resource value: 0x7f0c00f7
            public const int button_login = 2131493111;
            
            // aapt resource value: 0x7f0c00f3
            public const int button_refresh = 2131493107;
            
            // aapt resource value: 0x7f0c00c0
            public const int button_scan = 2131493056;
            
            // aapt resource value: 0x7f0c00ee
            public const int button_send = 2131493102;
            
            // aapt resource value: 0x7f0c00fb
            public const int button_update = 2131493115;
            
            // aapt resource value: 0x7f0c0123
            public const int cancel_action = 2131493155;
            
            // aapt resource value: 0x7f0c010f
            public const int cancel_button = 2131493135;
            
            // aapt resource value: 0x7f0c0167
            public const int cancel_transaction = 2131493223;
            
            // aapt resource value: 0x7f0c0192
            public const int centerListView = 2131493266;
            
            // aapt resource value: 0x7f0c00cb
            public const int centernametittle = 2131493067;
            
            // aapt resource value: 0x7f0c0193
            public const int centreSpinner = 2131493267;
            
            // aapt resource value: 0x7f0c00a8
            public const int centre_action_description = 2131493032;
            
            // aapt resource value: 0x7f0c00ad
            public const int centre_count = 2131493037;
            
            // aapt resource value: 0x7f0c0105
            public const int centre_label = 2131493125;
            
            // aapt resource value: 0x7f0c00a9
            public const int centre_list = 2131493033;
            
            // aapt resource value: 0x7f0c009a
            public const int centre_name = 2131493018;
            
            // aapt resource value: 0x7f0c00ac
            public const int centre_path = 2131493036;
            
            // aapt resource value: 0x7f0c0106
            public const int centre_spinner = 2131493126;
            
            // aapt resource value: 0x7f0c0194
            public const int centrenameTV = 2131493268;
            
            // aapt resource value: 0x7f0c0195
            public const int centresListView = 2131493269;
            
            // aapt resource value: 0x7f0c004d
            public const int checkbox = 2131492941;
            
            // aapt resource value: 0x7f0c00cc
            public const int checkbox_select_item = 2131493068;
            
            // aapt resource value: 0x7f0c012b
            public const int chronometer = 2131493163;
            
            // aapt resource value: 0x7f0c0196
            public const int circle_weight = 2131493270;
            
            // aapt resource value: 0x7f0c009c
            public const int clerk_name = 2131493020;
            
            // aapt resource value: 0x7f0c0024
            public const int clicked = 2131492900;
            
            // aapt resource value: 0x7f0c0116
            public const int client_logo = 2131493142;
            
            // aapt resource value: 0x7f0c00b3
            public const int close_list = 2131493043;
            
            // aapt resource value: 0x7f0c00b1
            public const int closecenter_button = 2131493041;
            
            // aapt resource value: 0x7f0c0197
            public const int closedayCentreSummary = 2131493271;
            
            // aapt resource value: 0x7f0c0198
            public const int closedaytotalpurchase = 2131493272;
            
            // aapt resource value: 0x7f0c00b2
            public const int closeroute_button = 2131493042;
            
            // aapt resource value: 0x7f0c008e
            public const int code = 2131493006;
            
            // aapt resource value: 0x7f0c0199
            public const int codeEt = 2131493273;
            
            // aapt resource value: 0x7f0c001e
            public const int collapseActionView = 2131492894;
            
            // aapt resource value: 0x7f0c0160
            public const int comment = 2131493216;
            
            // aapt resource value: 0x7f0c019a
            public const int commentLabel = 2131493274;
            
            // aapt resource value: 0x7f0c015f
            public const int comment_label = 2131493215;
            
            // aapt resource value: 0x7f0c019b
            public const int commodityTextview = 2131493275;
            
            // aapt resource value: 0x7f0c0136
            public const int commodity_details = 2131493174;
            
            // aapt resource value: 0x7f0c0067
            public const int commodity_label = 2131492967;
            
            // aapt resource value: 0x7f0c0068
            public const int commodity_spinner = 2131492968;
            
            // aapt resource value: 0x7f0c019c
            public const int commodity_tv = 2131493276;
            
            // aapt resource value: 0x7f0c0107
            public const int commoditygrade_label = 2131493127;
            
            // aapt resource value: 0x7f0c0108
            public const int commoditygrade_spinner = 2131493128;
            
            // aapt resource value: 0x7f0c019d
            public const int commoditygradespinner = 2131493277;
            
            // aapt resource value: 0x7f0c019e
            public const int commodityspinner = 2131493278;
            
            // aapt resource value: 0x7f0c014b
            public const int confirm_new_password = 2131493195;
            
            // aapt resource value: 0x7f0c009e
            public const int container = 2131493022;
            
            // aapt resource value: 0x7f0c019f
            public const int container_number_ed = 2131493279;
            
            // aapt resource value: 0x7f0c0070
            public const int container_number_label = 2131492976;
            
            // aapt resource value: 0x7f0c01a0
            public const int container_number_lbl = 2131493280;
            
            // aapt resource value: 0x7f0c0040
            public const int contentPanel = 2131492928;
            
            // aapt resource value: 0x7f0c00b6
            public const int cooperative_list = 2131493046;
            
            // aapt resource value: 0x7f0c01a1
            public const int cooperativecontactTextView = 2131493281;
            
            // aapt resource value: 0x7f0c01a2
            public const int cooperativenameTextView = 2131493282;
            
            // aapt resource value: 0x7f0c01a3
            public const int cooperativeslistview = 2131493283;
            
            // aapt resource value: 0x7f0c0149
            public const int current_password = 2131493193;
            
            // aapt resource value: 0x7f0c0074
            public const int current_weight_label = 2131492980;
            
            // aapt resource value: 0x7f0c0047
            public const int custom = 2131492935;
            
            // aapt resource value: 0x7f0c0046
            public const int customPanel = 2131492934;
            
            // aapt resource value: 0x7f0c009d
            public const int date = 2131493021;
            
            // aapt resource value: 0x7f0c0054
            public const int decor_content_parent = 2131492948;
            
            // aapt resource value: 0x7f0c0039
            public const int default_activity_button = 2131492921;
            
            // aapt resource value: 0x7f0c00c4
            public const int details = 2131493060;
            
            // aapt resource value: 0x7f0c00b9
            public const int details_button = 2131493049;
            
            // aapt resource value: 0x7f0c000c
            public const int disableHome = 2131492876;
            
            // aapt resource value: 0x7f0c01a4
            public const int dispatchCentreTextView = 2131493284;
            
            // aapt resource value: 0x7f0c01a5
            public const int dispatchContentsunloadingList = 2131493285;
            
            // aapt resource value: 0x7f0c0111
            public const int dispatch_fragment_container = 2131493137;
            
            // aapt resource value: 0x7f0c0113
            public const int dispatch_list = 2131493139;
            
            // aapt resource value: 0x7f0c0112
            public const int dispatch_summary_container = 2131493138;
            
            // aapt resource value: 0x7f0c01a6
            public const int dispatchsummaryGradetextView = 2131493286;
            
            // aapt resource value: 0x7f0c01a7
            public const int dispatchsummaryNametextView = 2131493287;
            
            // aapt resource value: 0x7f0c01a8
            public const int dispatchsummarytextView1 = 2131493288;
            
            // aapt resource value: 0x7f0c01a9
            public const int dispatchvehiclecontentslist = 2131493289;
            
            // aapt resource value: 0x7f0c0092
            public const int dob = 2131493010;
            
            // aapt resource value: 0x7f0c01aa
            public const int dobButton = 2131493290;
            
            // aapt resource value: 0x7f0c00d8
            public const int drawer_layout = 2131493080;
            
            // aapt resource value: 0x7f0c010b
            public const int driver_name = 2131493131;
            
            // aapt resource value: 0x7f0c01ab
            public const int drivernameText = 2131493291;
            
            // aapt resource value: 0x7f0c0071
            public const int edit_container_number = 2131492977;
            
            // aapt resource value: 0x7f0c0075
            public const int edit_current_weight = 2131492981;
            
            // aapt resource value: 0x7f0c0073
            public const int edit_numberofcontainers = 2131492979;
            
            // aapt resource value: 0x7f0c0058
            public const int edit_query = 2131492952;
            
            // aapt resource value: 0x7f0c01ac
            public const int edt_current_weight = 2131493292;
            
            // aapt resource value: 0x7f0c016a
            public const int email_error = 2131493226;
            
            // aapt resource value: 0x7f0c001b
            public const int end = 2131492891;
            
            // aapt resource value: 0x7f0c0079
            public const int end_date = 2131492985;
            
            // aapt resource value: 0x7f0c0135
            public const int end_padder = 2131493173;
            
            // aapt resource value: 0x7f0c010c
            public const int erro_label = 2131493132;
            
            // aapt resource value: 0x7f0c01ad
            public const int errorlabel = 2131493293;
            
            // aapt resource value: 0x7f0c01ae
            public const int etCenSearch = 2131493294;
            
            // aapt resource value: 0x7f0c01af
            public const int etcenteSearch = 2131493295;
            
            // aapt resource value: 0x7f0c0037
            public const int expand_activities_button = 2131492919;
            
            // aapt resource value: 0x7f0c004c
            public const int expanded_menu = 2131492940;
            
            // aapt resource value: 0x7f0c00df
            public const int fab_overlay = 2131493087;
            
            // aapt resource value: 0x7f0c00e0
            public const int fab_overlay_content = 2131493088;
            
            // aapt resource value: 0x7f0c00de
            public const int fabbutton = 2131493086;
            
            // aapt resource value: 0x7f0c01b0
            public const int farmerAddressTv = 2131493296;
            
            // aapt resource value: 0x7f0c01b1
            public const int farmerCount = 2131493297;
            
            // aapt resource value: 0x7f0c01b2
            public const int farmer_Weight_list_listview = 2131493298;
            
            // aapt resource value: 0x7f0c00b5
            public const int farmer_address = 2131493045;
            
            // aapt resource value: 0x7f0c007c
            public const int farmer_code = 2131492988;
            
            // aapt resource value: 0x7f0c01b3
            public const int farmer_code_tv = 2131493299;
            
            // aapt resource value: 0x7f0c00af
            public const int farmer_count = 2131493039;
            
            // aapt resource value: 0x7f0c007d
            public const int farmer_fullname = 2131492989;
            
            // aapt resource value: 0x7f0c01b4
            public const int farmer_fullname_tv = 2131493300;
            
            // aapt resource value: 0x7f0c00ae
            public const int farmer_lebel = 2131493038;
            
            // aapt resource value: 0x7f0c00d5
            public const int farmer_list = 2131493077;
            
            // aapt resource value: 0x7f0c009b
            public const int farmer_name = 2131493019;
            
            // aapt resource value: 0x7f0c00d7
            public const int farmer_report_name = 2131493079;
            
            // aapt resource value: 0x7f0c01b5
            public const int farmer_weight_net_tv = 2131493301;
            
            // aapt resource value: 0x7f0c01b6
            public const int farmer_weights_name_tv = 2131493302;
            
            // aapt resource value: 0x7f0c00d6
            public const int farmercooperative_f_container = 2131493078;
            
            // aapt resource value: 0x7f0c01b7
            public const int farmerfirstnameTv = 2131493303;
            
            // aapt resource value: 0x7f0c01b8
            public const int farmersListView = 2131493304;
            
            // aapt resource value: 0x7f0c0168
            public const int filter_by_date = 2131493224;
            
            // aapt resource value: 0x7f0c0162
            public const int filter_report = 2131493218;
            
            // aapt resource value: 0x7f0c008a
            public const int firstname = 2131493002;
            
            // aapt resource value: 0x7f0c01b9
            public const int firstnameEt = 2131493305;
            
            // aapt resource value: 0x7f0c0084
            public const int footer = 2131492996;
            
            // aapt resource value: 0x7f0c010d
            public const int footer_layout = 2131493133;
            
            // aapt resource value: 0x7f0c01ba
            public const int footer_tv = 2131493306;
            
            // aapt resource value: 0x7f0c00dd
            public const int fragment_container = 2131493085;
            
            // aapt resource value: 0x7f0c01bb
            public const int generic_listview = 2131493307;
            
            // aapt resource value: 0x7f0c0069
            public const int grade_label = 2131492969;
            
            // aapt resource value: 0x7f0c006a
            public const int grade_spinner = 2131492970;
            
            // aapt resource value: 0x7f0c01bc
            public const int grade_tv = 2131493308;
            
            // aapt resource value: 0x7f0c0137
            public const int gross = 2131493175;
            
            // aapt resource value: 0x7f0c01bd
            public const int grossWTV = 2131493309;
            
            // aapt resource value: 0x7f0c016e
            public const int harvesst_date = 2131493230;
            
            // aapt resource value: 0x7f0c0101
            public const int harvestdate_label = 2131493121;
            
            // aapt resource value: 0x7f0c0102
            public const int harvestdate_spinner = 2131493122;
            
            // aapt resource value: 0x7f0c01be
            public const int harvestdatespinner = 2131493310;
            
            // aapt resource value: 0x7f0c0082
            public const int header = 2131492994;
            
            // aapt resource value: 0x7f0c01bf
            public const int header_tv = 2131493311;
            
            // aapt resource value: 0x7f0c0004
            public const int home = 2131492868;
            
            // aapt resource value: 0x7f0c000d
            public const int homeAsUp = 2131492877;
            
            // aapt resource value: 0x7f0c016c
            public const int ic_cancel = 2131493228;
            
            // aapt resource value: 0x7f0c016d
            public const int ic_selectall = 2131493229;
            
            // aapt resource value: 0x7f0c003b
            public const int icon = 2131492923;
            
            // aapt resource value: 0x7f0c0130
            public const int icon_group = 2131493168;
            
            // aapt resource value: 0x7f0c008d
            public const int idnumber = 2131493005;
            
            // aapt resource value: 0x7f0c01c0
            public const int idnumberEt = 2131493312;
            
            // aapt resource value: 0x7f0c001f
            public const int ifRoom = 2131492895;
            
            // aapt resource value: 0x7f0c00bb
            public const int ignore_button = 2131493051;
            
            // aapt resource value: 0x7f0c0038
            public const int image = 2131492920;
            
            // aapt resource value: 0x7f0c01c1
            public const int importBtn = 2131493313;
            
            // aapt resource value: 0x7f0c0117
            public const int import_db = 2131493143;
            
            // aapt resource value: 0x7f0c0150
            public const int inbound_masterdata_sync = 2131493200;
            
            // aapt resource value: 0x7f0c012c
            public const int info = 2131493164;
            
            // aapt resource value: 0x7f0c00e9
            public const int input_email = 2131493097;
            
            // aapt resource value: 0x7f0c00eb
            public const int input_message = 2131493099;
            
            // aapt resource value: 0x7f0c00e8
            public const int input_name = 2131493096;
            
            // aapt resource value: 0x7f0c00f6
            public const int input_password = 2131493110;
            
            // aapt resource value: 0x7f0c00ea
            public const int input_subject = 2131493098;
            
            // aapt resource value: 0x7f0c01c2
            public const int intransit_close_day_list = 2131493314;
            
            // aapt resource value: 0x7f0c00c6
            public const int itemLabel = 2131493062;
            
            // aapt resource value: 0x7f0c01c3
            public const int item_label = 2131493315;
            
            // aapt resource value: 0x7f0c00a4
            public const int item_name = 2131493028;
            
            // aapt resource value: 0x7f0c00a2
            public const int item_total = 2131493026;
            
            // aapt resource value: 0x7f0c00a5
            public const int item_value = 2131493029;
            
            // aapt resource value: 0x7f0c00fd
            public const int label_author = 2131493117;
            
            // aapt resource value: 0x7f0c00fe
            public const int label_date = 2131493118;
            
            // aapt resource value: 0x7f0c00f0
            public const int label_last_updated = 2131493104;
            
            // aapt resource value: 0x7f0c00e5
            public const int label_message = 2131493093;
            
            // aapt resource value: 0x7f0c00ff
            public const int label_text = 2131493119;
            
            // aapt resource value: 0x7f0c00f9
            public const int label_title = 2131493113;
            
            // aapt resource value: 0x7f0c00fa
            public const int label_version = 2131493114;
            
            // aapt resource value: 0x7f0c0156
            public const int last_update_time = 2131493206;
            
            // aapt resource value: 0x7f0c008b
            public const int lastname = 2131493003;
            
            // aapt resource value: 0x7f0c01c4
            public const int lblFarmerNameLoadSum = 2131493316;
            
            // aapt resource value: 0x7f0c00c1
            public const int legend = 2131493057;
            
            // aapt resource value: 0x7f0c0131
            public const int line1 = 2131493169;
            
            // aapt resource value: 0x7f0c0133
            public const int line3 = 2131493171;
            
            // aapt resource value: 0x7f0c00ce
            public const int linearLayout1 = 2131493070;
            
            // aapt resource value: 0x7f0c01c5
            public const int list = 2131493317;
            
            // aapt resource value: 0x7f0c0009
            public const int listMode = 2131492873;
            
            // aapt resource value: 0x7f0c0100
            public const int list_attachments = 2131493120;
            
            // aapt resource value: 0x7f0c00f4
            public const int list_feedback_messages = 2131493108;
            
            // aapt resource value: 0x7f0c003a
            public const int list_item = 2131492922;
            
            // aapt resource value: 0x7f0c01c6
            public const int loadVehicleTransactionSummaryListTotalWeightValueText = 2131493318;
            
            // aapt resource value: 0x7f0c0025
            public const int loading = 2131492901;
            
            // aapt resource value: 0x7f0c00c3
            public const int loadings_label = 2131493059;
            
            // aapt resource value: 0x7f0c010e
            public const int loadvehicle_list = 2131493134;
            
            // aapt resource value: 0x7f0c00b0
            public const int loadvehicle_summary_container = 2131493040;
            
            // aapt resource value: 0x7f0c011a
            public const int login = 2131493146;
            
            // aapt resource value: 0x7f0c01c7
            public const int login_button = 2131493319;
            
            // aapt resource value: 0x7f0c0115
            public const int login_form = 2131493141;
            
            // aapt resource value: 0x7f0c0161
            public const int login_progress = 2131493217;
            
            // aapt resource value: 0x7f0c011c
            public const int login_url_title = 2131493148;
            
            // aapt resource value: 0x7f0c01c8
            public const int logo = 2131493320;
            
            // aapt resource value: 0x7f0c01c9
            public const int magnify_btn = 2131493321;
            
            // aapt resource value: 0x7f0c0125
            public const int media_actions = 2131493157;
            
            // aapt resource value: 0x7f0c01ca
            public const int menu_action_print = 2131493322;
            
            // aapt resource value: 0x7f0c01cb
            public const int menu_action_reindex = 2131493323;
            
            // aapt resource value: 0x7f0c00b8
            public const int message = 2131493048;
            
            // aapt resource value: 0x7f0c001c
            public const int middle = 2131492892;
            
            // aapt resource value: 0x7f0c0013
            public const int multiply = 2131492883;
            
            // aapt resource value: 0x7f0c01cc
            public const int mytvcontent = 2131493324;
            
            // aapt resource value: 0x7f0c01cd
            public const int mytvcontent1 = 2131493325;
            
            // aapt resource value: 0x7f0c01ce
            public const int mytvcontent2 = 2131493326;
            
            // aapt resource value: 0x7f0c00b4
            public const int name = 2131493044;
            
            // aapt resource value: 0x7f0c0147
            public const int navigation_count = 2131493191;
            
            // aapt resource value: 0x7f0c0143
            public const int navigation_fragment_container = 2131493187;
            
            // aapt resource value: 0x7f0c0145
            public const int navigation_icon = 2131493189;
            
            // aapt resource value: 0x7f0c0144
            public const int navigation_list = 2131493188;
            
            // aapt resource value: 0x7f0c0146
            public const int navigation_name = 2131493190;
            
            // aapt resource value: 0x7f0c01cf
            public const int nestedContent = 2131493327;
            
            // aapt resource value: 0x7f0c0139
            public const int net = 2131493177;
            
            // aapt resource value: 0x7f0c01d0
            public const int netWeightTextView = 2131493328;
            
            // aapt resource value: 0x7f0c00e2
            public const int net_weight = 2131493090;
            
            // aapt resource value: 0x7f0c01d1
            public const int netweighttextview = 2131493329;
            
            // aapt resource value: 0x7f0c0020
            public const int never = 2131492896;
            
            // aapt resource value: 0x7f0c00bf
            public const int new_devices = 2131493055;
            
            // aapt resource value: 0x7f0c014a
            public const int new_password = 2131493194;
            
            // aapt resource value: 0x7f0c01d2
            public const int next = 2131493330;
            
            // aapt resource value: 0x7f0c000e
            public const int none = 2131492878;
            
            // aapt resource value: 0x7f0c000a
            public const int normal = 2131492874;
            
            // aapt resource value: 0x7f0c012e
            public const int notification_background = 2131493166;
            
            // aapt resource value: 0x7f0c0128
            public const int notification_main_column = 2131493160;
            
            // aapt resource value: 0x7f0c0127
            public const int notification_main_column_container = 2131493159;
            
            // aapt resource value: 0x7f0c01d3
            public const int number_of_containers = 2131493331;
            
            // aapt resource value: 0x7f0c01d4
            public const int number_of_containers_label = 2131493332;
            
            // aapt resource value: 0x7f0c0072
            public const int numberofcontainers_label = 2131492978;
            
            // aapt resource value: 0x7f0c0094
            public const int options_list = 2131493012;
            
            // aapt resource value: 0x7f0c0099
            public const int order_reference = 2131493017;
            
            // aapt resource value: 0x7f0c0151
            public const int outbound_transactions_sync = 2131493201;
            
            // aapt resource value: 0x7f0c00a7
            public const int outlet_action = 2131493031;
            
            // aapt resource value: 0x7f0c00a6
            public const int outlet_action_icon = 2131493030;
            
            // aapt resource value: 0x7f0c0097
            public const int outlet_list = 2131493015;
            
            // aapt resource value: 0x7f0c0098
            public const int outlet_name = 2131493016;
            
            // aapt resource value: 0x7f0c0096
            public const int page_progress = 2131493014;
            
            // aapt resource value: 0x7f0c00bd
            public const int paired_devices = 2131493053;
            
            // aapt resource value: 0x7f0c003f
            public const int parentPanel = 2131492927;
            
            // aapt resource value: 0x7f0c0164
            public const int parent_menu = 2131493220;
            
            // aapt resource value: 0x7f0c0119
            public const int password = 2131493145;
            
            // aapt resource value: 0x7f0c01d5
            public const int password_field = 2131493333;
            
            // aapt resource value: 0x7f0c008f
            public const int phone = 2131493007;
            
            // aapt resource value: 0x7f0c01d6
            public const int phoneEt = 2131493334;
            
            // aapt resource value: 0x7f0c0091
            public const int physicaladdress = 2131493009;
            
            // aapt resource value: 0x7f0c01d7
            public const int physicaladdressEt = 2131493335;
            
            // aapt resource value: 0x7f0c0090
            public const int postaladdress = 2131493008;
            
            // aapt resource value: 0x7f0c01d8
            public const int postaladdressEt = 2131493336;
            
            // aapt resource value: 0x7f0c01d9
            public const int print_btn = 2131493337;
            
            // aapt resource value: 0x7f0c0163
            public const int print_report = 2131493219;
            
            // aapt resource value: 0x7f0c00a1
            public const int product_name = 2131493025;
            
            // aapt resource value: 0x7f0c0005
            public const int progress_circular = 2131492869;
            
            // aapt resource value: 0x7f0c0006
            public const int progress_horizontal = 2131492870;
            
            // aapt resource value: 0x7f0c01da
            public const int progress_loader = 2131493338;
            
            // aapt resource value: 0x7f0c01db
            public const int purchases_centres_listview = 2131493339;
            
            // aapt resource value: 0x7f0c015c
            public const int qty_details = 2131493212;
            
            // aapt resource value: 0x7f0c013a
            public const int quantity = 2131493178;
            
            // aapt resource value: 0x7f0c004f
            public const int radio = 2131492943;
            
            // aapt resource value: 0x7f0c00ba
            public const int report_button = 2131493050;
            
            // aapt resource value: 0x7f0c01dc
            public const int report_item_number = 2131493340;
            
            // aapt resource value: 0x7f0c01dd
            public const int report_item_title = 2131493341;
            
            // aapt resource value: 0x7f0c01de
            public const int report_item_weight = 2131493342;
            
            // aapt resource value: 0x7f0c0142
            public const int reports = 2131493186;
            
            // aapt resource value: 0x7f0c01df
            public const int reports_listview = 2131493343;
            
            // aapt resource value: 0x7f0c016b
            public const int resolve_all_errors = 2131493227;
            
            // aapt resource value: 0x7f0c0169
            public const int resolve_error = 2131493225;
            
            // aapt resource value: 0x7f0c012d
            public const int right_icon = 2131493165;
            
            // aapt resource value: 0x7f0c0129
            public const int right_side = 2131493161;
            
            // aapt resource value: 0x7f0c01e0
            public const int route_dispatch_centre_divider = 2131493344;
            
            // aapt resource value: 0x7f0c01e1
            public const int route_dispatch_farmer_label = 2131493345;
            
            // aapt resource value: 0x7f0c01e2
            public const int route_dispatch_list = 2131493346;
            
            // aapt resource value: 0x7f0c01e3
            public const int route_dispatch_routne_count = 2131493347;
            
            // aapt resource value: 0x7f0c01e4
            public const int route_dispatch_text_1 = 2131493348;
            
            // aapt resource value: 0x7f0c01e5
            public const int route_dispatch_text_2 = 2131493349;
            
            // aapt resource value: 0x7f0c01e6
            public const int route_dispatch_txt_name = 2131493350;
            
            // aapt resource value: 0x7f0c01e7
            public const int route_dispatch_txt_route = 2131493351;
            
            // aapt resource value: 0x7f0c013d
            public const int route_id = 2131493181;
            
            // aapt resource value: 0x7f0c0103
            public const int route_label = 2131493123;
            
            // aapt resource value: 0x7f0c00ab
            public const int route_line = 2131493035;
            
            // aapt resource value: 0x7f0c01e8
            public const int route_list = 2131493352;
            
            // aapt resource value: 0x7f0c013c
            public const int route_name = 2131493180;
            
            // aapt resource value: 0x7f0c00aa
            public const int route_path = 2131493034;
            
            // aapt resource value: 0x7f0c0104
            public const int route_spinner = 2131493124;
            
            // aapt resource value: 0x7f0c013e
            public const int routes_fragment_container = 2131493182;
            
            // aapt resource value: 0x7f0c01e9
            public const int routespinner = 2131493353;
            
            // aapt resource value: 0x7f0c01ea
            public const int row_dispatch_centres_centre_name = 2131493354;
            
            // aapt resource value: 0x7f0c01eb
            public const int row_dispatch_centres_weight = 2131493355;
            
            // aapt resource value: 0x7f0c01ec
            public const int sales__commandsFragment_listView = 2131493356;
            
            // aapt resource value: 0x7f0c011e
            public const int save = 2131493150;
            
            // aapt resource value: 0x7f0c01ed
            public const int savePrinter = 2131493357;
            
            // aapt resource value: 0x7f0c0166
            public const int save_print = 2131493222;
            
            // aapt resource value: 0x7f0c0014
            public const int screen = 2131492884;
            
            // aapt resource value: 0x7f0c00d9
            public const int screen_header = 2131493081;
            
            // aapt resource value: 0x7f0c00da
            public const int screen_header_content = 2131493082;
            
            // aapt resource value: 0x7f0c0140
            public const int screen_list = 2131493184;
            
            // aapt resource value: 0x7f0c0045
            public const int scrollIndicatorDown = 2131492933;
            
            // aapt resource value: 0x7f0c0041
            public const int scrollIndicatorUp = 2131492929;
            
            // aapt resource value: 0x7f0c0042
            public const int scrollView = 2131492930;
            
            // aapt resource value: 0x7f0c01ee
            public const int searchVehicles = 2131493358;
            
            // aapt resource value: 0x7f0c005a
            public const int search_badge = 2131492954;
            
            // aapt resource value: 0x7f0c0059
            public const int search_bar = 2131492953;
            
            // aapt resource value: 0x7f0c005b
            public const int search_button = 2131492955;
            
            // aapt resource value: 0x7f0c0060
            public const int search_close_btn = 2131492960;
            
            // aapt resource value: 0x7f0c005c
            public const int search_edit_frame = 2131492956;
            
            // aapt resource value: 0x7f0c0062
            public const int search_go_btn = 2131492962;
            
            // aapt resource value: 0x7f0c005d
            public const int search_mag_icon = 2131492957;
            
            // aapt resource value: 0x7f0c005e
            public const int search_plate = 2131492958;
            
            // aapt resource value: 0x7f0c005f
            public const int search_src_text = 2131492959;
            
            // aapt resource value: 0x7f0c0063
            public const int search_voice_btn = 2131492963;
            
            // aapt resource value: 0x7f0c013f
            public const int search_widget = 2131493183;
            
            // aapt resource value: 0x7f0c01ef
            public const int secondnameEt = 2131493359;
            
            // aapt resource value: 0x7f0c0064
            public const int select_dialog_listview = 2131492964;
            
            // aapt resource value: 0x7f0c011d
            public const int server_url = 2131493149;
            
            // aapt resource value: 0x7f0c014e
            public const int setting_icon = 2131493198;
            
            // aapt resource value: 0x7f0c014f
            public const int setting_name = 2131493199;
            
            // aapt resource value: 0x7f0c0114
            public const int settings = 2131493140;
            
            // aapt resource value: 0x7f0c01f0
            public const int settings_icon = 2131493360;
            
            // aapt resource value: 0x7f0c01f1
            public const int settings_item_name = 2131493361;
            
            // aapt resource value: 0x7f0c014d
            public const int settings_list = 2131493197;
            
            // aapt resource value: 0x7f0c006e
            public const int shipping_container_label = 2131492974;
            
            // aapt resource value: 0x7f0c006f
            public const int shipping_container_spinner = 2131492975;
            
            // aapt resource value: 0x7f0c01f2
            public const int shipping_container_tv = 2131493362;
            
            // aapt resource value: 0x7f0c004e
            public const int shortcut = 2131492942;
            
            // aapt resource value: 0x7f0c000f
            public const int showCustom = 2131492879;
            
            // aapt resource value: 0x7f0c0010
            public const int showHome = 2131492880;
            
            // aapt resource value: 0x7f0c0011
            public const int showTitle = 2131492881;
            
            // aapt resource value: 0x7f0c00e1
            public const int side_panel_fragment = 2131493089;
            
            // aapt resource value: 0x7f0c008c
            public const int sirname = 2131493004;
            
            // aapt resource value: 0x7f0c01f3
            public const int sirnameEt = 2131493363;
            
            // aapt resource value: 0x7f0c003e
            public const int spacer = 2131492926;
            
            // aapt resource value: 0x7f0c01f4
            public const int spinner_acquisition_type = 2131493364;
            
            // aapt resource value: 0x7f0c0007
            public const int split_action_bar = 2131492871;
            
            // aapt resource value: 0x7f0c0015
            public const int src_atop = 2131492885;
            
            // aapt resource value: 0x7f0c0016
            public const int src_in = 2131492886;
            
            // aapt resource value: 0x7f0c0017
            public const int src_over = 2131492887;
            
            // aapt resource value: 0x7f0c0078
            public const int start_date = 2131492984;
            
            // aapt resource value: 0x7f0c01f5
            public const int start_date_tv = 2131493365;
            
            // aapt resource value: 0x7f0c0124
            public const int status_bar_latest_event_content = 2131493156;
            
            // aapt resource value: 0x7f0c0050
            public const int submenuarrow = 2131492944;
            
            // aapt resource value: 0x7f0c0061
            public const int submit_area = 2131492961;
            
            // aapt resource value: 0x7f0c00cf
            public const int summary = 2131493071;
            
            // aapt resource value: 0x7f0c01f6
            public const int summaryList = 2131493366;
            
            // aapt resource value: 0x7f0c0085
            public const int summary_item = 2131492997;
            
            // aapt resource value: 0x7f0c0086
            public const int summary_item_description = 2131492998;
            
            // aapt resource value: 0x7f0c007e
            public const int summary_item_name = 2131492990;
            
            // aapt resource value: 0x7f0c007f
            public const int summary_item_number = 2131492991;
            
            // aapt resource value: 0x7f0c0159
            public const int summary_item_reason = 2131493209;
            
            // aapt resource value: 0x7f0c00cd
            public const int summary_item_total_weight = 2131493069;
            
            // aapt resource value: 0x7f0c0080
            public const int summary_item_weight = 2131492992;
            
            // aapt resource value: 0x7f0c00ca
            public const int summary_loaded_label = 2131493066;
            
            // aapt resource value: 0x7f0c00d0
            public const int summary_scroll = 2131493072;
            
            // aapt resource value: 0x7f0c00d1
            public const int summary_text = 2131493073;
            
            // aapt resource value: 0x7f0c01f7
            public const int supportedPrintersTextView = 2131493367;
            
            // aapt resource value: 0x7f0c0141
            public const int sync = 2131493185;
            
            // aapt resource value: 0x7f0c0153
            public const int sync_now_button = 2131493203;
            
            // aapt resource value: 0x7f0c0154
            public const int sync_status_indicator = 2131493204;
            
            // aapt resource value: 0x7f0c0155
            public const int sync_status_message = 2131493205;
            
            // aapt resource value: 0x7f0c0152
            public const int sync_type_label = 2131493202;
            
            // aapt resource value: 0x7f0c000b
            public const int tabMode = 2131492875;
            
            // aapt resource value: 0x7f0c00db
            public const int tab_host = 2131493083;
            
            // aapt resource value: 0x7f0c0138
            public const int tare = 2131493176;
            
            // aapt resource value: 0x7f0c00d2
            public const int technical = 2131493074;
            
            // aapt resource value: 0x7f0c00d3
            public const int technical_scroll = 2131493075;
            
            // aapt resource value: 0x7f0c00d4
            public const int technical_text = 2131493076;
            
            // aapt resource value: 0x7f0c0134
            public const int text = 2131493172;
            
            // aapt resource value: 0x7f0c0132
            public const int text2 = 2131493170;
            
            // aapt resource value: 0x7f0c0044
            public const int textSpacerNoButtons = 2131492932;
            
            // aapt resource value: 0x7f0c0043
            public const int textSpacerNoTitle = 2131492931;
            
            // aapt resource value: 0x7f0c00b7
            public const int textView = 2131493047;
            
            // aapt resource value: 0x7f0c013b
            public const int textView1 = 2131493179;
            
            // aapt resource value: 0x7f0c00f5
            public const int text_headline = 2131493109;
            
            // aapt resource value: 0x7f0c012a
            public const int time = 2131493162;
            
            // aapt resource value: 0x7f0c003c
            public const int title = 2131492924;
            
            // aapt resource value: 0x7f0c0148
            public const int title1 = 2131493192;
            
            // aapt resource value: 0x7f0c004b
            public const int titleDividerNoCustom = 2131492939;
            
            // aapt resource value: 0x7f0c00c5
            public const int title_lineitem = 2131493061;
            
            // aapt resource value: 0x7f0c00be
            public const int title_new_devices = 2131493054;
            
            // aapt resource value: 0x7f0c00bc
            public const int title_paired_devices = 2131493052;
            
            // aapt resource value: 0x7f0c0049
            public const int title_template = 2131492937;
            
            // aapt resource value: 0x7f0c00a3
            public const int title_text = 2131493027;
            
            // aapt resource value: 0x7f0c0157
            public const int toolbar = 2131493207;
            
            // aapt resource value: 0x7f0c00dc
            public const int toolbar_shadow = 2131493084;
            
            // aapt resource value: 0x7f0c0158
            public const int toolbar_title = 2131493208;
            
            // aapt resource value: 0x7f0c0023
            public const int top = 2131492899;
            
            // aapt resource value: 0x7f0c0048
            public const int topPanel = 2131492936;
            
            // aapt resource value: 0x7f0c01f8
            public const int totalWeightCentresTextView = 2131493368;
            
            // aapt resource value: 0x7f0c01f9
            public const int total_farmers = 2131493369;
            
            // aapt resource value: 0x7f0c01fa
            public const int total_weight = 2131493370;
            
            // aapt resource value: 0x7f0c0088
            public const int total_weight_caption = 2131493000;
            
            // aapt resource value: 0x7f0c0089
            public const int total_weight_value = 2131493001;
            
            // aapt resource value: 0x7f0c00c2
            public const int totalweight = 2131493058;
            
            // aapt resource value: 0x7f0c01fb
            public const int totalweightvalue = 2131493371;
            
            // aapt resource value: 0x7f0c015d
            public const int transfarType_label = 2131493213;
            
            // aapt resource value: 0x7f0c015e
            public const int transfar_type = 2131493214;
            
            // aapt resource value: 0x7f0c01fc
            public const int transferTypeSpinner = 2131493372;
            
            // aapt resource value: 0x7f0c01fd
            public const int transporterSpinner = 2131493373;
            
            // aapt resource value: 0x7f0c0109
            public const int transporter_label = 2131493129;
            
            // aapt resource value: 0x7f0c010a
            public const int transporter_spinner = 2131493130;
            
            // aapt resource value: 0x7f0c01fe
            public const int txtMessage = 2131493374;
            
            // aapt resource value: 0x7f0c01ff
            public const int txtServerUrl = 2131493375;
            
            // aapt resource value: 0x7f0c0200
            public const int txtstandCentre = 2131493376;
            
            // aapt resource value: 0x7f0c0026
            public const int unclicked = 2131492902;
            
            // aapt resource value: 0x7f0c00c8
            public const int unloading_list = 2131493064;
            
            // aapt resource value: 0x7f0c00c7
            public const int unloadings_label = 2131493063;
            
            // aapt resource value: 0x7f0c0201
            public const int unloadings_lv = 2131493377;
            
            // aapt resource value: 0x7f0c0008
            public const int up = 2131492872;
            
            // aapt resource value: 0x7f0c0012
            public const int useLogo = 2131492882;
            
            // aapt resource value: 0x7f0c0118
            public const int username = 2131493144;
            
            // aapt resource value: 0x7f0c0202
            public const int username_field = 2131493378;
            
            // aapt resource value: 0x7f0c014c
            public const int validation_message = 2131493196;
            
            // aapt resource value: 0x7f0c0203
            public const int vehicleTextView = 2131493379;
            
            // aapt resource value: 0x7f0c015a
            public const int vehicle_details = 2131493210;
            
            // aapt resource value: 0x7f0c011b
            public const int version_number = 2131493147;
            
            // aapt resource value: 0x7f0c00f8
            public const int view_header = 2131493112;
            
            // aapt resource value: 0x7f0c0204
            public const int vlistView = 2131493380;
            
            // aapt resource value: 0x7f0c0205
            public const int vnavigation = 2131493381;
            
            // aapt resource value: 0x7f0c0206
            public const int vsettings = 2131493382;
            
            // aapt resource value: 0x7f0c00fc
            public const int web_update_details = 2131493116;
            
            // aapt resource value: 0x7f0c0076
            public const int weigh_button = 2131492982;
            
            // aapt resource value: 0x7f0c006c
            public const int weighing_container_label = 2131492972;
            
            // aapt resource value: 0x7f0c0207
            public const int weighing_container_layout = 2131493383;
            
            // aapt resource value: 0x7f0c006d
            public const int weighing_container_spinner = 2131492973;
            
            // aapt resource value: 0x7f0c0208
            public const int weighing_container_tv = 2131493384;
            
            // aapt resource value: 0x7f0c006b
            public const int weighing_layout = 2131492971;
            
            // aapt resource value: 0x7f0c00c9
            public const int weight = 2131493065;
            
            // aapt resource value: 0x7f0c015b
            public const int weight_details = 2131493211;
            
            // aapt resource value: 0x7f0c00e3
            public const int weight_units = 2131493091;
            
            // aapt resource value: 0x7f0c0021
            public const int withText = 2131492897;
            
            // aapt resource value: 0x7f0c0019
            public const int wrap_content = 2131492889;
            
            // aapt resource value: 0x7f0c00ec
            public const int wrapper_attachments = 2131493100;
            
            // aapt resource value: 0x7f0c00e7
            public const int wrapper_feedback = 2131493095;
            
            // aapt resource value: 0x7f0c00e6
            public const int wrapper_feedback_scroll = 2131493094;
            
            // aapt resource value: 0x7f0c00ef
            public const int wrapper_messages = 2131493103;
            
            // aapt resource value: 0x7f0c00f1
            public const int wrapper_messages_buttons = 2131493105;
            /// <summary>
            /// As with Drawable, accessing a const id does not run this constructor.
            /// </summary>
            static Id() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// A private constructor means the class cannot be instantiated; it only groups
            /// constants.
            /// </summary>
            private Id() {
            }
        }
        
        /// <summary>
        /// Integer resource ids use type byte 0x0d. They start at 0x7f0d0000 = 2131558400, and the
        /// four entries run 2131558400 to 2131558403. Each constant is the id of the value, not the
        /// integer value itself, which must be looked up through the resources at runtime.
        /// </summary>
        public class Integer {
            
            // aapt resource value: 0x7f0d0000
            public const int abc_config_activityDefaultDur = 2131558400;
            
            // aapt resource value: 0x7f0d0001
            public const int abc_config_activityShortDur = 2131558401;
            
            // aapt resource value: 0x7f0d0002
            public const int cancel_button_image_alpha = 2131558402;
            
            // aapt resource value: 0x7f0d0003
            public const int status_bar_notification_info_maxnum = 2131558403;
            
            /// <summary>
            /// Accessing a const id does not run this constructor.
            /// </summary>
            static Integer() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// A private constructor means the class cannot be instantiated; it only groups
            /// constants.
            /// </summary>
            private Integer() {
            }
        }
    }
}
