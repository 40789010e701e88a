/*
 * Fragment for the drawer menu. OnCreateView inflates the layout, styles the user name and log-out
 * text, attaches a MenuItemAdapter to the recycler, and binds the list, the log-out click and
 * text, and the user name to MenuViewModel. The close button and the command handed to the view
 * model both close the drawer by casting the host Activity to DashboardView, so the fragment must
 * live in that activity. OnDestroy removes the click handler that OnCreateView added.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using CustomerMobile.Core.ViewModels;
using CustomerMobile.Droid.Adapters;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Views.Dashboard;
using CustomerMobile.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Views.Fragments;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Core.Constants;

namespace CustomerMobile.Droid.Views.Menu
{
  [Android.Runtime.Register("MenuView")]
  public class MenuView : MvxFragment<MenuViewModel>
  {
    private TextView _displayNameTextView;
    private TextView _logOutLinkTextView;
    private ImageView _backButtonImageView;
    private MvxRecyclerView _recyclerView;
    private MenuItemAdapter _recyclerAdapter;

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      // The base result is discarded; the view returned is the one inflated below.
      base.OnCreateView(inflater, container, savedInstanceState);

      // attachToRoot is false because the container adds the returned view itself.
      var view = inflater.Inflate(Resource.Layout.menu_view, container, false);

      _displayNameTextView = view.FindViewById<TextView>(Resource.Id.menu_user_display_name);
      _logOutLinkTextView = view.FindViewById<TextView>(Resource.Id.menu_log_out_link);
      _backButtonImageView = view.FindViewById<ImageView>(Resource.Id.menu_close_button);
      _recyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.recycler);

      _backButtonImageView.Click += BackButtonPressed;

      var typeface = Android.Graphics.Typeface.CreateFromAsset(Activity.Assets, FontHelper.LightFontFile);
      _displayNameTextView.Typeface = typeface;
      _logOutLinkTextView.Typeface = typeface;
      _logOutLinkTextView.SetTextColor(CoreColorConverter.GetColor(ColorConstants.MenuLinkText));

      // The adapter is set before the bindings apply, so the bound MenuItems feed this adapter.
      _recyclerAdapter = new MenuItemAdapter(Activity);
      _recyclerView.SetAdapter(_recyclerAdapter);

      var set = this.CreateBindingSet<MenuView, MenuViewModel>();

      set.Bind(_recyclerView).For(v => v.ItemsSource).To(vm => vm.MenuItems);
      set.Bind(_logOutLinkTextView).For("Click").To(vm => vm.LogOut);
      set.Bind(_logOutLinkTextView).For(v => v.Text).To(vm => vm.LogOutButtonText);
      set.Bind(_displayNameTextView).For(v => v.Text).To(vm => vm.UserName);

      set.Apply();

      // The getter builds a new MvxCommand on every read; this line reads it once and stores that
      // instance on the view model.
      ViewModel.ChatItemClickedCommand = ChatItemClickedCommand;

      return view;
    }

    /// <summary>
    /// The cast throws InvalidCastException if the host activity is not a DashboardView.
    /// </summary>
    private void BackButtonPressed(object sender, System.EventArgs e)
    {
      ((DashboardView)Activity).CloseDrawerNavigation();
    }

    private IMvxCommand ChatItemClickedCommand
    {
      get
      {
        return new MvxCommand(() =>
        {
          ((DashboardView)Activity).CloseDrawerNavigation();
        });
      }
    }

    public override void OnDestroy()
    {
      // This pairs with the subscription in OnCreateView, so the image view holds no handler after
      // the fragment is destroyed.
      _backButtonImageView.Click -= BackButtonPressed;
      base.OnDestroy();
    }
  }
}
