/// <summary>
/// Declares game-wide enumerations with explicit integer values: camera modes, game types,
/// matchmaking kinds, pickup character movement states, entity kinds, teams, UI windows and a
/// two-value group tag.
/// </summary>
public enum CamMode
{
    thirdPerson2 = 0,
    thirdPerson = 1,
    firstPerson = 2,
    Free = 3
}

public enum GameType
{
    TeamDeathMatch = 0,
    Survival = 1
}

public enum MatchmakingType
{
    Random = 0,
    RoomProperties = 1,
    Sql = 2
}

public enum PickupCharacterState
{
    Idle = 0,
    Walking = 1,
    Trotting = 2,
    Running = 3,
    Jumping = 4
}

public enum PlType
{
    Player = 0,
    Bot = 1,
    Monster = 2,
    Fatty = 3,
    Any = 4
}

public enum Team
{
    Spectators = 0,
    Terrorists = 1,
    CounterTerrorists = 2,
    Zombies = 3,
    none = 4
}

public enum WindowEnum
{
    TeamSelect = 0,
    ConnectionGUI = 1,
    GameGUI = 2
}

public enum group
{
    Player = 0,
    bomb = 1
}
