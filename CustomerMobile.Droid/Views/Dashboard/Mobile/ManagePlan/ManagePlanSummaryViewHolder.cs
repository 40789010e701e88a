/*
 * Styles and binds one row of a plan-summary list. Header, detail and button views are looked up
 * and given fonts and colours once, then bound to a ManagePlanSummaryViewModel after the data
 * context arrives. The bound IsCellClosed property is the only path that opens or closes the
 * detail section: each assignment swaps the arrow icon, toggles two dividers and animates the
 * expandable container.
 */
using Android.App;
using Android.OS;
using CustomerMobile.Core;
using CustomerMobile.Core.Constants;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Binding.BindingContext;
using Android.Widget;
using Android.Graphics;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Converters;
using Android.Views;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanSummaryViewHolder : MvxRecyclerViewHolder
    {
        TextView planTitleTextView;
        TextView refreshDateTextView, planDetailsLabel;
        LinearLayout _expandableCell, expandCellButton;
        ImageView _planDetailsIcon;
        TextView planNameTextView, priceDetailTextView, dataDetailTextView, callsDetailTextView, textDetailTextView, changeMobilePlanBtn;
        View _summaryDivider, _topPlanDetailsDivider;
        /// <summary>
        /// Backing field for IsCellClosed; it only records the last value assigned and is not read
        /// when choosing whether to animate.
        /// </summary>
        bool _isCellClosed;

        /// <summary>
        /// The setter runs CollapseCell or ExpandCell on every assignment, even when the value has
        /// not changed. True collapses and false expands, so each update pushed by the binding
        /// replays the matching animation.
        /// </summary>
        public bool IsCellClosed
        {
            get { return _isCellClosed; }
            set {
                _isCellClosed = value;
                if (value)
                    CollapseCell();
                else
                    ExpandCell();
            }
        }

        /// <summary>
        /// The activity is used only to read font assets; it is not kept after construction.
        /// </summary>
        public ManagePlanSummaryViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            // Both typefaces are created from assets in each holder's constructor, so every row
            // that is built loads them again.
            Typeface lightTypeFace = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            Typeface regularTypeFace = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);

            Color manageHeaderText = CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderText);
            Color subHeaderColor = CoreColorConverter.GetColor(ColorConstants.FormSectionHeaderSubText);
            Color spacerColor = CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemSeparator);

            // Each id must exist in this row's layout, because FindViewById returns null for a
            // missing id and the styling calls below would then throw.
            planTitleTextView = view.FindViewById<TextView>(Resource.Id.planTitleTextView);
            refreshDateTextView = view.FindViewById<TextView>(Resource.Id.refreshDateTextView);
            planDetailsLabel = view.FindViewById<TextView>(Resource.Id.planDetailsLabel);
            expandCellButton = view.FindViewById<LinearLayout>(Resource.Id.expandCellButton);
            _planDetailsIcon = view.FindViewById<ImageView>(Resource.Id.planDetailsIcon);
            _summaryDivider = view.FindViewById<View>(Resource.Id.summaryDivider);
            _topPlanDetailsDivider = view.FindViewById<View>(Resource.Id.topPlanDetailsDivider);

            // These three dividers are only coloured, so they stay local. Expand and collapse
            // never change their visibility.
            View topdivider = view.FindViewById<View>(Resource.Id.topdivider);
            View managePlanDivider = view.FindViewById<View>(Resource.Id.managePlanDivider);
            View bottomPlanDetailsDivider = view.FindViewById<View>(Resource.Id.bottomPlanDetailsDivider);

            _expandableCell = view.FindViewById<LinearLayout>(Resource.Id.expandableCell);

            planNameTextView = view.FindViewById<TextView>(Resource.Id.planNameTextView);
            priceDetailTextView = view.FindViewById<TextView>(Resource.Id.priceDetailTextView);
            dataDetailTextView = view.FindViewById<TextView>(Resource.Id.dataDetailTextView);
            callsDetailTextView = view.FindViewById<TextView>(Resource.Id.callsDetailTextView);
            textDetailTextView = view.FindViewById<TextView>(Resource.Id.textDetailTextView);
            changeMobilePlanBtn = view.FindViewById<TextView>(Resource.Id.changeMobilePlanBtn);

            planTitleTextView.Typeface = lightTypeFace;
            planTitleTextView.SetTextColor(manageHeaderText);

            refreshDateTextView.Typeface = regularTypeFace;
            refreshDateTextView.SetTextColor(manageHeaderText);

            planDetailsLabel.Typeface = regularTypeFace;
            planDetailsLabel.SetTextColor(manageHeaderText);
            // The icon starts as the down arrow, which is the collapsed look, so the row appears
            // consistent before any bound value arrives.
            _planDetailsIcon.SetImageResource(Resource.Drawable.ic_arrow_down);

            _summaryDivider.SetBackgroundColor(spacerColor);
            _topPlanDetailsDivider.SetBackgroundColor(spacerColor);
            topdivider.SetBackgroundColor(spacerColor);
            managePlanDivider.SetBackgroundColor(spacerColor);
            bottomPlanDetailsDivider.SetBackgroundColor(spacerColor);

            planNameTextView.Typeface = lightTypeFace;
            planNameTextView.SetTextColor(manageHeaderText);

            priceDetailTextView.Typeface = regularTypeFace;
            priceDetailTextView.SetTextColor(manageHeaderText);

            dataDetailTextView.Typeface = lightTypeFace;
            dataDetailTextView.SetTextColor(subHeaderColor);

            callsDetailTextView.Typeface = lightTypeFace;
            callsDetailTextView.SetTextColor(subHeaderColor);

            textDetailTextView.Typeface = lightTypeFace;
            textDetailTextView.SetTextColor(subHeaderColor);

            changeMobilePlanBtn.Typeface = regularTypeFace;
            changeMobilePlanBtn.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));

            // DelayBind waits to create the bindings until the holder has a data context. A row
            // recycled with a new view model reuses the same binding set.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<ManagePlanSummaryViewHolder, Core.ViewModels.Dashboard.Mobile.ManagePlan.ManagePlanSummaryViewModel>();
                set.Bind(planTitleTextView).To(vm => vm.PlanTitle);
                set.Bind(refreshDateTextView).To(vm => vm.PlanRefreshDate);
                // The cell state flows from the view model into the setter above. The expand
                // button at the next line only invokes a command, so the cell changes only if the
                // view model's IsCellClosed changes.
                set.Bind(this).For(v => v.IsCellClosed).To(vm => vm.IsCellClosed);
                set.Bind(expandCellButton).For("Click").To(vm => vm.ExpandCellButtonCommand);

                set.Bind(planNameTextView).To(vm => vm.PlanName);
                set.Bind(priceDetailTextView).To(vm => vm.PlanPrice);
                set.Bind(dataDetailTextView).To(vm => vm.PlanData);
                set.Bind(callsDetailTextView).To(vm => vm.PlanCalls);
                set.Bind(textDetailTextView).To(vm => vm.PlanText);
                set.Bind(planDetailsLabel).To(vm => vm.PlanDetailsButtonTitle);
                set.Bind(changeMobilePlanBtn).To(vm => vm.ChangePlanButtonTitle);
                // The same view is bound twice: its text comes from one property and its Click
                // event from another.
                set.Bind(changeMobilePlanBtn).For("Click").To(vm => vm.ChangePlanButtonCommand);

                // No binding takes effect until Apply is called.
                set.Apply();
            });
        }

        /// <summary>
        /// The summary divider is set to Invisible rather than Gone, so it keeps its space and the
        /// header does not shift. The top details divider takes its place before the container
        /// animates open.
        /// </summary>
        private void ExpandCell() {

            _planDetailsIcon.SetImageResource(Resource.Drawable.ic_arrow_up);
            _summaryDivider.Visibility = ViewStates.Invisible;
            _topPlanDetailsDivider.Visibility = ViewStates.Visible;
            LayoutAnimations.ExpandView(_expandableCell);
        }

        /// <summary>
        /// This reverses ExpandCell step by step, so a collapse followed by an expand returns the
        /// icon and both dividers to their starting state.
        /// </summary>
        private void CollapseCell() {

            _planDetailsIcon.SetImageResource(Resource.Drawable.ic_arrow_down);
            _summaryDivider.Visibility = ViewStates.Visible;
            _topPlanDetailsDivider.Visibility = ViewStates.Invisible;
            LayoutAnimations.CollapseView(_expandableCell);
        }
    }
}
