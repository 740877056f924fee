/*
 * Loads raw bytes from a path through Unity's WWW class. Init starts the download, Update reports
 * when it has finished, and IsError and GetBytes read the outcome.
 */
using UnityEngine;

public class WWWLoadData : RawDataLoadRequest {
	private WWW www;

	public override void Init(string id, string path) {
		base.Init(id, path);

		this.www = new WWW(path);
	}

	public override bool Update() {
		return this.www != null && this.www.isDone;
	}

	public override bool IsError(out string message) {

		if (this.www == null) {
			message = "No WWW initalized";
			return true;
		}

		message = this.www.error;
		return !string.IsNullOrEmpty(message);
	}

	public override byte[] GetBytes() {
		if (www != null) {
			return this.www.bytes;
		}

		return null;
	}
}
