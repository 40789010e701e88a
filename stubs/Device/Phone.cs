// Stand-in for the phone (Android's system part, which cannot run here). It creates the app's Application and its
// MainLauncher activity and drives the activities' lifecycle as Android would: one main thread, a back stack, the
// intent flags NewTask/ClearTask/ClearTop/SingleTop, and the activity's NoHistory attribute. It prints each screen the
// app opens (activity and view model), each dialog it shows (title, message, buttons), each toast and each intent for
// another app (browser, dialler).
using System.Collections.Concurrent;
using System.Reflection;
using Android.App;
using Android.Content;

namespace Device
{
    public sealed class Phone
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

        /// <summary>A touch on the screen on display, as Program reads it: set, do, tap or back (see Program.cs).</summary>
        public void Touch(string line)
        {
            var parts = line.Trim().Split(' ', 3);
            var viewModel = Showing?.GetType().GetProperty("ViewModel")?.GetValue(Showing);
            switch (parts[0])
            {
                case "set":
                    var path = parts[1].Split('.');
                    var owner = path.SkipLast(1).Aggregate(viewModel, (o, name) => o.GetType().GetProperty(name).GetValue(o));
                    var property = owner.GetType().GetProperty(path[^1]);
                    property.SetValue(owner, Convert.ChangeType(parts.Length > 2 ? parts[2] : "", property.PropertyType));
                    break;
                case "do":
                    ((System.Windows.Input.ICommand)viewModel.GetType().GetProperty(parts[1]).GetValue(viewModel)).Execute(null);
                    break;
                case "tap":
                    var text = line.Trim().Substring(4);
                    var alert = Dialogs.OfType<AlertDialog>().Last(d => new[] { -1, -2, -3 }.Any(b => d.GetButtonText(b) == text));
                    alert.GetButton(new[] { -1, -2, -3 }.First(b => alert.GetButtonText(b) == text)).PerformClick();
                    break;
                case "back":
                    Top?.OnBackPressed();
                    break;
                default:
                    Print("unknown touch: " + line);
                    break;
            }
        }

        /// <summary>The system back button.</summary>
        public void Back() => Post(() => Top?.OnBackPressed());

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
                Print($"intent: {intent.Action} {intent.Data}");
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
            if (dialog is not AlertDialog alert) return dialog.GetType().Name;
            var buttons = new[] { DialogButtonType.Positive, DialogButtonType.Negative, DialogButtonType.Neutral }
                .Select(b => alert.GetButtonText((int)b)).Where(t => t != null).Select(t => $"[{t}]");
            return $"\"{alert.Title}\" \"{alert.Message}\" {string.Join(" ", buttons)}";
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
