/*
 * Styles one add-on card and binds its title, description, price, single-card flag and click
 * command to a MobilePlanAddonsItemViewModel. Text views get the regular font and header color
 * once in the constructor. Binding is deferred until a data context exists.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    public class MobilePlanAddonsItemViewHolder : MvxRecyclerViewHolder
    {
        bool _isSingleCard;

        public bool IsSingleCard
        {
            get { return _isSingleCard; }
            set
            {
                _isSingleCard = value;
                // Only true changes the arrow. Invisible hides it but keeps its layout space. A
                // false value leaves the arrow in whatever state it was already in.
                if (_isSingleCard)
                {
                    _arrowTextView.Visibility = ViewStates.Invisible;
                }
            }
        }

        /// <summary>
        /// Assigned in the constructor before DelayBind, so it is set before the bound IsSingleCard
        /// setter can run.
        /// </summary>
        TextView _arrowTextView;
        public MobilePlanAddonsItemViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            var lightTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            var regularTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);

            var textColor = CoreColorConverter.GetColor(Core.Constants.ColorConstants.ManagePlanHeaderText);
            // The whole card layout is the click target, so a tap anywhere on it runs the view
            // model's command.
            var addonItemCardLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.addon_item_card_linear_layout);
            
            var titleTextView = view.FindViewById<TextView>(Resource.Id.manage_plan_addons_mobile_title);
            titleTextView.Typeface = regularTypeface;
            titleTextView.SetTextColor(textColor);
            
            var subTitleTextView = view.FindViewById<TextView>(Resource.Id.manage_plan_addons_mobile_sub_title);
            subTitleTextView.Typeface = regularTypeface;
            subTitleTextView.SetTextColor(textColor);
            
            var priceTextView = view.FindViewById<TextView>(Resource.Id.manage_plan_addons_mobile_price);
            priceTextView.Typeface = regularTypeface;
            priceTextView.SetTextColor(textColor);
            

            _arrowTextView = view.FindViewById<TextView>(Resource.Id.arrow_icon_text);
            _arrowTextView.Typeface = regularTypeface;
            _arrowTextView.SetTextColor(textColor);

            // Bindings wait until the holder has a DataContext, so every view is filled from the
            // same view model at once.
            this.DelayBind(() =>{
                var bindingSet = this.CreateBindingSet<MobilePlanAddonsItemViewHolder, MobilePlanAddonsItemViewModel>();

                bindingSet.Bind(titleTextView).To(vm => vm.AddonTitle);

                bindingSet.Bind(subTitleTextView).To(vm => vm.AddonDescription);

                bindingSet.Bind(priceTextView).To(vm => vm.AddonValueText);

                bindingSet.Bind(this).For(v => v.IsSingleCard).To(vm => vm.IsSingleCard);

                // Click is bound by event name to the command, not through a property expression.
                bindingSet.Bind(addonItemCardLinearLayout).For("Click").To(vm => vm.AddOnCardClickedCommand);

                bindingSet.Apply();
            });
        }
    }
}
