// Stand-in for the Unity engine's components: Component, Behaviour, MonoBehaviour, Transform and the coroutine
// instructions. Plain, called members only.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject mGameObject;

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject == null ? null : mGameObject.transform; } }
        public new string name { get { return mGameObject == null ? base.name : mGameObject.name; } set { if (mGameObject != null) mGameObject.name = value; else base.name = value; } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public T GetComponent<T>() { return mGameObject == null ? default(T) : mGameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return mGameObject == null ? default(T) : mGameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                if (mGameObject != null && !mGameObject.mIsAsset && mGameObject.activeInHierarchy && !mDestroyed)
                    EngineStandIn.EnabledChanged(this, value);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken, mStarted, mOnEnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineStandIn.StartCoroutine(this, routine); }

        public void StopAllCoroutines() { EngineStandIn.StopCoroutines(this); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool mDone;
        internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        internal MonoBehaviour mOwner;
        internal float mResumeTime;
        internal object mWaitFor;
        internal bool mEndOfFrame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float mSeconds;
        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Always reports done, so a wait on it ends at once, unlike Unity, where isDone turns true
        /// only when the operation finishes.
        /// </summary>
        public bool isDone { get { return true; } }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> mChildren = new List<Transform>();
        private Transform mParent;
        private Vector3 mLocalPosition = Vector3.zero;
        private Vector3 mLocalScale = new Vector3(1, 1, 1);
        private Quaternion mLocalRotation = Quaternion.identity;

        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform value, bool worldPositionStays)
        {
            var world = position;
            if (mParent != null) mParent.mChildren.Remove(this);
            mParent = value;
            if (value != null) value.mChildren.Add(this);
            // Only the world position is kept here; Unity, when worldPositionStays is true, also
            // adjusts the local rotation and scale so the world ones stay the same.
            if (worldPositionStays) position = world;
        }

        public Transform root { get { var t = this; while (t.mParent != null) t = t.mParent; return t; } }
        public int childCount { get { return mChildren.Count; } }

        public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
        public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
        public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }

        public Vector3 lossyScale
        {
            get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); }
        }

        /// <summary>World position: the parents' positions and scales applied; rotation is kept but not applied.</summary>
        public Vector3 position
        {
            get { return mParent == null ? mLocalPosition : mParent.position + Vector3.Scale(mParent.lossyScale, mLocalPosition); }
            set
            {
                if (mParent == null) { mLocalPosition = value; return; }
                var s = mParent.lossyScale;
                var d = value - mParent.position;
                mLocalPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
            set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        public Transform GetChild(int index)
        {
            // On a placeholder object, missing children are made up to the asked index; Unity
            // instead throws for an index past the last child.
            while (gameObject.IsPlaceholder && mChildren.Count <= index)
                EngineStandIn.NewPlaceholder("Child" + mChildren.Count, this);
            return mChildren[index];
        }

        /// <summary>A child by name, or by a path of names.</summary>
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.mChildren)
                    if (c.gameObject.name == part) { next = c; break; }
                // A placeholder object makes up a missing child of that name, where Unity's Find
                // returns null.
                if (next == null && t.gameObject.IsPlaceholder) next = EngineStandIn.NewPlaceholder(part, t).transform;
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string path) { return Find(path); }

        public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }
    }
}
