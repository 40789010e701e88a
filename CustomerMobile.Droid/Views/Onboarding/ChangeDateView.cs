/*
 * An Android activity for moving a booking to a new date in up to three steps: pick a day on a
 * month grid, pick AM or PM, then, when required, tick a confirmation box before submitting.
 * OnCreate finds and styles every view, builds one flat list of the 42 day cells (six rows of
 * seven), and then binds view-model properties to this activity's own properties. Each property
 * setter writes its value straight into the views, so the views must exist before the binding set
 * is applied. A day tap goes through OnClick, which maps the tapped cell's position in that list
 * to the same index in CalendarItems and sends that model to the view model's selection command.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Com.Airbnb.Lottie;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models.Onboarding;
using CustomerMobile.Core.ViewModels.Onboarding;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Controls;
using AndroidX.AppCompat.Widget;
using System.Collections.Generic;
using Android.Content.PM;
using MvvmCross.Binding.BindingContext;
using System.Linq;
using Android.Graphics;
using System;
using MvvmCross.Commands;

namespace CustomerMobile.Droid.Views.Onboarding
{
    /// <summary>
    /// Locked to portrait. The activity is its own click listener so that all 42 day cells share
    /// one handler, OnClick.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    public class ChangeDateView : Base.BaseModalActionBarActivity, View.IOnClickListener
    {
        private ScrollView _containerScrollView;
        private LinearLayout _containerLayout;
        private LinearLayout _loadingContainerLayout;
        private LottieAnimationView _animationView;
        private TextView _numberOneCircle;
        private TextView _numberTwoCircle;
        private TextView _numberThreeCircle;
        private TextView _selectTimeTitleTextView;
        private Button _submitButton;
        private ImageView _previousMonthChevronImageView;
        private ImageView _nextMonthChevronImageView;
        /// <summary>
        /// Day cells in row-major order, Monday first in each row. Position i here must match
        /// CalendarItems[i], because both the CalendarItems setter and OnClick depend on that
        /// pairing.
        /// </summary>
        private List<CalendarDayTextView> _calendarDayViews;
        private LinearLayout _firstRowLayout;
        private LinearLayout _secondRowLayout;
        private LinearLayout _thirdRowLayout;
        private LinearLayout _fourthRowLayout;
        private LinearLayout _fifthRowLayout;
        private LinearLayout _sixthRowLayout;
        private LinearLayout _amOptionLayout;
        private AppCompatRadioButton _amRadioButton;
        private TextView _amOptionTextView;
        private LinearLayout _pmOptionLayout;
        private AppCompatRadioButton _pmRadioButton;
        private TextView _pmOptionTextView;
        private ImageView _amOptionUnavailableImageView;
        private ImageView _pmOptionUnavailableImageView;
        private TextView _amOptionUnavailableTextView;
        private TextView _pmOptionUnavailableTextView;
        private LinearLayout _confirmationLayout;
        private TextView _confirmTitleTextView;
        private TextView _confirmationTextView;
        private CheckBox _checkBox;
        private LinearLayout _itemsLayout;
        private View _topSeparator;
        private View _bottomSeparator;
        private TextView _footerTextView;
        /// <summary>
        /// Kept in fields rather than locals because UpdateItems applies them again to confirmation
        /// rows it inflates after OnCreate.
        /// </summary>
        private Typeface _lightTypeface;
        private Typeface _regularTypeface;
        /// <summary>
        /// Scroll target when the flow enters step 2.
        /// </summary>
        private LinearLayout _sectionTwoContainerLayout;
        private bool _isLoading;
        /// <summary>
        /// Shows exactly one of two areas: the loading container with the looping animation, or the
        /// scrollable form. The animation runs only while loading so it does not play behind the
        /// hidden container.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;

                // Reads the property just stored above, so it always uses the new value.
                if (IsLoading)
                {
                    _animationView.PlayAnimation();
                }
                else
                {
                    _animationView.CancelAnimation();
                }

                _containerScrollView.Visibility = IsLoading ? ViewStates.Gone : ViewStates.Visible;
                _loadingContainerLayout.Visibility = IsLoading ? ViewStates.Visible : ViewStates.Gone;
            }
        }
        private bool _isPreviousMonthButtonEnabled;
        /// <summary>
        /// Only the chevron's alpha changes here: 1 when enabled, 0.5 when disabled. Its click
        /// binding to the month command is left in place.
        /// </summary>
        public bool IsPreviousMonthButtonEnabled
        {
            get => _isPreviousMonthButtonEnabled;
            set
            {
                _isPreviousMonthButtonEnabled = value;
                _previousMonthChevronImageView.Alpha = IsPreviousMonthButtonEnabled ? 1f : 0.5f;
            }
        }
        private bool _isNextMonthButtonEnabled;
        public bool IsNextMonthButtonEnabled
        {
            get => _isNextMonthButtonEnabled;
            set
            {
                _isNextMonthButtonEnabled = value;
                _nextMonthChevronImageView.Alpha = IsNextMonthButtonEnabled ? 1f : 0.5f;
            }
        }
        private bool _isDatePickerVisible;
        /// <summary>
        /// Uses Invisible rather than Gone, so the hidden container still takes up its space in the
        /// layout.
        /// </summary>
        public bool IsDatePickerVisible
        {
            get => _isDatePickerVisible;
            set
            {
                _isDatePickerVisible = value;
                _containerLayout.Visibility = IsDatePickerVisible ? ViewStates.Visible : ViewStates.Invisible;
            }
        }
        private int _selectedStep;
        /// <summary>
        /// Styles the screen for the current step. Step 1 fills circle one, outlines the other two,
        /// greys the time section, and makes the AM/PM rows and submit button unclickable. It also
        /// dims the confirmation parts to half alpha and disables the checkbox. Step 2 moves the
        /// fill to circle two and turns on the time options. Step 3 moves the fill to circle three
        /// and restores the confirmation parts. Any other value changes no views but is still
        /// stored. The new value is stored only at the end, so SelectedStep still reads the old
        /// step while this setter runs.
        /// </summary>
        public int SelectedStep
        {
            get => _selectedStep;
            set
            {
                if (value == 1)
                {
                    _numberOneCircle.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
                    _numberTwoCircle.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
                    _numberThreeCircle.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
                    _numberOneCircle.SetBackgroundResource(Resource.Drawable.numbered_circle_background_full);
                    _numberTwoCircle.SetBackgroundResource(Resource.Drawable.numbered_circle_background_stroke);
                    _numberThreeCircle.SetBackgroundResource(Resource.Drawable.numbered_circle_background_stroke);

                    _selectTimeTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDisabledText));

                    _amOptionTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDisabledText));
                    _pmOptionTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDisabledText));
                    _amOptionLayout.SetBackgroundResource(Resource.Drawable.change_date_option_background_disabled);
                    _pmOptionLayout.SetBackgroundResource(Resource.Drawable.change_date_option_background_disabled);
                    _amRadioButton.Enabled = false;
                    _pmRadioButton.Enabled = false;
                    _amOptionLayout.Clickable = false;
                    _pmOptionLayout.Clickable = false;
                    // In step 1 nothing can be submitted yet, whatever IsConfirmButtonEnabled
                    // says. That property only changes alpha.
                    _submitButton.Clickable = false;

                    _confirmTitleTextView.Alpha = 0.5f;
                    _confirmationTextView.Alpha = 0.5f;
                    _itemsLayout.Alpha = 0.5f;
                    _bottomSeparator.Alpha = 0.5f;
                    _topSeparator.Alpha = 0.5f;
                    _checkBox.Enabled = false;
                }
                else if (value == 2)
                {
                    _numberOneCircle.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
                    _numberTwoCircle.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
                    _numberThreeCircle.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
                    _numberOneCircle.SetBackgroundResource(Resource.Drawable.numbered_circle_background_stroke);
                    _numberTwoCircle.SetBackgroundResource(Resource.Drawable.numbered_circle_background_full);
                    _selectTimeTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));

                    _amOptionTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
                    _pmOptionTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
                    // Entering step 2 resets both option rows to the unselected background. Any
                    // earlier selected highlight is cleared until the next IsAmOptionSelected or
                    // IsPmOptionSelected value arrives.
                    _amOptionLayout.SetBackgroundResource(Resource.Drawable.change_date_option_background_full);
                    _pmOptionLayout.SetBackgroundResource(Resource.Drawable.change_date_option_background_full);
                    _amRadioButton.Enabled = true;
                    _pmRadioButton.Enabled = true;
                    _amOptionLayout.Clickable = true;
                    _pmOptionLayout.Clickable = true;
                    // Uses whatever IsConfirmationRequired holds at the moment the step changes.
                    // When confirmation is required, submit stays unclickable until step 3.
                    if (!IsConfirmationRequired)
                    {
                        _submitButton.Clickable = true;
                    }

                    // Scrolls so that the section-two container's Y offset within its parent sits
                    // at the top of the scroll view. The float Y is truncated to whole pixels.
                    _containerScrollView.SmoothScrollTo(0, (int)_sectionTwoContainerLayout.GetY());
                }
                else if (value == 3)
                {
                    // Circle one and the time options are not touched here, so they keep the
                    // styling set by the step before.
                    _numberTwoCircle.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
                    _numberThreeCircle.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));

                    _numberTwoCircle.SetBackgroundResource(Resource.Drawable.numbered_circle_background_stroke);
                    _numberThreeCircle.SetBackgroundResource(Resource.Drawable.numbered_circle_background_full);

                    _confirmTitleTextView.Alpha = 1;
                    _confirmationTextView.Alpha = 1;
                    _itemsLayout.Alpha = 1;
                    _bottomSeparator.Alpha = 1;
                    _topSeparator.Alpha = 1;
                    _checkBox.Enabled = true;

                    // Same scrolling idea as step 2, but it brings the confirmation section into
                    // view.
                    _containerScrollView.SmoothScrollTo(0, (int)_confirmationLayout.GetY());

                    _submitButton.Clickable = true;
                }

                _selectedStep = value;
            }
        }
        private CalendarDayModel[] _calendarItems;
        /// <summary>
        /// Pushes each day model into the cell at the same index. A null array is stored but
        /// changes no cells. An array longer than 42 would make ElementAt throw, because there are
        /// only 42 cells. Cells past the end of a shorter array keep whatever they showed before.
        /// </summary>
        public CalendarDayModel[] CalendarItems
        {
            get => _calendarItems;
            set
            {
                _calendarItems = value;

                if (CalendarItems != null)
                {
                    var index = 0;
                    foreach (var day in CalendarItems)
                    {
                        var dayView = _calendarDayViews.ElementAt(index);
                        // Empty slots are made Invisible rather than Gone, so the remaining cells
                        // keep their columns in the seven-wide grid.
                        dayView.Visibility = day.HasValue ? ViewStates.Visible : ViewStates.Invisible;

                        if (day.HasValue)
                        {
                            dayView.Text = day.Day;
                            dayView.IsSelected = day.IsSelected;
                            dayView.IsHead = day.IsHead;
                            dayView.IsTail = day.IsTail;
                            
                            // Chooses the cell type from the two availability flags. For example,
                            // AM available with PM unavailable gives AM with the available text
                            // colour. Neither available gives None with the unavailable text
                            // colour. Both available gives Full.
                            if (day.IsAmAvailable && day.IsPmAvailable)
                            {
                                dayView.DayType = CalendarDayType.Full;
                                dayView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDayAvailableText));
                            }
                            else if (day.IsAmAvailable)
                            {
                                dayView.DayType = CalendarDayType.AM;
                                dayView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDayAvailableText));
                            }
                            else if (day.IsPmAvailable)
                            {
                                dayView.DayType = CalendarDayType.PM;
                                dayView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDayAvailableText));
                            }
                            else
                            {
                                dayView.DayType = CalendarDayType.None;
                                dayView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDayUnavailableText));
                            }
                        }

                        index++;
                    }
                }
            }
        }
        private bool _isAmOptionSelected;
        /// <summary>
        /// The value is always stored, but the radio button and the selected background are applied
        /// only once the step is past 1. The row is not clickable in step 1, so a selection
        /// arriving then is not drawn.
        /// </summary>
        public bool IsAmOptionSelected
        {
            get => _isAmOptionSelected;
            set
            {
                _isAmOptionSelected = value;
                if (SelectedStep > 1)
                {
                    _amRadioButton.Checked = IsAmOptionSelected;
                    // Switches between the selected background and the plain full background used
                    // in step 2.
                    _amOptionLayout.SetBackgroundResource(IsAmOptionSelected ? Resource.Drawable.change_date_option_background_selected : Resource.Drawable.change_date_option_background_full);
                }
            }
        }
        private bool _isPmOptionSelected;
        /// <summary>
        /// Mirrors IsAmOptionSelected for the PM row, with the same rule that nothing is drawn
        /// while the step is 1 or lower.
        /// </summary>
        public bool IsPmOptionSelected
        {
            get => _isPmOptionSelected;
            set
            {
                _isPmOptionSelected = value;
                if (SelectedStep > 1)
                {
                    _pmRadioButton.Checked = IsPmOptionSelected;
                    _pmOptionLayout.SetBackgroundResource(IsPmOptionSelected ? Resource.Drawable.change_date_option_background_selected : Resource.Drawable.change_date_option_background_full);
                }
            }
        }
        private bool _isAmOptionAvailable;
        /// <summary>
        /// Swaps the AM label and radio button for the unavailable icon and message. Gone is used
        /// on both sides, so only one pair takes space at a time.
        /// </summary>
        public bool IsAmOptionAvailable
        {
            get => _isAmOptionAvailable;
            set
            {
                _isAmOptionAvailable = value;
                _amOptionUnavailableTextView.Visibility = IsAmOptionAvailable ? ViewStates.Gone : ViewStates.Visible;
                _amOptionUnavailableImageView.Visibility = IsAmOptionAvailable ? ViewStates.Gone : ViewStates.Visible;
                _amOptionTextView.Visibility = IsAmOptionAvailable ? ViewStates.Visible : ViewStates.Gone;
                _amRadioButton.Visibility = IsAmOptionAvailable ? ViewStates.Visible : ViewStates.Gone;
            }
        }
        private bool _isPmOptionAvailable;
        /// <summary>
        /// Same swap for the PM row. When PM is unavailable, its radio button is hidden even if
        /// step 2 enabled it.
        /// </summary>
        public bool IsPmOptionAvailable
        {
            get => _isPmOptionAvailable;
            set
            {
                _isPmOptionAvailable = value;
                _pmOptionUnavailableTextView.Visibility = IsPmOptionAvailable ? ViewStates.Gone : ViewStates.Visible;
                _pmOptionUnavailableImageView.Visibility = IsPmOptionAvailable ? ViewStates.Gone : ViewStates.Visible;
                _pmOptionTextView.Visibility = IsPmOptionAvailable ? ViewStates.Visible : ViewStates.Gone;
                _pmRadioButton.Visibility = IsPmOptionAvailable ? ViewStates.Visible : ViewStates.Gone;
            }
        }
        private bool _isConfirmButtonEnabled;
        /// <summary>
        /// Bound to the view model's IsSubmitButtonEnabled. It only sets alpha, 1 or 0.5. Whether
        /// the button can actually be pressed is set by the SelectedStep setter.
        /// </summary>
        public bool IsConfirmButtonEnabled
        {
            get => _isConfirmButtonEnabled;
            set
            {
                _isConfirmButtonEnabled = value;
                _submitButton.Alpha = IsConfirmButtonEnabled ? 1f : 0.5f;
            }
        }
        private bool _isFifthRowVisible;
        /// <summary>
        /// Gone collapses the row, so a month that needs only four or five rows shrinks the grid.
        /// The fifth row's cells stay in the list at indices 28 to 34.
        /// </summary>
        public bool IsFifthRowVisible
        {
            get => _isFifthRowVisible;
            set
            {
                _isFifthRowVisible = value;
                _fifthRowLayout.Visibility = IsFifthRowVisible ? ViewStates.Visible : ViewStates.Gone;
            }
        }
        private bool _isSixthRowVisible;
        /// <summary>
        /// The sixth row's cells are indices 35 to 41 in the flat list. They stay there even when
        /// the row is collapsed, so CalendarItems indexing is unchanged.
        /// </summary>
        public bool IsSixthRowVisible
        {
            get => _isSixthRowVisible;
            set
            {
                _isSixthRowVisible = value;
                _sixthRowLayout.Visibility = IsSixthRowVisible ? ViewStates.Visible : ViewStates.Gone;
            }
        }
        private bool _isConfirmationRequired;
        /// <summary>
        /// Shows or hides the confirmation section and the footer together. The step 2 branch of
        /// SelectedStep also reads this value to decide whether submit becomes clickable.
        /// </summary>
        public bool IsConfirmationRequired
        {
            get => _isConfirmationRequired;
            set
            {
                _isConfirmationRequired = value;
                _confirmationLayout.Visibility = IsConfirmationRequired ? ViewStates.Visible : ViewStates.Gone;
                _footerTextView.Visibility = IsConfirmationRequired ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        private OnboardingConfirmationItemViewModel[] _confirmationItems;
        /// <summary>
        /// Every assignment rebuilds the confirmation rows from scratch through UpdateItems.
        /// </summary>
        public OnboardingConfirmationItemViewModel[] ConfirmationItems
        {
            get => _confirmationItems;
            set
            {
                _confirmationItems = value;
                UpdateItems();
            }
        }
        private string _htmlFooter;
        /// <summary>
        /// A null or whitespace value is stored but leaves the footer text as it was.
        /// </summary>
        public string HtmlFooter
        {
            get => _htmlFooter;
            set
            {
                _htmlFooter = value;
                if (!string.IsNullOrWhiteSpace(HtmlFooter))
                {
                    // Each tapped link's text goes to the view model's PerformHtmlAction. The cast
                    // to ChangeDateViewModel happens on each tap, not when the footer is set.
                    _footerTextView.SetHtmlString(HtmlFooter, new MvxCommand<string>(linkText =>
                    {
                        (ViewModel as ChangeDateViewModel).PerformHtmlAction(linkText);
                    }));
                }
            }
        }

        /// <summary>
        /// The order here matters. The content view must be set before any FindViewById. Every view
        /// field must be assigned before bindingSet.Apply, because applying pushes the current
        /// view-model values through the setters above, and those setters use the fields. The
        /// day-cell list must be complete before CalendarItems is first set.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_change_date);

            SetUpActionBar();
            SetUpBackButton();

            _containerScrollView = FindViewById<ScrollView>(Resource.Id.container_scroll_view);
            _containerLayout = FindViewById<LinearLayout>(Resource.Id.container_layout);

            _loadingContainerLayout = FindViewById<LinearLayout>(Resource.Id.loading_container_layout);
            var animationContainer = FindViewById<LinearLayout>(Resource.Id.animation_container);
            // The animation view is made in code and sized to fill its container. It loops until
            // the IsLoading setter cancels it.
            _animationView = new LottieAnimationView(this)
            {
                LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent)
            };
            // Loaded by asset file name from the app's assets.
            _animationView.SetAnimation("datepickerloader.json");
            _animationView.Loop(true);
            animationContainer.AddView(_animationView);
            var loadingTextView = FindViewById<TextView>(Resource.Id.loading_msg_textview);

            var noticePillContainer = FindViewById<LinearLayout>(Resource.Id.notice_pill_container);
            var headingTextView = FindViewById<TextView>(Resource.Id.heading_text_view);
            var subHeadingTextView = FindViewById<TextView>(Resource.Id.sub_heading_text_view);
            var serviceLocationTitleTextView = FindViewById<TextView>(Resource.Id.service_location_title_text_view);
            var serviceLocationValueTextView = FindViewById<TextView>(Resource.Id.service_location_value_text_view);
            var dateTitleTextView = FindViewById<TextView>(Resource.Id.date_title_text_view);
            var dateValueTextView = FindViewById<TextView>(Resource.Id.date_value_text_view);
            var timeTitleTextView = FindViewById<TextView>(Resource.Id.time_title_text_view);
            var timeValueTextView = FindViewById<TextView>(Resource.Id.time_value_text_view);
            var separatorView = FindViewById<View>(Resource.Id.separator_view);
            _numberOneCircle = FindViewById<TextView>(Resource.Id.number_one_circle);
            _numberTwoCircle = FindViewById<TextView>(Resource.Id.number_two_circle);
            _sectionTwoContainerLayout = FindViewById<LinearLayout>(Resource.Id.section_two_container_layout);
            var dateTitleLabel = FindViewById<TextView>(Resource.Id.date_title_label);
            _selectTimeTitleTextView = FindViewById<TextView>(Resource.Id.select_time_title_textview);
            var monthTitleTextView = FindViewById<TextView>(Resource.Id.month_title_tv);
            var dayMonTitleTextView = FindViewById<TextView>(Resource.Id.day_mita_title_tv);
            var dayTueTitleTextView = FindViewById<TextView>(Resource.Id.day_tue_title_tv);
            var dayWedTitleTextView = FindViewById<TextView>(Resource.Id.day_wed_title_tv);
            var dayThuTitleTextView = FindViewById<TextView>(Resource.Id.day_thu_title_tv);
            var dayFriTitleTextView = FindViewById<TextView>(Resource.Id.day_fri_title_tv);
            var daySatTitleTextView = FindViewById<TextView>(Resource.Id.day_sat_title_tv);
            var daySunTitleTextView = FindViewById<TextView>(Resource.Id.day_sun_title_tv);
            _firstRowLayout = FindViewById<LinearLayout>(Resource.Id.first_row_layout);
            _secondRowLayout = FindViewById<LinearLayout>(Resource.Id.second_row_layout);
            _thirdRowLayout = FindViewById<LinearLayout>(Resource.Id.third_row_layout);
            _fourthRowLayout = FindViewById<LinearLayout>(Resource.Id.fourth_row_layout);
            _fifthRowLayout = FindViewById<LinearLayout>(Resource.Id.fifth_row_layout);
            _sixthRowLayout = FindViewById<LinearLayout>(Resource.Id.sixth_row_layout);
            _previousMonthChevronImageView = FindViewById<ImageView>(Resource.Id.previous_month_chevron_imageview);
            _nextMonthChevronImageView = FindViewById<ImageView>(Resource.Id.next_month_chevron_imageview);
            _submitButton = FindViewById<Button>(Resource.Id.submit_button);
            _amOptionLayout = FindViewById<LinearLayout>(Resource.Id.am_option_layout);
            _amRadioButton = FindViewById<AppCompatRadioButton>(Resource.Id.am_radio_button);
            _amOptionTextView = FindViewById<TextView>(Resource.Id.am_option_tv);
            _pmOptionLayout = FindViewById<LinearLayout>(Resource.Id.pm_option_layout);
            _pmRadioButton = FindViewById<AppCompatRadioButton>(Resource.Id.pm_radio_button);
            _pmOptionTextView = FindViewById<TextView>(Resource.Id.pm_option_tv);
            _amOptionUnavailableImageView = FindViewById<ImageView>(Resource.Id.am_unavailable_imageview);
            _pmOptionUnavailableImageView = FindViewById<ImageView>(Resource.Id.pm_unavailable_imageview);
            _amOptionUnavailableTextView = FindViewById<TextView>(Resource.Id.am_option_unavailable_textview);
            _pmOptionUnavailableTextView = FindViewById<TextView>(Resource.Id.pm_option_unavailable_textview);
            _confirmationLayout = FindViewById<LinearLayout>(Resource.Id.confirmation_layout);
            _numberThreeCircle = FindViewById<TextView>(Resource.Id.number_three_circle);
            _checkBox = FindViewById<CheckBox>(Resource.Id.checkbox);
            _confirmTitleTextView = FindViewById<TextView>(Resource.Id.confirm_title_tv);
            _confirmationTextView = FindViewById<TextView>(Resource.Id.confirmation_tv);
            _itemsLayout = FindViewById<LinearLayout>(Resource.Id.items_layout);
            _topSeparator = FindViewById<View>(Resource.Id.top_separator_view);
            _bottomSeparator = FindViewById<View>(Resource.Id.bottom_separator_view);
            _footerTextView = FindViewById<TextView>(Resource.Id.footer_textview);

            // Both radio buttons start disabled. They are enabled only when SelectedStep becomes
            // 2.
            _amRadioButton.Enabled = false;
            _pmRadioButton.Enabled = false;

            // Colors
            loadingTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
            noticePillContainer.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormBackground));
            headingTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            subHeadingTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormBlueText));
            separatorView.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));
            dateTitleLabel.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            _selectTimeTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            monthTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDayLetterTitleText));
            dayMonTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDayLetterTitleText));
            dayTueTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDayLetterTitleText));
            dayWedTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDayLetterTitleText));
            dayThuTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDayLetterTitleText));
            dayFriTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDayLetterTitleText));
            daySatTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDayLetterTitleText));
            daySunTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDayLetterTitleText));
            _submitButton.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            _submitButton.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
            _amOptionUnavailableTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            _pmOptionUnavailableTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            _confirmTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            _confirmationTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            _footerTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            _topSeparator.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));
            _bottomSeparator.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));

            // Both typefaces are loaded once from asset files named by FontHelper. They are shared
            // by the static views here, the day cells, and the confirmation rows.
            _lightTypeface = Typeface.CreateFromAsset(Assets, FontHelper.LightFontFile);
            _regularTypeface = Typeface.CreateFromAsset(Assets, FontHelper.RegularFontFile);

            // Fonts
            loadingTextView.Typeface = _lightTypeface;
            headingTextView.Typeface = _lightTypeface;
            subHeadingTextView.Typeface = _lightTypeface;
            serviceLocationTitleTextView.Typeface = _lightTypeface;
            serviceLocationValueTextView.Typeface = _lightTypeface;
            dateTitleLabel.Typeface = _lightTypeface;
            _selectTimeTitleTextView.Typeface = _lightTypeface;
            monthTitleTextView.Typeface = _regularTypeface;
            dayMonTitleTextView.Typeface = _regularTypeface;
            dayTueTitleTextView.Typeface = _regularTypeface;
            dayWedTitleTextView.Typeface = _regularTypeface;
            dayThuTitleTextView.Typeface = _regularTypeface;
            dayFriTitleTextView.Typeface = _regularTypeface;
            daySatTitleTextView.Typeface = _regularTypeface;
            daySunTitleTextView.Typeface = _regularTypeface;
            _numberOneCircle.Typeface = _regularTypeface;
            _numberTwoCircle.Typeface = _regularTypeface;
            _amOptionTextView.Typeface = _lightTypeface;
            _pmOptionTextView.Typeface = _lightTypeface;
            _amOptionUnavailableTextView.Typeface = _lightTypeface;
            _pmOptionUnavailableTextView.Typeface = _lightTypeface;
            _confirmTitleTextView.Typeface = _lightTypeface;
            _confirmationTextView.Typeface = _lightTypeface;
            _submitButton.Typeface = _regularTypeface;
            _footerTextView.Typeface = _lightTypeface;

            // Rows are added top to bottom, and each row returns its cells Monday to Sunday. That
            // gives the flat index: cell i is in row i / 7, column i % 7. For example, index 9 is
            // the second row's Wednesday.
            _calendarDayViews = new List<CalendarDayTextView>();

            _calendarDayViews.AddRange(GetListOfCalendarItemsFromRow(_firstRowLayout, _lightTypeface));
            _calendarDayViews.AddRange(GetListOfCalendarItemsFromRow(_secondRowLayout, _lightTypeface));
            _calendarDayViews.AddRange(GetListOfCalendarItemsFromRow(_thirdRowLayout, _lightTypeface));
            _calendarDayViews.AddRange(GetListOfCalendarItemsFromRow(_fourthRowLayout, _lightTypeface));
            _calendarDayViews.AddRange(GetListOfCalendarItemsFromRow(_fifthRowLayout, _lightTypeface));
            _calendarDayViews.AddRange(GetListOfCalendarItemsFromRow(_sixthRowLayout, _lightTypeface));

            // A typed binding set from this view to ChangeDateViewModel. None of these bindings
            // take effect until Apply is called at the end.
            var bindingSet = this.CreateBindingSet<ChangeDateView, ChangeDateViewModel>();

            // Bindings that target this activity go through the custom property setters above,
            // which turn each value into view changes.
            bindingSet.Bind(this)
                      .For(v => v.IsLoading)
                      .To(vm => vm.IsLoading);

            bindingSet.Bind(this)
                      .For(v => v.IsConfirmationRequired)
                      .To(vm => vm.IsConfirmationRequired);
                      
            bindingSet.Bind(loadingTextView)
                      .To(vm => vm.LoadingMessage);

            // The view found as service_location_value_text_view displays CurrentMonthTitle.
            bindingSet.Bind(serviceLocationValueTextView)
                      .To(vm => vm.CurrentMonthTitle);

            bindingSet.Bind(this)
                      .For(v => v.IsPreviousMonthButtonEnabled)
                      .To(vm => vm.IsPreviousMonthButtonEnabled);

            bindingSet.Bind(this)
                      .For(v => v.IsNextMonthButtonEnabled)
                      .To(vm => vm.IsNextMonthButtonEnabled);

            bindingSet.Bind(this)
                      .For(v => v.CalendarItems)
                      .To(vm => vm.CalendarItems);

            // Chevron clicks go straight to the view-model commands, while
            // IsPreviousMonthButtonEnabled and IsNextMonthButtonEnabled only change alpha.
            bindingSet.Bind(_previousMonthChevronImageView)
                      .For("Click")
                      .To(vm => vm.PreviousMonthChevronTappedCommand);

            bindingSet.Bind(_nextMonthChevronImageView)
                      .For("Click")
                      .To(vm => vm.NextMonthChevronTappedCommand);

            bindingSet.Bind(headingTextView)
                      .To(vm => vm.YourCurrentDateTitle);

            bindingSet.Bind(subHeadingTextView)
                      .To(vm => vm.ScheduledDateValue);

            bindingSet.Bind(serviceLocationTitleTextView)
                      .To(vm => vm.SelectNewDateTitle);

            bindingSet.Bind(_selectTimeTitleTextView)
                      .To(vm => vm.SelectTimeTitle);

            // Step changes arrive through this binding and set which sections are active,
            // clickable and scrolled to.
            bindingSet.Bind(this)
                      .For(v => v.SelectedStep)
                      .To(vm => vm.SelectedStep);

            bindingSet.Bind(_amOptionTextView)
                      .To(vm => vm.AmOptionTitle);

            bindingSet.Bind(_pmOptionTextView)
                      .To(vm => vm.PmOptionTitle);

            bindingSet.Bind(_submitButton)
                      .For(v => v.Text)
                      .To(vm => vm.SubmitButtonTitle);

            // No target property is named, so the button's default binding is used, which is its
            // click to SubmitCommand.
            bindingSet.Bind(_submitButton)
                      .To(vm => vm.SubmitCommand);

            // Row clicks go to the selection commands. In step 1 the SelectedStep setter makes
            // these rows unclickable, so no click reaches the command then.
            bindingSet.Bind(_amOptionLayout)
                      .For("Click")
                      .To(vm => vm.AmOptionSelected);

            bindingSet.Bind(_pmOptionLayout)
                      .For("Click")
                      .To(vm => vm.PmOptionSelected);

            bindingSet.Bind(this)
                      .For(v => v.IsAmOptionSelected)
                      .To(vm => vm.IsAmOptionSelected);

            bindingSet.Bind(this)
                      .For(v => v.IsPmOptionSelected)
                      .To(vm => vm.IsPmOptionSelected);

            bindingSet.Bind(_amOptionUnavailableTextView)
                      .To(vm => vm.AmOptionUnavailableMessage);

            bindingSet.Bind(_pmOptionUnavailableTextView)
                      .To(vm => vm.PmOptionUnavailableMessage);

            bindingSet.Bind(this)
                      .For(v => v.IsAmOptionAvailable)
                      .To(vm => vm.IsAmOptionAvailable);

            bindingSet.Bind(this)
                      .For(v => v.IsPmOptionAvailable)
                      .To(vm => vm.IsPmOptionAvailable);

            // The view property and the view-model property have different names:
            // IsConfirmButtonEnabled here, IsSubmitButtonEnabled in the view model.
            bindingSet.Bind(this)
                      .For(v => v.IsConfirmButtonEnabled)
                      .To(vm => vm.IsSubmitButtonEnabled);

            bindingSet.Bind(this)
                      .For(v => v.IsFifthRowVisible)
                      .To(vm => vm.IsFifthRowVisible);

            bindingSet.Bind(this)
                      .For(v => v.IsSixthRowVisible)
                      .To(vm => vm.IsSixthRowVisible);

            // The checkbox's checked state is bound to IsConfirmationTicked. In step 1 the
            // checkbox is disabled by the SelectedStep setter.
            bindingSet.Bind(_checkBox)
                      .For(v => v.Checked)
                      .To(vm => vm.IsConfirmationTicked);

            bindingSet.Bind(_confirmTitleTextView)
                      .To(vm => vm.ConfirmationTitleText);

            bindingSet.Bind(_confirmationTextView)
                      .To(vm => vm.ConfirmationText);

            // Each new array arriving here rebuilds the confirmation rows through UpdateItems.
            bindingSet.Bind(this)
                      .For(v => v.ConfirmationItems)
                      .To(vm => vm.ConfirmationItems);

            bindingSet.Bind(this)
                      .For(v => v.HtmlFooter)
                      .To(vm => vm.HtmlFooter);

            bindingSet.Bind(this)
                      .For(v => v.IsDatePickerVisible)
                      .To(vm => vm.IsDatePickerVisible);

            // Applying pushes the current values into every target, running the setters above for
            // the first time.
            bindingSet.Apply();
        }

        /// <summary>
        /// Every row layout reuses the same seven child ids, so each lookup is scoped to the given
        /// row rather than the whole activity. Each cell gets the light typeface and this activity
        /// as its click listener. Cells come back Monday to Sunday, and that order is the column
        /// order of the flat index.
        /// </summary>
        private List<CalendarDayTextView> GetListOfCalendarItemsFromRow(LinearLayout calendarRow, Typeface lightTypeface)
        {
            var monday = calendarRow.FindViewById<CalendarDayTextView>(Resource.Id.monday);
            monday.Typeface = lightTypeface;
            monday.SetOnClickListener(this);

            var tuesday = calendarRow.FindViewById<CalendarDayTextView>(Resource.Id.tuesday);
            tuesday.Typeface = lightTypeface;
            tuesday.SetOnClickListener(this);

            var wednesday = calendarRow.FindViewById<CalendarDayTextView>(Resource.Id.wednesday);
            wednesday.Typeface = lightTypeface;
            wednesday.SetOnClickListener(this);

            var thursday = calendarRow.FindViewById<CalendarDayTextView>(Resource.Id.thursday);
            thursday.Typeface = lightTypeface;
            thursday.SetOnClickListener(this);

            var friday = calendarRow.FindViewById<CalendarDayTextView>(Resource.Id.friday);
            friday.Typeface = lightTypeface;
            friday.SetOnClickListener(this);

            var saturday = calendarRow.FindViewById<CalendarDayTextView>(Resource.Id.saturday);
            saturday.Typeface = lightTypeface;
            saturday.SetOnClickListener(this);

            var sunday = calendarRow.FindViewById<CalendarDayTextView>(Resource.Id.sunday);
            sunday.Typeface = lightTypeface;
            sunday.SetOnClickListener(this);

            return new List<CalendarDayTextView>
            {
                monday,
                tuesday,
                wednesday,
                thursday,
                friday,
                saturday,
                sunday
            };
        }

        /// <summary>
        /// Clicks from anything other than a day cell are ignored. A day cell's position in
        /// _calendarDayViews picks the model at the same index in CalendarItems. For example,
        /// tapping the third row's Monday gives index 14, so CalendarItems[14] is passed to
        /// CalendarDaySelectedCommand. CalendarItems must be non-null and longer than that index
        /// when a cell is tapped.
        /// </summary>
        public void OnClick(View view)
        {
            var button = view as CalendarDayTextView;
            if (button != null)
            {
                // IndexOf compares references, so it finds the exact cell object registered in
                // OnCreate.
                var index = _calendarDayViews.IndexOf(button);
                (ViewModel as ChangeDateViewModel).CalendarDaySelectedCommand.Execute(CalendarItems.ElementAt(index));
            }
        }

        /// <summary>
        /// Rebuilds the confirmation item rows from ConfirmationItems in array order, one inflated
        /// row per item. With items present, both separators are shown. With a null or empty array,
        /// no rows remain and the separators become Invisible, so they still hold their space.
        /// </summary>
        private void UpdateItems()
        {
            // Clearing first keeps repeated assignments from adding duplicate rows.
            _itemsLayout.RemoveAllViews();

            if (ConfirmationItems != null && ConfirmationItems.Length > 0)
            {
                _topSeparator.Visibility = ViewStates.Visible;
                _bottomSeparator.Visibility = ViewStates.Visible;

                foreach (var item in ConfirmationItems)
                {

                    // Inflating with the parent but without attaching gives the row layout
                    // parameters from _itemsLayout. The row is then added explicitly below, after
                    // its text is filled in.
                    var view = LayoutInflater.From(this).Inflate(Resource.Layout.confirm_item, _itemsLayout, false);

                    var titleTextView = view.FindViewById<TextView>(Resource.Id.title_textview);
                    var valueTextView = view.FindViewById<TextView>(Resource.Id.value_textview);            
            
                    titleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
                    valueTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));   

                    // Titles use the light typeface and values the regular one, matching the fonts
                    // loaded in OnCreate.
                    titleTextView.Typeface = _lightTypeface;
                    valueTextView.Typeface = _regularTypeface;      
            
                    titleTextView.Text = item.Title;
                    valueTextView.Text = item.Value;           
            
                    _itemsLayout.AddView(view);
                }

            }
            else
            {
                // Invisible rather than Gone, so the confirmation section keeps its height when it
                // has no items.
                _topSeparator.Visibility = ViewStates.Invisible;
                _bottomSeparator.Visibility = ViewStates.Invisible;
            }
        }
    }
}
