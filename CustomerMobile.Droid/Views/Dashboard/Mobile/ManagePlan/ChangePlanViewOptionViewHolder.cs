/*
 * Styles and binds one expandable row in a RecyclerView list of plan options. The constructor
 * looks up the row's child views, applies fonts and colors once, and defers all bindings until the
 * holder receives a data context. The view model's IsCellClosed value flows through the bound
 * property into UpdateCell, which swaps the dropdown arrow and animates the details section.
 * Tapping the card runs the view model's expand command with the row's own data context as its
 * parameter.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Converters;
using CoreColorConstants = CustomerMobile.Core.Constants.ColorConstants;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    class ChangePlanViewOptionViewHolder : MvxRecyclerViewHolder
    {
        #region fields
        private bool _isCellClosed;
        private LinearLayout _itemCard;
        private ImageView _dropdownIcon;
        private View _separator;
        private LinearLayout _collapsedView;
        #endregion

        #region properties
        /// <summary>
        /// The setter calls UpdateCell on every assignment, even when the value is unchanged, so
        /// assigning the same value runs CollapseCell or ExpandCell again.
        /// </summary>
        public bool IsCellClosed
        {
            get { return _isCellClosed; }
            set
            {
                _isCellClosed = value;
                UpdateCell();
            }
        }
        #endregion

        #region constructor
        /// <summary>
        /// The activity is used only for its Assets, from which the two typefaces are loaded.
        /// </summary>
        public ChangePlanViewOptionViewHolder(Activity activity, View view, IMvxAndroidBindingContext context)
            : base(view, context)
        {
            //get the fonts
            var lightFont = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            var regularFont = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);

            //get the colors
            var headerText = CoreColorConverter.GetColor(CoreColorConstants.ManagePlanHeaderText);
            var subheaderText = CoreColorConverter.GetColor(CoreColorConstants.FormSectionHeaderSubText);

            //find the controls
            _itemCard = view.FindViewById<LinearLayout>(Resource.Id.itemCard);
            var planTitle = view.FindViewById<TextView>(Resource.Id.planTitle);
            var planSubTitle = view.FindViewById<TextView>(Resource.Id.planSubTitle);
            var planPrice = view.FindViewById<TextView>(Resource.Id.planPrice);
            _dropdownIcon = view.FindViewById<ImageView>(Resource.Id.dropdownIcon);
            _separator = view.FindViewById<View>(Resource.Id.separator);
            _collapsedView = view.FindViewById<LinearLayout>(Resource.Id.collapsedView);
            var planData = view.FindViewById<TextView>(Resource.Id.planData);
            var planCalls = view.FindViewById<TextView>(Resource.Id.planCalls);
            var planTexts = view.FindViewById<TextView>(Resource.Id.planTexts);
            var description = view.FindViewById<TextView>(Resource.Id.description);
            var changePlanButton = view.FindViewById<Button>(Resource.Id.changePlanButton);

            //set the fonts and colors
            planTitle.Typeface = lightFont;
            planTitle.SetTextColor(headerText);
            planSubTitle.Typeface = lightFont;
            planSubTitle.SetTextColor(headerText);
            planPrice.Typeface = regularFont;
            planPrice.SetTextColor(headerText);
            // The separator's color is set here once, and nothing later changes it.
            _separator.SetBackgroundColor(CoreColorConverter.GetColor(CoreColorConstants.FormSeparator));
            planData.Typeface = regularFont;
            planData.SetTextColor(subheaderText);
            planCalls.Typeface = regularFont;
            planCalls.SetTextColor(subheaderText);
            planTexts.Typeface = regularFont;
            planTexts.SetTextColor(subheaderText);
            description.Typeface = regularFont;
            description.SetTextColor(headerText);
            changePlanButton.Typeface = regularFont;
            changePlanButton.SetBackgroundColor(CoreColorConverter.GetColor(CoreColorConstants.FormButton));
            changePlanButton.SetTextColor(CoreColorConverter.GetColor(CoreColorConstants.DefaultText));

            //bindings
            this.DelayBind(() =>
            {
                // DelayBind runs this block when a data context is first assigned, so the typed
                // binding set has a view model to attach to.
                var set = this.CreateBindingSet<ChangePlanViewOptionViewHolder, ChangePlanViewOptionViewModel>();
                set.Bind(planTitle).To(vm => vm.PlanName);
                set.Bind(planSubTitle).To(vm => vm.SubTitle);
                set.Bind(planPrice).To(vm => vm.PlanPrice);
                set.Bind(planData).To(vm => vm.PlanData);
                set.Bind(planCalls).To(vm => vm.PlanCalls);
                set.Bind(planTexts).To(vm => vm.PlanText);
                set.Bind(description).To(vm => vm.PlanDescription);
                // The button is bound twice: its default target takes the purchase command, and
                // the Text target takes the button title.
                set.Bind(changePlanButton).To(vm => vm.PurchaseButtonCommand);
                set.Bind(changePlanButton).For(v => v.Text).To(vm => vm.PurchaseButtonTitle);
                // The card's Click event is named by string because it is an event, not a
                // property, and DataContext is read when this block runs, after the context
                // exists.
                set.Bind(_itemCard).For("Click").To(vm => vm.ExpandCellButtonCommand).CommandParameter(DataContext);
                // The binding sets IsCellClosed, whose setter drives the collapse or expand
                // animation.
                set.Bind(this).For(v => v.IsCellClosed).To(vm => vm.IsCellClosed);
                set.Apply();
            });
        }
        #endregion

        #region private methods
        /// <summary>
        /// A closed cell collapses and an open cell expands.
        /// </summary>
        void UpdateCell()
        {
            if (IsCellClosed)
                CollapseCell();
            else
                ExpandCell();
        }

        void CollapseCell()
        {
            // The Down arrow marks a collapsed row.
            _dropdownIcon.SetImageResource(Resource.Drawable.Down);
            LayoutAnimations.CollapseView(_collapsedView);

        }

        void ExpandCell()
        {
            // The Up arrow marks an expanded row.
            _dropdownIcon.SetImageResource(Resource.Drawable.Up);
            LayoutAnimations.ExpandView(_collapsedView);
        }
        #endregion
    }
}
