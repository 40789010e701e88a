#pragma warning disable 1591

namespace CustomerMobile.Droid {
	
	
	public partial class Resource {
		
#if false // Resource.Id and its two constructors are in Resource.designer.cs
		public partial class Id {
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
#endif
		
		public partial class Integer {
			
			public const int abc_config_activityDefaultDur = 2131296256;
			
			public const int abc_config_activityShortDur = 2131296257;
			
			public const int app_bar_elevation_anim_duration = 2131296258;
			
			public const int bottom_sheet_slide_duration = 2131296259;
			
			public const int cancel_button_image_alpha = 2131296260;
			
			public const int config_tooltipAnimTime = 2131296261;
			
			public const int default_circle_indicator_orientation = 2131296262;
			
			public const int design_snackbar_text_max_lines = 2131296263;
			
			public const int design_tab_indicator_anim_duration_ms = 2131296264;
			
			public const int google_play_services_version = 2131296265;
			
			public const int hide_password_duration = 2131296266;
			
			public const int mtrl_btn_anim_delay_ms = 2131296267;
			
			public const int mtrl_btn_anim_duration_ms = 2131296268;
			
			public const int mtrl_chip_anim_duration = 2131296269;
			
			public const int mtrl_tab_indicator_anim_duration_ms = 2131296270;
			
			public const int preferences_detail_pane_weight = 2131296271;
			
			public const int preferences_header_pane_weight = 2131296272;
			
			public const int show_password_duration = 2131296273;
			
			public const int status_bar_notification_info_maxnum = 2131296274;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public partial class Interpolator {
			
			public const int btn_checkbox_checked_mtrl_animation_interpolator_0 = 2131361792;
			
			public const int btn_checkbox_checked_mtrl_animation_interpolator_1 = 2131361793;
			
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_0 = 2131361794;
			
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_1 = 2131361795;
			
			public const int btn_radio_to_off_mtrl_animation_interpolator_0 = 2131361796;
			
			public const int btn_radio_to_on_mtrl_animation_interpolator_0 = 2131361797;
			
			public const int fast_out_slow_in = 2131361798;
			
			public const int mtrl_fast_out_linear_in = 2131361799;
			
			public const int mtrl_fast_out_slow_in = 2131361800;
			
			public const int mtrl_linear = 2131361801;
			
			public const int mtrl_linear_out_slow_in = 2131361802;
			
			static Interpolator() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator() {
			}
		}
		
		public partial class Layout {
			
			public const int abc_action_bar_title_item = 2131427328;
			
			public const int abc_action_bar_up_container = 2131427329;
			
			public const int abc_action_menu_item_layout = 2131427330;
			
			public const int abc_action_menu_layout = 2131427331;
			
			public const int abc_action_mode_bar = 2131427332;
			
			public const int abc_action_mode_close_item_material = 2131427333;
			
			public const int abc_activity_chooser_view = 2131427334;
			
			public const int abc_activity_chooser_view_list_item = 2131427335;
			
			public const int abc_alert_dialog_button_bar_material = 2131427336;
			
			public const int abc_alert_dialog_material = 2131427337;
			
			public const int abc_alert_dialog_title_material = 2131427338;
			
			public const int abc_cascading_menu_item_layout = 2131427339;
			
			public const int abc_dialog_title_material = 2131427340;
			
			public const int abc_expanded_menu_layout = 2131427341;
			
			public const int abc_list_menu_item_checkbox = 2131427342;
			
			public const int abc_list_menu_item_icon = 2131427343;
			
			public const int abc_list_menu_item_layout = 2131427344;
			
			public const int abc_list_menu_item_radio = 2131427345;
			
			public const int abc_popup_menu_header_item_layout = 2131427346;
			
			public const int abc_popup_menu_item_layout = 2131427347;
			
			public const int abc_screen_content_include = 2131427348;
			
			public const int abc_screen_simple = 2131427349;
			
			public const int abc_screen_simple_overlay_action_mode = 2131427350;
			
			public const int abc_screen_toolbar = 2131427351;
			
			public const int abc_search_dropdown_item_icons_2line = 2131427352;
			
			public const int abc_search_view = 2131427353;
			
			public const int abc_select_dialog_material = 2131427354;
			
			public const int abc_tooltip = 2131427355;
			
			public const int AccountSwitcherItemLayout = 2131427356;
			
			public const int ActionBar = 2131427357;
			
			public const int activity_appview = 2131427358;
			
			public const int activity_code_expired = 2131427359;
			
			public const int activity_email_register = 2131427360;
			
			public const int activity_loading = 2131427361;
			
			public const int activity_register_enter_code = 2131427362;
			
			public const int activity_register_enter_password = 2131427363;
			
			public const int activity_register_expired_token = 2131427364;
			
			public const int activity_register_holding_page = 2131427365;
			
			public const int activity_unrecognised_email = 2131427366;
			
			public const int activity_webview = 2131427367;
			
			public const int activity_welcome = 2131427368;
			
			public const int AppDashboardBar = 2131427369;
			
			public const int AuthenticatedWebViewLayout = 2131427370;
			
			public const int AutoAllowanceDataLayout = 2131427371;
			
			public const int AutoAllowanceHeaderLayout = 2131427372;
			
			public const int AutoAllowanceRoamingLayout = 2131427373;
			
			public const int BalanceSummaryCardDueItemLayout = 2131427374;
			
			public const int BalanceSummaryCardLayout = 2131427375;
			
			public const int BaseAddonPackItemLayout = 2131427376;
			
			public const int BillBreakdownLayout = 2131427377;
			
			public const int BillBreakdownProductLayout = 2131427378;
			
			public const int BillBreakdownsCardLayout = 2131427379;
			
			public const int BillInspectorLayout = 2131427380;
			
			public const int BillMarkerDescriptionLayout = 2131427381;
			
			public const int browser_actions_context_menu_page = 2131427382;
			
			public const int browser_actions_context_menu_row = 2131427383;
			
			public const int CalendarLayout = 2131427384;
			
			public const int CalendarRowLayout = 2131427385;
			
			public const int CasualUsageExtendableItemLayout = 2131427386;
			
			public const int CasualUsageLayout = 2131427387;
			
			public const int ChangeDateLayout = 2131427388;
			
			public const int ChangePlanSummaryLayout = 2131427389;
			
			public const int ChangePlanViewOptionLayout = 2131427390;
			
			public const int chat_float_layout = 2131427391;
			
			public const int chat_layout = 2131427392;
			
			public const int com_facebook_activity_layout = 2131427393;
			
			public const int com_facebook_device_auth_dialog_fragment = 2131427394;
			
			public const int com_facebook_login_fragment = 2131427395;
			
			public const int com_facebook_smart_device_dialog_fragment = 2131427396;
			
			public const int com_facebook_tooltip_bubble = 2131427397;
			
			public const int CurrentFaultsMapLayout = 2131427398;
			
			public const int custom_dialog = 2131427399;
			
			public const int CustomMobilePlanGraphLayout = 2131427400;
			
			public const int CustomProgressKeyLayout = 2131427401;
			
			public const int CustomProgressSectionLayout = 2131427402;
			
			public const int DashboardLayout = 2131427403;
			
			public const int design_bottom_navigation_item = 2131427404;
			
			public const int design_bottom_sheet_dialog = 2131427405;
			
			public const int design_layout_snackbar = 2131427406;
			
			public const int design_layout_snackbar_include = 2131427407;
			
			public const int design_layout_tab_icon = 2131427408;
			
			public const int design_layout_tab_text = 2131427409;
			
			public const int design_menu_item_action_area = 2131427410;
			
			public const int design_navigation_item = 2131427411;
			
			public const int design_navigation_item_header = 2131427412;
			
			public const int design_navigation_item_separator = 2131427413;
			
			public const int design_navigation_item_subheader = 2131427414;
			
			public const int design_navigation_menu = 2131427415;
			
			public const int design_navigation_menu_item = 2131427416;
			
			public const int design_text_input_password_icon = 2131427417;
			
			public const int direct_debit_choose_credit_card_item_layout = 2131427418;
			
			public const int direct_debit_payment_options = 2131427419;
			
			public const int enter_meter_card_layout = 2131427420;
			
			public const int enter_meter_layout = 2131427421;
			
			public const int enter_meter_select_image_item_layout = 2131427422;
			
			public const int enter_meter_selected_image_item_layout = 2131427423;
			
			public const int enter_meter_upload_image_item_layout = 2131427424;
			
			public const int expand_button = 2131427425;
			
			public const int FaultDetailBottomMarginLayout = 2131427426;
			
			public const int FaultDetailLayout = 2131427427;
			
			public const int FormActionLineItemLayout = 2131427428;
			
			public const int FormAmountEntryLayout = 2131427429;
			
			public const int FormBankAccountEntryLayout = 2131427430;
			
			public const int FormBankAccountEntrySeparator = 2131427431;
			
			public const int FormButtonLayout = 2131427432;
			
			public const int FormButtonLineItemLayout = 2131427433;
			
			public const int FormCheckboxLabelLayout = 2131427434;
			
			public const int FormFeedbackInputViewLayout = 2131427435;
			
			public const int FormFeedbackTextViewLayout = 2131427436;
			
			public const int FormFinalLineItemLayout = 2131427437;
			
			public const int FormFinalSwitchLineItemLayout = 2131427438;
			
			public const int FormFloatingPlaceholderAmountEntryLayout = 2131427439;
			
			public const int FormFloatingPlaceholderTextFieldLayout = 2131427440;
			
			public const int FormLineItemLayout = 2131427441;
			
			public const int FormMobilePlanAddonsItemLayout = 2131427442;
			
			public const int FormRadioEnterAmountLayout = 2131427443;
			
			public const int FormRadioSelectAmountLayout = 2131427444;
			
			public const int FormSectionFooterLayout = 2131427445;
			
			public const int FormSectionHeaderLayout = 2131427446;
			
			public const int FormSwitchLineItemLayout = 2131427447;
			
			public const int FormTextSubTextLineItemLayout = 2131427448;
			
			public const int HelpAndSupportItemLayout = 2131427449;
			
			public const int HelpAndSupportLayout = 2131427450;
			
			public const int image_frame = 2131427451;
			
			public const int InternetChangePlanCurrentPlanItemLayout = 2131427452;
			
			public const int InternetChangePlanRadioButtonLineItemLayout = 2131427453;
			
			public const int InternetLayout = 2131427454;
			
			public const int LoginLayout = 2131427455;
			
			public const int LpgLayout = 2131427456;
			
			public const int MaintenanceAndFaultsHeadingLayout = 2131427457;
			
			public const int MaintenanceAndFaultsLayout = 2131427458;
			
			public const int MaintenanceModeLayout = 2131427459;
			
			public const int MaintenanceNotificationsItemLayout = 2131427460;
			
			public const int ManageCreditCardItemLayout = 2131427461;
			
			public const int ManagePlanAddonHotspotPackLayout = 2131427462;
			
			public const int ManagePlanAddonPackHeaderLayout = 2131427463;
			
			public const int ManagePlanAddonRoamingPackLayout = 2131427464;
			
			public const int ManagePlanBuyAddonFooterLayout = 2131427465;
			
			public const int ManagePlanFooterLayout = 2131427466;
			
			public const int ManagePlanHeaderLayout = 2131427467;
			
			public const int ManagePlanMobileDataLayout = 2131427468;
			
			public const int ManagePlanMobileMinutesLayout = 2131427469;
			
			public const int ManagePlanSummaryLayout = 2131427470;
			
			public const int ManagePlanUnlimitedLayout = 2131427471;
			
			public const int MenuHeaderLayout = 2131427472;
			
			public const int MenuItemLayout = 2131427473;
			
			public const int MenuLayout = 2131427474;
			
			public const int MenuLinkLayout = 2131427475;
			
			public const int messenger_button_send_blue_large = 2131427476;
			
			public const int messenger_button_send_blue_round = 2131427477;
			
			public const int messenger_button_send_blue_small = 2131427478;
			
			public const int messenger_button_send_white_large = 2131427479;
			
			public const int messenger_button_send_white_round = 2131427480;
			
			public const int messenger_button_send_white_small = 2131427481;
			
			public const int MobileLayout = 2131427482;
			
			public const int MobilePlanAddonsDataRadioButtonLineItemLayout = 2131427483;
			
			public const int MobilePlanAddonsRoamingOptionsItemLayout = 2131427484;
			
			public const int MobilePlanAddonsSpeedBoostItemLayout = 2131427485;
			
			public const int MobilePlanAddonSummaryFooterLayout = 2131427486;
			
			public const int MobilePlanAddonsVoiceItemLayout = 2131427487;
			
			public const int ModalActionBarLayout = 2131427488;
			
			public const int mtrl_layout_snackbar = 2131427489;
			
			public const int mtrl_layout_snackbar_include = 2131427490;
			
			public const int notification_action = 2131427491;
			
			public const int notification_action_tombstone = 2131427492;
			
			public const int notification_media_action = 2131427493;
			
			public const int notification_media_cancel_action = 2131427494;
			
			public const int notification_template_big_media = 2131427495;
			
			public const int notification_template_big_media_custom = 2131427496;
			
			public const int notification_template_big_media_narrow = 2131427497;
			
			public const int notification_template_big_media_narrow_custom = 2131427498;
			
			public const int notification_template_custom_big = 2131427499;
			
			public const int notification_template_icon_group = 2131427500;
			
			public const int notification_template_lines_media = 2131427501;
			
			public const int notification_template_media = 2131427502;
			
			public const int notification_template_media_custom = 2131427503;
			
			public const int notification_template_part_chronometer = 2131427504;
			
			public const int notification_template_part_time = 2131427505;
			
			public const int NotificationDetailLayout = 2131427506;
			
			public const int NotificationLineItemLayout = 2131427507;
			
			public const int NotificationsLayout = 2131427508;
			
			public const int OnboardingConfirmationItemLayout = 2131427509;
			
			public const int OnboardingConfirmationLayout = 2131427510;
			
			public const int PastBillGraphBarLayout = 2131427511;
			
			public const int PastBillGraphLayout = 2131427512;
			
			public const int PaymentSuccessActionLayout = 2131427513;
			
			public const int PaymentSuccessLayout = 2131427514;
			
			public const int PaymentWebViewLayout = 2131427515;
			
			public const int PendingCustomerPagedViewLayout = 2131427516;
			
			public const int PhoneLayout = 2131427517;
			
			public const int PickerDialogLayout = 2131427518;
			
			public const int PlannedMaintenanceDetailLayout = 2131427519;
			
			public const int PlannedMaintenanceFirstItemLayout = 2131427520;
			
			public const int PlannedMaintenanceItemLayout = 2131427521;
			
			public const int PlannedMaintenanceListLayout = 2131427522;
			
			public const int PlannedMaintenanceServiceItemLayout = 2131427523;
			
			public const int PlannedMaintenanceServiceLayout = 2131427524;
			
			public const int PowerLayout = 2131427525;
			
			public const int preference = 2131427526;
			
			public const int preference_category = 2131427527;
			
			public const int preference_category_material = 2131427528;
			
			public const int preference_dialog_edittext = 2131427529;
			
			public const int preference_dropdown = 2131427530;
			
			public const int preference_dropdown_material = 2131427531;
			
			public const int preference_information = 2131427532;
			
			public const int preference_information_material = 2131427533;
			
			public const int preference_list_fragment = 2131427534;
			
			public const int preference_material = 2131427535;
			
			public const int preference_recyclerview = 2131427536;
			
			public const int preference_widget_checkbox = 2131427537;
			
			public const int preference_widget_seekbar = 2131427538;
			
			public const int preference_widget_seekbar_material = 2131427539;
			
			public const int preference_widget_switch = 2131427540;
			
			public const int preference_widget_switch_compat = 2131427541;
			
			public const int PromptPaymentDiscountCardLayout = 2131427542;
			
			public const int RadioButtonFormItemLayout = 2131427543;
			
			public const int RecyclerViewActionBarActivityLayout = 2131427544;
			
			public const int RoamingPackDataLayout = 2131427545;
			
			public const int RoamingPackMinutesLayout = 2131427546;
			
			public const int RoamingPackTextsLayout = 2131427547;
			
			public const int RoamingSummaryLayout = 2131427548;
			
			public const int select_dialog_item_material = 2131427549;
			
			public const int select_dialog_multichoice_material = 2131427550;
			
			public const int select_dialog_singlechoice_material = 2131427551;
			
			public const int sm_calendar_step = 2131427552;
			
			public const int sm_frequency_step = 2131427553;
			
			public const int sm_selectable_button = 2131427554;
			
			public const int sm_setup_options = 2131427555;
			
			public const int SplashScreen = 2131427556;
			
			public const int step_layout = 2131427557;
			
			public const int SuccessMessageLayout = 2131427558;
			
			public const int support_simple_spinner_dropdown_item = 2131427559;
			
			public const int survey = 2131427560;
			
			public const int survey_item = 2131427561;
			
			public const int TabBarLayout = 2131427562;
			
			public const int TrackAddressServicesLayout = 2131427563;
			
			public const int TrackYourOrderCardLayout = 2131427564;
			
			public const int TrackYourOrderFooterLayout = 2131427565;
			
			public const int TrackYourOrderHeaderLayout = 2131427566;
			
			public const int TrackYourOrderItemLayout = 2131427567;
			
			public const int TrackYourOrderLayout = 2131427568;
			
			public const int TrackYourOrderPagedViewLayout = 2131427569;
			
			public const int TrackYourOrderProductItemLayout = 2131427570;
			
			public const int TutorialLayout = 2131427571;
			
			public const int UnderstandingYourBillCardLayout = 2131427572;
			
			public const int UnderstandingYourBillLayout = 2131427573;
			
			public const int UnderstandingYourBillSelectorLayout = 2131427574;
			
			public const int whats_new_item = 2131427575;
			
			public const int whats_new_layout = 2131427576;
			
			public const int WirelessBroadbandActiveTopUpLayout = 2131427577;
			
			public const int WirelessBroadbandChangePlanCurrentPlanItemLayout = 2131427578;
			
			public const int WirelessBroadbandChangePlanRadioButtonLineItemLayout = 2131427579;
			
			public const int WirelessBroadbandEmptyTopUpLayout = 2131427580;
			
			public const int WirelessBroadbandLayout = 2131427581;
			
			public const int WirelessBroadbandUsedTopUpLayout = 2131427582;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Mipmap {
			
			public const int AppIcon = 2131492864;
			
			public const int AppIcon_round = 2131492865;
			
			public const int ic_launcher_foreground = 2131492866;
			
			static Mipmap() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap() {
			}
		}
		
		public partial class Raw {
			
			public const int firebase_common_keep = 2131558400;
			
			static Raw() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
	}
}
#pragma warning restore 1591
