// Stand-in for NGUI's NGUITools, EventDelegate and UIRoot: plain, called members only.
using UnityEngine;

public static class NGUITools
{
    public static T AddMissingComponent<T>(GameObject go) where T : Component
    {
        T c = go.GetComponent<T>();
        return c != null ? c : go.AddComponent<T>();
    }

    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}

public class EventDelegate
{
    public delegate void Callback();
}

public class UIRoot : MonoBehaviour { }
