/*
 * Wraps a typed response handler that registers with CallbackDispatcher when constructed and
 * unregisters on Destroy or finalization. Invoke casts the dispatched object to TObject and calls
 * either the plain or the stateful delegate, passing any state set by SetState. IsExecuting and
 * Abort forward to the dispatcher by TObject type.
 */
using BattleTech.Network.Services.Pipeline;
using BattleTech.Network.Services.Types;
using System;

namespace BattleTech.Network.Services.Types
{
    /// <summary>
    /// Main class for getting server responses to the client. A callback registers itself on creation and unregisters when it is destroyed or finalized.
    /// </summary>
    /// <typeparam name="TObject">Response Class supported. This must match or subclass the service interface.</typeparam>
    public class Callback<TObject> : ICallback where TObject : class, new()
    {
        readonly Action<TObject> _callback;
        readonly Action<TObject, object> _statefulCallback;
        private object _state;

        /// <summary>
        /// Constructors are protected, so instances come from Create, and building one subscribes
        /// it to the dispatcher right away.
        /// </summary>
        protected Callback(Action<TObject> callback)
        {
            _callback = callback;
            CallbackDispatcher.RegisterCallback<TObject>(this);
        }

        protected Callback(Action<TObject, object> callback)
        {
            _statefulCallback = callback;
            CallbackDispatcher.RegisterCallback<TObject>(this);
        }

        public static Callback<TObject> Create(Action<TObject> callback)
        {
            return new Callback<TObject>(callback);
        }

        public static Callback<TObject> Create(Action<TObject, object> callback)
        {
            return new Callback<TObject>(callback);
        }

        public void Invoke(object dto)
        {
            // A DTO of another type becomes null and is skipped; the return comes before the state
            // reset, so pending state survives for the next matching call.
            var response = dto as TObject;
            if (response == null)
                return;

            if (_callback != null)
            {
                _callback(response);
            }
            else
            {
                _statefulCallback(response, _state);
            }
            // State is cleared after each invocation, so SetState must precede each stateful call
            // to pass a non-null value.
            _state = null;
        }

        ~Callback()
        {
            Destroy();
        }

        public bool IsExecuting()
        {
            return CallbackDispatcher.IsExecuting<TObject>();
        }

        public void Destroy()
        {
            CallbackDispatcher.UnRegisterCallback<TObject>(this);
        }

        public void Abort()
        {
            // Only the type goes to the dispatcher; this instance is not passed.
            CallbackDispatcher.Abort<TObject>();
        }

        public void SetState(object state)
        {
            _state = state;
        }
    }
}
