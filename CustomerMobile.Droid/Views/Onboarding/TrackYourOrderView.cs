/*
 * Fragment that hosts the order tracking list in a recycler view. OnCreateView inflates the layout
 * and attaches an adapter, binding its items to the view model's Sections and its item clicks to
 * ItemSelectedCommand. showAnimated asks the view model to run its animation command, and
 * IsFormHidden switches the list's visibility.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Onboarding.TrackYourOrder;
using CustomerMobile.Droid.Adapters;
using CustomerMobile.Droid.Converters;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Views.Fragments;

namespace CustomerMobile.Droid.Views.Onboarding
{
    [Register("TrackYourOrderView")]
    public class TrackYourOrderView : MvxFragment, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private MvxRecyclerView _recyclerView;
        private LinearLayout _formLayout;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Must run before CreateBindingSet below, which needs the fragment's binding context.
            this.EnsureBindingContextIsSet(inflater);
            View view = inflater.Inflate(Resource.Layout.fragment_trackyourorder, container, false);
            _formLayout = view.FindViewById<LinearLayout>(Resource.Id.layout_form);
            _formLayout.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormBackground));
            _recyclerView = view.FindViewById<MvxRecyclerView>(Resource.Id.form_recyclerview);
            FormRecyclerViewAdapter adapter = new FormRecyclerViewAdapter(Activity);
            _recyclerView.SetAdapter(adapter);

            var set = this.CreateBindingSet<TrackYourOrderView, TrackYourOrderViewModel>();
            set.Bind(adapter).For(v => v.ItemsSource).To(vm => vm.Sections);
            set.Bind(adapter).For(v => v.ItemClick).To(vm => vm.ItemSelectedCommand);
            set.Apply();

            // Applied after the FormBackground color above, so this is the color the layout ends
            // up with.
            _formLayout.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.DefaultBackgroundColor));

            // Registers this fragment, so OnGlobalLayout is called after each layout pass of the
            // form.
            _formLayout.ViewTreeObserver.AddOnGlobalLayoutListener(this);

            return view;
        }

        public void showAnimated()
        {
            (ViewModel as TrackYourOrderViewModel).TriggerAnimationCommand.Execute();
        }

        public void OnGlobalLayout()
        {
        }

        public bool IsFormHidden
        {
            // Reports hidden for both Invisible and Gone, while the setter only uses Invisible,
            // which keeps the list's space in the layout.
            get { return _recyclerView.Visibility != ViewStates.Visible; }
            set { _recyclerView.Visibility = value ? ViewStates.Invisible : ViewStates.Visible; }
        }
    }
}
