/*
 * Drives the match scene through scripted UI calls and frame runs to check whole-match behaviour:
 * offline and online rooms, team and skin choice, bot counts, the HUD, the scoreboard, the timer
 * and end of match, exit rewards, disconnects, the kill feed, chat, tutorial tips, remote
 * smoothing and the path grid. Each test starts with the player name the constructor stores and
 * reaches a room through Offline or Online. It then issues Run commands and reads back labels,
 * active objects, the Photon room and player, the shared list Bs._Game.m_listplayer and
 * PlayerPrefs. Parts supplies first-Text and first-Image lookups for the scoreboard and kill-feed
 * checks.
 */
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests : SceneTest
{
    /// <summary>
    /// Stores the name before any test runs, so labels, PlayerView.PlayerName, chat lines and the
    /// logged player list all read Ann.
    /// </summary>
    public MatchTests()
    {
        PlayerPrefs.SetString("NamePlayer", "Ann");
    }

    /// <summary>
    /// Opens the Offline group, then the room form, then the offline create. The trailing empty
    /// command lets the scene run on before the checks, the same way later tests use Run("") after
    /// changing state.
    /// </summary>
    void Offline()
    {
        Run("UIMenu.ShowGroup Offline", "UIPlayoffline.OpenObject CreateRoom", "UICreateRoom.CreateRoomOfline", "");
    }

    /// <summary>
    /// Waits first so the connection can settle. With bots, the bot option is ticked after the room
    /// form opens and before the create call, so the room starts in bot mode.
    /// </summary>
    void Online(bool bots)
    {
        Run("wait 1.2", "APIConnect.CreateRoom");
        if (bots)
        {
            Run("UICreateRoom.CheckPlaywithBot");
        }
        Run("UICreateRoom.CreateRoom CreateRoom", "");
    }

    /// <summary>
    /// True while the in-match touch control component is enabled. Menus, the scoreboard and the
    /// end of a match switch it off, and closing them switches it back on.
    /// </summary>
    static bool TouchOn
    {
        get { return Obj("FPP-GAME-MAIN").GetComponent<DemoFppGameCS>().enabled; }
    }

    [Fact]
    public void PvpMatchStartsWithTheOnlineTeamPicker()
    {
        // A player-versus-player room shows the online team picker and no bot panel. The player
        // list starts empty because nobody has picked a team yet, and the map is written to the
        // room as map1.
        Online(false);
        Assert.Equal("Ann", Label("m_txtnameplayer"));
        Assert.True(Active("TeamOnline") && Active("m_btchooseteam"));
        Assert.False(Active("TeamOffline") || Active("m_tempvbot"));
        Assert.True(Bs._Game.m_modegamePlayPeople);
        Assert.Empty(Bs._Game.m_listplayer);
        Assert.Equal("Italia", PhotonNetwork.room.customProperties["map1"]);
    }

    [Fact]
    public void OfflineMatchStartsWithOneBotASideAndStoresTheMap()
    {
        // The offline room begins with one bot per side, listed Terrorists then CounterTerrorists.
        // The local Photon player is put on red before any skin is chosen.
        Offline();
        Assert.True(Active("TeamOffline"));
        Assert.False(Active("TeamOnline"));
        Assert.Equal("1", Label("m_txtnumberteam1Bot"));
        Assert.Equal("1", Label("m_txtnumberteam2Bot"));
        Assert.Equal(new[] { Team.Terrorists, Team.CounterTerrorists }, Bs._Game.m_listplayer.Select(p => p.team));
        Assert.Equal("Italia", PhotonNetwork.room.customProperties["map1"]);
        Assert.Equal(PunTeams.Team.red, PhotonNetwork.player.GetTeam());
    }

    [Fact]
    public void BotMatchPutsThePlayerOnCounterTerroristsAfterTheMasterAddsBots()
    {
        // In bot mode the master gets the bot panel instead of the team picker, two Terrorist bots
        // and the red team.
        Online(true);
        Assert.True(Active("m_tempvbot"));
        Assert.False(Active("m_btchooseteam") || Active("TeamOnline"));
        Assert.Equal(2, Bs._Game.m_listplayer.Count(p => p.bot && p.team == Team.Terrorists));
        Assert.Equal(PunTeams.Team.red, PhotonNetwork.player.GetTeam());

        // Picking skin 3 from the bot panel adds the only non-bot entry, on CounterTerrorists with
        // that skin, and closes both the panel and GroupAll.
        Run("UIIngame.SellectPlayerPlayPVBOT 3");
        PlayerView me = Bs._Game.m_listplayer.Single(p => !p.bot);
        Assert.Equal(new object[] { Team.CounterTerrorists, 3 }, new object[] { me.team, me.skin });
        Assert.False(Active("m_tempvbot") || Active("GroupAll"));
    }

    [Fact]
    public void JoiningABotRoomOfAnotherMasterTakesItsMode()
    {
        // Registers a room owned by another master whose C0 is PVBOT and C1 is USA. Quick play
        // joins it, so this client is not master, loads the USA level and switches to bot play. It
        // neither adds bots nor writes map1, unlike the creating clients in the other tests.
        PhotonCloud.AddRoom(PhotonHandler.BestRegionCodeInPreferences, "Bots", 6, new Hashtable { { "C0", "PVBOT" }, { "C1", "USA" } }, "USA", "Max");
        Run("wait 1.2", "UIGroupOnline.Quicklyplay", "", "");
        Assert.Equal("USA", Application.loadedLevelName);
        Assert.False(PhotonNetwork.isMasterClient);
        Assert.True(ManagerCorevalue.Instance.m_isplayBot);
        Assert.Empty(Bs._Game.m_listplayer);
        Assert.False(PhotonNetwork.room.customProperties.ContainsKey("map1"));
    }

    [Fact]
    public void ChoosingTeamAndSkinSpawnsThePlayer()
    {
        Online(false);
        // BtChooseteam toggles. The first call hides the picker and enables touch; the second
        // reopens it, disables touch and raises the camera's popup flag.
        Run("UIIngame.BtChooseteam");
        Assert.False(Active("TeamOnline"));
        Assert.True(TouchOn);
        Run("UIIngame.BtChooseteam");
        Assert.True(Active("TeamOnline"));
        Assert.False(TouchOn);
        Assert.True(Bs._ObsCamera.m_popupshow);

        // Choosing Terrorists puts the Photon player on blue, spawns the local Player and adds one
        // list entry holding the name, team and skin 2.
        Run("UIIngame.ChooseTeamTerrorist", "UIIngame.SellectPlayerTeamTerrorist 2");
        Assert.Equal(PunTeams.Team.blue, PhotonNetwork.player.GetTeam());
        Assert.NotNull(Bs._Player);
        PlayerView me = Bs._Game.m_listplayer.Single();
        Assert.Equal(new object[] { "Ann", Team.Terrorists, 2 }, new object[] { me.PlayerName, me.team, me.skin });
        Assert.False(Active("GroupAll"));

        // Switching to CounterTerrorists changes that same single entry instead of adding one.
        // FindObjectsOfTypeAll also counts inactive objects, so exactly one Player exists at all.
        Run("UIIngame.ChooseTeamCounterTerrorist", "UIIngame.SellectPlayerTeamCounterTerrorist 1");
        Assert.Equal(Team.CounterTerrorists, Bs._Game.m_listplayer.Single().team);
        Assert.Single(Resources.FindObjectsOfTypeAll<Player>());

        // Back returns to team selection with both skin groups hidden. Each ChangeTitle command
        // writes its text into the label named as its argument.
        Run("UIIngame.Back", "UIIngame.ChangeTitleChoosTeam m_txtstutus");
        Assert.True(Obj("GroupSelectTeam").activeSelf);
        Assert.False(Active("m_groupTerorists") || Active("m_groupCounterTerorists"));
        Assert.Equal("Choose Team", Label("m_txtstutus"));
        Run("UIIngame.ChangeTitleChoosCharracto m_txtstutus");
        Assert.Equal("Choose Character", Label("m_txtstutus"));
    }

    [Fact]
    public void OfflineBotsStayBetweenOneAndFiveATeam()
    {
        // Offline bots per team stay within 1 to 5. At one bot the back button is hidden, at five
        // the next button is hidden, and every add or remove updates both the label and the
        // entries in the list.
        Offline();
        Assert.False(Active("m_btbackteam1") || Active("m_btbackteam2"));
        // Four adds take team 1 from its starting single bot to the maximum of five.
        for (int i = 0; i < 4; i++)
        {
            Run("UIIngame.AddBotOffline 1");
        }
        Assert.Equal("5", Label("m_txtnumberteam1Bot"));
        Assert.False(Active("m_btNextteam1"));
        Assert.Equal(5, Bs._Game.m_listplayer.Count(p => p.team == Team.Terrorists));
        Run("UIIngame.Removebot 1");
        Assert.True(Active("m_btNextteam1"));
        // Three more removes after the first bring team 1 from four back down to the floor of one.
        Run("UIIngame.Removebot 1", "UIIngame.Removebot 1", "UIIngame.Removebot 1");
        Assert.Equal("1", Label("m_txtnumberteam1Bot"));
        Assert.False(Active("m_btbackteam1"));
        Assert.Equal(1, Bs._Game.m_listplayer.Count(p => p.team == Team.Terrorists));
        // Team 2 keeps the same floor: one add and one remove leave it at one. Team 1's new bot is
        // appended after the original two entries.
        Run("UIIngame.AddBotOffline 2", "UIIngame.AddBotOffline 1", "UIIngame.Removebot 2");
        Assert.Equal("1", Label("m_txtnumberteam2Bot"));
        Assert.Equal(new[] { Team.Terrorists, Team.CounterTerrorists, Team.Terrorists }, Bs._Game.m_listplayer.Select(p => p.team));
    }

    [Fact]
    public void HudShowsLifeArmorGunHeadshotAndCounts()
    {
        Offline();
        UIIngame hud = UIIngame.Instance;
        // Life 100 keeps the normal colour while 20 turns the label red. After -5 the label reads
        // 0, so negative life is shown as zero.
        Run("UIIngame.ChangervaluerLife 100");
        Assert.NotEqual(Color.red, hud.m_txtlife.color);
        Run("UIIngame.ChangervaluerLife 20");
        Assert.Equal(Color.red, hud.m_txtlife.color);
        // ChangerAvartatGun 31 shows only the gun 31 avatar of the three.
        Run("UIIngame.ChangervaluerLife 0", "UIIngame.ChangervaluerLife -5", "UIIngame.ChangervaluerArmor 40", "UIIngame.ChangerAvartatGun 31");
        Assert.Equal("0", hud.m_txtlife.text);
        Assert.Equal("40", hud.m_txtArmor.text);
        Assert.Equal(new[] { true, false, false }, new[] { hud.m_avatargun31, hud.m_avatargun43, hud.m_avatargun47 }.Select(g => g.activeSelf));
        // The headshot image is still up at 1.4 seconds and gone by 1.6.
        Run("UIIngame.ShowHeadShoot", "wait 1.4");
        Assert.True(hud.m_imageheadshoot.activeSelf);
        Run("wait 0.2");
        Assert.False(hud.m_imageheadshoot.activeSelf);
        // One added bot plus the starting one gives a Terrorist count of 2.
        Run("UIIngame.AddBotOffline 1", "UIIngame.ShowNumberPeople");
        Assert.Equal("2", Label("m_txtnumberTerrorist"));
    }

    [Fact]
    public void HudTellsOfPlayersAndCyclesCameraChatAndAds()
    {
        Online(false);
        // Max joining on blue is announced and counted as one Terrorist, matching blue for
        // Terrorists in the team-choice test.
        Run("other-player Max blue", "UIIngame.ShowNumberPeople");
        Assert.Equal("Welcom Player Max Connected game", Label("m_txtstutus"));
        Assert.Equal("1", Label("m_txtnumberTerrorist"));
        // Removing Max from the simulated cloud room needs one more run before the leave message
        // shows.
        PhotonCloud.RemovePlayer(PhotonNetwork.room, PhotonNetwork.otherPlayers[0]);
        Run("");
        Assert.Equal("WTF! Player Max Disconnected game", Label("m_txtstutus"));

        // One press gives thirdPerson, and four presses from the start land on thirdPerson2.
        Run("UIIngame.ChangeCameraMode");
        Assert.Equal(CamMode.thirdPerson, Bs._ObsCamera.m_cammode);
        Run("UIIngame.ChangeCameraMode", "UIIngame.ChangeCameraMode", "UIIngame.ChangeCameraMode");
        Assert.Equal(CamMode.thirdPerson2, Bs._ObsCamera.m_cammode);
        // SHowChat toggles the chat group, and each adsShow raises the interstitial count by one.
        Run("UIIngame.SHowChat m_groupchat");
        Assert.True(Active("m_groupchat"));
        Run("UIIngame.SHowChat m_groupchat");
        Assert.False(Active("m_groupchat"));
        int ads = AdmobControl.Instance.m_interstitials;
        Run("UIIngame.adsShow");
        Assert.Equal(ads + 1, AdmobControl.Instance.m_interstitials);
    }

    [Fact]
    public void ScoreboardListsEachPlayerUnderTheirTeam()
    {
        Online(false);
        // Ann on Terrorists and Max on red each fill one row. Eve, with no team, appears on
        // neither side.
        Run("UIIngame.ChooseTeamTerrorist", "UIIngame.SellectPlayerTeamTerrorist 1", "other-player Max red", "other-player Eve none");
        Run("UIIngame.SHowScore ScoreBoard");
        Assert.True(Active("ScoreBoard"));
        Assert.False(TouchOn);
        UIBoadScore board = UIIngame.Instance.m_boadscore;
        Assert.Equal(new[] { "Ann" }, Names(board.m_posSpawnTeamTerroist));
        Assert.Equal(new[] { "Max" }, Names(board.m_posSpawTeamCounter));
        // The local player's own row text is yellow.
        Text mine = board.m_posSpawnTeamTerroist.GetChild(0).GetComponentInChildrenText();
        Assert.Equal(Color.yellow, mine.color);

        // Two more toggles close and reopen the board without duplicating rows. A fourth toggle
        // closes it and restores touch.
        Run("UIIngame.SHowScore ScoreBoard", "UIIngame.SHowScore ScoreBoard");
        Assert.Single(Names(board.m_posSpawnTeamTerroist));
        Run("UIIngame.SHowScore ScoreBoard");
        Assert.False(Active("ScoreBoard"));
        Assert.True(TouchOn);
    }

    /// <summary>
    /// Collects the row texts under a team anchor in child order, skipping inactive rows so only
    /// shown names count.
    /// </summary>
    static string[] Names(Transform anchor)
    {
        return Enumerable.Range(0, anchor.childCount).Select(i => anchor.GetChild(i)).Where(t => t.gameObject.activeInHierarchy).Select(t => t.GetComponentInChildrenText().text).ToArray();
    }

    [Fact]
    public void TimerCountsDownTurnsRedAndEndsTheMatch()
    {
        Offline();
        Run("UIIngame.SellectPlayerTeamCounterTerrorist 1");
        // The label reads 4:59 once the player spawns. The test advances the clock by moving the
        // room's start time into the past.
        Assert.Equal("e 4:59", Label("m_txtTimeGame"));
        Room room = PhotonNetwork.room;
        // The expected labels fit a five-minute countdown shown in whole seconds: 300 − 54.5 =
        // 245.5 reads 4:05, and 300 − 289.5 = 10.5 reads 0:10. At that point the label is red and
        // the countdown sound has played.
        room.SetCustomProperties(new Hashtable { { RoomProperty.StartTime, PhotonNetwork.time - 54.5 } });
        Run("");
        Assert.Equal("e 4:05", Label("m_txtTimeGame"));
        room.SetCustomProperties(new Hashtable { { RoomProperty.StartTime, PhotonNetwork.time - 289.5 } });
        Run("");
        Assert.Equal("e 0:10", Label("m_txtTimeGame"));
        Assert.Equal(Color.red, Obj("m_txtTimeGame").GetComponent<Text>().color);
        Assert.Same(SoundManager.Instance.m_soundcountime, SoundManager.Instance.m_audisource.lastPlayed);

        // With CTScore 3 and the player on CounterTerrorists, the end after ten more seconds
        // records a PVBOT win and one played match. It also shows zero gold, pauses time, marks
        // the room closed and shows one interstitial.
        UIIngame.Instance.CTScore = 3;
        int ads = AdmobControl.Instance.m_interstitials;
        Run("wait 10");
        Assert.True(ManagerCorevalue.Instance.m_EndGameOnline);
        Assert.True(Active("ScoreBoard") && Active("m_imageSpawWin") && Active("m_PanelExitEndGame"));
        Assert.Same(Bs._Game.ctwin, Bs._ObsCamera.audio.lastPlayed);
        Assert.Equal(3, UIIngame.Instance.m_boadscore.m_listgame.Count);
        Assert.Equal(1, PlayerPrefs.GetInt("WinPVBOT"));
        Assert.Equal(1, PlayerPrefs.GetInt("Played"));
        Assert.Equal("+ 0$", Label("m_txtGoldEarnEndGame"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(TouchOn || Active("m_btchooseteam") || Active("m_btExit"));
        Assert.Equal("CLose", room.customProperties["CloseRoom"]);
        Assert.False(room.open);
        Assert.Equal(ads + 1, AdmobControl.Instance.m_interstitials);

        // Leaving restores the time scale, loads Connect and clears the end-of-match flag.
        Run("TimeSever.Exitgame", "");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Connect", Application.loadedLevelName);
        Assert.False(ManagerCorevalue.Instance.m_EndGameOnline);
    }

    [Theory]
    [InlineData("SellectPlayerTeamCounterTerrorist", 1, "m_ImageTerrorsitwin", "twin")]
    [InlineData("SellectPlayerTeamTerrorist", 0, "m_imageNowin", null)]
    [InlineData("SellectPlayerTeamCounterTerrorist", 0, "m_imageNowin", null)]
    public void TimerEndCountsALossOrADrawAsNoWin(string choose, int tScore, string image, string sound)
    {
        // Each row ends the timer at once by moving the start 300 seconds back. A CounterTerrorist
        // losing to TScore 1 sees the Terrorist-win image and hears twin. A 0 score on either side
        // shows the no-win image with no sound, and no row adds a win.
        Online(false);
        Run("UIIngame." + choose + " 1");
        UIIngame.Instance.TScore = tScore;
        PhotonNetwork.room.SetCustomProperties(new Hashtable { { RoomProperty.StartTime, PhotonNetwork.time - 300 } });
        Run("");
        Assert.True(Active(image));
        Assert.Equal(sound, Bs._ObsCamera.audio.lastPlayed?.name);
        Assert.Equal(0, PlayerPrefs.GetInt("WinPVP") + PlayerPrefs.GetInt("WinPVBOT"));
    }

    [Theory]
    [InlineData(275, 1, 2)]
    [InlineData(274, 1, 1)]
    [InlineData(500000, 99, 99)]
    public void ExitSavesTheEarningsAndLevelsUpOnTheNextLevelsNeed(float exp, int start, int level)
    {
        // Gold ends at 50 + 300 = 350. Exp 275 + 25 reaches 300, the level 2 need the profile bar
        // shows in MenuTests, so level 1 becomes 2; 274 reaches only 299 and stays at 1. Level 99
        // stays 99 whatever the exp.
        PlayerPrefs.SetInt("Gold", 50);
        PlayerPrefs.SetInt("Level", start);
        PlayerPrefs.SetFloat("ExpCurrent", exp);
        Offline();
        Run("UIIngame.SellectPlayerTeamCounterTerrorist 1");
        PlayerView me = Bs._Game.m_listplayer.Single(p => !p.bot);
        // Score and deaths are set directly, and ShowScore refreshes them before the exit panel
        // computes earnings.
        me.PlayerScore = 3;
        me.PlayerDeaths = 2;
        Bs._Game.ShowScore();
        Run("UIIngame.ShowPanelexit");
        Assert.Equal("+ 300$", Label("m_txtGoldEarn"));
        Assert.Equal("+25EXP", Label("m_txtexpEarn"));
        Assert.False(TouchOn);
        // Declining to exit restores touch and clears the camera's popup flag.
        Run("UIIngame.ButoonNoExit");
        Assert.True(TouchOn);
        Assert.False(Bs._ObsCamera.m_popupshow);

        // ExitGame saves gold, level, kills and deaths, adds the exp, loads Connect and clears the
        // click-exit flag.
        Run("UIIngame.ExitGame", "");
        Assert.Equal(new[] { 350, level, 3, 2 }, new[] { "Gold", "Level", "Kill", "Deaths" }.Select(PlayerPrefs.GetInt));
        Assert.Equal(exp + 25, PlayerPrefs.GetFloat("ExpCurrent"));
        Assert.Equal("Connect", Application.loadedLevelName);
        Assert.Equal("350", Label("Gold"));
        Assert.False(ManagerCorevalue.Instance.m_isdcgameclickexit);
    }

    [Fact]
    public void ADropDuringAMatchReturnsToTheReconnectPanel()
    {
        // A drop mid-match loads Connect with the reconnect group shown. With m_exitnoclick set, a
        // drop still loads Connect and clears both exit flags.
        Online(false);
        PhotonNetwork.Disconnect();
        Run("");
        Assert.Equal("Connect", Application.loadedLevelName);
        Assert.True(Active("m_groupldcroom"));

        Online(false);
        ManagerCorevalue.Instance.m_exitnoclick = true;
        PhotonNetwork.Disconnect();
        Run("");
        Assert.Equal("Connect", Application.loadedLevelName);
        Assert.False(ManagerCorevalue.Instance.m_isdcgameclickexit || ManagerCorevalue.Instance.m_exitnoclick);
    }

    [Fact]
    public void KillFeedShowsALineForThreeAndAHalfSeconds()
    {
        Offline();
        // Four kills are spawned but the feed holds three lines. The first child is the first
        // kill, and its private killer and victim texts are read through reflection.
        UIIngame.Instance.m_showtxtkill.SpawnText("Ann", "Bot 1", 43);
        UIIngame.Instance.m_showtxtkill.SpawnText("Ann", "Bot 2", 7);
        UIIngame.Instance.m_showtxtkill.SpawnText("Bot 1", "Ann", 31);
        UIIngame.Instance.m_showtxtkill.SpawnText("Bot 2", "Ann");
        Transform feed = Obj("m_posspawn").transform;
        Assert.Equal(3, feed.childCount);
        UITextKill line = feed.GetChild(0).GetComponent<UITextKill>();
        Assert.Equal(new[] { "Ann", "Bot 1" }, new[] { "m_txtkiller", "m_txtdie" }.Select(f => ((Text)typeof(UITextKill).GetField(f, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(line)).text));
        // The three lines' sprite names are compared in child order.
        Assert.Equal(new[] { "imggun43", "m_imggun31", "imggun47" }, Enumerable.Range(0, 3).Select(i => feed.GetChild(i).GetComponentInChildrenImage().sprite.name));
        // A line lives between 3.4 and 3.6 seconds, and expired lines are removed rather than
        // hidden, since childCount drops to 0.
        Run("wait 3.4");
        Assert.True(line.gameObject.activeSelf);
        Run("wait 0.2");
        Assert.Equal(0, feed.childCount);
    }

    [Fact]
    public void ChatSendsAChosenOrTypedLineToTheRoom()
    {
        Offline();
        // A chosen line is sent prefixed with the name and closes chat. Enter before anything is
        // typed leaves the last line unchanged, and typed text is then sent.
        Run("UIIngame.SHowChat m_groupchat", "UIChat.ButoonChat gg");
        Assert.False(Active("m_groupchat"));
        Assert.Equal("Ann: gg", Bs._Game.m_txtchat.text);
        Run("UIChat.BTEnter");
        Assert.Equal("Ann: gg", Bs._Game.m_txtchat.text);
        Run("type m_inputchat hello all", "UIChat.BTEnter");
        Assert.Equal("Ann: hello all", Bs._Game.m_txtchat.text);
    }

    [Fact]
    public void TutorialTipsFollowTheChosenTeam()
    {
        Online(false);
        // Tips advance step by step: B1 before choosing, B2 after the Terrorist team, and B3 with
        // the hand and tip 4 button after a skin. Tip 4 then stores Help as 1 and closes after two
        // seconds.
        Assert.True(Active("m_listB1"));
        Run("UIIngame.ChooseTeamTerrorist");
        Assert.True(Active("m_listB2TeamT"));
        Assert.False(Active("m_listB1"));
        Run("UIIngame.SellectPlayerTeamTerrorist 1");
        Assert.True(Active("m_listB3TeamT") && Active("m_handGroup") && Active("m_btchecktip4"));
        Run("UIHelpControll.ShowTip4");
        Assert.True(Active("m_listB4TeamT"));
        Assert.Equal(1, PlayerPrefs.GetInt("Help"));
        Run("wait 2");
        Assert.False(Active("m_listB4TeamT") || Active("m_btchecktip4"));

        // With Help stored, the next online match skips the first tip.
        Run("UIIngame.ExitGame", "");
        Online(false);
        Assert.True(UIIngame.Instance != null);
        Assert.False(Active("m_listB1"));
    }

    [Fact]
    public void RoomCountersAddOneToTheTeam()
    {
        Online(false);
        // Each call adds one to that team's room counter, stored as a string. Two calls for team 1
        // give CountSWAT 2 and one call for team 2 gives CountTerrost 1.
        Run("UIIngame.AddRoomPropertyNumberPeople 1", "UIIngame.AddRoomPropertyNumberPeople 1", "UIIngame.AddRoomPropertyNumberPeople 2");
        Assert.Equal("2", PhotonNetwork.room.customProperties["CountSWAT"]);
        Assert.Equal("1", PhotonNetwork.room.customProperties["CountTerrost"]);
    }

    [Fact]
    public void RemoteCopySnapsToTheFirstUpdateThenEases()
    {
        Offline();
        Run("UIIngame.SellectPlayerTeamCounterTerrorist 1");
        GameObject mine = Obj("Ann1001");
        // A copy marked as not mine acts as the remote view of the player. The first update snaps
        // it to 6; the next moves it only part way toward 12, while the owned object keeps its own
        // position.
        GameObject copy = (GameObject)Object.Instantiate(mine, Vector3.zero, Quaternion.identity);
        copy.GetComponent<PhotonView>().isMine = false;
        mine.transform.position = new Vector3(6, 0, 0);
        Run("");
        Assert.Equal(6, copy.transform.position.x);
        mine.transform.position = new Vector3(12, 0, 0);
        Run("");
        Assert.InRange(copy.transform.position.x, 6.1f, 11.9f);
        Assert.Equal(12, mine.transform.position.x);
    }

    [Fact]
    public void CameraFollowsThePlayersRotationAndTextFades()
    {
        Offline();
        // The camera takes the player's rotation on the next run. The status text is still shown
        // at 4 seconds, hidden at 5 with alpha near 0.3, and a join message shows it again.
        Quaternion turned = Quaternion.Euler(new Vector3(0, 90, 0));
        Obj("player").transform.rotation = turned;
        Run("");
        Assert.Equal(turned, Obj("Camera").transform.rotation);
        Run("wait 4");
        Assert.True(Active("m_txtstutus"));
        Run("wait 1");
        Assert.False(Active("m_txtstutus"));
        Assert.InRange(Obj("m_txtstutus").GetComponent<Text>().color.a, 0.29f, 0.31f);
        Run("other-player Max red");
        Assert.True(Active("m_txtstutus"));
    }

    [Fact]
    public void PathGridIsBuiltFromTheLevelString()
    {
        Offline();
        PathGrid.Node[,] map = Find<PathGrid>().map;
        // The node types at chosen cells, and map[5,2] storing y as 2, show the grid is indexed
        // [x, y].
        Assert.Equal(new[] { 'a', 'b', 'x', 'x', '-' }, new[] { map[1, 2], map[5, 2], map[3, 1], map[3, 3], map[6, 4] }.Select(n => n.type));
        Assert.Equal(2, map[5, 2].y);
    }

    [Fact]
    public void PlayerListIsLoggedAtStart()
    {
        // Quick play joins the listed room Alpha holding one player, and the printed log carries
        // the room's player line followed by Ann.
        Run("wait 1.2", "other-room Alpha PVP USA 1/4", "UIGroupOnline.Quicklyplay");
        Assert.Contains("Alpha player 1\nAnn", Printed("", ""));
    }
}

/// <summary>
/// Return the first Text or Image found among a transform's direct children only. First throws when
/// no direct child has one.
/// </summary>
static class Parts
{
    public static Text GetComponentInChildrenText(this Transform t)
    {
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).GetComponent<Text>()).First(x => x != null);
    }

    public static Image GetComponentInChildrenImage(this Transform t)
    {
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).GetComponent<Image>()).First(x => x != null);
    }
}
