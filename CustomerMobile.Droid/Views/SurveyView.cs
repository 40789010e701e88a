/*
 * Shows a survey dialog bound to SurveyViewModel through MvvmCross. OnCreateView builds the view
 * holder and then binds labels, commands and the submit state to the view model. Binding
 * ViewModels fills the items container with one child fragment per item view model. Both
 * ViewModels and IsSubmitButtonEnabled use SurveyViewHolder, so they work only after OnCreateView
 * has created it. The bindings are applied after the holder exists, so bound values arrive once it
 * is ready.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using CustomerMobile.Core.ViewModels;
using CustomerMobile.Core.ViewModels.Survey;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Droid.Views.Survey;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Views.Fragments;

namespace CustomerMobile.Droid.Views
{
    [Register("SurveyView")]
    public class SurveyView : MvxDialogFragment
    {
        private SurveyViewHolder SurveyViewHolder;
        private SurveyItemViewModel[] _viewModels;
        public SurveyItemViewModel[] ViewModels
        {
            get => _viewModels;
            set
            {
                _viewModels = value;
                UpdateViewModels(value);
            }
        }

        /// <summary>
        /// A disabled button is drawn at half opacity; an enabled one at full opacity.
        /// </summary>
        public bool IsSubmitButtonEnabled
        {
            get => SurveyViewHolder.SubmitButton.Enabled;
            set
            {
                SurveyViewHolder.SubmitButton.Enabled = value;
                SurveyViewHolder.SubmitButton.Alpha = value ? 1 : (float)0.5;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The binding context has to be in place before CreateBindingSet, so this step comes
            // first.
            this.EnsureBindingContextIsSet(inflater);
            SurveyViewHolder = new SurveyViewHolder(inflater, container, savedInstanceState);
            var set = this.CreateBindingSet<SurveyView, SurveyViewModel>();
            set.Bind(this).For(v => v.ViewModels).To(vm => vm.SurveyItemsViewModel);
            set.Bind(SurveyViewHolder.SubmitButton).For(v => v.Text).To(vm => vm.SubmitButtonText);
            set.Bind(SurveyViewHolder.NoThankYouTextView).For(v => v.Text).To(vm => vm.NoThanksButtonText);
            set.Bind(SurveyViewHolder.MaybeLaterTextView).For(v => v.Text).To(vm => vm.MaybeLaterButtonText);
            set.Bind(SurveyViewHolder.SubmitButton).For("Click").To(vm => vm.SubmitCommand);
            set.Bind(this).For(v => v.IsSubmitButtonEnabled).To(vm => vm.IsSubmitButtonEnabled);
            set.Bind(SurveyViewHolder.MaybeLaterTextView).For("Click").To(vm => vm.MaybeLaterCommand);
            set.Bind(SurveyViewHolder.NoThankYouTextView).For("Click").To(vm => vm.NoThanksCommand);
            set.Apply();
            return SurveyViewHolder.MainView;
        }

        /// <summary>
        /// Each call adds fragments without removing earlier ones, and tags restart at fragment_0.
        /// A null array throws when the foreach starts.
        /// </summary>
        private void UpdateViewModels(SurveyItemViewModel[] SurveyItemViewModels)
        {
            var i = 0;
            foreach (var surveyItemViewModel in SurveyItemViewModels)
            {
                var typeName = ViewModelToViewNameConverter.GetName(surveyItemViewModel);
                // The class name comes from the view model's type; the fragment factory builds it
                // by reflection through the context's class loader.
                var fragmentInStore = ParentFragmentManager.FragmentFactory.Instantiate(Context.ClassLoader, typeName);
                // Throws InvalidCastException if the resolved fragment is not a SurveyItemView.
                var itemView = (SurveyItemView)fragmentInStore;
                itemView.DataContext = surveyItemViewModel;
                var childFragmentTransaction = ChildFragmentManager.BeginTransaction();
                childFragmentTransaction.Add(SurveyViewHolder.SurveyItemsContainer.Id, fragmentInStore, $"fragment_{i.ToString()}");
                // Each item is committed in its own transaction. Commit schedules the add and does
                // not run it at once.
                childFragmentTransaction.Commit();
                i++;
            }
        }
    }
}
