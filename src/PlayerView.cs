/*
 * Plain data for one player's scoreboard and match state; bot is derived, so any plType other than
 * Player counts as a bot.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class PlayerView  {
	public int PlayerMoney = 16000;
	public string PlayerName = string.Empty;
	public int PlayerPing;
	public int PlayerFps;
	public int PlayerScore;
	public int PlayerDeaths;
	public int skin ;
	public int idguncurr = 47;
	public PlType plType;
	public  bool bot{ get { return plType!=PlType.Player; } }
	public Team team = Team.none;
	public int id ;
	public bool firstChooseteam = false;
	
}
