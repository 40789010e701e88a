/*
 * An MvvmCross fragment that shows one bill breakdown row with an icon, a title and an amount.
 * OnCreateView inflates the layout, caches the child views, applies the light font and card
 * colors, then binds IconName, Title and Amount from BillBreakdownProductViewModel. The icon goes
 * through the ImageName property, whose setter maps the name to a drawable and puts it on the
 * cached ImageView.
 */
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using CustomerMobile.Core.ViewModels.Dashboard.CardViewModels;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Controls;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using Newtonsoft.Json.Linq;
using MvvmCross.Commands;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Core.Constants;

namespace CustomerMobile.Droid.Views.Dashboard.CardViews
{
    [Register(nameof(BillBreakdownProductView))]
    public class BillBreakdownProductView : MvxFragment, ITrackingFragment
    {
        ImageView _productIcon;
        TextView _productName;
        TextView _productAmount;
        View _separator;
        string _imageName;

        public string ImageName
        {
            get => _imageName;
            // The binding calls this setter with IconName. It needs _productIcon to be set
            // already, which holds because OnCreateView applies the bindings after the view
            // lookups.
            set
            {
                _imageName = value;
                var resourceId = IconImageNameHelper.GetResourceIdForProductIcon(ImageName);

                // A resource id of zero or less means no matching drawable, so no image is set and
                // the ImageView keeps what it showed before.
                if (resourceId > 0)
                {
                    _productIcon.SetImageResource(resourceId);
                }
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // attachToRoot is false because the fragment returns the view and the fragment manager
            // attaches it to the container.
            var view = inflater.Inflate(Resource.Layout.BillBreakdownProductView, container, false);

            _productIcon = view.FindViewById<ImageView>(Resource.Id.productIcon);
            _productName = view.FindViewById<TextView>(Resource.Id.productName);
            _productAmount = view.FindViewById<TextView>(Resource.Id.productAmount);
            _separator = view.FindViewById<View>(Resource.Id.topSeparator);

            // One typeface is loaded from assets and shared by both text views.
            var FONT = Typeface.CreateFromAsset(Activity.Assets, FontHelper.LightFontFile);
            _productName.Typeface = FONT;
            _productAmount.Typeface = FONT;

            _separator.SetBackgroundColor(ColorConstants.BalancesSummaryItemSeparator.GetColor());
            _productName.SetTextColor(ColorConstants.BalanceSummaryCardText.GetColor());
            _productAmount.SetTextColor(ColorConstants.BalanceSummaryCardText.GetColor());

            // The bindings are applied last so that the first pushed values find every cached view
            // and color already set up.
            var set = this.CreateBindingSet<BillBreakdownProductView, BillBreakdownProductViewModel>();
            set.Bind(this).For(v => v.ImageName).To(vm => vm.IconName);
            set.Bind(_productName).To(vm => vm.Title);
            set.Bind(_productAmount).To(vm => vm.Amount);
            set.Apply();

            return view;
        }
    }
}
