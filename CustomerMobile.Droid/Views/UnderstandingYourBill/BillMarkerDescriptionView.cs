/*
 * Shows one bill marker as a fragment bound to a BillMarkerViewModel. The title goes into the
 * marker text view, and the description is rendered as HTML; when a link in it is tapped, the link
 * text is handed to the view model's PerformHtmlAction. The selected flag swaps the container's
 * background drawable. OnCreateView must look up the view fields before it applies the bindings,
 * because the Description and IsSelected setters write straight into those views.
 */
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.UnderstandingYourBill;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Base;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

namespace CustomerMobile.Droid.Views.UnderstandingYourBill
{
    [Android.Runtime.Register("BillMarkerDescriptionView")]
    public class BillMarkerDescriptionView : MvxFragment
    {
        private LinearLayout _containerLayout;
        private TextView _descriptionTextView;
        private bool _isSelected;
        private string _description;

        /// <summary>
        /// Every assignment restyles the container, even when the value is unchanged, so this may
        /// only be set after OnCreateView has assigned _containerLayout.
        /// </summary>
        public bool IsSelected {
            get {
                return _isSelected;
            }
            set {
                _isSelected = value;
                UpdateView ();
            }
        }

        public string Description {
            get {
                return _description;
            }
            set {
                _description = value;
                // A null, empty or whitespace description leaves whatever text the view already
                // shows; only non-blank HTML replaces it.
                if (!string.IsNullOrWhiteSpace (Description)) {
                    _descriptionTextView.SetHtmlString (Description, new MvxCommand<string> ((linkText) => (ViewModel as BillMarkerViewModel).PerformHtmlAction (linkText)));
                }
            }
        }

        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView (inflater, container, savedInstanceState);

            // attachToRoot is false because the fragment manager attaches the returned view to the
            // container itself.
            var view = inflater.Inflate (Resource.Layout.view_bill_marker_description, container, false);
            // Get the controls
            _containerLayout = view.FindViewById<LinearLayout> (Resource.Id.containerLinearLayout);
            var markerImageTextView = view.FindViewById<TextView> (Resource.Id.markerImageTextView);
            _descriptionTextView = view.FindViewById<TextView> (Resource.Id.descriptionTextView);

            // Set the colors
            markerImageTextView.SetTextColor (ColorConstants.FormText.GetColor ());
            _descriptionTextView.SetTextColor (ColorConstants.FormText.GetColor ());

            markerImageTextView.Typeface = Typeface.CreateFromAsset (Activity.Assets, FontHelper.RegularFontFile);
            _descriptionTextView.Typeface = Typeface.CreateFromAsset (Activity.Assets, FontHelper.LightFontFile);

            // Create the bindings
            var set = this.CreateBindingSet<BillMarkerDescriptionView, BillMarkerViewModel> ();
            set.Bind (markerImageTextView).To (vm => vm.Title);
            set.Bind (this).For (v => v.Description).To (vm => vm.Description);
            set.Bind (this).For (v => v.IsSelected).To (vm => vm.IsSelected);
            // Applying the set pushes the current view-model values, so the setters run now, after
            // the fields they use have been assigned.
            set.Apply ();

            return view;
        }

        private void UpdateView ()
        {
            _containerLayout.SetBackgroundResource (IsSelected ? Resource.Drawable.bg_button_bill_marker_selected : Resource.Drawable.bg_button_bill_marker_non_selected);
        }
    }
}
