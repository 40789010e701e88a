/*
 * Renders one planned-maintenance entry in a RecyclerView. The address header is bound directly to
 * the view model, and the list of services below it is built by hand. Services is itself a binding
 * target, so whenever the bound view model supplies a non-null array the setter calls SetViews.
 * SetViews clears the services container and inflates one service view per service, and inside
 * each of those one item view per service item. The activity captured at construction supplies the
 * font assets for that rebuild, and the container found in the constructor is where all of those
 * rows are added.
 */
using Android.App;
using Android.Graphics;
using Android.Widget;
using Android.Views;
using CustomerMobile.Core.ViewModels.Form.MaintenanceAndFaults;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Android.Views.InputMethods;
using MvvmCross.Core;
using CustomerMobile.Core.Constants;
using CustomerMobile.Droid.Converters;
using MvvmCross.Binding.BindingContext;
using CustomerMobile.Droid.Helpers;
using Android.Webkit;
using Android.Text;
using Android.Text.Method;

namespace CustomerMobile.Droid.Views.Form.MaintenanceAndFaults
{
    public class PlannedMaintenanceItemViewHolder : MvxRecyclerViewHolder
    {
        #region Private Fields

        /// <summary>
        /// Kept so SetViews can load typefaces from the activity's assets on every rebuild, long
        /// after the constructor has returned.
        /// </summary>
        private Activity _activity;
        /// <summary>
        /// Container that SetViews empties and refills; it is looked up once in the constructor, so
        /// SetViews depends on the constructor having run first.
        /// </summary>
        private LinearLayout _servicesLayout;

        /// <summary>
        /// Backing field for Services; it holds whatever array the binding last pushed, including
        /// null.
        /// </summary>
        private PlannedMaintenanceServiceViewModel[] _services;

        #endregion

        #region Public Properties

        /// <summary>
        /// Binding target for the view model's Services array; assigning it is what triggers the
        /// manual row rebuild.
        /// </summary>
        public PlannedMaintenanceServiceViewModel[] Services
        {
            get { return _services; }
            set
            {
                _services = value;
                // SetViews reads Services.Length, so it runs only for a non-null array; a null
                // value is stored without touching the existing rows.
                if (Services != null)
                {
                    SetViews();
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Styles the address header once and defers the bindings until a view model is attached;
        /// the per-service rows are built later, by the Services setter.
        /// </summary>
        public PlannedMaintenanceItemViewHolder(Activity activity, Android.Views.View view, IMvxAndroidBindingContext context)
            : base(view, context)
        {
            _activity = activity;

            // These header views are used only here and inside the DelayBind closure, so they stay
            // locals rather than fields.
            var addressHeaderLayout = view.FindViewById<LinearLayout>(Resource.Id.addressHeaderLayout);
            var addressTitleTextView = view.FindViewById<TextView>(Resource.Id.addressTitleTextView);
            var addressTextView = view.FindViewById<TextView>(Resource.Id.addressTextView);
            var addressTopDividerView = view.FindViewById<Android.Views.View>(Resource.Id.addressTopDividerView);
            var addressBottomDividerView = view.FindViewById<Android.Views.View>(Resource.Id.addressBottomDividerView);
            _servicesLayout = view.FindViewById<LinearLayout>(Resource.Id.servicesLayout);

            // The typeface is created from the activity's assets and shared by both header text
            // views.
            var regularTypeFace = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);

            addressTitleTextView.Typeface = regularTypeFace;
            addressTextView.Typeface = regularTypeFace;

            addressTitleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormValueText));
            addressTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormValueText));

            // The top divider is reached through a null-conditional call, so a layout without that
            // view still binds; the other header views are used without that check.
            addressTopDividerView?.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));
            addressBottomDividerView.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));
            addressHeaderLayout.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.PlannedMaintenanceAddressHeaderBackground));

            // DelayBind postpones the binding set until the holder's data context is set, so each
            // recycled holder binds to the PlannedMaintenanceItemViewModel it is currently
            // showing.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<PlannedMaintenanceItemViewHolder, PlannedMaintenanceItemViewModel>();

                set.Bind(addressTitleTextView).For(v => v.Text).To(vm => vm.AddressTitle);
                set.Bind(addressTextView).For(v => v.Text).To(vm => vm.Address);
                // Binding to this rather than to a view routes every new Services array through
                // the property setter, which rebuilds the service rows.
                set.Bind(this).For(v => v.Services).To(vm => vm.Services);

                // Apply activates all three bindings together; until it runs, none of the header
                // text or service rows reflect the view model.
                set.Apply();
            });
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the service rows from Services: each service gets an inflated service view
        /// holding an icon, type, status and a nested list of item views, and then that service
        /// view is appended to _servicesLayout.
        /// </summary>
        private void SetViews()
        {
            // The holder is recycled for other items, so without clearing first the rows for the
            // new Services array would be appended after the old ones.
            _servicesLayout.RemoveAllViews();
            // Both typefaces and the base text colour are created once per rebuild and reused for
            // every row rather than once per view.
            var regularTypeFace = Typeface.CreateFromAsset(_activity.Assets, FontHelper.RegularFontFile);
            var lightTypeFace = Typeface.CreateFromAsset(_activity.Assets, FontHelper.LightFontFile);
            var textColor = CoreColorConverter.GetColor(ColorConstants.FormText);

            // An empty array runs no iterations and leaves the container empty after the clear
            // above.
            for (int i = 0; i < Services.Length; i++)
            {
                var service = Services[i];
                // The parent is passed so the layout's parameters resolve against the container,
                // but attachToRoot is false because the view is attached explicitly by AddView at
                // the end of the loop.
                var serviceView = LayoutInflater.From(_servicesLayout.Context).Inflate(Resource.Layout.form_plannedmaintenance_serviceitem, _servicesLayout, false);
                var serviceItemsLayout = serviceView.FindViewById<LinearLayout>(Resource.Id.serviceItemsLayout);
                var serviceStatusTextView = serviceView.FindViewById<TextView>(Resource.Id.serviceStatusTextView);
                var serviceImageView = serviceView.FindViewById<ImageView>(Resource.Id.serviceImageView);
                // The image is set only when the lookup returns a positive resource id, so a zero
                // or negative result leaves the layout's own image in place.
                var imageId = IconImageNameHelper.GetResourceIdForProductIcon(Services[i].ProductIcon);

                if (imageId > 0)
                {
                    serviceImageView.SetImageResource(imageId);
                }

                var serviceTypeTextView = serviceView.FindViewById<TextView>(Resource.Id.serviceTypeTextView);

                serviceTypeTextView.Typeface = lightTypeFace;
                serviceTypeTextView.SetTextColor(textColor);
                serviceTypeTextView.Text = service.ServiceType;

                // The status styling follows the service's planned flag: with IsMaintenancePlanned
                // true the status uses the regular font in PlannedMaintenanceOrange, and with it
                // false it uses the light font in the same FormText colour as the type label.
                serviceStatusTextView.Typeface = service.IsMaintenancePlanned ? regularTypeFace : lightTypeFace;
                serviceStatusTextView.SetTextColor(service.IsMaintenancePlanned ? CoreColorConverter.GetColor(ColorConstants.PlannedMaintenanceOrange) : textColor);
                serviceStatusTextView.Text = service.PlannedMaintenanceStatusMessage;

                // Each service's ServiceItems is iterated directly, so every service is expected
                // to carry a non-null array; an empty one leaves serviceItemsLayout with no item
                // views.
                for (int j = 0; j < service.ServiceItems.Length; j++)
                {
                    PlannedMaintenanceServiceItemViewModel serviceItem = service.ServiceItems[j];
                    // Item views are inflated against serviceItemsLayout, the nested container
                    // inside the current service view, not against the outer services container.
                    var serviceItemTypeView = LayoutInflater.From(serviceItemsLayout.Context).Inflate(Resource.Layout.form_plannedmaintenace_serviceitems_item, serviceItemsLayout, false);
                    var categoryImageView = serviceItemTypeView.FindViewById<ImageView>(Resource.Id.categoryImageView);
                    // Unlike the product icon above, the category icon is set from the helper's
                    // result without a positive-id check.
                    categoryImageView.SetImageResource(IconImageNameHelper.GetResourceIdForCategoryIcon(serviceItem.Category));

                    var plannedMaintenanceLayout = serviceItemTypeView.FindViewById<LinearLayout>(Resource.Id.plannedMaintenanceLayout);
                    var serviceItemTypeDisplayNameTextView = serviceItemTypeView.FindViewById<TextView>(Resource.Id.serviceItemTypeDisplayNameTextView);

                    TextView serviceItemTypeMaintenanceTextView = serviceItemTypeView.FindViewById<TextView>(Resource.Id.serviceItemTypeMaintenanceTextView);
                    TextView serviceItemTypeMaintenanceValueTextView = serviceItemTypeView.FindViewById<TextView>(Resource.Id.serviceItemTypeMaintenanceValueTextView);

                    TextView alternativeDateTitleTextView = serviceItemTypeView.FindViewById<TextView>(Resource.Id.alternativeDateTitleTextView);
                    TextView alternativeDateValueTextView = serviceItemTypeView.FindViewById<TextView>(Resource.Id.alternativeDateValueTextView);

                    TextView estimatedStartTitleTextView = serviceItemTypeView.FindViewById<TextView>(Resource.Id.estimatedStartTitleTextView);
                    TextView estimatedStartValueTextView = serviceItemTypeView.FindViewById<TextView>(Resource.Id.estimatedStartValueTextView);

                    TextView estimatedFinishTitleTextView = serviceItemTypeView.FindViewById<TextView>(Resource.Id.estimatedFinishTitleTextView);
                    TextView estimatedFinishValueTextView = serviceItemTypeView.FindViewById<TextView>(Resource.Id.estimatedFinishValueTextView);

                    TextView serviceItemTypeMoreInfoTextView = serviceItemTypeView.FindViewById<TextView>(Resource.Id.serviceItemTypeMoreInfoTextView);

                    var serviceItemDividerView = serviceItemTypeView.FindViewById<Android.Views.View>(Resource.Id.serviceItemDividerView);
                    var plannedMaintenanceBottomDivider = serviceItemTypeView.FindViewById<Android.Views.View>(Resource.Id.plannedMaintenanceBottomDivider);
                    var alternativeDateTopDivider = serviceItemTypeView.FindViewById<Android.Views.View>(Resource.Id.alternativeDateTopDivider);
                    var estimatedStartTopDividerView = serviceItemTypeView.FindViewById<Android.Views.View>(Resource.Id.estimatedStartTopDivider);
                    var estimatedFinishTopDivider = serviceItemTypeView.FindViewById<Android.Views.View>(Resource.Id.estimatedFinishTopDivider);
                    var plannedMaintenanceTopDivider = serviceItemTypeView.FindViewById<Android.Views.View>(Resource.Id.plannedMaintenanceTopDivider);

                    // Every item label and value uses the light font and the base text colour;
                    // only the more-info label differs, using the highlight colour.
                    serviceItemTypeDisplayNameTextView.Typeface = lightTypeFace;
                    serviceItemTypeMaintenanceTextView.Typeface = lightTypeFace;
                    serviceItemTypeMaintenanceValueTextView.Typeface = lightTypeFace;
                    alternativeDateTitleTextView.Typeface = lightTypeFace;
                    alternativeDateValueTextView.Typeface = lightTypeFace;
                    estimatedStartTitleTextView.Typeface = lightTypeFace;
                    estimatedStartValueTextView.Typeface = lightTypeFace;
                    estimatedFinishTitleTextView.Typeface = lightTypeFace;
                    estimatedFinishValueTextView.Typeface = lightTypeFace;
                    serviceItemTypeMoreInfoTextView.Typeface = lightTypeFace;

                    serviceItemTypeDisplayNameTextView.SetTextColor(textColor);
                    serviceItemTypeMaintenanceTextView.SetTextColor(textColor);
                    serviceItemTypeMaintenanceValueTextView.SetTextColor(textColor);
                    alternativeDateTitleTextView.SetTextColor(textColor);
                    alternativeDateValueTextView.SetTextColor(textColor);
                    estimatedStartTitleTextView.SetTextColor(textColor);
                    estimatedStartValueTextView.SetTextColor(textColor);
                    estimatedFinishTitleTextView.SetTextColor(textColor);
                    estimatedFinishValueTextView.SetTextColor(textColor);
                    serviceItemTypeMoreInfoTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));

                    serviceItemDividerView.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));
                    plannedMaintenanceBottomDivider.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));
                    alternativeDateTopDivider.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));
                    estimatedStartTopDividerView.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));
                    estimatedFinishTopDivider.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));
                    plannedMaintenanceTopDivider.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));

                    serviceItemTypeDisplayNameTextView.Text = serviceItem.DisplayName;
                    // The planned-maintenance block is shown only for items whose
                    // IsMaintenancePlanned is true. Gone also removes its space, so items without
                    // planned maintenance take up less height.
                    plannedMaintenanceLayout.Visibility = serviceItem.IsMaintenancePlanned ? ViewStates.Visible : ViewStates.Gone;
                    serviceItemTypeMaintenanceTextView.Text = serviceItem.PlannedMaintenanceTitle;
                    serviceItemTypeMaintenanceValueTextView.Text = serviceItem.PlannedMaintenanceValue;
                    alternativeDateTitleTextView.Text = serviceItem.AlternativeDateTitle;
                    alternativeDateValueTextView.Text = serviceItem.AlternativeDateValue;
                    estimatedStartTitleTextView.Text = serviceItem.EstimatedStartTitle;
                    estimatedStartValueTextView.Text = serviceItem.EstimatedStartValue;
                    estimatedFinishTitleTextView.Text = serviceItem.EstimatedFinishTitle;
                    estimatedFinishValueTextView.Text = serviceItem.EstimatedFinishValue;
                    serviceItemTypeMoreInfoTextView.Text = serviceItem.MoreInfoTitle;
                    // serviceItem is declared inside the loop, so each handler captures its own
                    // item and runs that item's MoreInfoCommand, not the command of the last item
                    // in the loop.
                    serviceItemTypeMoreInfoTextView.Click += (sender, e) =>
                    {
                        serviceItem.MoreInfoCommand.Execute();
                    };

                    // Each item view is attached only after all its fonts, colours, texts and
                    // click handler are set.
                    serviceItemsLayout.AddView(serviceItemTypeView);
                }

                // The service view joins the outer container only after its nested item list is
                // complete.
                _servicesLayout.AddView(serviceView);
            }
        }

        #endregion
    }
}
