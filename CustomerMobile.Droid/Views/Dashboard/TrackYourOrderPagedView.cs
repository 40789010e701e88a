/*
 * Shows order-tracking status inside a paged Android dashboard view that MvvmCross binds to
 * TrackYourOrderPagedViewModel. OnCreateView looks up, colours and styles the child views, then
 * binds the view model's address collection to the TrackYourOrderAddresses property. That
 * property's setter picks one of three layouts from the number of addresses and tracking items.
 * The single-card layout binds further properties of the first item of the first address, and
 * their setters fill the HTML body, the action-required marker, the product icon and the action
 * buttons. A one-shot global-layout listener cuts the body text to four lines and passes the
 * result back through HtmlBody.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.Onboarding;
using CustomerMobile.Core.ViewModels.Onboarding.TrackYourOrder;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using System.Linq;
using Android.Text;
using Android.Graphics;
using Android.Content;
using MvvmCross;
using System;

namespace CustomerMobile.Droid.Views.Dashboard
{
    /// <summary>
    /// Register exposes the class to Java under this name. The layout-listener interface lets
    /// OnGlobalLayout run once the body text has been measured.
    /// </summary>
    [Register("TrackYourOrderPagedView")]
    public class TrackYourOrderPagedView : BasePagedView, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private ImageView _firstCardProductIconImageView;
        private TextView _firstCardTitleTextView, _cardSubTitleTextView;
        private LinearLayout _firstCardTopLayout;
        private View _separator;
        private TextView
            _bodyTextView,
            _actionRequiredTextView,
            _singleCardAddressTextView;

        private ImageView _actionRequiredImageView;
        private LinearLayout _singleCardContentLayout;
        private ViewGroup imageContainer;
        private LinearLayout _buttonLayout;
        /// <summary>
        /// The regular typeface is kept in a field because UpdateButtons uses it long after
        /// OnCreateView returns. The light typeface is only needed during view creation.
        /// </summary>
        private Android.Graphics.Typeface _regularTypeface;

        /// <summary>
        /// Both multi-row layouts reuse this container, and each setup method clears it before
        /// adding rows.
        /// </summary>
        private LinearLayout _oneProductMultipleServicesCardLayout;
        private MvxObservableCollection<TrackYourOrderAddressCardViewModel> _trackYourOrderAddresses;

        public MvxObservableCollection<TrackYourOrderAddressCardViewModel> TrackYourOrderAddresses
        {
            get => _trackYourOrderAddresses;
            // Chooses the layout from the shape of the data. One address with one item gives the
            // single card. One address with three items gives the one-product layout. Two or more
            // addresses give the multiple-products layout, whatever their item counts. A null
            // collection, an empty one, or one address with null or empty items leaves the current
            // layout untouched.
            set
            {
                _trackYourOrderAddresses = value;

                if (TrackYourOrderAddresses is not null)
                {
                    if (TrackYourOrderAddresses.Count == 1)
                    {
                        var singleAddressItem = TrackYourOrderAddresses[0];
                        var trackingItems = singleAddressItem.TrackYourOrderItems;

                        if (trackingItems is not null && trackingItems.Count > 0)
                        {
                            if (trackingItems.Count == 1)
                            {
                                SetupSingleCardView();
                            }
                            else
                            {
                                SetupOneProductMultipleServicesCardView();
                            }
                        }
                    }
                    else if (TrackYourOrderAddresses.Count is > 1)
                    {
                        SetupMultipleProductsMultipleServicesCardView();
                    }
                }
            }
        }


        private string _htmlBody;
        public string HtmlBody
        {
            get => _htmlBody;
            // Renders the value as HTML into the body text view and routes link taps to the first
            // tracking item's OpenInternalBrowser. It reads the first address directly, so the
            // collection must hold at least one address when this runs, as it does on the
            // single-card path that binds it.
            set
            {
                _htmlBody = value;

                var singleAddressItem = TrackYourOrderAddresses[0];
                var trackingItems = singleAddressItem.TrackYourOrderItems;

                if (trackingItems is not null && trackingItems.Count > 0)
                {
                    HtmlTextViewHelper.SetHtmlString(_bodyTextView, HtmlBody, new MvxCommand<string>((linkText) => {
                        trackingItems[0].OpenInternalBrowser(linkText);
                    }));
                }
            }
        }

        private bool _isActionRequired;
        public bool IsActionRequired
        {
            get => _isActionRequired;
            // The label and icon are toggled together, and Gone rather than Invisible lets them
            // give up their space.
            set
            {
                _isActionRequired = value;
                _actionRequiredTextView.Visibility = IsActionRequired ? ViewStates.Visible : ViewStates.Gone;
                _actionRequiredImageView.Visibility = IsActionRequired ? ViewStates.Visible : ViewStates.Gone;
            }
        }


        private TrackYourOrderItemActionViewModel[] _actions;
        public TrackYourOrderItemActionViewModel[] Actions
        {
            get => _actions;
            // Each new array rebuilds the whole button row.
            set
            {
                _actions = value;
                UpdateButtons();
            }
        }


        private string _firstCardProductIcon;
        public string FirstCardProductIcon
        {
            get => _firstCardProductIcon;
            set
            {
                // IconImageNameHelper maps the icon name to a drawable resource id.
                _firstCardProductIcon = value;
                _firstCardProductIconImageView.SetImageResource(IconImageNameHelper.GetResourceIdForProductIcon(FirstCardProductIcon));
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // attachToRoot is false, so the caller attaches the returned view.
            var view = inflater.Inflate(Resource.Layout.view_track_your_order_paged_view, container, false);

            // All lookups must finish before set.Apply, because the TrackYourOrderAddresses setter
            // and the setup methods it calls use these fields.
            _firstCardProductIconImageView = view.FindViewById<ImageView>(Resource.Id.firstcard_producticon_imageview);
            _firstCardProductIconImageView = view.FindViewById<ImageView>(Resource.Id.firstcard_producticon_imageview);
            _firstCardTopLayout = view.FindViewById<LinearLayout>(Resource.Id.firstcard_top_viewgroup);
            _firstCardTitleTextView = view.FindViewById<TextView>(Resource.Id.firstcard_title_textview);
            _cardSubTitleTextView = view.FindViewById<TextView>(Resource.Id.cardsubtitle_textview);
            _separator = view.FindViewById(Resource.Id.separator_view);

            var pageTitleTextView = view.FindViewById<TextView>(Resource.Id.rs_trackyourorder_pagetitle_textview);
            _bodyTextView = view.FindViewById<TextView>(Resource.Id.bodytext_textview);
            _buttonLayout = view.FindViewById<LinearLayout>(Resource.Id.button_layout);

            _actionRequiredTextView = view.FindViewById<TextView>(Resource.Id.actionrequired_textview);
            _actionRequiredImageView = view.FindViewById<ImageView>(Resource.Id.actionrequired_imageview);
            _singleCardContentLayout = view.FindViewById<LinearLayout>(Resource.Id.singlecard_content_layout);
            _singleCardAddressTextView = view.FindViewById<TextView>(Resource.Id.singlecard_address_textview);
            _oneProductMultipleServicesCardLayout = view.FindViewById<LinearLayout>(Resource.Id.oneproduct_multipleservices_card_viewgroup);

            _singleCardAddressTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            pageTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            _bodyTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            _actionRequiredTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            _firstCardTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            _cardSubTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));

            _actionRequiredTextView.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.ActionRequiredRed));
            _separator.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));

            _regularTypeface = Typeface.CreateFromAsset(Context.Assets, FontHelper.RegularFontFile);
            var lightTypeface = Typeface.CreateFromAsset(Context.Assets, FontHelper.LightFontFile);

            _firstCardTitleTextView.Typeface = _regularTypeface;
            _cardSubTitleTextView.Typeface = _regularTypeface;

            _singleCardAddressTextView.Typeface = lightTypeface;
            _bodyTextView.Typeface = lightTypeface;
            _actionRequiredTextView.Typeface = lightTypeface;
            pageTitleTextView.Typeface = lightTypeface;

            // Lets the first layout pass check how many lines the body text takes.
            _bodyTextView.ViewTreeObserver.AddOnGlobalLayoutListener(this);

            var set = this.CreateBindingSet<TrackYourOrderPagedView, TrackYourOrderPagedViewModel>();
            set.Bind(pageTitleTextView).To(vm => vm.PageTitle);
            // Binding the view itself sends each new value of the view model property through the
            // setter above, which chooses the layout.
            set.Bind(this).For(v => v.TrackYourOrderAddresses).To(vm => vm.TrackYourOrderAddresses);
            set.Apply();

            return view;
        }

        /// <summary>
        /// Used for one address with several items. It builds one tappable row per distinct
        /// ServiceType, each with that item's icon and card title.
        /// </summary>
        void SetupOneProductMultipleServicesCardView()
        {
            _oneProductMultipleServicesCardLayout.Visibility = ViewStates.Visible;
            _singleCardContentLayout.Visibility = ViewStates.Gone;
            _singleCardAddressTextView.Visibility = ViewStates.Visible;
            _firstCardTopLayout.Visibility = ViewStates.Gone;
            _separator.Visibility = ViewStates.Gone;

            var cardAddress = TrackYourOrderAddresses[0];
            var cardItems = cardAddress.TrackYourOrderItems;

            // Earlier rows are removed so repeated calls don't stack duplicates.
            _oneProductMultipleServicesCardLayout.RemoveAllViews();

            var set = this.CreateBindingSet<TrackYourOrderPagedView, TrackYourOrderPagedViewModel>();
            set.Bind(_singleCardAddressTextView).To(vm => vm.TrackYourOrderAddresses[0].Address);
            set.Apply();

            // GroupBy keeps groups in order of first appearance. For example, items with service
            // types A, B, A give two rows: the first A item, then the B item. FirstOrDefault never
            // returns null here because every group has at least one element.
            var distinctCardItems = cardItems.GroupBy(i => i.ServiceType).Select(z => z.FirstOrDefault());

            foreach (var item in distinctCardItems)
            {
                // The row is inflated against the container only for layout parameters and is
                // attached later by AddView.
                var trackingItem = LayoutInflater.From(_oneProductMultipleServicesCardLayout.Context).Inflate(Resource.Layout.view_track_your_order_multiplesrvices_card_layout_item, _oneProductMultipleServicesCardLayout, false);
                var productIconImageView = trackingItem.FindViewById<ImageView>(Resource.Id.producticon_imageview);
                var serviceAddressTextView = trackingItem.FindViewById<TextView>(Resource.Id.title_textview);

                serviceAddressTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
                serviceAddressTextView.Typeface = Typeface.CreateFromAsset(Context.Assets, FontHelper.RegularFontFile);
                serviceAddressTextView.Text = item.CardTitle;

                productIconImageView.SetImageResource(IconImageNameHelper.GetResourceIdForProductIcon(item.ProductIcon));

                trackingItem.Clickable = true;
                // Each iteration's handler captures its own item, so a tap runs the command of
                // that row's representative item.
                trackingItem.Click += (object sender, System.EventArgs e) =>
                {
                    item.HeaderTappedCommand.Execute();
                };

                _oneProductMultipleServicesCardLayout.AddView(trackingItem);
            }

        }

        /// <summary>
        /// Used for several addresses. It builds one row per address, showing the address text and
        /// a strip of icons, one per distinct ServiceType at that address.
        /// </summary>
        void SetupMultipleProductsMultipleServicesCardView()
        {
            _oneProductMultipleServicesCardLayout.Visibility = ViewStates.Visible;
            _singleCardAddressTextView.Visibility = ViewStates.Gone;
            _singleCardContentLayout.Visibility = ViewStates.Gone;
            _firstCardTopLayout.Visibility = ViewStates.Gone;
            _separator.Visibility = ViewStates.Gone;

            _oneProductMultipleServicesCardLayout.RemoveAllViews();

            foreach (var singleAddress in TrackYourOrderAddresses)
            {
                // Uses the same row layout as the one-product view, but its single icon is hidden
                // and replaced by icons added in code.
                var addressView = LayoutInflater.From(_oneProductMultipleServicesCardLayout.Context).Inflate(Resource.Layout.view_track_your_order_multiplesrvices_card_layout_item, _oneProductMultipleServicesCardLayout, false);
                var imageContainer = addressView.FindViewById<ViewGroup>(Resource.Id.image_container);
                var serviceAddressTextView = addressView.FindViewById<TextView>(Resource.Id.title_textview);

                serviceAddressTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
                serviceAddressTextView.Typeface = Typeface.CreateFromAsset(Context.Assets, FontHelper.RegularFontFile);
                serviceAddressTextView.Text = singleAddress.Address;


                // Converts dp to pixels. At density 2, each icon is 48 by 48 pixels with 16-pixel
                // margins.
                var density = this.Resources.DisplayMetrics.Density;
                var imageWidth = (int)(24 * density); // Convert dp to pixels
                var imageHeight = (int)(24 * density); // Convert dp to pixels
                var initialMargin = (int)(8 * density); // Convert dp to pixels
                var marginOffset = initialMargin;

                var dummyImageView = addressView.FindViewById<ImageView>(Resource.Id.producticon_imageview);
                dummyImageView.Visibility = ViewStates.Gone;

                // Picks one item per ServiceType, so each service type contributes a single icon.
                var distinctProduct = singleAddress.TrackYourOrderItems.GroupBy(i => i.ServiceType).Select(z => z.FirstOrDefault());

                foreach (var product in distinctProduct)
                {
                    var productIconImageView = new ImageView(Context);
                    productIconImageView.SetScaleType(ImageView.ScaleType.FitCenter);

                    var layoutParams = new FrameLayout.LayoutParams(imageWidth, imageHeight);
                    layoutParams.SetMargins(marginOffset, initialMargin, initialMargin, initialMargin);
                    // Each icon moves right by 20dp, less than its 24dp width, so neighbours
                    // overlap by 4dp. At density 2 the left margins run 16, 56, 96 pixels.
                    marginOffset += (int)(20 * density); // Convert dp to pixels
                    layoutParams.Gravity = GravityFlags.CenterVertical;

                    productIconImageView.SetImageResource(IconImageNameHelper.GetResourceIdForProductIcon(product.ProductIcon));

                    imageContainer.AddView(productIconImageView, layoutParams);
                }

                // Asks for a new layout pass after the icons are added.
                imageContainer.RequestLayout();


                // A tap anywhere on the address row runs the first item's command. When the
                // address has no items this is null, which is why the handler uses ?.
                var item = singleAddress.TrackYourOrderItems.FirstOrDefault();
                addressView.Clickable = true;

                addressView.Click += (object sender, System.EventArgs e) =>
                {
                    item?.HeaderTappedCommand.Execute();
                };

                _oneProductMultipleServicesCardLayout.AddView(addressView);
            }

        }

        /// <summary>
        /// Shows the header, content and address of a single card and binds every displayed value
        /// to the first item of the first address.
        /// </summary>
        private void SetupSingleCardView()
        {
            _firstCardTopLayout.Visibility = ViewStates.Visible;
            _oneProductMultipleServicesCardLayout.Visibility = ViewStates.Gone;
            _singleCardContentLayout.Visibility = ViewStates.Visible;
            _singleCardAddressTextView.Visibility = ViewStates.Visible;
            _oneProductMultipleServicesCardLayout.Visibility = ViewStates.Gone;

            var set = this.CreateBindingSet<TrackYourOrderPagedView, TrackYourOrderPagedViewModel>();
            set.Bind(_singleCardAddressTextView).To(vm => vm.TrackYourOrderAddresses[0].Address);
            // Binding the Click event to HeaderTappedCommand makes the whole header tappable.
            set.Bind(_firstCardTopLayout).For("Click").To(vm => vm.TrackYourOrderAddresses[0].TrackYourOrderItems[0].HeaderTappedCommand);
            set.Bind(_firstCardTitleTextView).To(vm => vm.TrackYourOrderAddresses[0].TrackYourOrderItems[0].CardTitle);
            set.Bind(_cardSubTitleTextView).To(vm => vm.TrackYourOrderAddresses[0].TrackYourOrderItems[0].CardSubTitle);
            // The converter decides the subtitle's visibility from its string value.
            set.Bind(_cardSubTitleTextView).For(v => v.Visibility).To(vm => vm.TrackYourOrderAddresses[0].TrackYourOrderItems[0].CardSubTitle).WithConversion(new VisibleOrGoneStringValueConverter());
            set.Bind(_bodyTextView).To(vm => vm.TrackYourOrderAddresses[0].TrackYourOrderItems[0].BodyText);
            set.Bind(this).For(v => v.FirstCardProductIcon).To(vm => vm.TrackYourOrderAddresses[0].TrackYourOrderItems[0].ProductIcon);
            // BodyText is bound both as plain text and through HtmlBody, whose setter renders it
            // as HTML with link handling.
            set.Bind(this).For(v => v.HtmlBody).To(vm => vm.TrackYourOrderAddresses[0].TrackYourOrderItems[0].BodyText);
            set.Bind(_actionRequiredTextView).To(vm => vm.TrackYourOrderAddresses[0].TrackYourOrderItems[0].ActionRequiredText);
            set.Bind(this).For(v => v.IsActionRequired).To(vm => vm.TrackYourOrderAddresses[0].TrackYourOrderItems[0].IsActionRequired);
            // Each new Actions value runs UpdateButtons through the property setter.
            set.Bind(this).For(v => v.Actions).To(vm => vm.TrackYourOrderAddresses[0].TrackYourOrderItems[0].Actions);
            set.Apply();

        }

        /// <summary>
        /// Builds one styled button per action in the button row, each running its action's command
        /// when tapped.
        /// </summary>
        private void UpdateButtons()
        {
            // Clearing first means replacing Actions never duplicates buttons. A null or empty
            // array leaves the row empty.
            _buttonLayout.RemoveAllViews();

            if (Actions != null && Actions.Length > 0)
            {
                foreach (var actionItem in Actions)
                {
                    var button = new Android.Widget.Button(Activity);
                    button.Text = actionItem.Title;
                    // Width 0 with weight 1 makes the buttons share the row width equally. At
                    // density 3, each button is 120 pixels tall with 45-pixel bottom and right
                    // margins.
                    var layoutparam = new LinearLayout.LayoutParams(0, (int)(Activity.Resources.DisplayMetrics.Density * 40));
                    layoutparam.BottomMargin = (int)(Activity.Resources.DisplayMetrics.Density * 15);
                    layoutparam.RightMargin = (int)(Activity.Resources.DisplayMetrics.Density * 15);
                    layoutparam.Weight = 1;
                    button.LayoutParameters = layoutparam;
                    button.SetTextSize(Android.Util.ComplexUnitType.Dip, 16);
                    button.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
                    button.Typeface = _regularTypeface;
                    button.SetLines(1);
                    button.SetMaxLines(1);
                    button.Ellipsize = Android.Text.TextUtils.TruncateAt.End;

                    // Primary buttons get a filled highlight background. Every other type gets an
                    // outline drawable with highlight-coloured text.
                    if (actionItem.ButtonType == CustomerMobile.Core.Models.ButtonType.Primary)
                    {
                        button.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
                        button.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
                    }
                    else
                    {
                        button.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
                        button.SetBackgroundResource(Resource.Drawable.button_outline_border_bg);
                    }

                    _buttonLayout.AddView(button);
                    // Each handler captures its own actionItem, so every button runs its own
                    // command.
                    button.Click += (sender, e) =>
                    {
                        actionItem.ActionButtonCommand.Execute();
                    };
                }
            }
        }

        public void OnGlobalLayout()
        {
            // The listener is removed first, so only the first layout pass does the check. The
            // re-layout caused by assigning HtmlBody then does not call this method again.
            _bodyTextView.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);

            if (_bodyTextView.LineCount > 4)
            {
                // Get the end index of the fourth line
                int lineEndIndex = _bodyTextView.Layout.GetLineEnd(3);

                // GetLineEnd(3) is zero-based, so it gives the end of the fourth line. If that
                // line ends at index 150, the first 147 characters are kept and "..." is added,
                // for 150 characters in total.
                string newText = _bodyTextView.Text.Substring(0, lineEndIndex - 3) + "...";
                // Assigning through HtmlBody renders the shortened text as HTML again, with link
                // handling.
                HtmlBody = newText;
            }

        }
    }
}
