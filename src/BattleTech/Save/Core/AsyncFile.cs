/*
 * Base for a platform's asynchronous file handle. It holds a path, a busy flag and one completion
 * callback, and a single lock object guards the flag and the callback. Subclasses implement the
 * abstract read, write, size and dispose operations. The protected SetBusy and
 * SetStreamNotBusyAndCallCallbak pair marks an operation as running and then reports its result.
 * Callers can poll IOActive, and RunCallbacks is a hook for work that must run on the Unity
 * thread.
 */
using System;
using UnityEngine;
using ZENVORIA.Logging;
using UnityEngine.Networking;

namespace BattleTech.Save.Core
{
    public abstract class AsyncFile : IDisposable
    {
        protected string path;

        /// <summary>
        /// It's actually a bool. use methods that lock just for safety.
        /// </summary>
        private bool isBusy = false;

        /// <summary>
        /// Stays registered after it fires, so one callback serves every later operation until it
        /// is replaced; it may be null.
        /// </summary>
        private System.Action<SaveManagerResult, string> ioCompleteCallback = null;

        /// <summary>
        /// Guards both isBusy and the callback; C# locks are re-entrant, so SetIsBusy can take this
        /// lock again while the caller already holds it.
        /// </summary>
        private object lockObject = new object();

        public AsyncFile(string path)
        {
            this.path = path;
        }

        public bool IOActive()
        {
            lock (lockObject)
            {
                return isBusy;
            }
        }

        public void SetIOCompleteCallback(System.Action<SaveManagerResult, string> ioCompleteCallback)
        {
            lock (lockObject)
            {
                this.ioCompleteCallback = ioCompleteCallback;
            }
        }

        private void SetIsBusy(bool isBusy)
        {
            lock (lockObject)
            {
                this.isBusy = isBusy;
            }
        }

        protected void SetBusy()
        {
            SetIsBusy(true);
        }

        /// <summary>
        /// Run callbacks that need to call into unity engine
        /// that need to occur on the unity thread
        /// you can override them and implement this method depending
        /// on what platform you are using.
        /// </summary>
        public virtual void RunCallbacks()
        {
        }

        /// <summary>
        /// The callback runs while the lock is held, so IOActive and SetIOCompleteCallback on other
        /// threads wait until it returns. The flag is cleared only afterwards, so the callback
        /// itself still sees the file as busy.
        /// </summary>
        protected void SetStreamNotBusyAndCallCallbak(SaveManagerResult result, string errorMessage)
        {
            lock(lockObject)
            {
                if (ioCompleteCallback == null)
                {
                    SetIsBusy(false);
                    return;
                }

                // Any exception from the callback is swallowed, so execution always reaches the
                // final SetIsBusy(false).
                try
                {
                    ioCompleteCallback(result, errorMessage);
                }
                catch (Exception)
                {
                }
            }

            SetIsBusy(false);
        }

        public abstract SaveManagerResult BeginWrite(byte[] bytes);

        /// <summary>
        /// Start an asynchronous read. offset is 0 based.
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="offset"></param>
        /// <param name="amount"></param>
        public abstract SaveManagerResult BeginRead(byte[] bytes, int offset, int amount);

        public abstract int GetFileSize();

        public abstract void Dispose();
    }
}
