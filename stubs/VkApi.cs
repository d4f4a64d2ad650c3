// Stand-in for the VK plugin (no registry serves it): what the project calls.
using System;
using UnityEngine;

namespace com.playGenesis.VkUnityPlugin;

public class VkApi : MonoBehaviour {
	public static VkApi VkApiInstance;
	void Awake() => VkApiInstance = this;
}

public class Downloader : MonoBehaviour {
	public void download(DownloadRequest request) {
		var www = new WWW(request.url);
		if (www.error != null) return;
		request.DownloadResult = www;
		request.onFinished(request);
	}
}

public class DownloadRequest {
	public string url;
	public Action<DownloadRequest> onFinished;
	public object[] CustomData;
	public WWW DownloadResult;
}
