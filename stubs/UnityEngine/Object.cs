// Stand-in for the Unity engine's object model (UnityEngine.Object and GameObject): plain, called members only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool mDestroyed;
        private string mName = "";

        public string name { get { return mName; } set { mName = value; } }

        private static bool IsNull(Object o) { return (object)o == null || o.mDestroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object o) { return o is Object other ? this == other : (o == null && IsNull(this)); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>Destroyed at the end of the current frame, as the engine does.</summary>
        public static void Destroy(Object o) { if (!IsNull(o)) EngineStandIn.sPendingDestroy.Add(o); }

        public static void DestroyImmediate(Object o) { EngineStandIn.DestroyNow(o); }

        public static void DontDestroyOnLoad(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.mKeep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in EngineStandIn.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.mComponents)
                    if (type.IsInstanceOfType(c) && !c.mDestroyed) return c;
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object Instantiate(Object original) { return EngineStandIn.Clone(original); }

        public static T Instantiate<T>(T original) where T : Object { return (T)EngineStandIn.Clone(original); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        internal bool mKeep;
        internal bool mIsAsset;
        /// <summary>A blank object standing in for a prefab or scene object that the repository does not hold:
        /// it answers GetComponent, GetComponentInChildren, Find and GetChild with new blank ones.</summary>
        public bool IsPlaceholder { get; set; }
        private readonly Transform mTransform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            mTransform = new Transform();
            mTransform.mGameObject = this;
            mComponents.Add(mTransform);
            if (EngineStandIn.sBuildingAsset) mIsAsset = true;
            else EngineStandIn.sObjects.Add(this);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return mActiveSelf; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public bool activeInHierarchy
        {
            get
            {
                for (var t = mTransform; t != null; t = t.parent)
                    if (!t.gameObject.mActiveSelf) return false;
                return !mDestroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value || mDestroyed) return;
            bool wasActive = activeInHierarchy;
            mActiveSelf = value;
            if (!mIsAsset && wasActive != activeInHierarchy) EngineStandIn.ActivationChanged(this, !wasActive);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.mGameObject = this;
            mComponents.Add(c);
            EngineStandIn.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (var c in mComponents)
                if (type.IsInstanceOfType(c) && !c.mDestroyed) return c;
            // On a placeholder a missing concrete component is added and returned, where Unity's
            // GetComponent gives null.
            if (!IsPlaceholder || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
            // As on its prefab, the new component's inspector fields are filled before it wakes.
            Component added = null;
            EngineStandIn.BuildObjects(() => added = AddComponent(type));
            return added;
        }

        public T[] GetComponents<T>() { return mComponents.Where(c => !c.mDestroyed).OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>()
        {
            foreach (var go in SelfAndChildren(false))
                foreach (var c in go.mComponents)
                    if (c is T t && !c.mDestroyed) return t;
            // When no active object in the hierarchy holds a T, this fallback on a placeholder
            // adds a new component, where Unity would give null.
            return GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return SelfAndChildren(false).SelectMany(go => go.mComponents).Where(c => !c.mDestroyed).OfType<T>().ToArray();
        }

        internal IEnumerable<GameObject> SelfAndChildren(bool includeInactive)
        {
            if (!includeInactive && !mActiveSelf) yield break;
            yield return this;
            foreach (var child in mTransform.mChildren.ToArray())
                foreach (var go in child.gameObject.SelfAndChildren(includeInactive))
                    yield return go;
        }

        /// <summary>An active object by name, or by a path of names from a root.</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.Trim('/').Split('/');
                foreach (var root in EngineStandIn.LiveObjects().Where(g => g.transform.parent == null && g.name == parts[0]))
                {
                    var t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return EngineStandIn.LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }
}
