/*
 * Loads raw bytes from a path with a GET UnityWebRequest that buffers the body in memory. Init
 * sends the request at once; callers poll Update until it returns true, then check IsError and
 * read GetBytes.
 */
using UnityEngine;
using UnityEngine.Networking;

public class WebRequestData : RawDataLoadRequest {
	private AsyncOperation op;
	private UnityWebRequest webRequest;
	private DownloadHandlerBuffer downloadHandler;

	public override void Init(string id, string path) {
		base.Init(id, path);

		this.downloadHandler = new DownloadHandlerBuffer();
		this.webRequest = new UnityWebRequest(path, UnityWebRequest.kHttpVerbGET, this.downloadHandler, null);

		// Send starts the request, and the returned operation is kept so that Update can poll it.
		this.op = this.webRequest.Send();
	}

	public override bool Update() {
		// True once the request has finished, whether or not a body arrived.
		return this.op != null && this.op.isDone && this.webRequest != null && this.webRequest.isDone;
	}

	public override byte[] GetBytes() {
		if (this.downloadHandler == null) {
			return null;
		}

		return this.downloadHandler.data;
	}

	public override bool IsError(out string message) {
		if (webRequest == null) {
			message = "No WebRequest initialized";
			return true;
		}

		message = this.webRequest.error;
		// Network errors and HTTP error statuses both count.
		return this.webRequest.isNetworkError || this.webRequest.isHttpError;
	}
}
