/*
 * Polls Photon lobby counts each frame and runs a small matchmaking flow: a click tags the local
 * player with a status property and joins a random room; when another player carrying that status
 * is seen in the Connect scene, the room's start time is stamped and the scene named by its map
 * property loads.
 */
using UnityEngine;
using System.Collections;
public class Matchmaking : MonoBehaviour {
	public int countOfPlayers = 0;
	public int countOfPlayersInRooms = 0;
	public int countOfPlayersOnMaster = 0;
	public int countOfRooms = 0;
	public bool m_matchmakingClick=false;
	int count=0;
	public int m_COuntPlayerMatchmaking = 0;
	void Update(){
		if (PhotonNetwork.connected) {
			countOfPlayers = PhotonNetwork.otherPlayers.Length;
			countOfPlayersInRooms = PhotonNetwork.countOfPlayersInRooms;
			countOfPlayersOnMaster = PhotonNetwork.countOfPlayersOnMaster;
			countOfRooms = PhotonNetwork.countOfRooms;
			
		}
		// Only the first entry of otherPlayers is checked, so the status of any later player does
		// not start the match.
		if (PhotonNetwork.otherPlayers.Length >=1)
		{
			if(PhotonNetwork.otherPlayers[0].customProperties.ContainsKey(PlayerProperty.MatchmakingStatus))
			{
				if(Application.loadedLevelName == "Connect")
				{
				foreach(string k in PhotonNetwork.room.customProperties.Keys){


							
							if(k == RoomProperty.Map)
							{
							ExitGames.Client.Photon.Hashtable hasStartTime = new ExitGames.Client.Photon.Hashtable();
							hasStartTime.Add(RoomProperty.StartTime,PhotonNetwork.time);
							PhotonNetwork.room.SetCustomProperties(hasStartTime);
								Application.LoadLevel(PhotonNetwork.room.customProperties[k].ToString());
							}
						
				}
				}
			}
		}
		
	

	
			

	}
	public void MathMakingClick()
	{
		m_matchmakingClick = true;
		ExitGames.Client.Photon.Hashtable playerProps = new ExitGames.Client.Photon.Hashtable();
		playerProps.Add(PlayerProperty.MatchmakingStatus,"1");
		// Assigning a fresh table replaces whatever properties the local player held before.
		PhotonNetwork.player.customProperties = playerProps;

		PhotonNetwork.JoinRandomRoom();

	}

	public void Canncelmatchmaking()
	{
		m_matchmakingClick = false;
		PhotonNetwork.player.customProperties.Clear();
	}

	public void JoinRoomRandom()
	{
		PhotonNetwork.JoinRandomRoom();
	}

	
	    
}
