// Stand-in for Photon PUN classic's network client and for the Photon room server, which can't be
// had here: one server in this process holds the rooms; other players' clients are driven by the
// host's `remote` commands. Only the members that the scripts call, plus the server's.
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public class TypedLobby { }

public class RoomOptions {
    public int maxPlayers;
}

public class PhotonPlayer {
    public readonly int ID;

    public PhotonPlayer(int id) { ID = id; }

    public override string ToString() { return "#" + ID.ToString("D2"); }
}

public class Room {
    public readonly string name;
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    // The last state that each view's owner sent, as the room's other clients receive it.
    internal readonly Dictionary<string, object[]> states = new Dictionary<string, object[]>();
    internal int lastId;

    internal Room(string name, int maxPlayers) { this.name = name; MaxPlayers = maxPlayers; }

    public int PlayerCount { get { return players.Count; } }
    public int MaxPlayers { get; private set; }
}

public static class PhotonNetwork {
    static bool connected;
    static int sendClock;

    public static int sendRate = 20;
    public static Room room { get; private set; }
    public static PhotonPlayer player { get; private set; }
    public static bool inRoom { get { return room != null; } }

    static PhotonNetwork() {
        player = new PhotonPlayer(-1);
        Engine.AfterPhysics += SendViews;
        Engine.SceneLoaded += WakeOtherClients;
    }

    /// <summary>
    /// The version is ignored and the connection is made at once with no callback, whereas PUN
    /// connects in the background and then calls OnConnectedToMaster or OnJoinedLobby.
    /// </summary>
    public static bool ConnectUsingSettings(string gameVersion) {
        connected = true;
        return true;
    }

    public static bool CreateRoom(string roomName, RoomOptions options, TypedLobby lobby) {
        Room created = connected && !inRoom ? PhotonServer.Create(roomName, options.maxPlayers) : null;
        if (created == null) {
            // The failure's array holds just a message, whereas PUN passes the error code first
            // and the message second, so a script reading the code at index 0 gets the message
            // here.
            Engine.Broadcast("OnPhotonCreateRoomFailed", (object)new object[] { "room not created: " + roomName });
            return false;
        }
        Enter(created);
        // OnCreatedRoom and OnJoinedRoom are sent before CreateRoom returns, whereas in PUN they
        // arrive later from the server.
        Engine.Broadcast("OnCreatedRoom");
        Engine.Broadcast("OnJoinedRoom");
        return true;
    }

    public static bool JoinRoom(string roomName) {
        Room found = connected && !inRoom ? PhotonServer.Find(roomName) : null;
        if (found == null || found.PlayerCount >= found.MaxPlayers) {
            Engine.Broadcast("OnPhotonJoinRoomFailed", (object)new object[] { "room not joined: " + roomName });
            return false;
        }
        Enter(found);
        Engine.Broadcast("OnJoinedRoom");
        return true;
    }

    public static bool LeaveRoom() {
        if (!inRoom) return false;
        PhotonServer.Leave(room, player);
        // Nothing is broadcast on leaving, though PUN calls OnLeftRoom once the room has been
        // left.
        room = null;
        player = new PhotonPlayer(-1);
        return true;
    }

    static void Enter(Room r) {
        room = r;
        player = PhotonServer.Join(r);
    }

    // The room's other clients load the same scene: their copies of its network scripts wake as
    // their players, and so ask for the views that are theirs.
    static void WakeOtherClients() {
        if (!inRoom) return;
        PhotonPlayer self = player;
        foreach (PhotonPlayer other in room.players.ToArray()) {
            if (other == self) continue;
            player = other;
            foreach (GameObject go in new List<GameObject>(Engine.Objects)) {
                if (go.GetComponent<PhotonView>() == null) continue;
                foreach (MonoBehaviour mb in Engine.Behaviours(go)) {
                    if (mb is Photon.MonoBehaviour) Engine.Send(mb, "Awake");
                }
            }
        }
        player = self;
    }

    // sendRate times a second (60 frames), each view of this client's hands its state to the room.
    static void SendViews() {
        if (!inRoom) return;
        // Views are serialized at sendRate, whereas PUN uses sendRateOnSerialize, which starts at
        // 10 a second rather than 20.
        sendClock += sendRate;
        if (sendClock < 60) return;
        sendClock -= 60;
        foreach (GameObject go in new List<GameObject>(Engine.Objects)) {
            PhotonView view = go.GetComponent<PhotonView>();
            if (view == null || !go.activeInHierarchy || !view.isMine) continue;
            PhotonStream stream = new PhotonStream(true, null);
            foreach (MonoBehaviour mb in Engine.Behaviours(go)) {
                Engine.Send(mb, "OnPhotonSerializeView", stream, new PhotonMessageInfo());
            }
            room.states[go.name] = stream.ToArray();
        }
    }
}

// The room server, and what other players' clients do through it.
public static class PhotonServer {
    static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();

    internal static Room Create(string name, int maxPlayers) {
        if (rooms.ContainsKey(name)) return null;
        Room r = new Room(name, maxPlayers);
        rooms[name] = r;
        return r;
    }

    internal static Room Find(string name) {
        Room r;
        return rooms.TryGetValue(name, out r) ? r : null;
    }

    internal static PhotonPlayer Join(Room r) {
        PhotonPlayer p = new PhotonPlayer(++r.lastId);
        r.players.Add(p);
        return p;
    }

    internal static void Leave(Room r, PhotonPlayer p) {
        r.players.Remove(p);
        if (r.players.Count == 0) rooms.Remove(r.name);
    }

    public static string RemoteCreate(string name) {
        Room r = Create(name, 4);
        if (r == null) return "remote create failed: " + name;
        return "remote player " + Join(r).ID + " in " + name;
    }

    public static string RemoteJoin(string name) {
        Room r = Find(name);
        if (r == null || r.PlayerCount >= r.MaxPlayers) return "remote join failed: " + name;
        PhotonPlayer p = Join(r);
        if (PhotonNetwork.room == r) Engine.Broadcast("OnPhotonPlayerConnected", p);
        return "remote player " + p.ID + " in " + name;
    }

    public static string RemoteLeave(int id) {
        List<Room> order = new List<Room>();
        if (PhotonNetwork.inRoom) order.Add(PhotonNetwork.room);
        order.AddRange(rooms.Values);
        foreach (Room r in order) {
            PhotonPlayer p = r.players.Find(x => x.ID == id && x != PhotonNetwork.player);
            if (p == null) continue;
            Leave(r, p);
            if (PhotonNetwork.room == r) Engine.Broadcast("OnPhotonPlayerDisconnected", p);
            return "remote player " + id + " left " + r.name;
        }
        return "remote leave failed: " + id;
    }

    // Another client's RPC arriving here on the named object.
    public static string RemoteRpc(string objectName, string method, string[] args) {
        GameObject go = GameObject.Find(objectName);
        MonoBehaviour target = null;
        MethodInfo m = go == null ? null : PhotonView.FindRpc(go, method, out target);
        if (m == null) return "remote rpc failed: " + objectName + " " + method;
        ParameterInfo[] ps = m.GetParameters();
        if (ps.Length != args.Length) return "remote rpc failed: " + method + " takes " + ps.Length + " arguments";
        object[] values = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++) {
            values[i] = System.Convert.ChangeType(args[i], ps[i].ParameterType, CultureInfo.InvariantCulture);
        }
        Engine.Invoke(target, m, values);
        return "remote rpc " + objectName + " " + method;
    }
}
