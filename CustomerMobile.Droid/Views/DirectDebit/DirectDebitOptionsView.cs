/*
 * Opens a portrait-only modal screen where the user picks a bank account or a credit card as the
 * payment source and then continues. A view holder built from this activity supplies the widgets.
 * MvvmCross bindings tie their text, clicks and selected state to the view model, and tie the
 * activity's submit-enabled state to the view model's continue flag.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.ViewModels.Settings.SetupDirectDebit;
using CustomerMobile.Droid.Views.Base;
using MvvmCross;
using MvvmCross.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.DirectDebit
{
    [Activity(Theme = "@style/ActionBarActivityTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class DirectDebitOptionsView : BaseModalActionBarActivity
    {
        DirectDebitOptionsViewHolder mainViewHolder;
        
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The holder is created first because the select button and every binding below read
            // its widgets.
            mainViewHolder = new DirectDebitOptionsViewHolder(this);

            _selectButton = mainViewHolder.ContinueButton;
            SetUpActionBar();
            SetUpBackButton(false, false);
            
            // The binding set is typed on this view and its view model, so each target and source
            // below is checked at compile time.
            var bindingSet = this.CreateBindingSet<DirectDebitOptionsView, DirectDebitOptionsViewModel>();

            bindingSet.Bind(mainViewHolder.SubTitleTextView).For(v => v.Text).To(vm => vm.SubTitle);
            bindingSet.Bind(mainViewHolder.ContinueButton).For(v => v.Text).To(vm => vm.ContinueButtonText);
            bindingSet.Bind(mainViewHolder.ContinueButton).For("Click").To(vm => vm.ContinueCommand);
            bindingSet.Bind(mainViewHolder.FromBankAccount).For(v => v.Text).To(vm => vm.FromBankAccountButtonText);
            bindingSet.Bind(mainViewHolder.FromCreditCard).For(v => v.Text).To(vm => vm.FromCreditCardButtonText);
            bindingSet.Bind(mainViewHolder.FromBankAccount).For("Click").To(vm => vm.BankAccountCommand);
            bindingSet.Bind(mainViewHolder.FromCreditCard).For("Click").To(vm => vm.CreditCardCommand);
            bindingSet.Bind(mainViewHolder.FromBankAccount).For("Click").To(vm => vm.BankAccountCommand);
            bindingSet.Bind(mainViewHolder.FromCreditCard).For("Click").To(vm => vm.CreditCardCommand);
            // Each option's Selected state follows a view model flag, so the view model controls
            // which button appears chosen.
            bindingSet.Bind(mainViewHolder.FromBankAccount).For(v => v.Selected).To(vm => vm.IsBankAccountButtonSelected);
            bindingSet.Bind(mainViewHolder.FromCreditCard).For(v => v.Selected).To(vm => vm.IsCreditCardButtonSelected);

            // This binds a property of the activity itself rather than a widget, so the
            // submit-enabled state follows IsContinueButtonEnabled.
            bindingSet.Bind(this).For(v => v.IsSubmitButtonEnabled).To(vm => vm.IsContinueButtonEnabled);
            
            // None of the bindings above take effect until Apply runs, so it must come after the
            // last Bind call.
            bindingSet.Apply();
        }
    }
}
