/*
 * MvvmCross recycler adapter that inflates one account switcher row per item and hands it to an
 * AccountSwitcherItemViewHolder with a binding context of its own.
 */
using Android.App;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using CustomerMobile.Droid.Views.Dashboard;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;

namespace CustomerMobile.Droid.Adapters
{
    public class AccountSwitcherRecyclerViewAdapter : MvxRecyclerAdapter
    {
        private Activity _activity;

        /// <summary>
        /// The cast needs an MvxActivity; any other activity throws InvalidCastException before the
        /// adapter is built.
        /// </summary>
        public AccountSwitcherRecyclerViewAdapter(Activity activity) : base((IMvxAndroidBindingContext)((MvxActivity)activity).BindingContext)
        {
            _activity = activity;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.AccountSwitcherItemLayout, parent, false);
            // Each row gets a fresh binding context that shares the adapter's inflater holder, so
            // rows bind independently of one another.
            var bindingContext = new MvxAndroidBindingContext(parent.Context, BindingContext.LayoutInflaterHolder);
            return new AccountSwitcherItemViewHolder(_activity, itemView, bindingContext);
        }
    }
}
