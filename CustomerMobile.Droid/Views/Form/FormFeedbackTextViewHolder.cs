/*
 * Shows a feedback row with two description blocks, a question, an input heading and a five-star
 * rating, all bound to a FormFeedbackTextViewModel. The constructor finds the views and applies
 * light and regular fonts and the shared form colours, then defers binding until the data context
 * exists. A tap on each star goes to the view model through its matching StarNClicked member. The
 * view model's Rating flows back into SelectedStarIndex, whose setter repaints the stars.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using Google.Android.Material.TextField;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Form
{
	public class FormFeedbackTextViewHolder : MvxRecyclerViewHolder
	{
		/// <summary>
		/// The five star images are kept as fields because the SelectedStarIndex setter redraws
		/// them each time the bound rating changes.
		/// </summary>
		private ImageView star1;
		private ImageView star2;
		private ImageView star3;
		private ImageView star4;
		private ImageView star5;

		/// <summary>
		/// Backing value for SelectedStarIndex; it stores whatever the binding supplies, even a
		/// number outside 0 to 5.
		/// </summary>
		private int _selectedStarIndex;

		public int SelectedStarIndex
		{
			get
			{
				return _selectedStarIndex;
			}
			set
			{
				// The value is stored before drawing, so the getter returns it even when the
				// switch below leaves the images untouched.
				_selectedStarIndex = value;

				// Each case from 1 to 5 gives stars 1 through N the pressed image and resets the
				// rest to the plain image; for example, a rating of 3 shows stars 1, 2 and 3
				// pressed and stars 4 and 5 plain.
				switch (_selectedStarIndex)
				{
					case (1):
						star1.SetImageResource(Resource.Drawable.icon_star_pressed);
						star2.SetImageResource(Resource.Drawable.icon_star);
						star3.SetImageResource(Resource.Drawable.icon_star);
						star4.SetImageResource(Resource.Drawable.icon_star);
						star5.SetImageResource(Resource.Drawable.icon_star);
						break;
					case (2):
						star1.SetImageResource(Resource.Drawable.icon_star_pressed);
						star2.SetImageResource(Resource.Drawable.icon_star_pressed);
						star3.SetImageResource(Resource.Drawable.icon_star);
						star4.SetImageResource(Resource.Drawable.icon_star);
						star5.SetImageResource(Resource.Drawable.icon_star);
						break;
					case (3):
						star1.SetImageResource(Resource.Drawable.icon_star_pressed);
						star2.SetImageResource(Resource.Drawable.icon_star_pressed);
						star3.SetImageResource(Resource.Drawable.icon_star_pressed);
						star4.SetImageResource(Resource.Drawable.icon_star);
						star5.SetImageResource(Resource.Drawable.icon_star);
						break;
					case (4):
						star1.SetImageResource(Resource.Drawable.icon_star_pressed);
						star2.SetImageResource(Resource.Drawable.icon_star_pressed);
						star3.SetImageResource(Resource.Drawable.icon_star_pressed);
						star4.SetImageResource(Resource.Drawable.icon_star_pressed);
						star5.SetImageResource(Resource.Drawable.icon_star);
						break;
					case (5):
						star1.SetImageResource(Resource.Drawable.icon_star_pressed);
						star2.SetImageResource(Resource.Drawable.icon_star_pressed);
						star3.SetImageResource(Resource.Drawable.icon_star_pressed);
						star4.SetImageResource(Resource.Drawable.icon_star_pressed);
						star5.SetImageResource(Resource.Drawable.icon_star_pressed);
						break;
					// Zero resets every star to the plain image, showing no rating.
					case (0):
						star1.SetImageResource(Resource.Drawable.icon_star);
						star2.SetImageResource(Resource.Drawable.icon_star);
						star3.SetImageResource(Resource.Drawable.icon_star);
						star4.SetImageResource(Resource.Drawable.icon_star);
						star5.SetImageResource(Resource.Drawable.icon_star);
						break;
					// Any other value, such as -1 or 6, changes no image, so the stars keep
					// whatever they last showed.
					default:
						break;
				}
			}
		}

		public FormFeedbackTextViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
		{
			TextView textblock1TextView = view.FindViewById<TextView>(Resource.Id.feedback_text1);
			TextView textblock2TextView = view.FindViewById<TextView>(Resource.Id.feedback_text2);
			TextView textblockQuestionTextView = view.FindViewById<TextView>(Resource.Id.feedback_textquestion);
			TextView inputHeaderTextView = view.FindViewById<TextView>(Resource.Id.feedback_input_header);
			View separator1 = view.FindViewById<View>(Resource.Id.form_separator1);
			View separator2 = view.FindViewById<View>(Resource.Id.form_separator2);
			View separator3 = view.FindViewById<View>(Resource.Id.form_separator3);
			// The star fields are assigned here, before the deferred binding runs, because the
			// first Rating update calls the setter that uses them.
			star1 = view.FindViewById<ImageView>(Resource.Id.star1);
			star2 = view.FindViewById<ImageView>(Resource.Id.star2);
			star3 = view.FindViewById<ImageView>(Resource.Id.star3);
			star4 = view.FindViewById<ImageView>(Resource.Id.star4);
			star5 = view.FindViewById<ImageView>(Resource.Id.star5);

			// Two typefaces are loaded from the app's assets each time a holder is built: the
			// light one for the two description blocks and the regular one for the question and
			// the input heading.
			Typeface lightTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
			textblock1TextView.Typeface = lightTypeface;
			textblock2TextView.Typeface = lightTypeface;
			Typeface regularTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
			textblockQuestionTextView.Typeface = regularTypeface;
			inputHeaderTextView.Typeface = regularTypeface;
			textblock1TextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormSemiTransparentText));
			textblock2TextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormSemiTransparentText));
			textblockQuestionTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormSemiTransparentText));
			inputHeaderTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormSemiTransparentText));

			separator1.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));
			separator2.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));
			separator3.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));

			this.DelayBind(() =>
			{
				var set = this.CreateBindingSet<FormFeedbackTextViewHolder, FormFeedbackTextViewModel>();

				set.Bind(textblock1TextView).To(vm => vm.DescriptionText1);
				set.Bind(textblockQuestionTextView).To(vm => vm.DescriptionTextQuestion);
				set.Bind(textblock2TextView).To(vm => vm.DescriptionText2);
				set.Bind(inputHeaderTextView).To(vm => vm.InputHeadingText);

				// The click on each star image is bound to the matching view-model member, so tap
				// handling lives in the view model and this holder only draws the result through
				// SelectedStarIndex.
				set.Bind(star5).For("Click").To(vm => vm.Star5Clicked);
				set.Bind(star4).For("Click").To(vm => vm.Star4Clicked);
				set.Bind(star3).For("Click").To(vm => vm.Star3Clicked);
				set.Bind(star2).For("Click").To(vm => vm.Star2Clicked);
				set.Bind(star1).For("Click").To(vm => vm.Star1Clicked);

				// Binding Rating to SelectedStarIndex is how the star images change after a tap,
				// and it also sets their first state when the row is bound.
				set.Bind(this).For(v => v.SelectedStarIndex).To(vm => vm.Rating);

				set.Apply();
			});
		}
	}
}
