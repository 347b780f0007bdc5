/*
 * Logs the name of each player in Photon's player list once, at Start.
 */
using UnityEngine;

public class UITOPPlayer : Photon.MonoBehaviour {
    void Start()
    {
        foreach (var item in PhotonNetwork.playerList)
        {
            Debug.Log(item.name);
        }
    }

}
