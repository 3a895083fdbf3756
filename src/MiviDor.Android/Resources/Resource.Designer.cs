#pragma warning disable 1591

namespace job.Droid {
	
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
		}
		
		public class Animation {
			
			// aapt resource value: 0x7f04000b
			public const int animation2 = 2130968587;
			
			// aapt resource value: 0x7f04000c
			public const int animation3 = 2130968588;
			
			// aapt resource value: 0x7f04000d
			public const int animation5 = 2130968589;
			
			// aapt resource value: 0x7f040000
			public const int card_flip_left_in = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int card_flip_left_out = 2130968577;
			
			// aapt resource value: 0x7f04000e
			public const int DelayAnimation = 2130968590;
			
			// aapt resource value: 0x7f04000f
			public const int enter_fadein = 2130968591;
			
			// aapt resource value: 0x7f040010
			public const int enter_slide_left_noalpha = 2130968592;
			
			// aapt resource value: 0x7f040011
			public const int exit_fadein = 2130968593;
			
			// aapt resource value: 0x7f040012
			public const int exit_slide_left_noalpha = 2130968594;
			
			// aapt resource value: 0x7f040002
			public const int push_left_in = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int push_out_left = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int push_right_in = 2130968580;
			
			// aapt resource value: 0x7f040005
			public const int push_right_out = 2130968581;
			
			// aapt resource value: 0x7f040006
			public const int slid_in_right = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int slide_in_left = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int slide_out_left = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int slide_out_right = 2130968585;
			
			// aapt resource value: 0x7f040013
			public const int SlideInHorzontal = 2130968595;
			
			// aapt resource value: 0x7f040014
			public const int SlideInHorzontalReverse = 2130968596;
			
			// aapt resource value: 0x7f040015
			public const int SlideOutHorizontal = 2130968597;
			
			// aapt resource value: 0x7f04000a
			public const int stay_animation = 2130968586;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public class Array {
			
			// aapt resource value: 0x7f0c0001
			public const int list_of_hints = 2131492865;
			
			// aapt resource value: 0x7f0c0000
			public const int sm_searchterm_hints = 2131492864;
			
			static Array() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array() {
			}
		}
		
		public class Attribute {
			
			// aapt resource value: 0x7f010014
			public const int adSize = 2130771988;
			
			// aapt resource value: 0x7f010015
			public const int adSizes = 2130771989;
			
			// aapt resource value: 0x7f010016
			public const int adUnitId = 2130771990;
			
			// aapt resource value: 0x7f010010
			public const int ambientEnabled = 2130771984;
			
			// aapt resource value: 0x7f010001
			public const int cameraBearing = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int cameraTargetLat = 2130771970;
			
			// aapt resource value: 0x7f010003
			public const int cameraTargetLng = 2130771971;
			
			// aapt resource value: 0x7f010004
			public const int cameraTilt = 2130771972;
			
			// aapt resource value: 0x7f010005
			public const int cameraZoom = 2130771973;
			
			// aapt resource value: 0x7f010013
			public const int circleCrop = 2130771987;
			
			// aapt resource value: 0x7f010012
			public const int imageAspectRatio = 2130771986;
			
			// aapt resource value: 0x7f010011
			public const int imageAspectRatioAdjust = 2130771985;
			
			// aapt resource value: 0x7f010006
			public const int liteMode = 2130771974;
			
			// aapt resource value: 0x7f010000
			public const int mapType = 2130771968;
			
			// aapt resource value: 0x7f010007
			public const int uiCompass = 2130771975;
			
			// aapt resource value: 0x7f01000f
			public const int uiMapToolbar = 2130771983;
			
			// aapt resource value: 0x7f010008
			public const int uiRotateGestures = 2130771976;
			
			// aapt resource value: 0x7f010009
			public const int uiScrollGestures = 2130771977;
			
			// aapt resource value: 0x7f01000a
			public const int uiTiltGestures = 2130771978;
			
			// aapt resource value: 0x7f01000b
			public const int uiZoomControls = 2130771979;
			
			// aapt resource value: 0x7f01000c
			public const int uiZoomGestures = 2130771980;
			
			// aapt resource value: 0x7f01000d
			public const int useViewLifecycle = 2130771981;
			
			// aapt resource value: 0x7f01000e
			public const int zOrderOnTop = 2130771982;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Boolean {
			
			// aapt resource value: 0x7f0a0003
			public const int customFont = 2131361795;
			
			// aapt resource value: 0x7f0a0004
			public const int isTablet = 2131361796;
			
			// aapt resource value: 0x7f0a0005
			public const int isTest = 2131361797;
			
			// aapt resource value: 0x7f0a0000
			public const int is_Debug = 2131361792;
			
			// aapt resource value: 0x7f0a0001
			public const int is_tablet = 2131361793;
			
			// aapt resource value: 0x7f0a0006
			public const int jobs_splitlayout = 2131361798;
			
			// aapt resource value: 0x7f0a0007
			public const int multipane = 2131361799;
			
			// aapt resource value: 0x7f0a0002
			public const int split_layout = 2131361794;
			
			static Boolean() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean() {
			}
		}
		
		public class Color {
			
			// aapt resource value: 0x7f070022
			public const int actionbar_background = 2131165218;
			
			// aapt resource value: 0x7f070024
			public const int actionbar_border = 2131165220;
			
			// aapt resource value: 0x7f070025
			public const int actionbar_button_normal = 2131165221;
			
			// aapt resource value: 0x7f070026
			public const int actionbar_button_pressed = 2131165222;
			
			// aapt resource value: 0x7f070027
			public const int actionbar_overflow_separatorcolor = 2131165223;
			
			// aapt resource value: 0x7f070021
			public const int actionbar_slider = 2131165217;
			
			// aapt resource value: 0x7f070023
			public const int actionbar_textcolor = 2131165219;
			
			// aapt resource value: 0x7f07000e
			public const int app_black = 2131165198;
			
			// aapt resource value: 0x7f07000d
			public const int app_clear = 2131165197;
			
			// aapt resource value: 0x7f07000f
			public const int app_darkgray = 2131165199;
			
			// aapt resource value: 0x7f070010
			public const int app_darkgray_semi_trans = 2131165200;
			
			// aapt resource value: 0x7f07000b
			public const int app_default_background = 2131165195;
			
			// aapt resource value: 0x7f07000a
			public const int app_default_text = 2131165194;
			
			// aapt resource value: 0x7f070011
			public const int app_semi_transparent = 2131165201;
			
			// aapt resource value: 0x7f07002f
			public const int app_transparent = 2131165231;
			
			// aapt resource value: 0x7f07000c
			public const int app_white = 2131165196;
			
			// aapt resource value: 0x7f070009
			public const int common_action_bar_splitter = 2131165193;
			
			// aapt resource value: 0x7f070000
			public const int common_signin_btn_dark_text_default = 2131165184;
			
			// aapt resource value: 0x7f070002
			public const int common_signin_btn_dark_text_disabled = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int common_signin_btn_dark_text_focused = 2131165187;
			
			// aapt resource value: 0x7f070001
			public const int common_signin_btn_dark_text_pressed = 2131165185;
			
			// aapt resource value: 0x7f070008
			public const int common_signin_btn_default_background = 2131165192;
			
			// aapt resource value: 0x7f070004
			public const int common_signin_btn_light_text_default = 2131165188;
			
			// aapt resource value: 0x7f070006
			public const int common_signin_btn_light_text_disabled = 2131165190;
			
			// aapt resource value: 0x7f070007
			public const int common_signin_btn_light_text_focused = 2131165191;
			
			// aapt resource value: 0x7f070005
			public const int common_signin_btn_light_text_pressed = 2131165189;
			
			// aapt resource value: 0x7f070030
			public const int common_signin_btn_text_dark = 2131165232;
			
			// aapt resource value: 0x7f070031
			public const int common_signin_btn_text_light = 2131165233;
			
			// aapt resource value: 0x7f07001f
			public const int favorites_box_background = 2131165215;
			
			// aapt resource value: 0x7f07002e
			public const int ixrovex_aqua = 2131165230;
			
			// aapt resource value: 0x7f070032
			public const int job_background_titlebar = 2131165234;
			
			// aapt resource value: 0x7f07002c
			public const int jobs_background_clear_red = 2131165228;
			
			// aapt resource value: 0x7f07002d
			public const int jobs_background_white_red = 2131165229;
			
			// aapt resource value: 0x7f070033
			public const int lightBlue = 2131165235;
			
			// aapt resource value: 0x7f070028
			public const int map_circle = 2131165224;
			
			// aapt resource value: 0x7f070019
			public const int mividor_anthracite = 2131165209;
			
			// aapt resource value: 0x7f07001d
			public const int mividor_aqua = 2131165213;
			
			// aapt resource value: 0x7f07001e
			public const int mividor_aqua_semi_trans = 2131165214;
			
			// aapt resource value: 0x7f070018
			public const int mividor_dark_blue = 2131165208;
			
			// aapt resource value: 0x7f070013
			public const int mividor_green = 2131165203;
			
			// aapt resource value: 0x7f070014
			public const int mividor_green_semi_trans = 2131165204;
			
			// aapt resource value: 0x7f070015
			public const int mividor_grey = 2131165205;
			
			// aapt resource value: 0x7f070016
			public const int mividor_light_blue = 2131165206;
			
			// aapt resource value: 0x7f070017
			public const int mividor_light_blue_shaded = 2131165207;
			
			// aapt resource value: 0x7f07001a
			public const int mividor_pebble = 2131165210;
			
			// aapt resource value: 0x7f07001b
			public const int mividor_rock = 2131165211;
			
			// aapt resource value: 0x7f07001c
			public const int mividor_rubin = 2131165212;
			
			// aapt resource value: 0x7f070020
			public const int mividor_text_new = 2131165216;
			
			// aapt resource value: 0x7f070012
			public const int notification_box_background = 2131165202;
			
			// aapt resource value: 0x7f070029
			public const int searchbar_background = 2131165225;
			
			// aapt resource value: 0x7f07002a
			public const int searchbar_button_background = 2131165226;
			
			// aapt resource value: 0x7f07002b
			public const int searchbar_button_selected_background = 2131165227;
			
			// aapt resource value: 0x7f070034
			public const int white = 2131165236;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public class Dimension {
			
			// aapt resource value: 0x7f0b0039
			public const int about_back_button = 2131427385;
			
			// aapt resource value: 0x7f0b0038
			public const int about_back_button_selector = 2131427384;
			
			// aapt resource value: 0x7f0b0064
			public const int about_button_margin_left = 2131427428;
			
			// aapt resource value: 0x7f0b0035
			public const int about_padding = 2131427381;
			
			// aapt resource value: 0x7f0b0037
			public const int about_text_p_space = 2131427383;
			
			// aapt resource value: 0x7f0b0036
			public const int about_text_space = 2131427382;
			
			// aapt resource value: 0x7f0b0069
			public const int actionbar_fav_icon_padding_left_right = 2131427433;
			
			// aapt resource value: 0x7f0b0002
			public const int actionbar_icon_size = 2131427330;
			
			// aapt resource value: 0x7f0b0014
			public const int back_button_border_left = 2131427348;
			
			// aapt resource value: 0x7f0b0015
			public const int back_img_border_left = 2131427349;
			
			// aapt resource value: 0x7f0b0012
			public const int background_border = 2131427346;
			
			// aapt resource value: 0x7f0b0005
			public const int border_big = 2131427333;
			
			// aapt resource value: 0x7f0b0004
			public const int border_small = 2131427332;
			
			// aapt resource value: 0x7f0b0003
			public const int border_tiny = 2131427331;
			
			// aapt resource value: 0x7f0b0040
			public const int content_padding = 2131427392;
			
			// aapt resource value: 0x7f0b0041
			public const int content_padding_left_right = 2131427393;
			
			// aapt resource value: 0x7f0b0042
			public const int content_padding_left_right_fav_view = 2131427394;
			
			// aapt resource value: 0x7f0b005e
			public const int department_super_child_container_left_margin = 2131427422;
			
			// aapt resource value: 0x7f0b005b
			public const int department_super_height = 2131427419;
			
			// aapt resource value: 0x7f0b005c
			public const int department_super_title_margin_left = 2131427420;
			
			// aapt resource value: 0x7f0b005d
			public const int department_super_title_text_size = 2131427421;
			
			// aapt resource value: 0x7f0b0063
			public const int expand_map_text_size = 2131427427;
			
			// aapt resource value: 0x7f0b0062
			public const int fav_icon_list_margin_right = 2131427426;
			
			// aapt resource value: 0x7f0b0061
			public const int fav_margin_right = 2131427425;
			
			// aapt resource value: 0x7f0b0013
			public const int favbox_border_right = 2131427347;
			
			// aapt resource value: 0x7f0b0059
			public const int favorites_content_margin_bottom = 2131427417;
			
			// aapt resource value: 0x7f0b0057
			public const int favorites_content_text_size = 2131427415;
			
			// aapt resource value: 0x7f0b0058
			public const int favorites_header_margin_bottom = 2131427416;
			
			// aapt resource value: 0x7f0b005a
			public const int favorites_icon_size = 2131427418;
			
			// aapt resource value: 0x7f0b0030
			public const int floating_button_diameter = 2131427376;
			
			// aapt resource value: 0x7f0b0032
			public const int floating_button_margin = 2131427378;
			
			// aapt resource value: 0x7f0b0031
			public const int floating_button_padding = 2131427377;
			
			// aapt resource value: 0x7f0b0034
			public const int floating_button_popup_margin_bottom = 2131427380;
			
			// aapt resource value: 0x7f0b0033
			public const int floating_button_popup_margin_right = 2131427379;
			
			// aapt resource value: 0x7f0b0045
			public const int header_padding_left_right = 2131427397;
			
			// aapt resource value: 0x7f0b0046
			public const int header_padding_top_bottom = 2131427398;
			
			// aapt resource value: 0x7f0b0066
			public const int header_view_height = 2131427430;
			
			// aapt resource value: 0x7f0b0016
			public const int headerbar_height = 2131427350;
			
			// aapt resource value: 0x7f0b0000
			public const int icon_size = 2131427328;
			
			// aapt resource value: 0x7f0b0001
			public const int icon_size_plus = 2131427329;
			
			// aapt resource value: 0x7f0b003a
			public const int imprint_border = 2131427386;
			
			// aapt resource value: 0x7f0b003f
			public const int imprint_first_title_text_size = 2131427391;
			
			// aapt resource value: 0x7f0b003c
			public const int imprint_subtitle_size = 2131427388;
			
			// aapt resource value: 0x7f0b003d
			public const int imprint_text_size = 2131427389;
			
			// aapt resource value: 0x7f0b003e
			public const int imprint_text_spacing = 2131427390;
			
			// aapt resource value: 0x7f0b003b
			public const int imprint_title_size = 2131427387;
			
			// aapt resource value: 0x7f0b002c
			public const int jd_bottom_spacer_height = 2131427372;
			
			// aapt resource value: 0x7f0b002d
			public const int jd_bullet_point_margin = 2131427373;
			
			// aapt resource value: 0x7f0b002f
			public const int jd_contact_line_spacing = 2131427375;
			
			// aapt resource value: 0x7f0b002e
			public const int jd_contact_text_size = 2131427374;
			
			// aapt resource value: 0x7f0b0029
			public const int jd_detail_line_spacing = 2131427369;
			
			// aapt resource value: 0x7f0b002b
			public const int jd_detail_par_bottom_margin = 2131427371;
			
			// aapt resource value: 0x7f0b002a
			public const int jd_detail_par_top_margin = 2131427370;
			
			// aapt resource value: 0x7f0b0028
			public const int jd_detail_text_size = 2131427368;
			
			// aapt resource value: 0x7f0b0027
			public const int jd_place_text_size = 2131427367;
			
			// aapt resource value: 0x7f0b0020
			public const int jd_title_margin_left = 2131427360;
			
			// aapt resource value: 0x7f0b0022
			public const int jd_title_margin_left_pin = 2131427362;
			
			// aapt resource value: 0x7f0b0021
			public const int jd_title_margin_right = 2131427361;
			
			// aapt resource value: 0x7f0b0023
			public const int jd_title_margin_top = 2131427363;
			
			// aapt resource value: 0x7f0b0025
			public const int jd_title_separator_margin_bottom = 2131427365;
			
			// aapt resource value: 0x7f0b0024
			public const int jd_title_separator_margin_top = 2131427364;
			
			// aapt resource value: 0x7f0b0026
			public const int jd_title_text_size = 2131427366;
			
			// aapt resource value: 0x7f0b001f
			public const int jl_header_margin_left = 2131427359;
			
			// aapt resource value: 0x7f0b001e
			public const int jl_place_line_spacing = 2131427358;
			
			// aapt resource value: 0x7f0b001d
			public const int jl_place_text_size = 2131427357;
			
			// aapt resource value: 0x7f0b0019
			public const int jl_row_horizontal_padding = 2131427353;
			
			// aapt resource value: 0x7f0b001a
			public const int jl_row_vertical_padding = 2131427354;
			
			// aapt resource value: 0x7f0b001c
			public const int jl_title_line_spacing = 2131427356;
			
			// aapt resource value: 0x7f0b001b
			public const int jl_title_text_size = 2131427355;
			
			// aapt resource value: 0x7f0b0067
			public const int job_detail_read_width = 2131427431;
			
			// aapt resource value: 0x7f0b000e
			public const int notification_explanation_text_size = 2131427342;
			
			// aapt resource value: 0x7f0b000d
			public const int notification_new_jobs_text_size = 2131427341;
			
			// aapt resource value: 0x7f0b000c
			public const int notification_search_button_text_size = 2131427340;
			
			// aapt resource value: 0x7f0b0018
			public const int r_status_text_spacing = 2131427352;
			
			// aapt resource value: 0x7f0b0017
			public const int r_status_width = 2131427351;
			
			// aapt resource value: 0x7f0b004f
			public const int scrollview_content_block_header_margin_bottom = 2131427407;
			
			// aapt resource value: 0x7f0b0051
			public const int scrollview_content_block_header_margin_medium = 2131427409;
			
			// aapt resource value: 0x7f0b0050
			public const int scrollview_content_block_header_margin_small = 2131427408;
			
			// aapt resource value: 0x7f0b004e
			public const int scrollview_content_block_header_text_size = 2131427406;
			
			// aapt resource value: 0x7f0b0049
			public const int scrollview_content_block_padding_bottom = 2131427401;
			
			// aapt resource value: 0x7f0b004a
			public const int scrollview_content_block_padding_left_right = 2131427402;
			
			// aapt resource value: 0x7f0b0048
			public const int scrollview_content_block_padding_top = 2131427400;
			
			// aapt resource value: 0x7f0b0047
			public const int scrollview_content_padding = 2131427399;
			
			// aapt resource value: 0x7f0b0044
			public const int scrollview_content_padding_bottom = 2131427396;
			
			// aapt resource value: 0x7f0b0043
			public const int scrollview_content_padding_top = 2131427395;
			
			// aapt resource value: 0x7f0b004d
			public const int scrollview_padding_left_about = 2131427405;
			
			// aapt resource value: 0x7f0b004c
			public const int scrollview_padding_left_notification = 2131427404;
			
			// aapt resource value: 0x7f0b004b
			public const int scrollview_padding_right_notification = 2131427403;
			
			// aapt resource value: 0x7f0b0055
			public const int search_button_height = 2131427413;
			
			// aapt resource value: 0x7f0b0056
			public const int search_button_text_size = 2131427414;
			
			// aapt resource value: 0x7f0b0068
			public const int search_mask_bottom_layout_height = 2131427432;
			
			// aapt resource value: 0x7f0b0065
			public const int search_mask_logo_margin_left = 2131427429;
			
			// aapt resource value: 0x7f0b005f
			public const int search_view_margin_top = 2131427423;
			
			// aapt resource value: 0x7f0b0060
			public const int search_view_padding_bottom = 2131427424;
			
			// aapt resource value: 0x7f0b0054
			public const int searchresult_height = 2131427412;
			
			// aapt resource value: 0x7f0b0053
			public const int searchresult_padding_bottom = 2131427411;
			
			// aapt resource value: 0x7f0b0052
			public const int searchresult_padding_top = 2131427410;
			
			// aapt resource value: 0x7f0b000a
			public const int sm_button_size = 2131427338;
			
			// aapt resource value: 0x7f0b000b
			public const int sm_button_text_size = 2131427339;
			
			// aapt resource value: 0x7f0b0007
			public const int sm_header_fav_height = 2131427335;
			
			// aapt resource value: 0x7f0b0006
			public const int sm_header_height = 2131427334;
			
			// aapt resource value: 0x7f0b0008
			public const int sm_header_text_size = 2131427336;
			
			// aapt resource value: 0x7f0b0011
			public const int sm_intro_subtitle_height = 2131427345;
			
			// aapt resource value: 0x7f0b0010
			public const int sm_jobs_button_width = 2131427344;
			
			// aapt resource value: 0x7f0b0009
			public const int sm_margin_header = 2131427337;
			
			// aapt resource value: 0x7f0b000f
			public const int sm_search_button_width = 2131427343;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int a02_locate = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int a02_search = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int a03_alle = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int a03_anlagenbau = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int a03_backoffice = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int a03_check_off = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int a03_check_on = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int a03_check_super = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int a04_pushnotifications_off = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int a04_pushnotifications_on = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int a04_toggle_border = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int a04_toggle_slider = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int ab_background = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int actionbar_background = 2130837517;
			
			// aapt resource value: 0x7f02009c
			public const int administration = 2130837660;
			
			// aapt resource value: 0x7f02000e
			public const int asphalt = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int background_placeholder = 2130837519;
			
			// aapt resource value: 0x7f02009d
			public const int backoffice = 2130837661;
			
			// aapt resource value: 0x7f020010
			public const int baseline_warning_24px = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int bg_red = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int button_background_border = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int button_background_location = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int button_rounded = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int button_rounded_clicked = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int button_rounded_fav = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int button_search_mask = 2130837527;
			
			// aapt resource value: 0x7f02009e
			public const int careconception = 2130837662;
			
			// aapt resource value: 0x7f02009f
			public const int career = 2130837663;
			
			// aapt resource value: 0x7f020018
			public const int checkbox_background = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int checkbox_background_notification = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int checkbox_off_dark = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int checkbox_on_dark = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int checkbox_super_background = 2130837532;
			
			// aapt resource value: 0x7f0200a0
			public const int CheckboxHalveSelectedOverview = 2130837664;
			
			// aapt resource value: 0x7f0200a1
			public const int CheckboxNeutralOverview = 2130837665;
			
			// aapt resource value: 0x7f0200a2
			public const int CheckboxSelectedOverview = 2130837666;
			
			// aapt resource value: 0x7f0200a3
			public const int collapse = 2130837667;
			
			// aapt resource value: 0x7f0200a4
			public const int collapse_icon = 2130837668;
			
			// aapt resource value: 0x7f02001d
			public const int common_full_open_on_phone = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int common_ic_googleplayservices = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int common_signin_btn_icon_dark = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int common_signin_btn_icon_disabled_dark = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int common_signin_btn_icon_disabled_focus_dark = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int common_signin_btn_icon_disabled_focus_light = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int common_signin_btn_icon_disabled_light = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int common_signin_btn_icon_focus_dark = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int common_signin_btn_icon_focus_light = 2130837541;
			
			// aapt resource value: 0x7f020026
			public const int common_signin_btn_icon_light = 2130837542;
			
			// aapt resource value: 0x7f020027
			public const int common_signin_btn_icon_normal_dark = 2130837543;
			
			// aapt resource value: 0x7f020028
			public const int common_signin_btn_icon_normal_light = 2130837544;
			
			// aapt resource value: 0x7f020029
			public const int common_signin_btn_icon_pressed_dark = 2130837545;
			
			// aapt resource value: 0x7f02002a
			public const int common_signin_btn_icon_pressed_light = 2130837546;
			
			// aapt resource value: 0x7f02002b
			public const int common_signin_btn_text_dark = 2130837547;
			
			// aapt resource value: 0x7f02002c
			public const int common_signin_btn_text_disabled_dark = 2130837548;
			
			// aapt resource value: 0x7f02002d
			public const int common_signin_btn_text_disabled_focus_dark = 2130837549;
			
			// aapt resource value: 0x7f02002e
			public const int common_signin_btn_text_disabled_focus_light = 2130837550;
			
			// aapt resource value: 0x7f02002f
			public const int common_signin_btn_text_disabled_light = 2130837551;
			
			// aapt resource value: 0x7f020030
			public const int common_signin_btn_text_focus_dark = 2130837552;
			
			// aapt resource value: 0x7f020031
			public const int common_signin_btn_text_focus_light = 2130837553;
			
			// aapt resource value: 0x7f020032
			public const int common_signin_btn_text_light = 2130837554;
			
			// aapt resource value: 0x7f020033
			public const int common_signin_btn_text_normal_dark = 2130837555;
			
			// aapt resource value: 0x7f020034
			public const int common_signin_btn_text_normal_light = 2130837556;
			
			// aapt resource value: 0x7f020035
			public const int common_signin_btn_text_pressed_dark = 2130837557;
			
			// aapt resource value: 0x7f020036
			public const int common_signin_btn_text_pressed_light = 2130837558;
			
			// aapt resource value: 0x7f0200a5
			public const int content_top_buttonsearchx = 2130837669;
			
			// aapt resource value: 0x7f0200a6
			public const int department = 2130837670;
			
			// aapt resource value: 0x7f0200a7
			public const int details_icon_addressbook = 2130837671;
			
			// aapt resource value: 0x7f0200a8
			public const int details_icon_download = 2130837672;
			
			// aapt resource value: 0x7f0200a9
			public const int details_icon_mail = 2130837673;
			
			// aapt resource value: 0x7f0200aa
			public const int details_icon_map = 2130837674;
			
			// aapt resource value: 0x7f0200ab
			public const int details_icon_online = 2130837675;
			
			// aapt resource value: 0x7f0200ac
			public const int details_icon_phone = 2130837676;
			
			// aapt resource value: 0x7f0200ad
			public const int details_icon_share = 2130837677;
			
			// aapt resource value: 0x7f0200ae
			public const int dual = 2130837678;
			
			// aapt resource value: 0x7f020037
			public const int edit_text_background = 2130837559;
			
			// aapt resource value: 0x7f0200af
			public const int engineering = 2130837679;
			
			// aapt resource value: 0x7f0200b0
			public const int expand = 2130837680;
			
			// aapt resource value: 0x7f0200b1
			public const int expand_icon = 2130837681;
			
			// aapt resource value: 0x7f020038
			public const int fav_background_rounded = 2130837560;
			
			// aapt resource value: 0x7f0200b2
			public const int firststage = 2130837682;
			
			// aapt resource value: 0x7f020039
			public const int floating_action_button = 2130837561;
			
			// aapt resource value: 0x7f0200b3
			public const int graduate = 2130837683;
			
			// aapt resource value: 0x7f02003a
			public const int ic_action_accept = 2130837562;
			
			// aapt resource value: 0x7f02003b
			public const int ic_action_cancel = 2130837563;
			
			// aapt resource value: 0x7f02003c
			public const int ic_action_info = 2130837564;
			
			// aapt resource value: 0x7f02003d
			public const int ic_action_location_found = 2130837565;
			
			// aapt resource value: 0x7f02003e
			public const int ic_action_location_found_white = 2130837566;
			
			// aapt resource value: 0x7f02003f
			public const int ic_action_search = 2130837567;
			
			// aapt resource value: 0x7f020040
			public const int ic_action_search_white = 2130837568;
			
			// aapt resource value: 0x7f020041
			public const int ic_actionbutton_aktiv = 2130837569;
			
			// aapt resource value: 0x7f020042
			public const int ic_actionbutton_passiv = 2130837570;
			
			// aapt resource value: 0x7f020043
			public const int ic_add = 2130837571;
			
			// aapt resource value: 0x7f020044
			public const int ic_arrow_back_white = 2130837572;
			
			// aapt resource value: 0x7f020045
			public const int ic_arrow_right = 2130837573;
			
			// aapt resource value: 0x7f020046
			public const int ic_cat_antrieb = 2130837574;
			
			// aapt resource value: 0x7f020047
			public const int ic_cat_backoffice = 2130837575;
			
			// aapt resource value: 0x7f020048
			public const int ic_cat_elektro = 2130837576;
			
			// aapt resource value: 0x7f020049
			public const int ic_cat_entwicklung = 2130837577;
			
			// aapt resource value: 0x7f02004a
			public const int ic_cat_fahrwerk = 2130837578;
			
			// aapt resource value: 0x7f02004b
			public const int ic_cat_fahrzeug_gesamt = 2130837579;
			
			// aapt resource value: 0x7f02004c
			public const int ic_cat_karosserie = 2130837580;
			
			// aapt resource value: 0x7f02004d
			public const int ic_cat_personal = 2130837581;
			
			// aapt resource value: 0x7f02004e
			public const int ic_cat_produktion = 2130837582;
			
			// aapt resource value: 0x7f02004f
			public const int ic_cat_vertrieb = 2130837583;
			
			// aapt resource value: 0x7f020050
			public const int ic_cat_weitere = 2130837584;
			
			// aapt resource value: 0x7f020051
			public const int ic_catsmall_anlagenbau = 2130837585;
			
			// aapt resource value: 0x7f020052
			public const int ic_catsmall_aviation = 2130837586;
			
			// aapt resource value: 0x7f020053
			public const int ic_catsmall_backoffice = 2130837587;
			
			// aapt resource value: 0x7f020054
			public const int ic_catsmall_elektrotechnik = 2130837588;
			
			// aapt resource value: 0x7f020055
			public const int ic_catsmall_fahrzeugtechnik = 2130837589;
			
			// aapt resource value: 0x7f020056
			public const int ic_catsmall_informationstechnik = 2130837590;
			
			// aapt resource value: 0x7f020057
			public const int ic_catsmall_marine = 2130837591;
			
			// aapt resource value: 0x7f020058
			public const int ic_catsmall_maschinenbau = 2130837592;
			
			// aapt resource value: 0x7f020059
			public const int ic_catsmall_personal = 2130837593;
			
			// aapt resource value: 0x7f02005a
			public const int ic_catsmall_vertrieb = 2130837594;
			
			// aapt resource value: 0x7f02005b
			public const int ic_catsmall_weitere = 2130837595;
			
			// aapt resource value: 0x7f02005c
			public const int ic_delete_grey = 2130837596;
			
			// aapt resource value: 0x7f02005d
			public const int ic_delete_white = 2130837597;
			
			// aapt resource value: 0x7f02005e
			public const int ic_detailview = 2130837598;
			
			// aapt resource value: 0x7f02005f
			public const int ic_expand_more = 2130837599;
			
			// aapt resource value: 0x7f020060
			public const int ic_fav_aktiv = 2130837600;
			
			// aapt resource value: 0x7f020061
			public const int ic_fav_fail = 2130837601;
			
			// aapt resource value: 0x7f020062
			public const int ic_fav_passiv = 2130837602;
			
			// aapt resource value: 0x7f020063
			public const int ic_ixrovex_list = 2130837603;
			
			// aapt resource value: 0x7f020064
			public const int ic_file_download_grey600_24dp = 2130837604;
			
			// aapt resource value: 0x7f020065
			public const int ic_file_download_grey600_36dp = 2130837605;
			
			// aapt resource value: 0x7f020066
			public const int ic_launcher = 2130837606;
			
			// aapt resource value: 0x7f020067
			public const int ic_listview = 2130837607;
			
			// aapt resource value: 0x7f020068
			public const int ic_Locator = 2130837608;
			
			// aapt resource value: 0x7f020069
			public const int ic_logo = 2130837609;
			
			// aapt resource value: 0x7f02006a
			public const int ic_logo_imprint = 2130837610;
			
			// aapt resource value: 0x7f02006b
			public const int ic_minimize = 2130837611;
			
			// aapt resource value: 0x7f02006c
			public const int ic_my_location = 2130837612;
			
			// aapt resource value: 0x7f02006d
			public const int ic_notification_active = 2130837613;
			
			// aapt resource value: 0x7f02006e
			public const int ic_notification_inactive = 2130837614;
			
			// aapt resource value: 0x7f02006f
			public const int ic_notifications = 2130837615;
			
			// aapt resource value: 0x7f020070
			public const int ic_results = 2130837616;
			
			// aapt resource value: 0x7f020071
			public const int ic_serverfehler = 2130837617;
			
			// aapt resource value: 0x7f020072
			public const int ic_skillsmall_absolvent = 2130837618;
			
			// aapt resource value: 0x7f020073
			public const int ic_skillsmall_berufserfahren = 2130837619;
			
			// aapt resource value: 0x7f020074
			public const int ic_skillsmall_schueler = 2130837620;
			
			// aapt resource value: 0x7f020075
			public const int ic_skillsmall_student = 2130837621;
			
			// aapt resource value: 0x7f0200b4
			public const int ic_zum_notification = 2130837684;
			
			// aapt resource value: 0x7f0200b5
			public const int ico_heartfull_blank_44 = 2130837685;
			
			// aapt resource value: 0x7f0200b6
			public const int ico_heartfull_grey_44 = 2130837686;
			
			// aapt resource value: 0x7f0200b7
			public const int icon_list_addcontact = 2130837687;
			
			// aapt resource value: 0x7f0200b8
			public const int icon_list_call = 2130837688;
			
			// aapt resource value: 0x7f0200b9
			public const int icon_list_download = 2130837689;
			
			// aapt resource value: 0x7f0200ba
			public const int icon_list_map = 2130837690;
			
			// aapt resource value: 0x7f0200bb
			public const int icon_list_msg = 2130837691;
			
			// aapt resource value: 0x7f0200bc
			public const int icon_list_openinbrowser = 2130837692;
			
			// aapt resource value: 0x7f0200bd
			public const int icon_list_share = 2130837693;
			
			// aapt resource value: 0x7f020076
			public const int indeterminate_check_box = 2130837622;
			
			// aapt resource value: 0x7f0200be
			public const int infosheet_star_marked = 2130837694;
			
			// aapt resource value: 0x7f0200bf
			public const int infosheet_star_normal = 2130837695;
			
			// aapt resource value: 0x7f020077
			public const int jb_contact_apply = 2130837623;
			
			// aapt resource value: 0x7f020078
			public const int jb_contact_mail = 2130837624;
			
			// aapt resource value: 0x7f020079
			public const int jb_contact_person = 2130837625;
			
			// aapt resource value: 0x7f02007a
			public const int jb_contact_phone = 2130837626;
			
			// aapt resource value: 0x7f02007b
			public const int jb_contact_share = 2130837627;
			
			// aapt resource value: 0x7f02007c
			public const int jb_contact_showlocation = 2130837628;
			
			// aapt resource value: 0x7f02007d
			public const int jb_error = 2130837629;
			
			// aapt resource value: 0x7f02007e
			public const int jb_parameterbar = 2130837630;
			
			// aapt resource value: 0x7f02007f
			public const int jb_popup_favorite = 2130837631;
			
			// aapt resource value: 0x7f020080
			public const int jb_popup_favorite_left = 2130837632;
			
			// aapt resource value: 0x7f020081
			public const int jb_popup_parameterbar = 2130837633;
			
			// aapt resource value: 0x7f020082
			public const int jb_popup_view = 2130837634;
			
			// aapt resource value: 0x7f020083
			public const int jb_showlocation_red = 2130837635;
			
			// aapt resource value: 0x7f020084
			public const int jb_spinner_focused = 2130837636;
			
			// aapt resource value: 0x7f020085
			public const int jb_spinner_normal = 2130837637;
			
			// aapt resource value: 0x7f020086
			public const int jobs_list_background = 2130837638;
			
			// aapt resource value: 0x7f020087
			public const int jobs_list_header_background = 2130837639;
			
			// aapt resource value: 0x7f0200c0
			public const int jobs_sidebar_row_active = 2130837696;
			
			// aapt resource value: 0x7f0200c1
			public const int jobs_sidebar_row_selector = 2130837697;
			
			// aapt resource value: 0x7f0200c2
			public const int junior = 2130837698;
			
			// aapt resource value: 0x7f0200c3
			public const int media = 2130837699;
			
			// aapt resource value: 0x7f020088
			public const int mividor_background = 2130837640;
			
			// aapt resource value: 0x7f0200c4
			public const int mividor_other = 2130837700;
			
			// aapt resource value: 0x7f0200c5
			public const int mividor_sales = 2130837701;
			
			// aapt resource value: 0x7f0200c6
			public const int noti_inapp = 2130837702;
			
			// aapt resource value: 0x7f0200c7
			public const int notification = 2130837703;
			
			// aapt resource value: 0x7f0200c8
			public const int othercategory = 2130837704;
			
			// aapt resource value: 0x7f0200c9
			public const int personal = 2130837705;
			
			// aapt resource value: 0x7f020089
			public const int pm_back = 2130837641;
			
			// aapt resource value: 0x7f02008a
			public const int pm_check = 2130837642;
			
			// aapt resource value: 0x7f02008b
			public const int pm_delete = 2130837643;
			
			// aapt resource value: 0x7f02008c
			public const int pm_error = 2130837644;
			
			// aapt resource value: 0x7f02008d
			public const int pm_forward = 2130837645;
			
			// aapt resource value: 0x7f02008e
			public const int pm_info = 2130837646;
			
			// aapt resource value: 0x7f02008f
			public const int pm_results = 2130837647;
			
			// aapt resource value: 0x7f020090
			public const int pm_settings = 2130837648;
			
			// aapt resource value: 0x7f020091
			public const int pm_textfield_focused = 2130837649;
			
			// aapt resource value: 0x7f020092
			public const int pm_textfield_normal = 2130837650;
			
			// aapt resource value: 0x7f0200ca
			public const int procurement = 2130837706;
			
			// aapt resource value: 0x7f0200cb
			public const int professional = 2130837707;
			
			// aapt resource value: 0x7f0200cc
			public const int retail = 2130837708;
			
			// aapt resource value: 0x7f0200cd
			public const int sales = 2130837709;
			
			// aapt resource value: 0x7f0200ce
			public const int scientific = 2130837710;
			
			// aapt resource value: 0x7f0200cf
			public const int security = 2130837711;
			
			// aapt resource value: 0x7f020093
			public const int selector_back_button = 2130837651;
			
			// aapt resource value: 0x7f020094
			public const int selector_delete_button = 2130837652;
			
			// aapt resource value: 0x7f020095
			public const int selector_fav_background = 2130837653;
			
			// aapt resource value: 0x7f020096
			public const int selector_info_button = 2130837654;
			
			// aapt resource value: 0x7f020097
			public const int selector_location_button = 2130837655;
			
			// aapt resource value: 0x7f020098
			public const int selector_result_button = 2130837656;
			
			// aapt resource value: 0x7f020099
			public const int selector_search_button = 2130837657;
			
			// aapt resource value: 0x7f0200d0
			public const int senior = 2130837712;
			
			// aapt resource value: 0x7f02009a
			public const int spinner_background = 2130837658;
			
			// aapt resource value: 0x7f02009b
			public const int splash_drawable = 2130837659;
			
			// aapt resource value: 0x7f0200d1
			public const int technic = 2130837713;
			
			// aapt resource value: 0x7f0200d2
			public const int timer_border = 2130837714;
			
			// aapt resource value: 0x7f0200d3
			public const int zentevel_careconception = 2130837715;
			
			// aapt resource value: 0x7f0200d4
			public const int zentevel_other = 2130837716;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f0d00af
			public const int AddContactItem = 2131558575;
			
			// aapt resource value: 0x7f0d00b0
			public const int ApplyOnlineItem = 2131558576;
			
			// aapt resource value: 0x7f0d00b4
			public const int CallContactItem = 2131558580;
			
			// aapt resource value: 0x7f0d00b8
			public const int ContactTitleView = 2131558584;
			
			// aapt resource value: 0x7f0d00b9
			public const int ContentLayout = 2131558585;
			
			// aapt resource value: 0x7f0d00c7
			public const int FavoritesButton = 2131558599;
			
			// aapt resource value: 0x7f0d00cf
			public const int HeaderLayout = 2131558607;
			
			// aapt resource value: 0x7f0d00e6
			public const int JobsButtonLayout = 2131558630;
			
			// aapt resource value: 0x7f0d00eb
			public const int MailContactItem = 2131558635;
			
			// aapt resource value: 0x7f0d00f0
			public const int MapsContactItem = 2131558640;
			
			// aapt resource value: 0x7f0d00f2
			public const int MyMapView = 2131558642;
			
			// aapt resource value: 0x7f0d00fc
			public const int PDFItem = 2131558652;
			
			// aapt resource value: 0x7f0d00fd
			public const int PlaceView = 2131558653;
			
			// aapt resource value: 0x7f0d0100
			public const int ProgressAndNumJobsText = 2131558656;
			
			// aapt resource value: 0x7f0d0101
			public const int ProgressBar1 = 2131558657;
			
			// aapt resource value: 0x7f0d0109
			public const int SearchMaskInfoButton = 2131558665;
			
			// aapt resource value: 0x7f0d010a
			public const int SearchMaskPager = 2131558666;
			
			// aapt resource value: 0x7f0d0110
			public const int ShareImage = 2131558672;
			
			// aapt resource value: 0x7f0d0111
			public const int ShowMapsButton = 2131558673;
			
			// aapt resource value: 0x7f0d0112
			public const int StatusIcon = 2131558674;
			
			// aapt resource value: 0x7f0d0118
			public const int TextLayout = 2131558680;
			
			// aapt resource value: 0x7f0d011b
			public const int TitleLabel = 2131558683;
			
			// aapt resource value: 0x7f0d011d
			public const int TitleView = 2131558685;
			
			// aapt resource value: 0x7f0d0065
			public const int aboutButton = 2131558501;
			
			// aapt resource value: 0x7f0d0064
			public const int aboutButtonHolder = 2131558500;
			
			// aapt resource value: 0x7f0d00a9
			public const int aboutDeviceIdentifierTextView = 2131558569;
			
			// aapt resource value: 0x7f0d00aa
			public const int aboutPushIdentifierTextView = 2131558570;
			
			// aapt resource value: 0x7f0d00ab
			public const int aboutVersionTextView = 2131558571;
			
			// aapt resource value: 0x7f0d00ae
			public const int activateNotificationsTextView = 2131558574;
			
			// aapt resource value: 0x7f0d00ad
			public const int activateNotifications_button = 2131558573;
			
			// aapt resource value: 0x7f0d00ac
			public const int activatedTextView = 2131558572;
			
			// aapt resource value: 0x7f0d0029
			public const int addJobContactButton = 2131558441;
			
			// aapt resource value: 0x7f0d0005
			public const int adjust_height = 2131558405;
			
			// aapt resource value: 0x7f0d0006
			public const int adjust_width = 2131558406;
			
			// aapt resource value: 0x7f0d002d
			public const int applyOnlineButton = 2131558445;
			
			// aapt resource value: 0x7f0d0009
			public const int backImageView = 2131558409;
			
			// aapt resource value: 0x7f0d0008
			public const int backView = 2131558408;
			
			// aapt resource value: 0x7f0d00b1
			public const int back_button_popup = 2131558577;
			
			// aapt resource value: 0x7f0d004b
			public const int backgroundView = 2131558475;
			
			// aapt resource value: 0x7f0d0050
			public const int barTitle = 2131558480;
			
			// aapt resource value: 0x7f0d0022
			public const int borderBottom = 2131558434;
			
			// aapt resource value: 0x7f0d0047
			public const int borderBottomList = 2131558471;
			
			// aapt resource value: 0x7f0d0062
			public const int borderBottomStatus = 2131558498;
			
			// aapt resource value: 0x7f0d0021
			public const int borderTop = 2131558433;
			
			// aapt resource value: 0x7f0d00a3
			public const int bottomTextView = 2131558563;
			
			// aapt resource value: 0x7f0d00b2
			public const int btnBack = 2131558578;
			
			// aapt resource value: 0x7f0d004f
			public const int btn_back = 2131558479;
			
			// aapt resource value: 0x7f0d0041
			public const int btn_change_profile_detail = 2131558465;
			
			// aapt resource value: 0x7f0d0045
			public const int btn_change_profile_list = 2131558469;
			
			// aapt resource value: 0x7f0d005e
			public const int btn_change_profile_no_jobs = 2131558494;
			
			// aapt resource value: 0x7f0d0023
			public const int button = 2131558435;
			
			// aapt resource value: 0x7f0d0074
			public const int buttonContainer = 2131558516;
			
			// aapt resource value: 0x7f0d0076
			public const int buttonContainerDepartment = 2131558518;
			
			// aapt resource value: 0x7f0d0068
			public const int buttonContainerRight = 2131558504;
			
			// aapt resource value: 0x7f0d003c
			public const int buttonsView = 2131558460;
			
			// aapt resource value: 0x7f0d00b3
			public const int buttons_container = 2131558579;
			
			// aapt resource value: 0x7f0d002c
			public const int callContactButton = 2131558444;
			
			// aapt resource value: 0x7f0d0090
			public const int cancelSearch = 2131558544;
			
			// aapt resource value: 0x7f0d0024
			public const int checkBox1 = 2131558436;
			
			// aapt resource value: 0x7f0d007b
			public const int clearButton = 2131558523;
			
			// aapt resource value: 0x7f0d00a6
			public const int clearButtonSearchPhrase = 2131558566;
			
			// aapt resource value: 0x7f0d008f
			public const int clearSearchSettings = 2131558543;
			
			// aapt resource value: 0x7f0d00b5
			public const int closeLayout = 2131558581;
			
			// aapt resource value: 0x7f0d00b6
			public const int contact_icon = 2131558582;
			
			// aapt resource value: 0x7f0d00b7
			public const int contact_title = 2131558583;
			
			// aapt resource value: 0x7f0d0028
			public const int contactsTitleView = 2131558440;
			
			// aapt resource value: 0x7f0d006b
			public const int content = 2131558507;
			
			// aapt resource value: 0x7f0d00a0
			public const int contentLayout = 2131558560;
			
			// aapt resource value: 0x7f0d0093
			public const int customFavBox = 2131558547;
			
			// aapt resource value: 0x7f0d00ba
			public const int delete_button_clear = 2131558586;
			
			// aapt resource value: 0x7f0d00bd
			public const int departmentButton = 2131558589;
			
			// aapt resource value: 0x7f0d00be
			public const int departmentButtonImage = 2131558590;
			
			// aapt resource value: 0x7f0d00bf
			public const int departmentButtonLabel = 2131558591;
			
			// aapt resource value: 0x7f0d00c0
			public const int departmentCheckbox = 2131558592;
			
			// aapt resource value: 0x7f0d0099
			public const int departmentTitleView = 2131558553;
			
			// aapt resource value: 0x7f0d00bb
			public const int department_container = 2131558587;
			
			// aapt resource value: 0x7f0d00bc
			public const int department_subviews_container = 2131558588;
			
			// aapt resource value: 0x7f0d0092
			public const int deprecationIcon = 2131558546;
			
			// aapt resource value: 0x7f0d00c1
			public const int divider = 2131558593;
			
			// aapt resource value: 0x7f0d0075
			public const int dividerSuper = 2131558517;
			
			// aapt resource value: 0x7f0d0089
			public const int dividerView = 2131558537;
			
			// aapt resource value: 0x7f0d00c2
			public const int divider_notifications = 2131558594;
			
			// aapt resource value: 0x7f0d002e
			public const int downloadPDF = 2131558446;
			
			// aapt resource value: 0x7f0d007f
			public const int expandMapButton = 2131558527;
			
			// aapt resource value: 0x7f0d007e
			public const int expandMapView = 2131558526;
			
			// aapt resource value: 0x7f0d0025
			public const int explanationText = 2131558437;
			
			// aapt resource value: 0x7f0d009c
			public const int explanationTextDepartment = 2131558556;
			
			// aapt resource value: 0x7f0d0087
			public const int explanationViewHolder = 2131558535;
			
			// aapt resource value: 0x7f0d00c3
			public const int favButton = 2131558595;
			
			// aapt resource value: 0x7f0d00c4
			public const int favFrameLayout = 2131558596;
			
			// aapt resource value: 0x7f0d00c5
			public const int favIconLayout = 2131558597;
			
			// aapt resource value: 0x7f0d0095
			public const int favTitleView = 2131558549;
			
			// aapt resource value: 0x7f0d003e
			public const int fav_button = 2131558462;
			
			// aapt resource value: 0x7f0d00c6
			public const int favorite_add_popup = 2131558598;
			
			// aapt resource value: 0x7f0d0096
			public const int favoritesButton = 2131558550;
			
			// aapt resource value: 0x7f0d00c8
			public const int findMoreTV = 2131558600;
			
			// aapt resource value: 0x7f0d00c9
			public const int footer_favorites_tv = 2131558601;
			
			// aapt resource value: 0x7f0d00ca
			public const int footer_search_tv = 2131558602;
			
			// aapt resource value: 0x7f0d00cb
			public const int fragmentContainer = 2131558603;
			
			// aapt resource value: 0x7f0d00cc
			public const int header_search_maxdistance_textview = 2131558604;
			
			// aapt resource value: 0x7f0d00cd
			public const int header_search_overview_layout = 2131558605;
			
			// aapt resource value: 0x7f0d00ce
			public const int header_search_save_notification_textview = 2131558606;
			
			// aapt resource value: 0x7f0d00d0
			public const int icon = 2131558608;
			
			// aapt resource value: 0x7f0d00d1
			public const int idJobsDetailFavoritesButton = 2131558609;
			
			// aapt resource value: 0x7f0d00d2
			public const int idJobsDetailFavoritesNoOfJobs = 2131558610;
			
			// aapt resource value: 0x7f0d00d3
			public const int idJobsDetailFavoritesViewPopup = 2131558611;
			
			// aapt resource value: 0x7f0d00d4
			public const int idJobsDetailNavBack = 2131558612;
			
			// aapt resource value: 0x7f0d00d5
			public const int idJobsDetailNavTitle = 2131558613;
			
			// aapt resource value: 0x7f0d00d6
			public const int imageButtonMapExpand = 2131558614;
			
			// aapt resource value: 0x7f0d00d7
			public const int imageViewIndicatorNotifications = 2131558615;
			
			// aapt resource value: 0x7f0d0011
			public const int ixrovexLogo = 2131558417;
			
			// aapt resource value: 0x7f0d0058
			public const int fragmentHolder = 2131558488;
			
			// aapt resource value: 0x7f0d005c
			public const int headerDivider = 2131558492;
			
			// aapt resource value: 0x7f0d0026
			public const int headerHolder = 2131558438;
			
			// aapt resource value: 0x7f0d009e
			public const int headerLayout = 2131558558;
			
			// aapt resource value: 0x7f0d0048
			public const int headerLinearLayout = 2131558472;
			
			// aapt resource value: 0x7f0d004e
			public const int header_background = 2131558478;
			
			// aapt resource value: 0x7f0d0000
			public const int hybrid = 2131558400;
			
			// aapt resource value: 0x7f0d004d
			public const int iconFavorite = 2131558477;
			
			// aapt resource value: 0x7f0d0036
			public const int iconLocation = 2131558454;
			
			// aapt resource value: 0x7f0d001f
			public const int iconView = 2131558431;
			
			// aapt resource value: 0x7f0d0027
			public const int imageView1 = 2131558439;
			
			// aapt resource value: 0x7f0d0051
			public const int imageViewFavorites = 2131558481;
			
			// aapt resource value: 0x7f0d008c
			public const int imageViewIndicator = 2131558540;
			
			// aapt resource value: 0x7f0d003b
			public const int jobDescriptionView = 2131558459;
			
			// aapt resource value: 0x7f0d00e2
			public const int jobListAdapter_readIndicatorView = 2131558626;
			
			// aapt resource value: 0x7f0d00e3
			public const int jobListItemLinearLayout = 2131558627;
			
			// aapt resource value: 0x7f0d004a
			public const int jobStatusOverviewButton = 2131558474;
			
			// aapt resource value: 0x7f0d0049
			public const int jobStatusOverviewText = 2131558473;
			
			// aapt resource value: 0x7f0d00d8
			public const int job_location_textview = 2131558616;
			
			// aapt resource value: 0x7f0d00d9
			public const int job_title_textview = 2131558617;
			
			// aapt resource value: 0x7f0d00da
			public const int joblist_detailfragment_container = 2131558618;
			
			// aapt resource value: 0x7f0d00db
			public const int joblist_detailstatus_myborder = 2131558619;
			
			// aapt resource value: 0x7f0d00dc
			public const int joblist_findmore_list = 2131558620;
			
			// aapt resource value: 0x7f0d00dd
			public const int joblist_loading_detail = 2131558621;
			
			// aapt resource value: 0x7f0d00de
			public const int joblist_loading_list = 2131558622;
			
			// aapt resource value: 0x7f0d00df
			public const int joblist_myborder = 2131558623;
			
			// aapt resource value: 0x7f0d00e0
			public const int joblist_no_jobs = 2131558624;
			
			// aapt resource value: 0x7f0d00e1
			public const int joblist_online_detail = 2131558625;
			
			// aapt resource value: 0x7f0d0066
			public const int jobsButtonLayout = 2131558502;
			
			// aapt resource value: 0x7f0d00e4
			public const int jobs_favorite_imageButton = 2131558628;
			
			// aapt resource value: 0x7f0d00e5
			public const int jobs_listfooter = 2131558629;
			
			// aapt resource value: 0x7f0d0054
			public const int jobs_status = 2131558484;
			
			// aapt resource value: 0x7f0d0053
			public const int jobs_view_jobs_parent = 2131558483;
			
			// aapt resource value: 0x7f0d00e7
			public const int jobslist = 2131558631;
			
			// aapt resource value: 0x7f0d00e8
			public const int jobslist_pager = 2131558632;
			
			// aapt resource value: 0x7f0d009b
			public const int layout_stub = 2131558555;
			
			// aapt resource value: 0x7f0d0091
			public const int listView1 = 2131558545;
			
			// aapt resource value: 0x7f0d00e9
			public const int list_wrapper = 2131558633;
			
			// aapt resource value: 0x7f0d0060
			public const int loadingProgress = 2131558496;
			
			// aapt resource value: 0x7f0d00ea
			public const int locationSearchIconText = 2131558634;
			
			// aapt resource value: 0x7f0d002f
			public const int logoView = 2131558447;
			
			// aapt resource value: 0x7f0d00ec
			public const int main_searchfragment_root = 2131558636;
			
			// aapt resource value: 0x7f0d00ed
			public const int mainscroll = 2131558637;
			
			// aapt resource value: 0x7f0d0083
			public const int map = 2131558531;
			
			// aapt resource value: 0x7f0d0038
			public const int mapButton = 2131558456;
			
			// aapt resource value: 0x7f0d002a
			public const int mapContactButton = 2131558442;
			
			// aapt resource value: 0x7f0d0082
			public const int mapContainer = 2131558530;
			
			// aapt resource value: 0x7f0d0081
			public const int mapHolder = 2131558529;
			
			// aapt resource value: 0x7f0d00f1
			public const int mapSearchButton = 2131558641;
			
			// aapt resource value: 0x7f0d0098
			public const int mapTitleView = 2131558552;
			
			// aapt resource value: 0x7f0d00ee
			public const int map_container = 2131558638;
			
			// aapt resource value: 0x7f0d00ef
			public const int map_holder = 2131558639;
			
			// aapt resource value: 0x7f0d002b
			public const int messageContactButton = 2131558443;
			
			// aapt resource value: 0x7f0d008a
			public const int newJobsFound = 2131558538;
			
			// aapt resource value: 0x7f0d00f3
			public const int newJobsFoundLayout = 2131558643;
			
			// aapt resource value: 0x7f0d008d
			public const int newJobsTextView = 2131558541;
			
			// aapt resource value: 0x7f0d00f4
			public const int newSearchText = 2131558644;
			
			// aapt resource value: 0x7f0d00f5
			public const int noFavoritesTV = 2131558645;
			
			// aapt resource value: 0x7f0d0001
			public const int none = 2131558401;
			
			// aapt resource value: 0x7f0d0002
			public const int normal = 2131558402;
			
			// aapt resource value: 0x7f0d00f6
			public const int notificationActivatedCheckBox = 2131558646;
			
			// aapt resource value: 0x7f0d0085
			public const int notificationCheckBox = 2131558533;
			
			// aapt resource value: 0x7f0d0088
			public const int notificationExplanationTextView = 2131558536;
			
			// aapt resource value: 0x7f0d0071
			public const int notificationRemovalLinearLayout = 2131558513;
			
			// aapt resource value: 0x7f0d0086
			public const int notificationStateTextView = 2131558534;
			
			// aapt resource value: 0x7f0d00f9
			public const int notificationTextView = 2131558649;
			
			// aapt resource value: 0x7f0d00f7
			public const int notificationsActivatedTextView = 2131558647;
			
			// aapt resource value: 0x7f0d008e
			public const int notificationsActivitedTextView = 2131558542;
			
			// aapt resource value: 0x7f0d0072
			public const int notificationsRemovalTextView = 2131558514;
			
			// aapt resource value: 0x7f0d00f8
			public const int notificationsTextHolder = 2131558648;
			
			// aapt resource value: 0x7f0d008b
			public const int notifications_text_holder = 2131558539;
			
			// aapt resource value: 0x7f0d00fa
			public const int numberFavsText = 2131558650;
			
			// aapt resource value: 0x7f0d0094
			public const int numberFavsTextView = 2131558548;
			
			// aapt resource value: 0x7f0d0052
			public const int numberFavsTextViewActionBar = 2131558482;
			
			// aapt resource value: 0x7f0d00fb
			public const int othersDivider = 2131558651;
			
			// aapt resource value: 0x7f0d0032
			public const int outerLayout = 2131558450;
			
			// aapt resource value: 0x7f0d0078
			public const int pager = 2131558520;
			
			// aapt resource value: 0x7f0d0037
			public const int place = 2131558455;
			
			// aapt resource value: 0x7f0d007a
			public const int placeAutoComplete = 2131558522;
			
			// aapt resource value: 0x7f0d005b
			public const int popup_back_button = 2131558491;
			
			// aapt resource value: 0x7f0d005a
			public const int popup_favorites_button = 2131558490;
			
			// aapt resource value: 0x7f0d0059
			public const int popup_favorites_view = 2131558489;
			
			// aapt resource value: 0x7f0d006f
			public const int popup_jobs_overload_landscape = 2131558511;
			
			// aapt resource value: 0x7f0d006e
			public const int popup_jobs_overload_portrait = 2131558510;
			
			// aapt resource value: 0x7f0d0070
			public const int popup_landscape = 2131558512;
			
			// aapt resource value: 0x7f0d00fe
			public const int popup_landscape_joboverload = 2131558654;
			
			// aapt resource value: 0x7f0d006d
			public const int popup_portrait = 2131558509;
			
			// aapt resource value: 0x7f0d00ff
			public const int popup_portrait_joboverload = 2131558655;
			
			// aapt resource value: 0x7f0d006a
			public const int progressbar = 2131558506;
			
			// aapt resource value: 0x7f0d004c
			public const int readView = 2131558476;
			
			// aapt resource value: 0x7f0d0007
			public const int relativeLayoutHeader = 2131558407;
			
			// aapt resource value: 0x7f0d0063
			public const int rellay = 2131558499;
			
			// aapt resource value: 0x7f0d0055
			public const int result_list_container = 2131558485;
			
			// aapt resource value: 0x7f0d0102
			public const int resultsListContainer = 2131558658;
			
			// aapt resource value: 0x7f0d0103
			public const int resultsListView = 2131558659;
			
			// aapt resource value: 0x7f0d0104
			public const int resultsPager = 2131558660;
			
			// aapt resource value: 0x7f0d0057
			public const int results_detail = 2131558487;
			
			// aapt resource value: 0x7f0d0056
			public const int results_list = 2131558486;
			
			// aapt resource value: 0x7f0d007c
			public const int rightLayout = 2131558524;
			
			// aapt resource value: 0x7f0d009d
			public const int rootView = 2131558557;
			
			// aapt resource value: 0x7f0d0105
			public const int sampleTextView = 2131558661;
			
			// aapt resource value: 0x7f0d0106
			public const int sampleTextViewDepartments = 2131558662;
			
			// aapt resource value: 0x7f0d0003
			public const int satellite = 2131558403;
			
			// aapt resource value: 0x7f0d0033
			public const int scrollView = 2131558451;
			
			// aapt resource value: 0x7f0d000b
			public const int scrollView1 = 2131558411;
			
			// aapt resource value: 0x7f0d007d
			public const int searchButton = 2131558525;
			
			// aapt resource value: 0x7f0d00a7
			public const int searchButtonSearchPhrase = 2131558567;
			
			// aapt resource value: 0x7f0d0107
			public const int searchContainer = 2131558663;
			
			// aapt resource value: 0x7f0d0108
			public const int searchDepartmentSuperCheckBox = 2131558664;
			
			// aapt resource value: 0x7f0d006c
			public const int searchMaskPager = 2131558508;
			
			// aapt resource value: 0x7f0d00a5
			public const int searchPhrase = 2131558565;
			
			// aapt resource value: 0x7f0d010b
			public const int searchPhraseButton = 2131558667;
			
			// aapt resource value: 0x7f0d010c
			public const int searchPhraseButtonClear = 2131558668;
			
			// aapt resource value: 0x7f0d010d
			public const int searchPhraseTextView = 2131558669;
			
			// aapt resource value: 0x7f0d0073
			public const int searchResultsTextView = 2131558515;
			
			// aapt resource value: 0x7f0d00a8
			public const int searchTermExamples = 2131558568;
			
			// aapt resource value: 0x7f0d009a
			public const int searchTermTitleView = 2131558554;
			
			// aapt resource value: 0x7f0d00a4
			public const int searchTermView = 2131558564;
			
			// aapt resource value: 0x7f0d0079
			public const int searchView = 2131558521;
			
			// aapt resource value: 0x7f0d010e
			public const int searchViewContainer = 2131558670;
			
			// aapt resource value: 0x7f0d010f
			public const int searchviewText = 2131558671;
			
			// aapt resource value: 0x7f0d003a
			public const int separatorView = 2131558458;
			
			// aapt resource value: 0x7f0d0039
			public const int shareButton = 2131558457;
			
			// aapt resource value: 0x7f0d0034
			public const int sheet = 2131558452;
			
			// aapt resource value: 0x7f0d0097
			public const int skillLevelTitleView = 2131558551;
			
			// aapt resource value: 0x7f0d003d
			public const int spacer = 2131558461;
			
			// aapt resource value: 0x7f0d0061
			public const int statusErrorDetail = 2131558497;
			
			// aapt resource value: 0x7f0d0040
			public const int statusFindMoreDetail = 2131558464;
			
			// aapt resource value: 0x7f0d0043
			public const int statusFindMoreList = 2131558467;
			
			// aapt resource value: 0x7f0d0069
			public const int statusIcon = 2131558505;
			
			// aapt resource value: 0x7f0d005f
			public const int statusLoadingDetail = 2131558495;
			
			// aapt resource value: 0x7f0d0046
			public const int statusLoadingList = 2131558470;
			
			// aapt resource value: 0x7f0d003f
			public const int statusNoFavorites = 2131558463;
			
			// aapt resource value: 0x7f0d005d
			public const int statusNoJobs = 2131558493;
			
			// aapt resource value: 0x7f0d0113
			public const int statusNoJobsTitle = 2131558675;
			
			// aapt resource value: 0x7f0d0114
			public const int statusNoResult = 2131558676;
			
			// aapt resource value: 0x7f0d0042
			public const int statusTextContainer = 2131558466;
			
			// aapt resource value: 0x7f0d0067
			public const int statusTextView = 2131558503;
			
			// aapt resource value: 0x7f0d000c
			public const int subtitleView1 = 2131558412;
			
			// aapt resource value: 0x7f0d000e
			public const int subtitleView2 = 2131558414;
			
			// aapt resource value: 0x7f0d0015
			public const int subtitleView3 = 2131558421;
			
			// aapt resource value: 0x7f0d0017
			public const int subtitleView4 = 2131558423;
			
			// aapt resource value: 0x7f0d0010
			public const int subtitleView5 = 2131558416;
			
			// aapt resource value: 0x7f0d001d
			public const int symbolBulletPoint = 2131558429;
			
			// aapt resource value: 0x7f0d0077
			public const int tableButtonContainer = 2131558519;
			
			// aapt resource value: 0x7f0d0030
			public const int tableLayout1 = 2131558448;
			
			// aapt resource value: 0x7f0d0031
			public const int tableRow1 = 2131558449;
			
			// aapt resource value: 0x7f0d0004
			public const int terrain = 2131558404;
			
			// aapt resource value: 0x7f0d0115
			public const int testPushButton = 2131558677;
			
			// aapt resource value: 0x7f0d0116
			public const int testtextview = 2131558678;
			
			// aapt resource value: 0x7f0d001e
			public const int textBulletPoint = 2131558430;
			
			// aapt resource value: 0x7f0d0044
			public const int textFindMore = 2131558468;
			
			// aapt resource value: 0x7f0d0117
			public const int textInputClearButton = 2131558679;
			
			// aapt resource value: 0x7f0d000d
			public const int textView1 = 2131558413;
			
			// aapt resource value: 0x7f0d000f
			public const int textView2 = 2131558415;
			
			// aapt resource value: 0x7f0d0012
			public const int textView21 = 2131558418;
			
			// aapt resource value: 0x7f0d0013
			public const int textView211 = 2131558419;
			
			// aapt resource value: 0x7f0d0014
			public const int textView212 = 2131558420;
			
			// aapt resource value: 0x7f0d0016
			public const int textView3 = 2131558422;
			
			// aapt resource value: 0x7f0d0018
			public const int textView4 = 2131558424;
			
			// aapt resource value: 0x7f0d0119
			public const int textViewDepartmentSelectText = 2131558681;
			
			// aapt resource value: 0x7f0d001a
			public const int textViewDeviceId = 2131558426;
			
			// aapt resource value: 0x7f0d0080
			public const int textViewMapExpand = 2131558528;
			
			// aapt resource value: 0x7f0d001b
			public const int textViewPushId = 2131558427;
			
			// aapt resource value: 0x7f0d011a
			public const int textViewSearchPhraseText = 2131558682;
			
			// aapt resource value: 0x7f0d0019
			public const int textViewVersionCode = 2131558425;
			
			// aapt resource value: 0x7f0d0035
			public const int title = 2131558453;
			
			// aapt resource value: 0x7f0d011c
			public const int titleSecondLineView = 2131558684;
			
			// aapt resource value: 0x7f0d009f
			public const int titleTextView = 2131558559;
			
			// aapt resource value: 0x7f0d000a
			public const int titleView = 2131558410;
			
			// aapt resource value: 0x7f0d0020
			public const int titleViewSecondLine = 2131558432;
			
			// aapt resource value: 0x7f0d0084
			public const int toggleNotifications = 2131558532;
			
			// aapt resource value: 0x7f0d001c
			public const int triggerPushButton = 2131558428;
			
			// aapt resource value: 0x7f0d00a1
			public const int videoHolder = 2131558561;
			
			// aapt resource value: 0x7f0d00a2
			public const int videoView = 2131558562;
			
			// aapt resource value: 0x7f0d011e
			public const int viewMapViewExpand = 2131558686;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			// aapt resource value: 0x7f080002
			public const int favorites_max = 2131230722;
			
			// aapt resource value: 0x7f080000
			public const int google_play_services_version = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int jobs_limit = 2131230721;
			
			// aapt resource value: 0x7f080004
			public const int maxJobsCounter = 2131230724;
			
			// aapt resource value: 0x7f080003
			public const int max_jobs = 2131230723;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f030023
			public const int AboutPage = 2130903075;
			
			// aapt resource value: 0x7f030000
			public const int AboutView = 2130903040;
			
			// aapt resource value: 0x7f030024
			public const int activity_jobs = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int blank_detail_fragment_layout = 2130903077;
			
			// aapt resource value: 0x7f030001
			public const int BulletPoint = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int ContactButtonLayout = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int ContactButtonSingleLineLayout = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int ContactButtonTwoLinesLayout = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int DepartmentButtonLayout = 2130903045;
			
			// aapt resource value: 0x7f030026
			public const int DepartmentSkillToggle = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int DepartmentSubToggle = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int DepartmentToggle = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int detail_fragment_layout = 2130903081;
			
			// aapt resource value: 0x7f030006
			public const int DropdownElement = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int DropdownListElement = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int ExampleTextView = 2130903048;
			
			// aapt resource value: 0x7f03002a
			public const int FavoritesPage = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int Footer_search = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int fragment_generic = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int Header_search = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int job_details_contactbutton = 2130903086;
			
			// aapt resource value: 0x7f030009
			public const int JobDetailContactButtonsLayout = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int JobDetailLayout = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int JobDetailLayoutBlank = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int JobListFooterLayout = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int JobListFragmentHeader = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int JobListHeaderLayout = 2130903054;
			
			// aapt resource value: 0x7f03002f
			public const int JobListItem = 2130903087;
			
			// aapt resource value: 0x7f03000f
			public const int JobListItemLayout = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int JobsHeader = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int JobsLayout = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int JobsOverviewTemplate = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int JobStatusView = 2130903059;
			
			// aapt resource value: 0x7f030030
			public const int list_contact_titleonly = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int list_contact_titleonly2 = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int Main = 2130903090;
			
			// aapt resource value: 0x7f030014
			public const int MainLayout = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int RemoveNotificationTemplate = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int SearchMaskButtonLayout = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int SearchMaskButtonLayoutDepartmentChild = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int SearchMaskButtonLayoutSuper = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int SearchMaskDepartmentLayout = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int SearchMaskLayout = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int SearchMaskMapLayout = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int SearchMaskNotificationView = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int SearchMaskSearchTermLayout = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int SearchMaskSkillLevelLayout = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int SearchMaskSlideLayout = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int SearchMaskStartLayout = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int SearchTermLayout = 2130903073;
			
			// aapt resource value: 0x7f030033
			public const int simple_dropdown_item_1line = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int skill_content_screen = 2130903092;
			
			// aapt resource value: 0x7f030022
			public const int SplashScreenLayout = 2130903074;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class Raw {
			
			// aapt resource value: 0x7f050000
			public const int gtm_analytics = 2131034112;
			
			static Raw() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f0600e5
			public const int AboutActivity = 2131099877;
			
			// aapt resource value: 0x7f0600f3
			public const int AnalyticsActionButtonTap = 2131099891;
			
			// aapt resource value: 0x7f0600f4
			public const int AnalyticsCategorySearch = 2131099892;
			
			// aapt resource value: 0x7f0600f5
			public const int AnalyticsScreenSearch = 2131099893;
			
			// aapt resource value: 0x7f0600e6
			public const int Analytics_Action_JobAddedFavorite_FromDetail = 2131099878;
			
			// aapt resource value: 0x7f0600e7
			public const int Analytics_Action_JobRemovedFavorite_FromDetail = 2131099879;
			
			// aapt resource value: 0x7f0600e8
			public const int Analytics_Action_JobShared_FromDetail = 2131099880;
			
			// aapt resource value: 0x7f0600e9
			public const int Analytics_Action_MapsMenu_Selected = 2131099881;
			
			// aapt resource value: 0x7f0600ea
			public const int Analytics_Action_MariasMenu_ApplyOnline_Selected = 2131099882;
			
			// aapt resource value: 0x7f0600eb
			public const int Analytics_Action_MariasMenu_CallContact_Selected = 2131099883;
			
			// aapt resource value: 0x7f0600ec
			public const int Analytics_Action_MariasMenu_MapsForContact_Selected = 2131099884;
			
			// aapt resource value: 0x7f0600ed
			public const int Analytics_Action_MariasMenu_MessageContact_Selected = 2131099885;
			
			// aapt resource value: 0x7f0600ee
			public const int Analytics_Action_PDFMenu_AddContact_Selected = 2131099886;
			
			// aapt resource value: 0x7f0600ef
			public const int Analytics_Action_PDFMenu_Downloaded = 2131099887;
			
			// aapt resource value: 0x7f0600f0
			public const int Analytics_Action_ViewJobOnDetail = 2131099888;
			
			// aapt resource value: 0x7f0600f1
			public const int Analytics_Category_Jobdetail = 2131099889;
			
			// aapt resource value: 0x7f0600f2
			public const int Analytics_Category_Jobfavorite = 2131099890;
			
			// aapt resource value: 0x7f060029
			public const int ApplicationName = 2131099689;
			
			// aapt resource value: 0x7f060028
			public const int Hello = 2131099688;
			
			// aapt resource value: 0x7f06010a
			public const int Job_OfficeName = 2131099914;
			
			// aapt resource value: 0x7f06010b
			public const int Job_PDF = 2131099915;
			
			// aapt resource value: 0x7f06010c
			public const int JobsExampleDepartment = 2131099916;
			
			// aapt resource value: 0x7f06010e
			public const int JobsExampleSkill = 2131099918;
			
			// aapt resource value: 0x7f060126
			public const int RateGooglePlayLink = 2131099942;
			
			// aapt resource value: 0x7f060087
			public const int ab_apply_online = 2131099783;
			
			// aapt resource value: 0x7f060084
			public const int ab_delete_favorites = 2131099780;
			
			// aapt resource value: 0x7f060085
			public const int ab_delete_profiles = 2131099781;
			
			// aapt resource value: 0x7f060086
			public const int ab_show_imprint = 2131099782;
			
			// aapt resource value: 0x7f060051
			public const int about_subtitle1 = 2131099729;
			
			// aapt resource value: 0x7f060053
			public const int about_subtitle2 = 2131099731;
			
			// aapt resource value: 0x7f060054
			public const int about_subtitle2_contact = 2131099732;
			
			// aapt resource value: 0x7f06005a
			public const int about_subtitle3 = 2131099738;
			
			// aapt resource value: 0x7f06005c
			public const int about_subtitle4 = 2131099740;
			
			// aapt resource value: 0x7f060055
			public const int about_subtitle5 = 2131099733;
			
			// aapt resource value: 0x7f060052
			public const int about_text1 = 2131099730;
			
			// aapt resource value: 0x7f060056
			public const int about_text2 = 2131099734;
			
			// aapt resource value: 0x7f060057
			public const int about_text21 = 2131099735;
			
			// aapt resource value: 0x7f060058
			public const int about_text211 = 2131099736;
			
			// aapt resource value: 0x7f060059
			public const int about_text212 = 2131099737;
			
			// aapt resource value: 0x7f06005b
			public const int about_text3 = 2131099739;
			
			// aapt resource value: 0x7f06005d
			public const int about_text4 = 2131099741;
			
			// aapt resource value: 0x7f060050
			public const int about_title = 2131099728;
			
			// aapt resource value: 0x7f060024
			public const int accept = 2131099684;
			
			// aapt resource value: 0x7f06007b
			public const int anonymous_data_text = 2131099771;
			
			// aapt resource value: 0x7f06007a
			public const int anonymous_data_title = 2131099770;
			
			// aapt resource value: 0x7f06002a
			public const int app = 2131099690;
			
			// aapt resource value: 0x7f0600f6
			public const int app_name = 2131099894;
			
			// aapt resource value: 0x7f060035
			public const int app_title = 2131099701;
			
			// aapt resource value: 0x7f060031
			public const int application_url = 2131099697;
			
			// aapt resource value: 0x7f0600f7
			public const int apply_online = 2131099895;
			
			// aapt resource value: 0x7f060001
			public const int auth_google_play_services_client_facebook_display_name = 2131099649;
			
			// aapt resource value: 0x7f060000
			public const int auth_google_play_services_client_google_display_name = 2131099648;
			
			// aapt resource value: 0x7f06007c
			public const int buttons_ok = 2131099772;
			
			// aapt resource value: 0x7f0600f8
			public const int cancel = 2131099896;
			
			// aapt resource value: 0x7f060004
			public const int common_android_wear_notification_needs_update_text = 2131099652;
			
			// aapt resource value: 0x7f060011
			public const int common_android_wear_update_text = 2131099665;
			
			// aapt resource value: 0x7f06000f
			public const int common_android_wear_update_title = 2131099663;
			
			// aapt resource value: 0x7f06001d
			public const int common_google_play_services_api_unavailable_text = 2131099677;
			
			// aapt resource value: 0x7f06000d
			public const int common_google_play_services_enable_button = 2131099661;
			
			// aapt resource value: 0x7f06000c
			public const int common_google_play_services_enable_text = 2131099660;
			
			// aapt resource value: 0x7f06000b
			public const int common_google_play_services_enable_title = 2131099659;
			
			// aapt resource value: 0x7f060006
			public const int common_google_play_services_error_notification_requested_by_msg = 2131099654;
			
			// aapt resource value: 0x7f06000a
			public const int common_google_play_services_install_button = 2131099658;
			
			// aapt resource value: 0x7f060008
			public const int common_google_play_services_install_text_phone = 2131099656;
			
			// aapt resource value: 0x7f060009
			public const int common_google_play_services_install_text_tablet = 2131099657;
			
			// aapt resource value: 0x7f060007
			public const int common_google_play_services_install_title = 2131099655;
			
			// aapt resource value: 0x7f060017
			public const int common_google_play_services_invalid_account_text = 2131099671;
			
			// aapt resource value: 0x7f060016
			public const int common_google_play_services_invalid_account_title = 2131099670;
			
			// aapt resource value: 0x7f060005
			public const int common_google_play_services_needs_enabling_title = 2131099653;
			
			// aapt resource value: 0x7f060015
			public const int common_google_play_services_network_error_text = 2131099669;
			
			// aapt resource value: 0x7f060014
			public const int common_google_play_services_network_error_title = 2131099668;
			
			// aapt resource value: 0x7f060003
			public const int common_google_play_services_notification_needs_update_title = 2131099651;
			
			// aapt resource value: 0x7f060002
			public const int common_google_play_services_notification_ticker = 2131099650;
			
			// aapt resource value: 0x7f06001f
			public const int common_google_play_services_sign_in_failed_text = 2131099679;
			
			// aapt resource value: 0x7f06001e
			public const int common_google_play_services_sign_in_failed_title = 2131099678;
			
			// aapt resource value: 0x7f060018
			public const int common_google_play_services_unknown_issue = 2131099672;
			
			// aapt resource value: 0x7f06001a
			public const int common_google_play_services_unsupported_text = 2131099674;
			
			// aapt resource value: 0x7f060019
			public const int common_google_play_services_unsupported_title = 2131099673;
			
			// aapt resource value: 0x7f06001b
			public const int common_google_play_services_update_button = 2131099675;
			
			// aapt resource value: 0x7f060010
			public const int common_google_play_services_update_text = 2131099664;
			
			// aapt resource value: 0x7f06000e
			public const int common_google_play_services_update_title = 2131099662;
			
			// aapt resource value: 0x7f060013
			public const int common_google_play_services_updating_text = 2131099667;
			
			// aapt resource value: 0x7f060012
			public const int common_google_play_services_updating_title = 2131099666;
			
			// aapt resource value: 0x7f06001c
			public const int common_open_on_phone = 2131099676;
			
			// aapt resource value: 0x7f060020
			public const int common_signin_button_text = 2131099680;
			
			// aapt resource value: 0x7f060021
			public const int common_signin_button_text_long = 2131099681;
			
			// aapt resource value: 0x7f06008e
			public const int contact_email_subject = 2131099790;
			
			// aapt resource value: 0x7f060027
			public const int create_calendar_message = 2131099687;
			
			// aapt resource value: 0x7f060026
			public const int create_calendar_title = 2131099686;
			
			// aapt resource value: 0x7f060025
			public const int decline = 2131099685;
			
			// aapt resource value: 0x7f060032
			public const int deeplinking_data_scheme = 2131099698;
			
			// aapt resource value: 0x7f060033
			public const int deeplinking_host = 2131099699;
			
			// aapt resource value: 0x7f060034
			public const int deeplinking_path_prefix = 2131099700;
			
			// aapt resource value: 0x7f0600b8
			public const int delete_favorites = 2131099832;
			
			// aapt resource value: 0x7f0600b9
			public const int delete_favorites_title = 2131099833;
			
			// aapt resource value: 0x7f0600d9
			public const int delete_search_dialog_no = 2131099865;
			
			// aapt resource value: 0x7f0600d8
			public const int delete_search_dialog_yes = 2131099864;
			
			// aapt resource value: 0x7f0600b7
			public const int delete_search_settings_content = 2131099831;
			
			// aapt resource value: 0x7f0600b6
			public const int delete_search_settings_title = 2131099830;
			
			// aapt resource value: 0x7f06006d
			public const int detail_title = 2131099757;
			
			// aapt resource value: 0x7f0600f9
			public const int dialogCancel = 2131099897;
			
			// aapt resource value: 0x7f0600fa
			public const int dialogDeleteSearchSettings = 2131099898;
			
			// aapt resource value: 0x7f0600fb
			public const int dialogDeleteSearchSettingsHeader = 2131099899;
			
			// aapt resource value: 0x7f0600fc
			public const int dialogDeleteYes = 2131099900;
			
			// aapt resource value: 0x7f06008a
			public const int dv_apply_online = 2131099786;
			
			// aapt resource value: 0x7f06008c
			public const int dv_company_name = 2131099788;
			
			// aapt resource value: 0x7f06008d
			public const int dv_company_name_short = 2131099789;
			
			// aapt resource value: 0x7f06008b
			public const int dv_download_pdf = 2131099787;
			
			// aapt resource value: 0x7f060088
			public const int dv_no_favorites = 2131099784;
			
			// aapt resource value: 0x7f060089
			public const int dv_no_jobs = 2131099785;
			
			// aapt resource value: 0x7f06008f
			public const int dv_pdf_dialog_explanation = 2131099791;
			
			// aapt resource value: 0x7f06006e
			public const int empty = 2131099758;
			
			// aapt resource value: 0x7f0600fd
			public const int factsheet_category = 2131099901;
			
			// aapt resource value: 0x7f0600fe
			public const int factsheet_event_defav = 2131099902;
			
			// aapt resource value: 0x7f0600ff
			public const int factsheet_event_fav = 2131099903;
			
			// aapt resource value: 0x7f060102
			public const int favButtonNothingFavorite = 2131099906;
			
			// aapt resource value: 0x7f060103
			public const int favButtonOneFavorite = 2131099907;
			
			// aapt resource value: 0x7f060104
			public const int favButtonSeveralFavorites = 2131099908;
			
			// aapt resource value: 0x7f060100
			public const int fav_detail = 2131099904;
			
			// aapt resource value: 0x7f060101
			public const int fav_list = 2131099905;
			
			// aapt resource value: 0x7f060105
			public const int favorites_cleared_message = 2131099909;
			
			// aapt resource value: 0x7f060106
			public const int favorites_cleared_title = 2131099910;
			
			// aapt resource value: 0x7f0600d4
			public const int favorites_content = 2131099860;
			
			// aapt resource value: 0x7f0600d5
			public const int favorites_content_button = 2131099861;
			
			// aapt resource value: 0x7f0600d6
			public const int favorites_content_button_one = 2131099862;
			
			// aapt resource value: 0x7f0600d7
			public const int favorites_content_button_zero = 2131099863;
			
			// aapt resource value: 0x7f0600d3
			public const int favorites_header = 2131099859;
			
			// aapt resource value: 0x7f0600e2
			public const int force_update_dialog_content = 2131099874;
			
			// aapt resource value: 0x7f0600e3
			public const int force_update_dialog_download = 2131099875;
			
			// aapt resource value: 0x7f0600de
			public const int force_update_dialog_title = 2131099870;
			
			// aapt resource value: 0x7f0600e4
			public const int force_update_store = 2131099876;
			
			// aapt resource value: 0x7f0600a6
			public const int ga_action_add = 2131099814;
			
			// aapt resource value: 0x7f0600aa
			public const int ga_action_apply_online = 2131099818;
			
			// aapt resource value: 0x7f0600b2
			public const int ga_action_deeplink_access = 2131099826;
			
			// aapt resource value: 0x7f0600a9
			public const int ga_action_details = 2131099817;
			
			// aapt resource value: 0x7f0600ab
			public const int ga_action_download_pdf = 2131099819;
			
			// aapt resource value: 0x7f060107
			public const int ga_action_newjobsClicked = 2131099911;
			
			// aapt resource value: 0x7f0600b1
			public const int ga_action_notification_opened = 2131099825;
			
			// aapt resource value: 0x7f0600a7
			public const int ga_action_remove = 2131099815;
			
			// aapt resource value: 0x7f0600a5
			public const int ga_action_request = 2131099813;
			
			// aapt resource value: 0x7f0600ad
			public const int ga_action_select_contact_address = 2131099821;
			
			// aapt resource value: 0x7f0600ac
			public const int ga_action_select_contact_email = 2131099820;
			
			// aapt resource value: 0x7f0600ae
			public const int ga_action_select_contact_phone_no = 2131099822;
			
			// aapt resource value: 0x7f0600b0
			public const int ga_action_select_job_address = 2131099824;
			
			// aapt resource value: 0x7f0600af
			public const int ga_action_select_select_contact = 2131099823;
			
			// aapt resource value: 0x7f0600a8
			public const int ga_action_share = 2131099816;
			
			// aapt resource value: 0x7f060108
			public const int ga_action_toggled = 2131099912;
			
			// aapt resource value: 0x7f0600a4
			public const int ga_cat_deeplink = 2131099812;
			
			// aapt resource value: 0x7f0600a1
			public const int ga_cat_favorite = 2131099809;
			
			// aapt resource value: 0x7f0600a2
			public const int ga_cat_job = 2131099810;
			
			// aapt resource value: 0x7f0600a3
			public const int ga_cat_notification = 2131099811;
			
			// aapt resource value: 0x7f0600a0
			public const int ga_cat_search = 2131099808;
			
			// aapt resource value: 0x7f060109
			public const int ga_category_notifications = 2131099913;
			
			// aapt resource value: 0x7f06009e
			public const int ga_page_favorite_detail = 2131099806;
			
			// aapt resource value: 0x7f06009d
			public const int ga_page_favorite_overview = 2131099805;
			
			// aapt resource value: 0x7f06009f
			public const int ga_page_imprint = 2131099807;
			
			// aapt resource value: 0x7f0600b3
			public const int ga_page_notfication_activated = 2131099827;
			
			// aapt resource value: 0x7f0600b4
			public const int ga_page_notfication_open = 2131099828;
			
			// aapt resource value: 0x7f060099
			public const int ga_page_parameter_category = 2131099801;
			
			// aapt resource value: 0x7f060098
			public const int ga_page_parameter_location = 2131099800;
			
			// aapt resource value: 0x7f06009a
			public const int ga_page_parameter_searchterm = 2131099802;
			
			// aapt resource value: 0x7f060097
			public const int ga_page_parameter_skills = 2131099799;
			
			// aapt resource value: 0x7f060096
			public const int ga_page_parameter_welcome = 2131099798;
			
			// aapt resource value: 0x7f06009b
			public const int ga_page_result_detail = 2131099803;
			
			// aapt resource value: 0x7f06009c
			public const int ga_page_result_overview = 2131099804;
			
			// aapt resource value: 0x7f0600b5
			public const int ga_page_scroll_view = 2131099829;
			
			// aapt resource value: 0x7f06002c
			public const int ga_tracking_id = 2131099692;
			
			// aapt resource value: 0x7f06002d
			public const int ga_tracking_id_debug = 2131099693;
			
			// aapt resource value: 0x7f06002b
			public const int gcm_sender_id = 2131099691;
			
			// aapt resource value: 0x7f06002e
			public const int google_maps_v2_key = 2131099694;
			
			// aapt resource value: 0x7f06006c
			public const int home_title = 2131099756;
			
			// aapt resource value: 0x7f0600c3
			public const int job_status_overview_activate_notification = 2131099843;
			
			// aapt resource value: 0x7f0600be
			public const int job_status_overview_days_ago = 2131099838;
			
			// aapt resource value: 0x7f0600bb
			public const int job_status_overview_new_jobs = 2131099835;
			
			// aapt resource value: 0x7f0600bc
			public const int job_status_overview_new_jobs_today = 2131099836;
			
			// aapt resource value: 0x7f0600bd
			public const int job_status_overview_new_jobs_yesterday = 2131099837;
			
			// aapt resource value: 0x7f0600ba
			public const int job_status_overview_new_notification = 2131099834;
			
			// aapt resource value: 0x7f0600bf
			public const int job_status_overview_replace_notification = 2131099839;
			
			// aapt resource value: 0x7f0600c0
			public const int job_status_overview_replace_today = 2131099840;
			
			// aapt resource value: 0x7f0600c1
			public const int job_status_overview_replace_yesterday = 2131099841;
			
			// aapt resource value: 0x7f0600c4
			public const int job_status_overview_update_notification = 2131099844;
			
			// aapt resource value: 0x7f060030
			public const int job_url = 2131099696;
			
			// aapt resource value: 0x7f06010d
			public const int jobsExampleDepartment = 2131099917;
			
			// aapt resource value: 0x7f06010f
			public const int loading = 2131099919;
			
			// aapt resource value: 0x7f060110
			public const int locationPermissionDeniedHeader = 2131099920;
			
			// aapt resource value: 0x7f060111
			public const int locationPermissionDeniedMessage = 2131099921;
			
			// aapt resource value: 0x7f060112
			public const int mapSearchTextPlaceHolder = 2131099922;
			
			// aapt resource value: 0x7f060113
			public const int mapSearchTextPlaceHolderGpsActivated = 2131099923;
			
			// aapt resource value: 0x7f060114
			public const int mapViewCollapse = 2131099924;
			
			// aapt resource value: 0x7f060115
			public const int mapViewExpand = 2131099925;
			
			// aapt resource value: 0x7f0600cb
			public const int map_collapse = 2131099851;
			
			// aapt resource value: 0x7f0600ca
			public const int map_expand = 2131099850;
			
			// aapt resource value: 0x7f0600cc
			public const int map_selected_from_map = 2131099852;
			
			// aapt resource value: 0x7f0600d0
			public const int new_jobs_found = 2131099856;
			
			// aapt resource value: 0x7f0600d1
			public const int new_jobs_found_one = 2131099857;
			
			// aapt resource value: 0x7f060116
			public const int no_connection = 2131099926;
			
			// aapt resource value: 0x7f060117
			public const int no_jobs_found = 2131099927;
			
			// aapt resource value: 0x7f0600d2
			public const int no_new_jobs_found = 2131099858;
			
			// aapt resource value: 0x7f06011a
			public const int notificationLookOut = 2131099930;
			
			// aapt resource value: 0x7f06011b
			public const int notificationNumberJobsText = 2131099931;
			
			// aapt resource value: 0x7f06011c
			public const int notificationNumberNoJobsText = 2131099932;
			
			// aapt resource value: 0x7f06011d
			public const int notificationNumberOneJobText = 2131099933;
			
			// aapt resource value: 0x7f06011e
			public const int notificationStateTextActivated = 2131099934;
			
			// aapt resource value: 0x7f06011f
			public const int notificationStateTextDeactivated = 2131099935;
			
			// aapt resource value: 0x7f060118
			public const int notification_neue_stellenanzeigen = 2131099928;
			
			// aapt resource value: 0x7f060037
			public const int notification_newjobs_message = 2131099703;
			
			// aapt resource value: 0x7f060036
			public const int notification_newjobs_title = 2131099702;
			
			// aapt resource value: 0x7f060038
			public const int notification_stop_notification_message = 2131099704;
			
			// aapt resource value: 0x7f060119
			public const int notification_verschicke_stellenangebote = 2131099929;
			
			// aapt resource value: 0x7f0600cf
			public const int notifications_activated = 2131099855;
			
			// aapt resource value: 0x7f0600c5
			public const int notifications_remove_text = 2131099845;
			
			// aapt resource value: 0x7f0600c6
			public const int notifications_state_activate = 2131099846;
			
			// aapt resource value: 0x7f0600c7
			public const int notifications_state_activated = 2131099847;
			
			// aapt resource value: 0x7f060120
			public const int pdf_download_msg = 2131099936;
			
			// aapt resource value: 0x7f06002f
			public const int pdf_download_url = 2131099695;
			
			// aapt resource value: 0x7f060121
			public const int pdf_url = 2131099937;
			
			// aapt resource value: 0x7f0600ce
			public const int permission_content = 2131099854;
			
			// aapt resource value: 0x7f0600cd
			public const int permission_title = 2131099853;
			
			// aapt resource value: 0x7f060069
			public const int popup_back_view = 2131099753;
			
			// aapt resource value: 0x7f060067
			public const int popup_favorites_button = 2131099751;
			
			// aapt resource value: 0x7f060068
			public const int popup_favorites_view = 2131099752;
			
			// aapt resource value: 0x7f060066
			public const int popup_parameters = 2131099750;
			
			// aapt resource value: 0x7f06006a
			public const int popup_view_jobs = 2131099754;
			
			// aapt resource value: 0x7f06006b
			public const int popup_view_jobs_overload = 2131099755;
			
			// aapt resource value: 0x7f060094
			public const int pr_all_phrases = 2131099796;
			
			// aapt resource value: 0x7f060095
			public const int pr_all_places = 2131099797;
			
			// aapt resource value: 0x7f060093
			public const int pr_all_target_groups = 2131099795;
			
			// aapt resource value: 0x7f0600df
			public const int pre_force_dialog_content = 2131099871;
			
			// aapt resource value: 0x7f0600e0
			public const int pre_force_update_dialog_accept = 2131099872;
			
			// aapt resource value: 0x7f0600e1
			public const int pre_force_update_dialog_dismiss = 2131099873;
			
			// aapt resource value: 0x7f060122
			public const int rateDialogNo = 2131099938;
			
			// aapt resource value: 0x7f060123
			public const int rateDialogQuestion = 2131099939;
			
			// aapt resource value: 0x7f060124
			public const int rateDialogTitle = 2131099940;
			
			// aapt resource value: 0x7f060125
			public const int rateDialogYes = 2131099941;
			
			// aapt resource value: 0x7f0600db
			public const int rating_dialog_content = 2131099867;
			
			// aapt resource value: 0x7f0600dc
			public const int rating_dialog_rate = 2131099868;
			
			// aapt resource value: 0x7f0600dd
			public const int rating_dialog_rate_not = 2131099869;
			
			// aapt resource value: 0x7f0600da
			public const int rating_dialog_title = 2131099866;
			
			// aapt resource value: 0x7f060072
			public const int sb_general = 2131099762;
			
			// aapt resource value: 0x7f060074
			public const int sb_location_hint = 2131099764;
			
			// aapt resource value: 0x7f060075
			public const int sb_searchphrase_hint = 2131099765;
			
			// aapt resource value: 0x7f060073
			public const int sb_target_group_hint = 2131099763;
			
			// aapt resource value: 0x7f060076
			public const int sb_target_group_popup_title = 2131099766;
			
			// aapt resource value: 0x7f060065
			public const int search_button_start = 2131099749;
			
			// aapt resource value: 0x7f0600c8
			public const int search_cancel = 2131099848;
			
			// aapt resource value: 0x7f060127
			public const int search_mask_title = 2131099943;
			
			// aapt resource value: 0x7f0600c2
			public const int search_result_text = 2131099842;
			
			// aapt resource value: 0x7f060080
			public const int sharing_no_contacts = 2131099776;
			
			// aapt resource value: 0x7f06007d
			public const int sharing_no_mail = 2131099773;
			
			// aapt resource value: 0x7f06007e
			public const int sharing_no_maps = 2131099774;
			
			// aapt resource value: 0x7f06007f
			public const int sharing_no_phone = 2131099775;
			
			// aapt resource value: 0x7f060081
			public const int sharing_no_sharing = 2131099777;
			
			// aapt resource value: 0x7f060082
			public const int sharing_share_job_title = 2131099778;
			
			// aapt resource value: 0x7f060083
			public const int sharing_share_text = 2131099779;
			
			// aapt resource value: 0x7f060045
			public const int sm_department_example = 2131099717;
			
			// aapt resource value: 0x7f060040
			public const int sm_department_subtitle = 2131099712;
			
			// aapt resource value: 0x7f06003c
			public const int sm_department_title = 2131099708;
			
			// aapt resource value: 0x7f060046
			public const int sm_gcm_notice = 2131099718;
			
			// aapt resource value: 0x7f060064
			public const int sm_gcm_notice_setting = 2131099748;
			
			// aapt resource value: 0x7f06005e
			public const int sm_help_0 = 2131099742;
			
			// aapt resource value: 0x7f06005f
			public const int sm_help_1 = 2131099743;
			
			// aapt resource value: 0x7f060060
			public const int sm_help_2 = 2131099744;
			
			// aapt resource value: 0x7f060061
			public const int sm_help_3 = 2131099745;
			
			// aapt resource value: 0x7f060062
			public const int sm_help_4 = 2131099746;
			
			// aapt resource value: 0x7f060063
			public const int sm_help_5 = 2131099747;
			
			// aapt resource value: 0x7f06003f
			public const int sm_map_subtitle = 2131099711;
			
			// aapt resource value: 0x7f06003b
			public const int sm_map_title = 2131099707;
			
			// aapt resource value: 0x7f060042
			public const int sm_searchterm_example = 2131099714;
			
			// aapt resource value: 0x7f060043
			public const int sm_searchterm_example_jobs = 2131099715;
			
			// aapt resource value: 0x7f060041
			public const int sm_searchterm_subtitle = 2131099713;
			
			// aapt resource value: 0x7f06003d
			public const int sm_searchterm_title = 2131099709;
			
			// aapt resource value: 0x7f060044
			public const int sm_skilllevel_example = 2131099716;
			
			// aapt resource value: 0x7f06003e
			public const int sm_skilllevel_subtitle = 2131099710;
			
			// aapt resource value: 0x7f06003a
			public const int sm_skilllevel_title = 2131099706;
			
			// aapt resource value: 0x7f060039
			public const int sm_start_title = 2131099705;
			
			// aapt resource value: 0x7f060090
			public const int sr_loading_jobs = 2131099792;
			
			// aapt resource value: 0x7f060091
			public const int sr_loading_more_jobs = 2131099793;
			
			// aapt resource value: 0x7f060070
			public const int sr_no_favorites_subtitle = 2131099760;
			
			// aapt resource value: 0x7f06006f
			public const int sr_no_favorites_title = 2131099759;
			
			// aapt resource value: 0x7f060071
			public const int sr_no_results_title = 2131099761;
			
			// aapt resource value: 0x7f060092
			public const int sr_wont_load_more_jobs = 2131099794;
			
			// aapt resource value: 0x7f06004a
			public const int status_change_paramters = 2131099722;
			
			// aapt resource value: 0x7f06004e
			public const int status_error_short = 2131099726;
			
			// aapt resource value: 0x7f060049
			public const int status_find_more = 2131099721;
			
			// aapt resource value: 0x7f060048
			public const int status_no_connection = 2131099720;
			
			// aapt resource value: 0x7f060047
			public const int status_no_favorites = 2131099719;
			
			// aapt resource value: 0x7f06004c
			public const int status_no_jobs = 2131099724;
			
			// aapt resource value: 0x7f06004d
			public const int status_no_jobs_short = 2131099725;
			
			// aapt resource value: 0x7f06004b
			public const int status_search = 2131099723;
			
			// aapt resource value: 0x7f06004f
			public const int status_search_short = 2131099727;
			
			// aapt resource value: 0x7f060023
			public const int store_picture_message = 2131099683;
			
			// aapt resource value: 0x7f060022
			public const int store_picture_title = 2131099682;
			
			// aapt resource value: 0x7f0600c9
			public const int subtitle_department = 2131099849;
			
			// aapt resource value: 0x7f060128
			public const int ticker = 2131099944;
			
			// aapt resource value: 0x7f060078
			public const int toast_added_profile = 2131099768;
			
			// aapt resource value: 0x7f060079
			public const int toast_loaded_profile = 2131099769;
			
			// aapt resource value: 0x7f060077
			public const int toast_loading_new_jobs = 2131099767;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style {
			
			// aapt resource value: 0x7f090013
			public const int BodyOne = 2131296275;
			
			// aapt resource value: 0x7f090014
			public const int Contactitem_Callable_Style = 2131296276;
			
			// aapt resource value: 0x7f090012
			public const int DropDownListViewStyle = 2131296274;
			
			// aapt resource value: 0x7f09000e
			public const int MainTheme = 2131296270;
			
			// aapt resource value: 0x7f090010
			public const int MyTextViewStyle = 2131296272;
			
			// aapt resource value: 0x7f09000d
			public const int SwitchTextAppearance = 2131296269;
			
			// aapt resource value: 0x7f09000f
			public const int Theme_DefaultView = 2131296271;
			
			// aapt resource value: 0x7f090000
			public const int Theme_IAPTheme = 2131296256;
			
			// aapt resource value: 0x7f090011
			public const int Theme_SplashView = 2131296273;
			
			// aapt resource value: 0x7f09000c
			public const int about_text = 2131296268;
			
			// aapt resource value: 0x7f09000b
			public const int department_button_title = 2131296267;
			
			// aapt resource value: 0x7f09000a
			public const int detail_contact_button_highlighted = 2131296266;
			
			// aapt resource value: 0x7f090009
			public const int detail_contact_button_style = 2131296265;
			
			// aapt resource value: 0x7f090008
			public const int detail_place_style = 2131296264;
			
			// aapt resource value: 0x7f090007
			public const int detail_title_style = 2131296263;
			
			// aapt resource value: 0x7f090006
			public const int list_place_style = 2131296262;
			
			// aapt resource value: 0x7f090005
			public const int list_title_style = 2131296261;
			
			// aapt resource value: 0x7f090002
			public const int status_image = 2131296258;
			
			// aapt resource value: 0x7f090004
			public const int status_list_container = 2131296260;
			
			// aapt resource value: 0x7f090001
			public const int status_text_appearance = 2131296257;
			
			// aapt resource value: 0x7f090003
			public const int status_text_container = 2131296259;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public class Styleable {
			
			public static int[] AdsAttrs = new int[] {
					2130771988,
					2130771989,
					2130771990};
			
			// aapt resource value: 0
			public const int AdsAttrs_adSize = 0;
			
			// aapt resource value: 1
			public const int AdsAttrs_adSizes = 1;
			
			// aapt resource value: 2
			public const int AdsAttrs_adUnitId = 2;
			
			public static int[] LoadingImageView = new int[] {
					2130771985,
					2130771986,
					2130771987};
			
			// aapt resource value: 2
			public const int LoadingImageView_circleCrop = 2;
			
			// aapt resource value: 1
			public const int LoadingImageView_imageAspectRatio = 1;
			
			// aapt resource value: 0
			public const int LoadingImageView_imageAspectRatioAdjust = 0;
			
			public static int[] MapAttrs = new int[] {
					2130771968,
					2130771969,
					2130771970,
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
					2130771984};
			
			// aapt resource value: 16
			public const int MapAttrs_ambientEnabled = 16;
			
			// aapt resource value: 1
			public const int MapAttrs_cameraBearing = 1;
			
			// aapt resource value: 2
			public const int MapAttrs_cameraTargetLat = 2;
			
			// aapt resource value: 3
			public const int MapAttrs_cameraTargetLng = 3;
			
			// aapt resource value: 4
			public const int MapAttrs_cameraTilt = 4;
			
			// aapt resource value: 5
			public const int MapAttrs_cameraZoom = 5;
			
			// aapt resource value: 6
			public const int MapAttrs_liteMode = 6;
			
			// aapt resource value: 0
			public const int MapAttrs_mapType = 0;
			
			// aapt resource value: 7
			public const int MapAttrs_uiCompass = 7;
			
			// aapt resource value: 15
			public const int MapAttrs_uiMapToolbar = 15;
			
			// aapt resource value: 8
			public const int MapAttrs_uiRotateGestures = 8;
			
			// aapt resource value: 9
			public const int MapAttrs_uiScrollGestures = 9;
			
			// aapt resource value: 10
			public const int MapAttrs_uiTiltGestures = 10;
			
			// aapt resource value: 11
			public const int MapAttrs_uiZoomControls = 11;
			
			// aapt resource value: 12
			public const int MapAttrs_uiZoomGestures = 12;
			
			// aapt resource value: 13
			public const int MapAttrs_useViewLifecycle = 13;
			
			// aapt resource value: 14
			public const int MapAttrs_zOrderOnTop = 14;
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
