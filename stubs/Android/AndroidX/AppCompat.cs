// Stand-in for AndroidX.AppCompat (Xamarin.AndroidX.AppCompat): AppCompatActivity, the AppCompat AlertDialog (same
// behaviour as Android.App.AlertDialog) and the AppCompat widgets the Droid names.
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    // The Droid only imports its members (using static).
    public abstract class ActionBar : Java.Lang.Object
    {
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        public AppCompatActivity() { }

        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar) { }
    }

    public class AppCompatDialog : Dialog
    {
        public AppCompatDialog(Context context) : base(context) { }
    }

    public class AlertDialog : AppCompatDialog
    {
        readonly AlertController _alert;

        protected AlertDialog(Context context) : base(context) { _alert = new AlertController(this); }

        /// <summary>Not in Android (it has setters only): the title, for the runner and tests.</summary>
        public string Title => _alert.Title;

        /// <summary>Not in Android (it has setters only): the message, for the runner and tests.</summary>
        public string Message => _alert.Message;

        /// <summary>Not in Android: the custom view given to the builder, if any.</summary>
        public View View => _alert.View;

        /// <summary>Not in Android: the texts of the list items given to the builder (SetItems), if any.</summary>
        public string[] Items => _alert.Items;

        /// <summary>The list of the items (SetItems); ListView.PerformItemClick picks one and dismisses, as a tap does.</summary>
        public ListView ListView => _alert.ListView;

        /// <summary>Not in Android: the text of a button (DialogButtonType value), or null if the dialog has none.</summary>
        public string GetButtonText(int whichButton) => _alert.ButtonText(whichButton);

        public override void SetTitle(string title) => _alert.Title = title;
        public void SetMessage(string message) => _alert.Message = message;
        public void SetView(View view) => _alert.View = view;
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => _alert.SetButton(whichButton, text, handler);
        internal void SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) => _alert.SetItems(items, handler);

        public Button GetButton(int whichButton) => _alert.GetButton(whichButton);

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog _dialog;

            public Builder(Context context) { _dialog = new AlertDialog(context); }

            public Builder SetTitle(string title) { _dialog.SetTitle(title); return this; }
            public Builder SetMessage(string message) { _dialog.SetMessage(message); return this; }
            public Builder SetView(View view) { _dialog.SetView(view); return this; }
            public Builder SetCancelable(bool cancelable) { _dialog.SetCancelable(cancelable); return this; }
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { _dialog.SetItems(items, handler); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.SetButton((int)DialogButtonType.Positive, text, handler); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.SetButton((int)DialogButtonType.Negative, text, handler); return this; }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.SetButton((int)DialogButtonType.Neutral, text, handler); return this; }

            public AlertDialog Create() => _dialog;

            public AlertDialog Show()
            {
                _dialog.Show();
                return _dialog;
            }
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class AppCompatEditText : EditText
    {
        public AppCompatEditText(Context context) : base(context) { }
        public AppCompatEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class AppCompatCheckedTextView : CheckedTextView
    {
        public AppCompatCheckedTextView(Context context) : base(context) { }
        public AppCompatCheckedTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class AppCompatRadioButton : RadioButton
    {
        public AppCompatRadioButton(Context context) : base(context) { }
        public AppCompatRadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatRadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatRadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context context) : base(context) { }
        public SwitchCompat(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SwitchCompat(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected SwitchCompat(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
