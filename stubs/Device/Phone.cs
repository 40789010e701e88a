// Stand-in for the phone (Android's system part, which cannot run here). It creates the app's Application and its
// MainLauncher activity and drives the activities' lifecycle as Android would: one main thread, a back stack, the
// intent flags NewTask/ClearTask/ClearTop/SingleTop, and the activity's NoHistory attribute. It prints each screen the
// app opens (activity and view model), each dialog it shows (title, message, buttons, items), each toast, each notification,
// each page a web view loads and each intent for another app (browser, dialler). PhoneParts.cs has the phone's parts
// that the user plays besides touches (links, web forms, photos, notifications, map pins, network).
using System.Collections.Concurrent;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Widget;

namespace Device
{
    public sealed partial class Phone
    {
        enum State { Resumed, Paused, Stopped }

        readonly Instrumentation _instrumentation = new Instrumentation();
        readonly BlockingCollection<Action> _mainThread = new BlockingCollection<Action>();
        readonly List<Activity> _stack = new List<Activity>();
        readonly Dictionary<Activity, State> _states = new Dictionary<Activity, State>();
        readonly List<Dialog> _dialogs = new List<Dialog>();
        readonly TextWriter _out;
        DateTime _lastEvent = DateTime.UtcNow;

        public Phone(Assembly app, TextWriter output = null, string dataDirectory = null)
        {
            App = app;
            _out = output ?? TextWriter.Null;
            if (dataDirectory != null)
            {
                Environment.SetEnvironmentVariable("CUSTOMERMOBILE_DATA", dataDirectory);
                ActivityThread.DataDirectory = dataDirectory;
            }
            new Thread(() =>
            {
                // As on Android, what the app awaits on its main thread comes back to it, and an exception that its
                // async code leaves unhandled reaches the main thread (here it is kept in Errors instead of killing the app).
                SynchronizationContext.SetSynchronizationContext(new MainThreadContext(this));
                foreach (var work in _mainThread.GetConsumingEnumerable())
                {
                    try { work(); }
                    catch (Exception e) { Fail(e); }
                }
            }) { IsBackground = true, Name = "main" }.Start();
        }

        public Assembly App { get; }
        public Application Application { get; private set; }
        public List<Exception> Errors { get; } = new List<Exception>();
        public List<Intent> OtherAppIntents { get; } = new List<Intent>();
        public List<string> Toasts { get; } = new List<string>();

        public IReadOnlyList<Activity> Activities { get { lock (_stack) return _stack.ToList(); } }
        public Activity Top { get { lock (_stack) return _stack.LastOrDefault(); } }

        /// <summary>The activity on screen: the top one, once it is resumed.</summary>
        public Activity Showing => Top is Activity top && StateOf(top) == State.Resumed ? top : null;
        public IReadOnlyList<Dialog> Dialogs { get { lock (_dialogs) return _dialogs.ToList(); } }

        public void Launch()
        {
            ActivityThread.AppAssembly = App;
            ActivityThread.PostToMainThread = Post;
            ActivityThread.StartActivity = (context, intent, options) => Post(() => Start(intent));
            ActivityThread.FinishActivity = activity => Post(() => Finish(activity));
            ActivityThread.ShowDialog = dialog => { lock (_dialogs) _dialogs.Add(dialog); Print("dialog: " + Describe(dialog)); };
            ActivityThread.DismissDialog = dialog => { lock (_dialogs) _dialogs.Remove(dialog); };
            ActivityThread.ShowToast = text => { lock (Toasts) Toasts.Add(text); Print("toast: " + text); };
            ActivityThread.ShowNotification = n => Print($"notification: \"{n.Extras.GetString(Notification.ExtraTitle)}\" \"{n.Extras.GetString(Notification.ExtraText)}\"");
            ActivityThread.LoadPage = url => Print("page: " + url);
            ActivityThread.StartActivityForResult = (activity, intent, requestCode) => Post(() =>
            {
                if (intent.Component == null) lock (_resultRequests) _resultRequests.Add((activity, intent, requestCode));
                Start(intent);
            });

            var applicationType = App.GetTypes().FirstOrDefault(t => t.IsSubclassOf(typeof(Application)) && t.GetCustomAttribute<ApplicationAttribute>() != null)
                                  ?? typeof(Application);
            var launcher = App.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Post(() =>
            {
                Application = Instrumentation.NewApplication(applicationType, null);
                _instrumentation.CallApplicationOnCreate(Application);
                Start(new Intent(Application, launcher).AddFlags(ActivityFlags.NewTask));
            });
        }

        /// <summary>Runs work on the phone's main thread, after what is already queued.</summary>
        public void Post(Action work)
        {
            _lastEvent = DateTime.UtcNow;
            if (!_mainThread.IsAddingCompleted)
            {
                try { _mainThread.Add(work); }
                catch (InvalidOperationException) { }
            }
        }

        /// <summary>The app's process ends (the user swipes it away): its activities go without further lifecycle calls.</summary>
        public void Stop()
        {
            _mainThread.CompleteAdding();
            lock (_stack) _stack.Clear();
        }

        /// <summary>A touch on the screen on display, as Program reads it (see Program.cs). It acts on the views shown, through
        /// what is bound to them. Gives null when done, else why nothing was touched.</summary>
        public string Touch(string line)
        {
            var parts = line.Trim().Split(' ', 2);
            var rest = parts.Length > 1 ? parts[1] : "";
            var screen = OnDisplay;
            return parts[0] switch
            {
                "do" => Do(screen, rest),
                "set" => Set(screen, rest),
                "flip" => Flip(screen, rest),
                "swipe" => Swipe(screen, rest),
                "type" => Type(screen, rest),
                "tap" => Tap(screen, rest),
                "back" => Back(screen),
                "look" => Look(screen),
                "open" or "submit" or "photo" or "token" or "push" or "notification" or "pin" or "network" or "notifications" => Play(screen, parts[0], rest),
                _ => "unknown touch: " + line,
            };
        }

        // do <command> [<which>]: taps the view (or list item) whose click runs that command.
        static string Do(Screen screen, string rest)
        {
            var parts = rest.Split(' ', 2);
            var found = Find(screen, screen.Tappable(parts[0]), parts[0], parts.Length > 1 ? parts[1].Trim('"') : null, out var problem);
            found?.PerformClick();
            return problem;
        }

        // set <property> [#<n> | "<which>"] <text>: types the text into the text field bound to the property.
        static string Set(Screen screen, string rest)
        {
            var parts = rest.Split(' ', 2);
            var (which, text) = Which(parts.Length > 1 ? parts[1] : "");
            if (Find(screen, screen.Editable<EditText>(parts[0], "Text"), parts[0], which, out var problem) is not EditText field) return problem;
            Focused?.ClearFocus();
            field.RequestFocus();
            Focused = field;
            field.Text = text;
            return null;
        }

        // flip <property> [<which>]: flips the switch or check box bound to the property.
        static string Flip(Screen screen, string rest)
        {
            var parts = rest.Split(' ', 2);
            var found = Find(screen, screen.Editable<CompoundButton>(parts[0], "Checked"), parts[0], parts.Length > 1 ? parts[1].Trim('"') : null, out var problem);
            found?.PerformClick();
            return problem;
        }

        // swipe <page>: swipes the pager on display to a page, by position or by a text the page shows.
        // swipe left|right [<which>]: swipes an item of a list that takes swipes (an ItemTouchHelper's) sideways.
        static string Swipe(Screen screen, string which)
        {
            if (which.Split(' ', 2) is var sideways && sideways[0] is "left" or "right")
            {
                var items = screen.Views.Select(v => v.View).OfType<AndroidX.RecyclerView.Widget.RecyclerView>().Where(l => l.TouchHelper != null)
                    .SelectMany(l => l.ViewHolders.Where(h => h.ItemView.Visibility == Android.Views.ViewStates.Visible).Select(h => (List: l, Holder: h))).ToList();
                if (items.Count == 0) return "no list on the screen takes swipes";
                var picked = Screen.Pick(items.Select(i => (i.Holder.ItemView, Screen.TextsIn(i.Holder.ItemView))).ToList(), sideways.Length > 1 ? sideways[1].Trim('"') : null, out var problem);
                if (picked == null) return "swipe: " + problem;
                var (list, holder) = items.First(i => i.Holder.ItemView == picked.Value.View);
                var direction = sideways[0] == "left" ? AndroidX.RecyclerView.Widget.ItemTouchHelper.Left : AndroidX.RecyclerView.Widget.ItemTouchHelper.Right;
                return list.TouchHelper.Swipe(list, holder, direction) ? null : $"the item does not swipe {sideways[0]}";
            }
            var pager = screen.Views.Select(v => v.View).OfType<AndroidX.ViewPager.Widget.ViewPager>().FirstOrDefault();
            if (pager?.Adapter == null) return "there is no pager on the screen";
            var page = int.TryParse(which.TrimStart('#'), out var position) ? position - 1 : -1;
            if (page < 0)
                page = Enumerable.Range(0, pager.Adapter.Count).FirstOrDefault(p => PageTexts(pager, p).Any(t => t.Contains(which, StringComparison.OrdinalIgnoreCase)), -1);
            if (page < 0 || page >= pager.Adapter.Count) return $"the pager has no page \"{which}\" (it has {pager.Adapter.Count})";
            pager.SetCurrentItem(page, true);
            return null;
        }

        static IEnumerable<string> PageTexts(AndroidX.ViewPager.Widget.ViewPager pager, int page)
            => pager.PageViewAt(page) is Android.Views.View view ? Screen.TextsIn(view) : Enumerable.Empty<string>();

        // type <text>: types into the open dialog's text field.
        static string Type(Screen screen, string text)
        {
            if ((screen.Dialog as AlertDialog)?.View is not EditText field) return "no open dialog has a text field";
            field.Text = text;
            return null;
        }

        // tap <text>: taps the open dialog's button or list item that shows the text; with no dialog open (or a dialog
        // with a view of its own), the view on the screen that shows the text, has that id name or shows that drawable (a
        // view whose click the code handles, such as an icon), the last one, or the n-th of them with "tap <text> #<n>";
        // else a link in a text on the screen that shows the text.
        static string Tap(Screen screen, string text)
        {
            if (screen.Dialog is AlertDialog alert)
            {
                var button = new[] { DialogButtonType.Positive, DialogButtonType.Negative, DialogButtonType.Neutral }
                    .Select(b => (int)b).Where(b => alert.GetButtonText(b) == text).Select(b => (int?)b).FirstOrDefault();
                if (button != null) alert.GetButton(button.Value).PerformClick();
                else if (Array.IndexOf(alert.Items ?? new string[0], text) is var item && item >= 0) alert.ListView.PerformItemClick(null, item, item);
                else return $"the dialog has no \"{text}\"";
                return null;
            }
            List<Android.Views.View> Shown(string t) => screen.Views.Select(v => v.View).Where(v => (v as TextView)?.Text == t || (v.Id > 0 && IdName(v) == t)
                || (v is ImageView image && image.ImageResourceId != 0 && image.ImageResourceId == image.Resources.GetIdentifier(t, "drawable", null))).ToList();
            var views = Shown(text);
            var n = 0;
            if (views.Count == 0 && text.LastIndexOf(" #") is var at && at > 0 && int.TryParse(text.Substring(at + 2), out n))
                views = Shown(text = text.Substring(0, at)).Skip(n - 1).Take(1).ToList();
            var view = views.LastOrDefault();
            var links = screen.Views.Select(v => v.View).OfType<TextView>().Select(v => (View: v, Span: LinkIn(v, text))).Where(l => l.Span != null).ToList();
            if (view == null && (n > 0 ? links.ElementAtOrDefault(n - 1) : links.LastOrDefault()) is var (inText, link) && link != null)
            {
                link.OnClick(inText);
                return null;
            }
            if (view == null) return $"nothing on the screen shows \"{text}\"";
            if (!view.Enabled) return text + " is disabled";
            // As a touch does, a view that takes no click passes it to the view around it.
            for (var target = view; target != null && !target.PerformClick(); target = target.Parent as Android.Views.View) { }
            return null;
        }

        // A link in a text (a clickable span) over exactly that text.
        static Android.Text.Style.ClickableSpan LinkIn(TextView view, string text)
            => view.TextFormatted is Android.Text.SpannableString spanned
                ? spanned.GetSpans(0, spanned.Length(), Java.Lang.Class.FromType(typeof(Android.Text.Style.ClickableSpan))).Cast<Android.Text.Style.ClickableSpan>()
                    .FirstOrDefault(span => spanned.ToString()[spanned.GetSpanStart(span)..spanned.GetSpanEnd(span)] == text)
                : null;

        static string IdName(Android.Views.View view)
        {
            try { return view.Resources.GetResourceEntryName(view.Id); }
            catch (Android.Content.Res.Resources.NotFoundException) { return null; }
        }

        // The screen on display: the newest open dialog, else the activity on display.
        Screen OnDisplay => new Screen(Showing, Dialogs.LastOrDefault(d => d.IsShowing));

        // look: prints what the screen on display shows, on one line.
        string Look(Screen screen)
        {
            Print("look: " + screen.Look());
            return null;
        }

        /// <summary>What the screen on display shows, as look prints it (on the phone's main thread, after what is queued).</summary>
        public string Look()
        {
            string shown = null;
            Post(() => shown = OnDisplay.Look());
            Drain();
            return shown;
        }

        // back: closes the open dialog if it can be closed, else the activity's back.
        string Back(Screen screen)
        {
            if (screen.Dialog != null)
            {
                if (!screen.Dialog.Cancelable) return "the dialog does not close with back";
                screen.Dialog.Dismiss();
            }
            else Top?.OnBackPressed();
            return null;
        }

        static Android.Views.View Focused;

        static (string Which, string Text) Which(string rest)
        {
            if (rest.StartsWith("\"") && rest.IndexOf('"', 1) is var end && end > 0) return (rest.Substring(1, end - 1), rest.Substring(end + 1).TrimStart());
            if (rest.StartsWith("#") && rest.Split(' ', 2) is var numbered && int.TryParse(numbered[0].Substring(1), out _)) return (numbered[0], numbered.Length > 1 ? numbered[1] : "");
            return (null, rest);
        }

        // The one view of the candidates that the user means, if it is there and enabled; else why not (problem).
        static Android.Views.View Find(Screen screen, List<(Android.Views.View View, string[] Texts)> candidates, string name, string which, out string problem)
        {
            problem = null;
            if (candidates.Count == 0)
            {
                problem = $"nothing on the screen is bound to {name}; it has: {string.Join(", ", screen.Names())}";
                return null;
            }
            var picked = Screen.Pick(candidates, which, out problem);
            if (picked == null) problem = name + ": " + problem;
            else if (!picked.Value.View.Enabled) problem = name + " is disabled";
            return problem == null ? picked.Value.View : null;
        }

        /// <summary>The system back button.</summary>
        public void Back() => Post(() => Touch("back"));

        /// <summary>Waits until probe gives a value other than null/false and the main thread has finished what it was
        /// doing (so that what the test reads next is not half-changed), or throws TimeoutException.</summary>
        public T WaitFor<T>(Func<T> probe, TimeSpan? timeout = null)
        {
            var until = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(20));
            while (true)
            {
                var value = probe();
                if (value != null && !Equals(value, false))
                {
                    Drain();
                    return value;
                }
                if (Errors.Count > 0) throw new AggregateException("The app failed on the phone", Errors);
                if (DateTime.UtcNow > until) throw new TimeoutException("The phone did not get there in time. It showed:\n" + Transcript);
                Thread.Sleep(20);
            }
        }

        /// <summary>Waits until the main thread has finished what it was doing and what was queued before.</summary>
        public void Drain()
        {
            if (Thread.CurrentThread.Name == "main" || _mainThread.IsAddingCompleted) return;
            using var done = new ManualResetEventSlim();
            Post(() => done.Set());
            done.Wait(TimeSpan.FromSeconds(20));
        }

        /// <summary>Waits until nothing has happened on the phone for quiet, or max has passed.</summary>
        public void WaitUntilQuiet(TimeSpan quiet, TimeSpan max)
        {
            var until = DateTime.UtcNow + max;
            while (DateTime.UtcNow < until && (DateTime.UtcNow - _lastEvent < quiet || _mainThread.Count > 0))
                Thread.Sleep(50);
        }

        void Start(Intent intent)
        {
            var type = intent.Component?.Type;
            if (type == null)
            {
                lock (OtherAppIntents) OtherAppIntents.Add(intent);
                Print($"intent: {intent.Action} {intent.Data}" + (intent.GetParcelableExtra(Intent.ExtraIntent) is Intent target ? $" ({target.Action} {target.Data} {target.Type})" : ""));
                return;
            }

            if (intent.Flags.HasFlag(ActivityFlags.ClearTask))
            {
                foreach (var activity in Activities.AsEnumerable().Reverse()) Destroy(activity);
            }
            else if (intent.Flags.HasFlag(ActivityFlags.ClearTop) && Activities.Any(a => a.GetType() == type))
            {
                var existing = Activities.Last(a => a.GetType() == type);
                foreach (var above in Activities.SkipWhile(a => a != existing).Skip(1).Reverse()) Destroy(above);
                if (intent.Flags.HasFlag(ActivityFlags.SingleTop))
                {
                    _instrumentation.CallActivityOnNewIntent(existing, intent);
                    Resume(existing);
                    return;
                }
                Destroy(existing);
            }

            var previous = Top;
            if (previous != null) Pause(previous);

            var created = _instrumentation.NewActivity(type, Application, intent);
            lock (_stack) _stack.Add(created);
            _instrumentation.CallActivityOnCreate(created, null);
            _instrumentation.CallActivityOnStart(created);
            _instrumentation.CallActivityOnResume(created);
            Print($"screen: {type.Name}{ViewModelOf(created)}");
            SetState(created, State.Resumed);

            if (previous != null && Activities.Contains(previous))
            {
                if (previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true) Destroy(previous);
                else Stop(previous);
            }
        }

        void Finish(Activity activity)
        {
            if (!Activities.Contains(activity)) return;
            var wasTop = Top == activity;
            if (wasTop) Pause(activity);
            lock (_stack) _stack.Remove(activity);
            if (wasTop && Top != null) Resume(Top);
            Destroy(activity);
        }

        void Pause(Activity activity)
        {
            if (StateOf(activity) != State.Resumed) return;
            _instrumentation.CallActivityOnPause(activity);
            SetState(activity, State.Paused);
        }

        void Stop(Activity activity)
        {
            Pause(activity);
            if (StateOf(activity) == State.Stopped) return;
            _instrumentation.CallActivityOnStop(activity);
            SetState(activity, State.Stopped);
        }

        void Resume(Activity activity)
        {
            var state = StateOf(activity);
            if (state == State.Resumed) return;
            // Android brings a stopped activity back with onRestart, onStart and onResume; here
            // only the restart and resume calls are made, with no CallActivityOnStart between
            // them.
            if (state == State.Stopped) _instrumentation.CallActivityOnRestart(activity);
            _instrumentation.CallActivityOnResume(activity);
            Print($"screen: {activity.GetType().Name}{ViewModelOf(activity)} (back)");
            SetState(activity, State.Resumed);
        }

        void Destroy(Activity activity)
        {
            if (StateOf(activity) == null) return;
            Stop(activity);
            lock (_stack) _stack.Remove(activity);
            lock (_states) _states.Remove(activity);
            _instrumentation.CallActivityOnDestroy(activity);
        }

        void SetState(Activity activity, State state)
        {
            lock (_states) _states[activity] = state;
        }

        State? StateOf(Activity activity)
        {
            lock (_states) return _states.TryGetValue(activity, out var state) ? state : null;
        }

        static string ViewModelOf(Activity activity)
        {
            var viewModel = activity.GetType().GetProperty("ViewModel")?.GetValue(activity);
            return viewModel == null ? "" : $" ({viewModel.GetType().Name})";
        }

        static string Describe(Dialog dialog)
        {
            if (dialog is not AlertDialog alert)
                return dialog.ContentView == null ? dialog.GetType().Name : string.Join(" ", Screen.TextsIn(dialog.ContentView).Select(t => $"\"{t}\""));
            var buttons = Screen.ButtonTexts(alert).Select(t => $"[{t}]");
            return $"\"{alert.Title}\" \"{alert.Message}\" {string.Join(" ", buttons.Concat((alert.Items ?? new string[0]).Select(i => $"<{i}>")))}";
        }

        void Fail(Exception e)
        {
            lock (Errors) Errors.Add(e);
            Print("error: " + e);
        }

        sealed class MainThreadContext : SynchronizationContext
        {
            readonly Phone _phone;

            public MainThreadContext(Phone phone) { _phone = phone; }

            public override void Post(SendOrPostCallback d, object state) => _phone.Post(() => d(state));

            public override SynchronizationContext CreateCopy() => this;
        }

        readonly System.Text.StringBuilder _transcript = new System.Text.StringBuilder();

        /// <summary>All that the phone has printed.</summary>
        public string Transcript { get { lock (_transcript) return _transcript.ToString(); } }

        void Print(string line)
        {
            _lastEvent = DateTime.UtcNow;
            lock (_transcript) _transcript.AppendLine(line);
            lock (_out) _out.WriteLine(line);
        }
    }
}
