// A plain stand-in for Unity's components: physics (sphere colliders), camera, sprites, materials,
// particles, animator (with events given by the host), audio (the console is the speaker),
// canvas group, line renderer, and the assets that the game loads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>Every active collider that touches the sphere, on a layer in the mask.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
        {
            return Engine.Live<Collider>()
                .Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Vector3.Distance(c.transform.position, position) <= radius + c.radius)
                .ToArray();
        }
    }

    /// <summary>A sphere around its object's position.</summary>
    public class Collider : Behaviour
    {
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public Vector3 position { get { return transform.position; } }

        public void MovePosition(Vector3 position)
        {
            transform.position = position;
        }
    }

    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 9f / 16;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main { get { return Engine.Live<Camera>().FirstOrDefault(c => c.gameObject.CompareTag("MainCamera")); } }

        public Vector3 ViewportToWorldPoint(Vector3 viewport)
        {
            Vector3 center = transform.position;
            return new Vector3(center.x + (viewport.x - 0.5f) * 2 * orthographicSize * aspect, center.y + (viewport.y - 0.5f) * 2 * orthographicSize, center.z + viewport.z);
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Texture : Object
    {
        public Texture(string name)
        {
            this.name = name;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(string name)
        {
            this.name = name;
        }

        public Texture mainTexture;

        public void SetFloat(string property, float value)
        {
            floats[property] = value;
        }

        public float GetFloat(string property)
        {
            return floats.TryGetValue(property, out float value) ? value : 0;
        }
    }

    /// <summary>Shown while its object is active; nothing is drawn.</summary>
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;

        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;

        public void Play()
        {
        }
    }

    /// <summary>
    /// Plays no animation: entering a state (Play, SetTrigger, or the default state when it is
    /// enabled) sends the events that the host gave that state to the object after their seconds.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, List<(float seconds, string message)>> events = new Dictionary<string, List<(float, string)>>();

        public string defaultState = "";
        public string state { get; private set; } = "";

        /// <summary>The host's part: the named message reaches the object's behaviours after seconds in that state.</summary>
        public Animator AddEvent(string stateOrTrigger, float seconds, string message)
        {
            if (!events.ContainsKey(stateOrTrigger))
                events[stateOrTrigger] = new List<(float, string)>();
            events[stateOrTrigger].Add((seconds, message));
            return this;
        }

        public void Play(string stateName)
        {
            Enter(stateName);
        }

        public void SetTrigger(string trigger)
        {
            Enter(trigger);
        }

        void Enter(string stateName)
        {
            if (!enabled || !gameObject.activeInHierarchy)
                return;
            state = stateName;
            if (events.TryGetValue(stateName, out var list))
                foreach (var e in list)
                    Engine.ScheduleAnimationEvent(this, e.seconds, e.message);
        }

        bool enterDefault;

        // The default state is entered at the frame's animation step, as an animator updates.
        internal override void Activated()
        {
            enterDefault = enabled;
        }

        internal override void EnabledChanged(bool value)
        {
            enterDefault = value;
        }

        internal void Tick()
        {
            if (enterDefault && defaultState.Length > 0)
                Enter(defaultState);
            enterDefault = false;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    /// <summary>The console is the speaker: Play writes what plays.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool playing;
        float startedAt;

        public bool isPlaying { get { return playing && clip && (loop || Time.time - startedAt < clip.length); } }

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
            Console.WriteLine(gameObject.name + " plays " + (clip ? clip.name : "nothing"));
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public class CanvasGroup : Behaviour
    {
        float value = 1;

        public float alpha { get { return value; } set { this.value = Mathf.Clamp(value, 0, 1); } }
    }

    public class LineRenderer : Behaviour
    {
        Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    /// <summary>The game's Resources folder, copied beside the program.</summary>
    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (typeof(T) != typeof(TextAsset) || !Directory.Exists(folder))
                return new T[0];
            return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (T)(Object)new TextAsset(File.ReadAllText(f)) { name = Path.GetFileNameWithoutExtension(f) })
                .ToArray();
        }
    }

    public static class Gizmos
    {
        public static Color color { set { } }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
