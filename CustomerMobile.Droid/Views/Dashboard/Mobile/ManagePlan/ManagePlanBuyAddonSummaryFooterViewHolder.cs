/*
 * Recycler footer that shows HTML text from its view model. The constructor finds and styles the
 * text view, then defers binding until a data context exists. Each HtmlText update re-renders the
 * HTML, and tapped links go to the view model's PerformHtmlAction.
 */
using System.Linq.Expressions;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.ViewModels.Dashboard.Mobile.ManagePlan;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Binding.BindingContext;
using CustomerMobile.Core.Constants;

namespace CustomerMobile.Droid.Views.Dashboard.Mobile.ManagePlan
{
    public class ManagePlanBuyAddonSummaryFooterViewHolder : MvxRecyclerViewHolder
    {
        string _htmlText;
        TextView _footerTextView;

        public string HtmlText
        {
            get { return _htmlText; }
            set
            {
                // Each assignment rebuilds the rendered text and a new link command. The text view
                // must already be assigned, which the constructor does before any binding can
                // fire.
                _htmlText = value;                
                // The link handler casts DataContext with as, so it relies on the context being a
                // ManagePlanBuyAddonSummaryFooterViewModel when a link is tapped.
                HtmlTextViewHelper.SetHtmlString(_footerTextView, value, new MvxCommand<string>((string linkText) =>
                {
                    (DataContext as ManagePlanBuyAddonSummaryFooterViewModel).PerformHtmlAction(linkText);
                }),
                                                 CoreColorConverter.GetColor(ColorConstants.FormSemiTransparentText));
            }
        }

        public ManagePlanBuyAddonSummaryFooterViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            _footerTextView = view.FindViewById<TextView>(Resource.Id.footer_text_view);
            _footerTextView.Typeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.RegularFontFile);

            // DelayBind holds the binding until the holder receives its DataContext, so HtmlText
            // is first set with real view model data.
            this.DelayBind(() => {
                var bindingSet = this.CreateBindingSet<ManagePlanBuyAddonSummaryFooterViewHolder, ManagePlanBuyAddonSummaryFooterViewModel>();
                bindingSet.Bind(this).For(v => v.HtmlText).To(vm => vm.HtmlText);
                bindingSet.Apply();



            });
        }

    }
}
