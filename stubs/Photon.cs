// Stand-in for Photon PUN (classic API) and its server: the members that src/ and the example call,
// RPCs and OnPhotonSerializeView carried to the components, and the server's rooms.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }
}

public class PhotonView : Photon.MonoBehaviour
{
    public int ownerId;
    public bool isMine => ownerId == PhotonNetwork.player.ID;

    /// <summary>Calls the [PunRPC] method of that name on this client's copy.</summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters) => gameObject.Send(methodName, parameters, typeof(PunRPC));
}

public enum PhotonTargets { All }

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public class PhotonMessageInfo { }

public class PhotonStream
{
    readonly Queue<object> values = new Queue<object>();
    public bool isWriting { get; internal set; }
    public void SendNext(object obj) => values.Enqueue(obj);
    public object ReceiveNext() => values.Dequeue();
}

public class PhotonPlayer
{
    public int ID = 1;
}

public static class PhotonNetwork
{
    public static PhotonPlayer player = new PhotonPlayer();
    /// <summary>The rooms the server holds.</summary>
    public static readonly List<string> rooms = new List<string>();
    public static string room;

    public static bool JoinRoom(string roomName)
    {
        if (!rooms.Contains(roomName)) return false;
        room = roomName;
        return true;
    }

    /// <summary>Carries an object's state: the owner's copy writes it, another client's copy reads it back.</summary>
    public static void SendState(GameObject owner, GameObject copy)
    {
        var stream = new PhotonStream { isWriting = true };
        var args = new object[] { stream, new PhotonMessageInfo() };
        owner.Send("OnPhotonSerializeView", args);
        stream.isWriting = false;
        copy.Send("OnPhotonSerializeView", args);
    }
}
