// Stand-in for the Unity engine (not the engine itself): sound, video, materials, animation, UI
// and scene loading. Nothing is drawn or heard; the console says what a screen and speakers would.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A named placeholder for art.
    /// </summary>
    public class Material : Object
    {
        public Material(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Component
    {
        Material material;

        public Material sharedMaterial
        {
            get { return material; }
            set
            {
                material = value;
                Engine.Show(name + " now shows " + value.name);
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public bool flipX;
    }

    public class Animator : Behaviour
    {
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Show(name + ": animation started");
        }
    }

    /// <summary>
    /// A named placeholder for a sound, with its length in seconds.
    /// </summary>
    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        float level = 1f;
        double endsAt;

        public float volume
        {
            get { return level; }
            set
            {
                if (isPlaying && value != level)
                {
                    Engine.Show(clip.name + " at volume " + value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
                }
                level = value;
            }
        }

        public bool isPlaying => enabled && Engine.now < endsAt;

        public void Play()
        {
            endsAt = Engine.now + clip.length;
            Engine.Show("plays " + clip.name + " at volume " + level.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
        }

        public void Stop()
        {
            endsAt = 0;
        }

        void Start()
        {
            if (playOnAwake && clip != null)
            {
                Play();
            }
        }
    }
}

namespace UnityEngine.Video
{
    /// <summary>
    /// Plays a placeholder clip of frameCount frames from its first frame on.
    /// </summary>
    public class VideoPlayer : Behaviour
    {
        public float frameRate = 25f;
        public long frameCount = 100;
        public long frame { get; private set; }
        float playedFor;

        public bool isPlaying => enabled && playedFor > 0 && frame < frameCount;

        void Update()
        {
            if (frame >= frameCount)
            {
                return;
            }
            if (playedFor == 0)
            {
                Engine.Show(name + ": video plays");
            }
            playedFor += Time.deltaTime;
            frame = Mathf.FloorToInt(playedFor * frameRate);
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace TMPro
{
    /// <summary>
    /// Shows its text once a frame, as a screen would, when it has changed.
    /// </summary>
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text = "";
        string shown = "";

        void LateUpdate()
        {
            if (text != shown)
            {
                shown = text;
                UnityEngine.Engine.Show(name + ": " + text);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// What builds each scene, by build index.
        /// </summary>
        public static readonly Dictionary<int, System.Action> scenes = new Dictionary<int, System.Action>();
        static int? next;

        public static void LoadScene(int sceneBuildIndex)
        {
            next = sceneBuildIndex;
        }

        internal static void Finish()
        {
            if (next is int index)
            {
                next = null;
                Engine.Clear();
                Engine.Show("scene " + index + " loaded");
                scenes[index]();
            }
        }
    }
}
