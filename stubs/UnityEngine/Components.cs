// Stand-in for the Unity engine's built-in components and assets (physics bodies and colliders,
// renderers and materials, light, animation, audio) and for UnityEngine.UI and
// UnityEngine.EventSystems: they keep the state that the game's scripts and the host set. No physics,
// drawing or sound is made. Written for this project; not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public float drag;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { }
    public class Collider2D : Behaviour { }

    // What the host hands to OnCollisionEnter: the other object.
    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        bool ownMaterial;

        // A copy of the shared material from its first read, as in Unity.
        public Material material
        {
            get
            {
                if (!ownMaterial && sharedMaterial != null)
                {
                    sharedMaterial = new Material(sharedMaterial);
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                ownMaterial = false;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Mesh : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            offsets = new Dictionary<string, Vector2>(source.offsets);
            floats = new Dictionary<string, float>(source.floats);
        }

        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Animation : Behaviour
    {
        string playing;

        /// <summary>
        /// Always returns true and only records the name, unlike Unity, which returns false when no
        /// clip of that name can be played.
        /// </summary>
        public bool Play(string animation)
        {
            playing = animation;
            return true;
        }

        /// <summary>
        /// Stays true until another Play, since no clip ever ends here, unlike Unity, where it
        /// turns false once the clip finishes.
        /// </summary>
        public bool IsPlaying(string name) => playing == name;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, maxDistance = 500, spatialBlend;
        public bool isPlaying { get; private set; }
        // Each clip played with PlayOneShot, in order.
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        /// <summary>
        /// A set clip makes isPlaying true for good, unlike Unity, where it turns false when a
        /// non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        float fill = 1;
        public Color color = Color.white;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Button : MonoBehaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
