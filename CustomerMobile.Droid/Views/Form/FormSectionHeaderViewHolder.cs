/*
 * Styles and binds a form section header row that shows a heading, an optional subheading and a
 * separator line, driven by a FormSectionViewModel. Colours and font are applied in the
 * constructor, and the binding waits for the data context through DelayBind. HideSeparator is a
 * bindable property that shows or hides the separator.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Views.Form;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Form
{
    public class FormSectionHeaderViewHolder : MvxRecyclerViewHolder
    {
        private bool _hideSeparator;
        /// <summary>
        /// Kept as a readonly field assigned in the constructor, so the HideSeparator setter can
        /// reach the view when binding calls it after construction.
        /// </summary>
        private readonly View _separator;

        public bool HideSeparator
        {
            get
            {
                return _hideSeparator;
            }
            set
            {
                _hideSeparator = value;
                // Gone rather than Invisible, so a hidden separator takes up no space in the
                // layout.
                _separator.Visibility = _hideSeparator ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        public FormSectionHeaderViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            LinearLayout linearLayout = view.FindViewById<LinearLayout>(Resource.Id.layout);
            linearLayout.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormBackground));

            TextView headerTextView = view.FindViewById<TextView>(Resource.Id.heading);
            headerTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormSectionHeaderText));
            TextView subHeaderTextView = view.FindViewById<TextView>(Resource.Id.subheading);
            subHeaderTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.FormSectionHeaderSubText));

            var font = Typeface.CreateFromAsset(activity.Assets, Helpers.FontHelper.RegularFontFile);
            headerTextView.Typeface = font;
            subHeaderTextView.Typeface = font;

            _separator = view.FindViewById<View>(Resource.Id.form_separator);
            _separator.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<FormSectionHeaderViewHolder, FormSectionViewModel>();

                set.Bind(headerTextView).To(vm => vm.HeaderText);
                set.Bind(subHeaderTextView).To(vm => vm.SubHeaderText);

                // Both the subheading's text and its visibility are bound to SubHeaderText;
                // VisibleOrGoneStringValueConverter turns the string into the view's visibility.
                set.Bind(subHeaderTextView).For(v => v.Visibility).To(vm => vm.SubHeaderText).WithConversion(new VisibleOrGoneStringValueConverter());

                set.Bind(this).For(v => v.HideSeparator).To(vm => vm.HideSeparator);

                set.Apply();
            });
        }
    }
}
