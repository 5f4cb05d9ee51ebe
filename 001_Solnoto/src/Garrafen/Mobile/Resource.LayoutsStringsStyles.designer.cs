#pragma warning disable 1591

namespace Garrafen.Mobile {
	
	
	public partial class Resource {
		
		public class Layout {
			
			// aapt resource value: 0x7f040088
			public const int AcquisitionEntryHeaderView = 2130968712;
			
			// aapt resource value: 0x7f040089
			public const int CentreListRow = 2130968713;
			
			// aapt resource value: 0x7f04008a
			public const int ChangePasswordLayout = 2130968714;
			
			// aapt resource value: 0x7f04008b
			public const int CommodityTextView = 2130968715;
			
			// aapt resource value: 0x7f04008c
			public const int FarmerListRow = 2130968716;
			
			// aapt resource value: 0x7f04008d
			public const int INTERNAL_crash_report = 2130968717;
			
			// aapt resource value: 0x7f04008e
			public const int InventorySummaryItem = 2130968718;
			
			// aapt resource value: 0x7f04008f
			public const int ListItem_Settings = 2130968719;
			
			// aapt resource value: 0x7f040090
			public const int ReportListItem = 2130968720;
			
			// aapt resource value: 0x7f040091
			public const int SidePanelNavigationListItemTemplate = 2130968721;
			
			// aapt resource value: 0x7f040000
			public const int abc_action_bar_title_item = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int abc_action_bar_up_container = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int abc_action_bar_view_list_nav_layout = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int abc_action_menu_item_layout = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int abc_action_menu_layout = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int abc_action_mode_bar = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int abc_action_mode_close_item_material = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int abc_activity_chooser_view = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int abc_activity_chooser_view_list_item = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int abc_alert_dialog_button_bar_material = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int abc_alert_dialog_material = 2130968586;
			
			// aapt resource value: 0x7f04000b
			public const int abc_alert_dialog_title_material = 2130968587;
			
			// aapt resource value: 0x7f04000c
			public const int abc_dialog_title_material = 2130968588;
			
			// aapt resource value: 0x7f04000d
			public const int abc_expanded_menu_layout = 2130968589;
			
			// aapt resource value: 0x7f04000e
			public const int abc_list_menu_item_checkbox = 2130968590;
			
			// aapt resource value: 0x7f04000f
			public const int abc_list_menu_item_icon = 2130968591;
			
			// aapt resource value: 0x7f040010
			public const int abc_list_menu_item_layout = 2130968592;
			
			// aapt resource value: 0x7f040011
			public const int abc_list_menu_item_radio = 2130968593;
			
			// aapt resource value: 0x7f040012
			public const int abc_popup_menu_header_item_layout = 2130968594;
			
			// aapt resource value: 0x7f040013
			public const int abc_popup_menu_item_layout = 2130968595;
			
			// aapt resource value: 0x7f040014
			public const int abc_screen_content_include = 2130968596;
			
			// aapt resource value: 0x7f040015
			public const int abc_screen_simple = 2130968597;
			
			// aapt resource value: 0x7f040016
			public const int abc_screen_simple_overlay_action_mode = 2130968598;
			
			// aapt resource value: 0x7f040017
			public const int abc_screen_toolbar = 2130968599;
			
			// aapt resource value: 0x7f040018
			public const int abc_search_dropdown_item_icons_2line = 2130968600;
			
			// aapt resource value: 0x7f040019
			public const int abc_search_view = 2130968601;
			
			// aapt resource value: 0x7f04001a
			public const int abc_select_dialog_material = 2130968602;
			
			// aapt resource value: 0x7f04001b
			public const int acquisition_entry_fragment = 2130968603;
			
			// aapt resource value: 0x7f04001c
			public const int acquisition_filter_dialog = 2130968604;
			
			// aapt resource value: 0x7f04001d
			public const int acquisition_filter_dialog_checkbox = 2130968605;
			
			// aapt resource value: 0x7f04001e
			public const int acquisition_fragment = 2130968606;
			
			// aapt resource value: 0x7f04001f
			public const int acquisition_header = 2130968607;
			
			// aapt resource value: 0x7f040020
			public const int acquisition_list_item = 2130968608;
			
			// aapt resource value: 0x7f040021
			public const int acquisition_report_fragment = 2130968609;
			
			// aapt resource value: 0x7f040022
			public const int acquisition_report_list_item = 2130968610;
			
			// aapt resource value: 0x7f040023
			public const int acquisition_summary_fragment = 2130968611;
			
			// aapt resource value: 0x7f040024
			public const int add_farmer_fragment = 2130968612;
			
			// aapt resource value: 0x7f040025
			public const int base_list_dialog = 2130968613;
			
			// aapt resource value: 0x7f040026
			public const int base_routes_fragment = 2130968614;
			
			// aapt resource value: 0x7f040027
			public const int base_summary_fragment = 2130968615;
			
			// aapt resource value: 0x7f040028
			public const int base_summary_list_item = 2130968616;
			
			// aapt resource value: 0x7f040029
			public const int base_summary_section_label = 2130968617;
			
			// aapt resource value: 0x7f04002a
			public const int base_summary_summary_list_item = 2130968618;
			
			// aapt resource value: 0x7f04002b
			public const int base_summary_view_spacer = 2130968619;
			
			// aapt resource value: 0x7f04002c
			public const int centre_action_list_item = 2130968620;
			
			// aapt resource value: 0x7f04002d
			public const int centre_fragment = 2130968621;
			
			// aapt resource value: 0x7f04002e
			public const int centre_list_item = 2130968622;
			
			// aapt resource value: 0x7f04002f
			public const int centre_purchases_fragment = 2130968623;
			
			// aapt resource value: 0x7f040030
			public const int centre_reportlist_item = 2130968624;
			
			// aapt resource value: 0x7f040031
			public const int centres_report_fragment = 2130968625;
			
			// aapt resource value: 0x7f040032
			public const int close_of_day_dispatch_receipt_fragment = 2130968626;
			
			// aapt resource value: 0x7f040033
			public const int close_of_day_purchases_receipt = 2130968627;
			
			// aapt resource value: 0x7f040034
			public const int close_routes_dispatch_fragment = 2130968628;
			
			// aapt resource value: 0x7f040035
			public const int closeofday_receipt_item = 2130968629;
			
			// aapt resource value: 0x7f040036
			public const int cooperative_list_item = 2130968630;
			
			// aapt resource value: 0x7f040037
			public const int cooperavite_fragment = 2130968631;
			
			// aapt resource value: 0x7f040038
			public const int crash_report_dialog = 2130968632;
			
			// aapt resource value: 0x7f040039
			public const int device_list = 2130968633;
			
			// aapt resource value: 0x7f04003a
			public const int device_name = 2130968634;
			
			// aapt resource value: 0x7f040092
			public const int dis_close_loadings = 2130968722;
			
			// aapt resource value: 0x7f04003b
			public const int dispatch_centres_report_fragmet = 2130968635;
			
			// aapt resource value: 0x7f04003c
			public const int dispatch_list_item = 2130968636;
			
			// aapt resource value: 0x7f04003d
			public const int dispatch_report_fragment = 2130968637;
			
			// aapt resource value: 0x7f04003e
			public const int dispatch_summary_item = 2130968638;
			
			// aapt resource value: 0x7f04003f
			public const int dispatch_vehicle_content_fragment = 2130968639;
			
			// aapt resource value: 0x7f040040
			public const int dispatch_vehicle_content_list_item = 2130968640;
			
			// aapt resource value: 0x7f040041
			public const int dispatch_vehicle_fragment = 2130968641;
			
			// aapt resource value: 0x7f040042
			public const int dispatch_vehicle_loading_list_item = 2130968642;
			
			// aapt resource value: 0x7f040043
			public const int dispatchvehicle_adapter_list_item = 2130968643;
			
			// aapt resource value: 0x7f040044
			public const int error_alert = 2130968644;
			
			// aapt resource value: 0x7f040045
			public const int farmer_fragment = 2130968645;
			
			// aapt resource value: 0x7f040046
			public const int farmer_list_item = 2130968646;
			
			// aapt resource value: 0x7f040047
			public const int farmer_transactions_fragment = 2130968647;
			
			// aapt resource value: 0x7f040093
			public const int farmer_weights_adapter = 2130968723;
			
			// aapt resource value: 0x7f040048
			public const int farmer_weights_fragment = 2130968648;
			
			// aapt resource value: 0x7f040049
			public const int farmers_cooperavites_fragment = 2130968649;
			
			// aapt resource value: 0x7f04004a
			public const int farmers_report_fragment = 2130968650;
			
			// aapt resource value: 0x7f04004b
			public const int farmers_report_list_item = 2130968651;
			
			// aapt resource value: 0x7f040094
			public const int farmersroutelistrow = 2130968724;
			
			// aapt resource value: 0x7f04004c
			public const int fragment_host_activity = 2130968652;
			
			// aapt resource value: 0x7f040095
			public const int header_dispatch = 2130968725;
			
			// aapt resource value: 0x7f04004d
			public const int header_summary_view = 2130968653;
			
			// aapt resource value: 0x7f04004e
			public const int hockeyapp_activity_expiry_info = 2130968654;
			
			// aapt resource value: 0x7f04004f
			public const int hockeyapp_activity_feedback = 2130968655;
			
			// aapt resource value: 0x7f040050
			public const int hockeyapp_activity_login = 2130968656;
			
			// aapt resource value: 0x7f040051
			public const int hockeyapp_fragment_update = 2130968657;
			
			// aapt resource value: 0x7f040052
			public const int hockeyapp_view_feedback_message = 2130968658;
			
			// aapt resource value: 0x7f040096
			public const int individual_transaction_item_list = 2130968726;
			
			// aapt resource value: 0x7f040097
			public const int layout_devices = 2130968727;
			
			// aapt resource value: 0x7f040098
			public const int listview_two_content_and_button = 2130968728;
			
			// aapt resource value: 0x7f040053
			public const int load_vehicle_entry_fragment = 2130968659;
			
			// aapt resource value: 0x7f040054
			public const int load_vehicle_fragment = 2130968660;
			
			// aapt resource value: 0x7f040055
			public const int load_vehicle_home_fragment = 2130968661;
			
			// aapt resource value: 0x7f040056
			public const int load_vehicle_summary_fragment = 2130968662;
			
			// aapt resource value: 0x7f040057
			public const int login_activity = 2130968663;
			
			// aapt resource value: 0x7f040058
			public const int login_settings_activity = 2130968664;
			
			// aapt resource value: 0x7f040059
			public const int main_activity = 2130968665;
			
			// aapt resource value: 0x7f04005a
			public const int nfc_details_processor_fragment = 2130968666;
			
			// aapt resource value: 0x7f04005b
			public const int notification_action = 2130968667;
			
			// aapt resource value: 0x7f04005c
			public const int notification_action_tombstone = 2130968668;
			
			// aapt resource value: 0x7f04005d
			public const int notification_media_action = 2130968669;
			
			// aapt resource value: 0x7f04005e
			public const int notification_media_cancel_action = 2130968670;
			
			// aapt resource value: 0x7f04005f
			public const int notification_template_big_media = 2130968671;
			
			// aapt resource value: 0x7f040060
			public const int notification_template_big_media_custom = 2130968672;
			
			// aapt resource value: 0x7f040061
			public const int notification_template_big_media_narrow = 2130968673;
			
			// aapt resource value: 0x7f040062
			public const int notification_template_big_media_narrow_custom = 2130968674;
			
			// aapt resource value: 0x7f040063
			public const int notification_template_custom_big = 2130968675;
			
			// aapt resource value: 0x7f040064
			public const int notification_template_icon_group = 2130968676;
			
			// aapt resource value: 0x7f040065
			public const int notification_template_lines_media = 2130968677;
			
			// aapt resource value: 0x7f040066
			public const int notification_template_media = 2130968678;
			
			// aapt resource value: 0x7f040067
			public const int notification_template_media_custom = 2130968679;
			
			// aapt resource value: 0x7f040068
			public const int notification_template_part_chronometer = 2130968680;
			
			// aapt resource value: 0x7f040069
			public const int notification_template_part_time = 2130968681;
			
			// aapt resource value: 0x7f04006a
			public const int purchase_summary_item = 2130968682;
			
			// aapt resource value: 0x7f040099
			public const int report_dispatch_centres = 2130968729;
			
			// aapt resource value: 0x7f04009a
			public const int report_filters = 2130968730;
			
			// aapt resource value: 0x7f04006b
			public const int report_list_item = 2130968683;
			
			// aapt resource value: 0x7f04006c
			public const int reports_fragment = 2130968684;
			
			// aapt resource value: 0x7f04006d
			public const int route_line = 2130968685;
			
			// aapt resource value: 0x7f04006e
			public const int route_list_item = 2130968686;
			
			// aapt resource value: 0x7f04006f
			public const int route_type_dropdown_item = 2130968687;
			
			// aapt resource value: 0x7f040070
			public const int routes_fragment = 2130968688;
			
			// aapt resource value: 0x7f04009b
			public const int routespendingdispatchlistrow = 2130968731;
			
			// aapt resource value: 0x7f04009c
			public const int row_commoditysummary = 2130968732;
			
			// aapt resource value: 0x7f04009d
			public const int row_cooperative = 2130968733;
			
			// aapt resource value: 0x7f04009e
			public const int row_dispatchcontent = 2130968734;
			
			// aapt resource value: 0x7f040071
			public const int search_widget = 2130968689;
			
			// aapt resource value: 0x7f040072
			public const int select_dialog_item_material = 2130968690;
			
			// aapt resource value: 0x7f040073
			public const int select_dialog_multichoice_material = 2130968691;
			
			// aapt resource value: 0x7f040074
			public const int select_dialog_singlechoice_material = 2130968692;
			
			// aapt resource value: 0x7f040075
			public const int side_panel_fragment = 2130968693;
			
			// aapt resource value: 0x7f040076
			public const int side_panel_navigation_fragment = 2130968694;
			
			// aapt resource value: 0x7f040077
			public const int side_panel_navigation_list_item = 2130968695;
			
			// aapt resource value: 0x7f040078
			public const int side_panel_reports_fragment = 2130968696;
			
			// aapt resource value: 0x7f040079
			public const int side_panel_settings_change_password_dialog = 2130968697;
			
			// aapt resource value: 0x7f04007a
			public const int side_panel_settings_fragment = 2130968698;
			
			// aapt resource value: 0x7f04007b
			public const int side_panel_settings_list_item = 2130968699;
			
			// aapt resource value: 0x7f04007c
			public const int side_panel_sync_fragment = 2130968700;
			
			// aapt resource value: 0x7f04007d
			public const int side_panel_sync_widget = 2130968701;
			
			// aapt resource value: 0x7f04007e
			public const int spinner_item = 2130968702;
			
			// aapt resource value: 0x7f04009f
			public const int spinneritem = 2130968735;
			
			// aapt resource value: 0x7f04007f
			public const int start_fragment = 2130968703;
			
			// aapt resource value: 0x7f040080
			public const int support_simple_spinner_dropdown_item = 2130968704;
			
			// aapt resource value: 0x7f040081
			public const int tab = 2130968705;
			
			// aapt resource value: 0x7f040082
			public const int tab_host = 2130968706;
			
			// aapt resource value: 0x7f040083
			public const int toolbar = 2130968707;
			
			// aapt resource value: 0x7f0400a0
			public const int transactions_list_item = 2130968736;
			
			// aapt resource value: 0x7f040084
			public const int unloading_summary_item = 2130968708;
			
			// aapt resource value: 0x7f040085
			public const int vehicle_report_fragment = 2130968709;
			
			// aapt resource value: 0x7f040086
			public const int vehicle_transactions_fragment = 2130968710;
			
			// aapt resource value: 0x7f040087
			public const int vehicle_unloading_fragment = 2130968711;
			
			// aapt resource value: 0x7f0400a1
			public const int vehicleslistviewlayout = 2130968737;
			
			// aapt resource value: 0x7f0400a2
			public const int weighing_scale_setup = 2130968738;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class Menu {
			
			// aapt resource value: 0x7f0e0000
			public const int base_printing_fragment = 2131623936;
			
			// aapt resource value: 0x7f0e0001
			public const int base_summary_fragment = 2131623937;
			
			// aapt resource value: 0x7f0e0002
			public const int centres_report_fragment = 2131623938;
			
			// aapt resource value: 0x7f0e0003
			public const int error_detail_fragment = 2131623939;
			
			// aapt resource value: 0x7f0e0004
			public const int error_log_fragment = 2131623940;
			
			// aapt resource value: 0x7f0e0005
			public const int load_vehicle_entry_fragment = 2131623941;
			
			// aapt resource value: 0x7f0e0006
			public const int load_vehicle_fragment = 2131623942;
			
			// aapt resource value: 0x7f0e0007
			public const int load_vehicle_summary_fragment = 2131623943;
			
			// aapt resource value: 0x7f0e0008
			public const int menu = 2131623944;
			
			// aapt resource value: 0x7f0e0009
			public const int routes_by_name_fragment = 2131623945;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public class Mipmap {
			
			// aapt resource value: 0x7f030000
			public const int ic_briteza_logo = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int ic_launcher = 2130903041;
			
			static Mipmap() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f070104
			public const int ACM_PANEL_VEHICLE_LOAD = 2131165444;
			
			// aapt resource value: 0x7f070105
			public const int AcquisitionEntryTab = 2131165445;
			
			// aapt resource value: 0x7f070106
			public const int AcquisitionSummaryTab = 2131165446;
			
			// aapt resource value: 0x7f070022
			public const int ApplicationName = 2131165218;
			
			// aapt resource value: 0x7f070107
			public const int CMD_tab_title_change_password = 2131165447;
			
			// aapt resource value: 0x7f070108
			public const int Cooperative_s = 2131165448;
			
			// aapt resource value: 0x7f070109
			public const int DISPATCH_HEADER = 2131165449;
			
			// aapt resource value: 0x7f07010a
			public const int DispatchVehiclesTitle = 2131165450;
			
			// aapt resource value: 0x7f07010b
			public const int Farmers = 2131165451;
			
			// aapt resource value: 0x7f070021
			public const int Hello = 2131165217;
			
			// aapt resource value: 0x7f07010c
			public const int MainCollection_CloseOfDayPurchaseReport = 2131165452;
			
			// aapt resource value: 0x7f07010d
			public const int MenuAcquisition = 2131165453;
			
			// aapt resource value: 0x7f07010e
			public const int NavigationButton_DispatchVehicle = 2131165454;
			
			// aapt resource value: 0x7f07010f
			public const int NavigationButton_LoadedVehicles = 2131165455;
			
			// aapt resource value: 0x7f070110
			public const int NavigationButton_Logout = 2131165456;
			
			// aapt resource value: 0x7f070111
			public const int NavigationButton_MyRoutes = 2131165457;
			
			// aapt resource value: 0x7f070112
			public const int NavigationButton_PluckingDate = 2131165458;
			
			// aapt resource value: 0x7f070113
			public const int NavigationButton_UnloadingVehicles = 2131165459;
			
			// aapt resource value: 0x7f070114
			public const int NoGpsMsg = 2131165460;
			
			// aapt resource value: 0x7f070115
			public const int TitleCentres = 2131165461;
			
			// aapt resource value: 0x7f070000
			public const int abc_action_bar_home_description = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int abc_action_bar_home_description_format = 2131165185;
			
			// aapt resource value: 0x7f070002
			public const int abc_action_bar_home_subtitle_description_format = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int abc_action_bar_up_description = 2131165187;
			
			// aapt resource value: 0x7f070004
			public const int abc_action_menu_overflow_description = 2131165188;
			
			// aapt resource value: 0x7f070005
			public const int abc_action_mode_done = 2131165189;
			
			// aapt resource value: 0x7f070006
			public const int abc_activity_chooser_view_see_all = 2131165190;
			
			// aapt resource value: 0x7f070007
			public const int abc_activitychooserview_choose_application = 2131165191;
			
			// aapt resource value: 0x7f070008
			public const int abc_capital_off = 2131165192;
			
			// aapt resource value: 0x7f070009
			public const int abc_capital_on = 2131165193;
			
			// aapt resource value: 0x7f070015
			public const int abc_font_family_body_1_material = 2131165205;
			
			// aapt resource value: 0x7f070016
			public const int abc_font_family_body_2_material = 2131165206;
			
			// aapt resource value: 0x7f070017
			public const int abc_font_family_button_material = 2131165207;
			
			// aapt resource value: 0x7f070018
			public const int abc_font_family_caption_material = 2131165208;
			
			// aapt resource value: 0x7f070019
			public const int abc_font_family_display_1_material = 2131165209;
			
			// aapt resource value: 0x7f07001a
			public const int abc_font_family_display_2_material = 2131165210;
			
			// aapt resource value: 0x7f07001b
			public const int abc_font_family_display_3_material = 2131165211;
			
			// aapt resource value: 0x7f07001c
			public const int abc_font_family_display_4_material = 2131165212;
			
			// aapt resource value: 0x7f07001d
			public const int abc_font_family_headline_material = 2131165213;
			
			// aapt resource value: 0x7f07001e
			public const int abc_font_family_menu_material = 2131165214;
			
			// aapt resource value: 0x7f07001f
			public const int abc_font_family_subhead_material = 2131165215;
			
			// aapt resource value: 0x7f070020
			public const int abc_font_family_title_material = 2131165216;
			
			// aapt resource value: 0x7f07000a
			public const int abc_search_hint = 2131165194;
			
			// aapt resource value: 0x7f07000b
			public const int abc_searchview_description_clear = 2131165195;
			
			// aapt resource value: 0x7f07000c
			public const int abc_searchview_description_query = 2131165196;
			
			// aapt resource value: 0x7f07000d
			public const int abc_searchview_description_search = 2131165197;
			
			// aapt resource value: 0x7f07000e
			public const int abc_searchview_description_submit = 2131165198;
			
			// aapt resource value: 0x7f07000f
			public const int abc_searchview_description_voice = 2131165199;
			
			// aapt resource value: 0x7f070010
			public const int abc_shareactionprovider_share_with = 2131165200;
			
			// aapt resource value: 0x7f070011
			public const int abc_shareactionprovider_share_with_application = 2131165201;
			
			// aapt resource value: 0x7f070012
			public const int abc_toolbar_collapse_description = 2131165202;
			
			// aapt resource value: 0x7f070098
			public const int acquisition_entry_title = 2131165336;
			
			// aapt resource value: 0x7f0700c3
			public const int acquisition_filter_reports = 2131165379;
			
			// aapt resource value: 0x7f070099
			public const int acquisition_summary_title = 2131165337;
			
			// aapt resource value: 0x7f070116
			public const int acquisition_type_label = 2131165462;
			
			// aapt resource value: 0x7f070103
			public const int add_farmer = 2131165443;
			
			// aapt resource value: 0x7f070117
			public const int add_label = 2131165463;
			
			// aapt resource value: 0x7f070095
			public const int add_purchase = 2131165333;
			
			// aapt resource value: 0x7f070118
			public const int advanced_options = 2131165464;
			
			// aapt resource value: 0x7f070080
			public const int app_name = 2131165312;
			
			// aapt resource value: 0x7f0700c4
			public const int apply = 2131165380;
			
			// aapt resource value: 0x7f070119
			public const int aquisition = 2131165465;
			
			// aapt resource value: 0x7f07011a
			public const int available_weighingscale = 2131165466;
			
			// aapt resource value: 0x7f070026
			public const int back = 2131165222;
			
			// aapt resource value: 0x7f0700e8
			public const int bluetooth_not_available = 2131165416;
			
			// aapt resource value: 0x7f0700fc
			public const int bluetooth_not_paired_error_header = 2131165436;
			
			// aapt resource value: 0x7f0700fd
			public const int bluetooth_not_paired_error_message = 2131165437;
			
			// aapt resource value: 0x7f07011b
			public const int bt_not_available = 2131165467;
			
			// aapt resource value: 0x7f0700dd
			public const int bt_supported_printers = 2131165405;
			
			// aapt resource value: 0x7f07011c
			public const int btn_scan = 2131165468;
			
			// aapt resource value: 0x7f07011d
			public const int btn_scanning = 2131165469;
			
			// aapt resource value: 0x7f07011e
			public const int btn_yes = 2131165470;
			
			// aapt resource value: 0x7f0700fa
			public const int button_no = 2131165434;
			
			// aapt resource value: 0x7f0700fb
			public const int button_ok = 2131165435;
			
			// aapt resource value: 0x7f0700f3
			public const int button_scan = 2131165427;
			
			// aapt resource value: 0x7f0700f4
			public const int button_scanning = 2131165428;
			
			// aapt resource value: 0x7f0700f9
			public const int button_yes = 2131165433;
			
			// aapt resource value: 0x7f07011f
			public const int cancel = 2131165471;
			
			// aapt resource value: 0x7f070120
			public const int cancel_label = 2131165472;
			
			// aapt resource value: 0x7f070121
			public const int cancel_loading = 2131165473;
			
			// aapt resource value: 0x7f070097
			public const int cancel_text = 2131165335;
			
			// aapt resource value: 0x7f0700ab
			public const int centre_label_title = 2131165355;
			
			// aapt resource value: 0x7f0700ba
			public const int centre_search_text_hint = 2131165370;
			
			// aapt resource value: 0x7f0700b4
			public const int centres = 2131165364;
			
			// aapt resource value: 0x7f070122
			public const int centresreport = 2131165474;
			
			// aapt resource value: 0x7f070123
			public const int change_label = 2131165475;
			
			// aapt resource value: 0x7f0700de
			public const int choose_print_mode = 2131165406;
			
			// aapt resource value: 0x7f070028
			public const int close = 2131165224;
			
			// aapt resource value: 0x7f07009a
			public const int commodity_label_title = 2131165338;
			
			// aapt resource value: 0x7f0700d9
			public const int confirm = 2131165401;
			
			// aapt resource value: 0x7f0700d6
			public const int confirm_new_password = 2131165398;
			
			// aapt resource value: 0x7f0700a1
			public const int container_label = 2131165345;
			
			// aapt resource value: 0x7f07009f
			public const int container_number_label = 2131165343;
			
			// aapt resource value: 0x7f0700b3
			public const int cooperatives = 2131165363;
			
			// aapt resource value: 0x7f070124
			public const int couldnt_find_default_weighingscale = 2131165476;
			
			// aapt resource value: 0x7f0700ce
			public const int crash_report_description = 2131165390;
			
			// aapt resource value: 0x7f0700cf
			public const int crash_report_details_title = 2131165391;
			
			// aapt resource value: 0x7f0700d1
			public const int crash_report_ignore_title = 2131165393;
			
			// aapt resource value: 0x7f0700d0
			public const int crash_report_report_title = 2131165392;
			
			// aapt resource value: 0x7f0700cd
			public const int crash_report_title = 2131165389;
			
			// aapt resource value: 0x7f0700d3
			public const int current_password = 2131165395;
			
			// aapt resource value: 0x7f0700a3
			public const int current_weight_label = 2131165347;
			
			// aapt resource value: 0x7f070024
			public const int default_technical_info_text = 2131165220;
			
			// aapt resource value: 0x7f0700f8
			public const int default_weigh_scale_available = 2131165432;
			
			// aapt resource value: 0x7f070125
			public const int device_not_found = 2131165477;
			
			// aapt resource value: 0x7f070126
			public const int device_not_found_message = 2131165478;
			
			// aapt resource value: 0x7f070090
			public const int dispatch = 2131165328;
			
			// aapt resource value: 0x7f0700a7
			public const int dispatch_load_vehicle_title = 2131165351;
			
			// aapt resource value: 0x7f0700a8
			public const int dispatch_loaded_vehicle_title = 2131165352;
			
			// aapt resource value: 0x7f0700a9
			public const int dispatch_report_vehicle_title = 2131165353;
			
			// aapt resource value: 0x7f0700aa
			public const int dispatch_summary_title = 2131165354;
			
			// aapt resource value: 0x7f0700a5
			public const int dispatch_title = 2131165349;
			
			// aapt resource value: 0x7f070127
			public const int dob_label = 2131165479;
			
			// aapt resource value: 0x7f0700db
			public const int done_setting_printer = 2131165403;
			
			// aapt resource value: 0x7f070128
			public const int driver_name_hint = 2131165480;
			
			// aapt resource value: 0x7f0700e5
			public const int email_all_error_details = 2131165413;
			
			// aapt resource value: 0x7f0700e3
			public const int email_error_detail = 2131165411;
			
			// aapt resource value: 0x7f0700ae
			public const int enable_gps = 2131165358;
			
			// aapt resource value: 0x7f0700ad
			public const int enable_gps_requirement = 2131165357;
			
			// aapt resource value: 0x7f070025
			public const int error_alert_title = 2131165221;
			
			// aapt resource value: 0x7f0700e0
			public const int error_detail_error_date_title = 2131165408;
			
			// aapt resource value: 0x7f0700e2
			public const int error_detail_error_details_title = 2131165410;
			
			// aapt resource value: 0x7f0700e1
			public const int error_detail_error_document_id_title = 2131165409;
			
			// aapt resource value: 0x7f0700d5
			public const int error_detail_password = 2131165397;
			
			// aapt resource value: 0x7f0700df
			public const int error_detail_title_text = 2131165407;
			
			// aapt resource value: 0x7f070129
			public const int export_db = 2131165481;
			
			// aapt resource value: 0x7f07012a
			public const int farmer_code_hint = 2131165482;
			
			// aapt resource value: 0x7f0700b9
			public const int farmer_search_text_hint = 2131165369;
			
			// aapt resource value: 0x7f0700b2
			public const int farmers = 2131165362;
			
			// aapt resource value: 0x7f0700c8
			public const int filter = 2131165384;
			
			// aapt resource value: 0x7f07012b
			public const int filter_by_date = 2131165483;
			
			// aapt resource value: 0x7f07012c
			public const int first_name_hint = 2131165484;
			
			// aapt resource value: 0x7f0700a2
			public const int get_label = 2131165346;
			
			// aapt resource value: 0x7f07012d
			public const int gp_alert_title_error = 2131165485;
			
			// aapt resource value: 0x7f07012e
			public const int gp_dlg_btn_scan = 2131165486;
			
			// aapt resource value: 0x7f07012f
			public const int gp_dlg_btn_scanning = 2131165487;
			
			// aapt resource value: 0x7f070130
			public const int gp_dlg_none_found = 2131165488;
			
			// aapt resource value: 0x7f070131
			public const int gp_dlg_select_device = 2131165489;
			
			// aapt resource value: 0x7f07009c
			public const int grade_label = 2131165340;
			
			// aapt resource value: 0x7f070084
			public const int harvest_date_label = 2131165316;
			
			// aapt resource value: 0x7f07002a
			public const int hockeyapp_crash_dialog_app_name_fallback = 2131165226;
			
			// aapt resource value: 0x7f07002b
			public const int hockeyapp_crash_dialog_message = 2131165227;
			
			// aapt resource value: 0x7f07002c
			public const int hockeyapp_crash_dialog_negative_button = 2131165228;
			
			// aapt resource value: 0x7f07002d
			public const int hockeyapp_crash_dialog_neutral_button = 2131165229;
			
			// aapt resource value: 0x7f07002e
			public const int hockeyapp_crash_dialog_positive_button = 2131165230;
			
			// aapt resource value: 0x7f07002f
			public const int hockeyapp_crash_dialog_title = 2131165231;
			
			// aapt resource value: 0x7f070030
			public const int hockeyapp_dialog_error_message = 2131165232;
			
			// aapt resource value: 0x7f070031
			public const int hockeyapp_dialog_error_title = 2131165233;
			
			// aapt resource value: 0x7f070032
			public const int hockeyapp_dialog_positive_button = 2131165234;
			
			// aapt resource value: 0x7f070033
			public const int hockeyapp_download_failed_dialog_message = 2131165235;
			
			// aapt resource value: 0x7f070034
			public const int hockeyapp_download_failed_dialog_negative_button = 2131165236;
			
			// aapt resource value: 0x7f070035
			public const int hockeyapp_download_failed_dialog_positive_button = 2131165237;
			
			// aapt resource value: 0x7f070036
			public const int hockeyapp_download_failed_dialog_title = 2131165238;
			
			// aapt resource value: 0x7f070037
			public const int hockeyapp_error_install_form_unknown_sources_disabled = 2131165239;
			
			// aapt resource value: 0x7f070038
			public const int hockeyapp_error_no_external_storage_permission = 2131165240;
			
			// aapt resource value: 0x7f070039
			public const int hockeyapp_error_no_network_message = 2131165241;
			
			// aapt resource value: 0x7f07003a
			public const int hockeyapp_expiry_info_text = 2131165242;
			
			// aapt resource value: 0x7f07003b
			public const int hockeyapp_expiry_info_title = 2131165243;
			
			// aapt resource value: 0x7f07003c
			public const int hockeyapp_feedback_attach_file = 2131165244;
			
			// aapt resource value: 0x7f07003d
			public const int hockeyapp_feedback_attach_picture = 2131165245;
			
			// aapt resource value: 0x7f07003e
			public const int hockeyapp_feedback_attachment_added = 2131165246;
			
			// aapt resource value: 0x7f07003f
			public const int hockeyapp_feedback_attachment_button_text = 2131165247;
			
			// aapt resource value: 0x7f070040
			public const int hockeyapp_feedback_attachment_error = 2131165248;
			
			// aapt resource value: 0x7f070041
			public const int hockeyapp_feedback_attachment_loading = 2131165249;
			
			// aapt resource value: 0x7f070042
			public const int hockeyapp_feedback_attachment_remove_description = 2131165250;
			
			// aapt resource value: 0x7f070043
			public const int hockeyapp_feedback_attachment_removed = 2131165251;
			
			// aapt resource value: 0x7f070044
			public const int hockeyapp_feedback_email_hint = 2131165252;
			
			// aapt resource value: 0x7f070045
			public const int hockeyapp_feedback_email_hint_required = 2131165253;
			
			// aapt resource value: 0x7f070046
			public const int hockeyapp_feedback_fetching_feedback_text = 2131165254;
			
			// aapt resource value: 0x7f070047
			public const int hockeyapp_feedback_last_updated_text = 2131165255;
			
			// aapt resource value: 0x7f070048
			public const int hockeyapp_feedback_max_attachments_allowed = 2131165256;
			
			// aapt resource value: 0x7f070049
			public const int hockeyapp_feedback_message_hint = 2131165257;
			
			// aapt resource value: 0x7f07004a
			public const int hockeyapp_feedback_message_hint_required = 2131165258;
			
			// aapt resource value: 0x7f07004b
			public const int hockeyapp_feedback_name_hint = 2131165259;
			
			// aapt resource value: 0x7f07004c
			public const int hockeyapp_feedback_name_hint_required = 2131165260;
			
			// aapt resource value: 0x7f07004d
			public const int hockeyapp_feedback_new_answer_notification_message = 2131165261;
			
			// aapt resource value: 0x7f07007e
			public const int hockeyapp_feedback_notification_channel = 2131165310;
			
			// aapt resource value: 0x7f07004e
			public const int hockeyapp_feedback_notification_title = 2131165262;
			
			// aapt resource value: 0x7f07004f
			public const int hockeyapp_feedback_refresh_button_text = 2131165263;
			
			// aapt resource value: 0x7f070050
			public const int hockeyapp_feedback_response_button_text = 2131165264;
			
			// aapt resource value: 0x7f070051
			public const int hockeyapp_feedback_screenshot_fail = 2131165265;
			
			// aapt resource value: 0x7f070052
			public const int hockeyapp_feedback_screenshot_notification_message = 2131165266;
			
			// aapt resource value: 0x7f070053
			public const int hockeyapp_feedback_select_file = 2131165267;
			
			// aapt resource value: 0x7f070054
			public const int hockeyapp_feedback_select_picture = 2131165268;
			
			// aapt resource value: 0x7f070055
			public const int hockeyapp_feedback_send_button_text = 2131165269;
			
			// aapt resource value: 0x7f070056
			public const int hockeyapp_feedback_send_generic_error = 2131165270;
			
			// aapt resource value: 0x7f070057
			public const int hockeyapp_feedback_send_network_error = 2131165271;
			
			// aapt resource value: 0x7f070058
			public const int hockeyapp_feedback_sending_feedback_text = 2131165272;
			
			// aapt resource value: 0x7f070059
			public const int hockeyapp_feedback_sent_toast = 2131165273;
			
			// aapt resource value: 0x7f07005a
			public const int hockeyapp_feedback_subject_hint = 2131165274;
			
			// aapt resource value: 0x7f07005b
			public const int hockeyapp_feedback_subject_hint_required = 2131165275;
			
			// aapt resource value: 0x7f07005c
			public const int hockeyapp_feedback_title = 2131165276;
			
			// aapt resource value: 0x7f07005d
			public const int hockeyapp_feedback_validate_email_empty = 2131165277;
			
			// aapt resource value: 0x7f07005e
			public const int hockeyapp_feedback_validate_email_error = 2131165278;
			
			// aapt resource value: 0x7f07005f
			public const int hockeyapp_feedback_validate_name_error = 2131165279;
			
			// aapt resource value: 0x7f070060
			public const int hockeyapp_feedback_validate_subject_error = 2131165280;
			
			// aapt resource value: 0x7f070061
			public const int hockeyapp_feedback_validate_text_error = 2131165281;
			
			// aapt resource value: 0x7f070062
			public const int hockeyapp_login_email_hint_required = 2131165282;
			
			// aapt resource value: 0x7f070063
			public const int hockeyapp_login_headline_text = 2131165283;
			
			// aapt resource value: 0x7f070064
			public const int hockeyapp_login_headline_text_email_only = 2131165284;
			
			// aapt resource value: 0x7f070065
			public const int hockeyapp_login_login_button_text = 2131165285;
			
			// aapt resource value: 0x7f070066
			public const int hockeyapp_login_missing_credentials_toast = 2131165286;
			
			// aapt resource value: 0x7f070067
			public const int hockeyapp_login_password_hint_required = 2131165287;
			
			// aapt resource value: 0x7f070068
			public const int hockeyapp_paint_dialog_message = 2131165288;
			
			// aapt resource value: 0x7f070069
			public const int hockeyapp_paint_dialog_negative_button = 2131165289;
			
			// aapt resource value: 0x7f07006a
			public const int hockeyapp_paint_dialog_neutral_button = 2131165290;
			
			// aapt resource value: 0x7f07006b
			public const int hockeyapp_paint_dialog_positive_button = 2131165291;
			
			// aapt resource value: 0x7f07006c
			public const int hockeyapp_paint_indicator_toast = 2131165292;
			
			// aapt resource value: 0x7f07006d
			public const int hockeyapp_paint_menu_clear = 2131165293;
			
			// aapt resource value: 0x7f07006e
			public const int hockeyapp_paint_menu_save = 2131165294;
			
			// aapt resource value: 0x7f07006f
			public const int hockeyapp_paint_menu_undo = 2131165295;
			
			// aapt resource value: 0x7f070070
			public const int hockeyapp_update_already_installed = 2131165296;
			
			// aapt resource value: 0x7f070071
			public const int hockeyapp_update_button = 2131165297;
			
			// aapt resource value: 0x7f070072
			public const int hockeyapp_update_dialog_message = 2131165298;
			
			// aapt resource value: 0x7f070073
			public const int hockeyapp_update_dialog_negative_button = 2131165299;
			
			// aapt resource value: 0x7f070074
			public const int hockeyapp_update_dialog_positive_button = 2131165300;
			
			// aapt resource value: 0x7f070075
			public const int hockeyapp_update_dialog_title = 2131165301;
			
			// aapt resource value: 0x7f070076
			public const int hockeyapp_update_loading = 2131165302;
			
			// aapt resource value: 0x7f070077
			public const int hockeyapp_update_mandatory_toast = 2131165303;
			
			// aapt resource value: 0x7f070078
			public const int hockeyapp_update_newest_version = 2131165304;
			
			// aapt resource value: 0x7f070079
			public const int hockeyapp_update_no_info = 2131165305;
			
			// aapt resource value: 0x7f07007a
			public const int hockeyapp_update_restore = 2131165306;
			
			// aapt resource value: 0x7f07007b
			public const int hockeyapp_update_title = 2131165307;
			
			// aapt resource value: 0x7f07007c
			public const int hockeyapp_update_unknown_size = 2131165308;
			
			// aapt resource value: 0x7f07007d
			public const int hockeyapp_update_version = 2131165309;
			
			// aapt resource value: 0x7f07007f
			public const int hockeyapp_update_version_details_label = 2131165311;
			
			// aapt resource value: 0x7f070132
			public const int id_dispatchreport = 2131165490;
			
			// aapt resource value: 0x7f070133
			public const int id_number_hint = 2131165491;
			
			// aapt resource value: 0x7f070134
			public const int import_db = 2131165492;
			
			// aapt resource value: 0x7f0700c9
			public const int inbound_masterdata_sync = 2131165385;
			
			// aapt resource value: 0x7f07009b
			public const int inspect_label = 2131165339;
			
			// aapt resource value: 0x7f070023
			public const int library_name = 2131165219;
			
			// aapt resource value: 0x7f070085
			public const int login_screen_login_button_text = 2131165317;
			
			// aapt resource value: 0x7f070087
			public const int login_screen_password_hint = 2131165319;
			
			// aapt resource value: 0x7f070086
			public const int login_screen_username_hint = 2131165318;
			
			// aapt resource value: 0x7f07008b
			public const int login_settings_mobile_money_subscriber_id_field_title = 2131165323;
			
			// aapt resource value: 0x7f07008a
			public const int login_settings_mobile_money_url_field_title = 2131165322;
			
			// aapt resource value: 0x7f07008c
			public const int login_settings_save_button_text = 2131165324;
			
			// aapt resource value: 0x7f070088
			public const int login_settings_screen_title = 2131165320;
			
			// aapt resource value: 0x7f070089
			public const int login_settings_server_url_field_title = 2131165321;
			
			// aapt resource value: 0x7f070093
			public const int logout = 2131165331;
			
			// aapt resource value: 0x7f070135
			public const int main_CloseOfDayDispatchReport = 2131165493;
			
			// aapt resource value: 0x7f070136
			public const int main_Purchesesreport = 2131165494;
			
			// aapt resource value: 0x7f0700d4
			public const int new_password = 2131165396;
			
			// aapt resource value: 0x7f0700f7
			public const int no_default_weigh_scale = 2131165431;
			
			// aapt resource value: 0x7f0700b5
			public const int no_reason = 2131165365;
			
			// aapt resource value: 0x7f0700b6
			public const int no_reason_explanation = 2131165366;
			
			// aapt resource value: 0x7f0700f0
			public const int none_found = 2131165424;
			
			// aapt resource value: 0x7f0700ef
			public const int none_paired = 2131165423;
			
			// aapt resource value: 0x7f070137
			public const int notext = 2131165495;
			
			// aapt resource value: 0x7f0700a0
			public const int numberof_containers_label = 2131165344;
			
			// aapt resource value: 0x7f070027
			public const int open = 2131165223;
			
			// aapt resource value: 0x7f0700ca
			public const int outbound_transactions_sync = 2131165386;
			
			// aapt resource value: 0x7f0700b7
			public const int outlet_search_hint = 2131165367;
			
			// aapt resource value: 0x7f0700b8
			public const int outlet_search_text_hint = 2131165368;
			
			// aapt resource value: 0x7f070138
			public const int pair_printer = 2131165496;
			
			// aapt resource value: 0x7f070139
			public const int pair_weighscale = 2131165497;
			
			// aapt resource value: 0x7f0700d8
			public const int password_change_fail = 2131165400;
			
			// aapt resource value: 0x7f0700d7
			public const int password_change_success = 2131165399;
			
			// aapt resource value: 0x7f07013a
			public const int phone_hint = 2131165498;
			
			// aapt resource value: 0x7f07013b
			public const int physical_address_hint = 2131165499;
			
			// aapt resource value: 0x7f070082
			public const int plucking_date = 2131165314;
			
			// aapt resource value: 0x7f07013c
			public const int postal_address_hint = 2131165500;
			
			// aapt resource value: 0x7f0700c7
			public const int print = 2131165383;
			
			// aapt resource value: 0x7f0700dc
			public const int print_fiscal = 2131165404;
			
			// aapt resource value: 0x7f070081
			public const int produce_purchase_title = 2131165313;
			
			// aapt resource value: 0x7f0700fe
			public const int progress_dialog_header = 2131165438;
			
			// aapt resource value: 0x7f07013d
			public const int reading = 2131165501;
			
			// aapt resource value: 0x7f0700c6
			public const int receipt = 2131165382;
			
			// aapt resource value: 0x7f07013e
			public const int reindex = 2131165502;
			
			// aapt resource value: 0x7f07013f
			public const int remove_all = 2131165503;
			
			// aapt resource value: 0x7f070140
			public const int remove_label = 2131165504;
			
			// aapt resource value: 0x7f070091
			public const int reports = 2131165329;
			
			// aapt resource value: 0x7f070141
			public const int reports_vehicles = 2131165505;
			
			// aapt resource value: 0x7f0700e6
			public const int resolve_all_errors = 2131165414;
			
			// aapt resource value: 0x7f0700e7
			public const int resolve_all_errors2 = 2131165415;
			
			// aapt resource value: 0x7f0700e4
			public const int resolve_error = 2131165412;
			
			// aapt resource value: 0x7f070142
			public const int route_label = 2131165506;
			
			// aapt resource value: 0x7f0700b0
			public const int routes_screen_by_name_title = 2131165360;
			
			// aapt resource value: 0x7f0700b1
			public const int routes_screen_by_visit_day_title = 2131165361;
			
			// aapt resource value: 0x7f0700af
			public const int routes_screen_title = 2131165359;
			
			// aapt resource value: 0x7f070096
			public const int save_print = 2131165334;
			
			// aapt resource value: 0x7f070143
			public const int scale_connection_lost = 2131165507;
			
			// aapt resource value: 0x7f0700ed
			public const int scanning = 2131165421;
			
			// aapt resource value: 0x7f070029
			public const int search = 2131165225;
			
			// aapt resource value: 0x7f070144
			public const int search_centres = 2131165508;
			
			// aapt resource value: 0x7f070013
			public const int search_menu_title = 2131165203;
			
			// aapt resource value: 0x7f070145
			public const int search_routes = 2131165509;
			
			// aapt resource value: 0x7f070146
			public const int second_name_hint = 2131165510;
			
			// aapt resource value: 0x7f070147
			public const int select_all = 2131165511;
			
			// aapt resource value: 0x7f0700ee
			public const int select_device = 2131165422;
			
			// aapt resource value: 0x7f0700a6
			public const int select_title = 2131165350;
			
			// aapt resource value: 0x7f070102
			public const int set_harvest_date = 2131165442;
			
			// aapt resource value: 0x7f0700f6
			public const int setup_default_weigh_scale = 2131165430;
			
			// aapt resource value: 0x7f0700da
			public const int setup_printer = 2131165402;
			
			// aapt resource value: 0x7f07009e
			public const int shipping_container_label = 2131165342;
			
			// aapt resource value: 0x7f07008e
			public const int side_panel_change_password_text = 2131165326;
			
			// aapt resource value: 0x7f07008d
			public const int side_panel_navigation_label_text = 2131165325;
			
			// aapt resource value: 0x7f0700be
			public const int side_panel_reports_acquisition_label_text = 2131165374;
			
			// aapt resource value: 0x7f0700c2
			public const int side_panel_reports_close_of_day_dispatch_label_text = 2131165378;
			
			// aapt resource value: 0x7f0700c1
			public const int side_panel_reports_close_of_day_purchase_label_text = 2131165377;
			
			// aapt resource value: 0x7f0700bf
			public const int side_panel_reports_dispatch_label_text = 2131165375;
			
			// aapt resource value: 0x7f0700c0
			public const int side_panel_reports_month_to_date_label_text = 2131165376;
			
			// aapt resource value: 0x7f0700bb
			public const int side_panel_reports_navigation_text = 2131165371;
			
			// aapt resource value: 0x7f0700d2
			public const int side_panel_reports_receipt_label_text = 2131165394;
			
			// aapt resource value: 0x7f0700f5
			public const int side_panel_settings_export_db_text = 2131165429;
			
			// aapt resource value: 0x7f07008f
			public const int side_panel_settings_label_text = 2131165327;
			
			// aapt resource value: 0x7f0700bd
			public const int side_panel_sync_inbound_label_text = 2131165373;
			
			// aapt resource value: 0x7f070148
			public const int side_panel_sync_label_text = 2131165512;
			
			// aapt resource value: 0x7f0700bc
			public const int side_panel_sync_outbound_label_text = 2131165372;
			
			// aapt resource value: 0x7f0700cb
			public const int side_panel_sync_status_inactive = 2131165387;
			
			// aapt resource value: 0x7f0700cc
			public const int side_panel_sync_transactions_label_text = 2131165388;
			
			// aapt resource value: 0x7f070014
			public const int status_bar_notification_info_overflow = 2131165204;
			
			// aapt resource value: 0x7f070149
			public const int supported_printers = 2131165513;
			
			// aapt resource value: 0x7f07014a
			public const int surname_hint = 2131165514;
			
			// aapt resource value: 0x7f07014b
			public const int sync_now = 2131165515;
			
			// aapt resource value: 0x7f070092
			public const int title1 = 2131165330;
			
			// aapt resource value: 0x7f0700eb
			public const int title_connected_to = 2131165419;
			
			// aapt resource value: 0x7f0700e9
			public const int title_connecting = 2131165417;
			
			// aapt resource value: 0x7f07014c
			public const int title_fragment_load_vehicle = 2131165516;
			
			// aapt resource value: 0x7f0700ec
			public const int title_not_connected = 2131165420;
			
			// aapt resource value: 0x7f0700f2
			public const int title_other_devices = 2131165426;
			
			// aapt resource value: 0x7f0700ea
			public const int title_paired_device_setup = 2131165418;
			
			// aapt resource value: 0x7f0700f1
			public const int title_paired_devices = 2131165425;
			
			// aapt resource value: 0x7f070094
			public const int totalweight = 2131165332;
			
			// aapt resource value: 0x7f0700c5
			public const int transactions = 2131165381;
			
			// aapt resource value: 0x7f0700ac
			public const int transporter_label = 2131165356;
			
			// aapt resource value: 0x7f070083
			public const int unload_vehicle = 2131165315;
			
			// aapt resource value: 0x7f07014d
			public const int unstable_weigh_readings = 2131165517;
			
			// aapt resource value: 0x7f07014e
			public const int validation_message = 2131165518;
			
			// aapt resource value: 0x7f07014f
			public const int vroutes = 2131165519;
			
			// aapt resource value: 0x7f0700a4
			public const int weigh_button_label = 2131165348;
			
			// aapt resource value: 0x7f0700ff
			public const int weigh_progress_dialog_message = 2131165439;
			
			// aapt resource value: 0x7f07009d
			public const int weighing_container_label = 2131165341;
			
			// aapt resource value: 0x7f070100
			public const int weighing_error_dialog_header = 2131165440;
			
			// aapt resource value: 0x7f070101
			public const int weighing_error_dialog_message = 2131165441;
			
			// aapt resource value: 0x7f070150
			public const int yentext = 2131165520;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style {
			
			// aapt resource value: 0x7f090179
			public const int AlertDialogTheme = 2131296633;
			
			// aapt resource value: 0x7f09017a
			public const int AppCompatAlertDialogStyle = 2131296634;
			
			// aapt resource value: 0x7f09017b
			public const int AppThemektda = 2131296635;
			
			// aapt resource value: 0x7f09017c
			public const int Dialog = 2131296636;
			
			// aapt resource value: 0x7f09017d
			public const int MvxMaterialDialog = 2131296637;
			
			// aapt resource value: 0x7f090109
			public const int Theme_AppCompat_Light_DarkActionBar = 2131296521;
			
			// aapt resource value: 0x7f09015f
			public const int Theme_AppCompat_Light_NoActionBar_FullScreen = 2131296607;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public class Styleable {
			
			// aapt resource value: { 0x7F010001,0x7F010003,0x7F010004,0x7F010005,0x7F010006,0x7F010007,0x7F010008,0x7F010009,0x7F01000A,0x7F01000B,0x7F01000C,0x7F01000D,0x7F01000E,0x7F01000F,0x7F010010,0x7F010011,0x7F010012,0x7F010013,0x7F010014,0x7F010015,0x7F010016,0x7F010017,0x7F010018,0x7F010019,0x7F01001A,0x7F01001B,0x7F01001C,0x7F01001D,0x7F01005D }
			public static int[] ActionBar = new int[] {
					2130771969,
					2130771971,
					2130771972,
					2130771973,
					2130771974,
					2130771975,
					2130771976,
					2130771977,
					2130771978,
					2130771979,
					2130771980,
					2130771981,
					2130771982,
					2130771983,
					2130771984,
					2130771985,
					2130771986,
					2130771987,
					2130771988,
					2130771989,
					2130771990,
					2130771991,
					2130771992,
					2130771993,
					2130771994,
					2130771995,
					2130771996,
					2130771997,
					2130772061};
			
			// aapt resource value: { 0x10100B3 }
			public static int[] ActionBarLayout = new int[] {
					16842931};
			
			// aapt resource value: { 0x101013F }
			public static int[] ActionMenuItemView = new int[] {
					16843071};
			
			// aapt resource value: {  }
			public static int[] ActionMenuView = new int[0];
			
			// aapt resource value: { 0x7F010001,0x7F010007,0x7F010008,0x7F01000C,0x7F01000E,0x7F01001E }
			public static int[] ActionMode = new int[] {
					2130771969,
					2130771975,
					2130771976,
					2130771980,
					2130771982,
					2130771998};
			
			// aapt resource value: { 0x7F01001F,0x7F010020 }
			public static int[] ActivityChooserView = new int[] {
					2130771999,
					2130772000};
			
			// aapt resource value: { 0x10100F2,0x7F010021,0x7F010022,0x7F010023,0x7F010024,0x7F010025,0x7F010026 }
			public static int[] AlertDialog = new int[] {
					16842994,
					2130772001,
					2130772002,
					2130772003,
					2130772004,
					2130772005,
					2130772006};
			
			// aapt resource value: { 0x1010119,0x7F010027,0x7F010028,0x7F010029 }
			public static int[] AppCompatImageView = new int[] {
					16843033,
					2130772007,
					2130772008,
					2130772009};
			
			// aapt resource value: { 0x1010142,0x7F01002A,0x7F01002B,0x7F01002C }
			public static int[] AppCompatSeekBar = new int[] {
					16843074,
					2130772010,
					2130772011,
					2130772012};
			
			// aapt resource value: { 0x1010034,0x101016D,0x101016E,0x101016F,0x1010170,0x1010392,0x1010393 }
			public static int[] AppCompatTextHelper = new int[] {
					16842804,
					16843117,
					16843118,
					16843119,
					16843120,
					16843666,
					16843667};
			
			// aapt resource value: { 0x1010034,0x7F01002D }
			public static int[] AppCompatTextView = new int[] {
					16842804,
					2130772013};
			
			// aapt resource value: { 0x1010057,0x10100AE,0x7F01002E,0x7F01002F,0x7F010030,0x7F010031,0x7F010032,0x7F010033,0x7F010034,0x7F010035,0x7F010036,0x7F010037,0x7F010038,0x7F010039,0x7F01003A,0x7F01003B,0x7F01003C,0x7F01003D,0x7F01003E,0x7F01003F,0x7F010040,0x7F010041,0x7F010042,0x7F010043,0x7F010044,0x7F010045,0x7F010046,0x7F010047,0x7F010048,0x7F010049,0x7F01004A,0x7F01004B,0x7F01004C,0x7F01004D,0x7F01004E,0x7F01004F,0x7F010050,0x7F010051,0x7F010052,0x7F010053,0x7F010054,0x7F010055,0x7F010056,0x7F010057,0x7F010058,0x7F010059,0x7F01005A,0x7F01005B,0x7F01005C,0x7F01005D,0x7F01005E,0x7F01005F,0x7F010060,0x7F010061,0x7F010062,0x7F010063,0x7F010064,0x7F010065,0x7F010066,0x7F010067,0x7F010068,0x7F010069,0x7F01006A,0x7F01006B,0x7F01006C,0x7F01006D,0x7F01006E,0x7F01006F,0x7F010070,0x7F010071,0x7F010072,0x7F010073,0x7F010074,0x7F010075,0x7F010076,0x7F010077,0x7F010078,0x7F010079,0x7F01007A,0x7F01007B,0x7F01007C,0x7F01007D,0x7F01007E,0x7F01007F,0x7F010080,0x7F010081,0x7F010082,0x7F010083,0x7F010084,0x7F010085,0x7F010086,0x7F010087,0x7F010088,0x7F010089,0x7F01008A,0x7F01008B,0x7F01008C,0x7F01008D,0x7F01008E,0x7F01008F,0x7F010090,0x7F010091,0x7F010092,0x7F010093,0x7F010094,0x7F010095,0x7F010096,0x7F010097,0x7F010098,0x7F010099,0x7F01009A,0x7F01009B,0x7F01009C,0x7F01009D,0x7F01009E,0x7F01009F }
			public static int[] AppCompatTheme = new int[] {
					16842839,
					16842926,
					2130772014,
					2130772015,
					2130772016,
					2130772017,
					2130772018,
					2130772019,
					2130772020,
					2130772021,
					2130772022,
					2130772023,
					2130772024,
					2130772025,
					2130772026,
					2130772027,
					2130772028,
					2130772029,
					2130772030,
					2130772031,
					2130772032,
					2130772033,
					2130772034,
					2130772035,
					2130772036,
					2130772037,
					2130772038,
					2130772039,
					2130772040,
					2130772041,
					2130772042,
					2130772043,
					2130772044,
					2130772045,
					2130772046,
					2130772047,
					2130772048,
					2130772049,
					2130772050,
					2130772051,
					2130772052,
					2130772053,
					2130772054,
					2130772055,
					2130772056,
					2130772057,
					2130772058,
					2130772059,
					2130772060,
					2130772061,
					2130772062,
					2130772063,
					2130772064,
					2130772065,
					2130772066,
					2130772067,
					2130772068,
					2130772069,
					2130772070,
					2130772071,
					2130772072,
					2130772073,
					2130772074,
					2130772075,
					2130772076,
					2130772077,
					2130772078,
					2130772079,
					2130772080,
					2130772081,
					2130772082,
					2130772083,
					2130772084,
					2130772085,
					2130772086,
					2130772087,
					2130772088,
					2130772089,
					2130772090,
					2130772091,
					2130772092,
					2130772093,
					2130772094,
					2130772095,
					2130772096,
					2130772097,
					2130772098,
					2130772099,
					2130772100,
					2130772101,
					2130772102,
					2130772103,
					2130772104,
					2130772105,
					2130772106,
					2130772107,
					2130772108,
					2130772109,
					2130772110,
					2130772111,
					2130772112,
					2130772113,
					2130772114,
					2130772115,
					2130772116,
					2130772117,
					2130772118,
					2130772119,
					2130772120,
					2130772121,
					2130772122,
					2130772123,
					2130772124,
					2130772125,
					2130772126,
					2130772127};
			
			// aapt resource value: { 0x7F0100A0 }
			public static int[] ButtonBarLayout = new int[] {
					2130772128};
			
			// aapt resource value: { 0x10101A5,0x101031F,0x7F0100A1 }
			public static int[] ColorStateListItem = new int[] {
					16843173,
					16843551,
					2130772129};
			
			// aapt resource value: { 0x1010107,0x7F0100A2,0x7F0100A3 }
			public static int[] CompoundButton = new int[] {
					16843015,
					2130772130,
					2130772131};
			
			// aapt resource value: { 0x7F0100A4,0x7F0100A5,0x7F0100A6,0x7F0100A7,0x7F0100A8,0x7F0100A9,0x7F0100AA,0x7F0100AB }
			public static int[] DrawerArrowToggle = new int[] {
					2130772132,
					2130772133,
					2130772134,
					2130772135,
					2130772136,
					2130772137,
					2130772138,
					2130772139};
			
			// aapt resource value: { 0x10100AF,0x10100C4,0x1010126,0x1010127,0x1010128,0x7F01000B,0x7F0100AC,0x7F0100AD,0x7F0100AE }
			public static int[] LinearLayoutCompat = new int[] {
					16842927,
					16842948,
					16843046,
					16843047,
					16843048,
					2130771979,
					2130772140,
					2130772141,
					2130772142};
			
			// aapt resource value: { 0x10100B3,0x10100F4,0x10100F5,0x1010181 }
			public static int[] LinearLayoutCompat_Layout = new int[] {
					16842931,
					16842996,
					16842997,
					16843137};
			
			// aapt resource value: { 0x10102AC,0x10102AD }
			public static int[] ListPopupWindow = new int[] {
					16843436,
					16843437};
			
			// aapt resource value: { 0x101000E,0x10100D0,0x1010194,0x10101DE,0x10101DF,0x10101E0 }
			public static int[] MenuGroup = new int[] {
					16842766,
					16842960,
					16843156,
					16843230,
					16843231,
					16843232};
			
			// aapt resource value: { 0x1010002,0x101000E,0x10100D0,0x1010106,0x1010194,0x10101DE,0x10101DF,0x10101E1,0x10101E2,0x10101E3,0x10101E4,0x10101E5,0x101026F,0x7F0100AF,0x7F0100B0,0x7F0100B1,0x7F0100B2 }
			public static int[] MenuItem = new int[] {
					16842754,
					16842766,
					16842960,
					16843014,
					16843156,
					16843230,
					16843231,
					16843233,
					16843234,
					16843235,
					16843236,
					16843237,
					16843375,
					2130772143,
					2130772144,
					2130772145,
					2130772146};
			
			// aapt resource value: { 0x10100AE,0x101012C,0x101012D,0x101012E,0x101012F,0x1010130,0x1010131,0x7F0100B3,0x7F0100B4 }
			public static int[] MenuView = new int[] {
					16842926,
					16843052,
					16843053,
					16843054,
					16843055,
					16843056,
					16843057,
					2130772147,
					2130772148};
			
			// aapt resource value: { 0x1010176,0x10102C9,0x7F0100B5 }
			public static int[] PopupWindow = new int[] {
					16843126,
					16843465,
					2130772149};
			
			// aapt resource value: { 0x7F0100B6 }
			public static int[] PopupWindowBackgroundState = new int[] {
					2130772150};
			
			// aapt resource value: { 0x7F0100B7,0x7F0100B8 }
			public static int[] RecycleListView = new int[] {
					2130772151,
					2130772152};
			
			// aapt resource value: { 0x10100DA,0x101011F,0x1010220,0x1010264,0x7F0100B9,0x7F0100BA,0x7F0100BB,0x7F0100BC,0x7F0100BD,0x7F0100BE,0x7F0100BF,0x7F0100C0,0x7F0100C1,0x7F0100C2,0x7F0100C3,0x7F0100C4,0x7F0100C5 }
			public static int[] SearchView = new int[] {
					16842970,
					16843039,
					16843296,
					16843364,
					2130772153,
					2130772154,
					2130772155,
					2130772156,
					2130772157,
					2130772158,
					2130772159,
					2130772160,
					2130772161,
					2130772162,
					2130772163,
					2130772164,
					2130772165};
			
			// aapt resource value: { 0x10100B2,0x1010176,0x101017B,0x1010262,0x7F01001D }
			public static int[] Spinner = new int[] {
					16842930,
					16843126,
					16843131,
					16843362,
					2130771997};
			
			// aapt resource value: { 0x1010124,0x1010125,0x1010142,0x7F0100C6,0x7F0100C7,0x7F0100C8,0x7F0100C9,0x7F0100CA,0x7F0100CB,0x7F0100CC,0x7F0100CD,0x7F0100CE,0x7F0100CF,0x7F0100D0 }
			public static int[] SwitchCompat = new int[] {
					16843044,
					16843045,
					16843074,
					2130772166,
					2130772167,
					2130772168,
					2130772169,
					2130772170,
					2130772171,
					2130772172,
					2130772173,
					2130772174,
					2130772175,
					2130772176};
			
			// aapt resource value: { 0x1010095,0x1010096,0x1010097,0x1010098,0x101009A,0x1010161,0x1010162,0x1010163,0x1010164,0x7F01002D }
			public static int[] TextAppearance = new int[] {
					16842901,
					16842902,
					16842903,
					16842904,
					16842906,
					16843105,
					16843106,
					16843107,
					16843108,
					2130772013};
			
			// aapt resource value: { 0x10100AF,0x1010140,0x7F010003,0x7F010006,0x7F01000A,0x7F010016,0x7F010017,0x7F010018,0x7F010019,0x7F01001A,0x7F01001B,0x7F01001D,0x7F0100D1,0x7F0100D2,0x7F0100D3,0x7F0100D4,0x7F0100D5,0x7F0100D6,0x7F0100D7,0x7F0100D8,0x7F0100D9,0x7F0100DA,0x7F0100DB,0x7F0100DC,0x7F0100DD,0x7F0100DE,0x7F0100DF,0x7F0100E0,0x7F0100E1 }
			public static int[] Toolbar = new int[] {
					16842927,
					16843072,
					2130771971,
					2130771974,
					2130771978,
					2130771990,
					2130771991,
					2130771992,
					2130771993,
					2130771994,
					2130771995,
					2130771997,
					2130772177,
					2130772178,
					2130772179,
					2130772180,
					2130772181,
					2130772182,
					2130772183,
					2130772184,
					2130772185,
					2130772186,
					2130772187,
					2130772188,
					2130772189,
					2130772190,
					2130772191,
					2130772192,
					2130772193};
			
			// aapt resource value: { 0x1010000,0x10100DA,0x7F0100E2,0x7F0100E3,0x7F0100E4 }
			public static int[] View = new int[] {
					16842752,
					16842970,
					2130772194,
					2130772195,
					2130772196};
			
			// aapt resource value: { 0x10100D4,0x7F0100E5,0x7F0100E6 }
			public static int[] ViewBackgroundHelper = new int[] {
					16842964,
					2130772197,
					2130772198};
			
			// aapt resource value: { 0x10100D0,0x10100F2,0x10100F3 }
			public static int[] ViewStubCompat = new int[] {
					16842960,
					16842994,
					16842995};
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
		
		public class Xml {
			
			// aapt resource value: 0x7f060000
			public const int filter_nfc = 2131099648;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
	}
}
#pragma warning restore 1591
