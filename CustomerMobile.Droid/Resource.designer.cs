#pragma warning disable 1591

namespace CustomerMobile.Droid {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public partial class Resource {

        static Resource() {
        }

        public static void UpdateIdValues() {
        }

        public partial class Id {

            public const int accelerate = 2131231398;

            public const int accessibility_action_clickable_span = 2131231399;

            public const int accessibility_custom_action_0 = 2131231400;

            public const int accessibility_custom_action_1 = 2131231401;

            public const int accessibility_custom_action_10 = 2131231402;

            public const int accessibility_custom_action_11 = 2131231403;

            public const int accessibility_custom_action_12 = 2131231404;

            public const int accessibility_custom_action_13 = 2131231405;

            public const int accessibility_custom_action_14 = 2131231406;

            public const int accessibility_custom_action_15 = 2131231407;

            public const int accessibility_custom_action_16 = 2131231408;

            public const int accessibility_custom_action_17 = 2131231409;

            public const int accessibility_custom_action_18 = 2131231410;

            public const int accessibility_custom_action_19 = 2131231411;

            public const int accessibility_custom_action_2 = 2131231412;

            public const int accessibility_custom_action_20 = 2131231413;

            public const int accessibility_custom_action_21 = 2131231414;

            public const int accessibility_custom_action_22 = 2131231415;

            public const int accessibility_custom_action_23 = 2131231416;

            public const int accessibility_custom_action_24 = 2131231417;

            public const int accessibility_custom_action_25 = 2131231418;

            public const int accessibility_custom_action_26 = 2131231419;

            public const int accessibility_custom_action_27 = 2131231420;

            public const int accessibility_custom_action_28 = 2131231421;

            public const int accessibility_custom_action_29 = 2131231422;

            public const int accessibility_custom_action_3 = 2131231423;

            public const int accessibility_custom_action_30 = 2131231424;

            public const int accessibility_custom_action_31 = 2131231425;

            public const int accessibility_custom_action_4 = 2131231426;

            public const int accessibility_custom_action_5 = 2131231427;

            public const int accessibility_custom_action_6 = 2131231428;

            public const int accessibility_custom_action_7 = 2131231429;

            public const int accessibility_custom_action_8 = 2131231430;

            public const int accessibility_custom_action_9 = 2131231431;

            public const int AccountCategoryIcon = 2131230721;

            public const int AccountDueAmountTextView = 2131230722;

            public const int AccountDueDateTextView = 2131230723;

            public const int AccountDueRelativeLayout = 2131230724;

            public const int AccountEditText = 2131230725;

            public const int AccountNameTextView = 2131230726;

            public const int AccountNumberTextView = 2131230727;

            public const int AccountSelectionTick = 2131230728;

            public const int AccountSwitcher = 2131230729;

            public const int AccountSwitcherBackgroundView = 2131230730;

            public const int AccountSwitcherButtonLayout = 2131230731;

            public const int AccountSwitcherLayout = 2131230732;

            public const int AccountSwitcherRecyclerView = 2131230733;

            public const int AccountTextInputLayout = 2131230734;

            public const int account_details_linearlayout = 2131231432;

            public const int account_details_textview = 2131231433;

            public const int account_number_edittext = 2131231434;

            public const int account_number_textinputlayout = 2131231435;

            public const int action0 = 2131231436;

            public const int ActionButton = 2131230735;

            public const int ActionButtonsLayout = 2131230736;

            public const int actionDown = 2131231437;

            public const int actionDownUp = 2131231438;

            public const int ActionIcon = 2131230737;

            public const int ActionRequiredImageView = 2131230738;

            public const int ActionRequiredTextView = 2131230739;

            public const int actions = 2131231457;

            public const int ActionTextView = 2131230740;

            public const int actionUp = 2131231439;

            public const int action_bar = 2131231440;

            public const int action_bar_activity_content = 2131231441;

            public const int action_bar_container = 2131231442;

            public const int action_bar_root = 2131231443;

            public const int action_bar_spinner = 2131231444;

            public const int action_bar_subtitle = 2131231445;

            public const int action_bar_title = 2131231446;

            public const int action_container = 2131231447;

            public const int action_context_bar = 2131231448;

            public const int action_divider = 2131231449;

            public const int action_image = 2131231450;

            public const int action_menu_divider = 2131231451;

            public const int action_menu_presenter = 2131231452;

            public const int action_mode_bar = 2131231453;

            public const int action_mode_bar_stub = 2131231454;

            public const int action_mode_close_button = 2131231455;

            public const int action_text = 2131231456;

            public const int ActiveTextView = 2131230741;

            public const int activity_chooser_view_content = 2131231458;

            public const int ActualReadingTextView = 2131230742;

            public const int add = 2131231459;

            public const int AddonItemCardLinearLayout = 2131230743;

            public const int AddonPriceTextView = 2131230744;

            public const int AddonSubTitleTextView = 2131230745;

            public const int AddonTitleTextView = 2131230746;

            public const int Address = 2131230747;

            public const int AddressTextView = 2131230748;

            public const int AddressTitleTextView = 2131230749;

            public const int adjust_height = 2131231460;

            public const int adjust_width = 2131231461;

            public const int AffectedSeparator = 2131230750;

            public const int AffectedTextButtonImageView = 2131230751;

            public const int AffectedTitleTextView = 2131230752;

            public const int AffectedValueTextView = 2131230753;

            public const int AlertIconImageView = 2131230754;

            public const int alertTitle = 2131231462;

            public const int aligned = 2131231463;

            public const int all = 2131231464;

            public const int AllowanceDropdownIcon = 2131230755;

            public const int AllowanceDropdownTextView = 2131230756;

            public const int allStates = 2131231465;

            public const int ALT = 2131230720;

            public const int AlternativeDateSeparator = 2131230757;

            public const int AlternativeDateTitleTextView = 2131230758;

            public const int AlternativeDateValueTextView = 2131230759;

            public const int always = 2131231466;

            public const int AmOptionLayout = 2131230760;

            public const int AmOptionTextView = 2131230761;

            public const int AmOptionUnavailableImageView = 2131230762;

            public const int AmOptionUnavailableTextView = 2131230763;

            public const int AmountDueWithSavingsView = 2131230765;

            public const int AmountEditText = 2131230766;

            public const int AmountLinearLayout = 2131230767;

            public const int AmountTextInputLayout = 2131230768;

            public const int AmountTextView = 2131230769;

            public const int AmRadioButton = 2131230764;

            public const int anchored = 2131231467;

            public const int androidx_window_activity_scope = 2131231468;

            public const int animateToEnd = 2131231469;

            public const int animateToStart = 2131231470;

            public const int AnimationImageView = 2131230770;

            public const int animation_view = 2131231471;

            public const int anticipate = 2131231473;

            public const int antiClockwise = 2131231472;

            public const int AppDashboardBarLayout = 2131230771;

            public const int AreasSeparator = 2131230773;

            public const int AreasTitleTextView = 2131230774;

            public const int AreasValueTextView = 2131230775;

            public const int AreaTitleTextView = 2131230772;

            public const int ArrowTextView = 2131230776;

            public const int asConfigured = 2131231474;

            public const int async = 2131231475;

            public const int auto = 2131231476;

            public const int AutoAllowanceDataSubText = 2131230777;

            public const int AutoAllowanceDataTitleText = 2131230778;

            public const int AutoAllowanceDivider = 2131230779;

            public const int AutoAllowanceRoamingSubText = 2131230780;

            public const int AutoAllowanceRoamingTitleText = 2131230781;

            public const int AutoAllowanceSubText = 2131230782;

            public const int AutoAllowanceTitleText = 2131230783;

            public const int autoComplete = 2131231477;

            public const int autoCompleteToEnd = 2131231478;

            public const int autoCompleteToStart = 2131231479;

            public const int automatic = 2131231480;

            public const int AvailablePlanTitleTextView = 2131230784;

            public const int BackButtonIcon = 2131230785;

            public const int backButtonImageView = 2131231481;

            public const int BackgroundLayout = 2131230786;

            public const int back_button_imageview = 2131231482;

            public const int back_button_linearlayout = 2131231483;

            public const int back_button_textview = 2131231484;

            public const int BankEditText = 2131230787;

            public const int BankTextInputLayout = 2131230788;

            public const int barrier = 2131231485;

            public const int BarView = 2131230789;

            public const int BarViewLayout = 2131230790;

            public const int baseline = 2131231486;

            public const int beginning = 2131231488;

            public const int beginOnFirstDraw = 2131231487;

            public const int bestChoice = 2131231489;

            public const int BillBreakdownFinalSeparator = 2131230791;

            public const int BillBreakdownImageView = 2131230792;

            public const int BillBreakdownItemLayout = 2131230793;

            public const int BillBreakdownProductAmountTextView = 2131230794;

            public const int BillBreakdownProductLayout = 2131230795;

            public const int BillBreakdownProductTextView = 2131230796;

            public const int BillBreakdownSeparator = 2131230797;

            public const int BillBreakdownTextView = 2131230798;

            public const int BillDiscountSeparator = 2131230799;

            public const int BillImageView = 2131230800;

            public const int BillIssuedDateTextView = 2131230801;

            public const int BillIssuedRelativeLayout = 2131230802;

            public const int BillIssuedSeparator = 2131230803;

            public const int BillMarkersLayout = 2131230804;

            public const int BillPayAmountRelativeLayout = 2131230805;

            public const int BillPayAmountTextView = 2131230806;

            public const int BillPayTextView = 2131230807;

            public const int blocking = 2131231490;

            public const int BlueLineView = 2131230808;

            public const int BodyTextView = 2131230809;

            public const int BotPlanDetailsDivider = 2131230810;

            public const int BotPlanSummaryDivider = 2131230811;

            public const int BotSeparator = 2131230812;

            public const int BottlesOrderedAmountTextView = 2131230813;

            public const int BottlesOrderedTitleTextView = 2131230814;

            public const int bottom = 2131231491;

            public const int BottomButtonSupportView1 = 2131230815;

            public const int BottomButtonSupportView2 = 2131230816;

            public const int BottomSeparator = 2131230817;

            public const int bottom_links_constraintlayout = 2131231492;

            public const int bounce = 2131231493;

            public const int bounceBoth = 2131231494;

            public const int bounceEnd = 2131231495;

            public const int bounceStart = 2131231496;

            public const int box_count = 2131231497;

            public const int BranchEditText = 2131230818;

            public const int BranchTextInputLayout = 2131230819;

            public const int BrowsePhotoImage = 2131230820;

            public const int BrowsePhotoText = 2131230821;

            public const int browser_actions_header_text = 2131231498;

            public const int browser_actions_menu_items = 2131231501;

            public const int browser_actions_menu_item_icon = 2131231499;

            public const int browser_actions_menu_item_text = 2131231500;

            public const int browser_actions_menu_view = 2131231502;

            public const int Button = 2131230822;

            public const int button = 2131231503;

            public const int ButtonLayout = 2131230823;

            public const int buttonPanel = 2131231504;

            public const int cache_measures = 2131231505;

            public const int CalendarContainer = 2131230825;

            public const int CalendarMonthTextView = 2131230826;

            public const int CalendarStepContainer = 2131230827;

            public const int callMeasure = 2131231506;

            public const int CallsDetailTextView = 2131230829;

            public const int CallUsItem = 2131230828;

            public const int CancelButton = 2131230830;

            public const int CancelImage = 2131230831;

            public const int cancel_action = 2131231507;

            public const int cancel_button = 2131231508;

            public const int CardHeadingTextView = 2131230832;

            public const int CardHolderLayout = 2131230833;

            public const int CardSubTitleTextView = 2131230834;

            public const int CardTitleTextView = 2131230835;

            public const int carryVelocity = 2131231509;

            public const int CasualDataRowDescriptionTextView = 2131230836;

            public const int CasualDataRowGetMoreTextView = 2131230837;

            public const int CasualDataRowLinearLayout = 2131230838;

            public const int CasualDataRowTitleTextView = 2131230839;

            public const int CasualUsageConstraintLayout = 2131230840;

            public const int CasualUsageDescriptionTextView = 2131230841;

            public const int CasualUsageImageView = 2131230842;

            public const int CasualUsageRowDivider = 2131230843;

            public const int CasualUsageTitleTextView = 2131230844;

            public const int CasualUsageTopDivider = 2131230845;

            public const int CategoryIcon = 2131230846;

            public const int center = 2131231510;

            public const int center_horizontal = 2131231511;

            public const int center_vertical = 2131231512;

            public const int chain = 2131231513;

            public const int chain2 = 2131231514;

            public const int chains = 2131231515;

            public const int ChangeMobilePlanButton = 2131230847;

            public const int ChangePlanButton = 2131230848;

            public const int ChangePlanCallsTextView = 2131230849;

            public const int ChangePlanDataTextView = 2131230850;

            public const int ChangePlanDescriptionTextView = 2131230851;

            public const int ChangePlanItemCardLinearLayout = 2131230852;

            public const int ChangePlanTextsTextView = 2131230853;

            public const int chatPaneCloseButton = 2131231516;

            public const int ChatToUsItem = 2131230854;

            public const int chat_count = 2131231517;

            public const int chat_icon = 2131231518;

            public const int checkbox = 2131231519;

            public const int Checkbox = 2131230856;

            public const int CheckBoxLayout = 2131230855;

            public const int CheckboxTextView = 2131230857;

            public const int @checked = 2131231520;

            public const int ChevronDownIcon = 2131230858;

            public const int ChevronIcon = 2131230859;

            public const int ChevronImageView = 2131230860;

            public const int chevron_left = 2131231521;

            public const int chevron_right = 2131231522;

            public const int chronometer = 2131231523;

            public const int Circle = 2131230861;

            public const int CircleLayout = 2131230862;

            public const int CirclePageIndicator = 2131230863;

            public const int clip_horizontal = 2131231524;

            public const int clip_vertical = 2131231525;

            public const int clockwise = 2131231526;

            public const int CloseButton = 2131230864;

            public const int CloseButtonSeparator = 2131230865;

            public const int closest = 2131231527;

            public const int code_edittext = 2131231528;

            public const int code_textinputlayout = 2131231529;

            public const int collapseActionView = 2131231530;

            public const int collapsed = 2131231531;

            public const int CollapsedCasualUsageLayout = 2131230866;

            public const int CollapsedDataAllowanceLayout = 2131230867;

            public const int CollapsedHotspotPackLayout = 2131230868;

            public const int CollapsedLayout = 2131230869;

            public const int CollapsedPlanDetailsLayout = 2131230870;

            public const int CollapsedPlanOptionLayout = 2131230871;

            public const int CollapsedRoamingAllowanceLayout = 2131230872;

            public const int com_facebook_body_frame = 2131231532;

            public const int com_facebook_button_xout = 2131231533;

            public const int com_facebook_device_auth_instructions = 2131231534;

            public const int com_facebook_fragment_container = 2131231535;

            public const int com_facebook_login_fragment_progress_bar = 2131231536;

            public const int com_facebook_smart_instructions_0 = 2131231537;

            public const int com_facebook_smart_instructions_or = 2131231538;

            public const int com_facebook_tooltip_bubble_view_bottom_pointer = 2131231539;

            public const int com_facebook_tooltip_bubble_view_text_body = 2131231540;

            public const int com_facebook_tooltip_bubble_view_top_pointer = 2131231541;

            public const int ConfirmationIcon = 2131230874;

            public const int ConfirmationLayout = 2131230875;

            public const int ConfirmationMessageTextView = 2131230876;

            public const int ConfirmationText = 2131230877;

            public const int ConfirmationTextView = 2131230878;

            public const int confirmation_code = 2131231542;

            public const int ConfirmTitleTextView = 2131230873;

            public const int constraint = 2131231543;

            public const int contact_us_alone_textview = 2131231544;

            public const int container = 2131231545;

            public const int Container = 2131230879;

            public const int ContainerLayout = 2131230880;

            public const int ContainerScrollView = 2131230881;

            public const int content = 2131231546;

            public const int ContentLayout = 2131230882;

            public const int contentPanel = 2131231547;

            public const int ContinueButton = 2131230883;

            public const int continuousVelocity = 2131231548;

            public const int coordinator = 2131231549;

            public const int cos = 2131231550;

            public const int CreditCardContrainer = 2131230884;

            public const int CreditTextView = 2131230885;

            public const int CTRL = 2131230824;

            public const int CurrentBalanceTextView = 2131230886;

            public const int currentState = 2131231551;

            public const int custom = 2131231552;

            public const int customPanel = 2131231553;

            public const int dark = 2131231554;

            public const int DashboardContainerLayout = 2131230887;

            public const int DataAllowanceBackground = 2131230888;

            public const int DataAllowanceCollapseDivider = 2131230889;

            public const int DataAllowanceContainer = 2131230890;

            public const int DataAllowanceDropdownFooterText = 2131230891;

            public const int DataAllowanceExpandRowLayout = 2131230892;

            public const int DataAllowanceGraph = 2131230893;

            public const int DataAllowanceGraphLayout = 2131230894;

            public const int DataAllowanceInfoTitle = 2131230895;

            public const int DataAllowancePriceText = 2131230896;

            public const int DataAllowanceUsedTextView = 2131230897;

            public const int DataCapTextView = 2131230898;

            public const int DataDetailTextView = 2131230899;

            public const int DataPlanBackground = 2131230900;

            public const int DataPlanContainer = 2131230901;

            public const int DataPlanGraph = 2131230902;

            public const int DataPlanIndicators = 2131230903;

            public const int DataPlanKeys = 2131230904;

            public const int DataResetDateTextView = 2131230905;

            public const int DataToggleButton = 2131230906;

            public const int DataToggleDivider = 2131230907;

            public const int DataToggleTextView = 2131230908;

            public const int DataUnitTextView = 2131230909;

            public const int DataUsedLayout = 2131230910;

            public const int DataUsedTextView = 2131230911;

            public const int Date = 2131230912;

            public const int DateTextView = 2131230913;

            public const int DateValueTextView = 2131230914;

            public const int decelerate = 2131231555;

            public const int decelerateAndComplete = 2131231556;

            public const int decor_content_parent = 2131231557;

            public const int default_activity_button = 2131231558;

            public const int DeleteButtonImageView = 2131230915;

            public const int DeleteButtonLayout = 2131230916;

            public const int deltaRelative = 2131231559;

            public const int dependency_ordering = 2131231560;

            public const int DescriptionContainer = 2131230917;

            public const int DescriptionLinearLayout = 2131230918;

            public const int DescriptionTextView = 2131230919;

            public const int design_bottom_sheet = 2131231561;

            public const int design_menu_item_action_area = 2131231562;

            public const int design_menu_item_action_area_stub = 2131231563;

            public const int design_menu_item_text = 2131231564;

            public const int design_navigation_view = 2131231565;

            public const int DetailsSeparator = 2131230920;

            public const int DetailsTitleTextView = 2131230921;

            public const int DetailsValueTextView = 2131230922;

            public const int dialog_button = 2131231566;

            public const int dimensions = 2131231567;

            public const int direct = 2131231568;

            public const int DirectDebitDisclaimerTextView = 2131230923;

            public const int disableHome = 2131231569;

            public const int disableIntraAutoTransition = 2131231570;

            public const int disablePostScroll = 2131231571;

            public const int disableScroll = 2131231572;

            public const int DisclaimerSeparator = 2131230924;

            public const int displayNameTextView = 2131231573;

            public const int DisplayNameTextView = 2131230925;

            public const int DisplayNameView = 2131230926;

            public const int DisplayNameViewSeparator = 2131230927;

            public const int display_always = 2131231574;

            public const int DollarSignTextView = 2131230928;

            public const int dragAnticlockwise = 2131231575;

            public const int dragClockwise = 2131231576;

            public const int dragDown = 2131231577;

            public const int dragEnd = 2131231578;

            public const int dragLeft = 2131231579;

            public const int dragRight = 2131231580;

            public const int dragStart = 2131231581;

            public const int dragUp = 2131231582;

            public const int DrawerLayout = 2131230929;

            public const int DrawingArch = 2131230930;

            public const int DrawingCircle = 2131230931;

            public const int DropdownHtmlText = 2131230932;

            public const int DropdownIcon = 2131230933;

            public const int easeIn = 2131231583;

            public const int easeInOut = 2131231584;

            public const int easeOut = 2131231585;

            public const int east = 2131231586;

            public const int EditNicknameButton = 2131230934;

            public const int EditNicknameImageView = 2131230935;

            public const int edit_query = 2131231587;

            public const int emailEditText = 2131231588;

            public const int emailTextInputLayout = 2131231589;

            public const int email_edittext = 2131231590;

            public const int email_textinputlayout = 2131231591;

            public const int end = 2131231592;

            public const int end_padder = 2131231593;

            public const int EnquiryItem = 2131230936;

            public const int enterAlways = 2131231594;

            public const int enterAlwaysCollapsed = 2131231595;

            public const int entercode_constraintlayout = 2131231606;

            public const int enter_code_bottom_description_textview = 2131231596;

            public const int enter_code_bottom_link_textview = 2131231597;

            public const int enter_code_description_textview = 2131231598;

            public const int enter_code_sub_title_textview = 2131231599;

            public const int enter_password_email_textview = 2131231600;

            public const int enter_password_sub_description_textview = 2131231601;

            public const int enter_password_text_textview = 2131231602;

            public const int enter_password_title_subtext_textview = 2131231603;

            public const int enter_password_title_textview = 2131231604;

            public const int enter_password_user_info_linearlayout = 2131231605;

            public const int EstimateBarView = 2131230937;

            public const int EstimateBarViewTop = 2131230938;

            public const int EstimatedFinishSeparator = 2131230941;

            public const int EstimatedFinishTitleTextView = 2131230942;

            public const int EstimatedFinishValueTextView = 2131230943;

            public const int EstimatedStartSeparator = 2131230944;

            public const int EstimatedStartTitleTextView = 2131230945;

            public const int EstimatedStartValueTextView = 2131230946;

            public const int EstimateLegendView = 2131230939;

            public const int EstimateReadingTextView = 2131230940;

            public const int exitUntilCollapsed = 2131231607;

            public const int ExpandCellButton = 2131230947;

            public const int expanded = 2131231609;

            public const int expanded_menu = 2131231610;

            public const int ExpandRowIcon = 2131230948;

            public const int ExpandRowLayout = 2131230949;

            public const int ExpandRowTextView = 2131230950;

            public const int expand_activities_button = 2131231608;

            public const int ExpectedRestoreSeparator = 2131230951;

            public const int ExpectedRestoreTitleTextView = 2131230952;

            public const int ExpectedRestoreValueTextView = 2131230953;

            public const int ExpiredTextView = 2131230954;

            public const int expired_code_bottom_link_textview = 2131231611;

            public const int expired_code_description_textview = 2131231612;

            public const int expired_code_title_textview = 2131231613;

            public const int expired_token_bottom_link_textview = 2131231614;

            public const int expired_token_description_textview = 2131231615;

            public const int expired_token_title_textview = 2131231616;

            public const int ExpiresDateDataLabel = 2131230955;

            public const int ExpiresTextView = 2131230956;

            public const int expiry_code_bottom_description_textview = 2131231617;

            public const int expiry_token_bottom_description_textview = 2131231618;

            public const int ExploreFirstBillButton = 2131230957;

            public const int ExploreFirstBillTextView = 2131230958;

            public const int ExploreRegularBillButton = 2131230959;

            public const int ExploreRegularBillTextView = 2131230960;

            public const int FaqsItem = 2131230962;

            public const int feature_description = 2131231619;

            public const int feature_image = 2131231620;

            public const int feature_title = 2131231621;

            public const int FeedbackEditText = 2131230963;

            public const int FeedbackTextInputLayout = 2131230964;

            public const int FifthRow = 2131230965;

            public const int FifthView = 2131230966;

            public const int fill = 2131231622;

            public const int filled = 2131231625;

            public const int fill_horizontal = 2131231623;

            public const int fill_vertical = 2131231624;

            public const int FilterAllImageView = 2131230967;

            public const int FilterGasImageView = 2131230968;

            public const int FilterPhoneAndInternetImageView = 2131230969;

            public const int FilterPowerImageView = 2131230970;

            public const int FilterTitleTextView = 2131230971;

            public const int FindOutMoreButton = 2131230972;

            public const int FirstBillCardLayout = 2131230973;

            public const int FirstCardProductIconImageView = 2131230974;

            public const int FirstCardTitleTextView = 2131230975;

            public const int FirstCardTopLayout = 2131230976;

            public const int FirstRow = 2131230977;

            public const int FirstTabTextView = 2131230978;

            public const int FirstView = 2131230979;

            public const int first_name_edittext = 2131231626;

            public const int first_name_textinputlayout = 2131231627;

            public const int @fixed = 2131231628;

            public const int flip = 2131231629;

            public const int FooterHtmlText = 2131230980;

            public const int footerItemLogoutTextView = 2131231630;

            public const int FooterTextView = 2131230981;

            public const int forever = 2131231631;

            public const int forgotPasswordTextView = 2131231632;

            public const int FormLayout = 2131230982;

            public const int FourthRow = 2131230983;

            public const int FourthView = 2131230984;

            public const int fragment_container_view_tag = 2131231633;

            public const int FrequencyContainer = 2131230985;

            public const int FrequencyStepContainer = 2131230986;

            public const int FridayTitleTextView = 2131230987;

            public const int FromCreditCard = 2131230988;

            public const int FromYourBankAccount = 2131230989;

            public const int frost = 2131231634;

            public const int FUNCTION = 2131230961;

            public const int ghost_view = 2131231635;

            public const int ghost_view_holder = 2131231636;

            public const int gone = 2131231637;

            public const int GradientBackgroundView = 2131230990;

            public const int GradientView = 2131230991;

            public const int graph = 2131231638;

            public const int GraphAndProgressLayout = 2131230992;

            public const int graph_wrap = 2131231639;

            public const int grouping = 2131231641;

            public const int groups = 2131231642;

            public const int group_divider = 2131231640;

            public const int HalfArchContainerLayout = 2131230993;

            public const int HalfArchLayout = 2131230994;

            public const int HalfCycleDataLayout = 2131230995;

            public const int HalfCycleHolderLayout = 2131230996;

            public const int HamburgerMenuIcon = 2131230997;

            public const int hardware = 2131231643;

            public const int HeaderContainer = 2131230998;

            public const int HeaderLayout = 2131230999;

            public const int HeaderSeparator = 2131231000;

            public const int HeaderSeparatorBottom = 2131231001;

            public const int HeaderSeparatorTop = 2131231002;

            public const int HeaderText = 2131231003;

            public const int HeaderTextView = 2131231004;

            public const int Heading = 2131231005;

            public const int HeadingLayout = 2131231006;

            public const int HeadingTextView = 2131231007;

            public const int HelpAndSupportItemImageView = 2131231008;

            public const int HelpAndSupportItemTextView = 2131231009;

            public const int hidden = 2131231644;

            public const int home = 2131231645;

            public const int homeAsUp = 2131231646;

            public const int HomeFrameLayout = 2131231010;

            public const int honorRequest = 2131231647;

            public const int horizontal = 2131231648;

            public const int horizontal_only = 2131231649;

            public const int HotspotCollapseDivider = 2131231011;

            public const int HotspotDropdownDescriptionText = 2131231012;

            public const int HotspotPackDivider = 2131231013;

            public const int HotspotPackDropdownIcon = 2131231014;

            public const int HotspotPackDropdownTextView = 2131231015;

            public const int HotspotPackExpandRowLayout = 2131231016;

            public const int HotspotPackTitle = 2131231017;

            public const int HotspotPackValidText = 2131231018;

            public const int HotspotRecurringText = 2131231019;

            public const int htmlFooterTextView = 2131231650;

            public const int hybrid = 2131231651;

            public const int icon = 2131231652;

            public const int icon_frame = 2131231653;

            public const int icon_group = 2131231654;

            public const int icon_only = 2131231655;

            public const int IcpIconImageView = 2131231020;

            public const int IcpNumberTextView = 2131231021;

            public const int ifRoom = 2131231656;

            public const int ignore = 2131231657;

            public const int ignoreRequest = 2131231658;

            public const int Image = 2131231022;

            public const int image = 2131231659;

            public const int imageContainer = 2131231660;

            public const int immediateStop = 2131231661;

            public const int included = 2131231662;

            public const int indeterminateBar = 2131231663;

            public const int info = 2131231664;

            public const int info_icon_imageview = 2131231665;

            public const int inline = 2131231666;

            public const int InputHeaderTextView = 2131231023;

            public const int InternetIcon = 2131231024;

            public const int invisible = 2131231667;

            public const int italic = 2131231668;

            public const int ItemLayout = 2131231025;

            public const int ItemsLayout = 2131231027;

            public const int ItemView = 2131231026;

            public const int item_touch_helper_previous_elevation = 2131231669;

            public const int jumpToEnd = 2131231670;

            public const int jumpToStart = 2131231671;

            public const int KeyIconView = 2131231028;

            public const int KeyTextView = 2131231029;

            public const int labeled = 2131231672;

            public const int large = 2131231673;

            public const int largeLabel = 2131231674;

            public const int LastOrderDateTextView = 2131231030;

            public const int LastOrderTitleTextView = 2131231031;

            public const int LastPaymentReceivedTextView = 2131231032;

            public const int last_name_edittext = 2131231675;

            public const int last_name_textinputlayout = 2131231676;

            public const int layout = 2131231677;

            public const int Layout = 2131231033;

            public const int LayoutContainer = 2131231034;

            public const int layout_floating_chat = 2131231678;

            public const int layout_main = 2131231679;

            public const int left = 2131231680;

            public const int legacy = 2131231681;

            public const int light = 2131231682;

            public const int line1 = 2131231683;

            public const int line3 = 2131231684;

            public const int linear = 2131231685;

            public const int LineItemLayout = 2131231035;

            public const int Link = 2131231036;

            public const int listMode = 2131231686;

            public const int list_item = 2131231687;

            public const int LoadingAnimationLayout = 2131231037;

            public const int LoadingContainerLayout = 2131231038;

            public const int LoadingMessageTextView = 2131231039;

            public const int locale = 2131231688;

            public const int loginButton = 2131231689;

            public const int loginConstraintLayout = 2131231690;

            public const int loginDescriptionText = 2131231691;

            public const int lottie_layer_name = 2131231692;

            public const int LpgBottleBackgroundView = 2131231040;

            public const int LpgBottleImageView = 2131231041;

            public const int ltr = 2131231693;

            public const int MainScreenRelativeLayout = 2131231043;

            public const int MaintenanceNotficationsTextView = 2131231046;

            public const int MaintenanceStatusTextView = 2131231047;

            public const int MainTextTextView = 2131231044;

            public const int MainTitleTextView = 2131231045;

            public const int main_container = 2131231694;

            public const int ManagePlanFooterButton = 2131231048;

            public const int MapView = 2131231049;

            public const int masked = 2131231695;

            public const int match_constraint = 2131231696;

            public const int match_parent = 2131231697;

            public const int media_actions = 2131231698;

            public const int media_controller_compat_view_tag = 2131231699;

            public const int MenuFrameLayout = 2131231050;

            public const int message = 2131231700;

            public const int MessageCountBadgeTextView = 2131231051;

            public const int MessageTextView = 2131231052;

            public const int message_button = 2131231701;

            public const int message_container = 2131231702;

            public const int message_textview = 2131231703;

            public const int messenger_send_button = 2131231704;

            public const int META = 2131231042;

            public const int meter = 2131231705;

            public const int MetersContainer = 2131231054;

            public const int MeterText = 2131231053;

            public const int middle = 2131231706;

            public const int mini = 2131231707;

            public const int MinutesIndicator = 2131231055;

            public const int MinutesPlanBackground = 2131231056;

            public const int MinutesPlanContainer = 2131231057;

            public const int MinutesPlanGraph = 2131231058;

            public const int MinutesPlanKeys = 2131231059;

            public const int MinutesTitle = 2131231060;

            public const int MinutesUsedTextView = 2131231061;

            public const int MobileDashSeparatorTextView = 2131231062;

            public const int MobileDataButton = 2131231063;

            public const int MobileDataDivider = 2131231064;

            public const int MobileDataTitle = 2131231065;

            public const int MobileDrawingCircle = 2131231066;

            public const int MobileEndlessPlanTypeTextView = 2131231067;

            public const int MobileIcon = 2131231068;

            public const int MobileIconImageView = 2131231069;

            public const int MobileManagePlanButton = 2131231070;

            public const int MobileMinutesButton = 2131231071;

            public const int MobileMinutesDivider = 2131231072;

            public const int MobilePlanCapTextView = 2131231073;

            public const int MobilePlanKeys = 2131231074;

            public const int MobilePlanTypeLinearLayout = 2131231075;

            public const int MobilePlanTypeTextView = 2131231076;

            public const int MobilePlanUnit = 2131231077;

            public const int MobilePlanUsageView = 2131231078;

            public const int MobilePlanUsedTextView = 2131231079;

            public const int MobileRoamingSwitcher = 2131231080;

            public const int MobileRoamingTextView = 2131231081;

            public const int MobileStartingCircle = 2131231082;

            public const int MobileTextsButton = 2131231083;

            public const int MobileUnlimitedIcon = 2131231084;

            public const int MobileUsageStatusTextView = 2131231085;

            public const int MobileViewUsageButton = 2131231086;

            public const int MondayTitleTextView = 2131231087;

            public const int MoneyBagIcon = 2131231088;

            public const int MonthFive = 2131231089;

            public const int MonthFour = 2131231090;

            public const int MonthOne = 2131231091;

            public const int MonthSix = 2131231092;

            public const int MonthThree = 2131231093;

            public const int MonthTwo = 2131231094;

            public const int MoreInfoSeparator = 2131231095;

            public const int MoreInfoTextView = 2131231096;

            public const int motion_base = 2131231708;

            public const int mtrl_child_content_container = 2131231709;

            public const int mtrl_internal_children_alpha_tag = 2131231710;

            public const int multiply = 2131231711;

            public const int MvvmCrossTagId = 2131231097;

            public const int MvxBindingTagUnique = 2131231098;

            public const int NameTextViewOnTitleBar = 2131231100;

            public const int NationalButton = 2131231101;

            public const int navigationHeader = 2131231712;

            public const int navigation_header_container = 2131231713;

            public const int NegativeIconSurvey = 2131231102;

            public const int never = 2131231714;

            public const int neverCompleteToEnd = 2131231715;

            public const int neverCompleteToStart = 2131231716;

            public const int never_display = 2131231717;

            public const int newFeaturesCloseButton = 2131231718;

            public const int new_features_container = 2131231719;

            public const int NextMonthChevronImageView = 2131231103;

            public const int next_btn = 2131231720;

            public const int Nickname = 2131231104;

            public const int NicknameTextView = 2131231105;

            public const int none = 2131231722;

            public const int NoNotificationsMessageTextView = 2131231106;

            public const int NoPlannedMaintenanceTextView = 2131231107;

            public const int normal = 2131231723;

            public const int north = 2131231724;

            public const int noState = 2131231721;

            public const int NotificationContentLayout = 2131231109;

            public const int NotificationIcon = 2131231110;

            public const int NotificationIconLayout = 2131231111;

            public const int notification_background = 2131231725;

            public const int notification_main_column = 2131231726;

            public const int notification_main_column_container = 2131231727;

            public const int NoTopUpTextView = 2131231108;

            public const int NO_DEBUG = 2131231099;

            public const int NumberOneCircle = 2131231112;

            public const int NumberThreeCircle = 2131231113;

            public const int NumberTwoCircle = 2131231114;

            public const int off = 2131231728;

            public const int on = 2131231729;

            public const int OneProductMultipleServicesCardLayout = 2131231115;

            public const int onInterceptTouchReturnSwipe = 2131231730;

            public const int open_graph = 2131231731;

            public const int OptionContainer = 2131231116;

            public const int OrderRefillButton = 2131231117;

            public const int OutageSeparator = 2131231118;

            public const int OutageTitleTextView = 2131231119;

            public const int OutageValueTextView = 2131231120;

            public const int outline = 2131231732;

            public const int OverdueAmountTextView = 2131231121;

            public const int OverdueTextContainer = 2131231122;

            public const int OverdueTextView = 2131231123;

            public const int OverdueView = 2131231124;

            public const int overshoot = 2131231733;

            public const int PackAddonHeaderText = 2131231125;

            public const int PackDivider = 2131231126;

            public const int packed = 2131231734;

            public const int PackExpiryDateText = 2131231127;

            public const int PackFooterText = 2131231128;

            public const int PackGraph = 2131231129;

            public const int PackGraphBackground = 2131231130;

            public const int PackGraphContainer = 2131231131;

            public const int PackGraphIndicators = 2131231132;

            public const int PackListLayout = 2131231133;

            public const int PackTitle = 2131231134;

            public const int PackUsedText = 2131231135;

            public const int PaddingContainer = 2131231136;

            public const int page = 2131231735;

            public const int pager = 2131231736;

            public const int PagerLayout = 2131231138;

            public const int PagerLeftView = 2131231139;

            public const int PagerRightView = 2131231140;

            public const int PagerSeparator = 2131231141;

            public const int pager_indicator = 2131231737;

            public const int PageTitleTextView = 2131231137;

            public const int Paragraph = 2131231142;

            public const int parallax = 2131231738;

            public const int parent = 2131231739;

            public const int parentPanel = 2131231740;

            public const int parentRelative = 2131231741;

            public const int parent_matrix = 2131231742;

            public const int passwordEditText = 2131231743;

            public const int passwordTextInputLayout = 2131231744;

            public const int password_edittext = 2131231745;

            public const int password_textinputlayout = 2131231746;

            public const int path = 2131231747;

            public const int pathRelative = 2131231748;

            public const int PayDiscountRelativeLayout = 2131231143;

            public const int PayNowAndSaveButton = 2131231144;

            public const int PayNowButton = 2131231145;

            public const int PdfNotReadySeparator = 2131231146;

            public const int PdfNotReadyTextView = 2131231147;

            public const int pending_customer_body_textview = 2131231749;

            public const int pending_customer_title_textview = 2131231750;

            public const int percent = 2131231751;

            public const int PhoneNumberTextView = 2131231148;

            public const int PhoneTextView = 2131231149;

            public const int pin = 2131231752;

            public const int PlanCalls = 2131231150;

            public const int PlanData = 2131231151;

            public const int PlanDataTextView = 2131231152;

            public const int PlanDetailIcon = 2131231153;

            public const int PlanDetailLabel = 2131231154;

            public const int PlanKeyTextView1 = 2131231155;

            public const int PlanKeyTextView2 = 2131231156;

            public const int PlanKeyTextView3 = 2131231157;

            public const int PlanName = 2131231158;

            public const int PlanNameTextView = 2131231159;

            public const int PlannedMaintenanceLayout = 2131231167;

            public const int PlannedMaintenanceSeparator = 2131231168;

            public const int PlannedMaintenanceTitleTextView = 2131231169;

            public const int PlannedMaintenanceValueTextView = 2131231170;

            public const int PlanPrice = 2131231160;

            public const int PlanPriceTextView = 2131231161;

            public const int PlanPricingTextView = 2131231162;

            public const int PlanSubTitleTextView = 2131231163;

            public const int PlanTexts = 2131231164;

            public const int PlanTitle = 2131231165;

            public const int PlanTitleTextView = 2131231166;

            public const int PmOptionLayout = 2131231171;

            public const int PmOptionTextView = 2131231172;

            public const int PmOptionUnavailableImageView = 2131231173;

            public const int PmOptionUnavailableTextView = 2131231174;

            public const int PmRadioButton = 2131231175;

            public const int position = 2131231753;

            public const int PositiveIconSurvey = 2131231176;

            public const int postLayout = 2131231754;

            public const int preferences_detail = 2131231755;

            public const int preferences_header = 2131231756;

            public const int preferences_sliding_pane_layout = 2131231757;

            public const int PreviousMonthChevronImageView = 2131231177;

            public const int PriceDetailTextView = 2131231178;

            public const int PricingFrequencyTextView = 2131231179;

            public const int ProductIcon = 2131231180;

            public const int ProductIconImageView = 2131231181;

            public const int ProductSeparator = 2131231182;

            public const int ProgessBarSectionFilled = 2131231183;

            public const int ProgressBarSectionBackground = 2131231184;

            public const int progress_bar = 2131231758;

            public const int progress_circular = 2131231759;

            public const int progress_horizontal = 2131231760;

            public const int PromptPayDiscountAmountTextView = 2131231185;

            public const int PromptPayDiscountTextView = 2131231186;

            public const int PromptPaymentAmountTextView = 2131231187;

            public const int PromptPaymentDisclaimerTextView = 2131231188;

            public const int PromptPaymentDiscountTextView = 2131231189;

            public const int radio = 2131231761;

            public const int RadioButton = 2131231190;

            public const int ratio = 2131231762;

            public const int rectangles = 2131231763;

            public const int RecyclerView = 2131231191;

            public const int recycler_view = 2131231764;

            public const int reenter_code_button = 2131231765;

            public const int RefreshDateTextView = 2131231192;

            public const int registered_bottom_description_textview = 2131231771;

            public const int registered_contact_us_link_textview = 2131231772;

            public const int registered_description1_textview = 2131231773;

            public const int registered_description2_textview = 2131231774;

            public const int registered_or_textview = 2131231775;

            public const int registered_resend_email_link_textview = 2131231776;

            public const int registered_title_textview = 2131231777;

            public const int register_constraintlayout = 2131231766;

            public const int register_description_textview = 2131231767;

            public const int register_email_error_textview = 2131231768;

            public const int register_sub_title_textview = 2131231769;

            public const int register_title_textview = 2131231770;

            public const int RegularBillCardLayout = 2131231193;

            public const int ReinstatePpdOverdueTextView = 2131231194;

            public const int resend_email_button = 2131231778;

            public const int restart = 2131231779;

            public const int retry_button = 2131231780;

            public const int reverse = 2131231781;

            public const int reverseSawtooth = 2131231782;

            public const int right = 2131231783;

            public const int right_icon = 2131231784;

            public const int right_side = 2131231785;

            public const int RoamingAllowanceCollapseDivider = 2131231195;

            public const int RoamingAllowanceDropdownDataText = 2131231196;

            public const int RoamingAllowanceDropdownFooterText = 2131231197;

            public const int RoamingAllowanceDropdownIcon = 2131231198;

            public const int RoamingAllowanceDropdownInBoundMinText = 2131231199;

            public const int RoamingAllowanceDropdownLabel = 2131231200;

            public const int RoamingAllowanceDropdownOutBoundMinText = 2131231201;

            public const int RoamingAllowanceDropdownTextsText = 2131231203;

            public const int RoamingAllowanceDropdownTextView = 2131231202;

            public const int RoamingAllowanceExpandRowLayout = 2131231204;

            public const int RoamingAllowancePriceText = 2131231205;

            public const int RoamingButton = 2131231206;

            public const int RoamingDataTitle = 2131231207;

            public const int RoamingDataUsedText = 2131231208;

            public const int RoamingImage = 2131231209;

            public const int RoamingInMinutesBackground = 2131231210;

            public const int RoamingInMinutesContainer = 2131231211;

            public const int RoamingInMinutesGraph = 2131231212;

            public const int RoamingInMinutesIndicators = 2131231213;

            public const int RoamingInMinutesUsedText = 2131231214;

            public const int RoamingMinutesBottomDivider = 2131231215;

            public const int RoamingMinutesTitle = 2131231216;

            public const int RoamingMinutesTopDivider = 2131231217;

            public const int RoamingOutMinutesBackground = 2131231218;

            public const int RoamingOutMinutesContainer = 2131231219;

            public const int RoamingOutMinutesGraph = 2131231220;

            public const int RoamingOutMinutesIndicators = 2131231221;

            public const int RoamingOutMinutesUsedText = 2131231222;

            public const int RoamingPackDataLayout = 2131231223;

            public const int RoamingPackDivider = 2131231224;

            public const int RoamingPackFooterText = 2131231225;

            public const int RoamingPackInfoText = 2131231226;

            public const int RoamingPackNameText = 2131231227;

            public const int RoamingPackNameTitle = 2131231228;

            public const int RoamingPackTitle = 2131231229;

            public const int RoamingPackValidText = 2131231230;

            public const int RoamingPlanBackground = 2131231231;

            public const int RoamingPlanContainer = 2131231232;

            public const int RoamingPlanGraph = 2131231233;

            public const int RoamingPlanIndicators = 2131231234;

            public const int RoamingSummaryDivider = 2131231235;

            public const int RoamingSummaryText = 2131231236;

            public const int RoamingSummaryTitle = 2131231237;

            public const int RoamingTextsBackground = 2131231238;

            public const int RoamingTextsContainer = 2131231239;

            public const int RoamingTextsGraph = 2131231240;

            public const int RoamingTextsIndicators = 2131231241;

            public const int RoamingTextsTitle = 2131231242;

            public const int RoamingTextsUsedText = 2131231243;

            public const int RoamingToggleButton = 2131231244;

            public const int RoamingToggleDivider = 2131231245;

            public const int RoamingToggleTextView = 2131231246;

            public const int rtl = 2131231786;

            public const int satellite = 2131231787;

            public const int SaturdayTitleTextView = 2131231252;

            public const int SaveCreditCardLayout = 2131231253;

            public const int save_non_transition_alpha = 2131231788;

            public const int save_overlay_view = 2131231789;

            public const int SavingAmountRelativeLayout = 2131231254;

            public const int SavingAmountTextView = 2131231255;

            public const int SavingTextView = 2131231256;

            public const int sawtooth = 2131231790;

            public const int screen = 2131231791;

            public const int ScreenLayout = 2131231257;

            public const int scroll = 2131231792;

            public const int scrollable = 2131231796;

            public const int scrollIndicatorDown = 2131231793;

            public const int scrollIndicatorUp = 2131231794;

            public const int scrollView = 2131231795;

            public const int search_badge = 2131231797;

            public const int search_bar = 2131231798;

            public const int search_button = 2131231799;

            public const int search_close_btn = 2131231800;

            public const int search_edit_frame = 2131231801;

            public const int search_go_btn = 2131231802;

            public const int search_mag_icon = 2131231803;

            public const int search_plate = 2131231804;

            public const int search_src_text = 2131231805;

            public const int search_voice_btn = 2131231806;

            public const int SecondRow = 2131231258;

            public const int SecondTabTextView = 2131231259;

            public const int SecondView = 2131231260;

            public const int SectionTwoContainerLayout = 2131231261;

            public const int seekbar = 2131231807;

            public const int seekbar_value = 2131231808;

            public const int SelectableAmount = 2131231266;

            public const int SelectableButton = 2131231267;

            public const int SelectableDescription = 2131231268;

            public const int SelectButton = 2131231262;

            public const int selected = 2131231810;

            public const int SelectedImage = 2131231269;

            public const int SelectedImageContainer = 2131231270;

            public const int SelectImageContainer = 2131231263;

            public const int SelectNewDateTitleTextView = 2131231264;

            public const int SelectTimeTitleTextView = 2131231265;

            public const int select_dialog_listview = 2131231809;

            public const int SemiTransparentArch = 2131231271;

            public const int SemiTransparentCircle = 2131231272;

            public const int Separator = 2131231273;

            public const int Separator1 = 2131231274;

            public const int Separator2 = 2131231275;

            public const int Separator3 = 2131231276;

            public const int SeparatorBar = 2131231277;

            public const int ServiceItemsLayout = 2131231278;

            public const int ServiceTitleLayout = 2131231279;

            public const int ServiceTitleTextView = 2131231280;

            public const int SetupDirectDebitLayout = 2131231281;

            public const int SeventhView = 2131231282;

            public const int ShadowContainerLayout = 2131231283;

            public const int sharedValueSet = 2131231811;

            public const int sharedValueUnset = 2131231812;

            public const int SHIFT = 2131231247;

            public const int shortcut = 2131231813;

            public const int showCustom = 2131231814;

            public const int showHome = 2131231815;

            public const int showTitle = 2131231816;

            public const int SHOW_ALL = 2131231248;

            public const int SHOW_PATH = 2131231249;

            public const int SHOW_PROGRESS = 2131231250;

            public const int sin = 2131231817;

            public const int SingleCardAddressTitleTextView = 2131231284;

            public const int SingleCardContentLayout = 2131231285;

            public const int singUpTextView = 2131231818;

            public const int SixthRow = 2131231286;

            public const int SixthView = 2131231287;

            public const int skipped = 2131231820;

            public const int SkipTutorialButton = 2131231288;

            public const int skip_btn = 2131231819;

            public const int SlidingLayout = 2131231289;

            public const int SlidingPanelScrollView = 2131231290;

            public const int small = 2131231821;

            public const int smallLabel = 2131231822;

            public const int snackbar_action = 2131231823;

            public const int snackbar_text = 2131231824;

            public const int snap = 2131231825;

            public const int snapMargins = 2131231826;

            public const int software = 2131231827;

            public const int south = 2131231828;

            public const int spacer = 2131231829;

            public const int special_effects_controller_view_tag = 2131231830;

            public const int spinner = 2131231831;

            public const int spline = 2131231832;

            public const int split_action_bar = 2131231833;

            public const int spread = 2131231834;

            public const int spread_inside = 2131231835;

            public const int spring = 2131231836;

            public const int square = 2131231837;

            public const int src_atop = 2131231838;

            public const int src_in = 2131231839;

            public const int src_over = 2131231840;

            public const int standard = 2131231841;

            public const int Star1 = 2131231291;

            public const int Star2 = 2131231292;

            public const int Star3 = 2131231293;

            public const int Star4 = 2131231294;

            public const int Star5 = 2131231295;

            public const int start = 2131231842;

            public const int startHorizontal = 2131231843;

            public const int StartingArch = 2131231296;

            public const int StartingCircle = 2131231297;

            public const int startVertical = 2131231844;

            public const int staticLayout = 2131231845;

            public const int staticPostLayout = 2131231846;

            public const int StatusIconImageView = 2131231298;

            public const int StatusSeparator = 2131231299;

            public const int StatusTitleTextView = 2131231300;

            public const int StatusValueTextView = 2131231301;

            public const int status_bar_latest_event_content = 2131231847;

            public const int StepNumberTextView = 2131231302;

            public const int step_view_container = 2131231848;

            public const int stop = 2131231849;

            public const int stretch = 2131231850;

            public const int SubheaderTextView = 2131231307;

            public const int SubheadingTextView = 2131231308;

            public const int submenuarrow = 2131231851;

            public const int SubmitButton = 2131231309;

            public const int submit_area = 2131231852;

            public const int submit_button = 2131231853;

            public const int SubTextsLayout = 2131231304;

            public const int SubtextTextView = 2131231310;

            public const int SubTextView = 2131231303;

            public const int SubTitle = 2131231305;

            public const int SubTitleTextView = 2131231306;

            public const int SubtitleTextView = 2131231311;

            public const int SuccessImage = 2131231312;

            public const int SuccessMessageTextView = 2131231313;

            public const int SuccessViewContainer = 2131231314;

            public const int SuffixEditText = 2131231315;

            public const int SuffixTextInputLayout = 2131231316;

            public const int SummaryButton = 2131231317;

            public const int SummaryDivider = 2131231318;

            public const int SundayTitleTextView = 2131231319;

            public const int supportScrollUp = 2131231854;

            public const int SurveyItemsContainer = 2131231320;

            public const int SurveyMaybeLater = 2131231321;

            public const int SurveyNoThanks = 2131231322;

            public const int SurveyNumbers = 2131231323;

            public const int SurveySubmit = 2131231324;

            public const int SurveyTitle = 2131231325;

            public const int Switch = 2131231326;

            public const int switchWidget = 2131231855;

            public const int SYM = 2131231251;

            public const int tab = 2131231856;

            public const int tabContainer = 2131231857;

            public const int TabLayout = 2131231327;

            public const int tabMode = 2131231858;

            public const int tabs = 2131231859;

            public const int TabSelectionView = 2131231328;

            public const int TabsSeparator = 2131231329;

            public const int tag_accessibility_actions = 2131231860;

            public const int tag_accessibility_clickable_spans = 2131231861;

            public const int tag_accessibility_heading = 2131231862;

            public const int tag_accessibility_pane_title = 2131231863;

            public const int tag_on_apply_window_listener = 2131231864;

            public const int tag_on_receive_content_listener = 2131231865;

            public const int tag_on_receive_content_mime_types = 2131231866;

            public const int tag_screen_reader_focusable = 2131231867;

            public const int tag_state_description = 2131231868;

            public const int tag_transition_group = 2131231869;

            public const int tag_unhandled_key_event_manager = 2131231870;

            public const int tag_unhandled_key_listeners = 2131231871;

            public const int tag_window_insets_animation_callback = 2131231872;

            public const int terrain = 2131231873;

            public const int text = 2131231874;

            public const int Text = 2131231330;

            public const int text2 = 2131231875;

            public const int TextBlock1TextView = 2131231331;

            public const int TextBlock2TextView = 2131231332;

            public const int TextBlockQuestionTextView = 2131231333;

            public const int TextDetailTextView = 2131231334;

            public const int TextInputEditText = 2131231335;

            public const int TextInputLayout = 2131231336;

            public const int textinput_counter = 2131231880;

            public const int textinput_error = 2131231881;

            public const int textinput_helper_text = 2131231882;

            public const int textSpacerNoButtons = 2131231876;

            public const int textSpacerNoTitle = 2131231877;

            public const int textStart = 2131231878;

            public const int TextView = 2131231337;

            public const int TextViewLayout = 2131231338;

            public const int text_input_password_toggle = 2131231879;

            public const int ThirdRow = 2131231339;

            public const int ThirdView = 2131231340;

            public const int ThursdayTitleTextView = 2131231341;

            public const int TickImage = 2131231342;

            public const int time = 2131231883;

            public const int title = 2131231884;

            public const int Title = 2131231343;

            public const int TitleBar = 2131231344;

            public const int titleDividerNoCustom = 2131231885;

            public const int TitleSeparator = 2131231345;

            public const int TitleText = 2131231346;

            public const int TitleTextView = 2131231347;

            public const int title_template = 2131231886;

            public const int toggle = 2131231887;

            public const int Toolbar = 2131231348;

            public const int ToolbarTitleTextView = 2131231349;

            public const int top = 2131231888;

            public const int TopAutoAllowanceDivider = 2131231350;

            public const int TopCardLayout = 2131231351;

            public const int topIconLayout = 2131231889;

            public const int topPanel = 2131231890;

            public const int TopPlanDetailsDivider = 2131231352;

            public const int TopPlanSummaryDivider = 2131231353;

            public const int TopSeparator = 2131231354;

            public const int TopUpAvailableTextLinearLayout = 2131231355;

            public const int TopUpButton = 2131231356;

            public const int TopUpButtonLayout = 2131231357;

            public const int TopUpDataLabel = 2131231358;

            public const int TopUpDataLinearLayout = 2131231359;

            public const int TopUpDataUsedProgressView = 2131231360;

            public const int TopUpProgressBar = 2131231361;

            public const int TopUpRemainingLabel = 2131231362;

            public const int TopUpUsedTextView = 2131231363;

            public const int TotalPayDiscountAmountTextView = 2131231364;

            public const int TotalPayDiscountRelativeLayout = 2131231365;

            public const int TotalPayDiscountTextView = 2131231366;

            public const int touch_outside = 2131231891;

            public const int transitionToEnd = 2131231892;

            public const int transitionToStart = 2131231893;

            public const int transition_current_scene = 2131231894;

            public const int transition_layout_save = 2131231895;

            public const int transition_position = 2131231896;

            public const int transition_scene_layoutid_cache = 2131231897;

            public const int transition_transform = 2131231898;

            public const int triangle = 2131231899;

            public const int TuesdayTitleTextView = 2131231367;

            public const int TutorialImageView = 2131231368;

            public const int TwoCardsFirstAddressTextView = 2131231369;

            public const int @unchecked = 2131231900;

            public const int UnderstandingYourBillDescriptionTextView = 2131231370;

            public const int UnderstandingYourBillHeadingTextView = 2131231371;

            public const int UnderstandingYourBillLinkTextView = 2131231372;

            public const int UnderstandingYourBillSeparator = 2131231373;

            public const int uniform = 2131231901;

            public const int unknown = 2131231902;

            public const int unlabeled = 2131231903;

            public const int UnlimitedBar = 2131231374;

            public const int UnlimitedDivider = 2131231375;

            public const int UnlimitedIcon = 2131231376;

            public const int UnlimitedSubTitle = 2131231377;

            public const int UnlimitedTitle = 2131231378;

            public const int unrecognised_email_bottom_description_textview = 2131231904;

            public const int unrecognised_email_bottom_link_textview = 2131231905;

            public const int unrecognised_email_description_textview = 2131231906;

            public const int unrecognised_email_title_textview = 2131231907;

            public const int up = 2131231908;

            public const int UpdateButton = 2131231380;

            public const int UpDownChevronImageView = 2131231379;

            public const int UploadFileName = 2131231381;

            public const int UploadImageContainer = 2131231382;

            public const int UsedDataLabel = 2131231383;

            public const int useLogo = 2131231909;

            public const int ValueText = 2131231384;

            public const int ValueTextView = 2131231385;

            public const int VectorLayout = 2131231386;

            public const int verify_button = 2131231910;

            public const int vertical = 2131231911;

            public const int VerticalSeparatorView = 2131231387;

            public const int vertical_only = 2131231912;

            public const int ViewBillTextView = 2131231388;

            public const int ViewPager = 2131231389;

            public const int ViewTransactionHistoryTextView = 2131231390;

            public const int ViewUsageImageView = 2131231391;

            public const int ViewUsageTextView = 2131231392;

            public const int view_offset_helper = 2131231913;

            public const int view_transition = 2131231914;

            public const int view_tree_lifecycle_owner = 2131231915;

            public const int view_tree_on_back_pressed_dispatcher_owner = 2131231916;

            public const int view_tree_saved_state_registry_owner = 2131231917;

            public const int view_tree_view_model_store_owner = 2131231918;

            public const int visible = 2131231919;

            public const int visible_removing_fragment_view_tag = 2131231920;

            public const int webview = 2131231921;

            public const int WebView = 2131231393;

            public const int webview_container = 2131231922;

            public const int WednesdayTitleTextView = 2131231394;

            public const int welcome_already_registered_textview = 2131231923;

            public const int welcome_bottom_description_textview = 2131231924;

            public const int welcome_bottom_link_textview = 2131231925;

            public const int welcome_enter_code_button = 2131231926;

            public const int welcome_large_title_textview = 2131231927;

            public const int welcome_main_layout = 2131231928;

            public const int welcome_registration_code_textview = 2131231929;

            public const int welcome_sign_in_button = 2131231930;

            public const int welcome_small_title_textview = 2131231931;

            public const int west = 2131231932;

            public const int wide = 2131231933;

            public const int withText = 2131231934;

            public const int wrap = 2131231935;

            public const int wrap_content = 2131231936;

            public const int wrap_content_constrained = 2131231937;

            public const int XAxisView = 2131231395;

            public const int x_left = 2131231938;

            public const int x_right = 2131231939;

            public const int YourCurrentDateTitleTextView = 2131231396;

            public const int YourPast6BillsTextView = 2131231397;
            
            static Id() {
            }
            
            private Id() {
            }
        }
    }
}
#pragma warning restore 1591
