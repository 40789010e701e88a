/*
 * Fragment that lists planned maintenance sections in a recycler view, or shows a message when
 * there are none. OnCreateView inflates and styles the layout and attaches a
 * FormRecyclerViewAdapter. It then binds the items, item clicks, message text and
 * HasPlannedMaintenance flag to PlannedMaintenanceViewModel. Each change to that flag runs
 * ToggleContent, which keeps exactly one of the list and the message visible.
 */
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core;
using CustomerMobile.Core.ViewModels.MaintenanceAndFaults;
using CustomerMobile.Droid.Adapters;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Views.Fragments;

namespace CustomerMobile.Droid.Views.MaintenanceAndFaults
{
    using Constants = CustomerMobile.Core.Constants;
    [Register(nameof(PlannedMaintenanceView))]
    public class PlannedMaintenanceView : MvxFragment
    {
        private TextView _noPlannedMaintenanceTextView;
        private MvxRecyclerView _recyclerView;

        private bool _hasPlannedMaintenance;
        
        public bool HasPlannedMaintenance
        {
            get => _hasPlannedMaintenance;
            set
            {
                _hasPlannedMaintenance = value;
                ToggleContent();
            }
        }
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            var view = inflater.Inflate(Resource.Layout.PlannedMaintenanceView, container, false);
            
            _noPlannedMaintenanceTextView = view.FindViewById<TextView>(Resource.Id.PlannedMaintenanceView_NoPlannedMaintenanceTextView);
            _noPlannedMaintenanceTextView.SetTextColor(Constants.ColorConstants.FormText.GetColor());
            _noPlannedMaintenanceTextView.Typeface = Typeface.CreateFromAsset(Activity.Assets, FontHelper.LightFontFile);
            
            var baseLayout = view.FindViewById<LinearLayout>(Resource.Id.PlannedMaintenanceView_BaseLayout);
            baseLayout.SetBackgroundColor(Constants.ColorConstants.FormBackground.GetColor());
            
            _recyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.PlannedMaintenanceView_RecyclerView);
            // The adapter takes an Activity, so Context is cast; this holds only while the
            // fragment is attached to an activity.
            var recyclerViewAdapter = new FormRecyclerViewAdapter((Android.App.Activity)Context);
            _recyclerView.Adapter = recyclerViewAdapter;
            
            var set = this.CreateBindingSet<PlannedMaintenanceView, PlannedMaintenanceViewModel>();
            set.Bind(recyclerViewAdapter).For(v => v.ItemsSource).To(vm => vm.Sections);
            set.Bind(recyclerViewAdapter).For(v => v.ItemClick).To(vm => vm.ItemSelectedCommand);
            // Binding to the fragment's own property sends every change through the setter and on
            // into ToggleContent.
            set.Bind(this).For(v => v.HasPlannedMaintenance).To(vm => vm.HasPlannedMaintenance);
            set.Bind(_noPlannedMaintenanceTextView).To(vm => vm.NoPlannedMaintenanceMessage);
            set.Apply();

            return view;
        }

        /// <summary>
        /// Needs both fields from OnCreateView, so it works only after that method has found them,
        /// which is where the binding that calls it is made. For example, true shows the list and
        /// hides the message, and false does the reverse.
        /// </summary>
        public void ToggleContent()
        {
            _recyclerView.Visibility = HasPlannedMaintenance ? ViewStates.Visible : ViewStates.Gone;
            _noPlannedMaintenanceTextView.Visibility = HasPlannedMaintenance ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}
