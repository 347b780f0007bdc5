/*
 * Drives the menu and lobby through scripted commands (waits, "Class.Method argument" calls, "type
 * field text") and checks labels, shown objects, the joined room and the shared settings.
 * PhotonCloud is set up first with rooms, players, master-server counts, refused or full
 * connections, so the lobby sees a known cloud. Props and OtherRoom build the listed rooms. Rows
 * reads the room list back from its row objects. Probing steps the scene until the region probe
 * reaches a named region.
 */
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LobbyTests : SceneTest
{
    /// <summary>
    /// The mode goes under "C0" and the map under "C1"; the online-creation test reads the listed
    /// room's keys in the same way.
    /// </summary>
    static Hashtable Props(string mode, string map)
    {
        return new Hashtable { { "C0", mode }, { "C1", map } };
    }

    /// <summary>
    /// Players are named after the room with 1 to players added, so "Alpha" with 2 gives "Alpha1"
    /// and "Alpha2". Zero players gives an empty room; the matchmaking tests rely on that and add
    /// players themselves.
    /// </summary>
    static Room OtherRoom(string name, string mode, string map, int max, int players, string level = null)
    {
        return PhotonCloud.AddRoom(PhotonHandler.BestRegionCodeInPreferences, name, max, Props(mode, map), level, Enumerable.Range(1, players).Select(i => name + i).ToArray());
    }

    /// <summary>
    /// Reads the named private Text field of each UiRoomInfo by reflection. A row with no parent
    /// gives null instead of its text. The order is that of FindObjectsOfTypeAll.
    /// </summary>
    static string[] Rows(string field)
    {
        return Resources.FindObjectsOfTypeAll<UiRoomInfo>().Select(r => r.transform.parent == null ? null : ((Text)typeof(UiRoomInfo).GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(r)).text).ToArray();
    }

    [Fact]
    public void CreateRoomPicksMapPlayersAndBots()
    {
        // Moving one map back from the start shows VietNam and only its preview; moving forward
        // one then gives Italia.
        Run("UIMenu.ShowGroup Offline", "UIPlayoffline.OpenObject CreateRoom");
        UICreateRoom create = Find<UICreateRoom>();
        Run("UICreateRoom.SellectMap -1");
        Assert.Equal("VietNam", create.m_txtnameMap.text);
        Assert.True(Active("MapVietNam"));
        Assert.False(Active("MapItalia"));
        Run("UICreateRoom.SellectMap 1");
        Assert.Equal("Italia", create.m_mapcurr.m_nameMap);

        // The player count is held between 1 and 4. Four "-" from 4 go 3, 2, 1, 1. Five "+" from 1
        // go 2, 3, 4, 4, 4.
        Assert.Equal("4", Label("m_txtnumberplayer"));
        for (int i = 0; i < 4; i++)
        {
            Run("UICreateRoom.Selecetvaluemaxplayer -");
        }
        Assert.Equal("1", Label("m_txtnumberplayer"));
        for (int i = 0; i < 5; i++)
        {
            Run("UICreateRoom.Selecetvaluemaxplayer +");
        }
        Assert.Equal("4", Label("m_txtnumberplayer"));

        // The bot text and the stored bot number are separate checks: the text reads "6" after two
        // steps back, while one step on sets the stored count to 1.
        Run("UICreateRoom.ChangeNUmberBot2", "UICreateRoom.BackNumberBot", "UICreateRoom.BackNumberBot");
        Assert.Equal("6", create.m_txtnumberbot.text);
        Run("UICreateRoom.NextNumberBot");
        Assert.Equal(1, ManagerCorevalue.Instance.m_numberBotPVBot);
        Run("UICreateRoom.CheckPlaywithBot");
        Assert.True(ManagerCorevalue.Instance.m_isplayBot);
        Assert.True(Active("m_GroupMaxbot"));
    }

    [Fact]
    public void CreateOnlineRoomListsItForTheLobbyAndLoadsTheMap()
    {
        // Waiting 1.2 seconds gets past the lobby's connection delay, which the stored-name test
        // puts between 0.9 and 1.2 seconds.
        Run("wait 1.2", "APIConnect.CreateRoom", "type m_inputnamroom Den", "UICreateRoom.SellectMap 1");
        // Called directly, so the loading panel can be seen before the next command loads the map.
        Find<UICreateRoom>().CreateRoom(null);
        Assert.True(Obj("ImageLoading").transform.GetChild(0).gameObject.activeSelf);
        Run("");
        Assert.Equal("USA", Application.loadedLevelName);
        Room room = PhotonNetwork.room;
        Assert.Equal("Den", room.name);
        Assert.Equal(4, room.maxPlayers);
        // The start time matches the network time to one decimal place.
        Assert.Equal(PhotonNetwork.time, (double)room.customProperties["PropertyStartTime"], 1);
        Assert.Equal("0", room.customProperties["CountSWAT"]);
        // The lobby listing carries map, mode and both team counts but not the start time, so that
        // property stays inside the room.
        RoomInfo listed = PhotonNetwork.GetRoomList().Single();
        Assert.Equal(new object[] { "USA", "PVP", "0", "0" }, new[] { "C1", "C0", "CountSWAT", "CountTerrost" }.Select(k => listed.customProperties[k]));
        Assert.False(listed.customProperties.ContainsKey("PropertyStartTime"));
    }

    [Fact]
    public void CreateOfflineRoomMakesMyRoomWithBots()
    {
        Obj("ImageLoading").SetActive(false);
        Run("UIMenu.ShowGroup Offline", "UIPlayoffline.OpenObject CreateRoom", "UICreateRoom.SellectMap -1", "UICreateRoom.CreateRoomOfline");
        Assert.Equal("VietNam", Application.loadedLevelName);
        Assert.Equal("My room", PhotonNetwork.room.name);
        Assert.True(PhotonNetwork.offlineMode && PhotonNetwork.isMasterClient);
        Assert.True(ManagerCorevalue.Instance.m_isplayBot);
        Assert.Equal("VietNam", ManagerCorevalue.Instance.m_nameMap);
    }

    [Fact]
    public void LobbyConnectsWithTheStoredNameAndListsRooms()
    {
        // The name is stored before the lobby connects, so the connection picks it up.
        PlayerPrefs.SetString("NamePlayer", "Ann");
        OtherRoom("Alpha", "PVP", "USA", 4, 1);
        Run("wait 0.9");
        Assert.False(PhotonNetwork.connected);
        Run("wait 0.3");
        Assert.True(PhotonNetwork.connected);
        Assert.Equal("Ann", PhotonNetwork.playerName);
        Assert.False(Active("m_btReconnect"));
        Assert.Equal(new[] { "Alpha" }, Rows("m_txtNameRoom"));
        Assert.Equal(new[] { "USA" }, Rows("m_txtNameMap"));
        Assert.Equal(new[] { "PVP" }, Rows("m_txtmode"));

        Run("UIGroupOnline.PVBOT");
        Assert.True(ManagerCorevalue.Instance.m_isfindPVBot);
        // Choosing PVP clears the bot flag set just before, and Quicklyplay then joins the only
        // open room.
        Run("UIGroupOnline.PVP", "UIGroupOnline.Quicklyplay", "");
        Assert.False(ManagerCorevalue.Instance.m_isfindPVBot);
        Assert.Equal("Alpha", PhotonNetwork.room.name);
    }

    [Fact]
    public void LobbyShowsAFailedConnectionAndReconnects()
    {
        // With connections refused, the failure text and the reconnect button show after the
        // connect delay.
        PhotonCloud.m_refuse = true;
        Run("wait 1.2");
        Assert.Equal("Can't connect to server!", Label("m_txtconnect"));
        Assert.True(Active("m_btReconnect"));
        PhotonCloud.m_refuse = false;
        Run("UIGroupOnline.ConnectGame", "");
        Assert.True(PhotonNetwork.connected);
        Assert.False(Active("m_btReconnect"));

        // A disconnect brings the reconnect button back without any command being run.
        PhotonNetwork.Disconnect();
        Assert.True(Active("m_btReconnect"));
    }

    [Fact]
    public void LobbyShowsTheFullServerAndTheFailedCreatePanels()
    {
        PhotonCloud.m_full = true;
        Run("wait 1.2");
        Assert.True(Active("m_maxdccu"));
        PhotonCloud.m_full = false;
        // A room called Den already exists, so creating a second Den fails. The failure panel
        // shows, the loading panel hides and no room is joined.
        OtherRoom("Den", "PVP", "USA", 4, 1);
        Run("UIGroupOnline.ConnectGame", "", "APIConnect.CreateRoom", "type m_inputnamroom Den", "UICreateRoom.CreateRoom CreateRoom", "");
        Assert.True(Active("m_faineCreateRoom"));
        Assert.False(Obj("ImageLoading").transform.GetChild(0).gameObject.activeSelf);
        Assert.Null(PhotonNetwork.room);
    }

    [Fact]
    public void RoomListCountsSkipsClosedRoomsAndSorts()
    {
        OtherRoom("Alpha", "PVP", "USA", 4, 2);
        OtherRoom("Bravo", "PVBOT", "VietNam", 6, 1);
        OtherRoom("Charlie", "PVP", "Italia", 8, 2);
        Hashtable closed = Props("PVP", "USA");
        closed.Add("CloseRoom", "CLose");
        // A room marked with "CloseRoom" is left out of the list but still counted: the status
        // says 4 rooms while three rows are shown.
        PhotonCloud.AddRoom(PhotonHandler.BestRegionCodeInPreferences, "Closed", 4, closed, null, "c");
        PhotonCloud.SetPlayersOnMaster(PhotonHandler.BestRegionCodeInPreferences, 3);
        Run("wait 1.2");
        Assert.Equal("10 Users are online in 4 Rooms", Label("m_txtStatus"));
        Assert.Equal(new[] { "Alpha", "Bravo", "Charlie" }, Rows("m_txtNameRoom"));
        Assert.True(Obj("m_btJoin").GetComponent<Button>().interactable);

        Run("APIConnect.SortnameRoom ArrowName");
        Assert.Equal(new[] { "Charlie", "Bravo", "Alpha" }, Rows("m_txtNameRoom"));
        // A z component of 1 is a 180-degree turn about z: Euler z = 180 gives sin(90°) = 1 for z
        // and cos(90°) = 0 for w, so z times 180 is 180. This means the arrow flips for a
        // descending sort.
        Assert.Equal(180, Obj("ArrowName").transform.localRotation.z * 180, 0);
        Run("APIConnect.SortnameRoom ArrowName");
        Assert.Equal(new[] { "Alpha", "Bravo", "Charlie" }, Rows("m_txtNameRoom"));
        Run("APIConnect.SortnameMap ArrowMap");
        // Sorting by another column hides the name arrow. The first press sorts maps descending
        // and the second ascending.
        Assert.Equal(new[] { "VietNam", "USA", "Italia" }, Rows("m_txtNameMap"));
        Assert.False(Active("ArrowName"));
        Run("APIConnect.SortnameMap ArrowMap");
        Assert.Equal(new[] { "Italia", "USA", "VietNam" }, Rows("m_txtNameMap"));
        Run("APIConnect.SortnamePlayer ArrowPlayers");
        // Sorting by players compares the current count first, so both 2-player rooms come before
        // or after the 1-player room.
        Assert.Equal(new[] { "2/8", "2/4", "1/6" }, Rows("m_txtNumberplayer"));
        Run("APIConnect.SortnamePlayer ArrowPlayers");
        Assert.Equal(new[] { "1/6", "2/4", "2/8" }, Rows("m_txtNumberplayer"));
        Run("APIConnect.SortnameMode ArrowMode");
        Assert.Equal(new[] { "PVP", "PVP", "PVBOT" }, Rows("m_txtmode"));
        Run("APIConnect.SortnameMode ArrowMode");
        Assert.Equal(new[] { "PVBOT", "PVP", "PVP" }, Rows("m_txtmode"));

        // Typing a name into the room-name field and joining goes to that room, not to a selected
        // row.
        Run("type m_IFnameRoom Bravo", "APIConnect.JoinRoom", "");
        Assert.Equal("Bravo", PhotonNetwork.room.name);
    }

    [Fact]
    public void RoomListSaysWhenThereAreNoGames()
    {
        Run("wait 1.2");
        // With no rooms, the message keeps its line break and leading space, and random join is
        // disabled.
        Assert.Equal("No games available.\n Please Create room OR Change server", Label("m_txtNogame"));
        Assert.False(Obj("m_btRandomJoin").GetComponent<Button>().interactable);
        Run("APIConnect.CreateRoom");
        Assert.True(Active("CreateRoom"));
    }

    [Fact]
    public void RoomRowJoinsAndLoadsTheMastersMap()
    {
        // A 2/2 room's row says "Full" and cannot be joined. The other room's level argument,
        // "Italia", is what gets loaded on joining it.
        OtherRoom("Full", "PVP", "USA", 2, 2);
        OtherRoom("Open", "PVP", "Italia", 4, 1, "Italia");
        Run("wait 1.2");
        UiRoomInfo[] rows = Resources.FindObjectsOfTypeAll<UiRoomInfo>().Where(r => r.transform.parent != null).ToArray();
        Assert.Equal("Full", rows[0].m_txtbtJoin.text);
        Assert.False(rows[0].m_btJoin.interactable);
        Assert.Equal("1/4", Rows("m_txtNumberplayer")[1]);
        rows[1].JoinRoom();
        Assert.True(Obj("ImageLoading").transform.GetChild(0).gameObject.activeSelf);
        Run("");
        Assert.Equal("Open", PhotonNetwork.room.name);
        Assert.Equal("Italia", Application.loadedLevelName);
        // After the master's map loads, the message queue is left paused.
        Assert.False(PhotonNetwork.isMessageQueueRunning);
    }

    [Fact]
    public void RoomRowShowsAFailedJoin()
    {
        Room closing = OtherRoom("Open", "PVP", "Italia", 4, 1);
        Run("wait 1.2");
        // The room closes after it was listed, so the row's join fails on the server side.
        closing.open = false;
        Run("UiRoomInfo.JoinRoom", "");
        Assert.Null(PhotonNetwork.room);
        Assert.False(Obj("ImageLoading").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Obj("FaileJoin").transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void RegionPickerShowsAndSwitchesTheRegion()
    {
        Run("wait 1.2");
        Assert.Equal("Europe", Label("m_txtServerCurr"));
        Assert.StartsWith("Ping: ", Label("m_txtping"));
        // Called directly so the state mid-switch can be checked: neither the reconnect button nor
        // the failure text shows.
        Find<ChooseServer>().ChangerSever("jp");
        Assert.False(Active("m_btReconnect"));
        Assert.NotEqual("Can't connect to server!", Label("m_txtconnect"));
        Run("", "");
        // Two steps later the client is in Japan and the connecting effect is still shown.
        Assert.Equal(CloudRegionCode.jp, PhotonNetwork.networkingPeer.CloudRegion);
        Assert.Equal("Japan", Label("m_txtServerCurr"));
        Assert.False(Active("m_btReconnect"));
        Assert.True(Active("m_objEffectConneting"));
    }

    [Fact]
    public void RegionProbeVisitsEveryRegionAndReturnsToTheHost()
    {
        // Each probed count is one above what the test placed (2 in the SA room, 4 on the USW
        // master, none in US). The extra one matches the probing client being connected there.
        PhotonCloud.AddRoom(CloudRegionCode.sa, "South", 4, Props("PVP", "USA"), null, "a", "b");
        PhotonCloud.SetPlayersOnMaster(CloudRegionCode.usw, 4);
        Run("wait 1.2", "ChooseServer.CLickGetDataOtherServer");
        Assert.True(Active("m_imageWaitgetdata"));
        Assert.False(Active("BtServers"));
        // A 26-second wait lets the probe visit every region and reconnect to Europe, with the
        // server buttons back.
        Run("wait 26");
        Assert.Equal("(3 players Online , 1 Rooms)", Label("m_txtStatusSA"));
        Assert.Equal("(1 players Online , 0 Rooms)", Label("m_txtStatusUS"));
        Assert.Equal("(5 players Online , 0 Rooms)", Label("m_txtStatusUSW"));
        Assert.Equal(CloudRegionCode.eu, PhotonNetwork.networkingPeer.CloudRegion);
        Assert.True(PhotonNetwork.connected);
        Assert.True(Active("BtServers"));
        Assert.False(Active("m_btReconnect"));

        Run("ChooseServer.CLickGetDataOtherServer");
        Probing("USA, East");
        Run("");
        // Refusing connections while the probe reaches USA West leaves the client disconnected. A
        // further 3.2 seconds brings it back to Europe.
        PhotonCloud.m_refuse = true;
        Probing("USA, West");
        Run("");
        PhotonCloud.m_refuse = false;
        Assert.False(PhotonNetwork.connected);
        Run("wait 3.2");
        Assert.Equal(CloudRegionCode.eu, PhotonNetwork.networkingPeer.CloudRegion);
        Assert.Equal("Europe", Label("m_txtServerCurr"));
    }

    void Probing(string region)
    {
        // The 900-step cap ends the loop even if the label never names the region; the assertions
        // after it then fail instead of hanging.
        for (int i = 0; i < 900 && Label("m_txtgetdataStatus") != "Get data from server " + region + "..."; i++)
        {
            Run("");
        }
    }

    [Fact]
    public void MatchmakingCountdownFallsBackToABotRoom()
    {
        Run("wait 1.2", "UIMenu.ShowGamObject PanelMatchmaking", "UIMatchmaking.Matchmaking", "wait 1");
        // The countdown starts at 30, so one second in it shows 29. Cancelling puts it back to 30.
        Assert.Equal("29", Label("m_txtTimes"));
        Run("UIMatchmaking.CancelMatchmaking", "wait 2");
        Assert.Equal(30, Find<UIMatchmaking>().m_timeMatchmaking);
        Obj("ImageLoading").SetActive(false);
        // With no room found in 30 seconds, a 6-player PVBOT room on one of the listed maps is
        // made with 3 bots.
        Run("UIMatchmaking.Matchmaking", "wait 30", "");
        Assert.Contains(Application.loadedLevelName, Scenes.m_maps);
        Assert.Equal(6, PhotonNetwork.room.maxPlayers);
        Assert.Equal("PVBOT", PhotonNetwork.room.customProperties["C0"]);
        Assert.Equal(3, ManagerCorevalue.Instance.m_numberBotPVBot);
        Assert.Equal(3, Bs._Game.m_listplayer.Count(p => p.bot));
    }

    [Fact]
    public void MatchmakingCountdownJoinsARoomOnMultiplesOfThree()
    {
        Run("wait 1.2", "UIMenu.ShowGamObject PanelMatchmaking", "UIMatchmaking.Matchmaking", "wait 1");
        // The room appears one second in. At two seconds there is still no join, at three seconds
        // the join happens, so rooms are only tried when the countdown is on a multiple of three.
        OtherRoom("Alpha", "PVP", "USA", 4, 1);
        Run("wait 1");
        Assert.Null(PhotonNetwork.room);
        Run("wait 1");
        Assert.Equal("Alpha", PhotonNetwork.room.name);
    }

    [Fact]
    public void MatchmakingLoadsTheMapOnceAnotherSearcherIsIn()
    {
        Room room = OtherRoom("Alpha", "PVP", "VietNam", 4, 0);
        // Eve has no matchmaking status, so joining her room sets the local status to "1" but
        // stays on the Connect level.
        PhotonPlayer eve = PhotonCloud.AddPlayer(room, "Eve", new Hashtable());
        Run("wait 1.2", "Matchmaking.MathMakingClick", "");
        Assert.Equal("1", PhotonNetwork.player.customProperties[PlayerProperty.MatchmakingStatus]);
        Assert.Equal("Connect", Application.loadedLevelName);
        PhotonCloud.RemovePlayer(room, eve);
        // Replacing Eve with a player whose status is "1" makes the map load and stamps the room's
        // start time.
        PhotonCloud.AddPlayer(room, "Max", new Hashtable { { PlayerProperty.MatchmakingStatus, "1" } });
        Run("", "");
        Assert.Equal("VietNam", Application.loadedLevelName);
        Assert.True(room.customProperties.ContainsKey(RoomProperty.StartTime));
    }

    [Fact]
    public void MatchmakingCancelClearsThePlayersProperties()
    {
        Run("wait 1.2", "Matchmaking.MathMakingClick", "Matchmaking.Canncelmatchmaking");
        Assert.Empty(PhotonNetwork.player.customProperties);
    }

    [Fact]
    public void RoomDataCountsTeamsAndShowsTheOwnTeamsJoinButton()
    {
        Room room = OtherRoom("Alpha", "PVP", "USA", 6, 0);
        Run("wait 1.2", "UIGroupOnline.Quicklyplay", "");
        // Blue is counted under the terrorist label and red under SWAT. One blue against two red
        // gives "1 Player" and "2 Players". Only the local player's own team join button shows.
        PhotonNetwork.player.SetTeam(PunTeams.Team.blue);
        PhotonCloud.AddPlayer(room, "Max", new Hashtable()).SetTeam(PunTeams.Team.red);
        PhotonPlayer eve = PhotonCloud.AddPlayer(room, "Eve", new Hashtable());
        eve.SetTeam(PunTeams.Team.red);
        Run("UIMenu.ShowGamObject PanelRoomData");
        Assert.Equal("1 Player", Label("m_txtNumberTeamTErrorist"));
        Assert.Equal("2 Players", Label("m_numberTeamSwat"));
        Assert.True(Active("m_joindterroist"));
        Assert.False(Active("m_joinswat"));
        // Moving Eve to blue swaps the counts to 2 and 1 after one step.
        eve.SetTeam(PunTeams.Team.blue);
        Run("");
        Assert.Equal("2 Players", Label("m_txtNumberTeamTErrorist"));
        Assert.Equal("1 Player", Label("m_numberTeamSwat"));
    }
}
