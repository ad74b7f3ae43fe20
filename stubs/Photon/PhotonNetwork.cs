// Stand-in for Photon PUN (classic), the client side: a connection to the relay (PhotonRelay) at
// the setting PHOTON_SERVER (default 127.0.0.1:5055), and the PUN surface the scripts call —
// PhotonNetwork, rooms, players, photon views and RPCs. What arrives is delivered on the frame
// loop, as PUN's callbacks sent to every object (OnJoinedRoom, OnPhotonPlayerConnected ...).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Method)]
    public class RPC : Attribute { }
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }
}

public enum PhotonTargets { All, Others, MasterClient }

public class PhotonPlayer
{
    public PhotonPlayer(int id, string name) { ID = id; this.name = name; }

    public int ID { get; }
    public string name { get; internal set; }
}

public class RoomInfo
{
    public string name { get; internal set; }
    public bool open { get; internal set; }
    public int maxPlayers { get; internal set; }
    public int playerCount { get; internal set; }
    public Hashtable customProperties { get; } = new Hashtable();

    internal RoomInfo(JsonObject d)
    {
        name = (string)d["name"];
        open = (bool)d["open"];
        maxPlayers = (int)d["max"];
        playerCount = (int)d["count"];
        foreach (KeyValuePair<string, JsonNode> p in d["props"].AsObject()) customProperties[p.Key] = (string)p.Value;
    }
}

public class Room : RoomInfo
{
    internal Room(JsonObject d) : base(d) { }

    /// <summary>A closed room is still listed but takes no one.</summary>
    public new bool open
    {
        get { return base.open; }
        set
        {
            base.open = value;
            PhotonNetwork.client.Send(new JsonObject { ["op"] = "open", ["open"] = value });
        }
    }
}

/// <summary>The view RPCs go through: the same view id on every client of the room.</summary>
public class PhotonView : MonoBehaviour
{
    public int viewID;

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        // PUN runs an RPC sent to All on the sending client at once; here the sender's own call,
        // like everyone else's, only arrives back through the relay on a later frame.
        PhotonNetwork.client?.Rpc(viewID, methodName, target.ToString(), parameters);
    }
}

/// <summary>One connection to the relay, with its operations; what arrives waits in an inbox.</summary>
public sealed class PhotonClient
{
    private readonly TcpClient tcp = new TcpClient();
    private readonly ConcurrentQueue<JsonObject> inbox = new ConcurrentQueue<JsonObject>();
    private readonly Stopwatch clock = Stopwatch.StartNew();
    private StreamWriter writer;
    private long lastPing = -1000;

    /// <summary>The measured round trip to the relay, in milliseconds.</summary>
    public int ping { get; private set; }

    public bool Connect(string name)
    {
        string[] address = (Environment.GetEnvironmentVariable("PHOTON_SERVER") ?? "127.0.0.1:5055").Split(':');
        try { tcp.Connect(address[0], int.Parse(address[1])); }
        catch (SocketException) { return false; }
        writer = new StreamWriter(tcp.GetStream()) { AutoFlush = true };
        new Thread(Read) { IsBackground = true }.Start();
        Send(new JsonObject { ["op"] = "hello", ["name"] = name });
        return true;
    }

    private void Read()
    {
        try
        {
            StreamReader reader = new StreamReader(tcp.GetStream());
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                JsonObject m = JsonNode.Parse(line).AsObject();
                if ((string)m["op"] == "pong") ping = (int)(clock.ElapsedMilliseconds - (long)m["t"]);
                else inbox.Enqueue(m);
            }
        }
        catch (Exception) { }
        inbox.Enqueue(new JsonObject { ["op"] = "closed" });
    }

    public bool TryReceive(out JsonObject message)
    {
        if (clock.ElapsedMilliseconds - lastPing >= 1000)
        {
            lastPing = clock.ElapsedMilliseconds;
            Send(new JsonObject { ["op"] = "ping", ["t"] = lastPing });
        }
        return inbox.TryDequeue(out message);
    }

    public void Send(JsonObject message)
    {
        lock (tcp)
        {
            try { writer.WriteLine(message.ToJsonString()); }
            catch (Exception) { }
        }
    }

    public void Close() { tcp.Close(); }

    public void CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers, IDictionary props, string[] propsToListInLobby)
    {
        JsonObject values = new JsonObject();
        // Every custom room property is sent as its ToString text, so RoomInfo.customProperties
        // gives strings back (an int 8 reads as "8"), whereas PUN keeps each value's type.
        foreach (DictionaryEntry p in props) values[(string)p.Key] = p.Value.ToString();
        Send(new JsonObject
        {
            ["op"] = "create", ["room"] = roomName, ["visible"] = isVisible, ["open"] = isOpen, ["max"] = maxPlayers, ["props"] = values,
            ["lobbyProps"] = new JsonArray(propsToListInLobby.Select(p => (JsonNode)p).ToArray()),
        });
    }

    public void JoinRoom(string roomName) { Send(new JsonObject { ["op"] = "join", ["room"] = roomName }); }

    /// <summary>Arguments go as string, string[], int, float or bool.</summary>
    public void Rpc(int viewId, string method, string target, object[] args)
    {
        // Only string, string[], int, float and bool are encoded; any other argument, such as a
        // Vector3, fails the string cast and throws InvalidCastException, while PUN serializes
        // many more types.
        JsonArray encoded = new JsonArray(args.Select(a => (JsonNode)(a is string[] list
            ? new JsonObject { ["a"] = new JsonArray(list.Select(e => (JsonNode)e).ToArray()) }
            : a is int i ? new JsonObject { ["i"] = i } : a is float f ? new JsonObject { ["f"] = f } : a is bool b ? new JsonObject { ["b"] = b }
            : new JsonObject { ["s"] = (string)a })).ToArray());
        Send(new JsonObject { ["op"] = "rpc", ["view"] = viewId, ["method"] = method, ["target"] = target, ["args"] = encoded });
    }

    public static object[] RpcArgs(JsonObject rpc)
    {
        return rpc["args"].AsArray().Select(a =>
        {
            KeyValuePair<string, JsonNode> v = a.AsObject().First();
            switch (v.Key)
            {
                case "a": return v.Value.AsArray().Select(e => (string)e).ToArray();
                case "i": return (int)v.Value;
                case "f": return (float)v.Value;
                case "b": return (bool)v.Value;
                default: return (object)(string)v.Value;
            }
        }).ToArray();
    }
}

public static class PhotonNetwork
{
    internal static PhotonClient client;
    private static RoomInfo[] roomList = new RoomInfo[0];
    private static string localName = "";

    static PhotonNetwork() { Engine.BeforeUpdate += Deliver; }

    public static bool connected { get { return player != null; } }
    public static PhotonPlayer player { get; private set; }
    public static Room room { get; private set; }
    public static List<PhotonPlayer> playerList { get; } = new List<PhotonPlayer>();

    public static string playerName
    {
        get { return localName; }
        set
        {
            localName = value;
            if (player != null) player.name = value;
            client?.Send(new JsonObject { ["op"] = "name", ["name"] = value });
        }
    }

    /// <summary>Connects to the relay; connected, in the lobby, once it answers.</summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        Disconnect();
        client = new PhotonClient();
        if (client.Connect(localName)) return true;
        client = null;
        Debug.LogError("Connect failed: no Photon server at " + (Environment.GetEnvironmentVariable("PHOTON_SERVER") ?? "127.0.0.1:5055"));
        Broadcast("OnFailedToConnectToPhoton", null);
        return false;
    }

    public static void Disconnect()
    {
        if (client == null) return;
        client.Close();
        client = null;
        bool wasConnected = connected;
        player = null;
        room = null;
        roomList = new RoomInfo[0];
        playerList.Clear();
        if (wasConnected) Broadcast("OnDisconnectedFromPhoton", null);
    }

    public static RoomInfo[] GetRoomList() { return roomList; }

    public static int GetPing() { return client == null ? 0 : client.ping; }

    public static void CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers, Hashtable customRoomProperties, string[] propsToListInLobby)
    {
        if (!connected) Debug.LogError("CreateRoom failed: not connected");
        else client.CreateRoom(roomName, isVisible, isOpen, maxPlayers, customRoomProperties, propsToListInLobby);
    }

    public static void JoinRoom(string roomName)
    {
        if (!connected) Debug.LogError("JoinRoom failed: not connected");
        else client.JoinRoom(roomName);
    }

    /// <summary>Delivers what arrived since the last frame, as PUN's callbacks.</summary>
    private static void Deliver()
    {
        PhotonClient from = client;
        while (from != null && from == client && from.TryReceive(out JsonObject m))
        {
            switch ((string)m["op"])
            {
                case "welcome":
                    // The player's ID comes from the relay on connecting and stays the same in
                    // every room, unlike PUN, where the actor number is given on joining each
                    // room.
                    player = new PhotonPlayer((int)m["id"], localName);
                    Broadcast("OnJoinedLobby", null);
                    break;
                case "rooms":
                    roomList = m["rooms"].AsArray().Select(r => new RoomInfo(r.AsObject())).ToArray();
                    Broadcast("OnReceivedRoomListUpdate", null);
                    break;
                case "joined":
                    room = new Room(m);
                    playerList.Clear();
                    playerList.AddRange(m["players"].AsArray().Select(p => (int)p["id"] == player.ID ? player : new PhotonPlayer((int)p["id"], (string)p["name"])));
                    Broadcast("OnJoinedRoom", null);
                    break;
                case "createFailed":
                    Broadcast("OnPhotonCreateRoomFailed", null);
                    break;
                case "joinFailed":
                    Broadcast("OnPhotonJoinRoomFailed", null);
                    break;
                case "playerJoined":
                case "playerLeft":
                    if (room == null) break;
                    PhotonPlayer other = new PhotonPlayer((int)m["id"], (string)m["name"]);
                    bool joined = (string)m["op"] == "playerJoined";
                    if (joined) playerList.Add(other);
                    else playerList.RemoveAll(p => p.ID == other.ID);
                    room.playerCount = playerList.Count;
                    Broadcast(joined ? "OnPhotonPlayerConnected" : "OnPhotonPlayerDisconnected", other);
                    break;
                case "rpc":
                    object[] args = PhotonClient.RpcArgs(m);
                    foreach (PhotonView view in Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<PhotonView>()).Where(v => v.viewID == (int)m["view"]).ToList())
                        foreach (UnityEngine.MonoBehaviour target in view.gameObject.GetComponents<UnityEngine.MonoBehaviour>())
                            Engine.CallWith(target, (string)m["method"], args);
                    break;
                case "closed":
                    Disconnect();
                    break;
            }
        }
    }

    private static void Broadcast(string message, object arg)
    {
        foreach (GameObject go in Engine.Objects.ToList())
            if (go.activeInHierarchy) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
    }
}
