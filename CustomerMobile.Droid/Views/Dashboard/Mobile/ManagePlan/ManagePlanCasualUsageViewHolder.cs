/*
 * Renders the casual-usage card on the manage-plan screen, which is a styled header plus a
 * collapsible panel. The panel's rows are built in code from an array of item view models. The
 * constructor looks up and styles the fixed views, keeping the ones needed later in fields, then
 * defers its bindings until a ManagePlanCasualUsageViewModel becomes the DataContext. Through
 * those bindings, the view model's IsCellClosed drives ExpandCell/CollapseCell, its Items rebuilds
 * the rows, and its FooterHtmlText fills the footer. Taps on the expand button, on a row's
 * get-more text and on footer links are routed back to whichever view model is the DataContext at
 * the moment of the tap.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using AndroidX.Core.Content;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;


using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;

using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanCasualUsageViewHolder : MvxRecyclerViewHolder
    {
        /// <summary>
        /// These views are kept in fields because the property setters and helper methods below
        /// change them after construction. Views used only inside the constructor stay local.
        /// </summary>
        LinearLayout _expandableCell;
        ImageView _viewUsageImageView;
        View _casualUsageTopDivider;
        TextView _htmlFooterTextView;
        LinearLayout _casualDataRowLinearLayout;

        /// <summary>
        /// Both typefaces are kept because SetItems uses them again for the rows it creates.
        /// </summary>
        Typeface typefaceLight;
        Typeface typefaceRegular;

        ManagePlanCasualDataExpandableItemViewModel[] _items;
        bool _isCellClosed = false;
        string _footerHtmlText;

        /// <summary>
        /// Setting this bound property rebuilds every row at once through SetItems. SetItems
        /// iterates the array directly, so it expects a non-null value; an empty array just clears
        /// the panel.
        /// </summary>
        public ManagePlanCasualDataExpandableItemViewModel[] Items
        {
            get { return _items; }
            set
            {
                _items = value;
                SetItems();
            }
        }

        /// <summary>
        /// Each assignment runs the expand or collapse animation, even when the new value equals
        /// the old one. Collapse runs for true and expand runs for false.
        /// </summary>
        public bool IsCellClosed
        {
            get { return _isCellClosed; }
            set
            {
                _isCellClosed = value;
                if (value)
                {
                    CollapseCell();
                }
                else
                {
                    ExpandCell();
                }
            }
        }

        /// <summary>
        /// A null or whitespace value is stored but leaves the footer view untouched, so any
        /// earlier footer text stays on screen.
        /// </summary>
        public string FooterHtmlText
        {
            get { return _footerHtmlText; }
            set
            {
                _footerHtmlText = value;
                if (!string.IsNullOrWhiteSpace(FooterHtmlText))
                {
                    // Each link tap forwards its link text to PerformHtmlAction on the DataContext
                    // as it is at tap time.
                    HtmlTextViewHelper.SetHtmlString(_htmlFooterTextView, FooterHtmlText, new MvxCommand<string>((linkText) =>
                    {
                        (DataContext as ManagePlanCasualUsageViewModel).PerformHtmlAction(linkText);
                    }));
                }
            }
        }

        /// <summary>
        /// Views must be found and styled here, before DelayBind runs, because the property setters
        /// bound later rely on the fields assigned in this constructor.
        /// </summary>
        public ManagePlanCasualUsageViewHolder(Android.App.Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            typefaceLight = Android.Graphics.Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            typefaceRegular = Android.Graphics.Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);

            Android.Graphics.Color textColor = CoreColorConverter.GetColor(ColorConstants.DefaultText);
            Android.Graphics.Color darkPurple = CoreColorConverter.GetColor(ColorConstants.CasualUsageBackgroundColor);
            Android.Graphics.Color lightColor = CoreColorConverter.GetColor(ColorConstants.CasualUsageBackgroundLightColor);

            ConstraintLayout casualUsageBackgroundView = view.FindViewById<ConstraintLayout>(Resource.Id.managePlanUsageCasualDataConstraintLayout);
            casualUsageBackgroundView.SetBackgroundColor(darkPurple);

            var casualUsageTitleTextView = view.FindViewById<TextView>(Resource.Id.managePlanUsageCasualTitleTextView);
            casualUsageTitleTextView.Typeface = typefaceRegular;
            casualUsageTitleTextView.SetTextColor(textColor);

            var casualUsageDescriptionTextView = view.FindViewById<TextView>(Resource.Id.managePlanUsageCasualDescriptionTextView);
            casualUsageDescriptionTextView.Typeface = typefaceLight;
            casualUsageDescriptionTextView.SetTextColor(textColor);

            var expandCellButton = view.FindViewById<LinearLayout>(Resource.Id.managePlanUsageCasualDataExpandableButton);

            var viewUsageTextView = view.FindViewById<TextView>(Resource.Id.managePlanUsageCasualExpandableTitleTextView);
            // The expand button title gets the medium font, which is loaded here only and not
            // kept.
            viewUsageTextView.Typeface = Android.Graphics.Typeface.CreateFromAsset(activity.Assets, FontHelper.MediumFontFile);
            viewUsageTextView.SetTextColor(textColor);
            _viewUsageImageView = view.FindViewById<ImageView>(Resource.Id.managePlanUsageCasualExpandableImageView);
            // The expand icon is set as the initial state. The IsCellClosed binding then switches
            // between this icon and the collapse icon.
            _viewUsageImageView.SetImageResource(Resource.Drawable.button_expand_purpose);

            _casualUsageTopDivider = view.FindViewById<View>(Resource.Id.managePlanUsageCasualDataTopDivider);

            _casualDataRowLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.managePlanUsageCasualDataLinearLayout);

            _htmlFooterTextView = view.FindViewById<TextView>(Resource.Id.managePlanUsageCasualFooterTextView);
            _htmlFooterTextView.Typeface = typefaceRegular;

            _expandableCell = view.FindViewById<LinearLayout>(Resource.Id.managePlanUsageCasualDataExpandableLinearLayout);
            _expandableCell.SetBackgroundColor(lightColor);

            // The bindings wait for a DataContext. Once applied, the initial values of
            // IsCellClosed, Items and FooterHtmlText go through their setters, which animates the
            // panel, builds the rows and sets the footer.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<ManagePlanCasualUsageViewHolder, ManagePlanCasualUsageViewModel>();

                set.Bind(casualUsageTitleTextView).To(vm => vm.CasualUsageTitle);
                set.Bind(casualUsageDescriptionTextView).To(vm => vm.CasualUsageDescription);
                set.Bind(viewUsageTextView).To(vm => vm.CasualUsageButtonTitle);

                set.Bind(this).For(v => v.IsCellClosed).To(vm => vm.IsCellClosed);
                // The expand button's Click event is bound straight to the view model command. The
                // view model decides whether to flip IsCellClosed, which then comes back through
                // the binding.
                set.Bind(expandCellButton).For("Click").To(vm => vm.ExpandCellButtonCommand);

                set.Bind(this).For(v => v.Items).To(vm => vm.Items);
                set.Bind(this).For(v => v.FooterHtmlText).To(vm => vm.FooterHtmlText);

                set.Apply();
            });
        }

        /// <summary>
        /// Swaps the icon to collapse and shows the top divider before the panel is animated open.
        /// </summary>
        void ExpandCell()
        {
            _viewUsageImageView.SetImageResource(Resource.Drawable.button_collapse_purpose);
            _casualUsageTopDivider.Visibility = ViewStates.Visible;
            LayoutAnimations.ExpandView(_expandableCell);
        }

        void CollapseCell()
        {
            _viewUsageImageView.SetImageResource(Resource.Drawable.button_expand_purpose);
            // Invisible rather than Gone keeps the divider's space in the layout, so the header
            // does not shift when the panel collapses.
            _casualUsageTopDivider.Visibility = ViewStates.Invisible;
            LayoutAnimations.CollapseView(_expandableCell);
        }

        /// <summary>
        /// Rebuilds the panel from Items. Each item becomes one ConstraintLayout row holding a
        /// title, a description, a get-more link and a divider. For example, three items give three
        /// rows of four children each, and assigning Items again discards them and builds new ones.
        /// </summary>
        void SetItems()
        {
            var titleTextColor = CoreColorConverter.GetColor(ColorConstants.ManagePlanHeaderText);
            var descriptionTextColor = CoreColorConverter.GetColor(ColorConstants.CasualUsageBackgroundColor);
            var separatorColor = CoreColorConverter.GetColor(ColorConstants.BalancesSummaryItemSeparator);
            var getMoreTextColor = CoreColorConverter.GetColor(ColorConstants.DefaultUsageDataLinkTextColor);

            // The rows are created with the application context rather than an activity, so they
            // take no activity theme.
            var context = Android.App.Application.Context;

            // Clearing first prevents rows from piling up when Items is assigned more than once.
            _casualDataRowLinearLayout.RemoveAllViews();
            foreach(ManagePlanCasualDataExpandableItemViewModel item in Items)
            {
                ConstraintLayout casualUsageDataContraintLayout = new ConstraintLayout(context);
                // Generated IDs are required because ConstraintSet connects views by ID. Every
                // created view in the row gets one.
                casualUsageDataContraintLayout.Id = View.GenerateViewId();

                LinearLayout.LayoutParams casualUsageDataLinearLayoutParameters = new LinearLayout.LayoutParams(
                        LinearLayout.LayoutParams.MatchParent,
                        LinearLayout.LayoutParams.WrapContent
                    );
                // Layout margins are given in pixels, so the 20-pixel gaps appear smaller on
                // denser screens.
                casualUsageDataLinearLayoutParameters.TopMargin = 20;
                casualUsageDataLinearLayoutParameters.BottomMargin = 20;

                casualUsageDataContraintLayout.LayoutParameters = casualUsageDataLinearLayoutParameters;
                ConstraintSet casualUsageDataContraintSet = new ConstraintSet();

                TextView casualUsageTitleTextView = new TextView(context);
                casualUsageTitleTextView.Id = View.GenerateViewId();

                // The TextSize setter takes scaled pixels, so these sizes follow the user's
                // font-size setting.
                casualUsageTitleTextView.TextSize = 11;
                casualUsageTitleTextView.Typeface = typefaceLight;
                casualUsageTitleTextView.SetTextColor(titleTextColor);
                casualUsageTitleTextView.Text = item.CasualUsageExpandableTitle;

                TextView casualUsageDescriptionTextView = new TextView(context);
                casualUsageDescriptionTextView.Id = View.GenerateViewId();

                casualUsageDescriptionTextView.TextSize = 17;
                casualUsageDescriptionTextView.Typeface = typefaceLight;
                casualUsageDescriptionTextView.SetTextColor(descriptionTextColor);
                casualUsageDescriptionTextView.Text = item.CasualUsageExpandableDescription;

                ConstraintLayout.LayoutParams casualUsageDescriptionLayoutParameters = new ConstraintLayout.LayoutParams(
                        ConstraintLayout.LayoutParams.WrapContent,
                        ConstraintLayout.LayoutParams.WrapContent
                    );

                casualUsageDescriptionLayoutParameters.TopMargin = 20;
                casualUsageDescriptionTextView.LayoutParameters = casualUsageDescriptionLayoutParameters;

                TextView casualUsageGetMoreTextView = new TextView(context);
                casualUsageGetMoreTextView.Id = View.GenerateViewId();

                casualUsageGetMoreTextView.TextSize = 11;
                casualUsageGetMoreTextView.Typeface = typefaceRegular;
                casualUsageGetMoreTextView.SetTextColor(getMoreTextColor);
                casualUsageGetMoreTextView.Text = item.CasualUsageExpandableGetMoreText;
                casualUsageGetMoreTextView.Clickable = true;
                // The handler reads DataContext when the tap happens, so a recycled holder calls
                // the command of its current view model. The item itself is not passed to the
                // command.
                casualUsageGetMoreTextView.Click += (s, e) => (DataContext as ManagePlanCasualUsageViewModel).GetMoreTextClickedCommand.Execute();

                View casualUsageDataDividerView = new View(context);
                casualUsageDataDividerView.Id = View.GenerateViewId();

                casualUsageDataDividerView.SetBackgroundColor(separatorColor);

                ConstraintLayout.LayoutParams casualUsageDataDividerLayoutParameters = new ConstraintLayout.LayoutParams(
                        ConstraintLayout.LayoutParams.MatchParent,
                        ConstraintLayout.LayoutParams.WrapContent
                    );

                casualUsageDataDividerLayoutParameters.TopMargin = 25;
                // A fixed height of 3 pixels replaces the WrapContent height given above, which
                // would otherwise size an empty View to nothing.
                casualUsageDataDividerLayoutParameters.Height = 3;
                casualUsageDataDividerView.LayoutParameters = casualUsageDataDividerLayoutParameters;

                casualUsageDataContraintLayout.AddView(casualUsageTitleTextView);
                casualUsageDataContraintLayout.AddView(casualUsageDescriptionTextView);
                casualUsageDataContraintLayout.AddView(casualUsageGetMoreTextView);
                casualUsageDataContraintLayout.AddView(casualUsageDataDividerView);

                // Clone must come after the AddView calls, because it copies constraints only for
                // children already in the layout.
                casualUsageDataContraintSet.Clone(casualUsageDataContraintLayout);
                casualUsageDataContraintSet.Connect(casualUsageTitleTextView.Id, (int)ConstraintSet.ConstraintSetTop, casualUsageDataContraintLayout.Id, (int)ConstraintSet.ConstraintSetTop);
                casualUsageDataContraintSet.Connect(casualUsageTitleTextView.Id, (int)ConstraintSet.ConstraintSetStart, casualUsageDataContraintLayout.Id, (int)ConstraintSet.ConstraintSetStart);

                casualUsageDataContraintSet.Connect(casualUsageDescriptionTextView.Id, (int)ConstraintSet.ConstraintSetTop, casualUsageTitleTextView.Id, (int)ConstraintSet.ConstraintSetBottom);
                casualUsageDataContraintSet.Connect(casualUsageDescriptionTextView.Id, (int)ConstraintSet.ConstraintSetStart, casualUsageDataContraintLayout.Id, (int)ConstraintSet.ConstraintSetStart);

                // Tying both the top and the bottom of the get-more text to the description
                // centres it vertically on the description. It is pinned to the row's end,
                // opposite the left-aligned texts.
                casualUsageDataContraintSet.Connect(casualUsageGetMoreTextView.Id, (int)ConstraintSet.ConstraintSetTop, casualUsageDescriptionTextView.Id, (int)ConstraintSet.ConstraintSetTop);
                casualUsageDataContraintSet.Connect(casualUsageGetMoreTextView.Id, (int)ConstraintSet.ConstraintSetBottom, casualUsageDescriptionTextView.Id, (int)ConstraintSet.ConstraintSetBottom);
                casualUsageDataContraintSet.Connect(casualUsageGetMoreTextView.Id, (int)ConstraintSet.ConstraintSetEnd, casualUsageDataContraintLayout.Id, (int)ConstraintSet.ConstraintSetEnd);

                // The divider is placed under the description, and its 25-pixel top margin sets it
                // apart from the text.
                casualUsageDataContraintSet.Connect(casualUsageDataDividerView.Id, (int)ConstraintSet.ConstraintSetTop, casualUsageDescriptionTextView.Id, (int)ConstraintSet.ConstraintSetBottom);

                // Constraints are applied before the row is added to the panel, so it is fully
                // laid out as a unit when it is inserted.
                casualUsageDataContraintSet.ApplyTo(casualUsageDataContraintLayout);
                _casualDataRowLinearLayout.AddView(casualUsageDataContraintLayout);
            }
        }
    }
}
