// Stand-in for Unity's rendering, animation and sound components; they hold state only: nothing is
// drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id))
            {
                id = ids.Count + 1;
                ids.Add(name, id);
            }
            return id;
        }

        /// <summary>
        /// One shader object per name.
        /// </summary>
        public static Shader Find(string name)
        {
            // Any name gives a shader here, made on first request, whereas Unity's Shader.Find
            // returns null for a shader it cannot find.
            if (!shaders.TryGetValue(name, out var shader))
            {
                shader = new Shader { name = name };
                shaders.Add(name, shader);
            }
            return shader;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        readonly Dictionary<int, Color> colors = new Dictionary<int, Color>();

        public Shader shader { get; set; }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader?.name;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            floats = new Dictionary<int, float>(source.floats);
            colors = new Dictionary<int, Color>(source.colors);
        }

        public float GetFloat(int nameID)
        {
            return floats.TryGetValue(nameID, out float v) ? v : 0f;
        }

        public void SetFloat(int nameID, float value)
        {
            floats[nameID] = value;
        }

        public Color GetColor(int nameID)
        {
            return colors.TryGetValue(nameID, out var c) ? c : Color.white;
        }

        public void SetColor(int nameID, Color value)
        {
            colors[nameID] = value;
        }
    }

    public class Renderer : Component
    {
        [SerializeField]
        Material sharedMaterialValue;
        Material instance;

        public Material sharedMaterial
        {
            get { return sharedMaterialValue; }
            set { sharedMaterialValue = value; instance = null; }
        }

        /// <summary>
        /// A copy of the shared material made on first use, so changes stay on this renderer.
        /// </summary>
        public Material material
        {
            get
            {
                if (instance == null && sharedMaterialValue != null)
                {
                    // The copy keeps the source's name here, whereas Unity appends " (Instance)"
                    // to it.
                    instance = new Material(sharedMaterialValue);
                }
                return instance;
            }
            set { instance = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
    }

    /// <summary>
    /// Clip states by name; CrossFade makes a clip current, CrossFadeQueued remembers the next.
    /// </summary>
    public class Animation : Behaviour
    {
        [SerializeField]
        List<string> clips = new List<string>();
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        string playing;

        public AnimationState this[string name]
        {
            get
            {
                if (!clips.Contains(name))
                {
                    return null;
                }
                if (!states.TryGetValue(name, out var state))
                {
                    state = new AnimationState { name = name };
                    states.Add(name, state);
                }
                return state;
            }
        }

        internal void AddClip(string name)
        {
            clips.Add(name);
        }

        public bool IsPlaying(string name)
        {
            return isActiveAndEnabled && playing == name;
        }

        public void CrossFade(string animation, float fadeLength)
        {
            // fadeLength is ignored, and the name is not checked against the clips, whereas Unity
            // reports a clip it cannot find and plays nothing.
            playing = animation;
        }

        /// <summary>
        /// Blank clips have no length, so the ones playing have already ended and the queued one
        /// starts at once.
        /// </summary>
        public void CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
        {
            playing = animation;
        }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField]
        AudioClip clipValue;
        [SerializeField]
        float volumeValue = 1f;
        bool playing;

        public AudioClip clip
        {
            get { return clipValue; }
            set { clipValue = value; }
        }

        public float volume
        {
            get { return volumeValue; }
            set { volumeValue = Mathf.Clamp01(value); }
        }

        /// <summary>
        /// A disabled source or one on an inactive object does not play; a one-shot counts as playing.
        /// </summary>
        public bool isPlaying
        {
            get { return playing && isActiveAndEnabled; }
        }

        public void Play()
        {
            // Nothing but Stop ends playback here, so isPlaying stays true past the clip's length,
            // unlike Unity, where it turns false when the clip finishes.
            playing = isActiveAndEnabled && clipValue != null;
        }

        public void Stop()
        {
            playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            playing |= isActiveAndEnabled && clip != null;
        }
    }
}
