// Stand-in for the Unity engine's static services and value types that the scripts call: input,
// physics queries, resources, the application, logging, maths, random numbers, colours and vectors.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
    public static class Input {
        internal static bool down, held;
        public static Vector3 mousePosition;

        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
    }

    public static class Physics2D {
        public static Collider2D OverlapPoint(Vector2 point) {
            foreach (GameObject go in Engine.Objects) {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components) {
                    CircleCollider2D cc = c as CircleCollider2D;
                    if (cc == null || !cc.enabled) continue;
                    Vector3 p = go.transform.position;
                    float dx = point.x - p.x, dy = point.y - p.y;
                    if (dx * dx + dy * dy <= cc.worldRadius * cc.worldRadius) return cc;
                }
            }
            return null;
        }
    }

    public static class Resources {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // The host's prefabs and art; an asset is kept out of the scene.
        public static void Register(string path, Object asset) {
            GameObject go = asset as GameObject;
            if (go != null) Engine.Remove(go);
            assets[path] = asset;
        }

        public static Object Load(string path) {
            Object asset;
            if (assets.TryGetValue(path, out asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(file);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, Path.GetFileName(file) + ".*")) {
                return new TextAsset(Path.GetFileNameWithoutExtension(f), File.ReadAllText(f));
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object {
            string folder = path.TrimEnd('/') + "/";
            List<T> found = new List<T>();
            foreach (KeyValuePair<string, Object> a in assets) {
                if (a.Key.StartsWith(folder) && a.Value is T t) found.Add(t);
            }
            return found.ToArray();
        }
    }

    public static class Application {
        public static void LoadLevel(string name) { Engine.RequestScene(name); }

        public static void OpenURL(string url) { Engine.Print("open " + url); }
    }

    public static class Debug {
        public static void Log(object message) { Engine.Print("log " + message); }
    }

    public static class Mathf {
        public const float PI = (float)Math.PI;

        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public static class Random {
        static int lastSeed = Environment.TickCount;
        static System.Random generator = new System.Random(lastSeed);

        // Setting the seed starts the sequence again; reading it gives the seed last set.
        public static int seed {
            get { return lastSeed; }
            set { lastSeed = value; generator = new System.Random(value); }
        }

        public static float value { get { return (float)generator.NextDouble(); } }

        public static int Range(int min, int max) { return min < max ? generator.Next(min, max) : min; }
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1) { }
    }

    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion { }
}
