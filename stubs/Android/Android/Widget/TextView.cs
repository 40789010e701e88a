// Stand-in for Android.Widget's text views (Mono.Android): TextView, EditText, Button, CompoundButton, CheckBox,
// RadioButton, Switch, CheckedTextView. They keep text, hint, typeface, colors and checked state, and raise
// TextChanged/AfterTextChanged/CheckedChange when these change; PerformClick raises Click (and toggles a CompoundButton).
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    public class TextView : View
    {
        string _text = string.Empty;
        ICharSequence _formatted;

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Text
        {
            get => _text;
            set => SetTextInternal(value ?? string.Empty, null);
        }

        public ICharSequence TextFormatted
        {
            get => _formatted ?? new SpannableString(_text);
            set => SetTextInternal(value?.ToString() ?? string.Empty, value);
        }

        void SetTextInternal(string text, ICharSequence formatted)
        {
            var before = _text;
            _text = text;
            _formatted = formatted;
            // Equal text raises no events here, whereas Android's setText notifies text watchers
            // even when the text is unchanged.
            if (before == text) return;
            TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, before.Length, text.Length));
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(new Editable(text)));
        }

        public void SetText(ICharSequence text, BufferType type) => TextFormatted = text;

        public string Hint { get; set; }
        public Typeface Typeface { get; set; }
        public float TextSize { get; set; } = 14f;
        public GravityFlags Gravity { get; set; }
        public IMovementMethod MovementMethod { get; set; }
        public TextUtils.TruncateAt Ellipsize { get; set; }
        public int MaxLines { get; private set; } = int.MaxValue;
        public Color CurrentTextColor { get; private set; } = Color.Black;
        public InputTypes InputType { get; set; } = InputTypes.ClassText;
        /// <summary>
        /// This counts newline-separated lines and never wraps, so the result is at least 1.
        /// Android gives the laid-out count, which includes wrapped lines and is 0 before layout.
        /// </summary>
        public int LineCount => Math.Max(1, _text.Split('\n').Length);
        /// <summary>
        /// This returns a new Layout on each read and is never null, whereas Android's getLayout
        /// gives null until the view has been laid out.
        /// </summary>
        public new Android.Text.Layout Layout => new Android.Text.Layout(LineCount);
        public int SelectionStart { get; private set; }

        public int Length() => _text.Length;

        public void SetTextColor(Color color) => CurrentTextColor = color;
        /// <summary>
        /// Only the list's default color is kept, whereas Android picks the color for the view's
        /// current state.
        /// </summary>
        public void SetTextColor(ColorStateList colors) => CurrentTextColor = new Color(colors.DefaultColor);
        public void SetLinkTextColor(Color color) { }
        /// <summary>
        /// The unit is ignored and the size is kept as given, whereas Android converts it to
        /// pixels.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;
        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = Typeface.Create(tf, style);
        public void SetMaxLines(int maxLines) => MaxLines = maxLines;
        public void SetLines(int lines) => MaxLines = lines;
        public void SetSingleLine(bool singleLine) => MaxLines = singleLine ? 1 : int.MaxValue;
        /// <summary>
        /// The filters are dropped, so text is never passed through input filters as it is in
        /// Android.
        /// </summary>
        public void SetFilters(IInputFilter[] filters) { }
        public void SetSelection(int index) => SelectionStart = index;

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        /// <summary>Raises EditorAction as the keyboard's action key does; returns whether a handler took it.</summary>
        public bool OnEditorAction(ImeAction actionCode)
        {
            var args = new EditorActionEventArgs(false, actionCode, null);
            EditorAction?.Invoke(this, args);
            // When no handler takes the action, nothing else happens here, whereas Android's
            // TextView then runs the default action, such as moving focus for Next.
            return EditorAction != null && args.Handled;
        }

        public sealed class BufferType : Java.Lang.Object
        {
            BufferType() { }
            public static BufferType Spannable { get; } = new BufferType();
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Clickable = true; }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public abstract class CompoundButton : Button
    {
        bool _checked;

        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value) return;
                _checked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public virtual void Toggle() => Checked = !Checked;

        /// <summary>
        /// This always gives true, whereas Android's CompoundButton gives whether a click listener
        /// ran.
        /// </summary>
        public override bool PerformClick()
        {
            Toggle();
            base.PerformClick();
            return true;
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override void Toggle()
        {
            if (!Checked) Checked = true;
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Switch(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected Switch(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class CheckedTextView : TextView
    {
        public CheckedTextView(Context context) : base(context) { }
        public CheckedTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CheckedTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CheckedTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool Checked { get; set; }
    }
}

namespace Android.Views
{
    public class KeyEvent : Java.Lang.Object
    {
    }
}
