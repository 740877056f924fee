/*
 * Base for byte-loading requests: Init stores the id and path, and subclasses supply Update,
 * failure reporting through IsError, and the loaded bytes through GetBytes.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Rendering;

public abstract class RawDataLoadRequest
{
	public abstract bool Update();

	public abstract bool IsError(out string message);

	public abstract byte[] GetBytes();

	public virtual void Init(string id, string path)
	{
		this.Id = id;
		this.Path = path;
	}

	public string Id { get; private set; }

	public string Path { get; private set; }
}
