using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Downloads the images that the server's definitions name by address (an event's banner); a cached
/// image is handed on at once. A failed download hands nothing on, so the image stays blank.
/// </summary>
public class ImageDownloader : MonoBehaviour
{
	private static ImageDownloader instance;

	private readonly Dictionary<string, Texture2D> cache = new Dictionary<string, Texture2D>();

	/// <summary>
	/// The downloader, made on first use; it lives across scenes.
	/// </summary>
	public static ImageDownloader Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("ImageDownloader");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<ImageDownloader>();
			}
			return instance;
		}
	}

	public void GetImage(string _url, Action<Texture2D> _callback, bool _cache)
	{
		Texture2D cached;
		if (cache.TryGetValue(_url, out cached))
		{
			_callback(cached);
			return;
		}
		StartCoroutine(Download(_url, _callback, _cache));
	}

	private IEnumerator Download(string _url, Action<Texture2D> _callback, bool _cache)
	{
		UnityWebRequest request = UnityWebRequestTexture.GetTexture(_url);
		yield return request.SendWebRequest();
		if (request.isNetworkError || request.isHttpError)
		{
			Debug.LogWarning("ImageDownloader: " + _url + ": " + request.error);
			yield break;
		}
		Texture2D image = DownloadHandlerTexture.GetContent(request);
		if (_cache)
		{
			cache[_url] = image;
		}
		_callback(image);
	}
}
