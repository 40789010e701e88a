/*
 * Sets up one row of an account-switcher list: the constructor looks up the row's views once and
 * applies fonts and colours from shared helpers. It then defers MvvmCross bindings until a view
 * model is attached. Binding Category through the property setter swaps the row's icon whenever
 * the category changes, and IsSelected shows or hides the tick.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Dashboard
{
    public class AccountSwitcherItemViewHolder : MvxRecyclerViewHolder
    {
        private ImageView _tickImageView;
        private ImageView _categoryIcon;
        private string _category;

        /// <summary>
        /// The activity is used only to reach its Assets for loading fonts. The view IDs must exist
        /// in itemView's layout, or FindViewById returns null and the later calls throw.
        /// </summary>
        public AccountSwitcherItemViewHolder(Activity activity, View itemView,IMvxAndroidBindingContext context) : base(itemView,context)
        {
            _categoryIcon = itemView.FindViewById<ImageView>(Resource.Id.AccountSwitcherIcon);
            var accountNameTextView = itemView.FindViewById<TextView>(Resource.Id.AccountSwitcherTitle);
            var accountNumberTextView = itemView.FindViewById<TextView>(Resource.Id.AccountSwitcherSubTitle);
            _tickImageView = itemView.FindViewById<ImageView>(Resource.Id.AccountSwitcherTick);
            var formSeparator = itemView.FindViewById<View>(Resource.Id.FormSeparator);

            Typeface fontRegular = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
            accountNameTextView.Typeface = fontRegular;

            Typeface fontLight = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            accountNumberTextView.Typeface = fontLight;

            accountNameTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.AccountSwitcherTitle));
            accountNumberTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.AccountSwitcherSubtitle));

            formSeparator.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));

            // DelayBind postpones building the bindings until the data context is set, so they
            // attach to this row's AccountSwitcherItemViewModel rather than running during
            // construction.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<AccountSwitcherItemViewHolder, AccountSwitcherItemViewModel>();
                set.Bind(accountNameTextView).To(vm => vm.Title);
                set.Bind(accountNumberTextView).To(vm => vm.SubTitle);
                // Binding to this routes each new value through the Category setter, which is what
                // updates the icon.
                set.Bind(this).For(v => v.Category).To(vm => vm.Category);
                set.Bind(_tickImageView).For(v => v.Visibility).To(vm => vm.IsSelected).WithConversion("VisibleOrGoneBoolean", null);
                set.Apply();
            });
        }

        public string Category
        {
            get => _category;
            set
            {
                _category = value;
                // The setter reads back the value just stored. It relies on _categoryIcon having
                // been found in the constructor, which runs before any binding.
                _categoryIcon.SetImageResource(IconImageNameHelper.GetResourceIdForCategoryIcon(Category));
            }
        }
    }
}
