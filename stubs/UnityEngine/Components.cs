// Stand-in for Unity's built-in components and assets (cameras, lights, renderers, materials,
// sprites, physics bodies and colliders, animators, audio, particles): they keep what is set on
// them; nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public delegate void CameraCallback(Camera cam);
        public static CameraCallback onPreCull;
        public static Camera current;
        public float fieldOfView = 60f;
        public int targetDisplay;

        /// <summary>Fills the array with the enabled cameras in creation order.</summary>
        public static int GetAllCameras(Camera[] cameras)
        {
            int n = 0;
            foreach (Camera c in World.cameras)
            {
                if (n == cameras.Length) break;
                if (c.enabled && c.gameObject.activeInHierarchy) cameras[n++] = c;
            }
            return n;
        }

        /// <summary>A pinhole projection onto Screen.width by Screen.height; z is the depth.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float f = Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.PI / 360f);
            if (Mathf.Abs(v.z) < 1e-5f) v.z = 1e-5f;
            return new Vector3(Screen.width / 2f + v.x * f / v.z, Screen.height / 2f + v.y * f / v.z, v.z);
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f, range = 10f;
        public Color color = Color.white;
        public int cullingMask = -1;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader carrying that name, unlike Unity, where Shader.Find returns
        /// null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; name = shader == null ? "Material" : shader.name; }
    }

    public class Sprite : Object
    {
        /// <summary>A blank placeholder sprite with a name.</summary>
        public static Sprite Create(string name) { return new Sprite { name = name }; }
    }

    public class Renderer : Component
    {
        Material materialValue;
        bool ownCopy;
        public bool enabled = true;

        /// <summary>Reading hands back the renderer's own copy, made on the first read after an assignment.</summary>
        public Material material
        {
            get
            {
                if (!ownCopy)
                {
                    Material source = materialValue ?? new Material(Shader.Find("Standard"));
                    materialValue = new Material(source.shader) { color = source.color, name = source.name + " (Instance)" };
                    ownCopy = true;
                }
                return materialValue;
            }
            set { materialValue = value; ownCopy = false; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic, useGravity = true;
        public float mass = 1f, drag;
        public RigidbodyConstraints constraints;

        /// <summary>A force in world axes for one physics step.</summary>
        public void AddForce(float x, float y, float z)
        {
            // Velocity changes at once by force divided by mass times the frame's delta time,
            // unlike Unity, which gathers added forces and applies them in the next physics step.
            // For example, a force of 10 on a mass of 2 over a 0.02 step adds 0.1 to velocity.
            velocity += new Vector3(x, y, z) / mass * World.DeltaTime;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger, enabled = true;

        internal virtual (Vector3 min, Vector3 max) WorldBounds() { return (transform.position, transform.position); }

        /// <summary>Box against box by their world boxes; a sphere by its centre's distance to the other.</summary>
        internal static bool Overlap(Collider a, (Vector3 min, Vector3 max) ba, Collider b, (Vector3 min, Vector3 max) bb)
        {
            if (ba.max.x < bb.min.x || bb.max.x < ba.min.x || ba.max.y < bb.min.y || bb.max.y < ba.min.y || ba.max.z < bb.min.z || bb.max.z < ba.min.z)
                return false;
            if (a is SphereCollider sa) return sa.Reaches(b, bb);
            if (b is SphereCollider sb) return sb.Reaches(a, ba);
            return true;
        }

        internal static Vector3 Extents(Transform t, Vector3 half)
        {
            Quaternion q = t.rotation;
            Vector3 r = q * Vector3.right, u = q * Vector3.up, f = q * Vector3.forward;
            return new Vector3(
                Mathf.Abs(r.x) * half.x + Mathf.Abs(u.x) * half.y + Mathf.Abs(f.x) * half.z,
                Mathf.Abs(r.y) * half.x + Mathf.Abs(u.y) * half.y + Mathf.Abs(f.y) * half.z,
                Mathf.Abs(r.z) * half.x + Mathf.Abs(u.z) * half.y + Mathf.Abs(f.z) * half.z);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one, center;

        internal override (Vector3 min, Vector3 max) WorldBounds()
        {
            Vector3 s = transform.lossyScale;
            Vector3 half = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) / 2f;
            Vector3 c = transform.TransformPoint(center), e = Extents(transform, half);
            return (c - e, c + e);
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;

        float WorldRadius()
        {
            Vector3 s = transform.lossyScale;
            return radius * Math.Max(Mathf.Abs(s.x), Math.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
        }

        internal override (Vector3 min, Vector3 max) WorldBounds()
        {
            Vector3 c = transform.TransformPoint(center), e = Vector3.one * WorldRadius();
            return (c - e, c + e);
        }

        internal bool Reaches(Collider other, (Vector3 min, Vector3 max) box)
        {
            Vector3 c = transform.TransformPoint(center);
            float r = WorldRadius();
            if (other is SphereCollider s) return Vector3.Distance(c, s.transform.TransformPoint(s.center)) <= r + s.WorldRadius();
            Vector3 nearest = new Vector3(Mathf.Clamp(c.x, box.min.x, box.max.x), Mathf.Clamp(c.y, box.min.y, box.max.y), Mathf.Clamp(c.z, box.min.z, box.max.z));
            return Vector3.Distance(c, nearest) <= r;
        }
    }

    public class Collision
    {
        public readonly GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        internal Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        HashSet<string> triggers = new HashSet<string>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        /// <summary>
        /// A set trigger stays set until ResetTrigger, unlike Unity, where a transition that uses
        /// the trigger also clears it.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.Remove(name); }
        /// <summary>The bools that are on and the triggers that are set (the stand-in's read-back).</summary>
        public string state { get { return string.Join(", ", bools.Where(b => b.Value).Select(b => b.Key).Concat(triggers)); } }
        internal override void CopyFrom(Component source)
        {
            var a = (Animator)source;
            bools = new Dictionary<string, bool>(a.bools);
            triggers = new HashSet<string>(a.triggers);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        /// <summary>A blank placeholder clip of the given length in seconds.</summary>
        public static AudioClip Create(string name, float length) { return new AudioClip { name = name, length = length }; }
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        float volumeValue = 1f;
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public float volume { get { return volumeValue; } set { volumeValue = Mathf.Clamp01(value); } }
        /// <summary>
        /// Only raises the flag, and nothing sounds. isPlaying stays true until Pause, even past
        /// the clip's length, unlike Unity, where a clip that does not loop stops at its end.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip != null) World.Sounds.Add(clip.name);
        }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            if (clip != null) World.Sounds.Add(clip.name);
        }
    }

    public class ParticleSystem : Component
    {
        internal bool emitting = true;
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
        }
    }
}
