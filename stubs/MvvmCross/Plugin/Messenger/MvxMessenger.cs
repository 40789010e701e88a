// Stand-in for the MvvmCross Messenger plugin (MvvmCross.Plugin.Messenger 6.x): publish/subscribe between view models and services.
// A weak subscription lives as long as its token, as in MvvmCross.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MvvmCross.Plugin.Messenger
{
    public enum MvxReference
    {
        Weak,
        Strong
    }

    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender ?? throw new ArgumentNullException(nameof(sender));
        }

        public object Sender { get; private set; }
    }

    public sealed class MvxSubscriptionToken : IDisposable
    {
        readonly Action _disposeMe;
        readonly object[] _dependentObjects;

        public MvxSubscriptionToken(Guid id, Action disposeMe, params object[] dependentObjects)
        {
            Id = id;
            _disposeMe = disposeMe;
            _dependentObjects = dependentObjects;
        }

        public Guid Id { get; }

        public void Dispose() => _disposeMe();
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnThreadPoolThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        void Unsubscribe<TMessage>(MvxSubscriptionToken mvxSubscriptionId) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
        void Publish(MvxMessage message);
        bool HasSubscriptionsFor<TMessage>() where TMessage : MvxMessage;
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        class Subscription
        {
            public Guid Id;
            public Type MessageType;
            public object Strong;
            public WeakReference<object> Weak;
            public bool OnThreadPool;

            public Delegate Action => (Delegate)(Strong ?? (Weak.TryGetTarget(out var target) ? target : null));
        }

        readonly object _lock = new object();
        readonly List<Subscription> _subscriptions = new List<Subscription>();

        /// <summary>
        /// The tag argument is dropped in this stub, on every Subscribe overload. MvvmCross keeps
        /// the tag with the subscription.
        /// </summary>
        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
            => Add(deliveryAction, reference, false);

        /// <summary>
        /// This stub delivers exactly as Subscribe does: on the thread that calls Publish, during
        /// that call. MvvmCross instead marshals each delivery onto the main thread.
        /// </summary>
        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
            => Add(deliveryAction, reference, false);

        public MvxSubscriptionToken SubscribeOnThreadPoolThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
            => Add(deliveryAction, reference, true);

        MvxSubscriptionToken Add<TMessage>(Action<TMessage> deliveryAction, MvxReference reference, bool onThreadPool)
        {
            var subscription = new Subscription
            {
                Id = Guid.NewGuid(),
                MessageType = typeof(TMessage),
                Strong = reference == MvxReference.Strong ? deliveryAction : null,
                Weak = reference == MvxReference.Weak ? new WeakReference<object>(deliveryAction) : null,
                OnThreadPool = onThreadPool
            };
            lock (_lock) _subscriptions.Add(subscription);
            return new MvxSubscriptionToken(subscription.Id, () => Remove(subscription.Id), deliveryAction);
        }

        void Remove(Guid id)
        {
            lock (_lock) _subscriptions.RemoveAll(s => s.Id == id);
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken mvxSubscriptionId) where TMessage : MvxMessage
        {
            if (mvxSubscriptionId != null) Remove(mvxSubscriptionId.Id);
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage => Publish(message, typeof(TMessage));

        public void Publish(MvxMessage message) => Publish(message, message.GetType());

        void Publish(MvxMessage message, Type messageType)
        {
            List<(Subscription Subscription, Delegate Action)> live;
            lock (_lock)
            {
                _subscriptions.RemoveAll(s => s.Action == null);
                live = _subscriptions.Where(s => s.MessageType == messageType).Select(s => (s, s.Action)).ToList();
            }
            foreach (var (subscription, action) in live)
            {
                if (subscription.OnThreadPool) Task.Run(() => Deliver(action, message));
                else Deliver(action, message);
            }
        }

        static void Deliver(Delegate action, MvxMessage message)
        {
            try
            {
                action.DynamicInvoke(message);
            }
            catch (System.Reflection.TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        public bool HasSubscriptionsFor<TMessage>() where TMessage : MvxMessage
        {
            lock (_lock) return _subscriptions.Any(s => s.MessageType == typeof(TMessage) && s.Action != null);
        }
    }

    public class Plugin : IMvxPlugin
    {
        public void Load() => Mvx.IoCProvider.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
    }
}
