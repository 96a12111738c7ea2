// Stands in for MvvmCross 5's Messenger plugin (MvvmCross.Plugins.Messenger): messages are delivered
// synchronously on the publishing thread to the subscribers of their exact type.
using System;
using System.Collections.Generic;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Plugins.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender ?? throw new ArgumentNullException(nameof(sender));
        }

        public object Sender { get; }
    }

    /// <summary>Holds the subscription; the hub keeps it only weakly, so a subscription lasts while its token is kept.</summary>
    public sealed class MvxSubscriptionToken
    {
        internal MvxSubscriptionToken(Type messageType, Action<object> deliver)
        {
            MessageType = messageType;
            Deliver = deliver;
        }

        internal Type MessageType { get; }
        internal Action<object> Deliver { get; }
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;
        void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        private readonly List<WeakReference<MvxSubscriptionToken>> _subscriptions = new List<WeakReference<MvxSubscriptionToken>>();

        /// <summary>
        /// There are no reference-kind or tag arguments here. Also, no MvxSubscriberChangeMessage
        /// is published when the subscriber count changes, unlike MvvmCross's hub.
        /// </summary>
        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
        {
            var token = new MvxSubscriptionToken(typeof(TMessage), message => deliveryAction((TMessage)message));
            lock (_subscriptions)
                _subscriptions.Add(new WeakReference<MvxSubscriptionToken>(token));
            return token;
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage
        {
            lock (_subscriptions)
                _subscriptions.RemoveAll(s => !s.TryGetTarget(out var kept) || kept == token);
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            var receivers = new List<MvxSubscriptionToken>();
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => !s.TryGetTarget(out _));
                foreach (var subscription in _subscriptions)
                    if (subscription.TryGetTarget(out var token) && token.MessageType == message.GetType())
                        receivers.Add(token);
            }
            foreach (var token in receivers)
                token.Deliver(message);
        }
    }

    /// <summary>The plugin is portable: loading it registers the one hub.</summary>
    public class PluginLoader : IMvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public void EnsureLoaded() => Mvx.LazyConstructAndRegisterSingleton<IMvxMessenger, MvxMessengerHub>();
    }
}
