/*
 * Binds a plainer menu row that shows only a MenuItem's title as link-coloured text in the light
 * font. Unlike the item holder, the title view itself is the click target for the item's Action.
 */
using Android.App;
using Android.Graphics;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Models;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;

namespace CustomerMobile.Droid.Views.Menu
{
  public class MenuLinkViewHolder : MvxRecyclerViewHolder
  {
    public MenuLinkViewHolder(Activity activity, Android.Views.View itemView, IMvxAndroidBindingContext context)
        : base(itemView, context)
    {
      TextView textView = itemView.FindViewById<TextView>(Resource.Id.menu_item_title);

      Typeface newLightTypeface = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
      textView.Typeface = newLightTypeface;
      textView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.MenuLinkText));
      // Bindings wait for the data context, as the row's MenuItem is not known at construction.
      this.DelayBind(() =>
            {
              var set = this.CreateBindingSet<MenuLinkViewHolder, MenuItem>();
              set.Bind(textView).To(vm => vm.Title);
              set.Bind(textView).For("Click").To(vm => vm.Action);
              set.Apply();
            });
    }
  }
}
