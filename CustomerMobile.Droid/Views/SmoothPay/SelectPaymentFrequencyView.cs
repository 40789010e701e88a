/*
 * Shows the payment-frequency step: a step header plus one selectable option for each entry of
 * SelectableViewModels, all bound from SelectPaymentFrequencyViewModel. Binding calls the two
 * property setters. Each setter clears its container in the holder and rebuilds it from the new
 * value, so the holder is created before the bindings are applied.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Controls;
using CustomerMobile.Core.ViewModels.SmoothPay;
using CustomerMobile.Droid.Views.Controls;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using CustomerMobile.Droid.Utilities;

namespace CustomerMobile.Droid.Views.SmoothPay
{
    [Register("SelectPaymentFrequencyView")]
    public class SelectPaymentFrequencyView : MvxFragment
    {
        /// <summary>
        /// Created in OnCreateView before the bindings apply, since both setters read its
        /// containers.
        /// </summary>
        ChoosePaymentFrequencyStepViewHolder ViewHolder;

        private SelectableViewModel[] _selectableViewModels;
        public SelectableViewModel[] SelectableViewModels
        {
            get { return _selectableViewModels; }
            set
            {
                _selectableViewModels = value;
                LoadSelectableViewModels();
            }
        }

        private StepViewModel _stepViewModel;
        public StepViewModel StepViewModel
        {
            get { return _stepViewModel; }
            set
            {
                _stepViewModel = value;
                LoadStepViewModel();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);
            ViewHolder = new ChoosePaymentFrequencyStepViewHolder(inflater, container);

            var set = this.CreateBindingSet<SelectPaymentFrequencyView, SelectPaymentFrequencyViewModel>();
            set.Bind(this)
                .For(c => c.SelectableViewModels)
                .To(vm => vm.SelectableViewModels);
            set.Bind(this)
                .For(c => c.StepViewModel)
                .To(vm => vm.StepViewModel);

            set.Apply();

            return ViewHolder.MainView;
        }

        private void LoadStepViewModel()
        {
            // Clearing first means a new StepViewModel replaces the header rather than adding a
            // second one.
            ViewHolder.StepViewContainer.RemoveAllViews();

            var context = new MvxAndroidBindingContext(Context, null, null);
            context.DataContext = StepViewModel;

            var stepViewHolder = StepViewHolder.Inflate(Context, context);
            ViewHolder.StepViewContainer.AddView(stepViewHolder.MainView);
        }

        private void LoadSelectableViewModels()
        {
            ViewHolder.FrequencyContainer.RemoveAllViews();

            foreach (var selectableViewModel in SelectableViewModels)
            {
                // Each option gets its own binding context whose DataContext is that option's view
                // model, so its bindings target that entry alone.
                var viewContext = new MvxAndroidBindingContext(Context, null, null);
                viewContext.DataContext = selectableViewModel;
                var selectableViewHolder = SelectableViewHolder.Inflate(Context, Resource.Layout.view_selectable, viewContext);
                // Width 0 with weight 1 makes the options share the container's width equally in a
                // horizontal LinearLayout; for example, three options each take a third.
                selectableViewHolder.MainView.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1);
                ViewHolder.FrequencyContainer.AddView(selectableViewHolder.MainView);
            }
        }
    }
}
