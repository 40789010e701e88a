/*
 * Rebuilds all the payment option views each time the bound PaymentOptions collection is replaced.
 * Each option gets a radio button, followed by either a decimal entry (for options with an entry)
 * or a plain value text. A tap sends the option's index to the view model's PaymentOptionSelected
 * command. Each option that raises PropertyChanged updates its own radio button and entry
 * visibility, so the views follow the model's selection, and typed text is written straight back
 * to the option's Value.
 */
using System.ComponentModel;
using Android.App;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using CustomerMobile.Core.Constants;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.ViewModels.Form.Interfaces;
using CustomerMobile.Droid.Converters;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace CustomerMobile.Droid.Views.Form
{
    /// <summary>
    /// The payment options as radio buttons in the (code built) vertical layout it is given; an option with an entry shows
    /// its amount entry while it is selected.
    /// </summary>
    public class FormPaymentOptionsViewHolder : MvxRecyclerViewHolder
    {
        private Activity _activity;
        private LinearLayout _optionsLayout;

        private MvxObservableCollection<IFormPaymentOption> _paymentOptions;
        public MvxObservableCollection<IFormPaymentOption> PaymentOptions
        {
            get => _paymentOptions;
            // Only assigning a new collection triggers a rebuild; items added to or removed from
            // the same collection are not picked up.
            set
            {
                _paymentOptions = value;
                CreatePaymentOptionViews();
            }
        }

        public FormPaymentOptionsViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            _activity = activity;
            _optionsLayout = (LinearLayout)view;

            // DelayBind waits until the data context is set; the binding then assigns
            // PaymentOptions, and that first builds the views.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<FormPaymentOptionsViewHolder, FormPaymentOptionsViewModel>();
                set.Bind(this).For(v => v.PaymentOptions).To(vm => vm.PaymentOptions);
                set.Apply();
            });
        }

        private void CreatePaymentOptionViews()
        {
            // Clears the earlier views first, so a null collection leaves the layout empty.
            _optionsLayout.RemoveAllViews();
            if (PaymentOptions == null)
            {
                return;
            }

            var lightTypeface = Typeface.CreateFromAsset(_activity.Assets, FontHelper.LightFontFile);
            for (var i = 0; i < PaymentOptions.Count; i++)
            {
                // A copy of the loop variable, so each click handler sends its own position, for
                // example 2 for the third option.
                var index = i;
                var paymentOption = PaymentOptions[i];

                var radioButton = new RadioButton(_activity) { Text = paymentOption.Title, Checked = paymentOption.IsSelected, Typeface = lightTypeface };
                radioButton.SetTextColor(ColorConstants.FormText.GetColor());
                // The holder does not uncheck the other buttons itself; they change when their
                // options raise PropertyChanged.
                radioButton.Click += (sender, e) => (DataContext as FormPaymentOptionsViewModel)?.PaymentOptionSelected.Execute(index);
                _optionsLayout.AddView(radioButton);

                EditText entryEditText = null;
                if (paymentOption.HasEntry)
                {
                    // The number class with the decimal flag accepts amounts such as 12.50.
                    entryEditText = new EditText(_activity) { Text = paymentOption.Value, InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal };
                    entryEditText.Visibility = paymentOption.EntryIsVisible ? ViewStates.Visible : ViewStates.Gone;
                    // Every text change is written back, so the option holds whatever is typed,
                    // including an empty string.
                    entryEditText.AfterTextChanged += (sender, e) => paymentOption.Value = entryEditText.Text;
                    _optionsLayout.AddView(entryEditText);
                }
                else
                {
                    var valueTextView = new TextView(_activity) { Text = paymentOption.Value, Typeface = lightTypeface };
                    valueTextView.SetTextColor(ColorConstants.FormText.GetColor());
                    _optionsLayout.AddView(valueTextView);
                }

                // An option without change notification keeps the state it had when its views were
                // built.
                if (paymentOption is INotifyPropertyChanged notifyingOption)
                {
                    notifyingOption.PropertyChanged += (sender, e) =>
                    {
                        radioButton.Checked = paymentOption.IsSelected;
                        if (entryEditText != null)
                        {
                            entryEditText.Visibility = paymentOption.EntryIsVisible ? ViewStates.Visible : ViewStates.Gone;
                        }
                    };
                }
            }
        }
    }
}
