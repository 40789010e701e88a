/*
 * Shows a form section's footer as HTML-formatted text. A bindable FooterHtml property on the
 * holder receives FooterText from a FormFooterViewModel. Each time it is set, it stores the string
 * and re-renders it into the footer text view through HtmlTextViewHelper, in the semi-transparent
 * form text colour.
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
using CustomerMobile.Core.ViewModels.Dashboard.Internet;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

using CColors = CustomerMobile.Core.Constants.ColorConstants;

namespace CustomerMobile.Droid.Views.Form
{
    public class FormSectionFooterViewHolder : MvxRecyclerViewHolder
    {
        private string _footerHtml;
        private TextView _footerTextView;
        /// <summary>
        /// A plain string binding on the TextView would not format the HTML, so this property
        /// exists as the binding target.
        /// </summary>
        public string FooterHtml
        {
            get
            {
              return _footerHtml;
            }
            set
            {
                _footerHtml = value;
                // Rendering happens on every set, including a set to null. The colour is read from
                // CoreColorConverter on each call rather than cached.
                HtmlTextViewHelper.SetHtmlString(_footerTextView, value, null, CoreColorConverter.GetColor(CColors.FormSemiTransparentText)); 
            }
        }

        public FormSectionFooterViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
      
            // The text view must be found before the deferred binding applies, because the first
            // FooterHtml set writes into it.
            _footerTextView = view.FindViewById<TextView>(Resource.Id.footerTextView);
          
            Typeface regularTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);
            _footerTextView.Typeface = regularTypeface;
         
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<FormSectionFooterViewHolder, FormFooterViewModel>();
                set.Bind(this).For(v => v.FooterHtml).To(vm => vm.FooterText);
                set.Apply();
            });
        }
    }
}
