/*
 * On start, the master client copies the chosen map name into the room's custom property map1 when
 * it is Italia, USA or VietNam. Every client then logs how many custom properties the room has.
 */
using UnityEngine;
using System.Collections;
using ExitGames.Client.Photon;

public class RoomMapName : Photon.MonoBehaviour {
    string ss;
    void Start () {
        if (PhotonNetwork.isMasterClient)
        {
            Debug.Log("CRE");
            ExitGames.Client.Photon.Hashtable roomProps = new ExitGames.Client.Photon.Hashtable();
            string mapname = ManagerCorevalue.Instance.m_nameMap;
            // Any other name leaves roomProps empty, so no map1 entry is sent.
            if (mapname == "Italia")
            {
                roomProps.Add("map1", "Italia");
            }
            if (mapname == "USA")
            {
                roomProps.Add("map1", "USA");
            }
            if (mapname == "VietNam")
            {
                roomProps.Add("map1", "VietNam");
            }
            PhotonNetwork.room.SetCustomProperties(roomProps, null, false);
        }
        Debug.Log(PhotonNetwork.room.customProperties.Count);
	}
}
