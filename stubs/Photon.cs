// Stand-in for Photon PUN and its server: the client calls the scripts make, answered by an in-process
// room server, with a simulated second device that the host drives. Callbacks reach every active
// script by name one frame after the call that causes them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }

    public class PunBehaviour : MonoBehaviour { }
}

public class PhotonPlayer
{
    public int ID;
    public string name = "";
    internal int views;
}

public class PhotonView : Component
{
    public int viewID;
    public PhotonPlayer owner;
    public bool isMine => owner == PhotonNetwork.player;
}

public class RoomOptions
{
    public bool IsVisible = true;
    public int MaxPlayers;
    public int maxPlayers { get => MaxPlayers; set => MaxPlayers = value; }
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

public enum DisconnectCause { DisconnectByServer }

public static class PhotonNetwork
{
    class Room
    {
        public string name;
        public bool visible;
        public int maxPlayers;
        public int nextActor = 1;
        public readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    }

    /// <summary>Builders of the prefabs that Instantiate makes, by name (the host registers them).</summary>
    public static readonly Dictionary<string, System.Func<GameObject>> prefabs = new Dictionary<string, System.Func<GameObject>>();
    public static readonly PhotonPlayer player = new PhotonPlayer();
    static readonly List<Room> rooms = new List<Room>();
    static Room room;
    static bool connected;
    static PhotonPlayer secondDevice;
    static string secondDevicePrefab;

    public static PhotonPlayer[] playerList => room == null ? new PhotonPlayer[0] : room.players.ToArray();

    static void Later(System.Action action) => Engine.NextFrame(() => { if (connected) action(); });

    public static void ConnectUsingSettings(string gameVersion)
    {
        connected = true;
        Later(() => Engine.Broadcast("OnConnectedToMaster"));
    }

    public static void JoinRandomRoom() => Later(() =>
    {
        var open = rooms.FirstOrDefault(r => r.visible && r.players.Count < r.maxPlayers);
        if (open == null) Engine.Broadcast("OnPhotonRandomJoinFailed");
        else Enter(open);
    });

    public static void CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby) =>
        Later(() => Enter(Open(roomName, roomOptions)));

    public static void JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby) =>
        Later(() => Enter(rooms.FirstOrDefault(r => r.name == roomName) ?? Open(roomName, roomOptions)));

    static Room Open(string roomName, RoomOptions options)
    {
        var opened = new Room { name = roomName, visible = options.IsVisible, maxPlayers = options.MaxPlayers };
        rooms.Add(opened);
        return opened;
    }

    static void Add(Room to, PhotonPlayer newPlayer)
    {
        newPlayer.ID = to.nextActor++;
        newPlayer.views = 0;
        to.players.Add(newPlayer);
    }

    /// <summary>Joins this device, then the copies of the players already inside appear.</summary>
    static void Enter(Room joined)
    {
        Add(joined, player);
        room = joined;
        Engine.Broadcast("OnJoinedRoom");
        if (!joined.players.Contains(secondDevice)) return;
        secondDevice.views = 0;
        Spawn(secondDevice, secondDevicePrefab, Vector3.zero, Quaternion.identity);
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group) =>
        Spawn(player, prefabName, position, rotation);

    static GameObject Spawn(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation)
    {
        GameObject copy = null;
        Engine.Build(() =>
        {
            copy = prefabs[prefabName]();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            var view = copy.GetComponent<PhotonView>();
            view.owner = owner;
            view.viewID = owner.ID * 1000 + ++owner.views;
        });
        return copy;
    }

    public static void DestroyPlayerObjects(PhotonPlayer targetPlayer)
    {
        foreach (PhotonView view in Object.FindObjectsOfType(typeof(PhotonView)))
            if (view.owner == targetPlayer) Object.Destroy(view.gameObject);
    }

    /// <summary>Removes every networked copy here and leaves the room.</summary>
    public static void LeaveRoom()
    {
        if (room == null) return;
        foreach (PhotonView view in Object.FindObjectsOfType(typeof(PhotonView))) Object.Destroy(view.gameObject);
        Remove(room, player);
        room = null;
    }

    static void Remove(Room from, PhotonPlayer leaving)
    {
        from.players.Remove(leaving);
        if (from.players.Count == 0) rooms.Remove(from);
    }

    public static void Disconnect()
    {
        LeaveRoom();
        connected = false;
    }

    /// <summary>
    /// The second device joins as playerName: into this device's room when it has space (its copy of the
    /// prefab appears at the origin), else it opens a room of two and waits there.
    /// </summary>
    public static void SecondDeviceJoin(string playerName, string prefabName)
    {
        SecondDeviceLeave();
        secondDevice = new PhotonPlayer { name = playerName };
        secondDevicePrefab = prefabName;
        if (room != null && room.players.Count < room.maxPlayers)
        {
            Add(room, secondDevice);
            Spawn(secondDevice, prefabName, Vector3.zero, Quaternion.identity);
            var joined = secondDevice;
            Later(() => Engine.Broadcast("OnPhotonPlayerConnected", joined));
        }
        else Add(Open(null, new RoomOptions { MaxPlayers = 2 }), secondDevice);
    }

    /// <summary>The second device leaves its room: its copy goes and playerList shrinks.</summary>
    public static void SecondDeviceLeave()
    {
        var its = rooms.FirstOrDefault(r => r.players.Contains(secondDevice));
        if (its == null) return;
        if (its == room) DestroyPlayerObjects(secondDevice);
        Remove(its, secondDevice);
        secondDevice = null;
    }
}
