// Stand-in for MvvmCross.Binding.BindingContext (MvvmCross 6.x), the platform-independent part: binding-context owners
// and contexts (they keep the DataContext and run delayed binds once it is set), and MvvmCross.Binding's
// MvxBindingMode / MvvmCross.Binding.Bindings.IMvxBinding.
using System;
using System.Collections.Generic;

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

namespace MvvmCross.Binding.Bindings
{
    public interface IMvxBinding : IDisposable
    {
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
    }

    public class MvxBindingContext : IMvxBindingContext
    {
        readonly List<Action> _delayedActions = new List<Action>();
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
                RunDelayedActions();
            }
        }

        /// <summary>Runs the action once a DataContext is set (at once if one is), as MvvmCross does.</summary>
        public void DelayBind(Action action)
        {
            _delayedActions.Add(action);
            if (_dataContext != null) RunDelayedActions();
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
