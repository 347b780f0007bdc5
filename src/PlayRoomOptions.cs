using UnityEngine;

/// <summary>
/// Checks master-client status once, when the object starts.
/// </summary>
public class PlayRoomOptions : MonoBehaviour {
	// Use this for initialization
	void Start () {
				
				if (PhotonNetwork.isMasterClient) {
				}
		}
}
