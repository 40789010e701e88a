// Part of the phone stand-in: the screen on display as a finger finds it. That is the newest open dialog, or else the
// activity on display: its content and fragments, the page on display of each pager and the items of each list, but
// no view that is gone or invisible. A touch acts on a view through what is bound to it (see Phone.Touch).
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings;

namespace Device
{
    sealed class Screen
    {
        readonly View _root;

        public Screen(Activity activity, Dialog dialog)
        {
            Dialog = dialog;
            _root = dialog != null ? dialog.ContentView ?? (dialog as AlertDialog)?.View : activity?.FindViewById(Android.Resource.Id.Content);
        }

        public Dialog Dialog { get; }

        /// <summary>The views on display, each with the texts shown with it (its own, and its list item's).</summary>
        public IEnumerable<(View View, string[] Texts)> Views => _root == null ? Enumerable.Empty<(View, string[])>() : Walk(_root, null);

        static IEnumerable<(View, string[])> Walk(View view, string[] itemTexts)
        {
            if (!view.IsShown) yield break;
            yield return (view, TextsIn(view).Concat(itemTexts ?? new string[0]).Distinct().ToArray());
            IEnumerable<View> inside = view switch
            {
                ViewPager pager => pager.CurrentPageView is View page ? new[] { page } : new View[0],
                RecyclerView list => list.ViewHolders.Select(h => h.ItemView),
                _ => view.ViewsInside,
            };
            foreach (var child in inside)
                foreach (var found in Walk(child, view is RecyclerView ? TextsIn(child) : itemTexts))
                    yield return found;
        }

        internal static string[] TextsIn(View view)
        {
            var texts = new List<string>();
            void Collect(View v)
            {
                if (v.Visibility != ViewStates.Visible) return;
                if (v is TextView text && !string.IsNullOrWhiteSpace(text.Text)) texts.Add(text.Text.Trim());
                if (v is not RecyclerView) foreach (var child in v.ViewsInside) Collect(child);
            }
            Collect(view);
            return texts.ToArray();
        }

        /// <summary>What the screen shows, in order, as the user reads it (the runner's look): the open dialog's title and
        /// message, the texts of the views on display (an empty text field its hint), a switch or check box with its state
        /// ([on] or [off]), a disabled view marked (disabled), then the dialog's items and buttons; one line, " | " between.</summary>
        public string Look()
        {
            var alert = Dialog as AlertDialog;
            var shown = new[] { alert?.Title, alert?.Message }
                .Concat(Views.Select(v => v.View).Distinct().Select(Shows))
                .Concat(alert?.Items ?? new string[0])
                .Concat(alert == null ? new string[0] : ButtonTexts(alert).Select(t => $"[{t}]"));
            return string.Join(" | ", shown.Where(t => !string.IsNullOrWhiteSpace(t)));
        }

        /// <summary>The texts of an alert's buttons: positive, negative, neutral.</summary>
        public static IEnumerable<string> ButtonTexts(AlertDialog alert)
            => new[] { DialogButtonType.Positive, DialogButtonType.Negative, DialogButtonType.Neutral }.Select(b => alert.GetButtonText((int)b)).Where(t => t != null);

        static string Shows(View view)
        {
            if (view is not TextView text) return null;
            var shown = text.Text.Trim();
            if (shown.Length == 0 && text is EditText) shown = text.Hint?.Trim() ?? "";
            if (view is CompoundButton button) shown = (shown + (button.Checked ? " [on]" : " [off]")).Trim();
            return shown.Length == 0 || view.Enabled ? shown : shown + " (disabled)";
        }

        /// <summary>The bindings on a view, and on the adapter of a list.</summary>
        public static IEnumerable<MvxFullBinding> BindingsOn(View view)
        {
            var bindings = MvxBindingContext.BindingsOn(view).AsEnumerable();
            if (view is RecyclerView list && list.GetAdapter() is RecyclerView.Adapter adapter) bindings = bindings.Concat(MvxBindingContext.BindingsOn(adapter));
            return bindings;
        }

        /// <summary>What a tap can run for a command name: the views whose click runs it, or the items of a list whose item click does.</summary>
        public List<(View View, string[] Texts)> Tappable(string command)
        {
            var found = new List<(View, string[])>();
            foreach (var (view, texts) in Views)
                foreach (var binding in BindingsOn(view).Where(b => Names(b, command) && b.SourceValue is ICommand))
                {
                    if (view is RecyclerView list && binding.Description.TargetName == "ItemClick")
                        found.AddRange(list.ViewHolders.Select(h => (h.ItemView, TextsIn(h.ItemView))).Where(i => i.ItemView.Visibility == ViewStates.Visible));
                    else if (binding.Description.TargetName == "Click") found.Add((view, texts));
                }
            return found.DistinctBy(f => f.Item1).ToList(); // a view with its click bound twice is one view to tap
        }

        /// <summary>The views that show a property and take it back from the user: text fields and switches.</summary>
        public List<(View View, string[] Texts)> Editable<T>(string property, string target) where T : View
            => Views.Where(v => v.View is T && BindingsOn(v.View).Any(b => b.Description.TargetName == target && Names(b, property))).ToList();

        /// <summary>The names that a touch can use here, for when it names none of them.</summary>
        public IEnumerable<string> Names()
            => Views.SelectMany(v => BindingsOn(v.View).Where(b => b.SourceValue is ICommand || (v.View is EditText && b.Description.TargetName == "Text") || v.View is CompoundButton))
                .Select(b => b.Description.SourcePath).Distinct().OrderBy(n => n);

        // A path names a binding by its whole source path or its last part.
        static bool Names(MvxFullBinding binding, string name)
            => binding.Description.SourcePath == name || binding.Description.SourcePath.EndsWith("." + name, StringComparison.Ordinal);

        /// <summary>Picks the one the user means: by position ("#2", or "2" where no text is 2) or by the text shown with it.</summary>
        public static (View View, string[] Texts)? Pick(List<(View View, string[] Texts)> candidates, string which, out string problem)
        {
            problem = null;
            if (string.IsNullOrEmpty(which))
            {
                if (candidates.Count == 1) return candidates[0];
                problem = "several views are: " + Describe(candidates) + "; name one by position (#1) or by its text";
                return null;
            }
            var byText = candidates.Where(c => c.Texts.Any(t => string.Equals(t, which, StringComparison.OrdinalIgnoreCase))).ToList();
            if (byText.Count == 0) byText = candidates.Where(c => c.Texts.Any(t => t.Contains(which, StringComparison.OrdinalIgnoreCase))).ToList();
            if (byText.Count == 0 && int.TryParse(which.TrimStart('#'), out var position) && position >= 1 && position <= candidates.Count) return candidates[position - 1];
            if (byText.Count == 1) return byText[0];
            problem = byText.Count == 0 ? $"none shows \"{which}\": " + Describe(candidates) : $"several show \"{which}\": " + Describe(byText);
            return null;
        }

        static string Describe(List<(View View, string[] Texts)> candidates)
            => string.Join(", ", candidates.Select((c, i) => $"#{i + 1} \"{string.Join(" | ", c.Texts.Take(3))}\""));
    }
}
