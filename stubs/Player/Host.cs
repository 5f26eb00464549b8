// The host: plays the part of the Unity player. It starts at the logo scene and reads one command
// a line: frames, taps and holds of the mouse, typing and sending names, showing the screen, and
// what other players' clients do through the room server.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Player {
    public static class Host {
        public static void Start() {
            Engine.Clear();
            Engine.SceneBuilder = Scenes.Build;
            Scenes.RegisterAssets();
            Engine.LoadScene("logo");
        }

        public static void Run(TextReader input) {
            string line;
            while ((line = input.ReadLine()) != null && Command(line)) { }
        }

        // Carries out one command; false on quit.
        public static bool Command(string line) {
            line = line.Trim();
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return true;
            switch (w[0]) {
                case "quit":
                    return false;
                case "frames":
                    Frames(Int(w[1]), false, 0, 0);
                    break;
                case "tap":
                    if (w.Length == 3) {
                        Frames(1, true, Float(w[1]), Float(w[2]));
                    } else {
                        GameObject go = GameObject.Find(line.Substring(4));
                        if (go == null) {
                            Engine.Print("no object " + line.Substring(4));
                            break;
                        }
                        Vector3 p = OnScreen(go);
                        Frames(1, true, p.x, p.y);
                    }
                    break;
                case "hold":
                    Frames(Int(w[3]), true, Float(w[1]), Float(w[2]));
                    break;
                case "type":
                    GameObject field = GameObject.Find(w[1]);
                    if (field == null || field.GetComponent<InputField>() == null) {
                        Engine.Print("no input field " + w[1]);
                        break;
                    }
                    field.GetComponent<InputField>().text = w.Length > 2 ? line.Substring(line.IndexOf(w[1], 4) + w[1].Length + 1) : "";
                    break;
                case "send":
                    Engine.Frame(false, false, new Vector3(0, 0, 0), Send);
                    break;
                case "show":
                    Show();
                    break;
                case "remote":
                    Engine.Print(Remote(w));
                    break;
                default:
                    Engine.Print("unknown command " + w[0]);
                    break;
            }
            return true;
        }

        // The mouse is pressed on the first of the frames and held through them, then released.
        static void Frames(int count, bool held, float x, float y) {
            for (int i = 0; i < count; i++) Engine.Frame(held && i == 0, held, new Vector3(x, y, 0));
        }

        // The send button's click, handled in a frame as the UI's events are.
        static void Send() {
            foreach (GameObject go in new List<GameObject>(Engine.Objects)) {
                if (!go.activeInHierarchy) continue;
                Room_NameSend room = go.GetComponent<Room_NameSend>();
                Submit_NameSend submit = go.GetComponent<Submit_NameSend>();
                if (room != null) room.NSend();
                if (submit != null) submit.NSend();
                if (room != null || submit != null) return;
            }
            Engine.Print("no send button");
        }

        static string Remote(string[] w) {
            switch (w.Length > 2 ? w[1] : "") {
                case "create": return PhotonServer.RemoteCreate(w[2]);
                case "join": return PhotonServer.RemoteJoin(w[2]);
                case "leave": return PhotonServer.RemoteLeave(Int(w[2]));
                case "rpc": return w.Length > 3 ? PhotonServer.RemoteRpc(w[2], w[3], w[4..]) : "remote rpc needs OBJECT METHOD";
            }
            return "remote create ROOM | join ROOM | leave ID | rpc OBJECT METHOD ARGS";
        }

        // One line for each active object that shows something, with its screen position.
        static void Show() {
            foreach (GameObject go in Engine.Objects) {
                if (!go.activeInHierarchy) continue;
                Transform parent = go.transform.parent;
                if (parent != null && parent.gameObject.GetComponent<CharParent>() != null) continue;
                string shown = null;
                Text text = go.GetComponent<Text>();
                InputField field = go.GetComponent<InputField>();
                SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
                if (text != null && text.enabled) {
                    shown = "\"" + text.text.Replace("\n", "\\n") + "\"";
                } else if (field != null) {
                    shown = "[" + field.text + "]";
                } else if (go.GetComponent<CharParent>() != null && go.transform.childCount > 0) {
                    List<string> chips = new List<string>();
                    foreach (Transform chip in go.transform) {
                        Sprite s = chip.gameObject.GetComponent<SpriteRenderer>().sprite;
                        chips.Add(s == null ? "-" : s.name);
                    }
                    shown = string.Join(" ", chips);
                } else if (sr != null && sr.enabled) {
                    shown = (sr.sprite == null ? "-" : sr.sprite.name) + " x" + Number(go.transform.lossyScale.x);
                }
                if (shown == null) continue;
                Vector3 p = OnScreen(go);
                Engine.Print(go.name + " (" + Number(p.x) + "," + Number(p.y) + ") " + shown);
            }
        }

        // The pixel where an object is: the camera's mapping turned round.
        static Vector3 OnScreen(GameObject go) {
            Vector3 p = go.transform.position;
            // The mapping is fixed at 100 pixels a unit around the screen's centre, whatever the
            // camera's position or size, whereas Unity's Camera.WorldToScreenPoint follows the
            // camera.
            return new Vector3(p.x * 100 + Engine.Width / 2, p.y * 100 + Engine.Height / 2, 0);
        }

        static int Int(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }

        static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        static string Number(float f) { return Math.Round(f, 3).ToString(CultureInfo.InvariantCulture); }
    }
}
