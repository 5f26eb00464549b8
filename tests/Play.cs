using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the program's host as `dotnet run` does, and reads what the scripts did.
public static class Play {
    static StringWriter output;

    // A fresh start at the logo, run on to the title's first frame.
    public static string Boot(int frames = 241) {
        if (PhotonNetwork.inRoom) PhotonNetwork.LeaveRoom();
        output = new StringWriter();
        Engine.Out = output;
        Host.Start();
        return Run("frames " + frames);
    }

    // Carries out the commands and returns what the program printed; a script error fails the test.
    public static string Run(params string[] commands) {
        int start = output.GetStringBuilder().Length;
        foreach (string c in commands) Host.Command(c);
        string printed = output.ToString().Substring(start);
        Assert.DoesNotContain("error ", printed);
        return printed;
    }

    public static T Get<T>(string name) {
        GameObject go = GameObject.Find(name);
        Assert.NotNull(go);
        return go.GetComponent<T>();
    }

    // The sprite names of a line of characters, as CharParent shows it.
    public static string Chips(string name) {
        return string.Join(" ", Children(GameObject.Find(name)).Select(c => c.GetComponent<SpriteRenderer>().sprite.name));
    }

    // The font sprites of a text in the ASCII part of the font, which starts at the space.
    public static string Font(string text) {
        return string.Join(" ", text.Select(c => "font_" + (c - ' ')));
    }

    public static List<GameObject> Children(GameObject parent) {
        List<GameObject> found = new List<GameObject>();
        foreach (Transform t in parent.transform) found.Add(t.gameObject);
        return found;
    }

    public static object Field(object target, string name) {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    // The newest chara of a kind under CharaParent.
    public static GameObject Newest(int kind) {
        return Children(GameObject.Find("CharaParent")).Last(c => (int)Field(c.GetComponent<Game_CharaCtrl>(), "chn") == kind);
    }

    // Where to hold so that a beam, falling 4 a frame from depth 200, meets the chara at its depth.
    public static string Aim(GameObject chara) {
        Game_CharaCtrl c = chara.GetComponent<Game_CharaCtrl>();
        float ahead = (200 - (float)Field(c, "chz")) / 4;
        Vector3 p = chara.transform.position;
        return Math.Round(p.x * 100 + 160 + (float)Field(c, "chvx") * ahead) + " " + Math.Round(p.y * 100 + 240 + (float)Field(c, "chvy") * ahead);
    }
}
