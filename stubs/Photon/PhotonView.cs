// Stand-in for Photon PUN classic's views, RPCs and serialization streams, over the in-process
// room server in PhotonNetwork.cs.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public enum PhotonTargets { All }

public struct PhotonMessageInfo { }

public class PhotonStream {
    readonly List<object> data = new List<object>();
    int next;

    public PhotonStream(bool write, object[] incomingData) {
        isWriting = write;
        if (incomingData != null) data.AddRange(incomingData);
    }

    public bool isWriting { get; private set; }

    public void SendNext(object obj) { data.Add(obj); }

    public object ReceiveNext() { return data[next++]; }

    public object[] ToArray() { return data.ToArray(); }
}

public class PhotonView : Component {
    // 0: a scene view, owned by the room's first player.
    int ownerId;

    public bool isMine {
        get {
            if (!PhotonNetwork.inRoom) return true;
            int owner = ownerId != 0 ? ownerId : PhotonNetwork.room.players[0].ID;
            return owner == PhotonNetwork.player.ID;
        }
    }

    // The owner's copy of the scripts, here this client's behaviours, decides.
    public void RequestOwnership() {
        Engine.Broadcast("OnOwnershipRequest", (object)new object[] { this, PhotonNetwork.player });
    }

    public void TransferOwnership(int newOwnerId) { ownerId = newOwnerId; }

    // Runs the [PunRPC] method on this view's object here at once; the room sees the same call.
    public void RPC(string methodName, PhotonTargets target, params object[] parameters) {
        MonoBehaviour mb;
        MethodInfo m = FindRpc(gameObject, methodName, out mb);
        if (m == null) {
            Debug.Log("RPC method " + methodName + " not found on " + name);
            return;
        }
        Engine.Invoke(mb, m, parameters);
    }

    internal static MethodInfo FindRpc(GameObject go, string methodName, out MonoBehaviour target) {
        foreach (MonoBehaviour mb in Engine.Behaviours(go)) {
            MethodInfo m = mb.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && m.GetCustomAttribute<PunRPC>() != null) {
                target = mb;
                return m;
            }
        }
        target = null;
        return null;
    }

    public override string ToString() { return "View (" + name + ")"; }
}

namespace Photon {
    public class MonoBehaviour : UnityEngine.MonoBehaviour {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }
}
