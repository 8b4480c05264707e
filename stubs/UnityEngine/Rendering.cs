// Stand-in of Unity's camera, renderers, sprites, animator and audio. Nothing is drawn or heard: a camera
// maps world and screen points for an orthographic view, a renderer has bounds, audio records what plays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        internal static readonly List<Camera> all = new List<Camera>();
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main => all.FirstOrDefault(c => c && c.enabled && c.CompareTag("MainCamera") && c.gameObject.activeInHierarchy);

        Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        internal Vector2 halfSize => new Vector2(orthographicSize * pixelRect.width / pixelRect.height, orthographicSize);

        /// <summary>
        /// Ignores the camera's rotation and treats every camera as orthographic, unlike Unity,
        /// which also maps points for rotated and perspective cameras.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            Rect px = pixelRect;
            return new Vector3(px.x + (p.x - c.x + halfSize.x) / (2 * halfSize.x) * px.width,
                px.y + (p.y - c.y + halfSize.y) / (2 * halfSize.y) * px.height, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            Rect px = pixelRect;
            return new Vector3(c.x - halfSize.x + (s.x - px.x) / px.width * 2 * halfSize.x,
                c.y - halfSize.y + (s.y - px.y) / px.height * 2 * halfSize.y, c.z + s.z);
        }

        /// <summary>
        /// The ray always points along world forward from the near plane, whatever the camera's
        /// rotation; in Unity it follows the camera.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 s) => new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane)), Vector3.forward);
    }

    public static class GeometryUtility
    {
        /// <summary>Left, right, bottom, top, near and far planes of the camera's box, normals inward.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Vector3 c = camera.transform.position;
            float halfW = camera.halfSize.x, halfH = camera.halfSize.y;
            return new[]
            {
                new Plane(new Vector3(1, 0, 0), -(c.x - halfW)), new Plane(new Vector3(-1, 0, 0), c.x + halfW),
                new Plane(new Vector3(0, 1, 0), -(c.y - halfH)), new Plane(new Vector3(0, -1, 0), c.y + halfH),
                new Plane(new Vector3(0, 0, 1), -(c.z + camera.nearClipPlane)), new Plane(new Vector3(0, 0, -1), c.z + camera.farClipPlane),
            };
        }

        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane p in planes)
            {
                Vector3 e = bounds.extents, n = p.normal;
                Vector3 corner = bounds.center + new Vector3(Math.Sign(n.x) * e.x, Math.Sign(n.y) * e.y, Math.Sign(n.z) * e.z);
                if (p.GetDistanceToPoint(corner) < 0) return false;
            }
            return true;
        }
    }

    public sealed class Sprite : Object
    {
        internal Vector2 size;
    }

    public class Renderer : Component
    {
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        /// <summary>
        /// Ignores rotation and the sprite's pivot and centres the box on the position; Unity's
        /// bounds follow both.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 size = sprite ? sprite.size : Vector2.zero;
                return new Bounds(transform.position, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0));
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280, unlike Unity, which reports the actual screen or window size.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    /// <summary>Plays no animation: it records the state it was last told to play.</summary>
    public class Animator : Behaviour
    {
        string state;
        public void Play(string stateName) { state = stateName; }
    }

    public enum AudioDataLoadState { Unloaded, Loading, Loaded, Failed }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }
        public AudioDataLoadState loadState => AudioDataLoadState.Loaded;

        /// <summary>A silent clip of lengthSamples / frequency seconds.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop, playOnAwake = true;
        [NonSerialized] bool playing;
        public bool isPlaying => playing;
        public void Play() { playing = true; }
        public void Pause() { playing = false; }
    }
}
