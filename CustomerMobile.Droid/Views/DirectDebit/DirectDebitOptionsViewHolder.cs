/*
 * Holds the views of the direct debit options layout so an activity can reach them as properties.
 * The constructor replaces the activity's content view with that layout and looks up each view by
 * id; the properties can't be reassigned after construction.
 */
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;

namespace CustomerMobile.Droid.Views.DirectDebit
{
    public class DirectDebitOptionsViewHolder
    {
        public TextView SubTitleTextView { get; private set; }
        public Button ContinueButton { get; private set; }
        public TextView FromBankAccount { get; private set; }
        public TextView FromCreditCard { get; private set; }
        
        public ViewGroup PaymentOptionsView { get; private set; }
        
        public DirectDebitOptionsViewHolder(AppCompatActivity activity)
        {
            // The content view has to be set first, because FindViewById searches the activity's
            // current view hierarchy and would find nothing without it.
            activity.SetContentView(Resource.Layout.DirectDebitOptionsView);
            SubTitleTextView = activity.FindViewById<TextView>(Resource.Id.DirectDebitOptionsView_TitleTextView);
            PaymentOptionsView = activity.FindViewById<ViewGroup>(Resource.Id.DirectDebitOptionsView_PaymentOptionsView);
            ContinueButton = activity.FindViewById<Button>(Resource.Id.DirectDebitOptionsView_ContinueButton);
            FromBankAccount = activity.FindViewById<TextView>(Resource.Id.PaymentOption_FromBankAccount);
            // The two payment options are plain TextViews, so they are made clickable here; if
            // either id is missing from the layout, the lookup yields null and this assignment
            // throws.
            FromBankAccount.Clickable = true;
            FromCreditCard = activity.FindViewById<TextView>(Resource.Id.PaymentOption_FromCreditCard);
            FromCreditCard.Clickable = true;
        }
    }
}
