// Stand-in for the Unity engine's assets and built-in components: camera, colliders and raycasts, renderers,
// meshes, audio, animator, attributes. There is no device: nothing is drawn or heard, each keeps what it was told.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    /// <summary>A blank clip lasts one second.</summary>
    public class AudioClip : Object
    {
        public float length { get { return 1f; } }
    }

    public class AssetBundle : Object
    {
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[4];
        public Vector2[] uv { get; set; } = new Vector2[4];
    }

    public class MeshFilter : Component
    {
        private Mesh mMesh;
        public Mesh mesh { get { return mMesh ?? (mMesh = new Mesh()); } set { mMesh = value; } }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);
    }

    /// <summary>Screen and world are the same plane: a screen point is the world point under it.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 1;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

        public static Camera main { get { return (Camera)FindObjectOfType(typeof(Camera)); } }

        public Ray ScreenPointToRay(Vector3 p) { return new Ray(new Vector3(p.x, p.y, -1000), new Vector3(0, 0, 1)); }
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
        public Vector3 WorldToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
    }

    public static class Physics
    {
        /// <summary>Hits the nearest enabled BoxCollider of an active object whose box, centred on its world
        /// position and sized by its scale, holds the ray's point.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
        {
            hit = new RaycastHit();
            BoxCollider best = null;
            foreach (var go in EngineStandIn.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.mComponents.OfType<BoxCollider>())
                {
                    if (!c.enabled) continue;
                    var p = c.transform.position;
                    var s = Vector3.Scale(c.size, c.transform.lossyScale);
                    if (Math.Abs(ray.origin.x - p.x) <= Math.Abs(s.x) / 2 && Math.Abs(ray.origin.y - p.y) <= Math.Abs(s.y) / 2
                        && (best == null || p.z < best.transform.position.z))
                        best = c;
                }
            }
            if (best == null) return false;
            hit.collider = best;
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float pitch { get; set; } = 1;
        public float volume { get; set; } = 1;
        private float mEnd = -1;
        /// <summary>Playing from Play until the clip's length has passed, or until Pause; for ever when looping.</summary>
        public bool isPlaying { get { return mEnd >= 0 && (loop || Time.time < mEnd); } }
        public void Play() { mEnd = clip == null ? -1 : Time.time + clip.length; }
        public void Pause() { mEnd = -1; }
    }

    public struct AnimatorStateInfo
    {
        internal string mName;
        public bool IsName(string name) { return mName == name; }
    }

    public class Animator : Behaviour
    {
        private string mState;
        public void Play(string stateName) { mState = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { mState = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { mName = mState }; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public static class Random { }
}
