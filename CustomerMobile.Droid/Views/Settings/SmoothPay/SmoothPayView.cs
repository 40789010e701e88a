/*
 * Runs a portrait modal screen that hosts two step fragments, one for choosing a date and one for
 * choosing a payment frequency, under a header and a submit button. OnCreate binds the header, the
 * submit button's title, click command and enabled state, and several view properties to
 * SmoothPayViewModel. When the bound date or frequency model changes, its setter removes any
 * fragment shown for it and, for a non-null model, adds a new one. When IsSelectedFrequency
 * changes, the scroll view moves down past the frequency fragment.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.Services;
using CustomerMobile.Core.Utilities;
using CustomerMobile.Core.ViewModels;
using CustomerMobile.Core.ViewModels.Dashboard;
using CustomerMobile.Core.ViewModels.SmoothPay;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Views.Dashboard;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Converters;
using MvvmCross.Navigation;
using MvvmCross.Plugin;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;
using CustomerMobile.Core.ViewModels.Settings.SmoothPay;
using Fragment = AndroidX.Fragment.App.Fragment;
using CustomerMobile.Droid.Views.Base;

namespace CustomerMobile.Droid.Views.Settings.SmoothPay
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/ActionBarActivityTheme")]
    public class SmoothPayView : BaseModalActionBarActivity
    {
        private SmoothPayViewHolder SmoothPayViewHolder { get; set; }
        private MvxFragment CalendarFragment { get; set; }
        private MvxFragment FrequencyFragment { get; set; }

        #region DataSource

        private SelectPaymentFrequencyViewModel _selectPaymentFrequencyViewModel;

        public SelectPaymentFrequencyViewModel SelectPaymentFrequencyViewModel
        {
            get { return _selectPaymentFrequencyViewModel; }
            // Each assignment rebuilds the frequency fragment, even when the same model is set
            // again.
            set
            {
                _selectPaymentFrequencyViewModel = value;
                LoadFrequencyStepViewModel();
            }
        }

        private SelectDateViewModel _selectDateViewModel;

        public SelectDateViewModel SelectDateViewModel
        {
            get { return _selectDateViewModel; }
            set
            {
                _selectDateViewModel = value;
                LoadCalendarStepViewModel();
            }
        }

        private bool _isLoading;

        /// <summary>
        /// Only stores the bound value; nothing on screen reacts to it here.
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                _isLoading = value;
            }
        }

        private bool _isSelectedFrequency;



        public bool IsSelectedFrequency
        {
            get { return _isSelectedFrequency; }
            // Each assignment scrolls, whether the new value is true or false.
            set { 
                _isSelectedFrequency = value;
                UpdateCalenderViewPosition();
            }
        }

        #endregion


      

        protected override void OnCreate(Bundle savedInstanceState)
        {
            SmoothPayViewHolder = new SmoothPayViewHolder(this);
            base.OnCreate(savedInstanceState);

            SetUpActionBar();
            SetUpBackButton();

            SmoothPayViewHolder.HeaderContainer.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormBackground));
            SmoothPayViewHolder.Separator.SetBackgroundColor(CoreColorConverter.GetColor(ColorConstants.FormSeparator));

        



            _selectButton = SmoothPayViewHolder.SubmitButton;
            var bindings = this.CreateBindingSet<SmoothPayView, SmoothPayViewModel>();

            bindings.Bind(SmoothPayViewHolder.HeaderTextView).For(v => v.Text).To(vm => vm.Header);
            bindings.Bind(this).For(v => v.SelectDateViewModel).To(vm => vm.SelectDateViewModel);
            bindings.Bind(this).For(v => v.SelectPaymentFrequencyViewModel).To(vm => vm.SelectPaymentFrequencyViewModel);
            bindings.Bind(this).For(v => v.IsLoading).To(vm => vm.IsLoading);
            bindings.Bind(this).For(v => v.IsSelectedFrequency).To(vm => vm.IsSelectedFrequency);


            bindings.Bind(SmoothPayViewHolder.SubmitButton).For(v => v.Text).To(vm => vm.SubmitTitle);


            bindings.Bind(SmoothPayViewHolder.SubmitButton).For("Click").To(vm => vm.SubmitCommand);
            bindings.Bind(this).For(v => v.IsSubmitButtonEnabled).To(vm => vm.IsSubmitButtonEnabled);


            bindings.Apply();


        }

        private void UpdateCalenderViewPosition()
        {
           
            // Fragment commits run later, so right after AddFragment the fragment has no view yet;
            // in that case, or before any frequency fragment exists, no scroll happens.
            if (FrequencyFragment?.View == null)
                return;
            // Scrolls to the container's top plus the frequency fragment's height, less 10 pixels;
            // e.g. a container at Y 200.7 and a 600-pixel fragment give 200 + 600 - 10 = 790,
            // since the cast drops the fraction.
            SmoothPayViewHolder.ContainerScrollView.SmoothScrollTo(0, (int)SmoothPayViewHolder.ContainerLayout.GetY() + FrequencyFragment.View.Height - 10);

        }

        private void LoadCalendarStepViewModel()
        {
            if (CalendarFragment != null)
            {
                SupportFragmentManager
             .BeginTransaction()
             .Remove(CalendarFragment)
             .Commit();
            }



            // A null model leaves only the removal above, so the screen shows no calendar step.
            if (SelectDateViewModel != null)
                CalendarFragment = AddFragment(SelectDateViewModel);

        }

        private void LoadFrequencyStepViewModel()
        {
            if (FrequencyFragment != null)
            {
                SupportFragmentManager
             .BeginTransaction()
             .Remove(FrequencyFragment)
             .Commit();

            }



            if (SelectPaymentFrequencyViewModel != null)
                FrequencyFragment = AddFragment(SelectPaymentFrequencyViewModel);
        }


       

        /// <summary>
        /// Creates the fragment for a view model and queues it into the shared fragment container,
        /// returning it so the caller can later remove it.
        /// </summary>
        private MvxFragment AddFragment(MvxViewModel viewModel)
        {
            // The view class name comes from the view model; FragmentFactory instantiates that
            // class, and the cast below throws if it is not an MvxFragment.
            var viewName = ViewModelToViewNameConverter.GetName(viewModel);

            var fragment = SupportFragmentManager.FragmentFactory.Instantiate(ClassLoader, viewName);
            var mvxFragment = (MvxFragment)fragment;
            // The data context is set before the transaction is committed, so the fragment already
            // has its view model when it builds its view.
            mvxFragment.DataContext = viewModel;

            var fragmentTransaction = SupportFragmentManager.BeginTransaction();
            // Both step fragments go into this same container; the tag is "fragment_" followed by
            // the view name.
            fragmentTransaction.Add(Resource.Id.fragmentContainerFrameLayout, fragment, "fragment_" + viewName);
            fragmentTransaction.Commit();
            return mvxFragment;
        }
    }
}
