/*
 * Styles a list-row button and binds it to a FormButtonViewModel, so taps run the view model's
 * Action, its Title becomes the button text and its ButtonType picks one of two colour schemes.
 * The constructor applies the font and a starting scheme right away, then defers the bindings with
 * DelayBind until a view model is attached; the ButtonType binding then drives the property
 * setter, which restyles _button.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Models;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.DroidX.RecyclerView;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Form;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Binding.Bindings;

namespace CustomerMobile.Droid.Views.Form
{
    public class FormButtonViewHolder : MvxRecyclerViewHolder
    {
        private Button _button;
        private ButtonType _buttonType;

        /// <summary>
        /// Setting this restyles the button at once, so _button must already be found; the
        /// constructor assigns it before any binding can reach this setter.
        /// </summary>
        public ButtonType ButtonType
        {
            get => _buttonType;
            set
            {
                _buttonType = value;
                switch (ButtonType)
                {
                    case ButtonType.Outline:
                        _button.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
                        _button.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
                        break;
                    // Every type other than Outline gets highlight-coloured text on the white
                    // rounded background drawable instead of a flat colour.
                    default:
                        _button.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
                        _button.SetBackgroundResource(CustomerMobile.Droid.Resource.Drawable.bg_white_rounded_rect);
                        break;
                }
            }
        }

        public FormButtonViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            _button = view.FindViewById<Button>(Resource.Id.button);
            var fontFamily = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
            _button.Typeface = fontFamily;
            // These starting colours match the Outline scheme and stay in place until the bound
            // ButtonType value arrives.
            _button.SetTextColor(CoreColorConverter.GetColor(ColorConstants.DefaultText));
            _button.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.DefaultHighlightColor));
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<FormButtonViewHolder, FormButtonViewModel>();
                set.Bind(_button).For("Click").To(vm => vm.Action);
                set.Bind(_button).For(v => v.Text).To(vm => vm.Title);
                set.Bind(this).For(v => v.ButtonType).To(vm => vm.ButtonType);
                set.Apply();
            });
        }
    }
}
