/*
 * Keeps string values under string keys on a singleton that survives scene loads, storing each
 * value only in encrypted form. keys and values are parallel lists: a key's index also locates its
 * EncryptedValue, so every add or remove must change both lists at the same index. Each value is
 * encrypted with the store's serialized key plus a per-value key kept beside it, and GetValue
 * decrypts with the same pair.
 */
using BattleTech.Data;
using ZENVORIA;
using StringObfuscator;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneKVPStore : SceneSingletonBehavior<SceneKVPStore> {
	[Serializable]
	public class EncryptedValue {
		public string value;
		public string key;

		public EncryptedValue(string value, string key) {
			this.value = value;
			this.key = key;
		}
	}

	[SerializeField, HideInInspector]
	private string encryptionKey;

	[SerializeField, HideInInspector]
	private List<string> keys;

	[SerializeField, HideInInspector]
	private List<EncryptedValue> values;

	protected override void Awake() {
		base.Awake();
		if (!ScheduledForDestruction) {
			DontDestroyOnLoad(this);
			DontDestroyOnLoad(gameObject);
		}
	}

    public bool HasValue(string key) {
		return this.keys.Contains(key);
	}

    public string GetValue(string key) {
		int index = this.keys.IndexOf(key);

		if (index > -1) {
			EncryptedValue e = values[index];
			return Obfuscator.DecryptString(e.value, this.encryptionKey, e.key);
		}

		return null;
	}

    public bool AddValue(string key, string value, string encryptionKey) {
		// An existing key is left untouched and false is returned; UpdateValue is the path for
		// replacing a value.
		if (keys.Contains(key)) {
			return false;
		}

		this.keys.Add(key);
		this.values.Add(new EncryptedValue(Obfuscator.EncryptString(value, this.encryptionKey, encryptionKey), encryptionKey));

		return true;
	}

    public void UpdateValue(string key, string value, string encryptionKey = null) {
		int index = this.keys.IndexOf(key);

        if (index > -1) {
			// EncryptedValue is a class, so changes made through this reference update the stored
			// entry in place.
			EncryptedValue encryptedValue = values[index];

            if (!string.IsNullOrEmpty(encryptionKey)) {
				encryptedValue.key = encryptionKey;
			}

			encryptedValue.value = Obfuscator.EncryptString(value, this.encryptionKey, encryptedValue.key);
		} else {
			this.AddValue(key, value, encryptionKey);
		}
	}

    public bool RemoveValue(string key) {
		int index = this.keys.IndexOf(key);

		if (index > -1) {
			this.keys.RemoveAt(index);
			this.values.RemoveAt(index);

			return true;
		}

		return false;
	}
}
