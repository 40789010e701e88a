/*
 * Binds one row of the menu list to a MenuItem. The constructor finds the row's views, styles the
 * title and separator bar, and defers its bindings until the holder has a data context. Title text
 * and the click action bind straight to views. The image name and enabled flag bind to the
 * holder's own properties, whose setters update the icon and the title's opacity.
 */
using System;
using Android.App;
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
  public class MenuItemViewHolder : MvxRecyclerViewHolder
  {
    private TextView _titleTextView;
    private ImageView _imageView;

    public string ImageName
    {
      get
      {
        return _imageName;
      }

      set
      {
        _imageName = value;
        // The value is stored first so the getter already returns the new name when it is passed
        // to the helper.
        int resourceId = IconImageNameHelper.GetResourceIdForMenuChatIcon(ImageName);

        // A positive resource id shows and sets the icon. Zero or a negative id hides the view
        // with Gone, so the row gives the icon no layout space.
        if (resourceId > 0)
        {
          _imageView.Visibility = Android.Views.ViewStates.Visible;
          _imageView.SetImageResource(resourceId);
        }
        else
        {
          _imageView.Visibility = Android.Views.ViewStates.Gone;
        }
      }
    }

    private string _imageName;

    public bool IsEnabled
    {
      get
      {
        return _isEnabled;
      }

      set
      {
        _isEnabled = value;
        // Only the title's alpha changes here, for example false gives 0.5f. The row's click
        // binding is not touched.
        _titleTextView.Alpha = IsEnabled ? 1f : 0.5f;
      }
    }

    private bool _isEnabled;

    private void UpdateImage()
    {
    }

    public MenuItemViewHolder(Activity activity, Android.Views.View itemView, IMvxAndroidBindingContext context)
        : base(itemView, context)
    {
      // The whole row layout is the click target; this local is captured by the DelayBind closure.
      LinearLayout menuItem = itemView.FindViewById<LinearLayout>(Resource.Id.menu_item_layout);
      _titleTextView = itemView.FindViewById<TextView>(Resource.Id.menu_item_title);
      _imageView = itemView.FindViewById<ImageView>(Resource.Id.imageView);
      Android.Views.View separatorBar = itemView.FindViewById<Android.Views.View>(Resource.Id.separatorBar);

      var newLightTypeface = Android.Graphics.Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
      _titleTextView.Typeface = newLightTypeface;
      separatorBar.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.MenuItemSeparatorBar));

      _titleTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.MenuDefaultText));

      // DelayBind runs these bindings once a data context is present, so they attach to the row's
      // MenuItem rather than running at construction.
      this.DelayBind(() =>
            {
              var set = this.CreateBindingSet<MenuItemViewHolder, MenuItem>();
              set.Bind(_titleTextView).To(vm => vm.Title);
              set.Bind(this).For(v => v.ImageName).To(vm => vm.Image);
              set.Bind(menuItem).For("Click").To(vm => vm.Action);
              set.Bind(this).For(v => v.IsEnabled).To(vm => vm.IsEnabled);
              set.Apply();
            });
    }
  }
}
