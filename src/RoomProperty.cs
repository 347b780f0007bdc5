/// <summary>
/// String keys for Photon room custom properties; Matchmaking reads the Map key and writes
/// StartTime.
/// </summary>
public class RoomProperty{
	public const string StartTime = "PropertyStartTime";
	public const string Map = "C1";
	public const string Mode="C0";
	public const string SkillLevel="C2";
	public const string CountPlayerTeamSWAT="CountSWAT";
	public const string CountPlayerTeamTerrorist="CountTerrost";
	public const string CLoseRoom ="CloseRoom";

}
