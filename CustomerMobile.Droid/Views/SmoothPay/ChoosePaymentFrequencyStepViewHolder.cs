/*
 * Inflates the choose-payment-frequency step layout without attaching it to a parent, and keeps
 * references to its root and its two inner containers so the caller can fill them.
 */
using Android.Views;
using Android.Widget;

namespace CustomerMobile.Droid.Views.SmoothPay
{
    public class ChoosePaymentFrequencyStepViewHolder
    {
        public ViewGroup MainView { get; private set; }
        public ViewGroup StepViewContainer { get; private set; }
        public ViewGroup FrequencyContainer { get; private set; }

        public ChoosePaymentFrequencyStepViewHolder(LayoutInflater inflater, ViewGroup container)
        {
            // With attachToRoot false, the container only supplies layout parameters, so the
            // caller must add MainView to the hierarchy itself.
            MainView = (ViewGroup)inflater.Inflate(Resource.Layout.ChoosePaymentFrequencyStepView, container, false);
            StepViewContainer = MainView.FindViewById<ViewGroup>(Resource.Id.smoothPay_choosePaymentFrequency_stepViewContainer);
            FrequencyContainer = MainView.FindViewById<ViewGroup>(Resource.Id.smoothPay_choosePaymentFrequency_frequencyContainer);
        }
    }
}
