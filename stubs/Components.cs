// Stand-in for the Unity engine (not Unity's code): cameras, canvases, renderers, animation, audio,
// assets with a name, and plain physics (no rendering, no sound).
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Canvas : Behaviour { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Camera : Behaviour
    {
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    /// <summary>Every clip plays for one second of game time.</summary>
    public class Animation : Behaviour
    {
        string playing;
        float until;
        public bool isPlaying => Time.time < until;
        public void Play() => CrossFade("default");
        public void CrossFade(string animation) { playing = animation; until = Time.time + 1; }
        public bool IsPlaying(string name) => isPlaying && playing == name;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>velocity moves the body every fixed step unless isKinematic; drag slows it.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public bool isKinematic;
    }

    /// <summary>A box, centre and size in world units, not turned with its object.</summary>
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Vector3 center, size = Vector3.one;
        internal Vector3 min => transform.position + center - size / 2;
        internal Vector3 max => transform.position + center + size / 2;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            var d = direction.normalized;
            foreach (var c in Engine.Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float near = 0, far = maxDistance;
                Vector3 lo = c.min, hi = c.max;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z, dir = i == 0 ? d.x : i == 1 ? d.y : d.z;
                    float a = i == 0 ? lo.x : i == 1 ? lo.y : lo.z, b = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
                    if (Mathf.Abs(dir) < 1e-6f)
                    {
                        if (o < a || o > b) far = -1;
                        continue;
                    }
                    float t1 = (a - o) / dir, t2 = (b - o) / dir;
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (near <= far) return true;
            }
            return false;
        }
    }
}
