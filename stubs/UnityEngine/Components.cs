// A plain stand-in for the Unity engine: physics, sound, animation, particles and lines. Public
// fields are the settings Instantiate copies; the rest is state of the running object.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Moves its object by velocity and turns it by angularVelocity every frame; no gravity, no collision solving.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1;

        public void AddForce(Vector2 force) { velocity += force / mass * Time.deltaTime; }
    }

    /// <summary>Contacts are reported by the host (Host.Touch, Host.Leave).</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }

    public class SpringJoint2D : Behaviour
    {
        public float distance;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    /// <summary>A sound that starts prints its clip's name; it plays for the clip's length / pitch, or for ever when looping.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1;
        public bool playOnAwake = true, loop;
        bool _playing;
        float _startTime;

        void Awake()
        {
            if (playOnAwake) Play();
        }

        public void Play()
        {
            if (clip == null) return;
            _playing = true;
            _startTime = Time.time;
            Debug.Log("[sound] " + clip.name);
        }

        public void Stop() { _playing = false; }

        public void PlayOneShot(AudioClip clip) { Debug.Log("[sound] " + clip.name); }

        public bool isPlaying { get { return _playing && (loop || Time.time - _startTime < clip.length / pitch); } }
    }

    /// <summary>Keeps its parameters for the host to show; triggers stay set until reset.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> _parameters = new Dictionary<string, bool>();
        public IReadOnlyDictionary<string, bool> parameters { get { return _parameters; } }
        public void SetBool(string name, bool value) { _parameters[name] = value; }
        public void SetTrigger(string name) { _parameters[name] = true; }
        public void ResetTrigger(string name) { _parameters[name] = false; }
    }

    /// <summary>Plays on awake for duration seconds.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;
        bool _playing;
        float _startTime;

        void Awake() { Play(); }

        public void Play()
        {
            _playing = true;
            _startTime = Time.time;
        }

        public bool isPlaying { get { return _playing && Time.time - _startTime < duration; } }
    }

    public class LineRenderer : Component
    {
        public Vector3[] positions = new Vector3[0];
        public float startWidth, endWidth;
        public void SetVertexCount(int count) { positions = new Vector3[count]; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class Sprite : Object { }

    public class AsyncOperation
    {
        internal string sceneName;
        internal SceneManagement.LoadSceneMode mode;
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>A load takes effect at the end of the frame; the host builds the scene on sceneLoaded.</summary>
    public static class SceneManager
    {
        public static event System.Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { LoadSceneAsync(sceneName, mode); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation { sceneName = sceneName, mode = mode };
            Host.loads.Add(op);
            return op;
        }

        internal static void Loaded(AsyncOperation op) { sceneLoaded?.Invoke(new Scene { name = op.sceneName }, op.mode); }
    }
}
