#pragma warning disable 1591

namespace CustomerMobile.Droid {
    
    
    public partial class Resource {
        
        public partial class String {
            
            // aapt resource value: 0x7f0e01aa
            public const int abc_action_bar_home_description = 2131624362;
            
            // aapt resource value: 0x7f0e01ab
            public const int abc_action_bar_up_description = 2131624363;
            
            // aapt resource value: 0x7f0e01ac
            public const int abc_action_menu_overflow_description = 2131624364;
            
            // aapt resource value: 0x7f0e01ad
            public const int abc_action_mode_done = 2131624365;
            
            // aapt resource value: 0x7f0e01af
            public const int abc_activitychooserview_choose_application = 2131624367;
            
            // aapt resource value: 0x7f0e01ae
            public const int abc_activity_chooser_view_see_all = 2131624366;
            
            // aapt resource value: 0x7f0e01b0
            public const int abc_capital_off = 2131624368;
            
            // aapt resource value: 0x7f0e01b1
            public const int abc_capital_on = 2131624369;
            
            // aapt resource value: 0x7f0e01b2
            public const int abc_menu_alt_shortcut_label = 2131624370;
            
            // aapt resource value: 0x7f0e01b3
            public const int abc_menu_ctrl_shortcut_label = 2131624371;
            
            // aapt resource value: 0x7f0e01b4
            public const int abc_menu_delete_shortcut_label = 2131624372;
            
            // aapt resource value: 0x7f0e01b5
            public const int abc_menu_enter_shortcut_label = 2131624373;
            
            // aapt resource value: 0x7f0e01b6
            public const int abc_menu_function_shortcut_label = 2131624374;
            
            // aapt resource value: 0x7f0e01b7
            public const int abc_menu_meta_shortcut_label = 2131624375;
            
            // aapt resource value: 0x7f0e01b8
            public const int abc_menu_shift_shortcut_label = 2131624376;
            
            // aapt resource value: 0x7f0e01b9
            public const int abc_menu_space_shortcut_label = 2131624377;
            
            // aapt resource value: 0x7f0e01ba
            public const int abc_menu_sym_shortcut_label = 2131624378;
            
            // aapt resource value: 0x7f0e01bb
            public const int abc_prepend_shortcut_label = 2131624379;
            
            // aapt resource value: 0x7f0e01bc
            public const int abc_search_hint = 2131624380;
            
            // aapt resource value: 0x7f0e01bd
            public const int abc_searchview_description_clear = 2131624381;
            
            // aapt resource value: 0x7f0e01be
            public const int abc_searchview_description_query = 2131624382;
            
            // aapt resource value: 0x7f0e01bf
            public const int abc_searchview_description_search = 2131624383;
            
            // aapt resource value: 0x7f0e01c0
            public const int abc_searchview_description_submit = 2131624384;
            
            // aapt resource value: 0x7f0e01c1
            public const int abc_searchview_description_voice = 2131624385;
            
            // aapt resource value: 0x7f0e01c2
            public const int abc_shareactionprovider_share_with = 2131624386;
            
            // aapt resource value: 0x7f0e01c3
            public const int abc_shareactionprovider_share_with_application = 2131624387;
            
            // aapt resource value: 0x7f0e01c4
            public const int abc_toolbar_collapse_description = 2131624388;
            
            // aapt resource value: 0x7f0e0000
            public const int AboutMaintenanceButtonTitle = 2131623936;
            
            // aapt resource value: 0x7f0e0001
            public const int AccountDetailsRegistrationText = 2131623937;
            
            // aapt resource value: 0x7f0e0002
            public const int AccountDue = 2131623938;
            
            // aapt resource value: 0x7f0e0003
            public const int AccountLocked = 2131623939;
            
            // aapt resource value: 0x7f0e0004
            public const int AccountNumberPlaceholder = 2131623940;
            
            // aapt resource value: 0x7f0e0005
            public const int AccountPendingConfirmation = 2131623941;
            
            // aapt resource value: 0x7f0e0006
            public const int AccountSwitcherAccountNumberPrefix = 2131623942;
            
            // aapt resource value: 0x7f0e0007
            public const int Active = 2131623943;
            
            // aapt resource value: 0x7f0e0008
            public const int ActiveTopUpSectionTitle = 2131623944;
            
            // aapt resource value: 0x7f0e0009
            public const int AddCreditCardConfirmMessage = 2131623945;
            
            // aapt resource value: 0x7f0e000a
            public const int AddOnDataPacks = 2131623946;
            
            // aapt resource value: 0x7f0e000f
            public const int AddonPackTitle = 2131623951;
            
            // aapt resource value: 0x7f0e000b
            public const int AddOns = 2131623947;
            
            // aapt resource value: 0x7f0e000c
            public const int AddOnsAvailablePackTitleText = 2131623948;
            
            // aapt resource value: 0x7f0e000d
            public const int AddOnsChooseDataPackSizeTitleText = 2131623949;
            
            // aapt resource value: 0x7f0e000e
            public const int AddOnsChooseRoamingPackTitleText = 2131623950;
            
            // aapt resource value: 0x7f0e0010
            public const int AffectedTitle = 2131623952;
            
            // aapt resource value: 0x7f0e0011
            public const int AlertCancelButtonText = 2131623953;
            
            // aapt resource value: 0x7f0e0012
            public const int AlertConfirmButtonText = 2131623954;
            
            // aapt resource value: 0x7f0e0013
            public const int AlertContinueButtonText = 2131623955;
            
            // aapt resource value: 0x7f0e0014
            public const int AlertOkText = 2131623956;
            
            // aapt resource value: 0x7f0e0015
            public const int AlternativeDateTitle = 2131623957;
            
            // aapt resource value: 0x7f0e01c5
            public const int androidx_startup = 2131624389;
            
            // aapt resource value: 0x7f0e01c7
            public const int appbar_scrolling_view_behavior = 2131624391;
            
            // aapt resource value: 0x7f0e0016
            public const int ApplicationName = 2131623958;
            
            // aapt resource value: 0x7f0e01c6
            public const int app_name = 2131624390;
            
            // aapt resource value: 0x7f0e0017
            public const int AreasTitle = 2131623959;
            
            // aapt resource value: 0x7f0e0018
            public const int BalanceSummaryDirectDebitDisclaimer = 2131623960;
            
            // aapt resource value: 0x7f0e0019
            public const int BillBreakdown = 2131623961;
            
            // aapt resource value: 0x7f0e001a
            public const int BillBreakdownBillIssued = 2131623962;
            
            // aapt resource value: 0x7f0e001b
            public const int BillBreakdownPayNow = 2131623963;
            
            // aapt resource value: 0x7f0e001c
            public const int BillBreakdownPromptPayDiscount = 2131623964;
            
            // aapt resource value: 0x7f0e001d
            public const int BillBreakdownTotalAfterDate = 2131623965;
            
            // aapt resource value: 0x7f0e001e
            public const int BillBreakdownTotalAfterDateTitle = 2131623966;
            
            // aapt resource value: 0x7f0e001f
            public const int BillBreakdownTotalBeforeDate = 2131623967;
            
            // aapt resource value: 0x7f0e0020
            public const int BillBreakdownViewBill = 2131623968;
            
            // aapt resource value: 0x7f0e0021
            public const int BillInspectorDescription = 2131623969;
            
            // aapt resource value: 0x7f0e01c8
            public const int bottom_sheet_behavior = 2131624392;
            
            // aapt resource value: 0x7f0e0022
            public const int BuyAddOn = 2131623970;
            
            // aapt resource value: 0x7f0e0024
            public const int BuyAddonConfirmationMessage = 2131623972;
            
            // aapt resource value: 0x7f0e0023
            public const int BuyAddOns = 2131623971;
            
            // aapt resource value: 0x7f0e0025
            public const int BuyAddonSuccessfulMessage = 2131623973;
            
            // aapt resource value: 0x7f0e0029
            public const int Cancel = 2131623977;
            
            // aapt resource value: 0x7f0e002a
            public const int CasualUsageButton = 2131623978;
            
            // aapt resource value: 0x7f0e0026
            public const int CCDetailsCardNumber = 2131623974;
            
            // aapt resource value: 0x7f0e0027
            public const int CCDetailsCardTitle = 2131623975;
            
            // aapt resource value: 0x7f0e0028
            public const int CCDetailsExpiryDate = 2131623976;
            
            // aapt resource value: 0x7f0e002b
            public const int ChangeAullowanceSize = 2131623979;
            
            // aapt resource value: 0x7f0e002c
            public const int ChangeDateLoadingMessage = 2131623980;
            
            // aapt resource value: 0x7f0e002d
            public const int ChangePlanButton = 2131623981;
            
            // aapt resource value: 0x7f0e002e
            public const int ChangePlanPageTitle = 2131623982;
            
            // aapt resource value: 0x7f0e01c9
            public const int character_counter_content_description = 2131624393;
            
            // aapt resource value: 0x7f0e01ca
            public const int character_counter_pattern = 2131624394;
            
            // aapt resource value: 0x7f0e002f
            public const int CloseButtonTitle = 2131623983;
            
            // aapt resource value: 0x7f0e0030
            public const int CodeExpiredBottomLinkText = 2131623984;
            
            // aapt resource value: 0x7f0e0031
            public const int CodeExpiredBottomTextDescription = 2131623985;
            
            // aapt resource value: 0x7f0e0032
            public const int CodeExpiredDescription = 2131623986;
            
            // aapt resource value: 0x7f0e0033
            public const int CodeExpiredReEnterCodeButton = 2131623987;
            
            // aapt resource value: 0x7f0e0034
            public const int CodeExpiredResendCodeButton = 2131623988;
            
            // aapt resource value: 0x7f0e0035
            public const int CodeExpiredText = 2131623989;
            
            // aapt resource value: 0x7f0e0036
            public const int CodeExpiredTitle = 2131623990;
            
            // aapt resource value: 0x7f0e0037
            public const int CodeExpiredVerificationEmailText = 2131623991;
            
            // aapt resource value: 0x7f0e01e2
            public const int common_google_play_services_enable_button = 2131624418;
            
            // aapt resource value: 0x7f0e01e3
            public const int common_google_play_services_enable_text = 2131624419;
            
            // aapt resource value: 0x7f0e01e4
            public const int common_google_play_services_enable_title = 2131624420;
            
            // aapt resource value: 0x7f0e01e5
            public const int common_google_play_services_install_button = 2131624421;
            
            // aapt resource value: 0x7f0e01e6
            public const int common_google_play_services_install_text = 2131624422;
            
            // aapt resource value: 0x7f0e01e7
            public const int common_google_play_services_install_title = 2131624423;
            
            // aapt resource value: 0x7f0e01e8
            public const int common_google_play_services_notification_channel_name = 2131624424;
            
            // aapt resource value: 0x7f0e01e9
            public const int common_google_play_services_notification_ticker = 2131624425;
            
            // aapt resource value: 0x7f0e01ea
            public const int common_google_play_services_unknown_issue = 2131624426;
            
            // aapt resource value: 0x7f0e01eb
            public const int common_google_play_services_unsupported_text = 2131624427;
            
            // aapt resource value: 0x7f0e01ec
            public const int common_google_play_services_update_button = 2131624428;
            
            // aapt resource value: 0x7f0e01ed
            public const int common_google_play_services_update_text = 2131624429;
            
            // aapt resource value: 0x7f0e01ee
            public const int common_google_play_services_update_title = 2131624430;
            
            // aapt resource value: 0x7f0e01ef
            public const int common_google_play_services_updating_text = 2131624431;
            
            // aapt resource value: 0x7f0e01f0
            public const int common_google_play_services_wear_update_text = 2131624432;
            
            // aapt resource value: 0x7f0e01f1
            public const int common_open_on_phone = 2131624433;
            
            // aapt resource value: 0x7f0e01f2
            public const int common_signin_button_text = 2131624434;
            
            // aapt resource value: 0x7f0e01f3
            public const int common_signin_button_text_long = 2131624435;
            
            // aapt resource value: 0x7f0e01cb
            public const int com_facebook_device_auth_instructions = 2131624395;
            
            // aapt resource value: 0x7f0e01cc
            public const int com_facebook_image_download_unknown_error = 2131624396;
            
            // aapt resource value: 0x7f0e01cd
            public const int com_facebook_internet_permission_error_message = 2131624397;
            
            // aapt resource value: 0x7f0e01ce
            public const int com_facebook_internet_permission_error_title = 2131624398;
            
            // aapt resource value: 0x7f0e01cf
            public const int com_facebook_like_button_liked = 2131624399;
            
            // aapt resource value: 0x7f0e01d0
            public const int com_facebook_like_button_not_liked = 2131624400;
            
            // aapt resource value: 0x7f0e01d1
            public const int com_facebook_loading = 2131624401;
            
            // aapt resource value: 0x7f0e01d2
            public const int com_facebook_loginview_cancel_action = 2131624402;
            
            // aapt resource value: 0x7f0e01d8
            public const int com_facebook_loginview_logged_in_as = 2131624408;
            
            // aapt resource value: 0x7f0e01d9
            public const int com_facebook_loginview_logged_in_using_facebook = 2131624409;
            
            // aapt resource value: 0x7f0e01d3
            public const int com_facebook_loginview_log_in_button = 2131624403;
            
            // aapt resource value: 0x7f0e01d4
            public const int com_facebook_loginview_log_in_button_continue = 2131624404;
            
            // aapt resource value: 0x7f0e01d5
            public const int com_facebook_loginview_log_in_button_long = 2131624405;
            
            // aapt resource value: 0x7f0e01d6
            public const int com_facebook_loginview_log_out_action = 2131624406;
            
            // aapt resource value: 0x7f0e01d7
            public const int com_facebook_loginview_log_out_button = 2131624407;
            
            // aapt resource value: 0x7f0e01da
            public const int com_facebook_send_button_text = 2131624410;
            
            // aapt resource value: 0x7f0e01db
            public const int com_facebook_share_button_text = 2131624411;
            
            // aapt resource value: 0x7f0e01dc
            public const int com_facebook_smart_device_instructions = 2131624412;
            
            // aapt resource value: 0x7f0e01dd
            public const int com_facebook_smart_device_instructions_or = 2131624413;
            
            // aapt resource value: 0x7f0e01de
            public const int com_facebook_smart_login_confirmation_cancel = 2131624414;
            
            // aapt resource value: 0x7f0e01df
            public const int com_facebook_smart_login_confirmation_continue_as = 2131624415;
            
            // aapt resource value: 0x7f0e01e0
            public const int com_facebook_smart_login_confirmation_title = 2131624416;
            
            // aapt resource value: 0x7f0e01e1
            public const int com_facebook_tooltip_default = 2131624417;
            
            // aapt resource value: 0x7f0e0038
            public const int ConfirmationScreenTitle = 2131623992;
            
            // aapt resource value: 0x7f0e0039
            public const int ContactUs = 2131623993;
            
            // aapt resource value: 0x7f0e003a
            public const int ContactUsTitle = 2131623994;
            
            // aapt resource value: 0x7f0e01f4
            public const int copy = 2131624436;
            
            // aapt resource value: 0x7f0e01f5
            public const int copy_toast_msg = 2131624437;
            
            // aapt resource value: 0x7f0e003b
            public const int Credit = 2131623995;
            
            // aapt resource value: 0x7f0e003c
            public const int CreditCardAddAnotherCardButton = 2131623996;
            
            // aapt resource value: 0x7f0e003d
            public const int CreditCardAddCardButton = 2131623997;
            
            // aapt resource value: 0x7f0e003e
            public const int CreditCardAddSuccessfulMessage = 2131623998;
            
            // aapt resource value: 0x7f0e003f
            public const int CreditCardAddWebViewTitle = 2131623999;
            
            // aapt resource value: 0x7f0e0040
            public const int CreditCardDeleteButton = 2131624000;
            
            // aapt resource value: 0x7f0e0041
            public const int CreditCardExpiredText = 2131624001;
            
            // aapt resource value: 0x7f0e0042
            public const int CreditCardSubTitle = 2131624002;
            
            // aapt resource value: 0x7f0e0043
            public const int CreditCardSubTitleMultiple = 2131624003;
            
            // aapt resource value: 0x7f0e0044
            public const int CurrentBalance = 2131624004;
            
            // aapt resource value: 0x7f0e0045
            public const int CurrentFaults = 2131624005;
            
            // aapt resource value: 0x7f0e0046
            public const int Data = 2131624006;
            
            // aapt resource value: 0x7f0e0047
            public const int DataResetDate = 2131624007;
            
            // aapt resource value: 0x7f0e0048
            public const int DataTitle = 2131624008;
            
            // aapt resource value: 0x7f0e01f6
            public const int default_web_client_id = 2131624438;
            
            // aapt resource value: 0x7f0e0049
            public const int DeleteCreditCardConfirmMessage = 2131624009;
            
            // aapt resource value: 0x7f0e004a
            public const int DeleteCreditCardFail = 2131624010;
            
            // aapt resource value: 0x7f0e004b
            public const int DeleteCreditCardSucess = 2131624011;
            
            // aapt resource value: 0x7f0e004c
            public const int DetailsTitle = 2131624012;
            
            // aapt resource value: 0x7f0e004d
            public const int DirectDebitAccount = 2131624013;
            
            // aapt resource value: 0x7f0e004e
            public const int DirectDebitAccountDetails = 2131624014;
            
            // aapt resource value: 0x7f0e004f
            public const int DirectDebitAccountHolderPlaceholder = 2131624015;
            
            // aapt resource value: 0x7f0e0050
            public const int DirectDebitAddNewTCSubTitle = 2131624016;
            
            // aapt resource value: 0x7f0e0051
            public const int DirectDebitAddNewTCTitle = 2131624017;
            
            // aapt resource value: 0x7f0e0052
            public const int DirectDebitAddingBankAccount = 2131624018;
            
            // aapt resource value: 0x7f0e0053
            public const int DirectDebitAmountPlaceholder = 2131624019;
            
            // aapt resource value: 0x7f0e0054
            public const int DirectDebitBank = 2131624020;
            
            // aapt resource value: 0x7f0e0055
            public const int DirectDebitBankPlaceholderFull = 2131624021;
            
            // aapt resource value: 0x7f0e0056
            public const int DirectDebitBankPlaceholderShort = 2131624022;
            
            // aapt resource value: 0x7f0e0057
            public const int DirectDebitBankTransferNewAccountSuccess = 2131624023;
            
            // aapt resource value: 0x7f0e0058
            public const int DirectDebitBankTransferSavedAccountSuccess = 2131624024;
            
            // aapt resource value: 0x7f0e0059
            public const int DirectDebitBankTransferSettingsLink = 2131624025;
            
            // aapt resource value: 0x7f0e005a
            public const int DirectDebitBankTransferSettingsLinkText = 2131624026;
            
            // aapt resource value: 0x7f0e005b
            public const int DirectDebitBankTransferTitle = 2131624027;
            
            // aapt resource value: 0x7f0e005c
            public const int DirectDebitBranch = 2131624028;
            
            // aapt resource value: 0x7f0e005d
            public const int DirectDebitDeletingBankAccount = 2131624029;
            
            // aapt resource value: 0x7f0e005e
            public const int DirectDebitExtendedTermsAndConditions = 2131624030;
            
            // aapt resource value: 0x7f0e005f
            public const int DirectDebitProcessingPayment = 2131624031;
            
            // aapt resource value: 0x7f0e0060
            public const int DirectDebitReplacingBankAccount = 2131624032;
            
            // aapt resource value: 0x7f0e0061
            public const int DirectDebitSuffix = 2131624033;
            
            // aapt resource value: 0x7f0e0062
            public const int DirectDebitTermsAndConditions = 2131624034;
            
            // aapt resource value: 0x7f0e0063
            public const int DirectDebitTermsAndConditionsLinkText = 2131624035;
            
            // aapt resource value: 0x7f0e0064
            public const int DirectDebitValidBankAccountError = 2131624036;
            
            // aapt resource value: 0x7f0e0065
            public const int DirectDebitWarningManageBankDetails = 2131624037;
            
            // aapt resource value: 0x7f0e0066
            public const int DirectDebitWarningPaymentSuccess = 2131624038;
            
            // aapt resource value: 0x7f0e0067
            public const int DirectDebitWarningPaymentSummary = 2131624039;
            
            // aapt resource value: 0x7f0e0068
            public const int DirectDebitWarningSettings = 2131624040;
            
            // aapt resource value: 0x7f0e0069
            public const int DoNotHaveAuthority = 2131624041;
            
            // aapt resource value: 0x7f0e006a
            public const int DoneWhatsNewButtonTitle = 2131624042;
            
            // aapt resource value: 0x7f0e006b
            public const int DownForMaintenanceTitle = 2131624043;
            
            // aapt resource value: 0x7f0e006c
            public const int Email = 2131624044;
            
            // aapt resource value: 0x7f0e006d
            public const int EmailNotLinkedErrorMessage = 2131624045;
            
            // aapt resource value: 0x7f0e006e
            public const int EnterCodeNavigationTitle = 2131624046;
            
            // aapt resource value: 0x7f0e006f
            public const int EnterCodeSubmitButtonText = 2131624047;
            
            // aapt resource value: 0x7f0e0070
            public const int EnterCodeSubtitle = 2131624048;
            
            // aapt resource value: 0x7f0e0071
            public const int EnterCodeTextFieldPlaceholder = 2131624049;
            
            // aapt resource value: 0x7f0e0072
            public const int EnterCodeTitle = 2131624050;
            
            // aapt resource value: 0x7f0e0073
            public const int EnterCodeValidCharacters = 2131624051;
            
            // aapt resource value: 0x7f0e0074
            public const int EnterPasswordTitle = 2131624052;
            
            // aapt resource value: 0x7f0e0075
            public const int EnterPasswordTitleSubText = 2131624053;
            
            // aapt resource value: 0x7f0e0076
            public const int ErrorLoggingIn = 2131624054;
            
            // aapt resource value: 0x7f0e0077
            public const int EstimatedFinishTitle = 2131624055;
            
            // aapt resource value: 0x7f0e0078
            public const int EstimatedStartTitle = 2131624056;
            
            // aapt resource value: 0x7f0e01f7
            public const int expand_button_title = 2131624439;
            
            // aapt resource value: 0x7f0e0079
            public const int ExpectedRestoreTitle = 2131624057;
            
            // aapt resource value: 0x7f0e007a
            public const int ExploreFirstBillButtonHeading = 2131624058;
            
            // aapt resource value: 0x7f0e007b
            public const int ExploreFirstBillButtonTitle = 2131624059;
            
            // aapt resource value: 0x7f0e007c
            public const int ExploreRegularBillButtonHeading = 2131624060;
            
            // aapt resource value: 0x7f0e007d
            public const int ExploreRegularBillButtonTitle = 2131624061;
            
            // aapt resource value: 0x7f0e01f8
            public const int fab_transformation_scrim_behavior = 2131624440;
            
            // aapt resource value: 0x7f0e01f9
            public const int fab_transformation_sheet_behavior = 2131624441;
            
            // aapt resource value: 0x7f0e01fa
            public const int facebook_app_id = 2131624442;
            
            // aapt resource value: 0x7f0e01fb
            public const int fallback_menu_item_copy_link = 2131624443;
            
            // aapt resource value: 0x7f0e01fc
            public const int fallback_menu_item_open_in_browser = 2131624444;
            
            // aapt resource value: 0x7f0e01fd
            public const int fallback_menu_item_share_link = 2131624445;
            
            // aapt resource value: 0x7f0e01fe
            public const int fb_login_protocol_scheme = 2131624446;
            
            // aapt resource value: 0x7f0e01ff
            public const int fcm_fallback_notification_channel_label = 2131624447;
            
            // aapt resource value: 0x7f0e007e
            public const int Faq = 2131624062;
            
            // aapt resource value: 0x7f0e007f
            public const int FaultAreaTitle = 2131624063;
            
            // aapt resource value: 0x7f0e0080
            public const int FaultsTitle = 2131624064;
            
            // aapt resource value: 0x7f0e0081
            public const int Feedback = 2131624065;
            
            // aapt resource value: 0x7f0e0082
            public const int FeedbackErrorMessage = 2131624066;
            
            // aapt resource value: 0x7f0e0083
            public const int FeedbackFirstTextBlock = 2131624067;
            
            // aapt resource value: 0x7f0e0084
            public const int FeedbackProcessing = 2131624068;
            
            // aapt resource value: 0x7f0e0085
            public const int FeedbackQuestionTextBlock = 2131624069;
            
            // aapt resource value: 0x7f0e0086
            public const int FeedbackScreenTitle = 2131624070;
            
            // aapt resource value: 0x7f0e0087
            public const int FeedbackSecondTextBlock = 2131624071;
            
            // aapt resource value: 0x7f0e0088
            public const int FeedbackSuccessfulMessage = 2131624072;
            
            // aapt resource value: 0x7f0e0089
            public const int FeedbackTitle = 2131624073;
            
            // aapt resource value: 0x7f0e008a
            public const int FeedbackWarningMessage = 2131624074;
            
            // aapt resource value: 0x7f0e008b
            public const int FilterTitle = 2131624075;
            
            // aapt resource value: 0x7f0e008c
            public const int FindOutMoreButtonTitle = 2131624076;
            
            // aapt resource value: 0x7f0e0200
            public const int firebase_database_url = 2131624448;
            
            // aapt resource value: 0x7f0e008d
            public const int FirstNamePlaceholder = 2131624077;
            
            // aapt resource value: 0x7f0e008e
            public const int ForgotPassword = 2131624078;
            
            // aapt resource value: 0x7f0e008f
            public const int ForgotPasswordTitle = 2131624079;
            
            // aapt resource value: 0x7f0e0201
            public const int gcm_defaultSenderId = 2131624449;
            
            // aapt resource value: 0x7f0e0090
            public const int GeneralAPIErrorMessage = 2131624080;
            
            // aapt resource value: 0x7f0e0091
            public const int GenericLoadingTitle = 2131624081;
            
            // aapt resource value: 0x7f0e0092
            public const int GetLoginLoadingTitle = 2131624082;
            
            // aapt resource value: 0x7f0e0093
            public const int Gigabytes = 2131624083;
            
            // aapt resource value: 0x7f0e0202
            public const int google_api_key = 2131624450;
            
            // aapt resource value: 0x7f0e0203
            public const int google_app_id = 2131624451;
            
            // aapt resource value: 0x7f0e0204
            public const int google_crash_reporting_api_key = 2131624452;
            
            // aapt resource value: 0x7f0e0205
            public const int google_storage_bucket = 2131624453;
            
            // aapt resource value: 0x7f0e0094
            public const int Hello = 2131624084;
            
            // aapt resource value: 0x7f0e0095
            public const int HelpAndSupport = 2131624085;
            
            // aapt resource value: 0x7f0e0096
            public const int HelpCallUsTitle = 2131624086;
            
            // aapt resource value: 0x7f0e0097
            public const int HelpChatToUsTitle = 2131624087;
            
            // aapt resource value: 0x7f0e0098
            public const int HelpChatUnavailableTitle = 2131624088;
            
            // aapt resource value: 0x7f0e0099
            public const int HelpEnquiryTitle = 2131624089;
            
            // aapt resource value: 0x7f0e009a
            public const int HelpFaqsTitle = 2131624090;
            
            // aapt resource value: 0x7f0e009b
            public const int HelpLeaveUsAMessageTitle = 2131624091;
            
            // aapt resource value: 0x7f0e0206
            public const int hide_bottom_view_on_scroll_behavior = 2131624454;
            
            // aapt resource value: 0x7f0e009c
            public const int Hotspot = 2131624092;
            
            // aapt resource value: 0x7f0e009d
            public const int IncludesPromptPaymentSavings = 2131624093;
            
            // aapt resource value: 0x7f0e009e
            public const int InternetChangeCurrentPlanMonthlyPrice = 2131624094;
            
            // aapt resource value: 0x7f0e009f
            public const int InternetChangePlanConfirmationMessage = 2131624095;
            
            // aapt resource value: 0x7f0e00a0
            public const int InternetChangePlanCurrentPlan = 2131624096;
            
            // aapt resource value: 0x7f0e00a1
            public const int InternetChangePlanErrorMessage = 2131624097;
            
            // aapt resource value: 0x7f0e00a2
            public const int InternetChangePlanErrorRetrievingAvailablePlans = 2131624098;
            
            // aapt resource value: 0x7f0e00a3
            public const int InternetChangePlanPricingFrequency = 2131624099;
            
            // aapt resource value: 0x7f0e00a4
            public const int InternetChangePlanPricingFrequencyLowerCase = 2131624100;
            
            // aapt resource value: 0x7f0e00a5
            public const int InternetChangePlanProcessingChange = 2131624101;
            
            // aapt resource value: 0x7f0e00a6
            public const int InternetChangePlanSectionFooter = 2131624102;
            
            // aapt resource value: 0x7f0e00a7
            public const int InternetChangePlanSectionHeader = 2131624103;
            
            // aapt resource value: 0x7f0e00a8
            public const int InternetChangePlanSuccessful = 2131624104;
            
            // aapt resource value: 0x7f0e00a9
            public const int InternetChangePlanTitle = 2131624105;
            
            // aapt resource value: 0x7f0e00aa
            public const int InternetTopUpConfirmationMessage = 2131624106;
            
            // aapt resource value: 0x7f0e00ab
            public const int InternetTopUpDataPackSizeLabelText = 2131624107;
            
            // aapt resource value: 0x7f0e00ac
            public const int InternetTopUpErrorMessage = 2131624108;
            
            // aapt resource value: 0x7f0e00ad
            public const int InternetTopUpProcessing = 2131624109;
            
            // aapt resource value: 0x7f0e00ae
            public const int InternetTopUpSuccessfull200 = 2131624110;
            
            // aapt resource value: 0x7f0e00af
            public const int InternetTopUpSuccessfull202 = 2131624111;
            
            // aapt resource value: 0x7f0e00b0
            public const int InternetTopUpTitle = 2131624112;
            
            // aapt resource value: 0x7f0e00b1
            public const int LastNamePlaceholder = 2131624113;
            
            // aapt resource value: 0x7f0e00b2
            public const int LastPaymentReceivedText = 2131624114;
            
            // aapt resource value: 0x7f0e0207
            public const int library_name = 2131624455;
            
            // aapt resource value: 0x7f0e00b3
            public const int LoadingDashoardTitle = 2131624115;
            
            // aapt resource value: 0x7f0e00b4
            public const int LoadingLatestInfo = 2131624116;
            
            // aapt resource value: 0x7f0e00b5
            public const int LogIn = 2131624117;
            
            // aapt resource value: 0x7f0e00b6
            public const int LogInAgain = 2131624118;
            
            // aapt resource value: 0x7f0e00b7
            public const int LogInNavigationTitle = 2131624119;
            
            // aapt resource value: 0x7f0e00b8
            public const int LogOut = 2131624120;
            
            // aapt resource value: 0x7f0e00b9
            public const int LogOutConfirmMessage = 2131624121;
            
            // aapt resource value: 0x7f0e00ba
            public const int LogOutLoadingMessage = 2131624122;
            
            // aapt resource value: 0x7f0e00bb
            public const int LoggedOut = 2131624123;
            
            // aapt resource value: 0x7f0e00bc
            public const int LoginBackButtonText = 2131624124;
            
            // aapt resource value: 0x7f0e00bd
            public const int LoginDescriptionText = 2131624125;
            
            // aapt resource value: 0x7f0e00be
            public const int LpgLastOrderDateTitleText = 2131624126;
            
            // aapt resource value: 0x7f0e00bf
            public const int LpgLastOrderQuantityTitleText = 2131624127;
            
            // aapt resource value: 0x7f0e00c0
            public const int LpgOrderRefillButtonText = 2131624128;
            
            // aapt resource value: 0x7f0e00c1
            public const int LpgTopUpConfirmationMessage = 2131624129;
            
            // aapt resource value: 0x7f0e00c2
            public const int LpgTopUpDataPackSizeLabelText = 2131624130;
            
            // aapt resource value: 0x7f0e00c3
            public const int LpgTopUpDisclaimerFooter = 2131624131;
            
            // aapt resource value: 0x7f0e00c4
            public const int LpgTopUpErrorMessage = 2131624132;
            
            // aapt resource value: 0x7f0e00c5
            public const int LpgTopUpProcessing = 2131624133;
            
            // aapt resource value: 0x7f0e00c6
            public const int LpgTopUpSuccessfullMessage = 2131624134;
            
            // aapt resource value: 0x7f0e00c7
            public const int LpgTopUpTitle = 2131624135;
            
            // aapt resource value: 0x7f0e00c8
            public const int MaintenanceAddress = 2131624136;
            
            // aapt resource value: 0x7f0e00c9
            public const int MaintenanceAndFaults = 2131624137;
            
            // aapt resource value: 0x7f0e00ca
            public const int MaintenanceAndFaultsHeading = 2131624138;
            
            // aapt resource value: 0x7f0e00cb
            public const int MaintenanceNotificationsTitle = 2131624139;
            
            // aapt resource value: 0x7f0e00cc
            public const int MaintenanceTitle = 2131624140;
            
            // aapt resource value: 0x7f0e00cd
            public const int MaintenanceYourServices = 2131624141;
            
            // aapt resource value: 0x7f0e00ce
            public const int ManageAccounts = 2131624142;
            
            // aapt resource value: 0x7f0e00cf
            public const int ManageBankAccountAccountHolderHeading = 2131624143;
            
            // aapt resource value: 0x7f0e00d0
            public const int ManageBankAccountAccountNumberHeading = 2131624144;
            
            // aapt resource value: 0x7f0e00d1
            public const int ManageBankAccountActionNotAvailableMessage = 2131624145;
            
            // aapt resource value: 0x7f0e00d2
            public const int ManageBankAccountAddAccountButtonText = 2131624146;
            
            // aapt resource value: 0x7f0e00d3
            public const int ManageBankAccountAddAccountButtonTitle = 2131624147;
            
            // aapt resource value: 0x7f0e00d4
            public const int ManageBankAccountAddAccountTitle = 2131624148;
            
            // aapt resource value: 0x7f0e00d5
            public const int ManageBankAccountAddedSuccessMessage = 2131624149;
            
            // aapt resource value: 0x7f0e00d6
            public const int ManageBankAccountAddingBankAccount = 2131624150;
            
            // aapt resource value: 0x7f0e00d7
            public const int ManageBankAccountBankHeading = 2131624151;
            
            // aapt resource value: 0x7f0e00d8
            public const int ManageBankAccountDeleteAccountConfirmMessage = 2131624152;
            
            // aapt resource value: 0x7f0e00d9
            public const int ManageBankAccountDeleteAccountFail = 2131624153;
            
            // aapt resource value: 0x7f0e00da
            public const int ManageBankAccountDeleteAccountSuccess = 2131624154;
            
            // aapt resource value: 0x7f0e00db
            public const int ManageBankAccountDirectDebitSetupSuccessMessage = 2131624155;
            
            // aapt resource value: 0x7f0e00dc
            public const int ManageBankAccountReplaceAccountButtonText = 2131624156;
            
            // aapt resource value: 0x7f0e00dd
            public const int ManageBankAccountReplaceAccountTitle = 2131624157;
            
            // aapt resource value: 0x7f0e00de
            public const int ManageBankAccountReplaceBankAccountWarning = 2131624158;
            
            // aapt resource value: 0x7f0e00df
            public const int ManageBankAccountReplacedSuccessMessage = 2131624159;
            
            // aapt resource value: 0x7f0e00e0
            public const int ManageBankAccountSectionHeader = 2131624160;
            
            // aapt resource value: 0x7f0e00e1
            public const int ManageBankAccountSettingUpDirectDebit = 2131624161;
            
            // aapt resource value: 0x7f0e00e2
            public const int ManageBankAccountTitle = 2131624162;
            
            // aapt resource value: 0x7f0e00e3
            public const int ManageBankDeleteBankAccountButtonText = 2131624163;
            
            // aapt resource value: 0x7f0e00e4
            public const int ManageBankReplaceBankAccountButtonText = 2131624164;
            
            // aapt resource value: 0x7f0e00e5
            public const int ManageCreditCardDetailsTitle = 2131624165;
            
            // aapt resource value: 0x7f0e00e6
            public const int ManageCreditCardTitle = 2131624166;
            
            // aapt resource value: 0x7f0e00e7
            public const int ManageMyPlanButton = 2131624167;
            
            // aapt resource value: 0x7f0e00e8
            public const int ManageMyPlanPageTitle = 2131624168;
            
            // aapt resource value: 0x7f0e00e9
            public const int ManagePlanMyMobile = 2131624169;
            
            // aapt resource value: 0x7f0e00ea
            public const int MessageCentreNoNotificationsMessage = 2131624170;
            
            // aapt resource value: 0x7f0e0208
            public const int messenger_send_button_text = 2131624456;
            
            // aapt resource value: 0x7f0e00eb
            public const int MeterReadBrowsePhotoText = 2131624171;
            
            // aapt resource value: 0x7f0e00ec
            public const int MeterReadCancelButtonTitle = 2131624172;
            
            // aapt resource value: 0x7f0e00ed
            public const int MeterReadText = 2131624173;
            
            // aapt resource value: 0x7f0e00ee
            public const int MinutesKeyText = 2131624174;
            
            // aapt resource value: 0x7f0e00ef
            public const int MinutesTitle = 2131624175;
            
            // aapt resource value: 0x7f0e00f0
            public const int MobileNationalText = 2131624176;
            
            // aapt resource value: 0x7f0e00f1
            public const int MobilePlanAddonKeyText = 2131624177;
            
            // aapt resource value: 0x7f0e00f2
            public const int MobilePlanAddonMinutesKeyText = 2131624178;
            
            // aapt resource value: 0x7f0e00f3
            public const int MobilePlanDataKeyText = 2131624179;
            
            // aapt resource value: 0x7f0e00f4
            public const int MobilePlanMinutesKeyText = 2131624180;
            
            // aapt resource value: 0x7f0e00f5
            public const int MobilePlanRolloverKeyText = 2131624181;
            
            // aapt resource value: 0x7f0e00f6
            public const int MobilePlanTextsKeyText = 2131624182;
            
            // aapt resource value: 0x7f0e00f7
            public const int MobileRoamingButton = 2131624183;
            
            // aapt resource value: 0x7f0e00f8
            public const int MobileRoamingText = 2131624184;
            
            // aapt resource value: 0x7f0e00f9
            public const int MobileRoamingTitle = 2131624185;
            
            // aapt resource value: 0x7f0e00fa
            public const int MoreInfoTitle = 2131624186;
            
            // aapt resource value: 0x7f0e0209
            public const int mtrl_chip_close_icon_content_description = 2131624457;
            
            // aapt resource value: 0x7f0e00fb
            public const int MyAddOns = 2131624187;
            
            // aapt resource value: 0x7f0e00fc
            public const int MySettings = 2131624188;
            
            // aapt resource value: 0x7f0e00fd
            public const int NextAvailableTopUp = 2131624189;
            
            // aapt resource value: 0x7f0e00fe
            public const int NextWhatsNewButtonTitle = 2131624190;
            
            // aapt resource value: 0x7f0e00ff
            public const int NickNameMessage = 2131624191;
            
            // aapt resource value: 0x7f0e0100
            public const int NickNamePlaceholder = 2131624192;
            
            // aapt resource value: 0x7f0e0101
            public const int NickNameSaveButton = 2131624193;
            
            // aapt resource value: 0x7f0e0102
            public const int NoActiveTopUp = 2131624194;
            
            // aapt resource value: 0x7f0e0103
            public const int NoAddOnsMessage = 2131624195;
            
            // aapt resource value: 0x7f0e0104
            public const int NoInternet = 2131624196;
            
            // aapt resource value: 0x7f0e0105
            public const int NoPlannedMaintenanceMessage = 2131624197;
            
            // aapt resource value: 0x7f0e0106
            public const int NoUsedTopUp = 2131624198;
            
            // aapt resource value: 0x7f0e0107
            public const int Notifications = 2131624199;
            
            // aapt resource value: 0x7f0e0108
            public const int NotificationsMessage = 2131624200;
            
            // aapt resource value: 0x7f0e020a
            public const int not_set = 2131624458;
            
            // aapt resource value: 0x7f0e0109
            public const int Off = 2131624201;
            
            // aapt resource value: 0x7f0e010a
            public const int Ok = 2131624202;
            
            // aapt resource value: 0x7f0e010b
            public const int On = 2131624203;
            
            // aapt resource value: 0x7f0e010c
            public const int OrText = 2131624204;
            
            // aapt resource value: 0x7f0e010d
            public const int OtherPlansAvailableTitle = 2131624205;
            
            // aapt resource value: 0x7f0e010e
            public const int OutageIdNoDateValue = 2131624206;
            
            // aapt resource value: 0x7f0e010f
            public const int OutageIdTitle = 2131624207;
            
            // aapt resource value: 0x7f0e0110
            public const int OverdueLowerCase = 2131624208;
            
            // aapt resource value: 0x7f0e0111
            public const int OverdueUpperCase = 2131624209;
            
            // aapt resource value: 0x7f0e0112
            public const int PackInformation = 2131624210;
            
            // aapt resource value: 0x7f0e0113
            public const int Password = 2131624211;
            
            // aapt resource value: 0x7f0e0114
            public const int PasswordPlaceholder = 2131624212;
            
            // aapt resource value: 0x7f0e0115
            public const int PasswordsDescriptionText = 2131624213;
            
            // aapt resource value: 0x7f0e020b
            public const int password_toggle_content_description = 2131624459;
            
            // aapt resource value: 0x7f0e0116
            public const int PastBillPromptPaymentDiscountDislaimer = 2131624214;
            
            // aapt resource value: 0x7f0e020c
            public const int path_password_eye = 2131624460;
            
            // aapt resource value: 0x7f0e020d
            public const int path_password_eye_mask_strike_through = 2131624461;
            
            // aapt resource value: 0x7f0e020e
            public const int path_password_eye_mask_visible = 2131624462;
            
            // aapt resource value: 0x7f0e020f
            public const int path_password_strike_through = 2131624463;
            
            // aapt resource value: 0x7f0e0118
            public const int PaymentAmountSectionHeader = 2131624216;
            
            // aapt resource value: 0x7f0e0119
            public const int PaymentBalanceSummarySectionHeader = 2131624217;
            
            // aapt resource value: 0x7f0e011a
            public const int PaymentConfirmationBankTransferSubheading = 2131624218;
            
            // aapt resource value: 0x7f0e011b
            public const int PaymentConfirmationCreditCardSaved = 2131624219;
            
            // aapt resource value: 0x7f0e011c
            public const int PaymentConfirmationDialog = 2131624220;
            
            // aapt resource value: 0x7f0e011d
            public const int PaymentConfirmationHeading = 2131624221;
            
            // aapt resource value: 0x7f0e011e
            public const int PaymentConfirmationSaveCreditCardActionText = 2131624222;
            
            // aapt resource value: 0x7f0e011f
            public const int PaymentConfirmationSaveCreditCardButtonText = 2131624223;
            
            // aapt resource value: 0x7f0e0120
            public const int PaymentConfirmationSelectText = 2131624224;
            
            // aapt resource value: 0x7f0e0121
            public const int PaymentConfirmationSetupDirectDebitActionText = 2131624225;
            
            // aapt resource value: 0x7f0e0122
            public const int PaymentConfirmationSetupDirectDebitButtonText = 2131624226;
            
            // aapt resource value: 0x7f0e0123
            public const int PaymentConfirmationSubheading = 2131624227;
            
            // aapt resource value: 0x7f0e0124
            public const int PaymentConfirmationTitle = 2131624228;
            
            // aapt resource value: 0x7f0e0125
            public const int PaymentEnterAmountToPay = 2131624229;
            
            // aapt resource value: 0x7f0e0126
            public const int PaymentOneOffBankTransfer = 2131624230;
            
            // aapt resource value: 0x7f0e0127
            public const int PaymentOptionChooseFromFollowing = 2131624231;
            
            // aapt resource value: 0x7f0e0128
            public const int PaymentOptionEnterAmount = 2131624232;
            
            // aapt resource value: 0x7f0e0129
            public const int PaymentOptionsSectionHeader = 2131624233;
            
            // aapt resource value: 0x7f0e012a
            public const int PaymentOverdueCharges = 2131624234;
            
            // aapt resource value: 0x7f0e012b
            public const int PaymentPayWithCreditCard = 2131624235;
            
            // aapt resource value: 0x7f0e012c
            public const int PaymentPayYourBillTitle = 2131624236;
            
            // aapt resource value: 0x7f0e012d
            public const int PaymentPickerEnterNewCreditCard = 2131624237;
            
            // aapt resource value: 0x7f0e012e
            public const int PaymentPleaseEnterValidAmount = 2131624238;
            
            // aapt resource value: 0x7f0e012f
            public const int PaymentProcessing = 2131624239;
            
            // aapt resource value: 0x7f0e0130
            public const int PaymentPromptPaymentDiscountReallowed = 2131624240;
            
            // aapt resource value: 0x7f0e0131
            public const int PaymentPromptPaymentDiscountWarning = 2131624241;
            
            // aapt resource value: 0x7f0e0132
            public const int PaymentSurchargeApplies = 2131624242;
            
            // aapt resource value: 0x7f0e0133
            public const int PaymentWebViewTitle = 2131624243;
            
            // aapt resource value: 0x7f0e0134
            public const int PaymentWithPaymentPendingConfirmation = 2131624244;
            
            // aapt resource value: 0x7f0e0117
            public const int PayNow = 2131624215;
            
            // aapt resource value: 0x7f0e0135
            public const int PdfBillDownloadNoAppsInstalled = 2131624245;
            
            // aapt resource value: 0x7f0e0136
            public const int PdfBillNotReadyMessage = 2131624246;
            
            // aapt resource value: 0x7f0e0137
            public const int PdfBillScreenTitle = 2131624247;
            
            // aapt resource value: 0x7f0e0138
            public const int PendingCustomerPlannedMaintenanceMessage = 2131624248;
            
            // aapt resource value: 0x7f0e0139
            public const int PhoneCallButtonTitle = 2131624249;
            
            // aapt resource value: 0x7f0e013a
            public const int PhoneNumberPelbedor = 2131624250;
            
            // aapt resource value: 0x7f0e013b
            public const int PhoneNumberPelbedorConfirmation = 2131624251;
            
            // aapt resource value: 0x7f0e013c
            public const int PlannedMaintenanceMessage = 2131624252;
            
            // aapt resource value: 0x7f0e013d
            public const int PlannedMaintenanceTitle = 2131624253;
            
            // aapt resource value: 0x7f0e013e
            public const int PleaseConnect = 2131624254;
            
            // aapt resource value: 0x7f0e013f
            public const int PowerActualReadingTitle = 2131624255;
            
            // aapt resource value: 0x7f0e0140
            public const int PowerCreditTitle = 2131624256;
            
            // aapt resource value: 0x7f0e0141
            public const int PowerEstimateReadingTitle = 2131624257;
            
            // aapt resource value: 0x7f0e0142
            public const int PowerIcpNumberTitle = 2131624258;
            
            // aapt resource value: 0x7f0e0143
            public const int PowerPastBillsTitle = 2131624259;
            
            // aapt resource value: 0x7f0e0144
            public const int PowerProductName = 2131624260;
            
            // aapt resource value: 0x7f0e0210
            public const int preference_copied = 2131624464;
            
            // aapt resource value: 0x7f0e0145
            public const int PrivacyPolicy = 2131624261;
            
            // aapt resource value: 0x7f0e0211
            public const int project_id = 2131624465;
            
            // aapt resource value: 0x7f0e0146
            public const int PromptPaymentDiscountConfirmationMessage = 2131624262;
            
            // aapt resource value: 0x7f0e0147
            public const int PromptPaymentDiscountConfirmationPayNowButton = 2131624263;
            
            // aapt resource value: 0x7f0e0148
            public const int PromptPaymentDiscountGetDiscountBack = 2131624264;
            
            // aapt resource value: 0x7f0e0149
            public const int PromptPaymentDiscountIfPaid = 2131624265;
            
            // aapt resource value: 0x7f0e014a
            public const int PromptPaymentDiscountPayNowAndSave = 2131624266;
            
            // aapt resource value: 0x7f0e014b
            public const int PurchaseButtonTitle = 2131624267;
            
            // aapt resource value: 0x7f0e014c
            public const int Register = 2131624268;
            
            // aapt resource value: 0x7f0e014d
            public const int RegisterDescription = 2131624269;
            
            // aapt resource value: 0x7f0e014e
            public const int RegisterNavigationTitle = 2131624270;
            
            // aapt resource value: 0x7f0e014f
            public const int RegisterSubTitle = 2131624271;
            
            // aapt resource value: 0x7f0e0150
            public const int RegisterWithEmailText = 2131624272;
            
            // aapt resource value: 0x7f0e0151
            public const int ResendEmailLinkText = 2131624273;
            
            // aapt resource value: 0x7f0e0152
            public const int ResendEmailMessage = 2131624274;
            
            // aapt resource value: 0x7f0e0153
            public const int ReticulatedGasPastBillsTitle = 2131624275;
            
            // aapt resource value: 0x7f0e0154
            public const int ReticulatedGasTitle = 2131624276;
            
            // aapt resource value: 0x7f0e0155
            public const int RetryButtonText = 2131624277;
            
            // aapt resource value: 0x7f0e0156
            public const int RoamingPack = 2131624278;
            
            // aapt resource value: 0x7f0e0157
            public const int RoamingPackInformation = 2131624279;
            
            // aapt resource value: 0x7f0e0158
            public const int RoamingPacks = 2131624280;
            
            // aapt resource value: 0x7f0e0159
            public const int RoamingSummary = 2131624281;
            
            // aapt resource value: 0x7f0e0212
            public const int search_menu_title = 2131624466;
            
            // aapt resource value: 0x7f0e015a
            public const int SelectButtonTitle = 2131624282;
            
            // aapt resource value: 0x7f0e015b
            public const int SetPasswordDescriptionText = 2131624283;
            
            // aapt resource value: 0x7f0e015c
            public const int SetPasswordLoadingTitle = 2131624284;
            
            // aapt resource value: 0x7f0e015d
            public const int SetPasswordText = 2131624285;
            
            // aapt resource value: 0x7f0e015e
            public const int Settings = 2131624286;
            
            // aapt resource value: 0x7f0e015f
            public const int SettingsScreenBillReminders = 2131624287;
            
            // aapt resource value: 0x7f0e0160
            public const int SettingsScreenMaintenanceNotifications = 2131624288;
            
            // aapt resource value: 0x7f0e0161
            public const int SettingsScreenNoPushPermissionGoToSettingsButtonTitle = 2131624289;
            
            // aapt resource value: 0x7f0e0162
            public const int SettingsScreenNoPushPermissionMessage = 2131624290;
            
            // aapt resource value: 0x7f0e0163
            public const int SettingsScreenNoPushPermissionOKButtonTitle = 2131624291;
            
            // aapt resource value: 0x7f0e0164
            public const int SettingsScreenNotificationsSectionHeaderTitle = 2131624292;
            
            // aapt resource value: 0x7f0e0165
            public const int SettingsScreenPaymentSectionHeaderTitle = 2131624293;
            
            // aapt resource value: 0x7f0e0166
            public const int SettingsScreenPaymentSectionManageBankTransfersTitle = 2131624294;
            
            // aapt resource value: 0x7f0e0167
            public const int SettingsScreenPaymentSectionManageCardsTitle = 2131624295;
            
            // aapt resource value: 0x7f0e0168
            public const int SettingsScreenPaymentSectionSetupDirectDebitTitle = 2131624296;
            
            // aapt resource value: 0x7f0e0169
            public const int SettingsScreenPaymentSectionSetupSmoothPayTitle = 2131624297;
            
            // aapt resource value: 0x7f0e016a
            public const int SettingsScreenPushNotifications = 2131624298;
            
            // aapt resource value: 0x7f0e016b
            public const int SettingsScreenSmsNotifications = 2131624299;
            
            // aapt resource value: 0x7f0e016c
            public const int SignUp = 2131624300;
            
            // aapt resource value: 0x7f0e016d
            public const int SignUpTitle = 2131624301;
            
            // aapt resource value: 0x7f0e016e
            public const int SkipTutorialButtonTitle = 2131624302;
            
            // aapt resource value: 0x7f0e016f
            public const int SkipWhatsNewButtonTitle = 2131624303;
            
            // aapt resource value: 0x7f0e0170
            public const int SmoothPayBankTitleAccountDetails = 2131624304;
            
            // aapt resource value: 0x7f0e0171
            public const int SmoothPayInfoSettings = 2131624305;
            
            // aapt resource value: 0x7f0e0172
            public const int SpeedBoostTitle = 2131624306;
            
            // aapt resource value: 0x7f0e0173
            public const int StatusTitle = 2131624307;
            
            // aapt resource value: 0x7f0e0213
            public const int status_bar_notification_info_overflow = 2131624467;
            
            // aapt resource value: 0x7f0e0174
            public const int SubmitButtonTitle = 2131624308;
            
            // aapt resource value: 0x7f0e0175
            public const int SubmitFeedbackButton = 2131624309;
            
            // aapt resource value: 0x7f0e0176
            public const int SummaryPlanDetailsButton = 2131624310;
            
            // aapt resource value: 0x7f0e0177
            public const int SummaryPlanTitle = 2131624311;
            
            // aapt resource value: 0x7f0e0214
            public const int summary_collapsed_preference_list = 2131624468;
            
            // aapt resource value: 0x7f0e0178
            public const int TermsAndConditions = 2131624312;
            
            // aapt resource value: 0x7f0e0179
            public const int TextTitle = 2131624313;
            
            // aapt resource value: 0x7f0e017a
            public const int ThanksForRegisteringBottomDescriptionText = 2131624314;
            
            // aapt resource value: 0x7f0e017b
            public const int ThanksForRegisteringTitle = 2131624315;
            
            // aapt resource value: 0x7f0e0215
            public const int title_activity_webview = 2131624469;
            
            // aapt resource value: 0x7f0e017c
            public const int TokenExpiryBottomDescriptionText = 2131624316;
            
            // aapt resource value: 0x7f0e017d
            public const int TokenExpiryContactUsLinkText = 2131624317;
            
            // aapt resource value: 0x7f0e017e
            public const int TokenExpiryDescriptionText = 2131624318;
            
            // aapt resource value: 0x7f0e017f
            public const int TokenExpiryRegisterLinkText = 2131624319;
            
            // aapt resource value: 0x7f0e0180
            public const int TokenExpiryTitle = 2131624320;
            
            // aapt resource value: 0x7f0e0181
            public const int TopUpButton = 2131624321;
            
            // aapt resource value: 0x7f0e0182
            public const int TopUpExpiryDate = 2131624322;
            
            // aapt resource value: 0x7f0e0183
            public const int TopUpSummaryPageTitle = 2131624323;
            
            // aapt resource value: 0x7f0e0184
            public const int TopUpUsed = 2131624324;
            
            // aapt resource value: 0x7f0e0185
            public const int TopUpsRemaining = 2131624325;
            
            // aapt resource value: 0x7f0e0186
            public const int TrackYourOrderTitle = 2131624326;
            
            // aapt resource value: 0x7f0e0187
            public const int TutorialDisplayMinimumBuildNumber = 2131624327;
            
            // aapt resource value: 0x7f0e0188
            public const int UnderstandingYourBillDescription = 2131624328;
            
            // aapt resource value: 0x7f0e0189
            public const int UnderstandingYourBillFirstTabTitle = 2131624329;
            
            // aapt resource value: 0x7f0e018a
            public const int UnderstandingYourBillHeading = 2131624330;
            
            // aapt resource value: 0x7f0e018b
            public const int UnderstandingYourBillSecondTabTitle = 2131624331;
            
            // aapt resource value: 0x7f0e018c
            public const int UnderstandingYourBillTitle = 2131624332;
            
            // aapt resource value: 0x7f0e018d
            public const int UnrecognisedEmailBottomDescriptionText = 2131624333;
            
            // aapt resource value: 0x7f0e018e
            public const int UnrecognisedEmailBottomLinkText = 2131624334;
            
            // aapt resource value: 0x7f0e018f
            public const int UnrecognisedEmailCloseButton = 2131624335;
            
            // aapt resource value: 0x7f0e0190
            public const int UnrecognisedEmailDescriptionText = 2131624336;
            
            // aapt resource value: 0x7f0e0191
            public const int UnrecognisedEmailTitle = 2131624337;
            
            // aapt resource value: 0x7f0e0192
            public const int UpdateToStoreButtonTitle = 2131624338;
            
            // aapt resource value: 0x7f0e0193
            public const int UpdateToStoreTitle = 2131624339;
            
            // aapt resource value: 0x7f0e0197
            public const int Username = 2131624343;
            
            // aapt resource value: 0x7f0e0198
            public const int UsernameOrPasswordIncorrect = 2131624344;
            
            // aapt resource value: 0x7f0e0194
            public const int UsedFrom = 2131624340;
            
            // aapt resource value: 0x7f0e0195
            public const int UsedFromUnlimited = 2131624341;
            
            // aapt resource value: 0x7f0e0196
            public const int UsedTopUpSectionTitle = 2131624342;
            
            // aapt resource value: 0x7f0e0216
            public const int v7_preference_off = 2131624470;
            
            // aapt resource value: 0x7f0e0217
            public const int v7_preference_on = 2131624471;
            
            // aapt resource value: 0x7f0e0199
            public const int VerificationEmailSentTitle = 2131624345;
            
            // aapt resource value: 0x7f0e019a
            public const int VerificationEmailText = 2131624346;
            
            // aapt resource value: 0x7f0e019b
            public const int Verify = 2131624347;
            
            // aapt resource value: 0x7f0e019c
            public const int VerifyAccountText = 2131624348;
            
            // aapt resource value: 0x7f0e019d
            public const int ViewBillLoadingTitle = 2131624349;
            
            // aapt resource value: 0x7f0e019e
            public const int ViewSummaryButton = 2131624350;
            
            // aapt resource value: 0x7f0e019f
            public const int ViewTransactionHistory = 2131624351;
            
            // aapt resource value: 0x7f0e01a0
            public const int WelcomeAlreadyRegisteredText = 2131624352;
            
            // aapt resource value: 0x7f0e01a1
            public const int WelcomeBottomDescriptionText = 2131624353;
            
            // aapt resource value: 0x7f0e01a2
            public const int WelcomeBottomLinkText = 2131624354;
            
            // aapt resource value: 0x7f0e01a3
            public const int WelcomeEnterCodeButtonText = 2131624355;
            
            // aapt resource value: 0x7f0e01a4
            public const int WelcomeLargeTitle = 2131624356;
            
            // aapt resource value: 0x7f0e01a5
            public const int WelcomeReceiveCodeText = 2131624357;
            
            // aapt resource value: 0x7f0e01a6
            public const int WelcomeSignInButtonText = 2131624358;
            
            // aapt resource value: 0x7f0e01a7
            public const int WelcomeSmallTitle = 2131624359;
            
            // aapt resource value: 0x7f0e01a8
            public const int WirelessBroadbandChangePlanConfirmationMessage = 2131624360;
            
            // aapt resource value: 0x7f0e01a9
            public const int WirelessBroadbandChangePlanSuccessful = 2131624361;
            
            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private String() {
            }
        }
    }
}
#pragma warning restore 1591
