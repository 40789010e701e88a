/*
 * Builds the row for a switch line item in a form list and lets the view model set the title's
 * left indent. The constructor stores the title in a field and styles it, then defers the bindings
 * until a FormSwitchLineItemViewModel is attached. The IsIndented binding targets the holder
 * itself, and its setter rewrites the title's margins, so the title field must be assigned before
 * any binding runs.
 */
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using CustomerMobile.Core.ViewModels.Form;
using CustomerMobile.Core.Constants;
using CustomerMobile.Droid.Helpers;
using CustomerMobile.Droid.Converters;
using Android.App;
using Android.Graphics;

namespace CustomerMobile.Droid.Views.Form
{
    public class FormSwitchLineItemViewHolder : MvxRecyclerViewHolder
    {
        /// <summary>
        /// Kept as a field, unlike the other looked-up views, so the IsIndented setter can change
        /// its layout parameters after construction.
        /// </summary>
        private TextView _titleTextView;

        private bool _isIndented;
        public bool IsIndented
        {
            get => _isIndented;
            set
            {
                _isIndented = value;

                // The cast only holds while the title's parent is a RelativeLayout. All four
                // margins are replaced, not just the left one.
                var param = (RelativeLayout.LayoutParams)_titleTextView.LayoutParameters;
                // Casting the density to int drops the fraction. With a density of 2.75 the scale
                // is 2, so the indent of 30 becomes 60 pixels rather than about 82.
                var scale = (int)Setup.Context.Resources.DisplayMetrics.Density;
                int indent = IsIndented ? 30 : 15;
                param.SetMargins(indent * scale, 15 * scale, 20 * scale, 15 * scale);
                // Assigning LayoutParameters again makes the view pick up the new margins.
                _titleTextView.LayoutParameters = param;
            }
        }

        public FormSwitchLineItemViewHolder(Activity activity, View view, IMvxAndroidBindingContext context) : base(view, context)
        {
            _titleTextView = (TextView)view.FindViewById(Resource.Id.text_title);
            var separatorView = view.FindViewById(Resource.Id.view_separator);
            var switchControl = (Switch)view.FindViewById(Resource.Id.switch_control);

            var lightFont = Typeface.CreateFromAsset(activity.Assets, FontHelper.LightFontFile);
            _titleTextView.Typeface = lightFont;

            _titleTextView.SetTextColor(ColorConstants.FormText.GetColor());
            separatorView.SetBackgroundColor(ColorConstants.FormSeparator.GetColor());

            this.DelayBind(() =>
            {
                var set = this.CreateBindingSet<FormSwitchLineItemViewHolder, FormSwitchLineItemViewModel>();
                set.Bind(_titleTextView).To(vm => vm.TitleText);
                set.Bind(switchControl).For(v => v.Checked).To(vm => vm.IsSwitchedOn);
                set.Bind(switchControl).For(v => v.Enabled).To(vm => vm.IsEnabled);
                // Binding to the holder's own property runs the IsIndented setter whenever the
                // view model value is pushed to it, including the first time the holder gets a
                // data context.
                set.Bind(this).For(v => v.IsIndented).To(vm => vm.IsIndented);

                set.Apply();
            });
        }
    }
}
