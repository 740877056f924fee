/*
 * Wraps a SaveSystem and exposes callback-style save, load, existence and delete calls for local
 * and cloud storage. Each save or load hands the work to the SaveSystem, which returns a request
 * ID; a handler stored under that ID runs when the message center delivers the matching
 * bytes-saved or bytes-loaded message, and it turns the result into the caller's success or error
 * callback. A request-complete message then drops every handler for that ID. Update must be called
 * regularly: it ticks the SaveSystem and publishes availability and busy changes, and Shutdown
 * pumps it to drain pending work.
 */
using System;
using System.Collections.Generic;
using BattleTech.Save;
using BattleTech.Save.Core;
using BattleTech.Save.SaveGameStructure;
using fastJSON;
using ZENVORIA.Logging;
using ZENVORIA.Scripting.Attributes;
using Steamworks;

namespace BattleTech.Save
{
	[ScriptBinding("Storage")]
	public class SaveManager
	{
		/// <summary>
		/// Mirrors whether the save system has a valid write location; Update compares it with the
		/// cached _available to detect changes.
		/// </summary>
		public bool Available
		{
			get => saveSystem.HasValidWriteLocation;
		}

		/// <summary>
		/// True while the save system is migrating data; Update publishes SaveManagerBusy whenever
		/// this differs from _busy.
		/// </summary>
		public bool Busy
		{
			get => saveSystem.IsMigratingData;
		}


		[NonSerialized, JsonIgnore]
		private static readonly ILog logger = Logger.GetLogger("Save.SaveManager");

		/// <summary>
		/// Per-request handler shapes: a load handler also receives the loaded bytes, a save
		/// handler only the ID and result, and a completion handler only the ID.
		/// </summary>
		private delegate void BytesLoadedConversionDelegate(int requestID, SaveManagerResult result, byte[] bytes);

		private delegate void BytesSavedConversionDelegate(int requestID, SaveManagerResult result);

		private delegate void SaveManagerRequestCompleteConversionDelegate(int requestID);

		private SaveSystem saveSystem = null;
		private MessageCenter messageCenter = null;

		/// <summary>
		/// Starts false, so the first Update publishes SaveManagerAvailable(true) if the system is
		/// already available and publishes nothing otherwise.
		/// </summary>
		private bool _available = false;

		/// <summary>
		/// Starts true, so the first Update publishes SaveManagerBusy(false) if no migration is
		/// running.
		/// </summary>
		public bool _busy = true;

		/// <summary>
		/// Handlers waiting on in-flight request IDs; the Add methods refuse duplicates, and a
		/// request-complete message removes the ID from all three.
		/// </summary>
		private Dictionary<int, BytesSavedConversionDelegate> bytesSavedMessageConversions = new Dictionary<int, BytesSavedConversionDelegate>();
		private Dictionary<int, BytesLoadedConversionDelegate> bytesLoadedMessageConversions = new Dictionary<int, BytesLoadedConversionDelegate>();
		private Dictionary<int, SaveManagerRequestCompleteConversionDelegate> requestCompleteMessageConversions = new Dictionary<int, SaveManagerRequestCompleteConversionDelegate>();

		/// <summary>
		/// The SaveSystem and the game-instance save structure share this message center, and the
		/// three subscriptions route the system's replies back to the handler tables.
		/// </summary>
		public SaveManager(MessageCenter messageCenter)
		{
			this.messageCenter = messageCenter;
			this.saveSystem = new SaveSystem(messageCenter);

			this.GameInstanceSaves = new SaveGameStructure.SaveGameStructure(this.saveSystem, messageCenter);
			
			messageCenter.AddSubscriber(MessageCenterMessageType.SaveManagerBytesSaved, HandleBytesSavedMessage);
			messageCenter.AddSubscriber(MessageCenterMessageType.SaveManagerBytesLoaded, HandleBytesLoadedMessage);
			messageCenter.AddSubscriber(MessageCenterMessageType.SaveManagerRequestComplete, HandleSaveManagerRequestComplete);
		}

		/// <summary>
		/// Blocks the caller until the save system finishes shutting down. If the completion
		/// callback fires inside ShutdownAsync, the loop is skipped; otherwise the loop keeps
		/// pumping until the save system calls it.
		/// </summary>
		public void Shutdown()
		{
			logger.Log("SHUTTING DOWN");
			bool running = true;

			ShutdownAsync(() => { running = false; });

			if (running)
				logger.Log("blocking thread until system is finished");

			// force this to block the main thread until everything is completed
			while (running)
			{
				// Pumps the save system's main-thread work and the Steam callbacks here, because
				// on this path nothing else drives the pending work forward.
				Update();
				SteamAPI.RunCallbacks();
			}


			logger.Log("shutdown complete");
			return;
		}
		
		/// <summary>
		/// Shuts down the game-instance saves first, then the save system, which receives
		/// onComplete.
		/// </summary>
		public void ShutdownAsync(Action onComplete)
		{
			if (GameInstanceSaves != null) GameInstanceSaves.Shutdown();

			saveSystem.Shutdown(onComplete);
		}

		public bool FileExists(string path)
		{
			return this.saveSystem.DoesFileExist(path);
		}

		/// <summary>
		/// Runs the stored save handler for the message's ID. Messages with no registered ID are
		/// ignored, and a handler exception is logged rather than thrown back into message
		/// dispatch. The handler stays registered until the request-complete message arrives.
		/// </summary>
		private void HandleBytesSavedMessage(MessageCenterMessage message)
		{
			BytesSavedMessage bytesSavedMessage = (BytesSavedMessage) message;
			BytesSavedConversionDelegate converionDelegate;

			if (!this.bytesSavedMessageConversions.TryGetValue(bytesSavedMessage.RequestID, out converionDelegate))
			{
				return;
			}

			try
			{
				converionDelegate(bytesSavedMessage.RequestID, bytesSavedMessage.Result);
			}
			catch (Exception e)
			{
				logger.LogError(e);
			}
		}

		private void HandleBytesLoadedMessage(MessageCenterMessage message)
		{
			BytesLoadedMessage bytesLoadedMessage = (BytesLoadedMessage) message;
			BytesLoadedConversionDelegate converionDelegate;

			if (!this.bytesLoadedMessageConversions.TryGetValue(bytesLoadedMessage.RequestID, out converionDelegate))
			{
				return;
			}

			try
			{
				// The loaded bytes pass straight to the handler, which hands them to the caller
				// only on SUCCESS.
				converionDelegate(bytesLoadedMessage.RequestID, bytesLoadedMessage.Result, bytesLoadedMessage.Bytes);
			}
			catch (Exception e)
			{
				logger.LogError(e);
			}
		}

		/// <summary>
		/// Load and save handlers for the ID are removed before the completion lookup, so they go
		/// away even when no completion handler exists. The completion handler is removed after it
		/// runs, and also when it throws, because the exception is caught.
		/// </summary>
		private void HandleSaveManagerRequestComplete(MessageCenterMessage message)
		{
			SaveManagerRequestComplete requestCompleteMessage = (SaveManagerRequestComplete) message;
			SaveManagerRequestCompleteConversionDelegate converionDelegate;
			int requestID = requestCompleteMessage.RequestID;

			this.bytesLoadedMessageConversions.Remove(requestID);
			this.bytesSavedMessageConversions.Remove(requestID);

			if (!requestCompleteMessageConversions.TryGetValue(requestID, out converionDelegate))
			{
				return;
			}

			try
			{
				converionDelegate(requestCompleteMessage.RequestID);
			}
			catch (Exception e)
			{
				logger.LogError(e);
			}

			this.requestCompleteMessageConversions.Remove(requestID);
		}

		/// <summary>
		/// Throws on a duplicate ID rather than overwrite a handler that is still pending.
		/// </summary>
		private void AddConversionForRequestID(int requestID, BytesSavedConversionDelegate del)
		{
			if (this.bytesSavedMessageConversions.ContainsKey(requestID))
			{
				throw new Exception("Duplicate request IDS found!");
			}

			this.bytesSavedMessageConversions[requestID] = del;
		}

		private void AddConversionForRequestID(int requestID, BytesLoadedConversionDelegate del)
		{
			if (this.bytesLoadedMessageConversions.ContainsKey(requestID))
			{
				throw new Exception("Duplicate request IDS found!");
			}

			this.bytesLoadedMessageConversions[requestID] = del;
		}

		private void AddConversionForRequestID(int requestID, SaveManagerRequestCompleteConversionDelegate del)
		{
			if (this.requestCompleteMessageConversions.ContainsKey(requestID))
			{
				throw new Exception("Duplicate request IDS found!");
			}

			this.requestCompleteMessageConversions[requestID] = del;
		}

		/// <summary>
		/// Paths with a save in flight. A second save to the same path gets an immediate error
		/// until the first request's handler removes the path.
		/// </summary>
		private List<string> saveActions = new List<string>();

		public void SaveBytes(byte[] bytes, string path, Action success, Action<string> error)
		{
			SaveBytesInternal(bytes, path, success, error, false);
		}

		public void CloudSaveBytes(byte[] bytes, string path, Action success, Action<string> error)
		{
			SaveBytesInternal(bytes, path, success, error, true);
		}

		/// <summary>
		/// Issues the local or cloud save, marks the path busy and registers a handler. The handler
		/// frees the path and then maps the result: SUCCESS calls success, ERROR reports "Save
		/// failed", and any other result reports "Save System busy".
		/// </summary>
		private void SaveBytesInternal(byte[] bytes, string path, Action success, Action<string> error, bool cloudSave)
		{
			if (saveActions.Contains(path))
			{
				error?.Invoke($"Save already in progress for {path}");
				return;
			}

			int requestID;
			if (cloudSave)
				requestID = this.saveSystem.CloudSaveBytes(path, bytes);
			else
				requestID = this.saveSystem.SaveBytes(path, bytes);

			saveActions.Add(path);

			this.AddConversionForRequestID(requestID, delegate(int id, SaveManagerResult result)
			{
				saveActions.Remove(path);
				if (result == SaveManagerResult.SUCCESS)
				{
					success?.Invoke();
				}
				else
				{
					if (error != null)
					{
						if (result == SaveManagerResult.ERROR)
							error("Save failed");
						else
							error("Save System busy");
					}
				}
			});
		}

		private List<string> loadActions = new List<string>();

		public void LoadBytes(string path, Action<byte[]> success, Action<string> error)
		{
			LoadBytesInternal(path, success, error, false);
		}

		public void CloudLoadBytes(string path, Action<byte[]> success, Action<string> error)
		{
			LoadBytesInternal(path, success, error, true);
		}

		public void LoadBytesInternal(string path, Action<byte[]> success, Action<string> error, bool cloudLoad)
		{
			// A path found in loadActions is rejected at once with an error callback; the handler
			// below removes its path when it runs.
			if (loadActions.Contains(path))
			{
				error?.Invoke($"Load already in progress for {path}");
				return;
			}

			// && binds tighter than ||, so this reads (cloudLoad and in cloud) or (local and on
			// disk). Only the chosen store is checked, and a miss is reported synchronously as
			// "not found" without sending a request.
			if (cloudLoad && ExistsInCloud(path) || !cloudLoad && this.ExistsLocally(path))
			{
				int requestID;

				if (cloudLoad)
					requestID = this.saveSystem.CloudLoadBytes(path);
				else
					requestID = this.saveSystem.LoadBytes(path);

				this.AddConversionForRequestID(requestID, delegate(int id, SaveManagerResult result, byte[] bytes)
				{
					loadActions.Remove(path);
					if (result == SaveManagerResult.SUCCESS)
					{
						if (success != null)
						{
							success(bytes);
						}
					}
					else
					{
						if (error != null)
							error(result == SaveManagerResult.ERROR ? "Load failed" : "Save System busy");
					}
				});
			}
			else
			{
				if (error != null)
				{
					error($"File {path} not found");
				}
			}
		}

		public bool ExistsAny(string path)
		{
			return this.saveSystem.DoesFileExist(path) || this.saveSystem.CloudDoesFileExist(path);
		}

		public bool ExistsInCloud(string path)
		{
			return this.saveSystem.CloudDoesFileExist(path);
		}

		public bool ExistsLocally(string path)
		{
			return this.saveSystem.DoesFileExist(path);
		}

		/// <summary>
		/// Local storage is checked first. A file present locally is deleted there alone, and the
		/// call returns true without touching a cloud copy. It returns false when neither store has
		/// the file.
		/// </summary>
		public bool Delete(string path)
		{
			if (ExistsLocally(path))
			{
				this.saveSystem.DeleteFile(path);
				return true;
			}

			if (ExistsInCloud(path))
			{
				this.saveSystem.CloudDeleteFile(path);
				return true;
			}

			return false;
		}
		
		public SaveGameStructure.SaveGameStructure GameInstanceSaves { get; private set; }

		public bool DoesGameInstanceSaveExist()
		{
			return GameInstanceSaves.DoesSaveExist();
		}

		/// <summary>
		/// Ticks the save system first, then publishes availability and busy messages only on
		/// transitions, not every frame.
		/// </summary>
		public void Update()
		{
			this.saveSystem.MainThreadTick();

			if (this._available != this.Available)
			{
				this._available = this.Available;
				messageCenter.PublishMessage(new SaveManagerAvailable(this._available));
			}

			if (this._busy != this.Busy)
			{
				this._busy = this.Busy;
				messageCenter.PublishMessage(new SaveManagerBusy(this._busy));
			}
		}
		
		
		/// <summary>
		/// Does nothing unless DebugBridge.TestToolsEnabled; otherwise it deletes the cloud folder
		/// and then the local folder through the running game's SaveManager.
		/// </summary>
		[ScriptBinding("DeleteAllFiles", "Deletes all the files stored by the save system.")]
		public static void ScriptBinding_DeleteAllFile()
		{
			if (!DebugBridge.TestToolsEnabled)
			{
				return;
			}
			
			SaveManager manager = UnityGameInstance.BattleTechGame.SaveManager;
			manager.saveSystem.CloudDeleteFolder("");
			manager.saveSystem.DeleteFolder("");
		}
	}
}
