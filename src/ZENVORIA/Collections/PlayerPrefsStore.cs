/*
 * Implements the same key-value interface on top of Unity's PlayerPrefs. Every method first calls
 * EnsureInitialized, so a subclass's Initialize override runs once, on the first call of any kind,
 * and never in the constructor. Bools are stored as the ints 1 and 0, and byte arrays as Base64
 * strings, so both types share key space with ints and strings.
 */
using UnityEngine;
using System;

namespace ZENVORIA.Collections {
	public class PlayerPrefsStore : IKeyValueStore {
		private bool initialized = false;
		/// <summary>
		/// The flag is set before Initialize runs, so a call back into the store from Initialize
		/// does not run it a second time.
		/// </summary>
		private void EnsureInitialized() {
			if (this.initialized) return;
			this.initialized = true;
			this.Initialize();
		}
		protected virtual void Initialize() {}

		public int GetInt( string key, int defaultValue ) {
			this.EnsureInitialized();
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public void SetInt( string key, int value ) {
			this.EnsureInitialized();
			PlayerPrefs.SetInt(key, value);
		}

		public float GetFloat( string key, float defaultValue ) {
			this.EnsureInitialized();
			return PlayerPrefs.GetFloat(key, defaultValue);
		}

		public void SetFloat( string key, float value ) {
			this.EnsureInitialized();
			PlayerPrefs.SetFloat(key, value);
		}

		public bool GetBool( string key, bool defaultValue ) {
			this.EnsureInitialized();
			// The default is passed in as 1 or 0, and any nonzero stored int reads as true.
			return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
		}

		public void SetBool( string key, bool value ) {
			this.EnsureInitialized();
			PlayerPrefs.SetInt(key, value ? 1 : 0);
		}
		public string GetString( string key, string defaultValue ) {
			this.EnsureInitialized();
			return PlayerPrefs.GetString(key, defaultValue);
		}

		public void SetString( string key, string value ) {
			this.EnsureInitialized();
			// A null value deletes the key, so HasKey is false afterwards rather than holding an
			// empty value.
			if (value == null) {
				PlayerPrefs.DeleteKey(key);
			} else {
				PlayerPrefs.SetString(key, value);
			}
		}

		public bool HasKey( string key ) {
			this.EnsureInitialized();
			return PlayerPrefs.HasKey(key);
		}

		public void DeleteKey( string key ) {
			this.EnsureInitialized();
			PlayerPrefs.DeleteKey(key);
		}

		public void DeleteAll() {
			this.EnsureInitialized();
			PlayerPrefs.DeleteAll();
		}

		public void Save() {
			this.EnsureInitialized();
			PlayerPrefs.Save();
		}

		public byte[] GetByteArray (string key, byte[] defaultValue) {
			this.EnsureInitialized();

			byte[] result = null;

			// Passing null as the default makes a missing key come back as null, which selects the
			// caller's defaultValue. A stored string that is not valid Base64 makes
			// FromBase64String throw FormatException.
			string storedString = PlayerPrefs.GetString (key, null);
			if (storedString != null) {
				result = Convert.FromBase64String (storedString);
			} else {
				result = defaultValue;
			}
			return result;
		}

		public void SetByteArray (string key, byte[] value) {
			this.EnsureInitialized();
			PlayerPrefs.SetString (key, Convert.ToBase64String (value));
		}
	}
}
