// Stand-in for UnityEngine's built-in components and assets: cameras, colliders, rigidbodies and
// physics queries, renderers, materials, sprites, text assets, animators, legacy animations, audio.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        /// <summary>
        /// This is read-only here and gives 1 when the screen height is 0; in Unity, scripts can
        /// also set it.
        /// </summary>
        public float aspect => Screen.height == 0 ? 1f : (float)Screen.width / Screen.height;

        // Half the view's height at distance z: fixed when orthographic, growing with z otherwise.
        float HalfHeight(float z) => orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(local.z);
            if (h == 0) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(local.x / (2 * h * aspect) + 0.5f, local.y / (2 * h) + 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            var local = new Vector3((position.x - 0.5f) * 2 * h * aspect, (position.y - 0.5f) * 2 * h, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    /// <summary>
    /// Every collider is reduced to the axis-aligned world box around its shape, so casts, overlaps
    /// and triggers are coarser than in Unity, which tests the exact box, sphere or capsule.
    /// </summary>
    internal struct WorldBox
    {
        public Vector3 min, max;

        public static WorldBox Around(Transform t, Vector3 center, Vector3 halfSize)
        {
            var box = new WorldBox { min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue };
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) == 0 ? -halfSize.x : halfSize.x, (i & 2) == 0 ? -halfSize.y : halfSize.y, (i & 4) == 0 ? -halfSize.z : halfSize.z);
                Vector3 p = t.TransformPoint(center + corner);
                box.min = Vector3.Min(box.min, p);
                box.max = Vector3.Max(box.max, p);
            }
            return box;
        }

        public bool Intersects(WorldBox o)
            => min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;

        public Vector3 ClosestPoint(Vector3 p) => Vector3.Max(min, Vector3.Min(max, p));

        /// <summary>Where a ray enters the box, or null when it misses or starts inside.</summary>
        public float? Enter(Vector3 origin, Vector3 dir)
        {
            float tMin = float.MinValue, tMax = float.MaxValue;
            for (int a = 0; a < 3; a++)
            {
                if (Mathf.Abs(dir[a]) < 1e-8f)
                {
                    if (origin[a] < min[a] || origin[a] > max[a]) return null;
                    continue;
                }
                float t1 = (min[a] - origin[a]) / dir[a], t2 = (max[a] - origin[a]) / dir[a];
                tMin = Mathf.Max(tMin, Mathf.Min(t1, t2));
                tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
            }
            if (tMax < tMin || tMin < 0) return null;
            return tMin;
        }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool isTrigger;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }
        internal virtual WorldBox WorldBounds() => WorldBox.Around(transform, Vector3.zero, Vector3.one * 0.5f);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override WorldBox WorldBounds() => WorldBox.Around(transform, center, size * 0.5f);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override WorldBox WorldBounds()
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            Vector3 c = transform.TransformPoint(center);
            return new WorldBox { min = c - Vector3.one * r, max = c + Vector3.one * r };
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;
        internal override WorldBox WorldBounds()
        {
            Vector3 half = Vector3.one * radius;
            half[direction] = Mathf.Max(height * 0.5f, radius);
            return WorldBox.Around(transform, center, half);
        }
    }

    /// <summary>
    /// This body only pairs colliders for trigger messages and never moves, unlike Unity, which
    /// simulates non-kinematic bodies under gravity.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
    }

    public struct LayerMask
    {
        int m_Mask;
        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int mask) => new LayerMask { m_Mask = mask };
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = ~0;

        static IEnumerable<Collider> OnLayers(int layerMask) => Engine.Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0);

        /// <summary>Sweeps a sphere along a ray; colliders the sphere already overlaps at the start are not hit.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            bool hit = false;
            foreach (Collider c in OnLayers(layerMask))
            {
                WorldBox box = c.WorldBounds();
                box.min -= Vector3.one * radius;
                box.max += Vector3.one * radius;
                float? t = box.Enter(origin, dir);
                if (t == null || t.Value > maxDistance || (hit && t.Value >= hitInfo.distance)) continue;
                hit = true;
                // The point is the sphere's centre where the cast stops, not the contact point on
                // the collider's surface that Unity gives.
                hitInfo = new RaycastHit { point = origin + dir * t.Value, distance = t.Value, collider = c };
            }
            return hit;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
            => OnLayers(layerMask).Where(c => (c.WorldBounds().ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();
    }

    public enum MotionVectorGenerationMode { Camera, Object, ForceNoMotion }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public Material sharedMaterial;
        [NonSerialized] Material instance;
        /// <summary>This renderer's own copy of the shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (sharedMaterial != null && sharedMaterial != instance)
                    sharedMaterial = instance = new Material(sharedMaterial);
                return sharedMaterial;
            }
            set => sharedMaterial = value;
        }
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
        public bool receiveShadows = true;
        public MotionVectorGenerationMode motionVectorGenerationMode;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public List<Vector3> positions = new List<Vector3>();
        public float widthMultiplier = 1f;
        public int positionCount
        {
            get => positions.Count;
            set
            {
                while (positions.Count < value) positions.Add(Vector3.zero);
                if (positions.Count > value) positions.RemoveRange(value, positions.Count - value);
            }
        }
        public int numPositions { get => positionCount; set => positionCount = value; }
        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= positions.Count) Debug.LogError("SetPosition index out of bounds!");
            else positions[index] = position;
        }
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Material : Object
    {
        public Vector2 mainTextureScale = Vector2.one;
        public Vector2 mainTextureOffset;

        public Material() { }
        /// <summary>
        /// This takes only the name, with " (Instance)" added, and the main texture scale and
        /// offset; Unity's copy also takes the shader and every other property.
        /// </summary>
        public Material(Material source)
        {
            name = source.name + " (Instance)";
            mainTextureScale = source.mainTextureScale;
            mainTextureOffset = source.mainTextureOffset;
        }
    }

    /// <summary>A sprite asset: only its name matters here (art is blank).</summary>
    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    [Serializable]
    public class GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    [Serializable]
    public class GradientAlphaKey
    {
        public float alpha;
        public float time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.white, 1) };
        public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) };
        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
        {
            this.colorKeys = colorKeys;
            this.alphaKeys = alphaKeys;
        }
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    /// <summary>A state the host gives an Animator: its length and the method its end event calls.</summary>
    [Serializable]
    public class AnimatorState
    {
        public string name;
        public float length;
        public string endEvent;
    }

    public class Animator : Behaviour
    {
        public List<AnimatorState> states = new List<AnimatorState>();
        [NonSerialized] AnimatorState current;
        [NonSerialized] float time;

        /// <summary>Host side: the state, its length in seconds and the method its end event calls.</summary>
        public void AddState(string name, float length, string endEvent = null)
            => states.Add(new AnimatorState { name = name, length = length, endEvent = endEvent });

        public void Play(string stateName)
        {
            // An unknown name plays an empty state of length 0 that ends at once, unlike Unity,
            // which warns and keeps the current state.
            current = states.FirstOrDefault(s => s.name == stateName) ?? new AnimatorState { name = stateName };
            time = 0;
            if (current.length <= 0) End();
        }

        /// <summary>A true bool moves to the state of the same name, as the host's transitions do.</summary>
        public void SetBool(string name, bool value)
        {
            // Nothing is stored: a false value, or a name without a state, changes nothing, unlike
            // Unity, which keeps the parameter for the controller's transitions.
            if (value && states.Any(s => s.name == name)) Play(name);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = current?.length ?? 0 };

        void Update()
        {
            if (current == null || time >= current.length) return;
            time += Time.deltaTime;
            if (time >= current.length) End();
        }

        void End()
        {
            time = current.length;
            if (!string.IsNullOrEmpty(current.endEvent)) Engine.SendMessageToObject(gameObject, current.endEvent);
        }
    }

    [Serializable]
    public class AnimationState
    {
        public string name;
        public float length;
        public float time;
        public float speed = 1;
        public float weight;
        public bool enabled;
    }

    public class Animation : Behaviour
    {
        public List<AnimationState> clips = new List<AnimationState>();
        [NonSerialized] AnimationState playing;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s = clips.FirstOrDefault(c => c.name == name);
                // A name with no clip adds an empty clip and returns it, unlike Unity, which
                // returns null.
                if (s == null) clips.Add(s = new AnimationState { name = name });
                return s;
            }
        }
        public bool isPlaying => playing != null && playing.time < playing.length;
        public bool Play() => clips.Count > 0 && Play(clips[0].name);
        public bool Play(string animation)
        {
            playing = this[animation];
            playing.time = 0;
            // This is always true, even for a name with no clip, unlike Unity, which returns false
            // when there is none.
            return true;
        }
        void Update()
        {
            if (playing != null && playing.time < playing.length) playing.time += Time.deltaTime * playing.speed;
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float pitch = 1f;
        [NonSerialized] bool playing;
        /// <summary>
        /// This stays true until Stop is called, unlike Unity, where it turns false when the clip
        /// ends.
        /// </summary>
        public bool isPlaying => playing;
        /// <summary>Plays (here: prints "sound NAME", the object's name, as the player would hear it).</summary>
        public void Play()
        {
            playing = true;
            Console.WriteLine("sound " + name);
        }
        public void Stop() => playing = false;
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
