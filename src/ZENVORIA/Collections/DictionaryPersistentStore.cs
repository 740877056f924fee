/*
 * Keeps an in-memory map from string keys to byte arrays, with typed getters and setters that
 * encode each value as bytes, and persists the whole map through the abstract InitiateRead,
 * InitiateWrite and InitiateDelete hooks that a subclass supplies. Save marks the store SAVING and
 * queues BackgroundSave on the thread pool, which serializes the map with StoreToBytes: four magic
 * bytes, a 16-byte MD5 of the body, then length-prefixed key and value records. Load clears the
 * map and calls InitiateRead; BytesToStore is the protected parser that checks such a buffer and
 * fills the map. WrappedSaveCallback and WrappedLoadCallback move the state back and forward the
 * result to the caller's delegates. Every accessor locks the map and throws unless the state is
 * OPERATIONAL or SAVING.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using ZENVORIA.Util;
using ZENVORIA.Logging;
using ZENVORIA.Threading;
using BattleTech.Data;
using System.Text;

namespace ZENVORIA.Collections {
	public abstract class DictionaryPersistentStore : IKeyValueStore {
		public delegate void SaveCompleted (bool success);
		public delegate void LoadCompleted (bool success);

		protected static readonly ILog logger = Logger.GetLogger("DictionaryPersistentStore");

		private SaveCompleted saveCallback;
		private LoadCompleted loadCallback;
		/// <summary>
		/// The map is also the lock object for every state change and access, so state and contents
		/// change together under one lock.
		/// </summary>
		private Dictionary<string, byte[]> store = new Dictionary<string, byte[]>();

		public bool Loaded {get; private set;}
		public int Count { get { return store.Count; } }

		public DictionaryPersistentStore (SaveCompleted saveCallback, LoadCompleted loadCallback) {
			this.saveCallback = saveCallback;
			this.loadCallback = loadCallback;
			this.state = DFS_STATE.NOT_LOADED;
		}

		/// <summary>
		/// Puts the store back to OPERATIONAL whether the save succeeded or failed. An exception
		/// from the caller's delegate is logged and not passed on, so it cannot escape into the
		/// saving code.
		/// </summary>
		protected virtual void WrappedSaveCallback (bool result) {
			lock (store) {
				this.state = DFS_STATE.OPERATIONAL;
			}
			if (saveCallback != null) {
				try {
					saveCallback(result);
				} catch (Exception e) {
					logger.LogError ("Exception in store save callback: " + e.ToString ());
				}
			}
		}

		/// <summary>
		/// On failure the state returns to NOT_LOADED and Loaded stays false, so Load can be called
		/// again. On success the typed accessors stop throwing.
		/// </summary>
		protected virtual void WrappedLoadCallback (bool result) {
			lock (store) {
				if (result) {
					this.state = DFS_STATE.OPERATIONAL;
					Loaded = true;
				} else {
					this.state = DFS_STATE.NOT_LOADED;
				}
			}
			if (loadCallback != null) {
				try {
					loadCallback(result);
				} catch (Exception e) {
					logger.LogError("Exception in store load callback: " + e.ToString ());
				}
			}
		}

		/// <summary>
		/// The header is these four bytes followed by HASH_LENGTH bytes for the checksum; 16 is the
		/// size of an MD5 hash.
		/// </summary>
		private static byte[] magicBytes = new byte[] { 0xAC, 0xCE, 0x55, 0xED };
		private static int HASH_LENGTH = 16;
		/// <summary>
		/// Written into the header only to reserve its slot; StoreToBytes then overwrites that slot
		/// with the real checksum.
		/// </summary>
		private byte[] hashArray = new byte[HASH_LENGTH];
		/// <summary>
		/// Per-instance scratch buffer for the four-byte length prefixes, reused for every record.
		/// </summary>
		private byte[] sizeArray = new byte[4];


		/// <summary>
		/// Load moves NOT_LOADED or OPERATIONAL to LOADING and the load callback leaves it; Save
		/// moves to SAVING and the save callback returns to OPERATIONAL.
		/// </summary>
		private enum DFS_STATE {
			NOT_LOADED,
			SAVING,
			LOADING,
			OPERATIONAL
		}

		private DFS_STATE state;

		/// <summary>
		/// Makes an empty store usable at once without reading anything, with the same state a
		/// successful load leaves.
		/// </summary>
		public void Reset () {
			lock (store) {
				store.Clear ();
				Loaded = true;
				this.state = DFS_STATE.OPERATIONAL;
			}
		}


		protected abstract void InitiateWrite (byte[] data);
		/// <summary>
		/// Returns at once; the result arrives through the save callback. The state changes to
		/// SAVING before queueing, and reads and writes stay allowed while the background save
		/// runs.
		/// </summary>
		public void Save () {
			lock (store) {
				this.state = DFS_STATE.SAVING;
			}
			ThreadPoolManager.Instance.QueueTask (BackgroundSave);
		}

		/// <summary>
		/// An empty map deletes the stored data instead of writing a header with no records. If
		/// serializing or starting the write throws, the failure is reported here as false; on
		/// success this method does not call the save callback itself.
		/// </summary>
		private void BackgroundSave () {
			try {
				if (this.store.Count == 0) {
					InitiateDelete ();
				} else {
					byte[] bytes = StoreToBytes ();
					InitiateWrite (bytes);
				}
			
			} catch (Exception e) {
				logger.LogError ("Error saving store: " + e.ToString ());
				WrappedSaveCallback (false);
			}
		}
		/// <summary>
		/// Little-endian order: 0x01020304 becomes the bytes 04 03 02 01, and BytesToInt reverses
		/// it.
		/// </summary>
		private void IntToBytes (int value, byte[] bytes) {
			bytes [0] = (byte)(value & 0x000000FF);
			bytes [1] = (byte)((value & 0x0000FF00) >> 8);
			bytes [2] = (byte)((value & 0x00FF0000) >> 16);
			bytes [3] = (byte)((value & 0xFF000000) >> 24);
		}
		private int BytesToInt (byte[] bytes, int offset) {
			return bytes [offset] 
				| (bytes [offset + 1] << 8) 
				| (bytes [offset + 2] << 16) 
				| (bytes [offset + 3] << 24);
		}
		/// <summary>
		/// Throws while a save or another load is in progress. The map is emptied before the read
		/// starts, so the old contents do not survive a failed load.
		/// </summary>
		public void Load () {
			lock (store) {
				if (this.state != DFS_STATE.NOT_LOADED && this.state != DFS_STATE.OPERATIONAL) {
					throw new DictionaryStoreException ("Invalid store state for loading: " + state.ToString ());
				}
				this.state = DFS_STATE.LOADING;
			}
			this.Loaded = false;
			store.Clear ();
			InitiateRead ();
		}

		protected abstract void InitiateRead ();
		protected abstract void InitiateDelete ();

		/// <summary>
		/// Two passes, each under the lock: the first only sizes the buffer, the second writes the
		/// records. For a key "ab" with a 3-byte value, one record is 4 + 2 + 4 + 3 = 13 bytes.
		/// </summary>
		private byte[] StoreToBytes () {
			//
			// calculate size
			//
			int totalSize = 0;
			lock (store) {
				foreach (KeyValuePair<string, byte[]> pair in store) {
					totalSize += 4;
					totalSize += pair.Value.Length;
					totalSize += 4;
					totalSize += pair.Key.Length;
				}
			}
			// The estimate counts key characters, not UTF-8 bytes. The extra tenth covers part of
			// that gap; for example, 100 becomes 110. MemoryStream grows on its own if the
			// estimate is short.
			totalSize += totalSize / 10; // add 10% overhead, guestimate ourselves out of an exception on resize when outside


			byte[] final = null;
			using (System.IO.MemoryStream memStream = new MemoryStream (magicBytes.Length + hashArray.Length + totalSize)) {
				memStream.Write (magicBytes, 0, magicBytes.Length);
				memStream.Write (hashArray, 0, hashArray.Length);
				
				lock (store) {
					foreach (KeyValuePair<string, byte[]> pair in store) {
						byte[] keybytes = System.Text.Encoding.UTF8.GetBytes (pair.Key);

						//
						// key
						//
						IntToBytes (keybytes.Length, sizeArray);
						memStream.Write (sizeArray, 0, sizeArray.Length);
						memStream.Write (keybytes, 0, keybytes.Length);

						//
						// value
						//
						IntToBytes (pair.Value.Length, sizeArray);
						memStream.Write (sizeArray, 0, sizeArray.Length);
						memStream.Write (pair.Value, 0, pair.Value.Length);
					}
				}
				final = memStream.ToArray ();
			}

			using (MD5 md5 = MD5.Create ()) {
				// The hash covers only the bytes after the magic and hash slot, so it is computed
				// after the body is complete and then copied into the slot.
				var checksum = md5.ComputeHash (final, magicBytes.Length + hashArray.Length, final.Length - (magicBytes.Length + hashArray.Length));
				// write checksum
				Buffer.BlockCopy (checksum, 0, final, magicBytes.Length, checksum.Length);
			}
			return final;
		}
		/// <summary>
		/// Returns false when the magic bytes or checksum do not match, and throws on a header that
		/// is too short or a record whose sizes do not fit. Records are added to the existing map,
		/// so a later record with the same key replaces an earlier one.
		/// </summary>
		protected bool BytesToStore (byte[] bytes) {
			// The minimum is 4 magic + 16 hash + 1 = 21 bytes, so a header with no records at all
			// is rejected here.
			if (bytes.Length < magicBytes.Length + hashArray.Length + 1) {
				throw new DictionaryStoreException ("Not enough bytes for header");
			}

			// check magic header first
			for (int i = 0; i < magicBytes.Length; i++) {
				if (magicBytes [i] != bytes [i]) {
					return false;
				}
			}
			// check md5 hash
			using (MD5 md5 = MD5.Create ()) {
				var checksum = md5.ComputeHash (bytes, magicBytes.Length + hashArray.Length, bytes.Length - (magicBytes.Length + hashArray.Length));
				for (int i = 0; i < checksum.Length; i++) {
					if (checksum [i] != bytes [i + magicBytes.Length]) {
						return false;
					}
				}
			}
			int offset = magicBytes.Length + hashArray.Length;
			while (offset < bytes.Length) {
				int keysize = BytesToInt (bytes, offset);
				offset += 4;

				// A key needs at least one byte, but the value check below accepts zero, so an
				// empty value is read as an empty array.
				if (keysize <= 0) {
					throw new DictionaryStoreException ("Key size <= 0");
				}
				if (keysize > bytes.Length - offset) {
					throw new DictionaryStoreException ("Key too large to fit in remaining data");
				}
				string key = System.Text.Encoding.UTF8.GetString (bytes, offset, keysize);
				offset += keysize;

				int valuesize = BytesToInt (bytes, offset);
				offset += 4;

				if (valuesize < 0) {
					throw new DictionaryStoreException ("Value size < 0");
				}
				if (valuesize > bytes.Length - offset) {
					throw new DictionaryStoreException ("Value too large to fit in remaining data");
				}

				var value = new byte[valuesize];
				Buffer.BlockCopy (bytes, offset, value, 0, valuesize);
				offset += valuesize;

				store [key] = value;
			}

			return true;
		}

		/// <summary>
		/// SAVING is accepted as well, so callers can keep reading and writing while the background
		/// save runs.
		/// </summary>
		private void VerifyLoaded () {
			if (this.state != DFS_STATE.OPERATIONAL && this.state != DFS_STATE.SAVING) {
				throw new DictionaryStoreException ("Invalid store state for accessing: " + this.state.ToString ());
			}
		}

		public void DeleteKeysPrefix (string prefix) {
			lock (store) {
				VerifyLoaded ();

				List<string> delets = null;

				// Matching keys are collected first and removed afterwards, because removing from
				// a Dictionary while enumerating it makes the enumerator throw.
				foreach (string key in store.Keys) {
					if (key.StartsWith (prefix)) {
						if (delets == null) {
							delets = new List<string> ();
						}
						delets.Add (key);
					}
				}

				if (delets != null) {
					for (int i = 0; i < delets.Count; i++) {
						store.Remove (delets [i]);
					}
				}
			}
		}

		public List<string> GetKeysPrefix (string prefix) {
			List<string> keysList = new List<string> ();

			lock (store) {
				VerifyLoaded ();

				foreach (string key in store.Keys) {
					if (key.StartsWith (prefix)) {
						keysList.Add (key);
					}
				}
			}
			return keysList;
		}

		// delete everything...
		public void DeleteAll () {
			lock (store) {
				VerifyLoaded ();
				store.Clear ();
			}
		}
		public void DeleteKey (string key) {
			lock (store) {
				VerifyLoaded ();
				store.Remove (key);
			}
		}
		/// <summary>
		/// Any stored first byte above zero reads as true, which matches the 1 and 0 that SetBool
		/// writes.
		/// </summary>
		public bool GetBool (string key, bool defaultValue) {
			bool theBoolValue = defaultValue;
			byte[] result = null;
			lock (store) {
				VerifyLoaded ();
				if (store.TryGetValue (key, out result)) {
					if (result [0] > 0) {
						theBoolValue = true;
					}
				}
			}
			return theBoolValue;
		}
		public float GetFloat (string key, float defaultValue) {
			float theFloatValue = defaultValue;
			byte[] result = null;
			lock (store) {
				VerifyLoaded ();
				if (store.TryGetValue (key, out result)) {
					// BitConverter uses the machine's byte order, the same order SetFloat wrote
					// with, unlike the fixed little-endian order of SetInt and GetInt.
					theFloatValue = BitConverter.ToSingle(result, 0);
				}
			}
			return theFloatValue;
		}
		public int GetInt (string key, int defaultValue) {
			int theIntValue = defaultValue;
			byte[] result = null;
			lock (store) {
				VerifyLoaded ();
				if (store.TryGetValue (key, out result)) {
					theIntValue = BytesToInt (result, 0);
				}
			}
			return theIntValue;
		}
		public string GetString (string key, string defaultValue) {
			string theStringValue = defaultValue;
			byte[] result = null;
			lock (store) {
				VerifyLoaded ();
				if (store.TryGetValue (key, out result)) {
					theStringValue = System.Text.Encoding.UTF8.GetString (result);
				}
			}
			return theStringValue;
		}
		public byte[] GetByteArray (string key, byte[] defaultValue) {
			byte[] result = null;
			lock (store) {
				VerifyLoaded ();
				// The stored array itself is returned, not a copy, so changes the caller makes to
				// it change the stored value.
				if (!store.TryGetValue (key, out result)) {
					result = defaultValue;
				}
			}
			return result;
		}
		public bool HasKey (string key) {
			bool theResult = false;
			lock (store) {
				VerifyLoaded ();
				theResult = store.ContainsKey (key);
			}
			return theResult;
		}
		public void SetBool (string key, bool value) {
			
			byte[] boolByte = new byte[1];
			if (value) {
				boolByte [0] = 1;
			} else {
				boolByte [0] = 0;
			}

			lock (store) {
				VerifyLoaded ();
				store [key] = boolByte;
			}
		}
		public void SetFloat (string key, float value) {
			byte[] floatBytes = System.BitConverter.GetBytes (value);

			lock (store) {
				VerifyLoaded ();
				store [key] = floatBytes;
			}
		}
		public void SetInt (string key, int value) {
			var bytes = new byte[4];
			IntToBytes (value, bytes);

			lock (store) {
				VerifyLoaded ();
				store [key] = bytes;
			}
		}

		public void SetString (string key, string value) {
			lock (store) {
				VerifyLoaded ();
				store [key] = System.Text.Encoding.UTF8.GetBytes (value);
			}
		}
		public void SetByteArray (string key, byte[] value) {
			lock (store) {
				VerifyLoaded ();
				// The caller's array is stored by reference; changing it later changes what the
				// next save writes.
				store [key] = value;
			}
		}
	}
}
