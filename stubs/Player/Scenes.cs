// The host's stand-in for the Unity project's scenes, prefabs and art: it builds each scene's
// objects with the names, tags, components and field values that the scripts look for. The art
// and sounds are blank placeholders that carry only their names.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Player {
    public static class Scenes {
        static readonly Dictionary<string, Sprite> art = new Dictionary<string, Sprite>();
        static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

        public static Sprite Art(string name) {
            if (!art.ContainsKey(name)) art[name] = new Sprite(name);
            return art[name];
        }

        static AudioClip Clip(string name) {
            if (!clips.ContainsKey(name)) clips[name] = new AudioClip(name);
            return clips[name];
        }

        // The prefabs and the font that Resources serves.
        public static void RegisterAssets() {
            GameObject chara = new GameObject("Chara");
            chara.AddComponent<SpriteRenderer>();
            chara.AddComponent<CircleCollider2D>();
            chara.AddComponent<Game_CharaCtrl>();
            Resources.Register("Prefabs/Chara", chara);
            GameObject chip = new GameObject("CharChip");
            chip.AddComponent<SpriteRenderer>();
            chip.AddComponent<CharChip>();
            Resources.Register("Prefabs/CharChip", chip);
            for (int i = 0; i < 128; i++) Resources.Register("Images/font_" + i, Art("font_" + i));
        }

        public static void Build(string scene) {
            Obj("Main Camera", 0, 0).AddComponent<Camera>();
            GameObject fade = Obj("Fade", 0, 0);
            fade.AddComponent<Image>().color = new Color(0, 0, 0, 1);
            fade.AddComponent<FadeChange>();
            if (GameObject.Find("SoundManager") == null) SoundManager();
            // A scene name missing from this switch still loads, with only the camera, the fade
            // and, if none exists yet, the sound manager, whereas Unity refuses to load a scene
            // that is not in the build.
            switch (scene) {
                case "logo":
                    Script<RogoTimer>();
                    Script<QuickRanking>();
                    break;
                case "title":
                    Script<Title_ButtonCtrl>();
                    Label("Copyright", 0, -2.2f);
                    GameObject link = Obj("PrivacyLink", 0, -1.8f);
                    link.AddComponent<Title_PrivacyLink>();
                    link.AddComponent<CircleCollider2D>().radius = 0.15f;
                    Button("Button_GameI", 0, 0.4f);
                    Button("Button_GameII", 0, 0);
                    Button("Button_Ranking", 0, -0.4f);
                    Button("Button_Manual", 0, -0.8f);
                    Button("Button_STest", 0, -1.2f);
                    break;
                case "psel":
                    Script<PSel_ButtonCtrl>();
                    Chars("CharParent_MatchMNC", -0.48f, 1.8f);
                    Button("Button_GameI", 0, 0.4f);
                    Button("Button_GameII", 0, 0);
                    Button("Button_OK", 0, -1.6f);
                    break;
                case "roomc":
                case "roomj":
                    Script<Room_ButtonCtrl>().gameObject.AddComponent<PhotonView>();
                    Script<Room_NameSend>();
                    Chars("CharParent_MatchMNC", -0.48f, 1.8f);
                    Obj("NameSpace", 0, 0.8f).AddComponent<InputField>();
                    Label("MCount", 0, 0.4f);
                    Label("PNum", 0, 0);
                    if (scene == "roomc") Button("Button_Start", 0, -0.8f);
                    Button("Button_OK", 0, -1.6f);
                    break;
                case "game":
                    Game();
                    break;
                case "submit":
                    Script<Submit_ButtonCtrl>();
                    Script<Submit_NameSend>();
                    Script<QuickRanking>();
                    Chars("CharParent_SScoreNC", -0.48f, 1.8f);
                    Label("YourScore", 0, 0.8f);
                    Obj("NameSpace", 0, 0.4f).AddComponent<InputField>();
                    Button("Button_OK", 0, -1.6f);
                    break;
                case "ranking":
                case "manual":
                    Script<Ranking_ButtonCtrl>();
                    Script<QuickRanking>();
                    Label("Game_Ranking", 0, 0);
                    Chars("CharParent_SimpleMNC", -0.52f, 2.0f);
                    break;
                case "stest":
                    Script<STest_ButtonCtrl>();
                    Chars("CharParent_STestNC", -0.4f, 2.0f);
                    Chars("CharParent_BGMNC", -1.2f, 1.0f);
                    Chars("CharParent_SENC", -1.2f, 0);
                    Chars("CharParent_BGMTrack", 0, 1.0f);
                    Chars("CharParent_SETrack", 0, 0);
                    Button("Button_BPrev", -0.4f, 0.6f);
                    Button("Button_BNext", 0.4f, 0.6f);
                    Button("Button_BPlay", 1.2f, 0.6f);
                    Button("Button_SPrev", -0.4f, -0.4f);
                    Button("Button_SNext", 0.4f, -0.4f);
                    Button("Button_SPlay", 1.2f, -0.4f);
                    Button("Button_OK", 0, -1.6f);
                    break;
            }
        }

        static void Game() {
            GameObject backg = Obj("backg", 0, 0);
            backg.AddComponent<SpriteRenderer>().sprite = Art("backg");
            Game_FinishJudge judge = backg.AddComponent<Game_FinishJudge>();
            judge.guageChr = Sprites("guage_", 6);
            backg.AddComponent<PhotonView>();
            GameObject charas = Obj("CharaParent", 0, 0);
            charas.AddComponent<Game_CharaBorn>().Chr = Sprites("chr_", 46);
            charas.AddComponent<PhotonView>();
            for (int i = 0; i < 4; i++) {
                GameObject my = Obj("My_" + i, 0, 0);
                my.tag = "My_" + i;
                my.AddComponent<Game_MyCtrl>();
                my.AddComponent<PhotonView>();
            }
            Obj("Damage", 0, 0).AddComponent<SpriteRenderer>().sprite = Art("damage");
            Obj("Life_0", -0.7f, 2.0f).AddComponent<SpriteRenderer>();
            Obj("Life_1", 0.7f, 2.0f).AddComponent<SpriteRenderer>();
            Button("button_back", 0, -1.6f, "Button_OK");
            Button("button_retry", -0.6f, -1.6f, "Button_Retry");
            Button("button_end", 0.6f, -1.6f, "Button_End");
            Text staff = Label("StaffRoll", 0, -0.6f);
            staff.text = "STAFF ROLL";
            staff.enabled = false;
            Chars("CharParent_CountD", 0, 0);
            Chars("CharParent_ScoreNC", -1.5f, 2.3f);
            Chars("CharParent_Score", -0.98f, 2.3f);
            for (int i = 0; i < 4; i++) {
                Chars("CharParent_Score" + i + "NC", -1.5f + (i % 2) * 1.6f, 2.3f - (i / 2) * 0.12f);
                Chars("CharParent_Score" + i, -1.26f + (i % 2) * 1.6f, 2.3f - (i / 2) * 0.12f);
            }
        }

        static void SoundManager() {
            GameObject go = Obj("SoundManager", 0, 0);
            SoundManager sm = go.AddComponent<SoundManager>();
            GameObject bgm = Obj("BGM", 0, 0), se = Obj("SE", 0, 0);
            bgm.transform.parent = go.transform;
            se.transform.parent = go.transform;
            sm.bgmSource = bgm.AddComponent<AudioSource>();
            sm.seSource = se.AddComponent<AudioSource>();
            for (int i = 0; i < sm.bgmtrack.Length; i++) sm.bgmtrack[i] = Clip("bgm" + i);
            for (int i = 0; i < sm.setrack.Length; i++) sm.setrack[i] = Clip("se" + i);
        }

        static Sprite[] Sprites(string prefix, int count) {
            Sprite[] sprites = new Sprite[count];
            for (int i = 0; i < count; i++) sprites[i] = Art(prefix + i);
            return sprites;
        }

        static GameObject Obj(string name, float x, float y) {
            GameObject go = new GameObject(name);
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        static T Script<T>() where T : MonoBehaviour, new() {
            return Obj(typeof(T).Name, 0, 0).AddComponent<T>();
        }

        static Text Label(string name, float x, float y) {
            return Obj(name, x, y).AddComponent<Text>();
        }

        static void Chars(string name, float x, float y) {
            Obj(name, x, y).AddComponent<CharParent>();
        }

        static void Button(string name, float x, float y, string tag = null) {
            GameObject go = Obj(name, x, y);
            go.tag = tag ?? name;
            go.AddComponent<SpriteRenderer>().sprite = Art(name);
            go.AddComponent<CircleCollider2D>().radius = 0.15f;
        }
    }
}
