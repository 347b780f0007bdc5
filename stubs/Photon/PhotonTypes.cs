// Stand-in for Photon PUN, which can't be had here: the rooms, players, teams, views and streams
// that the game uses. The client and the cloud are in PhotonNetwork.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// A missing key reads as null.
    /// </summary>
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get
            {
                object value;
                return TryGetValue(key, out value) ? value : null;
            }
            set { base[key] = value; }
        }
    }
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView
        {
            get { return GetComponent<PhotonView>(); }
        }
    }
}

public enum CloudRegionCode
{
    asia,
    au,
    cae,
    eu,
    jp,
    sa,
    us,
    usw
}

public enum ClientState
{
    PeerCreated,
    Connecting,
    JoinedLobby,
    Joined
}

public enum PhotonTargets
{
    All
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

public class NetworkingPeer
{
    public CloudRegionCode CloudRegion { get; internal set; }
}

public class RoomOptions
{
    public byte MaxPlayers;
    public ExitGames.Client.Photon.Hashtable customRoomProperties;
    public string[] customRoomPropertiesForLobby;

    public int maxPlayers
    {
        get { return MaxPlayers; }
        set { MaxPlayers = (byte)value; }
    }
}

/// <summary>
/// A room as the lobby lists it; maxPlayers 0 means no limit.
/// </summary>
public class RoomInfo
{
    internal List<PhotonPlayer> m_players = new List<PhotonPlayer>();

    public string name { get; internal set; }
    public int maxPlayers { get; internal set; }
    public ExitGames.Client.Photon.Hashtable customProperties { get; internal set; }
    public bool removedFromList;

    public int playerCount
    {
        get { return m_players.Count; }
    }
}

public class Room : RoomInfo
{
    internal CloudRegionCode? m_region;
    internal PhotonPlayer m_master;
    internal string m_level;
    internal string[] m_lobbyKeys;
    public bool open = true;
    public bool visible = true;

    internal bool IsFull
    {
        get { return maxPlayers > 0 && playerCount >= maxPlayers; }
    }

    /// <summary>
    /// Merges the keys into a new table, so that a loop over the old one goes on; a null value
    /// removes its key.
    /// </summary>
    public void SetCustomProperties(ExitGames.Client.Photon.Hashtable propertiesToSet, ExitGames.Client.Photon.Hashtable expectedValues = null, bool webForward = false)
    {
        ExitGames.Client.Photon.Hashtable merged = new ExitGames.Client.Photon.Hashtable();
        foreach (KeyValuePair<object, object> pair in customProperties.Concat(propertiesToSet))
        {
            merged[pair.Key] = pair.Value;
        }
        foreach (KeyValuePair<object, object> pair in propertiesToSet.Where(p => p.Value == null))
        {
            merged.Remove(pair.Key);
        }
        customProperties = merged;
    }

    internal RoomInfo Listed()
    {
        ExitGames.Client.Photon.Hashtable listed = new ExitGames.Client.Photon.Hashtable();
        foreach (string key in m_lobbyKeys.Where(customProperties.ContainsKey))
        {
            listed[key] = customProperties[key];
        }
        return new RoomInfo { name = name, maxPlayers = maxPlayers, m_players = m_players, customProperties = listed };
    }
}

public class PhotonPlayer
{
    public string name = string.Empty;
    public ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();

    public PhotonPlayer(string name)
    {
        this.name = name;
    }
}

public class PunTeams
{
    public enum Team : byte
    {
        none,
        red,
        blue
    }
}

/// <summary>
/// A player's team is kept in one of its properties.
/// </summary>
public static class TeamExtensions
{
    private const string TeamKey = "team";

    public static PunTeams.Team GetTeam(this PhotonPlayer player)
    {
        object team = player.customProperties[TeamKey];
        return team is PunTeams.Team ? (PunTeams.Team)team : PunTeams.Team.none;
    }

    public static void SetTeam(this PhotonPlayer player, PunTeams.Team team)
    {
        player.customProperties[TeamKey] = team;
    }
}

public class PhotonMessageInfo
{
}

/// <summary>
/// What one owned view writes in a frame, read back in the same order by the copies of that view.
/// </summary>
public class PhotonStream
{
    private readonly List<object> m_data;
    private int m_next;

    internal PhotonStream(bool write, List<object> data)
    {
        isWriting = write;
        m_data = data;
    }

    public bool isWriting { get; private set; }

    public void SendNext(object value)
    {
        m_data.Add(value);
    }

    public object ReceiveNext()
    {
        return m_data[m_next++];
    }
}

/// <summary>
/// isMine tells the view of this client's own object from the copies of other clients' objects.
/// </summary>
public class PhotonView : UnityEngine.MonoBehaviour
{
    public int viewID;
    public bool isMine = true;
    public Component observed;

    /// <summary>
    /// Calls the [PunRPC] method of that name on every view with this view's ID.
    /// </summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        foreach (PhotonView view in FindObjectsOfType<PhotonView>().Where(v => v.viewID == viewID))
        {
            foreach (Component c in view.gameObject.m_components.Where(c => c.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Any(m => m.Name == methodName && m.IsDefined(typeof(PunRPC), true))))
            {
                Engine.Send(c, methodName, parameters);
            }
        }
    }
}
