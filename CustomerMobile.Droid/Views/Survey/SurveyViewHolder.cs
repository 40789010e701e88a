/*
 * Holds the views of the survey screen and of each survey item, found once after inflating so
 * callers reach them through properties. SurveyViewHolder and SurveyItemViewHolder inflate without
 * attaching to the container, leaving the caller to add MainView. SurveyRatingModel pairs a rating
 * TextView with the SurveyNumber it stands for.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Models.WebResponses.Survey;

namespace CustomerMobile.Droid.Views.Survey
{
    public class SurveyViewHolder
    {
        public View MainView; //important! This is your root view (in axml)

        public Button SubmitButton { get; private set; }
        public TextView NoThankYouTextView { get; private set; }
        public TextView MaybeLaterTextView { get; private set; }
        public ViewGroup SurveyItemsContainer { get; private set; }

        public SurveyViewHolder(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            MainView = inflater.Inflate(Resource.Layout.fragment_survey, container, false);

            SubmitButton = MainView.FindViewById<Button>(Resource.Id.submit_button);
            NoThankYouTextView = MainView.FindViewById<TextView>(Resource.Id.no_thank_you_text_view);
            // Set clickable so the text view reacts to taps.
            NoThankYouTextView.Clickable = true;
            MaybeLaterTextView = MainView.FindViewById<TextView>(Resource.Id.maybe_later_text_view);
            MaybeLaterTextView.Clickable = true;
            SurveyItemsContainer = MainView.FindViewById<ViewGroup>(Resource.Id.survey_items_container);
        }
    }

    public class SurveyItemViewHolder
    {
        public View MainView; //important! This is your root view (in axml)

        public TextView TitleTextView { get; private set; }
        public ViewGroup RatingContainer { get; private set; }
        public ImageView NegativeIcon { get; private set; }
        public ImageView PositiveIcon { get; private set; }

        public SurveyItemViewHolder(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // One holder is built per item view; the title, rating container and the negative and
            // positive icons are looked up within that item's own view.
            MainView = inflater.Inflate(Resource.Layout.view_survey_item, container, false);
            TitleTextView = MainView.FindViewById<TextView>(Resource.Id.title_text_view);
            RatingContainer = MainView.FindViewById<ViewGroup>(Resource.Id.rating_container);
            NegativeIcon = MainView.FindViewById<ImageView>(Resource.Id.negative_icon_image_view);
            PositiveIcon = MainView.FindViewById<ImageView>(Resource.Id.positive_icon_image_view);
        }
    }

    public class SurveyRatingModel
    {
        public TextView TextView { get; private set; }
        public SurveyNumber Rating { get; private set; }
        /// <summary>
        /// The parameters share the property names, so this. is needed to assign the properties
        /// rather than the parameters themselves.
        /// </summary>
        public SurveyRatingModel(TextView TextView, SurveyNumber Rating)
        {
            this.TextView = TextView;
            this.Rating = Rating;
        }
    }
}
