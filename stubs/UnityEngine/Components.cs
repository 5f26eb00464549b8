// Stand-in for the Unity engine's built-in components and assets that the scripts use: sprites,
// sound, colliders, the camera and the UI parts. Sound is printed as a line instead of played.
using System.Globalization;

namespace UnityEngine {
    public class Sprite : Object {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object {
        public AudioClip(string name) { this.name = name; }
    }

    public class TextAsset : Object {
        public readonly string text;
        public TextAsset(string name, string text) { this.name = name; this.text = text; }
    }

    public class SpriteRenderer : Behaviour {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public Vector2 size;
        public bool flipX;
        public int sortingOrder;
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play() {
            playing = true;
            Engine.Print(name + " play " + ClipName(clip) + " " + Number(volume) + (loop ? " loop" : ""));
        }

        public void Stop() {
            playing = false;
            Engine.Print(name + " stop");
        }

        public void PlayOneShot(AudioClip shot, float volumeScale) {
            Engine.Print(name + " shot " + ClipName(shot) + " " + Number(volumeScale));
        }

        static string ClipName(AudioClip c) { return c == null ? "none" : c.name; }

        static string Number(float f) { return f.ToString(CultureInfo.InvariantCulture); }
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D {
        public float radius = 0.5f;

        internal float worldRadius { get { return radius * Mathf.Abs(transform.lossyScale.x); } }
    }

    public class Camera : Behaviour {
        public static Camera main {
            get {
                foreach (GameObject go in Engine.Objects) {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && go.activeInHierarchy) return c;
                }
                return null;
            }
        }

        // 320 x 480 pixels with the origin at the bottom left, 100 pixels a world unit, centred on world (0,0).
        public Vector3 ScreenToWorldPoint(Vector3 p) {
            return new Vector3((p.x - Engine.Width / 2) / 100f, (p.y - Engine.Height / 2) / 100f, 0);
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text = "";
    }

    public class InputField : Behaviour {
        public string text = "";
    }

    public class Image : Behaviour {
        public Color color = new Color(1, 1, 1, 1);
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name;
    }

    public static class SceneManager {
        public static Scene GetActiveScene() { return new Scene { name = Engine.SceneName }; }
    }
}
