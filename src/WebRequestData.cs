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

		this.op = this.webRequest.Send();
	}

	public override bool Update() {
		// Only true once a non-empty body has arrived; an empty response never reports done here.
		return this.op != null && this.op.isDone && this.webRequest != null && this.webRequest.isDone && this.downloadHandler != null && this.downloadHandler.data != null && this.downloadHandler.data.Length > 0;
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
		// Only network errors count. message may hold other error text while this returns false.
		return this.webRequest.isNetworkError;
	}
}
