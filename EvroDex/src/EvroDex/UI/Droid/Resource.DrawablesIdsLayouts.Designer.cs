#pragma warning disable 1591

namespace EvroDex.UI.Droid
{
	public partial class Resource
	{
		
		public class Drawable
		{
			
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
			public const int abc_list_divider_material = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int abc_list_divider_mtrl_alpha = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int abc_list_focused_holo = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int abc_list_longpressed_holo = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int abc_list_pressed_holo_dark = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int abc_list_pressed_holo_light = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int abc_list_selector_background_transition_holo_dark = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int abc_list_selector_background_transition_holo_light = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int abc_list_selector_disabled_holo_dark = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int abc_list_selector_disabled_holo_light = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int abc_list_selector_holo_dark = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int abc_list_selector_holo_light = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int abc_menu_hardkey_panel_mtrl_mult = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int abc_popup_background_mtrl_mult = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int abc_ratingbar_indicator_material = 2130837558;
			
			// aapt resource value: 0x7f020037
			public const int abc_ratingbar_material = 2130837559;
			
			// aapt resource value: 0x7f020038
			public const int abc_ratingbar_small_material = 2130837560;
			
			// aapt resource value: 0x7f020039
			public const int abc_scrubber_control_off_mtrl_alpha = 2130837561;
			
			// aapt resource value: 0x7f02003a
			public const int abc_scrubber_control_to_pressed_mtrl_000 = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int abc_scrubber_control_to_pressed_mtrl_005 = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int abc_scrubber_primary_mtrl_alpha = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int abc_scrubber_track_mtrl_alpha = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int abc_seekbar_thumb_material = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int abc_seekbar_tick_mark_material = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int abc_seekbar_track_material = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int abc_spinner_mtrl_am_alpha = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int abc_spinner_textfield_background_material = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int abc_switch_thumb_material = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int abc_switch_track_mtrl_alpha = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int abc_tab_indicator_material = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int abc_tab_indicator_mtrl_alpha = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int abc_text_cursor_material = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int abc_text_select_handle_left_mtrl_dark = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int abc_text_select_handle_left_mtrl_light = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int abc_text_select_handle_middle_mtrl_dark = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int abc_text_select_handle_middle_mtrl_light = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int abc_text_select_handle_right_mtrl_dark = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int abc_text_select_handle_right_mtrl_light = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int abc_textfield_activated_mtrl_alpha = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int abc_textfield_default_mtrl_alpha = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int abc_textfield_search_activated_mtrl_alpha = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int abc_textfield_search_default_mtrl_alpha = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int abc_textfield_search_material = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int abc_vector_test = 2130837587;
			
			// aapt resource value: 0x7f020054
			public const int avd_hide_password = 2130837588;
			
			// aapt resource value: 0x7f020099
			public const int avd_hide_password_1 = 2130837657;
			
			// aapt resource value: 0x7f02009a
			public const int avd_hide_password_2 = 2130837658;
			
			// aapt resource value: 0x7f02009b
			public const int avd_hide_password_3 = 2130837659;
			
			// aapt resource value: 0x7f020055
			public const int avd_show_password = 2130837589;
			
			// aapt resource value: 0x7f02009c
			public const int avd_show_password_1 = 2130837660;
			
			// aapt resource value: 0x7f02009d
			public const int avd_show_password_2 = 2130837661;
			
			// aapt resource value: 0x7f02009e
			public const int avd_show_password_3 = 2130837662;
			
			// aapt resource value: 0x7f020056
			public const int design_bottom_navigation_item_background = 2130837590;
			
			// aapt resource value: 0x7f020057
			public const int design_fab_background = 2130837591;
			
			// aapt resource value: 0x7f020058
			public const int design_ic_visibility = 2130837592;
			
			// aapt resource value: 0x7f020059
			public const int design_ic_visibility_off = 2130837593;
			
			// aapt resource value: 0x7f02005a
			public const int design_password_eye = 2130837594;
			
			// aapt resource value: 0x7f02005b
			public const int design_snackbar_background = 2130837595;
			
			// aapt resource value: 0x7f02005c
			public const int ic_arrow_back_white_24dp = 2130837596;
			
			// aapt resource value: 0x7f02005d
			public const int ic_back_white = 2130837597;
			
			// aapt resource value: 0x7f02005e
			public const int ic_call_blue = 2130837598;
			
			// aapt resource value: 0x7f02005f
			public const int ic_check = 2130837599;
			
			// aapt resource value: 0x7f020060
			public const int ic_close = 2130837600;
			
			// aapt resource value: 0x7f020061
			public const int ic_email_blue = 2130837601;
			
			// aapt resource value: 0x7f020062
			public const int ic_error = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int ic_launcher_foreground = 2130837603;
			
			// aapt resource value: 0x7f020064
			public const int ic_more_active = 2130837604;
			
			// aapt resource value: 0x7f020065
			public const int ic_more_inactive = 2130837605;
			
			// aapt resource value: 0x7f020066
			public const int ic_mtrl_chip_checked_black = 2130837606;
			
			// aapt resource value: 0x7f020067
			public const int ic_mtrl_chip_checked_circle = 2130837607;
			
			// aapt resource value: 0x7f020068
			public const int ic_mtrl_chip_close_circle = 2130837608;
			
			// aapt resource value: 0x7f020069
			public const int ic_nearby_active = 2130837609;
			
			// aapt resource value: 0x7f02006a
			public const int ic_nearby_inactive = 2130837610;
			
			// aapt resource value: 0x7f02006b
			public const int ic_notification = 2130837611;
			
			// aapt resource value: 0x7f02006c
			public const int ic_product_inactive = 2130837612;
			
			// aapt resource value: 0x7f02006d
			public const int ic_products_active = 2130837613;
			
			// aapt resource value: 0x7f02006e
			public const int ic_search_active = 2130837614;
			
			// aapt resource value: 0x7f02006f
			public const int ic_search_inactive = 2130837615;
			
			// aapt resource value: 0x7f020070
			public const int ic_shop_active = 2130837616;
			
			// aapt resource value: 0x7f020071
			public const int ic_shop_inactive = 2130837617;
			
			// aapt resource value: 0x7f020072
			public const int ic_signal_circle_high = 2130837618;
			
			// aapt resource value: 0x7f020073
			public const int ic_signal_circle_low = 2130837619;
			
			// aapt resource value: 0x7f020074
			public const int ic_signal_circle_medium = 2130837620;
			
			// aapt resource value: 0x7f020075
			public const int ic_warning = 2130837621;
			
			// aapt resource value: 0x7f020076
			public const int Icon = 2130837622;
			
			// aapt resource value: 0x7f020077
			public const int img_access_control = 2130837623;
			
			// aapt resource value: 0x7f020078
			public const int img_access_control_big_gray = 2130837624;
			
			// aapt resource value: 0x7f020079
			public const int img_finger_protection = 2130837625;
			
			// aapt resource value: 0x7f02007a
			public const int img_finger_protection_big_gray = 2130837626;
			
			// aapt resource value: 0x7f02007b
			public const int img_hand_protection = 2130837627;
			
			// aapt resource value: 0x7f02007c
			public const int img_hand_protection_big_gray = 2130837628;
			
			// aapt resource value: 0x7f02007d
			public const int img_logo_fennobex = 2130837629;
			
			// aapt resource value: 0x7f02007e
			public const int mtrl_snackbar_background = 2130837630;
			
			// aapt resource value: 0x7f02007f
			public const int mtrl_tabs_default_indicator = 2130837631;
			
			// aapt resource value: 0x7f020080
			public const int my_configured_products_item_gradient = 2130837632;
			
			// aapt resource value: 0x7f020081
			public const int navigation_empty_icon = 2130837633;
			
			// aapt resource value: 0x7f020082
			public const int notification_action_background = 2130837634;
			
			// aapt resource value: 0x7f020083
			public const int notification_bg = 2130837635;
			
			// aapt resource value: 0x7f020084
			public const int notification_bg_low = 2130837636;
			
			// aapt resource value: 0x7f020085
			public const int notification_bg_low_normal = 2130837637;
			
			// aapt resource value: 0x7f020086
			public const int notification_bg_low_pressed = 2130837638;
			
			// aapt resource value: 0x7f020087
			public const int notification_bg_normal = 2130837639;
			
			// aapt resource value: 0x7f020088
			public const int notification_bg_normal_pressed = 2130837640;
			
			// aapt resource value: 0x7f020089
			public const int notification_icon_background = 2130837641;

			// aapt resource value: 0x7f020097
			public const int notification_template_icon_bg = 2130837655;

			// aapt resource value: 0x7f020098
			public const int notification_template_icon_low_bg = 2130837656;

			// aapt resource value: 0x7f02008a
			public const int notification_tile_bg = 2130837642;

			// aapt resource value: 0x7f02008b
			public const int notify_panel_notification_icon_bg = 2130837643;

			// aapt resource value: 0x7f02008c
			public const int ripple_drawable_blue_background = 2130837644;

			// aapt resource value: 0x7f02008d
			public const int splash = 2130837645;

			// aapt resource value: 0x7f02008e
			public const int splash_screen_gradient = 2130837646;

			// aapt resource value: 0x7f02008f
			public const int tabbar_devices_selector = 2130837647;

			// aapt resource value: 0x7f020090
			public const int tabbar_more_selector = 2130837648;

			// aapt resource value: 0x7f020091
			public const int tabbar_products_selector = 2130837649;

			// aapt resource value: 0x7f020092
			public const int tabbar_shop_selector = 2130837650;

			// aapt resource value: 0x7f020093
			public const int tabbar_specification_selector = 2130837651;

			// aapt resource value: 0x7f020094
			public const int textCursorDrawable = 2130837652;

			// aapt resource value: 0x7f020095
			public const int tooltip_frame_dark = 2130837653;

			// aapt resource value: 0x7f020096
			public const int tooltip_frame_light = 2130837654;
			
			// aapt resource value: 0x7f02009f
			public const int Back = 2130837663;
			
			// aapt resource value: 0x7f0200a0
			public const int Close = 2130837664;
			
			// aapt resource value: 0x7f0200a1
			public const int FennobexSegmentedControlButtonBackground = 2130837665;
			
			// aapt resource value: 0x7f0200a2
			public const int ic_back_arrow_yellow = 2130837666;
			
			// aapt resource value: 0x7f0200a3
			public const int ic_close_green = 2130837667;
			
			// aapt resource value: 0x7f0200a4
			public const int my_products = 2130837668;
			
			// aapt resource value: 0x7f0200a5
			public const int shop = 2130837669;
			
			// aapt resource value: 0x7f0200a6
			public const int tools = 2130837670;
			
			// aapt resource value: 0x7f0200a7
			public const int img_ls_20 = 2130837671;
			
			// aapt resource value: 0x7f0200a8
			public const int img_ds_10 = 2130837672;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public class Id
		{
			
			// aapt resource value: 0x7f0a003b
			public const int ALT = 2131361851;
			
			// aapt resource value: 0x7f0a00a8
			public const int AllProductsList = 2131361960;
			
			// aapt resource value: 0x7f0a003c
			public const int CTRL = 2131361852;
			
			// aapt resource value: 0x7f0a00b9
			public const int DismissButton = 2131361977;
			
			// aapt resource value: 0x7f0a00ec
			public const int EditText = 2131362028;
			
			// aapt resource value: 0x7f0a003d
			public const int FUNCTION = 2131361853;
			
			// aapt resource value: 0x7f0a00e2
			public const int FilterButton = 2131362018;
			
			// aapt resource value: 0x7f0a00c1
			public const int HexValueEditText = 2131361985;
			
			// aapt resource value: 0x7f0a003e
			public const int META = 2131361854;
			
			// aapt resource value: 0x7f0a0024
			public const int MvvmCrossTagId = 2131361828;
			
			// aapt resource value: 0x7f0a0025
			public const int MvxBindingTagUnique = 2131361829;
			
			// aapt resource value: 0x7f0a00cd
			public const int MyConfiguredProductsList = 2131361997;
			
			// aapt resource value: 0x7f0a00e4
			public const int ProductsSegmentViewPager = 2131362020;
			
			// aapt resource value: 0x7f0a003f
			public const int SHIFT = 2131361855;
			
			// aapt resource value: 0x7f0a0040
			public const int SYM = 2131361856;
			
			// aapt resource value: 0x7f0a00e1
			public const int SegmentedControlWidget = 2131362017;
			
			// aapt resource value: 0x7f0a00cc
			public const int SubTitleTextView = 2131361996;
			
			// aapt resource value: 0x7f0a00a5
			public const int abstractConfigureProductOrDeviceList = 2131361957;
			
			// aapt resource value: 0x7f0a00d1
			public const int action0 = 2131362001;
			
			// aapt resource value: 0x7f0a008f
			public const int action_bar = 2131361935;
			
			// aapt resource value: 0x7f0a0001
			public const int action_bar_activity_content = 2131361793;
			
			// aapt resource value: 0x7f0a008e
			public const int action_bar_container = 2131361934;
			
			// aapt resource value: 0x7f0a008a
			public const int action_bar_root = 2131361930;
			
			// aapt resource value: 0x7f0a0002
			public const int action_bar_spinner = 2131361794;
			
			// aapt resource value: 0x7f0a006c
			public const int action_bar_subtitle = 2131361900;
			
			// aapt resource value: 0x7f0a006b
			public const int action_bar_title = 2131361899;
			
			// aapt resource value: 0x7f0a00ce
			public const int action_container = 2131361998;
			
			// aapt resource value: 0x7f0a0090
			public const int action_context_bar = 2131361936;
			
			// aapt resource value: 0x7f0a00d5
			public const int action_divider = 2131362005;
			
			// aapt resource value: 0x7f0a00cf
			public const int action_image = 2131361999;
			
			// aapt resource value: 0x7f0a0003
			public const int action_menu_divider = 2131361795;
			
			// aapt resource value: 0x7f0a0004
			public const int action_menu_presenter = 2131361796;
			
			// aapt resource value: 0x7f0a008c
			public const int action_mode_bar = 2131361932;
			
			// aapt resource value: 0x7f0a008b
			public const int action_mode_bar_stub = 2131361931;
			
			// aapt resource value: 0x7f0a006d
			public const int action_mode_close_button = 2131361901;
			
			// aapt resource value: 0x7f0a00d0
			public const int action_text = 2131362000;
			
			// aapt resource value: 0x7f0a00de
			public const int actions = 2131362014;
			
			// aapt resource value: 0x7f0a006e
			public const int activity_chooser_view_content = 2131361902;
			
			// aapt resource value: 0x7f0a0030
			public const int @add = 2131361840;
			
			// aapt resource value: 0x7f0a0081
			public const int alertTitle = 2131361921;
			
			// aapt resource value: 0x7f0a0066
			public const int all = 2131361894;

			// aapt resource value: 0x7f0a0041
			public const int always = 2131361857;

			// aapt resource value: 0x7f0a0067
			public const int @async = 2131361895;

			// aapt resource value: 0x7f0a004f
			public const int auto = 2131361871;

			// aapt resource value: 0x7f0a0038
			public const int beginning = 2131361848;

			// aapt resource value: 0x7f0a0068
			public const int blocking = 2131361896;

			// aapt resource value: 0x7f0a0046
			public const int bottom = 2131361862;

			// aapt resource value: 0x7f0a0074
			public const int buttonPanel = 2131361908;

			// aapt resource value: 0x7f0a00d2
			public const int cancel_action = 2131362002;

			// aapt resource value: 0x7f0a004e
			public const int center = 2131361870;

			// aapt resource value: 0x7f0a0053
			public const int center_horizontal = 2131361875;

			// aapt resource value: 0x7f0a0054
			public const int center_vertical = 2131361876;

			// aapt resource value: 0x7f0a0088
			public const int checkbox = 2131361928;

			// aapt resource value: 0x7f0a00da
			public const int chronometer = 2131362010;

			// aapt resource value: 0x7f0a0063
			public const int clip_horizontal = 2131361891;

			// aapt resource value: 0x7f0a0064
			public const int clip_vertical = 2131361892;

			// aapt resource value: 0x7f0a0042
			public const int collapseActionView = 2131361858;

			// aapt resource value: 0x7f0a00f0
			public const int confirm = 2131362032;

			// aapt resource value: 0x7f0a00eb
			public const int confirmPasswordTextInputLayout = 2131362027;
			
			// aapt resource value: 0x7f0a00a0
			public const int container = 2131361952;
			
			// aapt resource value: 0x7f0a0084
			public const int content = 2131361924;
			
			// aapt resource value: 0x7f0a0077
			public const int contentPanel = 2131361911;
			
			// aapt resource value: 0x7f0a00a7
			public const int contentWebView = 2131361959;
			
			// aapt resource value: 0x7f0a00ac
			public const int coordinator = 2131361964;
			
			// aapt resource value: 0x7f0a007e
			public const int custom = 2131361918;
			
			// aapt resource value: 0x7f0a007d
			public const int customPanel = 2131361917;
			
			// aapt resource value: 0x7f0a00bc
			public const int dateTextView = 2131361980;
			
			// aapt resource value: 0x7f0a00c3
			public const int daysInput = 2131361987;
			
			// aapt resource value: 0x7f0a008d
			public const int decor_content_parent = 2131361933;
			
			// aapt resource value: 0x7f0a0071
			public const int default_activity_button = 2131361905;
			
			// aapt resource value: 0x7f0a00ae
			public const int design_bottom_sheet = 2131361966;
			
			// aapt resource value: 0x7f0a00b3
			public const int design_menu_item_action_area = 2131361971;
			
			// aapt resource value: 0x7f0a00b2
			public const int design_menu_item_action_area_stub = 2131361970;
			
			// aapt resource value: 0x7f0a00b1
			public const int design_menu_item_text = 2131361969;
			
			// aapt resource value: 0x7f0a00b0
			public const int design_navigation_view = 2131361968;
			
			// aapt resource value: 0x7f0a00b6
			public const int devicesToPairList = 2131361974;
			
			// aapt resource value: 0x7f0a0029
			public const int disableHome = 2131361833;
			
			// aapt resource value: 0x7f0a0091
			public const int edit_query = 2131361937;
			
			// aapt resource value: 0x7f0a0039
			public const int end = 2131361849;
			
			// aapt resource value: 0x7f0a00e0
			public const int end_padder = 2131362016;
			
			// aapt resource value: 0x7f0a0048
			public const int enterAlways = 2131361864;
			
			// aapt resource value: 0x7f0a0049
			public const int enterAlwaysCollapsed = 2131361865;
			
			// aapt resource value: 0x7f0a004a
			public const int exitUntilCollapsed = 2131361866;
			
			// aapt resource value: 0x7f0a006f
			public const int expand_activities_button = 2131361903;

			// aapt resource value: 0x7f0a0087
			public const int expanded_menu = 2131361927;

			// aapt resource value: 0x7f0a0060
			public const int fill = 2131361888;

			// aapt resource value: 0x7f0a0065
			public const int fill_horizontal = 2131361893;

			// aapt resource value: 0x7f0a0055
			public const int fill_vertical = 2131361877;

			// aapt resource value: 0x7f0a0061
			public const int filled = 2131361889;
			
			// aapt resource value: 0x7f0a00b5
			public const int filterButton = 2131361973;
			
			// aapt resource value: 0x7f0a005e
			public const int @fixed = 2131361886;
			
			// aapt resource value: 0x7f0a0069
			public const int forever = 2131361897;
			
			// aapt resource value: 0x7f0a000a
			public const int ghost_view = 2131361802;
			
			// aapt resource value: 0x7f0a0083
			public const int group_divider = 2131361923;
			
			// aapt resource value: 0x7f0a00c0
			public const int hexValueViewList = 2131361984;
			
			// aapt resource value: 0x7f0a0005
			public const int home = 2131361797;
			
			// aapt resource value: 0x7f0a002a
			public const int homeAsUp = 2131361834;
			
			// aapt resource value: 0x7f0a00c4
			public const int hoursInput = 2131361988;
			
			// aapt resource value: 0x7f0a0073
			public const int icon = 2131361907;
			
			// aapt resource value: 0x7f0a00b7
			public const int iconImageView = 2131361975;
			
			// aapt resource value: 0x7f0a00df
			public const int icon_group = 2131362015;
			
			// aapt resource value: 0x7f0a0043
			public const int ifRoom = 2131361859;
			
			// aapt resource value: 0x7f0a0070
			public const int image = 2131361904;
			
			// aapt resource value: 0x7f0a00db
			public const int info = 2131362011;
			
			// aapt resource value: 0x7f0a006a
			public const int italic = 2131361898;
			
			// aapt resource value: 0x7f0a0000
			public const int item_touch_helper_previous_elevation = 2131361792;
			
			// aapt resource value: 0x7f0a0050
			public const int labeled = 2131361872;
			
			// aapt resource value: 0x7f0a00ab
			public const int largeLabel = 2131361963;
			
			// aapt resource value: 0x7f0a0056
			public const int left = 2131361878;
			
			// aapt resource value: 0x7f0a001c
			public const int line1 = 2131361820;
			
			// aapt resource value: 0x7f0a001d
			public const int line3 = 2131361821;
			
			// aapt resource value: 0x7f0a0026
			public const int listMode = 2131361830;
			
			// aapt resource value: 0x7f0a0072
			public const int list_item = 2131361906;
			
			// aapt resource value: 0x7f0a00ca
			public const int managePasswordsList = 2131361994;
			
			// aapt resource value: 0x7f0a00ee
			public const int masked = 2131362030;
			
			// aapt resource value: 0x7f0a00d4
			public const int media_actions = 2131362004;
			
			// aapt resource value: 0x7f0a009e
			public const int message = 2131361950;
			
			// aapt resource value: 0x7f0a003a
			public const int middle = 2131361850;
			
			// aapt resource value: 0x7f0a00bf
			public const int milliSecondsTextView = 2131361983;
			
			// aapt resource value: 0x7f0a00c7
			public const int millisecondsInput = 2131361991;
			
			// aapt resource value: 0x7f0a005b
			public const int mini = 2131361883;
			
			// aapt resource value: 0x7f0a00c5
			public const int minutesInput = 2131361989;

			// aapt resource value: 0x7f0a00cb
			public const int moreList = 2131361995;
			
			// aapt resource value: 0x7f0a0014
			public const int mtrl_child_content_container = 2131361812;
			
			// aapt resource value: 0x7f0a0015
			public const int mtrl_internal_children_alpha_tag = 2131361813;
			
			// aapt resource value: 0x7f0a0031
			public const int multiply = 2131361841;
			
			// aapt resource value: 0x7f0a00c9
			public const int myConfiguredProductsList = 2131361993;
			
			// aapt resource value: 0x7f0a00af
			public const int navigation_header_container = 2131361967;
			
			// aapt resource value: 0x7f0a0044
			public const int never = 2131361860;
			
			// aapt resource value: 0x7f0a002b
			public const int none = 2131361835;
			
			// aapt resource value: 0x7f0a0027
			public const int normal = 2131361831;
			
			// aapt resource value: 0x7f0a00dd
			public const int notification_background = 2131362013;
			
			// aapt resource value: 0x7f0a00d7
			public const int notification_main_column = 2131362007;
			
			// aapt resource value: 0x7f0a00d6
			public const int notification_main_column_container = 2131362006;
			
			// aapt resource value: 0x7f0a00e9
			public const int oldPasswordTextInputLayout = 2131362025;
			
			// aapt resource value: 0x7f0a0062
			public const int outline = 2131361890;
			
			// aapt resource value: 0x7f0a0059
			public const int parallax = 2131361881;
			
			// aapt resource value: 0x7f0a0076
			public const int parentPanel = 2131361910;
			
			// aapt resource value: 0x7f0a000b
			public const int parent_matrix = 2131361803;
			
			// aapt resource value: 0x7f0a00ea
			public const int passwordTextInputLayout = 2131362026;
			
			// aapt resource value: 0x7f0a00a4
			public const int pbProcessing = 2131361956;
			
			// aapt resource value: 0x7f0a005a
			public const int pin = 2131361882;
			
			// aapt resource value: 0x7f0a00e6
			public const int productTypesList = 2131362022;
			
			// aapt resource value: 0x7f0a00a6
			public const int progressBar1 = 2131361958;
			
			// aapt resource value: 0x7f0a00a3
			public const int progressContainer = 2131361955;
			
			// aapt resource value: 0x7f0a0006
			public const int progress_circular = 2131361798;
			
			// aapt resource value: 0x7f0a0007
			public const int progress_horizontal = 2131361799;
			
			// aapt resource value: 0x7f0a0089
			public const int radio = 2131361929;
			
			// aapt resource value: 0x7f0a00bb
			public const int rangeValue = 2131361979;
			
			// aapt resource value: 0x7f0a00ba
			public const int rangeValueDescription = 2131361978;
			
			// aapt resource value: 0x7f0a0057
			public const int right = 2131361879;
			
			// aapt resource value: 0x7f0a00dc
			public const int right_icon = 2131362012;
			
			// aapt resource value: 0x7f0a00d8
			public const int right_side = 2131362008;

			// aapt resource value: 0x7f0a00ef
			public const int saveProductSettings = 2131362031;

			// aapt resource value: 0x7f0a000c
			public const int save_image_matrix = 2131361804;

			// aapt resource value: 0x7f0a000d
			public const int save_non_transition_alpha = 2131361805;

			// aapt resource value: 0x7f0a000e
			public const int save_scale_type = 2131361806;

			// aapt resource value: 0x7f0a0032
			public const int screen = 2131361842;

			// aapt resource value: 0x7f0a004b
			public const int scroll = 2131361867;

			// aapt resource value: 0x7f0a007c
			public const int scrollIndicatorDown = 2131361916;

			// aapt resource value: 0x7f0a0078
			public const int scrollIndicatorUp = 2131361912;

			// aapt resource value: 0x7f0a0079
			public const int scrollView = 2131361913;
			
			// aapt resource value: 0x7f0a005f
			public const int scrollable = 2131361887;
			
			// aapt resource value: 0x7f0a0093
			public const int search_badge = 2131361939;
			
			// aapt resource value: 0x7f0a0092
			public const int search_bar = 2131361938;
			
			// aapt resource value: 0x7f0a0094
			public const int search_button = 2131361940;
			
			// aapt resource value: 0x7f0a0099
			public const int search_close_btn = 2131361945;
			
			// aapt resource value: 0x7f0a0095
			public const int search_edit_frame = 2131361941;
			
			// aapt resource value: 0x7f0a009b
			public const int search_go_btn = 2131361947;
			
			// aapt resource value: 0x7f0a0096
			public const int search_mag_icon = 2131361942;
			
			// aapt resource value: 0x7f0a0097
			public const int search_plate = 2131361943;
			
			// aapt resource value: 0x7f0a0098
			public const int search_src_text = 2131361944;
			
			// aapt resource value: 0x7f0a009c
			public const int search_voice_btn = 2131361948;
			
			// aapt resource value: 0x7f0a00c6
			public const int secondsInput = 2131361990;
			
			// aapt resource value: 0x7f0a00be
			public const int secondsTextView = 2131361982;
			
			// aapt resource value: 0x7f0a00e3
			public const int segmentedControlWidget = 2131362019;
			
			// aapt resource value: 0x7f0a009d
			public const int select_dialog_listview = 2131361949;
			
			// aapt resource value: 0x7f0a0051
			public const int selected = 2131361873;
			
			// aapt resource value: 0x7f0a0085
			public const int shortcut = 2131361925;
			
			// aapt resource value: 0x7f0a002c
			public const int showCustom = 2131361836;
			
			// aapt resource value: 0x7f0a002d
			public const int showHome = 2131361837;
			
			// aapt resource value: 0x7f0a002e
			public const int showTitle = 2131361838;
			
			// aapt resource value: 0x7f0a00e7
			public const int sliding_tabs = 2131362023;
			
			// aapt resource value: 0x7f0a00aa
			public const int smallLabel = 2131361962;
			
			// aapt resource value: 0x7f0a0016
			public const int snackbar_action = 2131361814;
			
			// aapt resource value: 0x7f0a0017
			public const int snackbar_text = 2131361815;
			
			// aapt resource value: 0x7f0a004c
			public const int snap = 2131361868;
			
			// aapt resource value: 0x7f0a004d
			public const int snapMargins = 2131361869;
			
			// aapt resource value: 0x7f0a0075
			public const int spacer = 2131361909;
			
			// aapt resource value: 0x7f0a00c8
			public const int specialistPasswordTextInputLayout = 2131361992;

			// aapt resource value: 0x7f0a0008
			public const int split_action_bar = 2131361800;

			// aapt resource value: 0x7f0a0033
			public const int src_atop = 2131361843;

			// aapt resource value: 0x7f0a0034
			public const int src_in = 2131361844;

			// aapt resource value: 0x7f0a0035
			public const int src_over = 2131361845;

			// aapt resource value: 0x7f0a0058
			public const int start = 2131361880;

			// aapt resource value: 0x7f0a00d3
			public const int status_bar_latest_event_content = 2131362003;

			// aapt resource value: 0x7f0a005d
			public const int stretch = 2131361885;

			// aapt resource value: 0x7f0a0086
			public const int submenuarrow = 2131361926;

			// aapt resource value: 0x7f0a009a
			public const int submit_area = 2131361946;

			// aapt resource value: 0x7f0a0028
			public const int tabMode = 2131361832;

			// aapt resource value: 0x7f0a001e
			public const int tag_transition_group = 2131361822;

			// aapt resource value: 0x7f0a001f
			public const int tag_unhandled_key_event_manager = 2131361823;

			// aapt resource value: 0x7f0a0020
			public const int tag_unhandled_key_listeners = 2131361824;

			// aapt resource value: 0x7f0a0021
			public const int text = 2131361825;

			// aapt resource value: 0x7f0a0022
			public const int text2 = 2131361826;

			// aapt resource value: 0x7f0a00b8
			public const int textContainer = 2131361976;

			// aapt resource value: 0x7f0a007b
			public const int textSpacerNoButtons = 2131361915;
			
			// aapt resource value: 0x7f0a007a
			public const int textSpacerNoTitle = 2131361914;
			
			// aapt resource value: 0x7f0a005c
			public const int textStart = 2131361884;
			
			// aapt resource value: 0x7f0a00b4
			public const int text_input_password_toggle = 2131361972;
			
			// aapt resource value: 0x7f0a0018
			public const int textinput_counter = 2131361816;
			
			// aapt resource value: 0x7f0a0019
			public const int textinput_error = 2131361817;
			
			// aapt resource value: 0x7f0a001a
			public const int textinput_helper_text = 2131361818;
			
			// aapt resource value: 0x7f0a00d9
			public const int time = 2131362009;
			
			// aapt resource value: 0x7f0a00bd
			public const int timeTextView = 2131361981;
			
			// aapt resource value: 0x7f0a0023
			public const int title = 2131361827;
			
			// aapt resource value: 0x7f0a0082
			public const int titleDividerNoCustom = 2131361922;
			
			// aapt resource value: 0x7f0a00a1
			public const int titleTextView = 2131361953;
			
			// aapt resource value: 0x7f0a0080
			public const int title_template = 2131361920;
			
			// aapt resource value: 0x7f0a00a2
			public const int toolbar = 2131361954;
			
			// aapt resource value: 0x7f0a0047
			public const int top = 2131361863;
			
			// aapt resource value: 0x7f0a00e5
			public const int topDivider = 2131362021;
			
			// aapt resource value: 0x7f0a009f
			public const int topDividerContainer = 2131361951;
			
			// aapt resource value: 0x7f0a007f
			public const int topPanel = 2131361919;
			
			// aapt resource value: 0x7f0a00ad
			public const int touch_outside = 2131361965;
			
			// aapt resource value: 0x7f0a000f
			public const int transition_current_scene = 2131361807;
			
			// aapt resource value: 0x7f0a0010
			public const int transition_layout_save = 2131361808;
			
			// aapt resource value: 0x7f0a0011
			public const int transition_position = 2131361809;
			
			// aapt resource value: 0x7f0a0012
			public const int transition_scene_layoutid_cache = 2131361810;
			
			// aapt resource value: 0x7f0a0013
			public const int transition_transform = 2131361811;
			
			// aapt resource value: 0x7f0a0036
			public const int uniform = 2131361846;
			
			// aapt resource value: 0x7f0a0052
			public const int unlabeled = 2131361874;
			
			// aapt resource value: 0x7f0a0009
			public const int up = 2131361801;
			
			// aapt resource value: 0x7f0a002f
			public const int useLogo = 2131361839;
			
			// aapt resource value: 0x7f0a00a9
			public const int view1 = 2131361961;
			
			// aapt resource value: 0x7f0a00e8
			public const int viewPager = 2131362024;
			
			// aapt resource value: 0x7f0a001b
			public const int view_offset_helper = 2131361819;
			
			// aapt resource value: 0x7f0a00ed
			public const int visible = 2131362029;
			
			// aapt resource value: 0x7f0a0045
			public const int withText = 2131361861;
			
			// aapt resource value: 0x7f0a0037
			public const int wrap_content = 2131361847;
			
			// aapt resource value: 0x7f0a00c2
			public const int yearsInput = 2131361986;
			
			// aapt resource value: 0x7f0a00f1
			public const int action_apply = 2131362033;
			
			// aapt resource value: 0x7f0a00f2
			public const int allProductsView = 2131362034;
			
			// aapt resource value: 0x7f0a00f3
			public const int CsddMenuViewLoadingIndicator = 2131362035;
			
			// aapt resource value: 0x7f0a00f4
			public const int DateButton = 2131362036;
			
			// aapt resource value: 0x7f0a00f5
			public const int DevicesView_RecyclerView = 2131362037;
			
			// aapt resource value: 0x7f0a00f6
			public const int EditTextDays = 2131362038;
			
			// aapt resource value: 0x7f0a00f7
			public const int EditTextHours = 2131362039;
			
			// aapt resource value: 0x7f0a00f8
			public const int editTextLayoutEnterPasswordPassword = 2131362040;
			
			// aapt resource value: 0x7f0a00f9
			public const int EditTextMilliseconds = 2131362041;
			
			// aapt resource value: 0x7f0a00fa
			public const int EditTextMinutes = 2131362042;
			
			// aapt resource value: 0x7f0a00fb
			public const int EditTextSeconds = 2131362043;
			
			// aapt resource value: 0x7f0a00fc
			public const int EditTextYears = 2131362044;
			
			// aapt resource value: 0x7f0a00fd
			public const int enter_password_action_save = 2131362045;
			
			// aapt resource value: 0x7f0a00fe
			public const int eventButton = 2131362046;
			
			// aapt resource value: 0x7f0a00ff
			public const int Items = 2131362047;
			
			// aapt resource value: 0x7f0a0100
			public const int MoreView_MvxRecyclerView = 2131362048;
			
			// aapt resource value: 0x7f0a0101
			public const int myConfiguredProductsView = 2131362049;
			
			// aapt resource value: 0x7f0a0102
			public const int newPasswordTextInputLayout = 2131362050;
			
			// aapt resource value: 0x7f0a0103
			public const int productsView = 2131362051;
			
			// aapt resource value: 0x7f0a0104
			public const int RangeValue_EditText = 2131362052;
			
			// aapt resource value: 0x7f0a0105
			public const int recyclerView = 2131362053;
			
			// aapt resource value: 0x7f0a0106
			public const int RootView_TabLayout_Bottom = 2131362054;
			
			// aapt resource value: 0x7f0a0107
			public const int RootView_ViewPager = 2131362055;
			
			// aapt resource value: 0x7f0a0108
			public const int segmentedControl = 2131362056;
			
			// aapt resource value: 0x7f0a0109
			public const int TextInput = 2131362057;
			
			// aapt resource value: 0x7f0a010a
			public const int TimeButton = 2131362058;
			
			// aapt resource value: 0x7f0a010b
			public const int webview = 2131362059;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public class Integer
		{
			
			// aapt resource value: 0x7f0f0000
			public const int abc_config_activityDefaultDur = 2131689472;
			
			// aapt resource value: 0x7f0f0001
			public const int abc_config_activityShortDur = 2131689473;
			
			// aapt resource value: 0x7f0f0002
			public const int cancel_button_image_alpha = 2131689474;
			
			// aapt resource value: 0x7f0f0003
			public const int config_tooltipAnimTime = 2131689475;
			
			// aapt resource value: 0x7f0f0004
			public const int design_snackbar_text_max_lines = 2131689476;
			
			// aapt resource value: 0x7f0f0005
			public const int app_bar_elevation_anim_duration = 2131689477;
			
			// aapt resource value: 0x7f0f0006
			public const int bottom_sheet_slide_duration = 2131689478;
			
			// aapt resource value: 0x7f0f0007
			public const int design_tab_indicator_anim_duration_ms = 2131689479;
			
			// aapt resource value: 0x7f0f0008
			public const int hide_password_duration = 2131689480;
			
			// aapt resource value: 0x7f0f0009
			public const int mtrl_btn_anim_delay_ms = 2131689481;
			
			// aapt resource value: 0x7f0f000a
			public const int mtrl_btn_anim_duration_ms = 2131689482;
			
			// aapt resource value: 0x7f0f000b
			public const int mtrl_chip_anim_duration = 2131689483;
			
			// aapt resource value: 0x7f0f000c
			public const int mtrl_tab_indicator_anim_duration_ms = 2131689484;
			
			// aapt resource value: 0x7f0f000d
			public const int show_password_duration = 2131689485;
			
			// aapt resource value: 0x7f0f000e
			public const int status_bar_notification_info_maxnum = 2131689486;
			
			// aapt resource value: 0x7f0f000f
			public const int custom_match_parent = 2131689487;
			
			// aapt resource value: 0x7f0f0010
			public const int custom_wrap_content = 2131689488;
			
			// aapt resource value: 0x7f0f0011
			public const int devicesview_grid_count = 2131689489;
			
			// aapt resource value: 0x7f0f0012
			public const int DeviceTemplateFacadeColumns = 2131689490;
			
			// aapt resource value: 0x7f0f0013
			public const int my_configured_products_grid_column_count = 2131689491;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public class Interpolator
		{
			
			static Interpolator()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator()
			{
			}
			
			// aapt resource value: 0x7f070000
			public const int mtrl_fast_out_linear_in = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int mtrl_fast_out_slow_in = 2131165185;
			
			// aapt resource value: 0x7f070002
			public const int mtrl_linear = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int mtrl_linear_out_slow_in = 2131165187;
		}
		
		public class Layout
		{
			
			// aapt resource value: 0x7f040000
			public const int abc_action_bar_title_item = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int abc_action_bar_up_container = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int abc_action_menu_item_layout = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int abc_action_menu_layout = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int abc_action_mode_bar = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int abc_action_mode_close_item_material = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int abc_activity_chooser_view = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int abc_activity_chooser_view_list_item = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int abc_alert_dialog_button_bar_material = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int abc_alert_dialog_material = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int abc_alert_dialog_title_material = 2130968586;
			
			// aapt resource value: 0x7f04000b
			public const int abc_cascading_menu_item_layout = 2130968587;
			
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
			public const int abc_tooltip = 2130968603;
			
			// aapt resource value: 0x7f04001c
			public const int AbstractContactViewModelIconAndTitleViewItem = 2130968604;
			
			// aapt resource value: 0x7f04001d
			public const int AbstractContactViewModelImageViewItem = 2130968605;
			
			// aapt resource value: 0x7f04001e
			public const int AbstractCsddMenuView = 2130968606;
			
			// aapt resource value: 0x7f04001f
			public const int AbstractDeviceEditByView = 2130968607;
			
			// aapt resource value: 0x7f040020
			public const int AbstractWebViewView = 2130968608;
			
			// aapt resource value: 0x7f040021
			public const int AllProductsView = 2130968609;
			
			// aapt resource value: 0x7f040022
			public const int ConfiguredOrPairedDeviceViewItem = 2130968610;
			
			// aapt resource value: 0x7f040023
			public const int CsddMenuHeaderViewItem = 2130968611;
			
			// aapt resource value: 0x7f040024
			public const int CsddMenuTitleSubTitleViewItem = 2130968612;
			
			// aapt resource value: 0x7f040025
			public const int CsddMenuTitleValueViewItem = 2130968613;
			
			// aapt resource value: 0x7f040026
			public const int CsddMenuTitleViewItem = 2130968614;
			
			// aapt resource value: 0x7f040027
			public const int CsddMenuToggleViewItem = 2130968615;
			
			// aapt resource value: 0x7f040028
			public const int design_bottom_navigation_item = 2130968616;
			
			// aapt resource value: 0x7f040029
			public const int design_bottom_sheet_dialog = 2130968617;
			
			// aapt resource value: 0x7f04002a
			public const int design_layout_snackbar = 2130968618;
			
			// aapt resource value: 0x7f04002b
			public const int design_layout_snackbar_include = 2130968619;
			
			// aapt resource value: 0x7f04002c
			public const int design_layout_tab_icon = 2130968620;
			
			// aapt resource value: 0x7f04002d
			public const int design_layout_tab_text = 2130968621;
			
			// aapt resource value: 0x7f04002e
			public const int design_menu_item_action_area = 2130968622;
			
			// aapt resource value: 0x7f04002f
			public const int design_navigation_item = 2130968623;
			
			// aapt resource value: 0x7f040030
			public const int design_navigation_item_header = 2130968624;
			
			// aapt resource value: 0x7f040031
			public const int design_navigation_item_separator = 2130968625;
			
			// aapt resource value: 0x7f040032
			public const int design_navigation_item_subheader = 2130968626;
			
			// aapt resource value: 0x7f040033
			public const int design_navigation_menu = 2130968627;
			
			// aapt resource value: 0x7f040034
			public const int design_navigation_menu_item = 2130968628;
			
			// aapt resource value: 0x7f040035
			public const int design_text_input_password_icon = 2130968629;
			
			// aapt resource value: 0x7f040036
			public const int DevicesView = 2130968630;
			
			// aapt resource value: 0x7f040037
			public const int DeviceViewBcpEventViewItem = 2130968631;
			
			// aapt resource value: 0x7f040038
			public const int EditAddRangeValueAlertDialogContentView = 2130968632;
			
			// aapt resource value: 0x7f040039
			public const int EditDateTimeViewAlertDialogContentView = 2130968633;
			
			// aapt resource value: 0x7f04003a
			public const int EditHexValueViewAlertDialogContentView = 2130968634;
			
			// aapt resource value: 0x7f04003b
			public const int EditHexValueViewListItem = 2130968635;
			
			// aapt resource value: 0x7f04003c
			public const int EditTextInputAlertDialogContentView = 2130968636;
			
			// aapt resource value: 0x7f04003d
			public const int EditTimeSpanViewAlertDialogContentView = 2130968637;
			
			// aapt resource value: 0x7f04003e
			public const int EnterPasswordView = 2130968638;
			
			// aapt resource value: 0x7f04003f
			public const int FilterView = 2130968639;
			
			// aapt resource value: 0x7f040040
			public const int FilterViewModelFilterViewItem = 2130968640;
			
			// aapt resource value: 0x7f040041
			public const int HeaderDividerViewItem = 2130968641;
			
			// aapt resource value: 0x7f040042
			public const int LoadFromView = 2130968642;
			
			// aapt resource value: 0x7f040043
			public const int LoadFromViewViewItem = 2130968643;
			
			// aapt resource value: 0x7f040044
			public const int ManagePasswordsView = 2130968644;
			
			// aapt resource value: 0x7f040045
			public const int ManagePasswordsViewModelHintViewItem = 2130968645;
			
			// aapt resource value: 0x7f040046
			public const int ManagePasswordsViewModelTitleWithDividerViewItem = 2130968646;
			
			// aapt resource value: 0x7f040047
			public const int MoreView = 2130968647;
			
			// aapt resource value: 0x7f040048
			public const int MoreViewModelCopyrightViewItem = 2130968648;
			
			// aapt resource value: 0x7f040049
			public const int MoreViewModelViewItem = 2130968649;
			
			// aapt resource value: 0x7f04004a
			public const int mtrl_layout_snackbar = 2130968650;
			
			// aapt resource value: 0x7f04004b
			public const int mtrl_layout_snackbar_include = 2130968651;
			
			// aapt resource value: 0x7f04004c
			public const int MyConfiguredProductsView = 2130968652;
			
			// aapt resource value: 0x7f04004d
			public const int notification_action = 2130968653;
			
			// aapt resource value: 0x7f04004e
			public const int notification_action_tombstone = 2130968654;
			
			// aapt resource value: 0x7f04004f
			public const int notification_media_action = 2130968655;
			
			// aapt resource value: 0x7f040050
			public const int notification_media_cancel_action = 2130968656;
			
			// aapt resource value: 0x7f040051
			public const int notification_template_big_media = 2130968657;
			
			// aapt resource value: 0x7f040052
			public const int notification_template_big_media_custom = 2130968658;
			
			// aapt resource value: 0x7f040053
			public const int notification_template_big_media_narrow = 2130968659;
			
			// aapt resource value: 0x7f040054
			public const int notification_template_big_media_narrow_custom = 2130968660;
			
			// aapt resource value: 0x7f040055
			public const int notification_template_custom_big = 2130968661;
			
			// aapt resource value: 0x7f040056
			public const int notification_template_icon_group = 2130968662;
			
			// aapt resource value: 0x7f040057
			public const int notification_template_lines_media = 2130968663;
			
			// aapt resource value: 0x7f040058
			public const int notification_template_media = 2130968664;
			
			// aapt resource value: 0x7f040059
			public const int notification_template_media_custom = 2130968665;
			
			// aapt resource value: 0x7f04005a
			public const int notification_template_part_chronometer = 2130968666;
			
			// aapt resource value: 0x7f04005b
			public const int notification_template_part_time = 2130968667;
			
			// aapt resource value: 0x7f04005c
			public const int ProductsRootView = 2130968668;
			
			// aapt resource value: 0x7f04005d
			public const int ProductsViewModelAllProductsProductViewItem = 2130968669;
			
			// aapt resource value: 0x7f04005e
			public const int ProductsViewModelAllProductsViewItem = 2130968670;
			
			// aapt resource value: 0x7f04005f
			public const int ProductTypesView = 2130968671;
			
			// aapt resource value: 0x7f040060
			public const int ProductTypesViewModelRecyclerHeaderViewItem = 2130968672;
			
			// aapt resource value: 0x7f040061
			public const int ProductTypesViewModelRecyclerViewItem = 2130968673;
			
			// aapt resource value: 0x7f040062
			public const int RootView = 2130968674;
			
			// aapt resource value: 0x7f040063
			public const int select_dialog_item_material = 2130968675;
			
			// aapt resource value: 0x7f040064
			public const int select_dialog_multichoice_material = 2130968676;
			
			// aapt resource value: 0x7f040065
			public const int select_dialog_singlechoice_material = 2130968677;
			
			// aapt resource value: 0x7f040066
			public const int SetPasswordView = 2130968678;
			
			// aapt resource value: 0x7f040067
			public const int ShopView = 2130968679;
			
			// aapt resource value: 0x7f040068
			public const int SpecificationView = 2130968680;
			
			// aapt resource value: 0x7f040069
			public const int SplashScreenView = 2130968681;
			
			// aapt resource value: 0x7f04006a
			public const int support_simple_spinner_dropdown_item = 2130968682;
			
			// aapt resource value: 0x7f04006b
			public const int TextInputAlertServiceDialogContentView = 2130968683;
			
			// aapt resource value: 0x7f04006c
			public const int AbstractContactViewModelIconAndTitleViewItemTableViewCell = 2130968684;
			
			// aapt resource value: 0x7f04006d
			public const int AbstractContactViewModelImageViewItemTableViewCell = 2130968685;
			
			// aapt resource value: 0x7f04006e
			public const int AllProductsViewModelAllProductsViewItemTableViewCell = 2130968686;
			
			// aapt resource value: 0x7f04006f
			public const int CsddMenuViewModelTitleSubTitleViewItemTableViewCell = 2130968687;
			
			// aapt resource value: 0x7f040070
			public const int CsddMenuViewModelTitleValueViewItemTableViewCell = 2130968688;
			
			// aapt resource value: 0x7f040071
			public const int CsddMenuViewModelTitleViewItemTableViewCell = 2130968689;
			
			// aapt resource value: 0x7f040072
			public const int CsddMenuViewModelToggleViewItemTableViewCell = 2130968690;
			
			// aapt resource value: 0x7f040073
			public const int DeviceViewBcpEventViewItemTableViewCell = 2130968691;
			
			// aapt resource value: 0x7f040074
			public const int EditAddRangeValueView = 2130968692;
			
			// aapt resource value: 0x7f040075
			public const int EditTextInputAlertView = 2130968693;
			
			// aapt resource value: 0x7f040076
			public const int EditView = 2130968694;
			
			// aapt resource value: 0x7f040077
			public const int ManagePasswordsViewModelDividerViewItemTableViewCell = 2130968695;
			
			// aapt resource value: 0x7f040078
			public const int ManagePasswordsViewModelHintViewItemTableViewCell = 2130968696;
			
			// aapt resource value: 0x7f040079
			public const int ManagePasswordsViewModelTitleWithDividerViewItemTableViewCell = 2130968697;
			
			// aapt resource value: 0x7f04007a
			public const int MoreViewModelCopyrightViewItemTableViewCell = 2130968698;
			
			// aapt resource value: 0x7f04007b
			public const int MoreViewModelTableViewCell = 2130968699;
			
			// aapt resource value: 0x7f04007c
			public const int MyConfiguredProductsViewModelMyConfiguredProductsViewItemTableViewCell = 2130968700;
			
			// aapt resource value: 0x7f04007d
			public const int SplashScreen = 2130968701;
			
			// aapt resource value: 0x7f04007e
			public const int TextInputLayout = 2130968702;
			
			// aapt resource value: 0x7f04007f
			public const int view_edit_datetime = 2130968703;
			
			// aapt resource value: 0x7f040080
			public const int view_edit_hex = 2130968704;
			
			// aapt resource value: 0x7f040081
			public const int view_edit_span = 2130968705;
			
			// aapt resource value: 0x7f040082
			public const int ViewItemHeaderView = 2130968706;
			
			// aapt resource value: 0x7f040083
			public const int ViewItemItemView = 2130968707;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public class Menu
		{
			
			// aapt resource value: 0x7f100000
			public const int configuredproductview_toolbar_menu = 2131755008;
			
			// aapt resource value: 0x7f100001
			public const int confirm_toolbar_menu = 2131755009;
			
			// aapt resource value: 0x7f100002
			public const int menu_enter_password = 2131755010;
			
			// aapt resource value: 0x7f100003
			public const int MenuNavigation = 2131755011;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public class Mipmap
		{
			
			// aapt resource value: 0x7f030000
			public const int ic_launcher = 2130903040;
			
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap()
			{
			}
		}
	}
}
#pragma warning restore 1591
