/*
 * Provides the shared outcome handling for login strategies. A subclass implements Login, and when
 * an attempt ends it calls one of four protected reporters: Success, Failure, Fault or Pyrrhic.
 * Each reporter invokes every callback registered for that outcome, in registration order, and
 * then runs the Finally hook. Callers should register callbacks before starting a login.
 * Registration only appends, so a callback added twice runs twice.
 */
using System;
using System.Collections.Generic;

namespace BattleTech.Save
{
    public abstract class BaseLoginStrategy : ILoginStrategy
    {
        /// <summary>
        /// These lists are never cleared, so callbacks stay attached across repeated logins on the
        /// same instance.
        /// </summary>
        private readonly List<Action<string>> _failureCallbacks = new List<Action<string>>();
        private readonly List<Action<string>> _faultCallbacks = new List<Action<string>>();
        private readonly List<Action<LoginResult>> _successCallbacks = new List<Action<LoginResult>>();
        private readonly List<Action<string,bool>> _pyrrhicCallbacks = new List<Action<string, bool>>();

        public abstract bool Login(CredentialStore authenticationDetails);

        protected void Success(LoginResult responseObject)
        {
            // An exception thrown by a callback ends the loop, so later callbacks and Finally are
            // skipped. The other three reporters behave the same way.
            foreach (Action<LoginResult> successCallback in _successCallbacks)
            {
                successCallback.Invoke(responseObject);
            }
            Finally();
        }

        protected void Failure(string errorMessage)
        {
            foreach (Action<string> failureCallback in _failureCallbacks)
            {
                failureCallback.Invoke(errorMessage);
            }
            Finally();
        }

        protected void Fault(string errorMessage)
        {
            foreach (Action<string> faultCallback in _faultCallbacks)
            {
                faultCallback.Invoke(errorMessage);
            }
            Finally();
        }

        protected void Pyrrhic(string message, bool showResendConfirmation = false)
        {
            foreach (Action<string, bool> pyrrhicCallback in _pyrrhicCallbacks)
            {
                pyrrhicCallback.Invoke(message, showResendConfirmation);
            }
            Finally();
        }

        /// <summary>
        /// Runs after the callbacks of whichever outcome was reported, giving subclasses one
        /// override point for work common to all four outcomes.
        /// </summary>
        protected virtual void Finally()
        {
        }

        public void RegisterFailureCallback(Action<string> failureCallback)
        {
            _failureCallbacks.Add(failureCallback);
        }

        public void RegisterFaultCallback(Action<string> faultCallback)
        {
            _faultCallbacks.Add(faultCallback);
        }

        public void RegisterSuccessCallback(Action<LoginResult> successCallback)
        {
            _successCallbacks.Add(successCallback);
        }

        public void RegisterPyrrhicCallback(Action<string, bool> pyrrhicCallback)
        {
            _pyrrhicCallbacks.Add(pyrrhicCallback);
        }
    }
}
