using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Sends the handlers' requests to the app's server: JSON posted to BaseUrl + route, the reply's
/// text to onCompleted, a network or HTTP error to onError.
/// </summary>
public class ServerApiBehaviour : MonoBehaviour
{
	public string BaseUrl;

	void Awake()
	{
		Injector.Bind<ServerApiBehaviour>(this);
	}

	public void Post(string route, string json, Action<string> onCompleted, Action<string> onError)
	{
		StartCoroutine(_post(route, json, onCompleted, onError));
	}

	private IEnumerator _post(string route, string json, Action<string> onCompleted, Action<string> onError)
	{
		using (UnityWebRequest request = new UnityWebRequest(BaseUrl + route, "POST"))
		{
			request.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(json));
			request.downloadHandler = new DownloadHandlerBuffer();
			request.SetRequestHeader("Content-Type", "application/json");
			yield return request.SendWebRequest();

			if (request.isNetworkError || request.isHttpError)
			{
				onError(request.error);
			}
			else
			{
				onCompleted(request.downloadHandler.text);
			}
		}
	}
}
