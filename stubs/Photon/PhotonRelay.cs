// Stand-in for the Photon cloud: a small loopback relay. Clients connect over TCP and exchange
// one JSON object per line. It keeps the lobby's room list (rooms with name, open, maxPlayers and
// custom properties, those listed for the lobby visible in the list), creates rooms (refused when
// the name exists; an empty name gets a new one), joins them (refused when full or closed), numbers the players, tells a room's
// players who arrives and leaves, and relays RPCs to All, Others or the MasterClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public sealed class PhotonRelay : IDisposable
{
    private sealed class Peer
    {
        public StreamWriter writer;
        public int id;
        public string name = "";
        public Room room;
    }

    private sealed class Room
    {
        public string name;
        public bool visible, open;
        public int max;
        public JsonObject props;
        public string[] lobbyProps;
        public readonly List<Peer> players = new List<Peer>();
    }

    private readonly TcpListener listener;
    private readonly object gate = new object();
    private readonly List<Peer> peers = new List<Peer>();
    private readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
    private int lastId;

    /// <summary>Listens at host:port (port 0: any free port).</summary>
    public PhotonRelay(string address)
    {
        string[] parts = address.Split(':');
        listener = new TcpListener(IPAddress.Parse(parts[0]), int.Parse(parts[1]));
        listener.Start();
        Task.Run(Accept);
    }

    public string address { get { return listener.LocalEndpoint.ToString(); } }

    public void Dispose()
    {
        listener.Stop();
        lock (gate) peers.ForEach(p => p.writer.Dispose());
    }

    private async Task Accept()
    {
        while (true)
        {
            TcpClient tcp;
            try { tcp = await listener.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            _ = Task.Run(() => Serve(tcp));
        }
    }

    private void Serve(TcpClient tcp)
    {
        Peer peer = new Peer { writer = new StreamWriter(tcp.GetStream()) { AutoFlush = true } };
        lock (gate)
        {
            // Ids count connections across the whole relay, and a player keeps one for every room,
            // whereas the Photon cloud numbers actors per room, starting at 1.
            peer.id = ++lastId;
            peers.Add(peer);
        }
        try
        {
            StreamReader reader = new StreamReader(tcp.GetStream());
            string line;
            while ((line = reader.ReadLine()) != null)
                lock (gate) Handle(peer, JsonNode.Parse(line).AsObject());
        }
        catch (Exception) { }
        lock (gate)
        {
            Leave(peer);
            peers.Remove(peer);
        }
        tcp.Close();
    }

    private void Handle(Peer peer, JsonObject m)
    {
        string roomName = (string)m["room"];
        switch ((string)m["op"])
        {
            case "hello":
            case "name":
                peer.name = (string)m["name"];
                if ((string)m["op"] == "name") break;
                Send(peer, new JsonObject { ["op"] = "welcome", ["id"] = peer.id });
                SendRooms(peer);
                break;
            case "create":
                if (string.IsNullOrEmpty(roomName)) roomName = Guid.NewGuid().ToString("N");
                if (rooms.ContainsKey(roomName))
                {
                    Send(peer, new JsonObject { ["op"] = "createFailed" });
                    break;
                }
                Room created = new Room
                {
                    name = roomName, visible = (bool)m["visible"], open = (bool)m["open"], max = (int)m["max"],
                    props = (JsonObject)m["props"].DeepClone(), lobbyProps = m["lobbyProps"].AsArray().Select(p => (string)p).ToArray(),
                };
                rooms[roomName] = created;
                Enter(peer, created);
                break;
            case "join":
                if (!rooms.TryGetValue(roomName, out Room room) || !room.open || room.players.Count >= room.max)
                    Send(peer, new JsonObject { ["op"] = "joinFailed" });
                else
                    Enter(peer, room);
                break;
            case "leave":
                Leave(peer);
                break;
            case "open":
                if (peer.room == null) break;
                peer.room.open = (bool)m["open"];
                SendLobby();
                break;
            case "rpc":
                if (peer.room == null) break;
                string target = (string)m["target"];
                m["sender"] = peer.id;
                string text = m.ToJsonString();
                foreach (Peer p in peer.room.players)
                    if (target == "All" || (target == "Others" && p != peer) || (target == "MasterClient" && p == peer.room.players[0]))
                        Write(p, text);
                break;
            case "ping":
                m["op"] = "pong";
                Send(peer, m);
                break;
        }
    }

    private void Enter(Peer peer, Room room)
    {
        Leave(peer);
        foreach (Peer other in room.players) Send(other, new JsonObject { ["op"] = "playerJoined", ["id"] = peer.id, ["name"] = peer.name });
        room.players.Add(peer);
        peer.room = room;
        JsonObject joined = Describe(room, true);
        joined["op"] = "joined";
        Send(peer, joined);
        SendLobby();
    }

    private void Leave(Peer peer)
    {
        Room room = peer.room;
        if (room == null) return;
        room.players.Remove(peer);
        peer.room = null;
        foreach (Peer other in room.players) Send(other, new JsonObject { ["op"] = "playerLeft", ["id"] = peer.id, ["name"] = peer.name });
        if (room.players.Count == 0) rooms.Remove(room.name);
        SendLobby();
    }

    /// <summary>A room as the lobby lists it, or in full (all properties and players) for its players.</summary>
    private static JsonObject Describe(Room room, bool full)
    {
        JsonObject props = new JsonObject();
        foreach (KeyValuePair<string, JsonNode> p in room.props)
            if (full || room.lobbyProps.Contains(p.Key)) props[p.Key] = p.Value.DeepClone();
        JsonObject d = new JsonObject { ["name"] = room.name, ["open"] = room.open, ["max"] = room.max, ["count"] = room.players.Count, ["props"] = props };
        if (full) d["players"] = new JsonArray(room.players.Select(p => (JsonNode)new JsonObject { ["id"] = p.id, ["name"] = p.name }).ToArray());
        return d;
    }

    private void SendLobby()
    {
        foreach (Peer p in peers.Where(p => p.room == null)) SendRooms(p);
    }

    private void SendRooms(Peer peer)
    {
        JsonArray list = new JsonArray(rooms.Values.Where(r => r.visible).Select(r => (JsonNode)Describe(r, false)).ToArray());
        Send(peer, new JsonObject { ["op"] = "rooms", ["rooms"] = list });
    }

    private static void Send(Peer peer, JsonObject m) { Write(peer, m.ToJsonString()); }

    private static void Write(Peer peer, string line)
    {
        try { peer.writer.WriteLine(line); }
        catch (Exception) { }
    }
}
