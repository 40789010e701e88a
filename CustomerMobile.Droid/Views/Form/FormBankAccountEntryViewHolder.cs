/*
 * Connects one bank account form row to its view model through four text inputs: bank, branch,
 * account and suffix. The constructor finds the views, gives them one light typeface, turns off
 * hint animation and hooks focus changes. It then defers all bindings until a data context exists.
 * Each edit text's text binds both ways, each layout's hint comes from a placeholder string, focus
 * flags from the view model drive RequestFocus or ClearFocus, and IsEditable enables or disables
 * all four inputs together.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Google.Android.Material.TextField;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace CustomerMobile.Droid.Views.Form
{
    public class FormBankAccountEntryViewHolder : MvxRecyclerViewHolder
    {
        /// <summary>
        /// The inputs are kept as fields because the property setters use them after construction.
        /// The layouts stay local, since only the binding closure uses them later.
        /// </summary>
        TextInputEditText _bankEditText;
        TextInputEditText _branchEditText;
        TextInputEditText _accountEditText;
        TextInputEditText _suffixEditText;

        /// <summary>
        /// Only the setter writes this flag, so it holds the last value pushed by the view model,
        /// not the field's live focus state.
        /// </summary>
        bool _bankValueHasFocus;
        public bool BankValueHasFocus
        {
            get => _bankValueHasFocus;
            // The setter stores the flag first and then reads it back through the getter. True
            // calls RequestFocus and false calls ClearFocus. The other three focus properties
            // follow the same pattern.
            set
            {
                _bankValueHasFocus = value;
                if (BankValueHasFocus)
                    _bankEditText.RequestFocus();
                else
                    _bankEditText.ClearFocus();
            }
        }

        bool _branchValueHasFocus;
        public bool BranchValueHasFocus
        {
            get => _branchValueHasFocus;
            set
            {
                _branchValueHasFocus = value;
                if (BranchValueHasFocus)
                    _branchEditText.RequestFocus();
                else
                    _branchEditText.ClearFocus();
            }
        }

        bool _accountValueHasFocus;
        public bool AccountValueHasFocus
        {
            get => _accountValueHasFocus;
            set
            {
                _accountValueHasFocus = value;
                if (AccountValueHasFocus)
                    _accountEditText.RequestFocus();
                else
                    _accountEditText.ClearFocus();
            }
        }

        bool _suffixValueHasFocus;
        public bool SuffixValueHasFocus
        {
            get => _suffixValueHasFocus;
            set
            {
                _suffixValueHasFocus = value;
                if (SuffixValueHasFocus)
                    _suffixEditText.RequestFocus();
                else
                    _suffixEditText.ClearFocus();
            }
        }

        /// <summary>
        /// The getter reads the live edit text. The setter discards the incoming value, because the
        /// text reaches the edit text through that view's own binding. Binding to this property
        /// acts only as a change hook that re-runs the position helper for the bank input.
        /// </summary>
        public string BankValueText
        {
            get => _bankEditText.Text;
            set
            {
                _bankEditText.AdjustTextInputEditTextPositionManually();
            }
        }

        public string BranchValueText
        {
            get => _branchEditText.Text;
            set
            {
                _branchEditText.AdjustTextInputEditTextPositionManually();
            }
        }

        public string AccountValueText
        {
            get => _accountEditText.Text;
            set
            {
                _accountEditText.AdjustTextInputEditTextPositionManually();
            }
        }

        public string SuffixValueText
        {
            get => _suffixEditText.Text;
            set
            {
                _suffixEditText.AdjustTextInputEditTextPositionManually();
            }
        }

        /// <summary>
        /// The layout must contain all eight ids, because each lookup result is used without a null
        /// check. The activity is needed only for its Assets when loading the font.
        /// </summary>
        public FormBankAccountEntryViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            _bankEditText = view.FindViewById<TextInputEditText>(Resource.Id.bankEditText);
            var bankTextInputLayout = view.FindViewById<TextInputLayout>(Resource.Id.bankTextInputLayout);
            _branchEditText = view.FindViewById<TextInputEditText>(Resource.Id.branchEditText);
            var branchTextInputLayout = view.FindViewById<TextInputLayout>(Resource.Id.branchTextInputLayout);
            _accountEditText = view.FindViewById<TextInputEditText>(Resource.Id.accountEditText);
            var accountTextInputLayout = view.FindViewById<TextInputLayout>(Resource.Id.accountTextInputLayout);
            _suffixEditText = view.FindViewById<TextInputEditText>(Resource.Id.suffixEditText);
            var suffixTextInputLayout = view.FindViewById<TextInputLayout>(Resource.Id.suffixTextInputLayout);

            // One Typeface built from the asset is shared by all eight views, so the inputs and
            // hints always use the same font.
            var fontThin = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            _bankEditText.Typeface = fontThin;
            bankTextInputLayout.Typeface = fontThin;
            _branchEditText.Typeface = fontThin;
            branchTextInputLayout.Typeface = fontThin;
            _accountEditText.Typeface = fontThin;
            accountTextInputLayout.Typeface = fontThin;
            _suffixEditText.Typeface = fontThin;
            suffixTextInputLayout.Typeface = fontThin;

            // Each assignment in the chain yields false, so this one statement turns off hint
            // animation on all four layouts.
            bankTextInputLayout.HintAnimationEnabled =
            branchTextInputLayout.HintAnimationEnabled =
            accountTextInputLayout.HintAnimationEnabled =
            suffixTextInputLayout.HintAnimationEnabled = false;

            // The same static helper handles focus gain and loss for every input. This is in
            // addition to the calls made from the ValueText setters when view model text changes.
            _bankEditText.FocusChange += FloatingPlaceholderTextFieldHelper.AdjustTextInputEditTextPositionManually;
            _branchEditText.FocusChange += FloatingPlaceholderTextFieldHelper.AdjustTextInputEditTextPositionManually;
            _accountEditText.FocusChange += FloatingPlaceholderTextFieldHelper.AdjustTextInputEditTextPositionManually;
            _suffixEditText.FocusChange += FloatingPlaceholderTextFieldHelper.AdjustTextInputEditTextPositionManually;

            // DelayBind holds this block back until the holder has a data context, which for a
            // recycler row is set when an item is bound.
            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<FormBankAccountEntryViewHolder, FormBankAccountEntryViewModel>();

                // With no For, MvvmCross binds the edit text's default text property in both
                // directions, so typing updates BankValueText.
                set.Bind(_bankEditText)
                    .To(vm => vm.BankValueText);
                set.Bind(bankTextInputLayout)
                    .For(v => v.Hint)
                    .To(vm => vm.BankPlaceholderText);

                set.Bind(_branchEditText)
                    .To(vm => vm.BranchValueText);
                set.Bind(branchTextInputLayout)
                    .For(v => v.Hint)
                    .To(vm => vm.BranchPlaceholderText);

                set.Bind(_accountEditText)
                    .To(vm => vm.AccountValueText);

                set.Bind(accountTextInputLayout)
                    .For(v => v.Hint)
                    .To(vm => vm.AccountPlaceholderText);

                set.Bind(_suffixEditText)
                    .To(vm => vm.SuffixValueText);

                set.Bind(suffixTextInputLayout)
                    .For(v => v.Hint)
                    .To(vm => vm.SuffixPlaceholderText);

                set.Bind(this)
                    .For(v => v.BankValueHasFocus)
                    .To(vm => vm.BankValueHasFocus);
                set.Bind(this)
                    .For(v => v.BranchValueHasFocus)
                    .To(vm => vm.BranchValueHasFocus);
                set.Bind(this)
                    .For(v => v.AccountValueHasFocus)
                    .To(vm => vm.AccountValueHasFocus);
                set.Bind(this)
                    .For(v => v.SuffixValueHasFocus)
                    .To(vm => vm.SuffixValueHasFocus);

                set.Bind(_bankEditText)
                    .For(v => v.Enabled)
                    .To(vm => vm.IsEditable);
                set.Bind(_branchEditText)
                    .For(v => v.Enabled)
                    .To(vm => vm.IsEditable);
                set.Bind(_accountEditText)
                    .For(v => v.Enabled)
                    .To(vm => vm.IsEditable);
                set.Bind(_suffixEditText)
                    .For(v => v.Enabled)
                    .To(vm => vm.IsEditable);

                // These bindings send the same view model text a second time, to the holder
                // itself, so that every value change triggers the matching setter.
                set.Bind(this)
                    .For(v => v.BankValueText)
                    .To(vm => vm.BankValueText);
                set.Bind(this)
                    .For(v => v.BranchValueText)
                    .To(vm => vm.BranchValueText);
                set.Bind(this)
                    .For(v => v.AccountValueText)
                    .To(vm => vm.AccountValueText);
                set.Bind(this)
                    .For(v => v.SuffixValueText)
                    .To(vm => vm.SuffixValueText);

                // None of the bindings in the set are live until Apply is called.
                set.Apply();
            });
        }
    }
}
