/*
 * Fragment that shows one survey question, bound to a SurveyItemViewModel through MvvmCross.
 * OnCreateView builds the view holder and then applies bindings for the title, two end-point
 * icons, the rating list and the selected rating. Each property setter writes straight into the
 * holder's views. Setting Ratings rebuilds one tappable number view per rating and records the
 * view-to-rating pairs. A tap runs the view model's SelectRatingCommand, and a later
 * SelectedRating change refreshes every view's highlight from its rating's Selected flag.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using Com.ViewPagerIndicator;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.WebResponses.Survey;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Converters;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.Fragments;
using CustomerMobile.Core.Navigation;
using CustomerMobile.Core.ViewModels.Base;
using AndroidX.ViewPager.Widget;
using Android.Util;
using CustomerMobile.Core.ViewModels.Survey;
using CustomerMobile.Droid.Helpers;

namespace CustomerMobile.Droid.Views.Survey
{
    [Register("SurveyItemView")]
    public class SurveyItemView : MvxFragment
    {
        private SurveyItemViewHolder SurveyItemViewHolder;
        /// <summary>
        /// Pairs each created TextView with its SurveyNumber and is replaced as a whole by
        /// LoadRatingView. It stays empty until Ratings is set, so a selection change before that
        /// updates nothing.
        /// </summary>
        List<SurveyRatingModel> RatingsModel = new List<SurveyRatingModel>();
        #region Properties
        private string _title;
        public string Title
        {
            get => _title;
            set
            {
                _title = value;

                // A null or blank title only updates the backing field and leaves the previously
                // shown text in place.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    SurveyItemViewHolder.TitleTextView.SetHtmlString(value, new MvxCommand<string>((linkText) =>
                    {
                    }));
                }
            }
        }

        private string _negativeImageName;
        public string NegativeImageName
        {
            get => _negativeImageName;
            set
            {
                _negativeImageName = value;

                // Both icon setters resolve a drawable id from the icon name through the same
                // helper.
                int resourceId = IconImageNameHelper.GetResourceIdForSurveyFeedbackIcon(value);

                SurveyItemViewHolder.NegativeIcon.SetImageResource(resourceId);
            }
        }

        private string _positiveImageName;
        public string PositiveImageName
        {
            get => _positiveImageName;
            set
            {
                _positiveImageName = value;

                int resourceId = IconImageNameHelper.GetResourceIdForSurveyFeedbackIcon(value);

                SurveyItemViewHolder.PositiveIcon.SetImageResource(resourceId);
            }
        }

        private string _selectedRating;
        public string SelectedRating {
            get => _selectedRating;
            set {
                _selectedRating = value;
                // The passed value is not used for matching; the highlight is re-read from each
                // stored rating's Selected flag.
                UpdateRatingsSelection(value);
            }
        }

        private SurveyNumber[] _ratings;
        public SurveyNumber[] Ratings
        {
            get => _ratings;
            set
            {

                _ratings = value;

                LoadRatingView(value);
            }
        }
        #endregion
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The binding context must be set before CreateBindingSet so the bindings below have a
            // source.
            this.EnsureBindingContextIsSet(inflater);

            // The holder has to exist before set.Apply, because applying pushes the current
            // view-model values into setters that dereference it.
            this.SurveyItemViewHolder = new SurveyItemViewHolder(inflater, container, savedInstanceState);

            var set = this.CreateBindingSet<SurveyItemView, SurveyItemViewModel>();
            set.Bind(this).For(ob => ob.PositiveImageName).To(vm => vm.PositiveIcon);
            set.Bind(this).For(ob => ob.NegativeImageName).To(vm => vm.NegativeIcon);
            set.Bind(this).For(ob => ob.SelectedRating).To(vm => vm.SelectedRating);
            set.Bind(this).For(ob => ob.Title).To(vm => vm.Title);
            set.Bind(this).For(ob => ob.Ratings).To(vm => vm.Ratings);

            set.Apply();

            return this.SurveyItemViewHolder.MainView;
        }

        void LoadRatingView(SurveyNumber[] surveyNumbers)
        {
            ViewGroup container = this.SurveyItemViewHolder.RatingContainer;
            DisplayMetrics displaymetrics = new DisplayMetrics();
            Activity.WindowManager.DefaultDisplay.GetMetrics(displaymetrics);
            int widthDp = 22;
            int textSizeDp = 4;
            // Sizes scale with screen density; at density 2.0 each rating is a 44 px square with 4
            // px margins on every side.
            int width_px = DpToPx(widthDp);
            int text_px = DpToPx(textSizeDp);
            int margin_px = DpToPx(2);
            // Clearing old children keeps a reassigned Ratings array from appending duplicate
            // rows.
            container.RemoveAllViews();

            var ratingModels = new List<SurveyRatingModel>();

            foreach (var rating in surveyNumbers)
            {
                ViewGroup.MarginLayoutParams layout = new ViewGroup.MarginLayoutParams(width_px, width_px);
                layout.SetMargins(margin_px, margin_px, margin_px, margin_px);

                TextView ratingTextView = new TextView(Context);

                var title = $"{rating.Value}";

                ratingTextView.Text = title;
                ratingTextView.Gravity = GravityFlags.Center;
                // The text colour comes from a colour state list, so the Selected flag set below
                // can change how the number is drawn.
                ratingTextView.SetTextColor(Resources.GetColorStateList(Resource.Color.numbers_text_color));
                ratingTextView.SetBackgroundResource(Resource.Drawable.survey_rating_background);
                ratingTextView.SetTypeface(null, TypefaceStyle.Bold);
                ratingTextView.TextSize = text_px;
                ratingTextView.Clickable = true;
                ratingTextView.LayoutParameters = layout;
                ratingTextView.Selected = rating.Selected;

                // Each foreach iteration has its own rating variable, so every view sends its own
                // value. The cast throws if DataContext is not a SurveyItemViewModel.
                ratingTextView.Click += (object sender, EventArgs e) =>
                {
                    ((SurveyItemViewModel)this.DataContext).SelectRatingCommand.Execute(rating.Value);
                };

                ratingModels.Add(new SurveyRatingModel(ratingTextView, rating));

                container.AddView(ratingTextView);
            }

            // The new list is stored only after all views are added, so selection updates use the
            // current views.
            RatingsModel = ratingModels;
        }

        int DpToPx(int dp)
        {
            float density = Resources.DisplayMetrics.Density;
            // Math.Round defaults to round-half-to-even: 3 dp at density 1.5 gives 4.5, which
            // becomes 4, while 5 dp gives 7.5, which becomes 8.
            return Convert.ToInt32(Math.Round(dp * density));
        }

        void UpdateRatingsSelection(string value)
        {
            foreach (var rating in RatingsModel)
            {
                // Only views built by the last LoadRatingView call are updated.
                rating.TextView.Selected = rating.Rating.Selected;
            }
        }
    }
}
