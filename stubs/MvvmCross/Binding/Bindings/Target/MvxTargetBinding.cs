// Stand-in for MvvmCross.Binding.Bindings.Target (MvvmCross 6.x): target bindings and the registry of their factories
// and of the default target names by view type (filled by the platform's binding builder). Without a platform factory a
// target is bound through reflection: a property is set; an event runs the bound command, and a click also sets the
// target's Enabled from the command's CanExecute, as MvvmCross's click binding does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;

namespace MvvmCross.Binding.Bindings.Target
{
    public interface IMvxTargetBinding : IDisposable
    {
        Type TargetType { get; }
        MvxBindingMode DefaultMode { get; }
        void SetValue(object value);
        /// <summary>Raised with the new value when the target changes from the view's side (two-way targets).</summary>
        event EventHandler<object> ValueChanged;
    }

    public static class MvxTargetBindingRegistry
    {
        static readonly List<Func<MvxBindingDescription, IMvxTargetBinding>> Factories = new List<Func<MvxBindingDescription, IMvxTargetBinding>>();
        static readonly Dictionary<Type, string> DefaultNames = new Dictionary<Type, string>();

        /// <summary>A factory gives a target binding for the description's target and name, or null to pass.</summary>
        public static void RegisterFactory(Func<MvxBindingDescription, IMvxTargetBinding> factory)
        {
            lock (Factories) if (!Factories.Contains(factory)) Factories.Add(factory);
        }

        public static void RegisterDefaultName(Type targetType, string name)
        {
            lock (DefaultNames) DefaultNames[targetType] = name;
        }

        /// <summary>The target name used when a binding names none: the one registered for the nearest type.</summary>
        public static string DefaultNameFor(Type targetType)
        {
            lock (DefaultNames)
                for (var t = targetType; t != null; t = t.BaseType)
                    if (DefaultNames.TryGetValue(t, out var name)) return name;
            return null;
        }

        public static IMvxTargetBinding Create(MvxBindingDescription description)
        {
            Func<MvxBindingDescription, IMvxTargetBinding>[] factories;
            lock (Factories) factories = Factories.ToArray();
            foreach (var factory in factories)
                if (factory(description) is IMvxTargetBinding made) return made;

            var type = description.Target.GetType();
            var property = MvxValues.FindProperty(type, description.TargetName);
            if (property != null) return new MvxPropertyTargetBinding(description.Target, property);
            var @event = type.GetEvent(description.TargetName);
            if (@event != null) return new MvxEventTargetBinding(description, @event);
            MvxBindingLog.Warning($"Unable to bind: target '{description.TargetName}' not found on {type.Name}");
            return new MvxNoTargetBinding();
        }
    }

    public class MvxPropertyTargetBinding : IMvxTargetBinding
    {
        public MvxPropertyTargetBinding(object target, PropertyInfo property, MvxBindingMode defaultMode = MvxBindingMode.OneWay)
        {
            Target = target;
            Property = property;
            DefaultMode = defaultMode;
        }

        protected object Target { get; }
        protected PropertyInfo Property { get; }
        public Type TargetType => Property.PropertyType;
        public MvxBindingMode DefaultMode { get; }
        public event EventHandler<object> ValueChanged;

        public void SetValue(object value)
        {
            if (Property.CanWrite) Property.SetValue(Target, value);
        }

        protected void RaiseValueChanged() => ValueChanged?.Invoke(this, Property.GetValue(Target));

        public virtual void Dispose() { }
    }

    public sealed class MvxEventTargetBinding : IMvxTargetBinding
    {
        readonly object _target;
        readonly EventInfo _event;
        readonly Delegate _handler;
        readonly MvxBindingDescription _description;
        readonly PropertyInfo _enabled;
        readonly MvxUiThread _uiThread = new MvxUiThread();
        ICommand _command;

        public MvxEventTargetBinding(MvxBindingDescription description, EventInfo @event)
        {
            _description = description;
            _target = description.Target;
            _event = @event;
            _handler = Delegate.CreateDelegate(@event.EventHandlerType, this, typeof(MvxEventTargetBinding).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance));
            _event.AddEventHandler(_target, _handler);
            if (@event.Name == "Click")
            {
                var enabled = MvxValues.FindProperty(_target.GetType(), "Enabled");
                if (enabled?.PropertyType == typeof(bool) && enabled.CanWrite) _enabled = enabled;
            }
        }

        object Parameter => _description.HasCommandParameter ? _description.CommandParameter : null;
        public Type TargetType => typeof(ICommand);
        public MvxBindingMode DefaultMode => MvxBindingMode.OneWay;
        public event EventHandler<object> ValueChanged { add { } remove { } }

        public void SetValue(object value)
        {
            if (_command != null) _command.CanExecuteChanged -= OnCanExecuteChanged;
            _command = value as ICommand;
            if (_command != null) _command.CanExecuteChanged += OnCanExecuteChanged;
            RefreshEnabled();
        }

        void OnCanExecuteChanged(object sender, EventArgs e) => _uiThread.Run(RefreshEnabled);

        void RefreshEnabled() => _enabled?.SetValue(_target, _command?.CanExecute(Parameter) ?? false);

        void OnEvent(object sender, EventArgs e)
        {
            if (_command?.CanExecute(Parameter) == true) _command.Execute(Parameter);
        }

        public void Dispose()
        {
            _event.RemoveEventHandler(_target, _handler);
            if (_command != null) _command.CanExecuteChanged -= OnCanExecuteChanged;
        }
    }

    public sealed class MvxNoTargetBinding : IMvxTargetBinding
    {
        public Type TargetType => typeof(object);
        public MvxBindingMode DefaultMode => MvxBindingMode.OneWay;
        public event EventHandler<object> ValueChanged { add { } remove { } }
        public void SetValue(object value) { }
        public void Dispose() { }
    }
}
