/*
 * Provides the shared recycler row for a single choice in a form: a description, a cost and a
 * radio button. The constructor styles the views and binds the two text views, plus the holder's
 * own IsSelected property, to a FormRadioButtonLineItemViewModel. Setting IsSelected copies the
 * value onto the radio button, so the view model controls the checked state. Subclasses can reach
 * the radio button and the selection field because both are protected.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

using CColors = CustomerMobile.Core.Constants.ColorConstants;

namespace CustomerMobile.Droid.Views.Form
{
    public class FormRadioButtonLineItemViewHolder : MvxRecyclerViewHolder
    {
        /// <summary>
        /// Assigned in the constructor before the deferred bindings can run, so the IsSelected
        /// setter always finds a button.
        /// </summary>
        protected AppCompatRadioButton _radioButton;

        protected bool _isSelected;
        /// <summary>
        /// Binding target for the view model's IsSelected. The setter stores the value and sets
        /// Checked in the same call, so the field and the button stay equal.
        /// </summary>
        public virtual bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                _radioButton.Checked = value;
            }
        }

        public FormRadioButtonLineItemViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            var packDescriptionTextView = view.FindViewById<TextView>(Resource.Id.packDescriptionTextView);
            var packCostTextView = view.FindViewById<TextView>(Resource.Id.packCostTextView);
            _radioButton = view.FindViewById<AppCompatRadioButton>(Resource.Id.radioButton);

            var separator = view.FindViewById<View>(Resource.Id.separatorView);
            // The button is made non-clickable, so a tap on it does not toggle it by itself. Its
            // checked state changes only through IsSelected.
            _radioButton.Clickable = false;
            Typeface lightTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            packDescriptionTextView.Typeface = lightTypeface;

            Typeface regularTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
            packCostTextView.Typeface = regularTypeface;

            packDescriptionTextView.SetTextColor(CoreColorConverter.GetColor(CColors.FormText));
            packCostTextView.SetTextColor(CoreColorConverter.GetColor(CColors.FormText));
            separator.SetBackgroundColor(CoreColorConverter.GetColor(CColors.FormSeparator));

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<FormRadioButtonLineItemViewHolder, FormRadioButtonLineItemViewModel>();
                set.Bind(packDescriptionTextView).To(vm => vm.TitleText);
                set.Bind(packCostTextView).To(vm => vm.ValueText);
                // Binds to the holder itself rather than to the radio button, so the value always
                // passes through the IsSelected setter.
                set.Bind(this).For(v => v.IsSelected).To(vm => vm.IsSelected);
                set.Apply();
            });
        }
    }
}
