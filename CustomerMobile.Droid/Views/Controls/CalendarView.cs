/*
 * A fragment that shows a month grid of six rows of seven day cells and keeps it in step with a
 * CalendarViewModel through MvvmCross bindings. OnCreateView inflates the layout, styles the
 * titles and gathers the 42 day cells in row order into _calendarDayViews. It then binds the
 * view-model to properties whose setters write straight onto those views, so the views must be
 * found before the bindings are applied. PopulateCalendarItems maps CalendarItems onto the cells
 * by position, and OnClick uses the same position to pick the model it sends to
 * CalendarDaySelectedCommand.
 */
namespace CustomerMobile.Droid.Views.Controls
{
    using System.Collections.Generic;
    using System.Linq;
    using Android.Content.Res;
    using Android.Graphics;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;

    using CustomerMobile.Core.Constants;
    using CustomerMobile.Core.Models.Onboarding;
    using CustomerMobile.Core.ViewModels.Controls;
    using CustomerMobile.Droid.Converters;
    using CustomerMobile.Droid.Helpers;

    using MvvmCross.Binding.BindingContext;
    using MvvmCross.Platforms.Android.Binding.BindingContext;
    using MvvmCross.Platforms.Android.Views.Fragments;

    [Register("CalendarView")]
    public class CalendarView : MvxFragment, View.IOnClickListener
    {
        private ImageView _previousMonthChevronImageView;
        private ImageView _nextMonthChevronImageView;

        /// <summary>
        /// Holds the day cells in grid order: row 1 cells 1 to 7, then row 2, and so on, 42 in all.
        /// Index i here pairs with CalendarItems[i], so index 8 is the second cell of the second
        /// row.
        /// </summary>
        private List<CalendarDayTextView> _calendarDayViews;

        private LinearLayout _firstRowLayout;
        private LinearLayout _secondRowLayout;
        private LinearLayout _thirdRowLayout;
        private LinearLayout _fourthRowLayout;
        private LinearLayout _fifthRowLayout;
        private LinearLayout _sixthRowLayout;

        private bool _isPreviousMonthButtonEnabled;
        /// <summary>
        /// The setter reads _previousMonthChevronImageView, so it works only after OnCreateView has
        /// found that view. A disabled button is shown at half opacity (0.5). Only the look changes
        /// here; whether a tap does anything is left to the bound command.
        /// </summary>
        public bool IsPreviousMonthButtonEnabled
        {
            get => _isPreviousMonthButtonEnabled;
            set
            {
                _isPreviousMonthButtonEnabled = value;
                _previousMonthChevronImageView.Alpha = IsPreviousMonthButtonEnabled ? 1.0f : 0.5f;
            }
        }

        private bool _isNextMonthButtonEnabled;
        /// <summary>
        /// Mirrors IsPreviousMonthButtonEnabled for the forward chevron, with the same half-opacity
        /// look and the same need for OnCreateView to run first.
        /// </summary>
        public bool IsNextMonthButtonEnabled
        {
            get => _isNextMonthButtonEnabled;
            set
            {
                _isNextMonthButtonEnabled = value;
                _nextMonthChevronImageView.Alpha = IsNextMonthButtonEnabled ? 1.0f : 0.5f;
            }
        }

        private CalendarDayModel[] _calendarItems;
        /// <summary>
        /// Setting the array runs PopulateCalendarItems at once, so each new month from the binding
        /// is drawn on arrival. This needs _calendarDayViews to be built already.
        /// </summary>
        public CalendarDayModel[] CalendarItems
        {
            get => _calendarItems;
            set
            {
                _calendarItems = value;
                PopulateCalendarItems();
            }
        }

        private bool _isFifthRowVisible;
        /// <summary>
        /// Gone removes row 5 from layout, so the grid grows shorter. Blank day cells use Invisible
        /// instead and keep their space.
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
        /// Works the same way as IsFifthRowVisible, for the last row.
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

        /// <summary>
        /// Every field used by the bound setters is assigned before set.Apply. Applying the
        /// bindings pushes the current view-model values through those setters at once, so a field
        /// still unset at that point would cause a null dereference.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = (ViewGroup) inflater.Inflate(Resource.Layout.view_calendar, container, false);
            // Prepares the fragment's binding context from the inflater so the binding set created
            // below has a context to attach to.
            this.EnsureBindingContextIsSet(inflater);

            var monthTitleTextView = view.FindViewById<TextView>(Resource.Id.calendarMonthTitleTextView);
            var rowTitle1TextView = view.FindViewById<TextView>(Resource.Id.calendarRowTitle1TextView);
            var rowTitle2TextView = view.FindViewById<TextView>(Resource.Id.calendarRowTitle2TextView);
            var rowTitle3TextView = view.FindViewById<TextView>(Resource.Id.calendarRowTitle3TextView);
            var rowTitle4TextView = view.FindViewById<TextView>(Resource.Id.calendarRowTitle4TextView);
            var rowTitle5TextView = view.FindViewById<TextView>(Resource.Id.calendarRowTitle5TextView);
            var rowTitle6TextView = view.FindViewById<TextView>(Resource.Id.calendarRowTitle6TextView);
            var rowTitle7TextView = view.FindViewById<TextView>(Resource.Id.calendarRowTitle7TextView);

            _firstRowLayout = view.FindViewById<LinearLayout>(Resource.Id.calendarRow1LinearLayout);
            _secondRowLayout = view.FindViewById<LinearLayout>(Resource.Id.calendarRow2LinearLayout);
            _thirdRowLayout = view.FindViewById<LinearLayout>(Resource.Id.calendarRow3LinearLayout);
            _fourthRowLayout = view.FindViewById<LinearLayout>(Resource.Id.calendarRow4LinearLayout);
            _fifthRowLayout = view.FindViewById<LinearLayout>(Resource.Id.calendarRow5LinearLayout);
            _sixthRowLayout = view.FindViewById<LinearLayout>(Resource.Id.calendarRow6LinearLayout);

            _previousMonthChevronImageView = view.FindViewById<ImageView>(Resource.Id.previousMonthChevron);
            _nextMonthChevronImageView = view.FindViewById<ImageView>(Resource.Id.nextMonthChevron);

            monthTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            rowTitle1TextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDayLetterTitleText));
            rowTitle2TextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDayLetterTitleText));
            rowTitle3TextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDayLetterTitleText));
            rowTitle4TextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDayLetterTitleText));
            rowTitle5TextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDayLetterTitleText));
            rowTitle6TextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDayLetterTitleText));
            rowTitle7TextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDayLetterTitleText));

            // Typefaces come from the hosting activity's assets, so the fragment must be attached
            // when this runs. One instance of each is shared by the month title, the column titles
            // and all day cells.
            AssetManager assets = Activity.Assets;
            var lightTypeface = Typeface.CreateFromAsset(assets, FontHelper.LightFontFile);
            var regularTypeface = Typeface.CreateFromAsset(assets, FontHelper.RegularFontFile);

            monthTitleTextView.Typeface = lightTypeface;
            rowTitle1TextView.Typeface = regularTypeface;
            rowTitle2TextView.Typeface = regularTypeface;
            rowTitle3TextView.Typeface = regularTypeface;
            rowTitle4TextView.Typeface = regularTypeface;
            rowTitle5TextView.Typeface = regularTypeface;
            rowTitle6TextView.Typeface = regularTypeface;
            rowTitle7TextView.Typeface = regularTypeface;

            // Rows are added from 1 to 6, and each row returns its cells from 1 to 7. This order
            // fixes the index mapping that PopulateCalendarItems and OnClick rely on. Rows 5 and 6
            // are collected even while hidden.
            _calendarDayViews = new List<CalendarDayTextView>();
            _calendarDayViews.AddRange(GetListOfCalendarItemsFromRow(_firstRowLayout, lightTypeface));
            _calendarDayViews.AddRange(GetListOfCalendarItemsFromRow(_secondRowLayout, lightTypeface));
            _calendarDayViews.AddRange(GetListOfCalendarItemsFromRow(_thirdRowLayout, lightTypeface));
            _calendarDayViews.AddRange(GetListOfCalendarItemsFromRow(_fourthRowLayout, lightTypeface));
            _calendarDayViews.AddRange(GetListOfCalendarItemsFromRow(_fifthRowLayout, lightTypeface));
            _calendarDayViews.AddRange(GetListOfCalendarItemsFromRow(_sixthRowLayout, lightTypeface));

            var set = this.CreateBindingSet<CalendarView, CalendarViewModel>();
            set.Bind(monthTitleTextView).To(vm => vm.CurrentMonthTitle);
            set.Bind(this).For(v => v.IsPreviousMonthButtonEnabled).To(vm => vm.IsPreviousMonthButtonEnabled);
            set.Bind(this).For(v => v.IsNextMonthButtonEnabled).To(vm => vm.IsNextMonthButtonEnabled);
            set.Bind(this).For(v => v.CalendarItems).To(vm => vm.CalendarItems);
            // The chevrons bind their Click straight to commands. Day cells go through OnClick
            // instead, because that command needs the model at the tapped position.
            set.Bind(_previousMonthChevronImageView).For("Click").To(vm => vm.PreviousMonthChevronTappedCommand);
            set.Bind(_nextMonthChevronImageView).For("Click").To(vm => vm.NextMonthChevronTappedCommand);
            set.Bind(this).For(v => v.IsFifthRowVisible).To(vm => vm.IsFifthRowVisible);
            set.Bind(this).For(v => v.IsSixthRowVisible).To(vm => vm.IsSixthRowVisible);
            // Applying sends the current view-model values through the setters above, including
            // CalendarItems, which fills the grid.
            set.Apply();

            return view;
        }
        
        /// <summary>
        /// Every row layout reuses the same seven child IDs, so the lookups are scoped to
        /// calendarRow. Searching the whole fragment view would return row 1's cells each time. The
        /// result always holds seven cells in column order, each using this fragment as its click
        /// listener.
        /// </summary>
        private List<CalendarDayTextView> GetListOfCalendarItemsFromRow(LinearLayout calendarRow, Typeface lightTypeface)
        {
            var calendarItem1 = calendarRow.FindViewById<CalendarDayTextView>(Resource.Id.calendarDayItem1TextView);
            calendarItem1.Typeface = lightTypeface;
            calendarItem1.SetOnClickListener(this);

            var calendarItem2 = calendarRow.FindViewById<CalendarDayTextView>(Resource.Id.calendarDayItem2TextView);
            calendarItem2.Typeface = lightTypeface;
            calendarItem2.SetOnClickListener(this);

            var calendarItem3 = calendarRow.FindViewById<CalendarDayTextView>(Resource.Id.calendarDayItem3TextView);
            calendarItem3.Typeface = lightTypeface;
            calendarItem3.SetOnClickListener(this);

            var calendarItem4 = calendarRow.FindViewById<CalendarDayTextView>(Resource.Id.calendarDayItem4TextView);
            calendarItem4.Typeface = lightTypeface;
            calendarItem4.SetOnClickListener(this);

            var calendarItem5 = calendarRow.FindViewById<CalendarDayTextView>(Resource.Id.calendarDayItem5TextView);
            calendarItem5.Typeface = lightTypeface;
            calendarItem5.SetOnClickListener(this);

            var calendarItem6 = calendarRow.FindViewById<CalendarDayTextView>(Resource.Id.calendarDayItem6TextView);
            calendarItem6.Typeface = lightTypeface;
            calendarItem6.SetOnClickListener(this);

            var calendarItem7 = calendarRow.FindViewById<CalendarDayTextView>(Resource.Id.calendarDayItem7TextView);
            calendarItem7.Typeface = lightTypeface;
            calendarItem7.SetOnClickListener(this);

            return new List<CalendarDayTextView> { calendarItem1, calendarItem2, calendarItem3, calendarItem4, calendarItem5, calendarItem6, calendarItem7 };
        }

        public void OnClick(View view)
        {
            // Only day cells are handled. The chevrons never reach this method because their
            // clicks are bound to commands.
            if (view is CalendarDayTextView calendarDayTextView)
            {
                // The cell's position in the grid picks the model at the same position. For
                // example, tapping the third cell of row 2 gives index 9 and sends
                // CalendarItems[9]. Unavailable days are still visible and clickable, so they also
                // reach the command; Invisible blank cells take no taps.
                var indexOfCalendarItemTapped = _calendarDayViews.IndexOf(calendarDayTextView);
                ((CalendarViewModel) ViewModel).CalendarDaySelectedCommand.Execute(CalendarItems.ElementAt(indexOfCalendarItemTapped));
            }
        }

        /// <summary>
        /// Writes CalendarItems[i] into cell i in one pass. A null array leaves every cell as it
        /// was, and cells beyond the array's length are not touched.
        /// </summary>
        private void PopulateCalendarItems()
        {
            if (CalendarItems != null)
            {
                var index = 0;
                foreach (var calendarItem in CalendarItems)
                {
                    var calendarDayTextView = _calendarDayViews.ElementAt(index);
                    // Invisible rather than Gone keeps an empty slot's width, so the days of the
                    // month stay under their column titles.
                    calendarDayTextView.Visibility = calendarItem.HasValue ? ViewStates.Visible : ViewStates.Invisible;

                    // When HasValue is false, only visibility changes. The text, selection and
                    // colour from an earlier month stay on the hidden cell.
                    if (calendarItem.HasValue)
                    {
                        calendarDayTextView.Text = calendarItem.Day;
                        calendarDayTextView.IsSelected = calendarItem.IsSelected;

                        // Both branches set DayType and text colour together, so a reused cell
                        // never keeps the styling of its previous state.
                        if (calendarItem.IsAvailable)
                        {
                            calendarDayTextView.DayType = CalendarDayType.AvailableFromCalendarMonth;
                            calendarDayTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDayAvailableText));
                        }
                        else
                        {
                            calendarDayTextView.DayType = CalendarDayType.Unavailable;
                            calendarDayTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.CalendarDayUnavailableText));
                        }
                    }

                    index++;
                }
            }
        }
    }
}
