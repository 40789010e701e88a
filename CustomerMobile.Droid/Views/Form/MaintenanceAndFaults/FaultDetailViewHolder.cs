/*
 * Presents one fault entry in a RecyclerView list. The constructor looks up the row's title and
 * value text views, gives them fonts and colours, and defers binding each to a
 * FaultDetailViewModel property until the holder gets its data context. The affected-value text
 * collapses to one line or expands to all lines according to IsExpanded, which is bound from the
 * view model and drives UpdateView. Taps on that text or its chevron flip the view model's flag.
 * UpdateTextIcon reruns after every layout pass, through the global layout listener, and shows the
 * chevron only when the text wraps or is cut short.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Form.MaintenanceAndFaults;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Form.MaintenanceAndFaults
{
    public class FaultDetailViewHolder : MvxRecyclerViewHolder, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Unlike the other views, these two are kept as fields because the toggle, layout and
        /// listener code uses them after the constructor returns.
        /// </summary>
        private TextView _affectedValueTextView;
        private ImageView _affectedTextButtonImageView;
        /// <summary>
        /// Backing value for IsExpanded; it stays false until the binding or a toggle writes
        /// IsExpanded.
        /// </summary>
        private bool _isExpanded;

        public FaultDetailViewHolder(
            Activity activity,
            View view,
            IMvxAndroidBindingContext context) : base(view, context)
        {
            TextView areaTitleTextView = view.FindViewById<TextView>(Resource.Id.itemMaintenanceFaultArea);
            TextView outageTitleTextView = view.FindViewById<TextView>(Resource.Id.itemMaintenanceFaultOutageId);
            TextView outageValueTextView = view.FindViewById<TextView>(Resource.Id.itemMaintenanceFaultOutageIdValue);
            TextView areasTitleTextView = view.FindViewById<TextView>(Resource.Id.itemMaintenanceFaultAreas);
            TextView areasValueTextView = view.FindViewById<TextView>(Resource.Id.itemMaintenanceFaultAreasValue);
            TextView affectedTitleTextView = view.FindViewById<TextView>(Resource.Id.itemMaintenanceFaultAffected);
            _affectedValueTextView = view.FindViewById<TextView>(Resource.Id.itemMaintenanceFaultAffectedValue);

            TextView expectedRestoreTitleTextView = view.FindViewById<TextView>(Resource.Id.itemMaintenanceFaultExpectedRestore);
            TextView expectedRestoreValueTextView = view.FindViewById<TextView>(Resource.Id.itemMaintenanceFaultExpectedRestoreValue);
            TextView statusTitleTextView = view.FindViewById<TextView>(Resource.Id.itemMaintenanceFaultStatus);
            TextView statusValueTextView = view.FindViewById<TextView>(Resource.Id.itemMaintenanceFaultStatusValue);
            TextView detailsTitleTextView = view.FindViewById<TextView>(Resource.Id.itemMaintenanceFaultDetails);
            TextView detailsValueTextView = view.FindViewById<TextView>(Resource.Id.itemMaintenanceFaultDetailsValue);
            _affectedTextButtonImageView = view.FindViewById<ImageView>(Resource.Id.itemMaintenanceFaultAffectedChevronImageView);

            View line1 = view.FindViewById<View>(Resource.Id.itemMaintenanceFaultLine);
            View line2 = view.FindViewById<View>(Resource.Id.itemMaintenanceFaultLine1);
            View line3 = view.FindViewById<View>(Resource.Id.itemMaintenanceFaultLine2);
            View line4 = view.FindViewById<View>(Resource.Id.itemMaintenanceFaultLine3);
            View line5 = view.FindViewById<View>(Resource.Id.itemMaintenanceFaultLine4);
            View line6 = view.FindViewById<View>(Resource.Id.itemMaintenanceFaultLine5);

            // One light typeface is loaded from the assets and shared by every label and value;
            // only the area heading gets its own regular-weight typeface on the next line.
            Typeface normalTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);

            areaTitleTextView.Typeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
            outageTitleTextView.Typeface = normalTypeface;
            outageValueTextView.Typeface = normalTypeface;
            areasTitleTextView.Typeface = normalTypeface;
            areasValueTextView.Typeface = normalTypeface;
            affectedTitleTextView.Typeface = normalTypeface;
            _affectedValueTextView.Typeface = normalTypeface;
            expectedRestoreTitleTextView.Typeface = normalTypeface;
            expectedRestoreValueTextView.Typeface = normalTypeface;
            statusTitleTextView.Typeface = normalTypeface;
            statusValueTextView.Typeface = normalTypeface;
            detailsTitleTextView.Typeface = normalTypeface;
            detailsValueTextView.Typeface = normalTypeface;

            // Despite its name, this colour is applied to both titles and values; the area heading
            // alone uses the form value colour.
            Color titleTextColor = CoreColorConverter.GetColor(ColorConstants.FormText);
            areaTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormValueText));
            outageTitleTextView.SetTextColor(titleTextColor);
            outageValueTextView.SetTextColor(titleTextColor);
            areasTitleTextView.SetTextColor(titleTextColor);
            areasValueTextView.SetTextColor(titleTextColor);
            affectedTitleTextView.SetTextColor(titleTextColor);
            _affectedValueTextView.SetTextColor(titleTextColor);
            expectedRestoreTitleTextView.SetTextColor(titleTextColor);
            expectedRestoreValueTextView.SetTextColor(titleTextColor);
            statusTitleTextView.SetTextColor(titleTextColor);
            statusValueTextView.SetTextColor(titleTextColor);
            detailsTitleTextView.SetTextColor(titleTextColor);
            detailsValueTextView.SetTextColor(titleTextColor);

            // All six separator views share the form separator colour.
            line1.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));
            line2.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));
            line3.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));
            line4.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));
            line5.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));
            line6.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));

            // DelayBind postpones building the binding set until a data context is assigned, so
            // the captured local views are bound to whichever FaultDetailViewModel the row is
            // given.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<FaultDetailViewHolder, FaultDetailViewModel>();

                set.Bind(areaTitleTextView).To(vm => vm.AreaTitle);
                set.Bind(outageTitleTextView).To(vm => vm.OutageIdTitle);
                set.Bind(outageValueTextView).To(vm => vm.OutageIdValue);
                set.Bind(areasTitleTextView).To(vm => vm.AreasTitle);
                set.Bind(areasValueTextView).To(vm => vm.AreasValue);
                set.Bind(affectedTitleTextView).To(vm => vm.AffectedTitle);
                set.Bind(_affectedValueTextView).To(vm => vm.AffectedValue);
                set.Bind(expectedRestoreTitleTextView).To(vm => vm.ExpectedRestoreTitle);
                set.Bind(expectedRestoreValueTextView).To(vm => vm.ExpectedRestoreValue);
                set.Bind(statusTitleTextView).To(vm => vm.StatusTitle);
                set.Bind(statusValueTextView).To(vm => vm.StatusValue);
                set.Bind(detailsTitleTextView).To(vm => vm.DetailsTitle);
                set.Bind(detailsValueTextView).To(vm => vm.DetailsValue);
                // Binds the holder's own IsExpanded property, so an incoming value runs its setter
                // and redraws the collapsed or expanded state.
                set.Bind(this).For(v => v.IsExpanded).To(vm => vm.IsExpanded);
                set.Apply();
            });

            // Both the chevron and the affected text act as the expand/collapse toggle.
            _affectedTextButtonImageView.Click += (sender, e) => ToggleCollapsableText();
            _affectedValueTextView.Click += (sender, e) => ToggleCollapsableText();

            // Registers this holder so that OnGlobalLayout reruns the chevron check after each
            // layout pass; line and ellipsis counts are only known once the text has been laid
            // out.
            _affectedValueTextView.ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }
        public bool IsExpanded
        {
            get => _isExpanded;
            // Every assignment, even of the same value, reapplies the line limits and the chevron
            // image.
            set
            {
                _isExpanded = value;
                UpdateView();
            }
        }
        /// <summary>
        /// Flips the flag on the view model rather than on the field; if the data context is not a
        /// FaultDetailViewModel, nothing is flipped and the current state is simply redrawn.
        /// </summary>
        private void ToggleCollapsableText()
        {
            if (DataContext is FaultDetailViewModel viewModel)
            {
                viewModel.IsExpanded = !IsExpanded;
            }

            // Redraws from the holder's IsExpanded, which reflects the new value only once it has
            // come back through the binding.
            UpdateView();
        }
        /// <summary>
        /// Expanded means multi-line text with no line cap and an up chevron; collapsed means
        /// single-line mode, at most one line and a down chevron.
        /// </summary>
        private void UpdateView()
        {
            if (IsExpanded)
            {
                _affectedValueTextView.SetSingleLine(false);
                _affectedValueTextView.SetMaxLines(int.MaxValue);
                _affectedTextButtonImageView.SetImageResource(Resource.Drawable.ic_chevron_accented_up);
            }
            else
            {
                _affectedValueTextView.SetSingleLine(true);
                _affectedValueTextView.SetMaxLines(1);
                _affectedTextButtonImageView.SetImageResource(Resource.Drawable.ic_chevron_accented_down);
            }

            // The line count changes with these settings, so chevron visibility has to be
            // rechecked.
            UpdateTextIcon();
        }
        private void UpdateTextIcon()
        {
            // More than one line means the text wraps, for example an expanded value laid out over
            // three lines, so there is something to collapse.
            if (_affectedValueTextView.LineCount > 1)
            {
                _affectedTextButtonImageView.Visibility = ViewStates.Visible;
                return;
            }

            // This is included just in the case that the size of the line count is one
            var layout = _affectedValueTextView.Layout;

            // Before the first layout there is no Layout and no lines, and visibility is left
            // unchanged; OnGlobalLayout calls back here once layout has happened.
            if (layout != null)
            {
                var lines = layout.LineCount;

                if (lines > 0)
                {
                    // With a single line, the last line has index 0. A positive ellipsis count
                    // there means the text was cut short, so the chevron shows; zero means the
                    // text fits and the chevron is hidden.
                    var ellipsisCount = layout.GetEllipsisCount(lines - 1);
                    _affectedTextButtonImageView.Visibility = ellipsisCount > 0 ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }
        /// <summary>
        /// Runs for each global layout pass of the view tree, recomputing the chevron's visibility
        /// every time.
        /// </summary>
        public void OnGlobalLayout()
        {
            UpdateTextIcon();
        }
    }
}
