// Stand-in for the Unity engine (UnityEngine): colliders, audio, particles, sprites and UI vertices.
// There is no sound or graphics device: these keep the state their callers set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal virtual Rect WorldRect()
        {
            Vector3 p = transform.position;
            return new Rect(p.x, p.y, 0f, 0f);
        }
    }

    /// <summary>Sized by its RectTransform's sizeDelta, scaled, around the pivot; rotation is ignored.</summary>
    public class BoxCollider2D : Collider2D
    {
        internal override Rect WorldRect()
        {
            var rect = transform as RectTransform;
            if (rect == null)
            {
                return base.WorldRect();
            }
            Vector3 p = transform.position;
            Vector3 scale = transform.lossyScale;
            float w = rect.sizeDelta.x * Mathf.Abs(scale.x);
            float h = rect.sizeDelta.y * Mathf.Abs(scale.y);
            return new Rect(p.x - rect.pivot.x * w, p.y - rect.pivot.y * h, w, h);
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Overlaps(Rect other)
        {
            return x < other.x + other.width && other.x < x + width && y < other.y + other.height && other.y < y + height;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }

    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float duration = 1f;
        bool playing;
        float startTime;

        public void Play()
        {
            playing = true;
            startTime = Time.time;
        }

        public void Stop()
        {
            playing = false;
        }

        /// <summary>True while playing; a non-looping system ends once its duration has passed.</summary>
        public bool IsAlive(bool withChildren)
        {
            return playing && (loop || Time.time - startTime < duration);
        }
    }

    /// <summary>A blank placeholder: a name and a size, no pixels.</summary>
    public class Sprite : Object
    {
        public readonly Vector2 size;

        public Sprite(string name, Vector2 size)
        {
            this.name = name;
            this.size = size;
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}
