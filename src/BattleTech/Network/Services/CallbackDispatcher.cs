/*
 * Static registry that decouples operation results from listeners. Publish queues a result keyed
 * by its compile-time type and drops any tracked handle with the given id. Run later drains the
 * queue and invokes every callback registered for each result's type. Separately, handles
 * registered per type back IsExecuting, and Abort asks every registered pipeline to close them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Network.Services.Pipeline;
using BattleTech.Network.Services.Types;

namespace BattleTech.Network.Services
{
   public class CallbackDispatcher
   {
      private class CallbackIdentity
      {
         public Type DTOType { get; set; }
         public object DTO { get; set; }
      }

      private static readonly Dictionary<Type, List<ICallback>> _callbackRegistrations
          = new Dictionary<Type, List<ICallback>>();

      private static readonly Queue<CallbackIdentity> _queuedCallbacks
          = new Queue<CallbackIdentity>();

      private static readonly Dictionary<Type, List<HTTPOperationHandle>> _registeredHandles
          = new Dictionary<Type, List<HTTPOperationHandle>>();

      private static readonly List<IPipeline> _pipelines
          = new List<IPipeline>();

      /// <summary>
      /// Callbacks never run here, only in Run. Because the handle is removed immediately,
      /// IsExecuting stops counting it before listeners see the result.
      /// </summary>
      internal static void Publish<TObject>(TObject dto,
                                            UInt64? closeHandleId = null)
      {
         Type objectType = typeof (TObject);

         if(closeHandleId.HasValue &&
            _registeredHandles.ContainsKey(typeof(TObject)))
         {
            var relevantHandles = _registeredHandles[typeof(TObject)];
            HTTPOperationHandle handleToClose = relevantHandles.FirstOrDefault(
               h => h.Id == closeHandleId.Value);
            if(handleToClose != null)
            {
               relevantHandles.Remove(handleToClose);
            }
         }

         _queuedCallbacks.Enqueue(
             new CallbackIdentity
             {
                DTO = dto,
                DTOType = objectType,
             });
      }

      internal static void RegisterPipeline(IPipeline pipeline)
      {
         _pipelines.Add(pipeline);
      }

      internal static void RegisterCallback<TObject>(
                                 Callback<TObject> callback)
          where TObject : class, new()
      {
         Type dtoType = typeof(TObject);
         
         List<ICallback> callbacks = null;
         // The list is created on first registration. Registering the same callback twice makes it
         // fire twice per result.
         if(!_callbackRegistrations.ContainsKey(dtoType))
         {
            callbacks = new List<ICallback>();
            _callbackRegistrations.Add(dtoType, callbacks);
         }

         if(callbacks == null)
         {
            callbacks = _callbackRegistrations[dtoType];
         }
         callbacks.Add(callback);

      }

      internal static void RegisterHandle<TCallback>(HTTPOperationHandle handle)
         where TCallback : class, new()
      {
         if(!_registeredHandles.ContainsKey(typeof(TCallback)))
         {
            _registeredHandles.Add(
               typeof(TCallback),
               new List<HTTPOperationHandle>());
         }
         _registeredHandles[typeof (TCallback)].Add(handle);
      }

      internal static bool IsExecuting<TObject>()
         where TObject : class, new()
      {
         Type dtoType = typeof(TObject);
         if(!_registeredHandles.ContainsKey(dtoType))
         {
            return false;
         }
         // A completed handle stays listed until Publish or Abort removes it, but it no longer
         // counts here.
         return _registeredHandles[dtoType].Any(h => !h.IsComplete);
      }

      internal static void Abort<TObject>()
         where TObject : class, new()
      {
         Type dtoType = typeof(TObject);
         if(!_registeredHandles.ContainsKey(dtoType))
         {
            return;
         }
         foreach(var pipeline in _pipelines)
         {
            var handles = _registeredHandles[dtoType];
            // The array snapshot allows removal while iterating. Handles that no pipeline reports
            // as closed stay tracked.
            foreach(var handle in handles.ToArray())
            {
               if(pipeline.CloseHandle(handle.Id))
               {
                  handles.Remove(handle);
               }
            }
         }
      }

      internal static void Run()
      {
         // The loop rechecks Count, so results published by a callback are delivered in this same
         // Run. An exception from a callback ends Run, and the remaining queue waits for the next
         // call.
         while(_queuedCallbacks.Count > 0)
         {
            CallbackIdentity cbi = _queuedCallbacks.Dequeue();
            Type objectType = cbi.DTOType;
            if(_callbackRegistrations.ContainsKey(objectType))
            {
               // The snapshot lets callbacks register or unregister during invocation without
               // breaking enumeration.
               var callbacksToInvoke = _callbackRegistrations[objectType].ToArray();
               foreach(ICallback cb in callbacksToInvoke)
               {
                  cb.Invoke(cbi.DTO);
               }
            }
         }
      }

      internal static void UnRegisterCallback<TObject>(Callback<TObject> callback)
          where TObject : class, new()
      {
         Type objectType = typeof (TObject);

         if(!_callbackRegistrations.ContainsKey(objectType))
         {
            return;
         }

         // This removes a single occurrence and keeps the possibly empty list for the type.
         _callbackRegistrations[objectType].Remove(callback);
      }
   }
}
