namespace ZENVORIA.Collections
{
	/// <summary>
	/// A persistent store of typed values by key, like the engine's PlayerPrefs.
	/// </summary>
	public interface IKeyValueStore
	{
		int GetInt(string key, int defaultValue);
		void SetInt(string key, int value);
		float GetFloat(string key, float defaultValue);
		void SetFloat(string key, float value);
		bool GetBool(string key, bool defaultValue);
		void SetBool(string key, bool value);
		string GetString(string key, string defaultValue);
		void SetString(string key, string value);
		byte[] GetByteArray(string key, byte[] defaultValue);
		void SetByteArray(string key, byte[] value);
		bool HasKey(string key);
		void DeleteKey(string key);
		void DeleteAll();
		void Save();
	}
}
