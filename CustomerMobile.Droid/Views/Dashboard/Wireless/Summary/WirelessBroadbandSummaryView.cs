/*
 * Shows a wireless broadband summary as a generic recycler list in a portrait modal activity, and
 * supplies three row view holders: an active top-up with an animated progress bar, a used top-up,
 * and a single-message row. Each holder looks up its views and applies the light font and
 * semi-transparent text colour in its constructor. It then defers its bindings with DelayBind
 * until a data context is assigned. In the active-top-up holder, two bound properties work
 * together: the percentage is only stored, and assigning IsVisible starts the bar animation using
 * that stored percentage.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Core.ViewModels.Dashboard.Wireless.Summary;
using CustomerMobile.Droid.Animations;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Graphics;
using CustomerMobile.Core.Constants;

namespace CustomerMobile.Droid.Views.Dashboard.Wireless.Summary
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    public class WirelessBroadbandSummaryView : BaseModalActionBarActivity
    {
        /// <summary>
        /// The setup helpers run after base.OnCreate. The list, action bar and back button are all
        /// built by the base class.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetUpGenericRecyclerView();
            SetUpActionBar();
            SetUpBackButton(false, false);

        }
    }


    /// <summary>
    /// Row for an active top-up. Its DataUsedPercentage and IsVisible bindings drive the progress
    /// bar rather than a text view.
    /// </summary>
    public class WirelessBroadbandActiveTopUpViewHolder : MvxRecyclerViewHolder
    {
        TextView mainTitleTextView;
        TextView topUpUsedTextView;
        TextView expiresTextView;
        View separatorView;
        ProgressBar progressBar;

        /// <summary>
        /// Holds the bound fraction without touching the UI. A new value alone never restarts the
        /// animation; it is read only when IsVisible is next assigned.
        /// </summary>
        float _topUpDataPercentageAvailable;
        public float TopUpDataPercentageAvailable
        {
            get
            {
                return _topUpDataPercentageAvailable;

            }
            set
            {
                _topUpDataPercentageAvailable = value;
            }

        }


        bool _isVisible;
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {

                _isVisible = value;

                // Runs on every assignment, true or false, so each push of IsVisible replays the
                // bar from zero.
                AnimateTopUpDataUsedProgressView();
            }
        }

        private void AnimateTopUpDataUsedProgressView()
        {

            long animDuration = 1000L;
            // The end value is the stored fraction times 100, so a DataUsedPercentage of 0.42
            // passes 0 and 42 to the animation, which runs for 1000 ms. progressBar is found in
            // the constructor before any binding can set IsVisible.
            ProgressBarAnimation anim = new ProgressBarAnimation(progressBar, 0, this.TopUpDataPercentageAvailable * 100);
            anim.Duration = animDuration;
            progressBar.StartAnimation(anim);

        }


        /// <summary>
        /// The activity is used only for its Assets, to load the font. Each holder creates its own
        /// light Typeface.
        /// </summary>
        public WirelessBroadbandActiveTopUpViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            mainTitleTextView = view.FindViewById<TextView>(Resource.Id.textView_MainTitle);
            topUpUsedTextView = view.FindViewById<TextView>(Resource.Id.textView_DataUsed);
            expiresTextView = view.FindViewById<TextView>(Resource.Id.textView_Expires);

            separatorView = view.FindViewById<View>(Resource.Id.view_Separator);
            progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);

            var lightTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            var color = CoreColorConverter.GetColor(ColorConstants.FormSemiTransparentText);

            separatorView.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));

            mainTitleTextView.Typeface = lightTypeface;
            mainTitleTextView.SetTextColor(color);

            topUpUsedTextView.Typeface = lightTypeface;
            topUpUsedTextView.SetTextColor(color);

            expiresTextView.Typeface = lightTypeface;
            expiresTextView.SetTextColor(color);


            // Bindings are deferred with DelayBind because the row's item view model arrives after
            // construction. The set is typed to the active top-up item view model.
            this.DelayBind(() =>
            {

                var set = this.CreateBindingSet<WirelessBroadbandActiveTopUpViewHolder, WirelessBroadbandActiveTopUpItemViewModel>();

                set.Bind(mainTitleTextView).To(vm => vm.TopUpName);
                set.Bind(topUpUsedTextView).To(vm => vm.DataUsed);
                set.Bind(expiresTextView).To(vm => vm.ExpiryDate);

                // The percentage is listed before IsVisible so that, as initial values are
                // applied, the animation reads the row's real percentage rather than the default
                // zero.
                set.Bind(this).For(v => v.TopUpDataPercentageAvailable).To(vm => vm.DataUsedPercentage);
                set.Bind(this).For(v => v.IsVisible).To(vm => vm.IsVisible);

                set.Apply();
            });

        }


    }


    /// <summary>
    /// Row for a used top-up that shows date, name and charge text, with no animation.
    /// </summary>
    public class WirelessBroadbandUsedTopUpViewHolder : MvxRecyclerViewHolder
    {
        TextView dateTextView;
        TextView mainTextTextView;
        TextView amountTextView;
        View separatorView;

        public WirelessBroadbandUsedTopUpViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            dateTextView = view.FindViewById<TextView>(Resource.Id.textView_Date);
            mainTextTextView = view.FindViewById<TextView>(Resource.Id.textView_MainText);
            amountTextView = view.FindViewById<TextView>(Resource.Id.textView_Amount);
            separatorView = view.FindViewById<View>(Resource.Id.view_Separator);

            var lightTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            var color = CoreColorConverter.GetColor(ColorConstants.FormSemiTransparentText);

            separatorView.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));

            dateTextView.Typeface = lightTypeface;
            dateTextView.SetTextColor(color);

            mainTextTextView.Typeface = lightTypeface;
            mainTextTextView.SetTextColor(color);

            amountTextView.Typeface = lightTypeface;
            amountTextView.SetTextColor(color);

            this.DelayBind(() =>
            {

                var set = this.CreateBindingSet<WirelessBroadbandUsedTopUpViewHolder, WirelessBroadbandUsedTopUpItemViewModel>();

                // The date column shows the item's ExpiryDate value.
                set.Bind(dateTextView).To(vm => vm.ExpiryDate);
                set.Bind(mainTextTextView).To(vm => vm.TopUpName);
                set.Bind(amountTextView).To(vm => vm.TopUpChargeValue);

                set.Apply();


            });

        }

    }

    /// <summary>
    /// Row with a single text view bound to the empty view model's EmptyTitle.
    /// </summary>
    public class WirelessBroadbandEmptyTopUpViewHolder : MvxRecyclerViewHolder
    {
        TextView noTopUpTextView;

        public WirelessBroadbandEmptyTopUpViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {

            noTopUpTextView = view.FindViewById<TextView>(Resource.Id.textView_NoTopUp);

            var lightTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            var color = CoreColorConverter.GetColor(ColorConstants.FormSemiTransparentText);

            noTopUpTextView.Typeface = lightTypeface;
            noTopUpTextView.SetTextColor(color);

            // As in the other holders, the binding waits until the data context is assigned.
            this.DelayBind(() =>
            {

                var set = this.CreateBindingSet<WirelessBroadbandEmptyTopUpViewHolder, WirelessBroadbandEmptyTopUpViewModel>();

                set.Bind(noTopUpTextView).To(vm => vm.EmptyTitle);

                set.Apply();


            });

        }

    }
}
