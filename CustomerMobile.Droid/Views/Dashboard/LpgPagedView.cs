/*
 * Dashboard page for an LPG account that inflates its own layout, styles its labels, and binds
 * them to LpgPagedViewModel. The Nickname and Category properties are binding targets whose
 * setters update the UI. Nickname switches between showing the nickname and showing the address,
 * and Category picks the icon. The appear hook from the base class runs a one-time bottle
 * animation, but only once the bottle view has a measured height.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using Android.Views.Animations;
using Android.Widget;
using CustomerMobile.Core.ViewModels.Dashboard.Lpg;
using CustomerMobile.Droid.Animations;
using CustomerMobile.Droid.Helpers;
using Android.Graphics;
using AndroidX.Core.Content.Res;
using static Android.Views.View;
using CustomerMobile.Droid.Views.Controls;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Core.Constants;

namespace CustomerMobile.Droid.Views.Dashboard
{
    [Register("LpgPagedView")]
    public class LpgPagedView : BasePagedView
    {
        /// <summary>
        /// Becomes true only after the animation has started, so an appearance before layout does
        /// not use up the single run.
        /// </summary>
        bool _hasViewDidAppearedOnce;
        ImageView _icpIconImageView;

        TextView _nicknameTextView;
        TextView _addressTextView;

        LpgBottleBackgroundView _lpgBottleBackgroundView;

        private string _category;

        /// <summary>
        /// Binding target whose setter shows the nickname when it has visible text and otherwise
        /// hides it and shows the address; for example, null or "  " leaves only the address
        /// visible.
        /// </summary>
        public string Nickname
        {
            get => _nicknameTextView.Text;
            set
            {
                _nicknameTextView.Text = value;
                var hasNickname = !string.IsNullOrWhiteSpace(Nickname);
                _nicknameTextView.Visibility = hasNickname ? ViewStates.Visible : ViewStates.Gone;
                _addressTextView.Visibility = hasNickname ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        /// <summary>
        /// Binding target whose setter redraws the category icon on every change, so it relies on
        /// OnCreateView having already found the icon view.
        /// </summary>
        public string Category
        {
            get => _category;
            set
            {
                _category = value;
                SetCategoryIcon();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // The result of the base call is replaced by this page's own layout, but the call is
            // still made because it applies the visibility bindings that drive ViewDidAppear.
            view = inflater.Inflate(Resource.Layout.view_lpg_paged, container, attachToRoot: false);

            _nicknameTextView = view.FindViewById<TextView>(Resource.Id.nickname);
            _addressTextView = view.FindViewById<TextView>(Resource.Id.address);

            _icpIconImageView = view.FindViewById<ImageView>(Resource.Id.category_icon);

            var productNameLabel = view.FindViewById<TextView>(Resource.Id.product_name);
            var orderRefillButton = view.FindViewById<Button>(Resource.Id.order_refill_button);
            var separatorView = view.FindViewById<View>(Resource.Id.separator_view);

            var lastOrderLabel = view.FindViewById<TextView>(Resource.Id.last_order_title);
            var lastOrderDate = view.FindViewById<TextView>(Resource.Id.last_order_date);

            var bottlesOrderedLabel = view.FindViewById<TextView>(Resource.Id.bottles_ordered_title);
            var bottlesOrderedAmount = view.FindViewById<TextView>(Resource.Id.bottles_ordered_amount);

            _lpgBottleBackgroundView = view.FindViewById<LpgBottleBackgroundView>(Resource.Id.case_icon);

            // The font is loaded from the hosting Activity's assets, so this needs the fragment to
            // be attached.
            var lightFont = Typeface.CreateFromAsset(Activity.Assets, FontHelper.LightFontFile);

            productNameLabel.Typeface = lightFont;
            lastOrderLabel.Typeface = lightFont;
            lastOrderDate.Typeface = lightFont;
            bottlesOrderedLabel.Typeface = lightFont;
            bottlesOrderedAmount.Typeface = lightFont;
            orderRefillButton.Typeface = lightFont;
            _nicknameTextView.Typeface = lightFont;
            _addressTextView.Typeface = lightFont;

            productNameLabel.SetTextColor(ColorConstants.DefaultText.GetColor());
            _addressTextView.SetTextColor(ColorConstants.DefaultText.GetColor());
            _nicknameTextView.SetTextColor(ColorConstants.DefaultText.GetColor());
            separatorView.SetBackgroundColor(ColorConstants.SemiTransparentSeparator.GetColor());
            lastOrderLabel.SetTextColor(ColorConstants.DefaultText.GetColor());
            lastOrderDate.SetTextColor(ColorConstants.DefaultText.GetColor());
            bottlesOrderedLabel.SetTextColor(ColorConstants.DefaultText.GetColor());
            bottlesOrderedAmount.SetTextColor(ColorConstants.DefaultText.GetColor());

            // The bindings are applied after every view lookup, so the Nickname and Category
            // setters already have their views when the initial values arrive.
            var set = this.CreateBindingSet<LpgPagedView, LpgPagedViewModel>();

            set.Bind(productNameLabel).To(vm => vm.ProductName);
            set.Bind(_addressTextView).To(vm => vm.Address);  
            set.Bind(this).For(v => v.Category).To(vm => vm.Category);
            set.Bind(this).For(v => v.Nickname).To(vm => vm.Nickname);

            set.Bind(orderRefillButton).For(v => v.Text).To (vm => vm.OrderRefillButtonTitle);
            // With no For, a Button binds its click to the command, while the line above binds its
            // text.
            set.Bind(orderRefillButton).To (vm => vm.TopUpButtonCommand);

            set.Bind (lastOrderLabel).To (vm => vm.LastOrderTitleText);
            set.Bind (lastOrderDate).To (vm => vm.LastOrderDate);

            set.Bind (bottlesOrderedLabel).To (vm => vm.BottlesOrderedTitleText);
            set.Bind (bottlesOrderedAmount).To (vm => vm.BottlesOrderedAmount);

            set.Apply();

            return view;
        }

        public override void ViewDidAppear()
        {
            // If the bottle view has not been laid out yet, its height is 0 and the animation is
            // skipped without setting the flag, so a later DidBecomeVisible true retries it; once
            // it has run, later appearances do nothing.
            if (!_hasViewDidAppearedOnce && _lpgBottleBackgroundView.Height != 0)
            {
                AnimateLpg();
            }
        }

        /// <summary>
        /// only animate on appearance the first time
        /// </summary>
        void AnimateLpg()
        {
            // The animation takes the height that was measured at this moment, which is why
            // ViewDidAppear requires a nonzero height; it runs for 1500 ms.
            var verticalAnimation = new VerticalAnimation(_lpgBottleBackgroundView, _lpgBottleBackgroundView.Height) {Duration = 1500};
            _lpgBottleBackgroundView.StartAnimation(verticalAnimation);
            _hasViewDidAppearedOnce = true;
        }

        protected void SetCategoryIcon()
        {
            // Matching is exact and case-sensitive, so "house", null or any unlisted value falls
            // through to the generic icon, the same icon "Generic" gets.
            switch (Category)
            {
                case "House":
                    _icpIconImageView.SetImageResource(Resource.Drawable.ic_homelpg);
                    break;

                case "Pump":
                    _icpIconImageView.SetImageResource(Resource.Drawable.ic_pumplpg);
                    break;

                case "Shed":
                    _icpIconImageView.SetImageResource(Resource.Drawable.ic_shedlpg);
                    break;

                case "Commercial":
                    _icpIconImageView.SetImageResource(Resource.Drawable.ic_commerciallpg);
                    break;

                case "Generic":
                    _icpIconImageView.SetImageResource(Resource.Drawable.ic_generic_lpg);
                    break;

                default:
                    _icpIconImageView.SetImageResource(Resource.Drawable.ic_generic_lpg);
                    break;
            }
        }
    }
}
