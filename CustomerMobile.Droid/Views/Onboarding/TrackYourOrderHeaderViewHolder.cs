/*
 * Fills the header row of the order tracking list with an HTML title, a product icon and an
 * optional description. The constructor finds the views and styles the two text views, then waits
 * for a data context before binding. From then on, Title, ProductIcon, Description and
 * DescriptionVisible on the view model each push into a property here, and its setter updates the
 * matching view. DescriptionVisible switches between the description container and a padding
 * container, so exactly one of the two is shown.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.ViewModels.Onboarding.TrackYourOrder;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Core.Constants;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Onboarding
{
    public class TrackYourOrderHeaderViewHolder : BaseTrackYourOrderAnimatingItemViewHolder
    {
        private TextView _titleTextView;
        private ImageView _productIconImageView;
        private TextView _descriptionTextView;

        private ViewGroup _descriptionContainer;
        private ViewGroup _paddingContainer;

        private string _productIcon;
        private string _htmlTitle;
        private string _description;
        private bool _descriptionVisible;

        public string ProductIcon
        {
            get
            {
                return _productIcon;
            }
            set
            {
                _productIcon = value;

                if (!string.IsNullOrWhiteSpace(ProductIcon))
                {
                    // The helper maps the icon name to a drawable resource id, while a null or
                    // whitespace name leaves the previous image in place.
                    _productIconImageView.SetImageResource(IconImageNameHelper.GetResourceIdForProductIcon(ProductIcon));
                }
            }
        }

        public string HtmlTitle
        {
            get
            {
                return _htmlTitle;
            }
            set
            {
                _htmlTitle = value;

                if (!string.IsNullOrWhiteSpace(HtmlTitle))
                {
                    HtmlTextViewHelper.SetHtmlString(_titleTextView, HtmlTitle, new MvvmCross.Commands.MvxCommand(() =>
                    {
                    }));
                }
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                // Written straight to the view with no whitespace check, unlike the icon and title
                // setters.
                _descriptionTextView.Text = _description;
            }
        }

        public bool DescriptionVisible
        {
            get
            {
                return _descriptionVisible;
            }
            set
            {
                _descriptionVisible = value;
                // True shows the description and removes the padding container, false does the
                // reverse, so after every set exactly one of the two is visible.
                if (value == true)
                {
                    _descriptionContainer.Visibility = ViewStates.Visible;
                    _paddingContainer.Visibility = ViewStates.Gone;
                }
                else
                {
                    _descriptionContainer.Visibility = ViewStates.Gone;
                    _paddingContainer.Visibility = ViewStates.Visible;
                }
            }
        }

        public TrackYourOrderHeaderViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            // All five lookups must finish before the bindings fire, because the setters write
            // into these views.
            _titleTextView = view.FindViewById<TextView>(Resource.Id.textview_title);
            _productIconImageView = view.FindViewById<ImageView>(Resource.Id.iv_product_icon);
            _descriptionTextView = view.FindViewById<TextView>(Resource.Id.description);
            _descriptionContainer = view.FindViewById<ViewGroup>(Resource.Id.description_container);
            _paddingContainer = view.FindViewById<ViewGroup>(Resource.Id.padding_container);

            _titleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            _titleTextView.Typeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);

            _descriptionTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormText));
            _descriptionTextView.Typeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            // Draws the description at half opacity over the same form text color the title uses.
            _descriptionTextView.Alpha = 0.5f;

            // The binding set is built only once a view model is attached as the data context, so
            // the bindings target that view model's properties.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<TrackYourOrderHeaderViewHolder, TrackYourOrderHeaderViewModel>();
                set.Bind(this).For(v => v.HtmlTitle).To(vm => vm.Title);
                set.Bind(this).For(v => v.ProductIcon).To(vm => vm.ProductIcon);
                set.Bind(this).For(v => v.Description).To(vm => vm.Description);
                set.Bind(this).For(v => v.DescriptionVisible).To(vm => vm.DescriptionVisible);
                set.Apply();
            });


        }
    }
}
