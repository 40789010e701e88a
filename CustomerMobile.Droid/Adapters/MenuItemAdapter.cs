/*
 * Binds a recycler list of menu entries to two row layouts, one for plain menu items and one for
 * links. GetItemViewType returns a layout resource id as the view type. OnCreateViewHolder then
 * inflates that same id and wraps the row in the matching view holder, giving each row a fresh
 * binding context and the activity passed at construction.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using AndroidX.RecyclerView.Widget;

using MvvmCross;
using MvvmCross.Binding;
using MvvmCross.Binding.Extensions;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using CustomerMobile.Droid.Views.Menu;
using CustomerMobile.Core;
using CustomerMobile.Core.Models;
using CustomerMobile.Core.Models.Menu;
using CustomerMobile.Droid.Views.General;
using Android.Content;
using AndroidX.Core.App;
namespace CustomerMobile.Droid.Adapters
{
    public class MenuItemAdapter : MvxRecyclerAdapter
    {
        private Activity _activity;

        /// <summary>
        /// The layout ids also serve as the view type codes, so the value GetItemViewType returns
        /// can be inflated directly.
        /// </summary>
        private const int _menuItem = Resource.Layout.menu_item;
        private const int _menuLink = Resource.Layout.menu_link;

        /// <summary>
        /// The activity must be an MvxActivity whose binding context is an
        /// IMvxAndroidBindingContext, otherwise one of these casts throws.
        /// </summary>
        public MenuItemAdapter(Activity activity) : base((IMvxAndroidBindingContext)((MvxActivity)activity).BindingContext) 
        {
            _activity = activity;

        }


        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {

            var itemView = LayoutInflater.From(parent.Context).Inflate(viewType, parent, false);

            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            MvxRecyclerViewHolder viewHolder;
            if (viewType == _menuItem)
            {
                 viewHolder = new MenuItemViewHolder(_activity,itemView, bindingContext);
            }
            else
            {
                 // Any view type other than the menu item layout gets a link holder, so the two
                 // branches must stay in step with GetItemViewType.
                 viewHolder = new MenuLinkViewHolder(_activity,itemView, bindingContext);

            }
           

            return viewHolder;
        }

        public override int GetItemViewType(int position)
        {
            var itemViewType = _menuItem;
            if (ItemsSource != null)
            {
                // The comparison is on the exact runtime type, so a subclass of MenuLink, a null
                // entry or a missing ItemsSource all fall back to the menu item layout.
                if (ItemsSource.ElementAt(position) != null && ItemsSource.ElementAt(position).GetType() == typeof(MenuLink))
                {
                    itemViewType = _menuLink;
                }
            }
            return itemViewType;
        }
    }
}
