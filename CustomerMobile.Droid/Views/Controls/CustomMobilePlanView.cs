/*
 * Inflates mobile_plan_layout and attaches it as this LinearLayout's own children, so the view
 * needs no further setup.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace CustomerMobile.Droid.Views.Controls
{
    class CustomMobilePlanView : LinearLayout
    {
        public CustomMobilePlanView(Context context) : base(context) {
            var inflater = LayoutInflater.From(context);
            var view = inflater.Inflate(Resource.Layout.mobile_plan_layout, this);
        }
    }
}
