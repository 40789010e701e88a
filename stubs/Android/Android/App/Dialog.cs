// Stand-in for Android.App.Dialog, Android.App.AlertDialog (+ Builder) and Android.Content.IDialogInterface
// (Mono.Android). Show/Dismiss go to ActivityThread.ShowDialog/DismissDialog. An alert keeps its title, message, custom
// view and buttons; GetButton(which).PerformClick() runs the button's handler and dismisses, as on a device.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.Content
{
    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3,
    }

    public interface IDialogInterface
    {
        void Dismiss();
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
}

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context) { Context = context; }

        public Context Context { get; }
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;

        /// <summary>Not in Android: the view given to SetContentView, for the runner.</summary>
        public View ContentView { get; private set; }

        internal event EventHandler Dismissed;

        public virtual void SetTitle(string title) { }
        public void SetContentView(View view) => ContentView = view;
        public void SetCancelable(bool flag) => Cancelable = flag;

        public virtual void Show()
        {
            if (IsShowing) return;
            IsShowing = true;
            ActivityThread.ShowDialog?.Invoke(this);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            ActivityThread.DismissDialog?.Invoke(this);
            Dismissed?.Invoke(this, EventArgs.Empty);
        }

    }

    // Android's internal AlertController: what an AlertDialog shows.
    internal sealed class AlertController
    {
        readonly Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> _buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
        readonly Dictionary<int, Button> _views = new Dictionary<int, Button>();
        readonly Dialog _dialog;

        public AlertController(Dialog dialog) { _dialog = dialog; }

        public string Title { get; set; }
        public string Message { get; set; }
        public View View { get; set; }
        public string[] Items { get; private set; }
        ListView _listView;

        public void SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
        {
            Items = items;
            _listView = new ListView(_dialog.Context);
            _listView.ItemClick += (s, e) =>
            {
                handler?.Invoke(_dialog, new DialogClickEventArgs(e.Position));
                _dialog.Dismiss();
            };
        }

        public ListView ListView => _listView;

        public void SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler) => _buttons[which] = (text, handler);

        public string ButtonText(int which) => _buttons.TryGetValue(which, out var b) ? b.Text : null;

        public Button GetButton(int which)
        {
            if (!_buttons.TryGetValue(which, out var button)) return null;
            if (!_views.TryGetValue(which, out var view))
            {
                view = new Button(_dialog.Context) { Text = button.Text };
                view.Click += (s, e) =>
                {
                    button.Handler?.Invoke(_dialog, new DialogClickEventArgs(which));
                    _dialog.Dismiss();
                };
                _views[which] = view;
            }
            return view;
        }
    }

    public class AlertDialog : Dialog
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
