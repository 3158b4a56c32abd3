using System;
using System.Collections.Generic;

using UnityEngine;
public class ResourceManager
{
    private static ResourceManager sInstance;

    private Dictionary<string, FetchedResourceRef> fetchedResourceMap = new Dictionary<string, FetchedResourceRef>();
    /// <summary>
    /// Finished downloads not yet retained; each WWW stays undisposed here until RetainInternal
    /// converts it.
    /// </summary>
    private Dictionary<string, WWW> fetchedWWWMap = new Dictionary<string, WWW>();
    /// <summary>
    /// Pending requests in arrival order; while a download runs, its handle is fetchingQueue[0].
    /// </summary>
    private List<WWWRequestHandle> fetchingQueue = new List<WWWRequestHandle>();

    private WWWRequestHandle workingRequest;
    private WWW workingWWW;

    public static ResourceManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new ResourceManager();
            }
            return sInstance;
        }
    }

    /// <summary>
    /// Delegate equality compares target and method, so every request registered with an equal
    /// callback is aborted, including the running one.
    /// </summary>
    public void CancelRequest(ResManagerEventDelegate completeCallback)
    {
        int i = 0;
        while (i < fetchingQueue.Count)
        {
            if (fetchingQueue[i].completeCallback == completeCallback)
            {
                // Abort removes the handle from the queue, so i stays put and the next element is
                // checked in the same slot.
                fetchingQueue[i].Abort();
            }
            else
            {
                ++i;
            }
        }

    }

    /// <summary>
    /// Only queues the request; nothing is fetched until Update reaches it. A null url returns null
    /// without queuing.
    /// </summary>
    public WWWRequestHandle RequestWWW(string url, ResManagerEventDelegate completeCallback, ResManagerEventDelegate errorCallback, ThreadPriority priority = ThreadPriority.Normal, int version = -1)
    {
        if (url == null)
        {
            return null;
        }
        WWWRequestHandle request = new WWWRequestHandle();
        request.version = version;
        request.url = url;
        request.priority = priority;
        request.completeCallback = completeCallback;
        request.errorCallback = errorCallback;
        fetchingQueue.Add(request);

        return request;
    }

    public void Abort(WWWRequestHandle handle)
    {
        if (handle == null)
        {
            return;
        }

        // The running request is fetchingQueue[0], so RemoveAt(0) removes exactly this handle, and
        // its callbacks never run.
        if (workingRequest == handle)
        {
            workingWWW.Dispose();
            workingWWW = null;
            workingRequest = null;
            fetchingQueue.RemoveAt(0);
        }
        else
        {
            handle.completeCallback = null;
            handle.errorCallback = null;
            fetchingQueue.Remove(handle);
        }
    }

    /// <summary>
    /// Gives 0 for a null or still-waiting handle, live progress for the running one, and 1 for any
    /// handle no longer queued, whether finished, failed, aborted or never queued.
    /// </summary>
    public float QueryProgress(WWWRequestHandle handle)
    {
        if (handle == null)
        {
            return 0f;
        }

        if (workingRequest == handle)
        {
            return workingWWW.progress;
        }

        return fetchingQueue.Contains(handle) ? 0f : 1f;
    }


    /// <summary>
    /// An existing entry just gains a reference; otherwise the finished WWW is read as the given
    /// type, stored with one reference, disposed and dropped from fetchedWWWMap. The first retain
    /// fixes the type, so a later retain as another type gets a null field.
    /// </summary>
    private FetchedResourceRef RetainInternal(string url, EType type, bool threeD, bool streaming)
    {
        FetchedResourceRef res = FindFetchedRes(url);
        WWW www = FindFetchedWWW(url);
        if (res == null && www == null)
        {
            Debug.Log("attempt to retain an unfetched resource, url: " + url);
            return null;
        }

        if (res != null)
        {
            res.AddRef();
            return res;
        }
        else if (www != null)
        {
            FetchedResourceRef newres = new FetchedResourceRef();
            newres.type = type;
            newres.SetObj(www, threeD, streaming);
            newres.AddRef();

            fetchedResourceMap[url] = newres;
            www.Dispose();
            fetchedWWWMap.Remove(url);

            return newres;
        }
        else
        {
            throw new Exception("entering impossible code path");
        }
    }

    public byte[] RetainAsBytes(string url)
    {
        FetchedResourceRef res = RetainInternal(url, EType.bytes, false, false);
        return res.bytes;
    }

    public AssetBundle RetainAsAssetBundle(string url)
    {
        FetchedResourceRef res = RetainInternal(url, EType.assetbundle, false, false);
        return res.assetBundle;
    }

    public AudioClip RetainAsAudioClip(string url, bool threeD, bool streaming)
    {
        FetchedResourceRef res = RetainInternal(url, EType.audioclip, threeD, streaming);
        return res.audioClip;
    }

    public string RetainAsText(string url)
    {
        FetchedResourceRef res = RetainInternal(url, EType.text, false, false);
        return res.text;
    }

    public Texture2D RetainAsTexture(string url)
    {
        FetchedResourceRef res = RetainInternal(url, EType.texture, false, false);
        return res.texture;
    }

    /// <summary>
    /// At zero references the data is freed and the entry removed; a url that was downloaded but
    /// never retained is left untouched.
    /// </summary>
    public void Release(string url)
    {
        FetchedResourceRef res = FindFetchedRes(url);
        if (res == null)
        {
            return;
        }

        int refCount = res.Release();
        if (refCount <= 0)
        {
            fetchedResourceMap.Remove(url);
        }
    }

    public void ReleaseResOf(EType resType)
    {
        // Keys are gathered first because Release can remove entries, and changing a Dictionary
        // while enumerating it throws. Each matching entry loses one reference only.
        List<string> toReleaseList = new List<string>();

        foreach (string key in fetchedResourceMap.Keys)
        {
            if (fetchedResourceMap[key].type == resType)
            {
                toReleaseList.Add(key);
            }
        }

        foreach (string url in toReleaseList)
        {
            Release(url);
        }
    }

    /// <summary>
    /// The null check matters because Dictionary.ContainsKey throws ArgumentNullException on a null
    /// key.
    /// </summary>
    private FetchedResourceRef FindFetchedRes(string url)
    {
        if (url == null)
        {
            return null;
        }

        return fetchedResourceMap.ContainsKey(url) ? fetchedResourceMap[url] : null;
    }

    private WWW FindFetchedWWW(string url)
    {
        if (url == null)
        {
            return null;
        }

        return fetchedWWWMap.ContainsKey(url) ? fetchedWWWMap[url] : null;
    }

    /// <summary>
    /// refCount counts retains minus releases; only the field matching type is filled.
    /// </summary>
    private class FetchedResourceRef
    {
        public EType type;
        public byte[] bytes;
        public AssetBundle assetBundle;
        public AudioClip audioClip;
        public string text;
        public Texture2D texture;

        private int refCount;

        public object GetObj()
        {
            switch (type)
            {
                case EType.assetbundle:
                    return assetBundle;
                case EType.audioclip:
                    return audioClip;
                case EType.text:
                    return text;
                case EType.texture:
                    return texture;
                default:
                    return bytes;
            }
        }

        public void SetObj(WWW www, bool threeD, bool streaming)
        {
            switch (type)
            {
                case EType.assetbundle:
                    assetBundle = www.assetBundle;
                    break;
                case EType.audioclip:
                    audioClip = www.GetAudioClip(threeD, streaming);
                    break;
                case EType.text:
                    text = www.text;
                    break;
                case EType.texture:
                    texture = www.texture;
                    break;
                default:
                    bytes = www.bytes;
                    break;
            }
        }

        public int AddRef()
        {
            ++refCount;
            return refCount;
        }

        /// <summary>
        /// At zero, an AssetBundle is unloaded with Unload(true), which also destroys objects
        /// loaded from it; other types just drop their field.
        /// </summary>
        public int Release()
        {
            --refCount;
            if (refCount <= 0)
            {
                switch (type)
                {
                    case EType.assetbundle :
                        if(assetBundle != null)
                            assetBundle.Unload(true);
                        assetBundle = null;
                        break;
                    case EType.audioclip :
                        audioClip = null;
                        break;
                    case EType.text :
                        text = null;
                        break;
                    case EType.texture :
                        texture = null;
                        break;
                    default:
					if(bytes != null)
					{
						bytes = null;
					}
					break;
                }
            }

            return refCount;
        }

        public int DebugGetRefCount()
        {
            return refCount;
        }

    }

    public enum EType
    {
        bytes,
        assetbundle,
        audioclip,
        text,
        texture,
    };

    /// <summary>
    /// Call repeatedly; each call does one step. When idle it either completes a head request whose
    /// url is already held, without downloading, or starts its download; when busy it checks the
    /// WWW for an error before checking isDone.
    /// </summary>
    public void Update()
    {
        if (workingRequest == null)
        {
            if (fetchingQueue.Count > 0)
            {
                WWWRequestHandle request = fetchingQueue[0];
                if (HasResource(request.url))
                {
                    fetchingQueue.RemoveAt(0);
                    request.IsDone = true;
                    if (request.completeCallback != null)
                    {
                        request.completeCallback(request);
                    }
                    return;
                }
                workingRequest = request;
                // A negative version downloads without the cache; otherwise
                // LoadFromCacheOrDownload uses the version to reuse or refresh Unity's cached
                // copy.
                if (workingRequest.version < 0)
                {
                    workingWWW = new WWW(workingRequest.url);
                }
                else
                {
                    workingWWW = WWW.LoadFromCacheOrDownload(workingRequest.url, workingRequest.version);
                }
                workingWWW.threadPriority = workingRequest.priority;
            }
        }
        else
        {
            if (workingWWW.error != null)
            {
                // A cancelled download ends with no callback; the handle's Release drops a
                // retained reference on the url if one exists.
                if (workingWWW.error.Contains("WWW request was cancelled"))
                {
                    Debug.Log("ResourceCanceled: " + workingWWW.url);
                    workingRequest.Release();
                    workingWWW.Dispose();
                    workingWWW = null;
                    workingRequest = null;
                    fetchingQueue.RemoveAt(0);
                }
                else
                {
                    Debug.Log("WWW download has error: " + workingWWW.error + " url: " + workingWWW.url);
                    // State is cleared and the handle dequeued before the callback runs, here and
                    // in the completion branch, so a callback that queues or aborts requests sees
                    // an idle manager.
                    WWWRequestHandle request = workingRequest;
                    request.error = workingWWW.error;
                    workingWWW.Dispose();
                    workingWWW = null;
                    workingRequest = null;
                    fetchingQueue.RemoveAt(0);
                    if (request.errorCallback != null)
                    {
                        request.errorCallback(request);
                    }
                    else
                    {
                        // Without an error callback, a retained reference on the url, if any, is
                        // dropped instead.
                        request.Release();
                    }
                }
            }
            else if (workingWWW.isDone)
            {
                workingRequest.IsDone = true;
                // The WWW is kept undisposed so a RetainAs call can read it; later requests for
                // this url then complete without downloading.
                fetchedWWWMap[workingRequest.url] = workingWWW;
                workingWWW = null;

                WWWRequestHandle request = workingRequest;
                workingRequest = null;
                fetchingQueue.RemoveAt(0);
                if (request.completeCallback != null)
                {
                    request.completeCallback(request);
                }
            }
        }
    }

    public bool HasResource(string url){
        FetchedResourceRef res = FindFetchedRes(url);
        WWW www = FindFetchedWWW(url);
        if (res == null && www == null)
        {
            return false;
        }
        return true;
    }

}
