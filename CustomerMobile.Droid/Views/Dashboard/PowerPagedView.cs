/*
 * Dashboard page for a power account that keeps the layout and bindings built by
 * BasePastBillPagedView and only sets the power icon in that layout's account icon slot.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using Android.Views.Animations;
using Android.Widget;
using CustomerMobile.Droid.Animations;
using CustomerMobile.Droid.Helpers;
using Android.Graphics;
using AndroidX.Core.Content.Res;
using static Android.Views.View;
using CustomerMobile.Droid.Views.Controls;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Dashboard.Lpg;

namespace CustomerMobile.Droid.Views.Dashboard
{
    [Register("PowerPagedView")]
    public class PowerPagedView : BasePastBillPagedView 
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            // The lookup depends on the base view containing an ImageView with id
            // background_account_icon; without it FindViewById returns null and the next line
            // throws.
            var _backgroundAccountIcon = view.FindViewById<ImageView>(Resource.Id.background_account_icon);

            _backgroundAccountIcon.SetImageResource(Resource.Drawable.power_icon_new);
 
            return view;
        }
    }
}
