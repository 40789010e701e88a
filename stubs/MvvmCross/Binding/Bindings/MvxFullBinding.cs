// Stand-in for MvvmCross.Binding.Bindings (MvvmCross 6.x): a binding description, and MvxFullBinding, which joins a
// source path on the data context (followed through INotifyPropertyChanged at each step) to a target binding, through
// an optional value converter, OneWay, TwoWay or OneTime. A path that does not resolve gives the target its type's
// default, and a failing converter or target setter is traced, as MvvmCross does; neither throws.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Converters;

namespace MvvmCross.Binding.Bindings
{
    public interface IMvxBinding : IDisposable
    {
    }

    /// <summary>A binding that follows its context's data context.</summary>
    public interface IMvxUpdateableBinding : IMvxBinding
    {
        object DataContext { get; set; }
    }

    public class MvxBindingDescription
    {
        public object Target { get; set; }
        public string TargetName { get; set; }
        /// <summary>The source path: property names and [index] steps, e.g. "Items[0].Title"; empty for the data context itself.</summary>
        public string SourcePath { get; set; } = "";
        public MvxBindingMode Mode { get; set; }
        public IMvxValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public object CommandParameter { get; set; }
        public bool HasCommandParameter { get; set; }

        public override string ToString() => $"{Target?.GetType().Name}.{TargetName} <- {SourcePath}";
    }

    public static class MvxBindingLog
    {
        /// <summary>
        /// Warnings go straight to System.Diagnostics.Trace in this stub, with no level, whereas
        /// MvvmCross sends them through its own binding log.
        /// </summary>
        public static void Warning(string message) => Trace.WriteLine("MvxBind: " + message);
    }

    /// <summary>Runs target updates on the thread that made the binding (the UI thread), as MvvmCross's dispatcher does.</summary>
    internal sealed class MvxUiThread
    {
        readonly SynchronizationContext _context = SynchronizationContext.Current;
        readonly int _threadId = Environment.CurrentManagedThreadId;

        public void Run(Action action)
        {
            if (_context == null || Environment.CurrentManagedThreadId == _threadId) action();
            else _context.Post(_ => action(), null);
        }
    }

    public sealed class MvxFullBinding : IMvxUpdateableBinding
    {
        static readonly object Unset = new object();

        readonly MvxBindingDescription _description;
        readonly IMvxTargetBinding _target;
        readonly MvxBindingMode _mode;
        readonly string[] _steps;
        readonly MvxUiThread _uiThread = new MvxUiThread();
        readonly List<Action> _unsubscribe = new List<Action>();
        object _dataContext;
        bool _updatingTarget;
        bool _disposed;

        public MvxFullBinding(MvxBindingDescription description, object dataContext)
        {
            _description = description;
            _steps = Steps(description.SourcePath);
            _target = MvxTargetBindingRegistry.Create(description);
            _mode = description.Mode == MvxBindingMode.Default ? _target.DefaultMode : description.Mode;
            _target.ValueChanged += OnTargetValueChanged;
            DataContext = dataContext;
        }

        public MvxBindingDescription Description => _description;

        /// <summary>The source value the binding reads now (the command, for a command binding), or null.</summary>
        public object SourceValue { get { var value = ReadSource(false); return value == Unset ? null : value; } }

        public object DataContext
        {
            get => _dataContext;
            set
            {
                _dataContext = value;
                if (_mode == MvxBindingMode.OneWayToSource) return;
                UpdateTarget(subscribe: _mode != MvxBindingMode.OneTime);
            }
        }

        static string[] Steps(string path)
            => string.IsNullOrEmpty(path) ? new string[0] : path.Replace("[", ".[").Split('.', StringSplitOptions.RemoveEmptyEntries);

        void OnSourceChanged() => _uiThread.Run(() => { if (!_disposed) UpdateTarget(subscribe: true); });

        void UpdateTarget(bool subscribe)
        {
            var value = ReadSource(subscribe);
            if (value == Unset) value = null;
            else if (_description.Converter != null)
            {
                try { value = _description.Converter.Convert(value, _target.TargetType, _description.ConverterParameter, CultureInfo.CurrentUICulture); }
                catch (Exception e)
                {
                    MvxBindingLog.Warning($"Problem converting {_description}: {e.Message}");
                    return;
                }
            }
            _updatingTarget = true;
            try { _target.SetValue(MvxValues.MakeSafe(value, _target.TargetType)); }
            catch (Exception e) { MvxBindingLog.Warning($"Problem seen during binding execution for {_description}: {e.GetBaseException()}"); }
            finally { _updatingTarget = false; }
        }

        // Follows the path from the data context; with subscribe, listens for a change at every step.
        object ReadSource(bool subscribe)
        {
            if (subscribe) Unsubscribe();
            var current = _dataContext;
            foreach (var step in _steps)
            {
                if (current == null) return Unset;
                if (subscribe) Listen(current, step);
                try
                {
                    if (MvxValues.TryGetStep(current, step, out current)) continue;
                    MvxBindingLog.Warning($"Unable to bind: source property '{step}' not found for {_description}");
                }
                catch (TargetInvocationException e) { MvxBindingLog.Warning($"Problem reading '{step}' for {_description}: {e.InnerException?.Message}"); }
                return Unset;
            }
            return _steps.Length == 0 && current == null ? Unset : current;
        }

        void Listen(object source, string step)
        {
            if (step.StartsWith("[") && source is INotifyCollectionChanged collection)
            {
                NotifyCollectionChangedEventHandler changed = (s, e) => OnSourceChanged();
                collection.CollectionChanged += changed;
                _unsubscribe.Add(() => collection.CollectionChanged -= changed);
            }
            else if (source is INotifyPropertyChanged notifying)
            {
                PropertyChangedEventHandler changed = (s, e) =>
                {
                    if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == step || (step.StartsWith("[") && e.PropertyName == "Item[]")) OnSourceChanged();
                };
                notifying.PropertyChanged += changed;
                _unsubscribe.Add(() => notifying.PropertyChanged -= changed);
            }
        }

        void Unsubscribe()
        {
            foreach (var undo in _unsubscribe) undo();
            _unsubscribe.Clear();
        }

        void OnTargetValueChanged(object sender, object value)
        {
            if (_updatingTarget || _disposed || (_mode != MvxBindingMode.TwoWay && _mode != MvxBindingMode.OneWayToSource)) return;
            // ConvertBack gets typeof(object) as its target type here, where MvvmCross passes the
            // source property's type. An exception from ConvertBack or from the property setter
            // goes back to whoever raised the target's ValueChanged event. MvvmCross catches and
            // traces such an exception instead.
            if (_description.Converter != null)
                value = _description.Converter.ConvertBack(value, typeof(object), _description.ConverterParameter, CultureInfo.CurrentUICulture);
            var owner = _dataContext;
            foreach (var step in _steps.Take(_steps.Length - 1))
                if (owner == null || !MvxValues.TryGetStep(owner, step, out owner)) return;
            var property = owner == null || _steps.Length == 0 ? null : MvxValues.FindProperty(owner.GetType(), _steps[^1]);
            if (property?.CanWrite != true) return;
            property.SetValue(owner, MvxValues.MakeSafe(value, property.PropertyType));
        }

        public void Dispose()
        {
            _disposed = true;
            Unsubscribe();
            _target.ValueChanged -= OnTargetValueChanged;
            _target.Dispose();
        }
    }

    internal static class MvxValues
    {
        public static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var property = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null && property.GetIndexParameters().Length == 0) return property;
            }
            return type.GetInterfaces().Select(i => i.GetProperty(name)).FirstOrDefault(p => p != null);
        }

        public static bool TryGetStep(object source, string step, out object value)
        {
            value = null;
            if (step.StartsWith("["))
            {
                // This stub reads only integer indexes, such as "[0]". MvvmCross also parses
                // quoted string keys for dictionary-style indexers.
                var index = int.Parse(step.Trim('[', ']'), CultureInfo.InvariantCulture);
                if (source is IList list)
                {
                    if (index < list.Count) value = list[index];
                    return true;
                }
                if (source is IEnumerable items)
                {
                    value = items.Cast<object>().ElementAtOrDefault(index);
                    return true;
                }
                return false;
            }
            var property = FindProperty(source.GetType(), step);
            if (property == null) return false;
            value = property.GetValue(source);
            return true;
        }

        /// <summary>The value as the target type takes it, as MvvmCross's MakeSafeValue does.</summary>
        public static object MakeSafe(object value, Type type)
        {
            if (type == null || type == typeof(object)) return value;
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            if (type == typeof(string)) return value.ToString();
            var underlying = Nullable.GetUnderlyingType(type) ?? type;
            try
            {
                if (underlying.IsEnum) return value is string text ? Enum.Parse(underlying, text, true) : Enum.ToObject(underlying, value);
                return Convert.ChangeType(value, underlying, CultureInfo.CurrentUICulture);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
        }
    }
}
