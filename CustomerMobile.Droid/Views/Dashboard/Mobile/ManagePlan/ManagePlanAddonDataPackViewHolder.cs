/*
 * Builds one add-on data pack row of the manage-plan list. The constructor looks up the row's
 * child views, gives them fonts and colours, and defers MvvmCross bindings until a view model is
 * attached. Bound values fill the title, used, expiry and footer texts, and pass usage buckets to
 * the inherited ProductList. Two flag properties switch the footer between plain text and a
 * tappable link and show or hide the usage graph. The progress-section override hands the graph
 * views to the base class's drawing helpers.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using Widget = Android.Widget;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
	class ManagePlanAddonDataPackViewHolder : BaseManagePlanMobileView
	{
		private Widget.TextView _packUsedTitle;

		private ConstraintLayout _packGraphContainer;
		private Widget.LinearLayout _packGraphBackground;
		private Widget.LinearLayout _packGraph;
		private Widget.ImageView _packGraphIndicator;

		private Widget.TextView _footerHtmlTextView;

		private bool _isFooterLink;
		/// <summary>
		/// Enabled follows the flag, and a disabled view does not dispatch clicks, so the bound
		/// command only fires while this is true. Setting it false leaves whatever text colour the
		/// footer already has.
		/// </summary>
		public bool IsFooterLink
		{
			get => _isFooterLink;
			set
			{
				_isFooterLink = value;
				_footerHtmlTextView.Enabled = value;
				if (_isFooterLink)
				{
					_footerHtmlTextView.SetTextColor(ColorConstants.DefaultHighlightColor.GetColor());
				}
			}
		}

		private bool _showUsageGraph;
		/// <summary>
		/// Hides or shows the graph container, its indicator and the used title together. Gone
		/// removes them from layout, so the row collapses when the graph is hidden.
		/// </summary>
		public bool ShowUsageGraph
		{
			get => _showUsageGraph;
			set
			{
				_showUsageGraph = value;
				_packGraphContainer.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
				_packGraphIndicator.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
				_packUsedTitle.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
			}
		}

		public ManagePlanAddonDataPackViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(activity, view, context)
		{
			// Typefaces are created from assets each time a holder is constructed and are shared
			// by this row's text views.
			var lightFont = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
			var regularFont = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
			var packTextColor = ColorConstants.ManagePlanHeaderText.GetColor();
			var labelColor = ColorConstants.FormSectionHeaderSubText.GetColor();
			var lastItemColor = ColorConstants.BalancesSummaryItemSeparator.GetColor();

			var packTitle = view.FindViewById<Widget.TextView>(Resource.Id.packTitle);
			packTitle.Typeface = lightFont;
			packTitle.SetTextColor(packTextColor);

			_packUsedTitle = view.FindViewById<Widget.TextView>(Resource.Id.packUsedTitle);
			_packUsedTitle.Typeface = lightFont;
			_packUsedTitle.SetTextColor(packTextColor);

			var packExpiryText = view.FindViewById<Widget.TextView>(Resource.Id.packExpiryText);
			packExpiryText.Typeface = regularFont;
			packExpiryText.SetTextColor(packTextColor);

			var myPlanListFooterTopTextView = view.FindViewById<View>(Resource.Id.footer_top_textview);
			myPlanListFooterTopTextView.SetBackgroundColor(lastItemColor);

			_packGraphContainer = view.FindViewById<ConstraintLayout>(Resource.Id.packGraphContainer);
			_packGraphBackground = view.FindViewById<Widget.LinearLayout>(Resource.Id.packGraph_background);
			_packGraph = view.FindViewById<Widget.LinearLayout>(Resource.Id.packGraph);
			_packGraphIndicator = view.FindViewById<Widget.ImageView>(Resource.Id.packGraphIndicator);
			// Clips each graph layer's drawing to its own outline, so the fill inside keeps the
			// background's shape.
			_packGraphContainer.ClipToOutline = true;
			_packGraphBackground.ClipToOutline = true;
			_packGraph.ClipToOutline = true;
			_packGraphIndicator.SetImageResource(Resource.Drawable.ic_graph_indicator);

			_footerHtmlTextView = view.FindViewById<Widget.TextView>(Resource.Id.footer_textview);
			_footerHtmlTextView.Typeface = regularFont;
			_footerHtmlTextView.SetTextColor(packTextColor);

			// Bindings are deferred because the data context is not yet set while the constructor
			// runs.
			this.DelayBind(() =>
			{
				var set = this.CreateBindingSet<ManagePlanAddonDataPackViewHolder, ManagePlanAddonDataPackViewModel>();
				set.Bind(packTitle).To(vm => vm.PackTitle);
				set.Bind(_packUsedTitle).To(vm => vm.UsedText);
				set.Bind(packExpiryText).To(vm => vm.ValidToText);
				// ProductList is inherited, so usage buckets reach the base class through this
				// binding.
				set.Bind(this).For(v => v.ProductList).To(vm => vm.UsageBuckets);
				set.Bind(_footerHtmlTextView).To(vm => vm.FooterText);
				set.Bind(_footerHtmlTextView).For("Click").To(vm => vm.GetMorePacksCommand);
				set.Bind(this).For(v => v.IsFooterLink).To(vm => vm.IsFooterLink);
				set.Bind(this).For(v => v.ShowUsageGraph).To(vm => vm.ShowUsageGraph);
				// Nothing bound above takes effect until Apply runs.
				set.Apply();
			});
		}

		/// <summary>
		/// Draws usage into the graph and indicator, then colours the graph's background layer.
		/// </summary>
		protected override void SetCustomProgressBarSection()
		{
			AddDataProgress(_packGraph, _packGraphIndicator);
			AddProgressBackgroundColors(_packGraphBackground);
		}
	}
}
