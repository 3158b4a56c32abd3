/*
 * Carries one request's url, callbacks, cache version, priority and outcome, and forwards Abort,
 * Progress and the Retain and Release calls to the ResourceManager singleton. Retain and Release
 * work by url, so every handle for the same url shares one reference count.
 */
using UnityEngine;
using System;

/// <summary>
/// Both callbacks receive the handle itself, so they can read error or retain the result.
/// </summary>
public delegate void ResManagerEventDelegate (WWWRequestHandle sender);

public class WWWRequestHandle
{
	public string url;
	public ResManagerEventDelegate completeCallback;
	public ResManagerEventDelegate errorCallback;
	public bool IsDone;
	public string error;
	public int version;
	public ThreadPriority priority = ThreadPriority.Normal;

	public void Abort ()
	{
		ResourceManager.Instance.Abort (this);
	}

	public byte[] RetainAsBytes ()
	{
		return ResourceManager.Instance.RetainAsBytes (url);
	}

	public AssetBundle RetainAsAssetBundle ()
	{
		return ResourceManager.Instance.RetainAsAssetBundle (url);
	}

	public string RetainAsText ()
	{
		return ResourceManager.Instance.RetainAsText (url);
	}

	public Texture2D RetainAsTexture ()
	{
		return ResourceManager.Instance.RetainAsTexture (url);
	}

	public AudioClip RetainAsAudioClip (bool threeD, bool streaming)
	{
		return ResourceManager.Instance.RetainAsAudioClip (url, threeD, streaming);
	}

	public float Progress {
		get {
            return ResourceManager.Instance.QueryProgress (this);
		}
	}

	public void Release ()
	{
		ResourceManager.Instance.Release (url);
	}
}
