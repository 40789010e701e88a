// Stand-in for MvvmCross.Binding.BindingContext (MvvmCross 6.x), the platform-independent part: binding-context owners
// and contexts (they keep the DataContext, hand it to their bindings when it changes and run delayed binds once it is
// set), and MvvmCross.Binding's MvxBindingMode.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MvvmCross.Binding.Bindings;

namespace MvvmCross.Binding
{
    public enum MvxBindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneTime,
        OneWayToSource,
    }
}

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    public interface IMvxBindingContext
    {
        object DataContext { get; set; }
        void DelayBind(Action action);
        void RegisterBinding(object target, IMvxUpdateableBinding binding);
        void ClearAllBindings();
    }

    public class MvxBindingContext : IMvxBindingContext
    {
        static readonly ConditionalWeakTable<object, List<MvxFullBinding>> ByTarget = new ConditionalWeakTable<object, List<MvxFullBinding>>();
        readonly List<Action> _delayedActions = new List<Action>();
        readonly List<(object Target, IMvxUpdateableBinding Binding)> _bindings = new List<(object, IMvxUpdateableBinding)>();
        object _dataContext;

        public MvxBindingContext() { }
        public MvxBindingContext(object dataContext) { _dataContext = dataContext; }

        public object DataContext
        {
            get => _dataContext;
            set
            {
                if (ReferenceEquals(_dataContext, value)) return;
                _dataContext = value;
                foreach (var (_, binding) in _bindings.ToArray()) binding.DataContext = value;
                RunDelayedActions();
            }
        }

        /// <summary>Runs the action once a DataContext is set (at once if one is), as MvvmCross does.</summary>
        public void DelayBind(Action action)
        {
            _delayedActions.Add(action);
            if (_dataContext != null) RunDelayedActions();
        }

        public void RegisterBinding(object target, IMvxUpdateableBinding binding)
        {
            _bindings.Add((target, binding));
            if (binding is MvxFullBinding full) lock (ByTarget) ByTarget.GetOrCreateValue(target).Add(full);
        }

        public void ClearAllBindings()
        {
            foreach (var (target, binding) in _bindings.ToArray())
            {
                binding.Dispose();
                if (binding is MvxFullBinding full) lock (ByTarget) if (ByTarget.TryGetValue(target, out var list)) list.Remove(full);
            }
            _bindings.Clear();
        }

        /// <summary>Not in MvvmCross: the live bindings whose target is this object, for the phone runner.</summary>
        public static IReadOnlyList<MvxFullBinding> BindingsOn(object target)
        {
            lock (ByTarget) return ByTarget.TryGetValue(target, out var list) ? list.ToList() : new List<MvxFullBinding>();
        }

        void RunDelayedActions()
        {
            if (_dataContext == null) return;
            var actions = _delayedActions.ToArray();
            _delayedActions.Clear();
            foreach (var action in actions) action();
        }
    }

    public class MvxTaskBasedBindingContext : MvxBindingContext, IDisposable
    {
        public MvxTaskBasedBindingContext() { }

        public void Dispose() { }
    }
}
