// Stand-in for Photon PUN's client and the Photon cloud, which can't be had here: one in-process
// cloud with the eight regions, their rooms and players. PhotonNetwork is the one local client;
// other players come only through PhotonCloud's own calls. Answers from the cloud arrive on the next
// frame, as PUN dispatches them, and reach every active behaviour by name.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;

public static class PhotonNetwork
{
    internal static ClientState s_state;
    internal static int s_attempt;
    internal static bool s_offline;
    internal static int s_viewID;

    public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();
    public static PhotonPlayer player = new PhotonPlayer(string.Empty);
    public static bool automaticallySyncScene;
    public static bool isMessageQueueRunning = true;

    public static Room room { get; internal set; }

    public static string playerName
    {
        get { return player.name; }
        set { player.name = value; }
    }

    public static bool connected
    {
        get { return s_offline || s_state == ClientState.JoinedLobby || s_state == ClientState.Joined; }
    }

    public static ClientState connectionStateDetailed
    {
        get { return s_state; }
    }

    /// <summary>
    /// No cloud: the client counts as connected and makes its rooms at once.
    /// </summary>
    public static bool offlineMode
    {
        get { return s_offline; }
        set
        {
            if (value == s_offline)
            {
                return;
            }
            room = null;
            s_state = ClientState.PeerCreated;
            s_offline = value;
        }
    }

    public static bool isMasterClient
    {
        get { return room != null ? room.m_master == player : s_offline; }
    }

    public static PhotonPlayer[] playerList
    {
        get { return room != null ? room.m_players.ToArray() : new[] { player }; }
    }

    public static PhotonPlayer[] otherPlayers
    {
        get { return room != null ? room.m_players.Where(p => p != player).ToArray() : new PhotonPlayer[0]; }
    }

    /// <summary>
    /// The shared clock, from the engine's unscaled time.
    /// </summary>
    public static double time
    {
        get { return Time.s_realtime; }
    }

    private static PhotonCloud.Region Region
    {
        get { return !s_offline && connected ? PhotonCloud.s_regions[networkingPeer.CloudRegion] : null; }
    }

    public static int countOfRooms
    {
        get { return Region == null ? 0 : Region.m_rooms.Count; }
    }

    public static int countOfPlayersInRooms
    {
        get { return Region == null ? 0 : Region.m_rooms.Sum(r => r.playerCount); }
    }

    public static int countOfPlayersOnMaster
    {
        get { return Region == null ? 0 : Region.m_onMaster + (room == null ? 1 : 0); }
    }

    public static int countOfPlayers
    {
        get { return countOfPlayersInRooms + countOfPlayersOnMaster; }
    }

    /// <summary>
    /// A view ID of the local player's own, above the scene views' IDs.
    /// </summary>
    public static int AllocateViewID()
    {
        return ++s_viewID;
    }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        return ConnectToRegion(PhotonHandler.BestRegionCodeInPreferences, gameVersion);
    }

    /// <summary>
    /// Acts only from PeerCreated; the answer comes on the next frame.
    /// </summary>
    public static bool ConnectToRegion(CloudRegionCode region, string gameVersion)
    {
        if (s_state != ClientState.PeerCreated || s_offline)
        {
            UnityEngine.Debug.Log("Connect: the client is not in state PeerCreated");
            return false;
        }
        s_state = ClientState.Connecting;
        int attempt = ++s_attempt;
        PhotonCloud.Post(() =>
        {
            if (attempt != s_attempt)
            {
                return;
            }
            if (PhotonCloud.m_refuse || PhotonCloud.m_full)
            {
                s_state = ClientState.PeerCreated;
                Engine.Broadcast(PhotonCloud.m_refuse ? "OnFailedToConnectToPhoton" : "OnPhotonMaxCccuReached");
                return;
            }
            networkingPeer.CloudRegion = region;
            PlayerPrefs.SetString(PhotonHandler.BestRegionKey, region.ToString());
            s_state = ClientState.JoinedLobby;
            Engine.Broadcast("OnConnectedToPhoton");
            Engine.Broadcast("OnConnectedToMaster");
            Engine.Broadcast("OnReceivedRoomListUpdate");
        });
        return true;
    }

    /// <summary>
    /// Leaves any room and returns to PeerCreated at once, then tells the behaviours.
    /// </summary>
    public static void Disconnect()
    {
        Leave();
        s_offline = false;
        s_attempt++;
        s_state = ClientState.PeerCreated;
        Engine.Broadcast("OnDisconnectedFromPhoton");
    }

    /// <summary>
    /// A round trip to the cloud, measured in milliseconds.
    /// </summary>
    public static int GetPing()
    {
        Stopwatch watch = Stopwatch.StartNew();
        PhotonCloud.Ping();
        return (int)watch.ElapsedMilliseconds;
    }

    /// <summary>
    /// The region's visible rooms, each with the properties listed for the lobby.
    /// </summary>
    public static RoomInfo[] GetRoomList()
    {
        return Region == null ? new RoomInfo[0] : Region.m_rooms.Where(r => r.visible).Select(r => r.Listed()).ToArray();
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!Ready("CreateRoom"))
        {
            return false;
        }
        Room created = new Room
        {
            name = string.IsNullOrEmpty(roomName) ? Guid.NewGuid().ToString() : roomName,
            maxPlayers = roomOptions.MaxPlayers,
            customProperties = new Hashtable(),
            m_lobbyKeys = roomOptions.customRoomPropertiesForLobby ?? new string[0]
        };
        if (roomOptions.customRoomProperties != null)
        {
            created.SetCustomProperties(roomOptions.customRoomProperties);
        }
        if (s_offline)
        {
            Enter(created);
            Engine.Broadcast("OnCreatedRoom");
            Engine.Broadcast("OnJoinedRoom");
            return true;
        }
        PhotonCloud.Post(() =>
        {
            PhotonCloud.Region region = Region;
            if (region == null || room != null || region.m_rooms.Any(r => r.name == created.name))
            {
                Engine.Broadcast("OnPhotonCreateRoomFailed");
                return;
            }
            created.m_region = networkingPeer.CloudRegion;
            region.m_rooms.Add(created);
            Enter(created);
            Engine.Broadcast("OnCreatedRoom");
            Engine.Broadcast("OnJoinedRoom");
        });
        return true;
    }

    /// <summary>
    /// Joins an open room with space, else OnPhotonJoinRoomFailed.
    /// </summary>
    public static bool JoinRoom(string roomName)
    {
        return Join("JoinRoom", r => r.name == roomName, "OnPhotonJoinRoomFailed");
    }

    /// <summary>
    /// Joins any open, visible room with space, else OnPhotonRandomJoinFailed.
    /// </summary>
    public static bool JoinRandomRoom()
    {
        return Join("JoinRandomRoom", r => r.visible, "OnPhotonRandomJoinFailed");
    }

    private static bool Join(string call, Func<Room, bool> match, string failed)
    {
        if (!Ready(call))
        {
            return false;
        }
        PhotonCloud.Post(() =>
        {
            Room found = Region == null || room != null ? null : Region.m_rooms.FirstOrDefault(r => match(r) && r.open && !r.IsFull);
            if (found == null)
            {
                Engine.Broadcast(failed);
                return;
            }
            Enter(found);
            Engine.Broadcast("OnJoinedRoom");
            if (automaticallySyncScene && found.m_level != null)
            {
                Application.LoadLevel(found.m_level);
            }
        });
        return true;
    }

    private static bool Ready(string call)
    {
        if (room != null || !connected)
        {
            UnityEngine.Debug.Log(call + ": the client is in a room or not connected");
            return false;
        }
        return true;
    }

    private static void Enter(Room joined)
    {
        PhotonHandler.Make();
        joined.m_players.Add(player);
        if (joined.m_master == null)
        {
            joined.m_master = player;
        }
        room = joined;
        if (!s_offline)
        {
            s_state = ClientState.Joined;
        }
    }

    /// <summary>
    /// Back to the lobby; a room left empty is gone.
    /// </summary>
    public static void LeaveRoom()
    {
        if (room != null)
        {
            Leave();
            Engine.Broadcast("OnLeftRoom");
        }
    }

    private static void Leave()
    {
        Room left = room;
        if (left == null)
        {
            return;
        }
        room = null;
        PhotonCloud.RemovePlayer(left, player);
        if (s_state == ClientState.Joined)
        {
            s_state = ClientState.JoinedLobby;
        }
    }

    /// <summary>
    /// Loads the scene and records it on the room, so that joining clients follow.
    /// </summary>
    public static void LoadLevel(string levelName)
    {
        if (room != null)
        {
            room.m_level = levelName;
        }
        Application.LoadLevel(levelName);
    }
}

/// <summary>
/// The cloud: its own calls stand for other players, and are what the host and the tests use.
/// </summary>
public static class PhotonCloud
{
    internal class Region
    {
        public List<Room> m_rooms = new List<Room>();
        public int m_onMaster;
    }

    internal static Dictionary<CloudRegionCode, Region> s_regions = Regions();
    internal static List<Action> s_queue = new List<Action>();
    public static bool m_refuse;
    public static bool m_full;

    /// <summary>
    /// A fresh cloud and a fresh client.
    /// </summary>
    public static void Reset()
    {
        s_regions = Regions();
        s_queue.Clear();
        m_refuse = false;
        m_full = false;
        PhotonNetwork.s_offline = false;
        PhotonNetwork.s_state = ClientState.PeerCreated;
        PhotonNetwork.room = null;
        PhotonNetwork.player = new PhotonPlayer(string.Empty);
        PhotonNetwork.automaticallySyncScene = false;
        PhotonNetwork.isMessageQueueRunning = true;
        PhotonNetwork.s_attempt++;
        PhotonNetwork.s_viewID = 1000;
    }

    /// <summary>
    /// Another player's room in a region, with its players, its properties (all listed for the
    /// lobby) and the level its master loaded (null for none).
    /// </summary>
    public static Room AddRoom(CloudRegionCode region, string name, int maxPlayers, Hashtable properties, string level, params string[] players)
    {
        Room room = new Room { name = name, maxPlayers = maxPlayers, customProperties = properties, m_level = level, m_region = region };
        room.m_lobbyKeys = properties.Keys.OfType<string>().ToArray();
        s_regions[region].m_rooms.Add(room);
        foreach (string player in players)
        {
            AddPlayer(room, player, new Hashtable());
        }
        return room;
    }

    /// <summary>
    /// Another player joins the room; the local client hears of it on the next frame.
    /// </summary>
    public static PhotonPlayer AddPlayer(Room room, string name, Hashtable properties)
    {
        PhotonPlayer player = new PhotonPlayer(name) { customProperties = properties };
        room.m_players.Add(player);
        if (room.m_master == null)
        {
            room.m_master = player;
        }
        Post(() =>
        {
            if (PhotonNetwork.room == room)
            {
                Engine.Broadcast("OnPhotonPlayerConnected", player);
            }
        });
        return player;
    }

    /// <summary>
    /// A player leaves the room; the next one becomes master, and an empty room is gone.
    /// </summary>
    public static void RemovePlayer(Room room, PhotonPlayer player)
    {
        room.m_players.Remove(player);
        if (room.m_master == player)
        {
            room.m_master = room.m_players.FirstOrDefault();
        }
        if (room.playerCount == 0 && room.m_region != null)
        {
            s_regions[room.m_region.Value].m_rooms.Remove(room);
        }
        if (player != PhotonNetwork.player)
        {
            Post(() =>
            {
                if (PhotonNetwork.room == room)
                {
                    Engine.Broadcast("OnPhotonPlayerDisconnected", player);
                }
            });
        }
    }

    /// <summary>
    /// Players waiting on a region's master server, in no room.
    /// </summary>
    public static void SetPlayersOnMaster(CloudRegionCode region, int count)
    {
        s_regions[region].m_onMaster = count;
    }

    private static Dictionary<CloudRegionCode, Region> Regions()
    {
        return Enum.GetValues(typeof(CloudRegionCode)).Cast<CloudRegionCode>().ToDictionary(c => c, c => new Region());
    }

    internal static int Ping()
    {
        return s_regions.Count;
    }

    internal static void Post(Action answer)
    {
        PhotonHandler.Make();
        s_queue.Add(answer);
    }

    internal static void Dispatch()
    {
        Action[] due = s_queue.ToArray();
        s_queue.Clear();
        foreach (Action answer in due)
        {
            answer();
        }
    }
}

/// <summary>
/// Made by the client and kept across scenes: each frame it hands out the cloud's answers, then has
/// every owned view write its observed component, which the copies with the same view ID read.
/// </summary>
public class PhotonHandler : UnityEngine.MonoBehaviour
{
    internal const string BestRegionKey = "PUNCloudBestRegion";
    private static PhotonHandler s_instance;

    /// <summary>
    /// The last region connected to, else eu.
    /// </summary>
    public static CloudRegionCode BestRegionCodeInPreferences
    {
        get
        {
            CloudRegionCode region;
            return Enum.TryParse(PlayerPrefs.GetString(BestRegionKey), out region) ? region : CloudRegionCode.eu;
        }
    }

    internal static void Make()
    {
        if (s_instance == null)
        {
            GameObject g = new GameObject("PhotonMono");
            DontDestroyOnLoad(g);
            s_instance = g.AddComponent<PhotonHandler>();
        }
    }

    private void Update()
    {
        PhotonCloud.Dispatch();
        if (PhotonNetwork.room == null)
        {
            return;
        }
        PhotonView[] views = FindObjectsOfType<PhotonView>();
        foreach (PhotonView owned in views.Where(v => v.isMine && v.observed != null))
        {
            List<object> data = new List<object>();
            Engine.Send(owned.observed, "OnPhotonSerializeView", new PhotonStream(true, data), new PhotonMessageInfo());
            foreach (PhotonView copy in views.Where(v => !v.isMine && v.viewID == owned.viewID && v.observed != null))
            {
                Engine.Send(copy.observed, "OnPhotonSerializeView", new PhotonStream(false, data), new PhotonMessageInfo());
            }
        }
    }
}
