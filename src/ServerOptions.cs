/*
 * Creates a Photon room in the default lobby; when this client creates one, it stores the start
 * time and two zero counters as room properties, then loads m_namescene.
 */
using UnityEngine;
using System.Collections;

public class ServerOptions : MonoBehaviour {

    /// <summary>
    /// This must be set before the room is created, because OnCreatedRoom loads the scene it names.
    /// </summary>
    public static string m_namescene;


    public static void CreateRoom(string nameroom, RoomOptions roomoptions)
    {
        PhotonNetwork.CreateRoom(nameroom, roomoptions, TypedLobby.Default);
    }
    void OnCreatedRoom()
    {
        ExitGames.Client.Photon.Hashtable m_S_roomprop = new ExitGames.Client.Photon.Hashtable();

        m_S_roomprop.Add("PropertyStartTime", PhotonNetwork.time);

        m_S_roomprop.Add("CountSWAT", "0");
        m_S_roomprop.Add("CountTerrost", "0");

        // The properties are set before LoadLevel is called.
        PhotonNetwork.room.SetCustomProperties(m_S_roomprop, null, false);

        PhotonNetwork.LoadLevel(m_namescene);

    }
}
