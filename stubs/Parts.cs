// Stand-in for the Unity engine's input, time, physics, audio and render state (UnityEngine, Unity 5
// API), with the members that the game's scripts call. It keeps state only: nothing is drawn or heard.
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        public static bool GetButton(string name)
        {
            return EngineHost.held.Contains(name);
        }

        public static bool GetButtonDown(string name)
        {
            return EngineHost.held.Contains(name) && !EngineHost.heldBefore.Contains(name);
        }

        public static bool GetButtonUp(string name)
        {
            return !EngineHost.held.Contains(name) && EngineHost.heldBefore.Contains(name);
        }

        public static float GetAxis(string name)
        {
            // A name that has not been set gives 0 here, while Unity throws for an axis not
            // defined in the input settings; the value also comes back exactly as set, without
            // Unity's keyboard smoothing.
            return EngineHost.Axes.TryGetValue(name, out float value) ? value : 0;
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Debug
    {
        // An editor gizmo: nothing is drawn.
        public static void DrawRay(Vector3 start, Vector3 direction, Color color)
        {
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name)
        {
            EngineHost.LevelRequested = name;
        }

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }
    }

    public struct Ray
    {
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public static class Physics
    {
        // The nearest enabled sphere, on an active object of a layer in the mask, that the ray enters.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit();
            float nearest = maxDistance;
            Vector3 d = direction.normalized;
            foreach (SphereCollider s in EngineHost.components.OfType<SphereCollider>())
            {
                if (!s.enabled || !s.gameObject.activeInHierarchy || (layerMask & (1 << s.gameObject.layer)) == 0)
                {
                    continue;
                }
                Vector3 toOrigin = origin - s.Center;
                float b = Vector3.Dot(toOrigin, d);
                float c = Vector3.Dot(toOrigin, toOrigin) - s.radius * s.radius;
                if (c <= 0 || b * b - c < 0)
                {
                    continue;
                }
                float distance = -b - (float)System.Math.Sqrt(b * b - c);
                if (distance >= 0 && distance <= nearest)
                {
                    nearest = distance;
                    hit.collider = s;
                }
            }
            return hit.collider != null;
        }
    }

    public class Collider : Component
    {
        // Switching a collider off forgets its overlaps, so switching it on again enters them anew.
        public override bool enabled
        {
            get { return base.enabled; }
            set
            {
                base.enabled = value;
                if (!value)
                {
                    EngineHost.Forget(this);
                }
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal Vector3 Center
        {
            get { return transform.position + center; }
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public void SetColor(string property, Color value)
        {
            if (property == "_Color")
            {
                color = value;
            }
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class LineRenderer : Renderer
    {
        public float startWidth, endWidth;
        Vector3[] positions = new Vector3[2];

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }

        internal override Component Copy()
        {
            LineRenderer copy = (LineRenderer)base.Copy();
            copy.positions = (Vector3[])positions.Clone();
            return copy;
        }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public Color startColor = Color.white;
    }

    public class Animator : Component
    {
        public float speed = 1;
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1;

        public void SetAlpha(float value)
        {
            alpha = value;
        }

        public float GetAlpha()
        {
            return alpha;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    // Keeps the play position of its clip; no sound is made.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float time;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0;
        }

        /// <summary>
        /// The body is empty, so no clip plays and nothing changes, whereas Unity plays the sound
        /// once alongside the source's own clip.
        /// </summary>
        public void PlayOneShot(AudioClip sound)
        {
        }

        internal void Advance(float deltaTime)
        {
            if (isPlaying)
            {
                time += deltaTime;
                if (time >= clip.length)
                {
                    Stop();
                }
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        /// <summary>
        /// timeToReach is ignored and the snapshot takes effect at once, while Unity blends to it
        /// over that many seconds.
        /// </summary>
        public void TransitionTo(float timeToReach)
        {
            EngineHost.Snapshot = this;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}
