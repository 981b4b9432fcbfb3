#pragma warning disable 1591

namespace MeltaVo.Droid {
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		public partial class Id {
			static Id() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			// aapt resource value: 0x7f090000
			public const int abc_config_activityDefaultDur = 2131296256;
			
			// aapt resource value: 0x7f090001
			public const int abc_config_activityShortDur = 2131296257;
			
			// aapt resource value: 0x7f090002
			public const int app_bar_elevation_anim_duration = 2131296258;
			
			// aapt resource value: 0x7f090003
			public const int bottom_sheet_slide_duration = 2131296259;
			
			// aapt resource value: 0x7f090004
			public const int cancel_button_image_alpha = 2131296260;
			
			// aapt resource value: 0x7f090005
			public const int config_tooltipAnimTime = 2131296261;
			
			// aapt resource value: 0x7f090006
			public const int design_snackbar_text_max_lines = 2131296262;
			
			// aapt resource value: 0x7f090007
			public const int design_tab_indicator_anim_duration_ms = 2131296263;
			
			// aapt resource value: 0x7f090008
			public const int google_play_services_version = 2131296264;
			
			// aapt resource value: 0x7f090009
			public const int hide_password_duration = 2131296265;
			
			// aapt resource value: 0x7f09000a
			public const int mtrl_btn_anim_delay_ms = 2131296266;
			
			// aapt resource value: 0x7f09000b
			public const int mtrl_btn_anim_duration_ms = 2131296267;
			
			// aapt resource value: 0x7f09000c
			public const int mtrl_chip_anim_duration = 2131296268;
			
			// aapt resource value: 0x7f09000d
			public const int mtrl_tab_indicator_anim_duration_ms = 2131296269;
			
			// aapt resource value: 0x7f09000e
			public const int show_password_duration = 2131296270;
			
			// aapt resource value: 0x7f09000f
			public const int status_bar_notification_info_maxnum = 2131296271;
			
			static Integer() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Interpolator {
			
			// aapt resource value: 0x7f0a0000
			public const int btn_checkbox_checked_mtrl_animation_interpolator_0 = 2131361792;
			
			// aapt resource value: 0x7f0a0001
			public const int btn_checkbox_checked_mtrl_animation_interpolator_1 = 2131361793;
			
			// aapt resource value: 0x7f0a0002
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_0 = 2131361794;
			
			// aapt resource value: 0x7f0a0003
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_1 = 2131361795;
			
			// aapt resource value: 0x7f0a0004
			public const int btn_radio_to_off_mtrl_animation_interpolator_0 = 2131361796;
			
			// aapt resource value: 0x7f0a0005
			public const int btn_radio_to_on_mtrl_animation_interpolator_0 = 2131361797;
			
			// aapt resource value: 0x7f0a0006
			public const int fast_out_slow_in = 2131361798;
			
			// aapt resource value: 0x7f0a0007
			public const int mtrl_fast_out_linear_in = 2131361799;
			
			// aapt resource value: 0x7f0a0008
			public const int mtrl_fast_out_slow_in = 2131361800;
			
			// aapt resource value: 0x7f0a0009
			public const int mtrl_linear = 2131361801;
			
			// aapt resource value: 0x7f0a000a
			public const int mtrl_linear_out_slow_in = 2131361802;
			
			static Interpolator() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f0b0000
			public const int abc_action_bar_title_item = 2131427328;
			
			// aapt resource value: 0x7f0b0001
			public const int abc_action_bar_up_container = 2131427329;
			
			// aapt resource value: 0x7f0b0002
			public const int abc_action_menu_item_layout = 2131427330;
			
			// aapt resource value: 0x7f0b0003
			public const int abc_action_menu_layout = 2131427331;
			
			// aapt resource value: 0x7f0b0004
			public const int abc_action_mode_bar = 2131427332;
			
			// aapt resource value: 0x7f0b0005
			public const int abc_action_mode_close_item_material = 2131427333;
			
			// aapt resource value: 0x7f0b0006
			public const int abc_activity_chooser_view = 2131427334;
			
			// aapt resource value: 0x7f0b0007
			public const int abc_activity_chooser_view_list_item = 2131427335;
			
			// aapt resource value: 0x7f0b0008
			public const int abc_alert_dialog_button_bar_material = 2131427336;
			
			// aapt resource value: 0x7f0b0009
			public const int abc_alert_dialog_material = 2131427337;
			
			// aapt resource value: 0x7f0b000a
			public const int abc_alert_dialog_title_material = 2131427338;
			
			// aapt resource value: 0x7f0b000b
			public const int abc_cascading_menu_item_layout = 2131427339;
			
			// aapt resource value: 0x7f0b000c
			public const int abc_dialog_title_material = 2131427340;
			
			// aapt resource value: 0x7f0b000d
			public const int abc_expanded_menu_layout = 2131427341;
			
			// aapt resource value: 0x7f0b000e
			public const int abc_list_menu_item_checkbox = 2131427342;
			
			// aapt resource value: 0x7f0b000f
			public const int abc_list_menu_item_icon = 2131427343;
			
			// aapt resource value: 0x7f0b0010
			public const int abc_list_menu_item_layout = 2131427344;
			
			// aapt resource value: 0x7f0b0011
			public const int abc_list_menu_item_radio = 2131427345;
			
			// aapt resource value: 0x7f0b0012
			public const int abc_popup_menu_header_item_layout = 2131427346;
			
			// aapt resource value: 0x7f0b0013
			public const int abc_popup_menu_item_layout = 2131427347;
			
			// aapt resource value: 0x7f0b0014
			public const int abc_screen_content_include = 2131427348;
			
			// aapt resource value: 0x7f0b0015
			public const int abc_screen_simple = 2131427349;
			
			// aapt resource value: 0x7f0b0016
			public const int abc_screen_simple_overlay_action_mode = 2131427350;
			
			// aapt resource value: 0x7f0b0017
			public const int abc_screen_toolbar = 2131427351;
			
			// aapt resource value: 0x7f0b0018
			public const int abc_search_dropdown_item_icons_2line = 2131427352;
			
			// aapt resource value: 0x7f0b0019
			public const int abc_search_view = 2131427353;
			
			// aapt resource value: 0x7f0b001a
			public const int abc_select_dialog_material = 2131427354;
			
			// aapt resource value: 0x7f0b001b
			public const int abc_tooltip = 2131427355;
			
			// aapt resource value: 0x7f0b001c
			public const int browser_actions_context_menu_page = 2131427356;
			
			// aapt resource value: 0x7f0b001d
			public const int browser_actions_context_menu_row = 2131427357;
			
			// aapt resource value: 0x7f0b001e
			public const int CancellationTest = 2131427358;
			
			// aapt resource value: 0x7f0b001f
			public const int ChangePasswordFragmentLayout = 2131427359;
			
			// aapt resource value: 0x7f0b0020
			public const int CreateAccountLayout = 2131427360;
			
			// aapt resource value: 0x7f0b0021
			public const int custom_dialog = 2131427361;
			
			// aapt resource value: 0x7f0b0022
			public const int CustomEmailValidationPopup = 2131427362;
			
			// aapt resource value: 0x7f0b0023
			public const int CustomPopup = 2131427363;
			
			// aapt resource value: 0x7f0b0024
			public const int CustomPopupDesgin = 2131427364;
			
			// aapt resource value: 0x7f0b0025
			public const int CustomPopupForConflictTrip = 2131427365;
			
			// aapt resource value: 0x7f0b0026
			public const int CustomPopupForDateTime = 2131427366;
			
			// aapt resource value: 0x7f0b0027
			public const int design_bottom_navigation_item = 2131427367;
			
			// aapt resource value: 0x7f0b0028
			public const int design_bottom_sheet_dialog = 2131427368;
			
			// aapt resource value: 0x7f0b0029
			public const int design_layout_snackbar = 2131427369;
			
			// aapt resource value: 0x7f0b002a
			public const int design_layout_snackbar_include = 2131427370;
			
			// aapt resource value: 0x7f0b002b
			public const int design_layout_tab_icon = 2131427371;
			
			// aapt resource value: 0x7f0b002c
			public const int design_layout_tab_text = 2131427372;
			
			// aapt resource value: 0x7f0b002d
			public const int design_menu_item_action_area = 2131427373;
			
			// aapt resource value: 0x7f0b002e
			public const int design_navigation_item = 2131427374;
			
			// aapt resource value: 0x7f0b002f
			public const int design_navigation_item_header = 2131427375;
			
			// aapt resource value: 0x7f0b0030
			public const int design_navigation_item_separator = 2131427376;
			
			// aapt resource value: 0x7f0b0031
			public const int design_navigation_item_subheader = 2131427377;
			
			// aapt resource value: 0x7f0b0032
			public const int design_navigation_menu = 2131427378;
			
			// aapt resource value: 0x7f0b0033
			public const int design_navigation_menu_item = 2131427379;
			
			// aapt resource value: 0x7f0b0034
			public const int design_text_input_password_icon = 2131427380;
			
			// aapt resource value: 0x7f0b0035
			public const int DriverAccountSetupLayout = 2131427381;
			
			// aapt resource value: 0x7f0b0036
			public const int DriverHomeFragment = 2131427382;
			
			// aapt resource value: 0x7f0b0037
			public const int DriverHomeLayout = 2131427383;
			
			// aapt resource value: 0x7f0b0038
			public const int DriverLocationLayout = 2131427384;
			
			// aapt resource value: 0x7f0b0039
			public const int DriverRiderDropOffLayout = 2131427385;
			
			// aapt resource value: 0x7f0b003a
			public const int DriverRiderPickupLayout = 2131427386;
			
			// aapt resource value: 0x7f0b003b
			public const int DriverRowLayout = 2131427387;
			
			// aapt resource value: 0x7f0b003c
			public const int DriverSettingsLayout = 2131427388;
			
			// aapt resource value: 0x7f0b003d
			public const int EmailValidationLayout = 2131427389;
			
			// aapt resource value: 0x7f0b003e
			public const int FingerPrintLoginLayout = 2131427390;
			
			// aapt resource value: 0x7f0b003f
			public const int FloatingWindowLayout = 2131427391;
			
			// aapt resource value: 0x7f0b0040
			public const int FollowNewTripsRowLayout = 2131427392;
			
			// aapt resource value: 0x7f0b0041
			public const int FontSIzePopupLayout = 2131427393;
			
			// aapt resource value: 0x7f0b0042
			public const int MemberAccountSetupDetailsLayout = 2131427394;
			
			// aapt resource value: 0x7f0b0043
			public const int MemberAccountSetupidentityLayout = 2131427395;
			
			// aapt resource value: 0x7f0b0044
			public const int MemberAccountSetupNotIdentifyLayout = 2131427396;
			
			// aapt resource value: 0x7f0b0045
			public const int MemberEditProfileFragmentLayout = 2131427397;
			
			// aapt resource value: 0x7f0b0046
			public const int MemberRateDriverFragmentLayout = 2131427398;
			
			// aapt resource value: 0x7f0b0047
			public const int MemberRequestTripRowLayout = 2131427399;
			
			// aapt resource value: 0x7f0b0048
			public const int MemberReservationHeaderLayout = 2131427400;
			
			// aapt resource value: 0x7f0b0049
			public const int MemberRowLayout = 2131427401;
			
			// aapt resource value: 0x7f0b004a
			public const int MemberSettingsLayout = 2131427402;
			
			// aapt resource value: 0x7f0b004b
			public const int MemberTrackDriverFragmentLayout = 2131427403;
			
			// aapt resource value: 0x7f0b004c
			public const int MemberTripCancellationLayoutFragment = 2131427404;
			
			// aapt resource value: 0x7f0b004d
			public const int MemberTripViewFragmentLayout = 2131427405;
			
			// aapt resource value: 0x7f0b004e
			public const int MemeberReservationOrderRowLayout = 2131427406;
			
			// aapt resource value: 0x7f0b004f
			public const int MenuRowIconLayout = 2131427407;
			
			// aapt resource value: 0x7f0b0050
			public const int MenuRowLayout = 2131427408;
			
			// aapt resource value: 0x7f0b0051
			public const int mtrl_layout_snackbar = 2131427409;
			
			// aapt resource value: 0x7f0b0052
			public const int mtrl_layout_snackbar_include = 2131427410;
			
			// aapt resource value: 0x7f0b0053
			public const int MultipleSelectionDialogLayout = 2131427411;
			
			// aapt resource value: 0x7f0b0054
			public const int MultipleSelectionLayout = 2131427412;
			
			// aapt resource value: 0x7f0b0055
			public const int MultiSelectionDialogLayout = 2131427413;
			
			// aapt resource value: 0x7f0b0056
			public const int NavigationPopup = 2131427414;
			
			// aapt resource value: 0x7f0b0057
			public const int notification_action = 2131427415;
			
			// aapt resource value: 0x7f0b0058
			public const int notification_action_tombstone = 2131427416;
			
			// aapt resource value: 0x7f0b0059
			public const int notification_media_action = 2131427417;
			
			// aapt resource value: 0x7f0b005a
			public const int notification_media_cancel_action = 2131427418;
			
			// aapt resource value: 0x7f0b005b
			public const int notification_template_big_media = 2131427419;
			
			// aapt resource value: 0x7f0b005c
			public const int notification_template_big_media_custom = 2131427420;
			
			// aapt resource value: 0x7f0b005d
			public const int notification_template_big_media_narrow = 2131427421;
			
			// aapt resource value: 0x7f0b005e
			public const int notification_template_big_media_narrow_custom = 2131427422;
			
			// aapt resource value: 0x7f0b005f
			public const int notification_template_custom_big = 2131427423;
			
			// aapt resource value: 0x7f0b0060
			public const int notification_template_icon_group = 2131427424;
			
			// aapt resource value: 0x7f0b0061
			public const int notification_template_lines_media = 2131427425;
			
			// aapt resource value: 0x7f0b0062
			public const int notification_template_media = 2131427426;
			
			// aapt resource value: 0x7f0b0063
			public const int notification_template_media_custom = 2131427427;
			
			// aapt resource value: 0x7f0b0064
			public const int notification_template_part_chronometer = 2131427428;
			
			// aapt resource value: 0x7f0b0065
			public const int notification_template_part_time = 2131427429;
			
			// aapt resource value: 0x7f0b0066
			public const int OverlayLayout = 2131427430;
			
			// aapt resource value: 0x7f0b0067
			public const int places_autocomplete_error_text = 2131427431;
			
			// aapt resource value: 0x7f0b0068
			public const int places_autocomplete_fragment = 2131427432;
			
			// aapt resource value: 0x7f0b0069
			public const int places_autocomplete_item_powered_by_google = 2131427433;
			
			// aapt resource value: 0x7f0b006a
			public const int places_autocomplete_item_prediction = 2131427434;
			
			// aapt resource value: 0x7f0b006b
			public const int places_autocomplete_main_fullscreen = 2131427435;
			
			// aapt resource value: 0x7f0b006c
			public const int places_autocomplete_main_overlay = 2131427436;
			
			// aapt resource value: 0x7f0b006d
			public const int places_autocomplete_progress = 2131427437;
			
			// aapt resource value: 0x7f0b006e
			public const int places_autocomplete_search_bar = 2131427438;
			
			// aapt resource value: 0x7f0b006f
			public const int ProviderAccountSetupDetailsLayout = 2131427439;
			
			// aapt resource value: 0x7f0b0070
			public const int ProviderAccountSetupLayout = 2131427440;
			
			// aapt resource value: 0x7f0b0071
			public const int ProviderEditProfileFragmentLayout = 2131427441;
			
			// aapt resource value: 0x7f0b0072
			public const int ProviderHomeFragment = 2131427442;
			
			// aapt resource value: 0x7f0b0073
			public const int ProviderHomeLayout = 2131427443;
			
			// aapt resource value: 0x7f0b0074
			public const int ProviderTrackDriverFragmentLayout = 2131427444;
			
			// aapt resource value: 0x7f0b0075
			public const int ProviderTripSearchFragmentLayout = 2131427445;
			
			// aapt resource value: 0x7f0b0076
			public const int ProviderTripSearchResultFragmentLayout = 2131427446;
			
			// aapt resource value: 0x7f0b0077
			public const int ProviderTripViewFragmentLayout = 2131427447;
			
			// aapt resource value: 0x7f0b0078
			public const int RateYourRideTest = 2131427448;
			
			// aapt resource value: 0x7f0b0079
			public const int RequestTripFirstLayout = 2131427449;
			
			// aapt resource value: 0x7f0b007a
			public const int RequestTripForAdditionalAppointmentLayout = 2131427450;
			
			// aapt resource value: 0x7f0b007b
			public const int RequestTripForAdditionalAppointmentTripListLayout = 2131427451;
			
			// aapt resource value: 0x7f0b007c
			public const int RequestTripForAppointmentDropoffRoutelayout = 2131427452;
			
			// aapt resource value: 0x7f0b007d
			public const int RequestTripForAppointmentInformationLayout = 2131427453;
			
			// aapt resource value: 0x7f0b007e
			public const int RequestTripForAppointmentLayout = 2131427454;
			
			// aapt resource value: 0x7f0b007f
			public const int RequestTripForAppointmentRouteLayout = 2131427455;
			
			// aapt resource value: 0x7f0b0080
			public const int RequestTripForAssistantWalkLayout = 2131427456;
			
			// aapt resource value: 0x7f0b0081
			public const int RequestTripForConfirmAppointmentDropOffRouteLayout = 2131427457;
			
			// aapt resource value: 0x7f0b0082
			public const int RequestTripForConfirmAppointmentRouteLayout = 2131427458;
			
			// aapt resource value: 0x7f0b0083
			public const int RequestTripForConfirmPickUpTimeLayout = 2131427459;
			
			// aapt resource value: 0x7f0b0084
			public const int RequestTripForCreateTag = 2131427460;
			
			// aapt resource value: 0x7f0b0085
			public const int RequestTripForMultipleLayout = 2131427461;
			
			// aapt resource value: 0x7f0b0086
			public const int RequestTripForPickUpTimeLayout = 2131427462;
			
			// aapt resource value: 0x7f0b0087
			public const int RequestTripForReturnPickUpTripLayout = 2131427463;
			
			// aapt resource value: 0x7f0b0088
			public const int RequestTripForReturnTripLayout = 2131427464;
			
			// aapt resource value: 0x7f0b0089
			public const int RequestTripForReturnTripRouteLayout = 2131427465;
			
			// aapt resource value: 0x7f0b008a
			public const int RequestTripForReviewTripRequestLayout = 2131427466;
			
			// aapt resource value: 0x7f0b008b
			public const int RequestTripForWalkLayout = 2131427467;
			
			// aapt resource value: 0x7f0b008c
			public const int RequestTripForWheelChairLayout = 2131427468;
			
			// aapt resource value: 0x7f0b008d
			public const int ReservationOrderDetailLayout = 2131427469;
			
			// aapt resource value: 0x7f0b008e
			public const int ResetPasswordLayout = 2131427470;
			
			// aapt resource value: 0x7f0b008f
			public const int select_dialog_item_material = 2131427471;
			
			// aapt resource value: 0x7f0b0090
			public const int select_dialog_multichoice_material = 2131427472;
			
			// aapt resource value: 0x7f0b0091
			public const int select_dialog_singlechoice_material = 2131427473;
			
			// aapt resource value: 0x7f0b0092
			public const int SignInLayout = 2131427474;
			
			// aapt resource value: 0x7f0b0093
			public const int spinner_item = 2131427475;
			
			// aapt resource value: 0x7f0b0094
			public const int spinner_item_selected = 2131427476;
			
			// aapt resource value: 0x7f0b0095
			public const int spinnerItem_layout = 2131427477;
			
			// aapt resource value: 0x7f0b0096
			public const int spinnerItemForCreateTag = 2131427478;
			
			// aapt resource value: 0x7f0b0097
			public const int StateDialogLayout = 2131427479;
			
			// aapt resource value: 0x7f0b0098
			public const int StateRowLayout = 2131427480;
			
			// aapt resource value: 0x7f0b0099
			public const int support_simple_spinner_dropdown_item = 2131427481;
			
			// aapt resource value: 0x7f0b009a
			public const int TermsConditionsLayout = 2131427482;
			
			// aapt resource value: 0x7f0b009b
			public const int TestAlertLayout = 2131427483;
			
			// aapt resource value: 0x7f0b009c
			public const int TestLayout = 2131427484;
			
			// aapt resource value: 0x7f0b009d
			public const int TestTabLayout = 2131427485;
			
			// aapt resource value: 0x7f0b009e
			public const int TimePickerSpinnerView = 2131427486;
			
			// aapt resource value: 0x7f0b009f
			public const int TripsListFragmentLayout = 2131427487;
			
			// aapt resource value: 0x7f0b00a0
			public const int TripsRowLayout = 2131427488;
			
			// aapt resource value: 0x7f0b00a1
			public const int UploadPicturePopup = 2131427489;
			
			// aapt resource value: 0x7f0b00a2
			public const int UserTextInputPopUp = 2131427490;
			
			// aapt resource value: 0x7f0b00a3
			public const int ValidateMemberDialogLayout = 2131427491;
			
			static Layout() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class Raw {
			
			// aapt resource value: 0x7f0c0000
			public const int places_keep = 2131492864;
			
			static Raw() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f0d0000
			public const int AcceptTermsConditions = 2131558400;
			
			// aapt resource value: 0x7f0d0001
			public const int AccountCreated = 2131558401;
			
			// aapt resource value: 0x7f0d0002
			public const int AccountUpdated = 2131558402;
			
			// aapt resource value: 0x7f0d0003
			public const int ActivatedTripMSG = 2131558403;
			
			// aapt resource value: 0x7f0d0004
			public const int AddProviderTrips = 2131558404;
			
			// aapt resource value: 0x7f0d0005
			public const int AppointmentTimeMessage = 2131558405;
			
			// aapt resource value: 0x7f0d0006
			public const int Appt = 2131558406;
			
			// aapt resource value: 0x7f0d0007
			public const int Authorization = 2131558407;
			
			// aapt resource value: 0x7f0d0008
			public const int Boundary = 2131558408;
			
			// aapt resource value: 0x7f0d0009
			public const int BusinessMobileNumberMessage = 2131558409;
			
			// aapt resource value: 0x7f0d000a
			public const int CHANGEPASSWORD = 2131558410;
			
			// aapt resource value: 0x7f0d000b
			public const int CONFIRMSERVICEHeader = 2131558411;
			
			// aapt resource value: 0x7f0d000c
			public const int CallCallcenter = 2131558412;
			
			// aapt resource value: 0x7f0d000d
			public const int CallNotSupported = 2131558413;
			
			// aapt resource value: 0x7f0d000e
			public const int ChangePassword = 2131558414;
			
			// aapt resource value: 0x7f0d000f
			public const int ChangePassword1 = 2131558415;
			
			// aapt resource value: 0x7f0d0010
			public const int ChangeYourPassword = 2131558416;
			
			// aapt resource value: 0x7f0d0011
			public const int CheckFingerPrintValue = 2131558417;
			
			// aapt resource value: 0x7f0d0012
			public const int Code = 2131558418;
			
			// aapt resource value: 0x7f0d0013
			public const int ConfirmCancellation = 2131558419;
			
			// aapt resource value: 0x7f0d0014
			public const int ContentDashType = 2131558420;
			
			// aapt resource value: 0x7f0d0015
			public const int ContentType = 2131558421;
			
			// aapt resource value: 0x7f0d0016
			public const int CopyToClipboard = 2131558422;
			
			// aapt resource value: 0x7f0d0017
			public const int CreateMember = 2131558423;
			
			// aapt resource value: 0x7f0d0018
			public const int CreateProvider = 2131558424;
			
			// aapt resource value: 0x7f0d0019
			public const int CurrentTrips = 2131558425;
			
			// aapt resource value: 0x7f0d001a
			public const int DO = 2131558426;
			
			// aapt resource value: 0x7f0d001b
			public const int DOB = 2131558427;
			
			// aapt resource value: 0x7f0d001c
			public const int DateFormat = 2131558428;
			
			// aapt resource value: 0x7f0d001d
			public const int DateOfService = 2131558429;
			
			// aapt resource value: 0x7f0d001e
			public const int Driver = 2131558430;
			
			// aapt resource value: 0x7f0d001f
			public const int DriverAssignedTrips = 2131558431;
			
			// aapt resource value: 0x7f0d0020
			public const int DriverCompleteTrip = 2131558432;
			
			// aapt resource value: 0x7f0d0021
			public const int DriverInformationMessage = 2131558433;
			
			// aapt resource value: 0x7f0d0022
			public const int DriverLocation = 2131558434;
			
			// aapt resource value: 0x7f0d0023
			public const int EDITPROFILE = 2131558435;
			
			// aapt resource value: 0x7f0d0024
			public const int EditProfile = 2131558436;
			
			// aapt resource value: 0x7f0d0025
			public const int Email = 2131558437;
			
			// aapt resource value: 0x7f0d0026
			public const int EnableFingerPrintMSG = 2131558438;
			
			// aapt resource value: 0x7f0d0027
			public const int ErrorMsgTitle = 2131558439;
			
			// aapt resource value: 0x7f0d0028
			public const int ExceptionInAPI = 2131558440;
			
			// aapt resource value: 0x7f0d0029
			public const int ExpiredPassword = 2131558441;
			
			// aapt resource value: 0x7f0d002a
			public const int FOLLOWNEWTRIP = 2131558442;
			
			// aapt resource value: 0x7f0d002b
			public const int FavRadioStation = 2131558443;
			
			// aapt resource value: 0x7f0d002c
			public const int FlexCardSuffix = 2131558444;
			
			// aapt resource value: 0x7f0d002d
			public const int FollowATrip = 2131558445;
			
			// aapt resource value: 0x7f0d002e
			public const int ForgotPasswordMessage = 2131558446;
			
			// aapt resource value: 0x7f0d002f
			public const int ForgotPasswordemail = 2131558447;
			
			// aapt resource value: 0x7f0d0030
			public const int GET = 2131558448;
			
			// aapt resource value: 0x7f0d0031
			public const int GeneralErrorMessage = 2131558449;
			
			// aapt resource value: 0x7f0d0032
			public const int GetMemberAndDriverDetail = 2131558450;
			
			// aapt resource value: 0x7f0d0033
			public const int GetMemberDetail = 2131558451;
			
			// aapt resource value: 0x7f0d0034
			public const int GetProviderDetailAPI = 2131558452;
			
			// aapt resource value: 0x7f0d0035
			public const int GetProviderFollowTripAPI = 2131558453;
			
			// aapt resource value: 0x7f0d0036
			public const int GetSubContractorDriverTrips = 2131558454;
			
			// aapt resource value: 0x7f0d0037
			public const int GotoSetting = 2131558455;
			
			// aapt resource value: 0x7f0d0038
			public const int HasError = 2131558456;
			
			// aapt resource value: 0x7f0d0039
			public const int ImageContentName = 2131558457;
			
			// aapt resource value: 0x7f0d003a
			public const int IncorrectConfirmPassword = 2131558458;
			
			// aapt resource value: 0x7f0d003b
			public const int IncorrectOTP = 2131558459;
			
			// aapt resource value: 0x7f0d003c
			public const int IncorrectValidationMessage = 2131558460;
			
			// aapt resource value: 0x7f0d003d
			public const int Information = 2131558461;
			
			// aapt resource value: 0x7f0d003e
			public const int InsuranceId = 2131558462;
			
			// aapt resource value: 0x7f0d003f
			public const int InsuranceIdFormat = 2131558463;
			
			// aapt resource value: 0x7f0d0040
			public const int InvalidCVVLength = 2131558464;
			
			// aapt resource value: 0x7f0d0041
			public const int InvalidCardNumber = 2131558465;
			
			// aapt resource value: 0x7f0d0042
			public const int InvalidConfirmPassword = 2131558466;
			
			// aapt resource value: 0x7f0d0043
			public const int InvalidCouponCode = 2131558467;
			
			// aapt resource value: 0x7f0d0044
			public const int InvalidCredential = 2131558468;
			
			// aapt resource value: 0x7f0d0045
			public const int InvalidEmail = 2131558469;
			
			// aapt resource value: 0x7f0d0046
			public const int InvalidExpiry = 2131558470;
			
			// aapt resource value: 0x7f0d0047
			public const int InvalidInput = 2131558471;
			
			// aapt resource value: 0x7f0d0048
			public const int InvalidMobile = 2131558472;
			
			// aapt resource value: 0x7f0d0049
			public const int InvalidPassword = 2131558473;
			
			// aapt resource value: 0x7f0d004a
			public const int InvalidZip = 2131558474;
			
			// aapt resource value: 0x7f0d004b
			public const int InvalidZipLength = 2131558475;
			
			// aapt resource value: 0x7f0d004c
			public const int IssueWithSubmitTripMessage = 2131558476;
			
			// aapt resource value: 0x7f0d004d
			public const int Logout = 2131558477;
			
			// aapt resource value: 0x7f0d004e
			public const int LogoutAPI = 2131558478;
			
			// aapt resource value: 0x7f0d004f
			public const int MEMBERHOME = 2131558479;
			
			// aapt resource value: 0x7f0d0050
			public const int MEMBERRATEDRIVER = 2131558480;
			
			// aapt resource value: 0x7f0d0051
			public const int MEMBERTRACKDRIVER = 2131558481;
			
			// aapt resource value: 0x7f0d0052
			public const int MEMBERTRIPVIEW = 2131558482;
			
			// aapt resource value: 0x7f0d0053
			public const int MYRESERVATIONS = 2131558483;
			
			// aapt resource value: 0x7f0d0054
			public const int MemberCallCenterNumber = 2131558484;
			
			// aapt resource value: 0x7f0d0055
			public const int MemberCancellation = 2131558485;
			
			// aapt resource value: 0x7f0d0056
			public const int MemberCreatedMessage = 2131558486;
			
			// aapt resource value: 0x7f0d0057
			public const int MemberEmailId = 2131558487;
			
			// aapt resource value: 0x7f0d0058
			public const int MemberId = 2131558488;
			
			// aapt resource value: 0x7f0d0059
			public const int MemberInformationBodyText = 2131558489;
			
			// aapt resource value: 0x7f0d005a
			public const int MemberInformationHeader = 2131558490;
			
			// aapt resource value: 0x7f0d005b
			public const int MemberNotConfirmed = 2131558491;
			
			// aapt resource value: 0x7f0d005c
			public const int MemberSettingNotSaved = 2131558492;
			
			// aapt resource value: 0x7f0d005d
			public const int MemberSettingSaved = 2131558493;
			
			// aapt resource value: 0x7f0d005e
			public const int MemberSuccesMessage = 2131558494;
			
			// aapt resource value: 0x7f0d005f
			public const int MobileNumberMessage = 2131558495;
			
			// aapt resource value: 0x7f0d0060
			public const int MsgApologize = 2131558496;
			
			// aapt resource value: 0x7f0d0061
			public const int NetworkError = 2131558497;
			
			// aapt resource value: 0x7f0d0062
			public const int NewReservation = 2131558498;
			
			// aapt resource value: 0x7f0d0063
			public const int Note = 2131558499;
			
			// aapt resource value: 0x7f0d0064
			public const int NotificaionTitleMSG = 2131558500;
			
			// aapt resource value: 0x7f0d0065
			public const int Notification24Hours = 2131558501;
			
			// aapt resource value: 0x7f0d0066
			public const int NotificationInvalid = 2131558502;
			
			// aapt resource value: 0x7f0d0067
			public const int NotificationTriplegId = 2131558503;
			
			// aapt resource value: 0x7f0d0068
			public const int NotificationUserName = 2131558504;
			
			// aapt resource value: 0x7f0d0069
			public const int OTPSent = 2131558505;
			
			// aapt resource value: 0x7f0d006a
			public const int PROVIDERHOME = 2131558506;
			
			// aapt resource value: 0x7f0d006b
			public const int PROVIDERTRACKDRIVER = 2131558507;
			
			// aapt resource value: 0x7f0d006c
			public const int PU = 2131558508;
			
			// aapt resource value: 0x7f0d006d
			public const int Password = 2131558509;
			
			// aapt resource value: 0x7f0d006e
			public const int PasswordChanged = 2131558510;
			
			// aapt resource value: 0x7f0d006f
			public const int PasswordCriteria = 2131558511;
			
			// aapt resource value: 0x7f0d0070
			public const int PasswordRCriteria = 2131558512;
			
			// aapt resource value: 0x7f0d0071
			public const int PasswordRequirment = 2131558513;
			
			// aapt resource value: 0x7f0d0072
			public const int PastTrips = 2131558514;
			
			// aapt resource value: 0x7f0d0073
			public const int PendingTrips = 2131558515;
			
			// aapt resource value: 0x7f0d0074
			public const int PermissionCameraInternalStorage = 2131558516;
			
			// aapt resource value: 0x7f0d0075
			public const int PermissionInternalStorage = 2131558517;
			
			// aapt resource value: 0x7f0d0076
			public const int PleasewaitMSG = 2131558518;
			
			// aapt resource value: 0x7f0d0077
			public const int ProfileUpdated = 2131558519;
			
			// aapt resource value: 0x7f0d0078
			public const int RATEYOURRIDE = 2131558520;
			
			// aapt resource value: 0x7f0d0079
			public const int RESERVATIONDETAILS = 2131558521;
			
			// aapt resource value: 0x7f0d007a
			public const int RateYourRide = 2131558522;
			
			// aapt resource value: 0x7f0d007b
			public const int RequestTripHeader = 2131558523;
			
			// aapt resource value: 0x7f0d007c
			public const int RequestTripPopupBody = 2131558524;
			
			// aapt resource value: 0x7f0d007d
			public const int RequestcompleteMessgae = 2131558525;
			
			// aapt resource value: 0x7f0d007e
			public const int RequireAddress = 2131558526;
			
			// aapt resource value: 0x7f0d007f
			public const int RequireAddress1 = 2131558527;
			
			// aapt resource value: 0x7f0d0080
			public const int RequireAddress2 = 2131558528;
			
			// aapt resource value: 0x7f0d0081
			public const int RequireAmount = 2131558529;
			
			// aapt resource value: 0x7f0d0082
			public const int RequireAuthorizationCode = 2131558530;
			
			// aapt resource value: 0x7f0d0083
			public const int RequireCVV = 2131558531;
			
			// aapt resource value: 0x7f0d0084
			public const int RequireCardHolderName = 2131558532;
			
			// aapt resource value: 0x7f0d0085
			public const int RequireCardNumber = 2131558533;
			
			// aapt resource value: 0x7f0d0086
			public const int RequireCity = 2131558534;
			
			// aapt resource value: 0x7f0d0087
			public const int RequireCompany = 2131558535;
			
			// aapt resource value: 0x7f0d0088
			public const int RequireConfirmPassword = 2131558536;
			
			// aapt resource value: 0x7f0d0089
			public const int RequireCouponCode = 2131558537;
			
			// aapt resource value: 0x7f0d008a
			public const int RequireDob = 2131558538;
			
			// aapt resource value: 0x7f0d008b
			public const int RequireEmail = 2131558539;
			
			// aapt resource value: 0x7f0d008c
			public const int RequireExpiry = 2131558540;
			
			// aapt resource value: 0x7f0d008d
			public const int RequireField = 2131558541;
			
			// aapt resource value: 0x7f0d008e
			public const int RequireFirstName = 2131558542;
			
			// aapt resource value: 0x7f0d008f
			public const int RequireInsuranceId = 2131558543;
			
			// aapt resource value: 0x7f0d0090
			public const int RequireLastName = 2131558544;
			
			// aapt resource value: 0x7f0d0091
			public const int RequireMessage = 2131558545;
			
			// aapt resource value: 0x7f0d0092
			public const int RequireMobile = 2131558546;
			
			// aapt resource value: 0x7f0d0093
			public const int RequirePassword = 2131558547;
			
			// aapt resource value: 0x7f0d0094
			public const int RequireState = 2131558548;
			
			// aapt resource value: 0x7f0d0095
			public const int RequireSuite = 2131558549;
			
			// aapt resource value: 0x7f0d0096
			public const int RequireValidationCode = 2131558550;
			
			// aapt resource value: 0x7f0d0097
			public const int RequireZip = 2131558551;
			
			// aapt resource value: 0x7f0d0098
			public const int ReservationHeader = 2131558552;
			
			// aapt resource value: 0x7f0d0099
			public const int ReturnRideText = 2131558553;
			
			// aapt resource value: 0x7f0d009a
			public const int SETTINGS = 2131558554;
			
			// aapt resource value: 0x7f0d009b
			public const int SaveChanges = 2131558555;
			
			// aapt resource value: 0x7f0d009c
			public const int Sch = 2131558556;
			
			// aapt resource value: 0x7f0d009d
			public const int SearchField = 2131558557;
			
			// aapt resource value: 0x7f0d009e
			public const int SelectPaymentMethod = 2131558558;
			
			// aapt resource value: 0x7f0d009f
			public const int Selectphoto = 2131558559;
			
			// aapt resource value: 0x7f0d00a0
			public const int ServiceError = 2131558560;
			
			// aapt resource value: 0x7f0d00a1
			public const int SettingsChangesSaved = 2131558561;
			
			// aapt resource value: 0x7f0d00a2
			public const int SomethingWentWrong = 2131558562;
			
			// aapt resource value: 0x7f0d00a3
			public const int States = 2131558563;
			
			// aapt resource value: 0x7f0d00a4
			public const int StatusCode = 2131558564;
			
			// aapt resource value: 0x7f0d00a5
			public const int SubContractorDriver = 2131558565;
			
			// aapt resource value: 0x7f0d00a6
			public const int SuccessOnGift = 2131558566;
			
			// aapt resource value: 0x7f0d00a7
			public const int SuccessOnNotification = 2131558567;
			
			// aapt resource value: 0x7f0d00a8
			public const int TRIPCONFLICTBodyText = 2131558568;
			
			// aapt resource value: 0x7f0d00a9
			public const int TRIPCONFLICTHeader = 2131558569;
			
			// aapt resource value: 0x7f0d00aa
			public const int TermConditionText = 2131558570;
			
			// aapt resource value: 0x7f0d00ab
			public const int Termsandconditionnotaccepted = 2131558571;
			
			// aapt resource value: 0x7f0d00ac
			public const int TitleChangePassword = 2131558572;
			
			// aapt resource value: 0x7f0d00ad
			public const int TitleEditProfile = 2131558573;
			
			// aapt resource value: 0x7f0d00ae
			public const int TripApprovedMessage = 2131558574;
			
			// aapt resource value: 0x7f0d00af
			public const int TripInformationBodyText = 2131558575;
			
			// aapt resource value: 0x7f0d00b0
			public const int TripInformationHeader = 2131558576;
			
			// aapt resource value: 0x7f0d00b1
			public const int TripLegId = 2131558577;
			
			// aapt resource value: 0x7f0d00b2
			public const int TripNotAvailable = 2131558578;
			
			// aapt resource value: 0x7f0d00b3
			public const int TripNotAvailablePulldown = 2131558579;
			
			// aapt resource value: 0x7f0d00b4
			public const int TripPendingMessage = 2131558580;
			
			// aapt resource value: 0x7f0d00b5
			public const int TripRejectedMessage = 2131558581;
			
			// aapt resource value: 0x7f0d00b6
			public const int TripSearchResultInstruction = 2131558582;
			
			// aapt resource value: 0x7f0d00b7
			public const int TripsAdded = 2131558583;
			
			// aapt resource value: 0x7f0d00b8
			public const int TryAgainMSG = 2131558584;
			
			// aapt resource value: 0x7f0d00b9
			public const int UNABLEREQUESTTRIPHeader = 2131558585;
			
			// aapt resource value: 0x7f0d00ba
			public const int Unabletoconnect = 2131558586;
			
			// aapt resource value: 0x7f0d00bb
			public const int UnauthorizedCode = 2131558587;
			
			// aapt resource value: 0x7f0d00bc
			public const int UndefinedRole = 2131558588;
			
			// aapt resource value: 0x7f0d00bd
			public const int UpdateMemberProfile = 2131558589;
			
			// aapt resource value: 0x7f0d00be
			public const int UpdatePassword = 2131558590;
			
			// aapt resource value: 0x7f0d00bf
			public const int UpdateProviderAPI = 2131558591;
			
			// aapt resource value: 0x7f0d00c0
			public const int Upload1MB = 2131558592;
			
			// aapt resource value: 0x7f0d00c1
			public const int ValidationCode = 2131558593;
			
			// aapt resource value: 0x7f0d00c2
			public const int VerifyCode = 2131558594;
			
			// aapt resource value: 0x7f0d00c3
			public const int WalkDescriptionMessage = 2131558595;
			
			// aapt resource value: 0x7f0d00c4
			public const int WhiteSpaceCheck = 2131558596;
			
			// aapt resource value: 0x7f0d00c5
			public const int Youareon = 2131558597;
			
			// aapt resource value: 0x7f0d00c6
			public const int ZipCode = 2131558598;
			
			// aapt resource value: 0x7f0d00c7
			public const int abc_action_bar_home_description = 2131558599;
			
			// aapt resource value: 0x7f0d00c8
			public const int abc_action_bar_up_description = 2131558600;
			
			// aapt resource value: 0x7f0d00c9
			public const int abc_action_menu_overflow_description = 2131558601;
			
			// aapt resource value: 0x7f0d00ca
			public const int abc_action_mode_done = 2131558602;
			
			// aapt resource value: 0x7f0d00cb
			public const int abc_activity_chooser_view_see_all = 2131558603;
			
			// aapt resource value: 0x7f0d00cc
			public const int abc_activitychooserview_choose_application = 2131558604;
			
			// aapt resource value: 0x7f0d00cd
			public const int abc_capital_off = 2131558605;
			
			// aapt resource value: 0x7f0d00ce
			public const int abc_capital_on = 2131558606;
			
			// aapt resource value: 0x7f0d00cf
			public const int abc_menu_alt_shortcut_label = 2131558607;
			
			// aapt resource value: 0x7f0d00d0
			public const int abc_menu_ctrl_shortcut_label = 2131558608;
			
			// aapt resource value: 0x7f0d00d1
			public const int abc_menu_delete_shortcut_label = 2131558609;
			
			// aapt resource value: 0x7f0d00d2
			public const int abc_menu_enter_shortcut_label = 2131558610;
			
			// aapt resource value: 0x7f0d00d3
			public const int abc_menu_function_shortcut_label = 2131558611;
			
			// aapt resource value: 0x7f0d00d4
			public const int abc_menu_meta_shortcut_label = 2131558612;
			
			// aapt resource value: 0x7f0d00d5
			public const int abc_menu_shift_shortcut_label = 2131558613;
			
			// aapt resource value: 0x7f0d00d6
			public const int abc_menu_space_shortcut_label = 2131558614;
			
			// aapt resource value: 0x7f0d00d7
			public const int abc_menu_sym_shortcut_label = 2131558615;
			
			// aapt resource value: 0x7f0d00d8
			public const int abc_prepend_shortcut_label = 2131558616;
			
			// aapt resource value: 0x7f0d00d9
			public const int abc_search_hint = 2131558617;
			
			// aapt resource value: 0x7f0d00da
			public const int abc_searchview_description_clear = 2131558618;
			
			// aapt resource value: 0x7f0d00db
			public const int abc_searchview_description_query = 2131558619;
			
			// aapt resource value: 0x7f0d00dc
			public const int abc_searchview_description_search = 2131558620;
			
			// aapt resource value: 0x7f0d00dd
			public const int abc_searchview_description_submit = 2131558621;
			
			// aapt resource value: 0x7f0d00de
			public const int abc_searchview_description_voice = 2131558622;
			
			// aapt resource value: 0x7f0d00df
			public const int abc_shareactionprovider_share_with = 2131558623;
			
			// aapt resource value: 0x7f0d00e0
			public const int abc_shareactionprovider_share_with_application = 2131558624;
			
			// aapt resource value: 0x7f0d00e1
			public const int abc_toolbar_collapse_description = 2131558625;
			
			// aapt resource value: 0x7f0d00e2
			public const int appbar_scrolling_view_behavior = 2131558626;
			
			// aapt resource value: 0x7f0d00e3
			public const int applicationjson = 2131558627;
			
			// aapt resource value: 0x7f0d00e4
			public const int bottom_sheet_behavior = 2131558628;
			
			// aapt resource value: 0x7f0d00e5
			public const int btnArrived = 2131558629;
			
			// aapt resource value: 0x7f0d00e6
			public const int btnBack = 2131558630;
			
			// aapt resource value: 0x7f0d00e7
			public const int btnCREATEANACCOUNT = 2131558631;
			
			// aapt resource value: 0x7f0d00e8
			public const int btnCallCenter = 2131558632;
			
			// aapt resource value: 0x7f0d00e9
			public const int btnCallDest = 2131558633;
			
			// aapt resource value: 0x7f0d00ea
			public const int btnCallRider = 2131558634;
			
			// aapt resource value: 0x7f0d00eb
			public const int btnCallTrackDriver = 2131558635;
			
			// aapt resource value: 0x7f0d00ec
			public const int btnCalldispatch = 2131558636;
			
			// aapt resource value: 0x7f0d00ed
			public const int btnCancel = 2131558637;
			
			// aapt resource value: 0x7f0d00ee
			public const int btnComplete = 2131558638;
			
			// aapt resource value: 0x7f0d00ef
			public const int btnDone = 2131558639;
			
			// aapt resource value: 0x7f0d00f0
			public const int btnForgotLINK = 2131558640;
			
			// aapt resource value: 0x7f0d00f1
			public const int btnGo = 2131558641;
			
			// aapt resource value: 0x7f0d00f2
			public const int btnLogout = 2131558642;
			
			// aapt resource value: 0x7f0d00f3
			public const int btnNoShow = 2131558643;
			
			// aapt resource value: 0x7f0d00f4
			public const int btnOK = 2131558644;
			
			// aapt resource value: 0x7f0d00f5
			public const int btnSIGNIN = 2131558645;
			
			// aapt resource value: 0x7f0d00f6
			public const int btnUpdate = 2131558646;
			
			// aapt resource value: 0x7f0d00f7
			public const int btnValidateLogin = 2131558647;
			
			// aapt resource value: 0x7f0d00f8
			public const int btnpickImage = 2131558648;
			
			// aapt resource value: 0x7f0d00f9
			public const int changeImage = 2131558649;
			
			// aapt resource value: 0x7f0d00fa
			public const int changePlan = 2131558650;
			
			// aapt resource value: 0x7f0d00fb
			public const int character_counter_content_description = 2131558651;
			
			// aapt resource value: 0x7f0d00fc
			public const int character_counter_pattern = 2131558652;
			
			// aapt resource value: 0x7f0d00fd
			public const int code = 2131558653;
			
			// aapt resource value: 0x7f0d00fe
			public const int common_google_play_services_enable_button = 2131558654;
			
			// aapt resource value: 0x7f0d00ff
			public const int common_google_play_services_enable_text = 2131558655;
			
			// aapt resource value: 0x7f0d0100
			public const int common_google_play_services_enable_title = 2131558656;
			
			// aapt resource value: 0x7f0d0101
			public const int common_google_play_services_install_button = 2131558657;
			
			// aapt resource value: 0x7f0d0102
			public const int common_google_play_services_install_text = 2131558658;
			
			// aapt resource value: 0x7f0d0103
			public const int common_google_play_services_install_title = 2131558659;
			
			// aapt resource value: 0x7f0d0104
			public const int common_google_play_services_notification_channel_name = 2131558660;
			
			// aapt resource value: 0x7f0d0105
			public const int common_google_play_services_notification_ticker = 2131558661;
			
			// aapt resource value: 0x7f0d0106
			public const int common_google_play_services_unknown_issue = 2131558662;
			
			// aapt resource value: 0x7f0d0107
			public const int common_google_play_services_unsupported_text = 2131558663;
			
			// aapt resource value: 0x7f0d0108
			public const int common_google_play_services_update_button = 2131558664;
			
			// aapt resource value: 0x7f0d0109
			public const int common_google_play_services_update_text = 2131558665;
			
			// aapt resource value: 0x7f0d010a
			public const int common_google_play_services_update_title = 2131558666;
			
			// aapt resource value: 0x7f0d010b
			public const int common_google_play_services_updating_text = 2131558667;
			
			// aapt resource value: 0x7f0d010c
			public const int common_google_play_services_wear_update_text = 2131558668;
			
			// aapt resource value: 0x7f0d010d
			public const int common_open_on_phone = 2131558669;
			
			// aapt resource value: 0x7f0d010e
			public const int common_signin_button_text = 2131558670;
			
			// aapt resource value: 0x7f0d010f
			public const int common_signin_button_text_long = 2131558671;
			
			// aapt resource value: 0x7f0d0110
			public const int copy_toast_msg = 2131558672;
			
			// aapt resource value: 0x7f0d0111
			public const int current = 2131558673;
			
			// aapt resource value: 0x7f0d0112
			public const int default_web_client_id = 2131558674;
			
			// aapt resource value: 0x7f0d0113
			public const int driverMemberDetail = 2131558675;
			
			// aapt resource value: 0x7f0d0114
			public const int email = 2131558676;
			
			// aapt resource value: 0x7f0d0115
			public const int fab_transformation_scrim_behavior = 2131558677;
			
			// aapt resource value: 0x7f0d0116
			public const int fab_transformation_sheet_behavior = 2131558678;
			
			// aapt resource value: 0x7f0d0117
			public const int fallback_menu_item_copy_link = 2131558679;
			
			// aapt resource value: 0x7f0d0118
			public const int fallback_menu_item_open_in_browser = 2131558680;
			
			// aapt resource value: 0x7f0d0119
			public const int fallback_menu_item_share_link = 2131558681;
			
			// aapt resource value: 0x7f0d011a
			public const int fcm_fallback_notification_channel_label = 2131558682;
			
			// aapt resource value: 0x7f0d011b
			public const int firebase_database_url = 2131558683;
			
			// aapt resource value: 0x7f0d011c
			public const int gcm_defaultSenderId = 2131558684;
			
			// aapt resource value: 0x7f0d011d
			public const int googleNavigation = 2131558685;
			
			// aapt resource value: 0x7f0d011e
			public const int google_api_key = 2131558686;
			
			// aapt resource value: 0x7f0d011f
			public const int google_app_id = 2131558687;
			
			// aapt resource value: 0x7f0d0120
			public const int google_crash_reporting_api_key = 2131558688;
			
			// aapt resource value: 0x7f0d0121
			public const int google_storage_bucket = 2131558689;
			
			// aapt resource value: 0x7f0d0122
			public const int headingDriverLocation = 2131558690;
			
			// aapt resource value: 0x7f0d0123
			public const int headingDriverdropoff = 2131558691;
			
			// aapt resource value: 0x7f0d0124
			public const int headingDriverpickup = 2131558692;
			
			// aapt resource value: 0x7f0d0125
			public const int headingEmailValidation = 2131558693;
			
			// aapt resource value: 0x7f0d0126
			public const int hide_bottom_view_on_scroll_behavior = 2131558694;
			
			// aapt resource value: 0x7f0d0127
			public const int hintConfirmPassword = 2131558695;
			
			// aapt resource value: 0x7f0d0128
			public const int hintCurrentPassword = 2131558696;
			
			// aapt resource value: 0x7f0d0129
			public const int hintNewPassword = 2131558697;
			
			// aapt resource value: 0x7f0d012a
			public const int invalidRedemptionCode = 2131558698;
			
			// aapt resource value: 0x7f0d012b
			public const int lblAt = 2131558699;
			
			// aapt resource value: 0x7f0d012c
			public const int lblDO = 2131558700;
			
			// aapt resource value: 0x7f0d012d
			public const int lblDate = 2131558701;
			
			// aapt resource value: 0x7f0d012e
			public const int lblDriverNotes = 2131558702;
			
			// aapt resource value: 0x7f0d012f
			public const int lblEnterValidationCode = 2131558703;
			
			// aapt resource value: 0x7f0d0130
			public const int lblEst = 2131558704;
			
			// aapt resource value: 0x7f0d0131
			public const int lblPU = 2131558705;
			
			// aapt resource value: 0x7f0d0132
			public const int lblPUNotes = 2131558706;
			
			// aapt resource value: 0x7f0d0133
			public const int lblRider = 2131558707;
			
			// aapt resource value: 0x7f0d0134
			public const int lblSch = 2131558708;
			
			// aapt resource value: 0x7f0d0135
			public const int lblStatus = 2131558709;
			
			// aapt resource value: 0x7f0d0136
			public const int lblTags = 2131558710;
			
			// aapt resource value: 0x7f0d0137
			public const int lblTo = 2131558711;
			
			// aapt resource value: 0x7f0d0138
			public const int levelofserviceHeader = 2131558712;
			
			// aapt resource value: 0x7f0d0139
			public const int library_name = 2131558713;
			
			// aapt resource value: 0x7f0d013a
			public const int main_action_crop = 2131558714;
			
			// aapt resource value: 0x7f0d013b
			public const int main_action_rotate = 2131558715;
			
			// aapt resource value: 0x7f0d013c
			public const int memberDriverInfo = 2131558716;
			
			// aapt resource value: 0x7f0d013d
			public const int memberTripSelected = 2131558717;
			
			// aapt resource value: 0x7f0d013e
			public const int moveyourdevice = 2131558718;
			
			// aapt resource value: 0x7f0d013f
			public const int mtrl_chip_close_icon_content_description = 2131558719;
			
			// aapt resource value: 0x7f0d0140
			public const int noTrip = 2131558720;
			
			// aapt resource value: 0x7f0d0141
			public const int octetstream = 2131558721;
			
			// aapt resource value: 0x7f0d0142
			public const int password_text = 2131558722;
			
			// aapt resource value: 0x7f0d0143
			public const int password_toggle_content_description = 2131558723;
			
			// aapt resource value: 0x7f0d0144
			public const int past = 2131558724;
			
			// aapt resource value: 0x7f0d0145
			public const int path_password_eye = 2131558725;
			
			// aapt resource value: 0x7f0d0146
			public const int path_password_eye_mask_strike_through = 2131558726;
			
			// aapt resource value: 0x7f0d0147
			public const int path_password_eye_mask_visible = 2131558727;
			
			// aapt resource value: 0x7f0d0148
			public const int path_password_strike_through = 2131558728;
			
			// aapt resource value: 0x7f0d0149
			public const int places_autocomplete_clear_button = 2131558729;
			
			// aapt resource value: 0x7f0d014a
			public const int places_autocomplete_label = 2131558730;
			
			// aapt resource value: 0x7f0d014b
			public const int places_autocomplete_no_results_for_query = 2131558731;
			
			// aapt resource value: 0x7f0d014c
			public const int places_autocomplete_search_hint = 2131558732;
			
			// aapt resource value: 0x7f0d014d
			public const int places_cancel = 2131558733;
			
			// aapt resource value: 0x7f0d014e
			public const int places_powered_by_google = 2131558734;
			
			// aapt resource value: 0x7f0d014f
			public const int places_search_error = 2131558735;
			
			// aapt resource value: 0x7f0d0150
			public const int places_try_again = 2131558736;
			
			// aapt resource value: 0x7f0d0151
			public const int project_id = 2131558737;
			
			// aapt resource value: 0x7f0d0152
			public const int providerTripSelected = 2131558738;
			
			// aapt resource value: 0x7f0d0153
			public const int role = 2131558739;
			
			// aapt resource value: 0x7f0d0154
			public const int search_menu_title = 2131558740;
			
			// aapt resource value: 0x7f0d0155
			public const int status_bar_notification_info_overflow = 2131558741;
			
			// aapt resource value: 0x7f0d0156
			public const int swipeRevealDismissThreshold = 2131558742;
			
			// aapt resource value: 0x7f0d0157
			public const int tel = 2131558743;
			
			// aapt resource value: 0x7f0d0158
			public const int token = 2131558744;
			
			// aapt resource value: 0x7f0d0159
			public const int tripAddress = 2131558745;
			
			// aapt resource value: 0x7f0d015a
			public const int userConfirmMemberDetail = 2131558746;
			
			static String() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
