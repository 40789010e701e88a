// Stand-in for MvvmCross.Platforms.Android.Binding.MvxAndroidBindingBuilder (MvvmCross 6.x/7.x): the Android target
// bindings and default target names. A binding with no For(...) binds a button's click, a compound button's checked state,
// a text view's text and a recycler view's items. A TextView's Text and a CompoundButton's Checked report the user's
// changes; the text of an EditText and the checked state are two-way by default.
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.DroidX.RecyclerView;

namespace MvvmCross.Platforms.Android.Binding
{
    public static class MvxAndroidBindingBuilder
    {
        public static void Register()
        {
            MvxTargetBindingRegistry.RegisterDefaultName(typeof(global::Android.Views.View), "Click");
            MvxTargetBindingRegistry.RegisterDefaultName(typeof(TextView), "Text");
            MvxTargetBindingRegistry.RegisterDefaultName(typeof(Button), "Click");
            MvxTargetBindingRegistry.RegisterDefaultName(typeof(CompoundButton), "Checked");
            MvxTargetBindingRegistry.RegisterDefaultName(typeof(MvxRecyclerView), "ItemsSource");
            MvxTargetBindingRegistry.RegisterFactory(CreateTargetBinding);
        }

        static IMvxTargetBinding CreateTargetBinding(MvxBindingDescription description)
        {
            switch (description.Target)
            {
                case TextView text when description.TargetName == nameof(TextView.Text):
                    return new TextTargetBinding(text);
                case CompoundButton button when description.TargetName == nameof(CompoundButton.Checked):
                    return new CheckedTargetBinding(button);
                default:
                    return null;
            }
        }

        sealed class TextTargetBinding : MvxPropertyTargetBinding
        {
            readonly TextView _view;

            public TextTargetBinding(TextView view)
                : base(view, typeof(TextView).GetProperty(nameof(TextView.Text)), view is EditText ? MvxBindingMode.TwoWay : MvxBindingMode.OneWay)
            {
                _view = view;
                _view.AfterTextChanged += OnChanged;
            }

            void OnChanged(object sender, global::Android.Text.AfterTextChangedEventArgs e) => RaiseValueChanged();

            public override void Dispose() => _view.AfterTextChanged -= OnChanged;
        }

        sealed class CheckedTargetBinding : MvxPropertyTargetBinding
        {
            readonly CompoundButton _view;

            public CheckedTargetBinding(CompoundButton view) : base(view, typeof(CompoundButton).GetProperty(nameof(CompoundButton.Checked)), MvxBindingMode.TwoWay)
            {
                _view = view;
                _view.CheckedChange += OnChanged;
            }

            void OnChanged(object sender, CompoundButton.CheckedChangeEventArgs e) => RaiseValueChanged();

            public override void Dispose() => _view.CheckedChange -= OnChanged;
        }
    }
}
