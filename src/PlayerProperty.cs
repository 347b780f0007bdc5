/*
 * Holds string keys used for per-player custom properties in Photon.
 */
using UnityEngine;

public class PlayerProperty : MonoBehaviour {
	public const string MatchmakingStatus ="0";
	public const string Team = "Team";

}
