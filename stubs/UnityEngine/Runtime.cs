// Stand-in for the Unity engine (UnityEngine): screen, time, input, assets loaded from Resources/,
// camera, canvas and a silent audio that prints what would be heard.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.U2D;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 300;
        public static int height { get; set; } = 450;
        public static float dpi { get; set; } = 160;
    }

    public static class Application
    {
        static string persistent_data_path_;

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// A folder for the game under the user's local application data, made when first asked for.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (null == persistent_data_path_)
                    persistent_data_path_ = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PushGame");

                Directory.CreateDirectory(persistent_data_path_);
                return persistent_data_path_;
            }
            set { persistent_data_path_ = value; }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public enum KeyCode
    {
        None = 0
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public int fingerId { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// Holds the pointer state a caller sets, for the game to read.
    /// </summary>
    public static class Input
    {
        public static bool[] buttons_down = new bool[3];
        public static bool[] buttons_held = new bool[3];
        public static bool[] buttons_up = new bool[3];

        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static bool GetMouseButtonDown(int button) { return buttons_down[button]; }
        public static bool GetMouseButton(int button) { return buttons_held[button]; }
        public static bool GetMouseButtonUp(int button) { return buttons_up[button]; }
    }

    /// <summary>
    /// Reads Resources/ beside the running program: .prefab, .spriteatlas, .json/.txt and .wav files.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(file);
            string name = Path.GetFileName(file);
            if (!Directory.Exists(folder))
                return null;

            foreach (string found in Directory.GetFiles(folder, name + ".*"))
            {
                switch (Path.GetExtension(found))
                {
                    case ".prefab": return loadPrefab(found, name);
                    case ".spriteatlas": return loadAtlas(found, name);
                    case ".json":
                    case ".txt": return new TextAsset(File.ReadAllText(found)) { name = name };
                    case ".wav": return new AudioClip { name = name };
                }
            }
            return null;
        }

        /// <summary>
        /// One object a line: its path below the root ("." is the root), then its UI components.
        /// </summary>
        static GameObject loadPrefab(string file, string name)
        {
            Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (0 == parts.Length || parts[0].StartsWith("#"))
                    continue;

                string path = parts[0];
                int slash = path.LastIndexOf('/');
                GameObject obj = new GameObject("." == path ? name : path.Substring(slash + 1), typeof(RectTransform));
                for (int i = 1; i < parts.Length; i++)
                {
                    obj.AddComponent(typeof(UnityEngine.UI.Button).Assembly.GetType("UnityEngine.UI." + parts[i], true));
                }
                if ("." != path)
                    obj.transform.SetParent(objects[slash < 0 ? "." : path.Substring(0, slash)].transform);
                objects[path] = obj;
            }

            // A loaded prefab is an asset: only its copies are in the scene.
            objects["."].leaveScene();
            return objects["."];
        }

        static SpriteAtlas loadAtlas(string file, string name)
        {
            SpriteAtlas atlas = new SpriteAtlas { name = name };
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.Trim().Length > 0)
                    atlas.sprites_.Add(new Sprite { name = line.Trim() });
            }
            return atlas;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first camera in the scene, or null when it has none.
        /// </summary>
        public static Camera main
        {
            get
            {
                Camera[] cameras = FindObjectsOfType<Camera>();
                return cameras.Length > 0 ? cameras[0] : null;
            }
        }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public bool pixelPerfect { get; set; }
        public float planeDistance { get; set; } = 100;
    }

    public class AudioClip : Object
    {
    }

    public class AudioListener : Behaviour
    {
    }

    /// <summary>
    /// Makes no sound: a source that is not muted prints one line naming each clip it plays.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public bool mute { get; set; }

        public void Play()
        {
            play(clip, loop ? "music (loop)" : "music");
        }

        public void PlayOneShot(AudioClip clip)
        {
            play(clip, "sound");
        }

        void play(AudioClip clip, string kind)
        {
            if (!mute && null != clip)
                Debug.Log(string.Format("[{0}] {1}", kind, clip.name));
        }
    }
}
