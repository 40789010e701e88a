/*
 * Inflates the SmoothPay container layout into a given activity and keeps references to its
 * header, separator, submit button and scrollable content area, so the activity can fill and style
 * them.
 */
using Android.Widget;
using AndroidX.AppCompat.App;
using Android.Views;

namespace CustomerMobile.Droid.Views.Settings.SmoothPay
{
	public class SmoothPayViewHolder
	{
		public Button SubmitButton { get; private set; }
		public TextView HeaderTextView { get; private set; }
		public ViewGroup HeaderContainer { get; private set; }
		public View Separator { get; private set; }
		public ViewGroup ContainerLayout { get; private set; }
		public ScrollView ContainerScrollView { get; private set; }

		/// <summary>
		/// Replaces the activity's current content view; each property is then looked up in that
		/// new layout and stays null if the layout lacks its id.
		/// </summary>
		public SmoothPayViewHolder(AppCompatActivity activity)
		{
			activity.SetContentView(Resource.Layout.SmoothPayContainerView);
			ContainerLayout = activity.FindViewById<ViewGroup>(Resource.Id.ContainerLayout);
			HeaderTextView = activity.FindViewById<TextView>(Resource.Id.LoginLabel);
			SubmitButton = activity.FindViewById<Button>(Resource.Id.DoneButton);
			HeaderContainer = activity.FindViewById<ViewGroup>(Resource.Id.HeaderLayout);
			Separator = activity.FindViewById<View>(Resource.Id.Separator);
            ContainerScrollView = activity.FindViewById<ScrollView>(Resource.Id.ContainerScrollView);
		}
	}
}
