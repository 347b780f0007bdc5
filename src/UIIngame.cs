/*
 * Drives the in-match HUD and menus of a Photon room: team and skin choice, offline bot counts,
 * health, armor and weapon icons, team headcounts, the scoreboard, and the exit panels that total
 * the match reward. Awake sets the static instance and picks the team panel from the offline flag
 * and the room's C0 property ("PVP" or "PVBOT"). Most popups pause play the same way: they disable
 * the DemoFppGameCS component on the FPP-GAME-MAIN object and set Bs._ObsCamera.m_popupshow, and
 * closing them reverses both. Rewards are worked out by ShowEarnIngame and saved to PlayerPrefs
 * only by ExitGame, so one of the exit panels must be shown before ExitGame runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIIngame : Photon.MonoBehaviour
{
    public static UIIngame m_instance;

    private TeamSelectGui m_teamSelectGui;
    public UIBoadScore m_boadscore;
    private bool m_ishowscore;

    public UIShowTextKill m_showtxtkill;

    public int TScore;
    public int CTScore;

    [SerializeField]
    private GameObject m_TeamOnline, m_Teamoffline, m_tempvbot;

    /// <summary>
    /// Bots per side in the offline setup, changed only by AddBotOffline and Removebot and shown in
    /// m_txtnumberteam1Bot and m_txtnumberteam2Bot.
    /// </summary>
    private int m_numberbotTeamTerrorist;

    private int m_numberbotTeamSwat;

    public GameObject m_btbackteam1, m_btbackteam2, m_btNextteam1, m_btNextteam2;
    public Text m_txtnumberteam1Bot, m_txtnumberteam2Bot;

    /// <summary>
    /// Set by ShowEarnIngame, together with kill and deads, and added to the saved totals by
    /// ExitGame; all of them stay zero until an exit panel has been shown.
    /// </summary>
    private int m_goldEarn, m_expearn;

    [SerializeField]
    private Text m_txtexpEarn, m_txtGoldEarn, m_txtexpEarnEndGame, m_txtGoldEarnEndGame;

    private int kill, deads;

    [SerializeField]
    private GameObject m_ChooseteamOffline, m_chooseTeampvp;

    /// <summary>
    /// Team panel that BtChooseteam toggles. Awake sets it for PVP and offline play; in PVBOT it
    /// stays unset, and the team button is hidden instead.
    /// </summary>
    private GameObject m_chooseteamcurre;
    public GameObject m_imageRip;
    public GameObject m_PanelExit;
    public GameObject m_PanelExitEndGame;
    public GameObject m_btExit;

    public UIHelpControll m_help;

    [SerializeField]
    private bool m_ishelpbool;

    private bool m_showChat;

    public Text m_txtPing;

    public bool m_isFirstChooseTeamOffline;

    [SerializeField]
    private Text m_txtstutus;

    public Text m_txtlife, m_txtArmor, m_txtbuleetcurr, m_bullettotal, m_txtscoreteam1, m_txtscoreteam2, m_txtnameplayer;

    [SerializeField]
    private Text m_txtnumberTerrorist, m_txtnumberCounterTerrorist;

    public GameObject m_avatargun43, m_avatargun47, m_avatargun31;
    public GameObject m_imageheadshoot;
    public GameObject m_groupsellectTeam, m_groupTerorists, m_groupCounterTerorists, m_groupAll;

    public static UIIngame Instance
    {
        get { return m_instance; }
    }

    void Awake()
    {
        // GetInt returns 0 when the key is missing, so a first run also turns on the help tips
        // shown after team and skin choices.
        if (PlayerPrefs.GetInt("Help") == 0)
        {
            m_ishelpbool = true;
        }
        else
        {
            m_ishelpbool = false;
        }

        ManagerCorevalue.Instance.m_isdcgameclickexit = false;
        m_instance = this;


        m_txtnameplayer.text = PhotonNetwork.playerName;
        m_teamSelectGui = FindObjectOfType<TeamSelectGui>();
        // Only non-master clients learn bot mode from the room's C0 property here; the room
        // creator has the flag set already, as UIMatchmaking.CrateRoom does.
        if (!PhotonNetwork.isMasterClient)
        {
            if (PhotonNetwork.room.customProperties["C0"].ToString() == "PVBOT")
            {
                ManagerCorevalue.Instance.m_isplayBot = true;

            }
        }

        // Each online branch tests !m_isplayOffline first, so an offline session never reaches the
        // C0 lookup through them.
        if (!ManagerCorevalue.Instance.m_isplayOffline && PhotonNetwork.room.customProperties["C0"].ToString() == "PVP")
        {

            m_TeamOnline.SetActive(true);
            m_Teamoffline.SetActive(false);
            m_tempvbot.SetActive(false);
            m_btchooseteam.SetActive(true);
            m_chooseteamcurre = m_chooseTeampvp;
        }
        else if (ManagerCorevalue.Instance.m_isplayOffline)
        {

            m_TeamOnline.SetActive(false);
            m_Teamoffline.SetActive(true);
            m_tempvbot.SetActive(false);
            m_btchooseteam.SetActive(true);
            m_chooseteamcurre = m_ChooseteamOffline;

        }

        else if (!ManagerCorevalue.Instance.m_isplayOffline && PhotonNetwork.room.customProperties["C0"].ToString() == "PVBOT")
        {
            // Only the master adds the PVBOT bots, so they are created once for the room.
            if (PhotonNetwork.isMasterClient)
            {
                Bs._TeamSelectGui.AddBot(ManagerCorevalue.Instance.m_numberBotPVBot);
            }
            m_TeamOnline.SetActive(false);
            m_Teamoffline.SetActive(false);
            m_tempvbot.SetActive(true);
            m_btchooseteam.SetActive(false);

        }
        #region Tesst
        // In Photon offline mode the local client is the master, so each side starts with one bot,
        // which AddBotOffline counts and displays.
        if (PhotonNetwork.isMasterClient)
        {
            if (PhotonNetwork.offlineMode)
            {
                AddBotOffline(1);
                AddBotOffline(2);
            }
        }
        #endregion
    }

    // Use this for initialization
    void Start()
    {
        // In bot mode both team groups are hidden and the player goes straight to the
        // counter-terrorist side, with no team picker.
        if (ManagerCorevalue.Instance.m_isplayBot)
        {
            HidenAllOBJ();
            m_teamSelectGui.ChosseTeamCounterTerrorist();

        }

    }

    public void ChangeCameraMode()
    {
        Bs._ObsCamera.ChangeCameraMode();
    }

    public void SHowChat(GameObject g)
    {
        // Visibility follows this flag, not g's current state, so each call flips whatever this
        // method last did.
        m_showChat = !m_showChat;
        if (m_showChat)
        {

            g.SetActive(true);
        }
        else
        {
            g.SetActive(false);
        }
    }

    public void ExitGame()
    {
        //Save data
        int m_goldold = PlayerPrefs.GetInt("Gold");

        // Adds the gold and exp from the last ShowEarnIngame call. The level check below raises
        // the level by at most one per call: stored Level 2 with 500 exp and entry 3 needing 400
        // gives Level 3, even if entry 4's threshold is also met.
        m_goldold += m_goldEarn;
        PlayerPrefs.SetInt("Gold", m_goldold);
        float m_expOld = PlayerPrefs.GetFloat("ExpCurrent");
        m_expOld += m_expearn;
        PlayerPrefs.SetFloat("ExpCurrent", m_expOld);
        // Reads the entry for the next level (stored level + 1); at the last listed level there is
        // none, and the level stays.
        int m_level = PlayerPrefs.GetInt("Level") + 1;
        if (m_level < LevelConfig.Instance.m_listdatalevel.Count && m_expOld >= LevelConfig.Instance.m_listdatalevel[m_level].m_expNeed)
        {
            int m_levelnow = PlayerPrefs.GetInt("Level");
            m_levelnow++;
            PlayerPrefs.SetInt("Level", m_levelnow);
        }
        int m_killold = PlayerPrefs.GetInt("Kill");
        int m_deathold = PlayerPrefs.GetInt("Deaths");
        m_killold += kill;
        m_deathold += deads;
        PlayerPrefs.SetInt("Kill", m_killold);
        PlayerPrefs.SetInt("Deaths", m_deathold);

        PlayerPrefs.Save();
        ManagerCorevalue.Instance.m_exitnoclick = true;
        PhotonNetwork.LeaveRoom();
    }

    public void SHowScore(GameObject g)
    {
        // The flag flips on every call, while the branch itself depends only on whether g is
        // active.
        m_ishowscore = !m_ishowscore;
        if (!g.activeInHierarchy)
        {
            GameObject demofpp = GameObject.Find("FPP-GAME-MAIN").gameObject;

            if (demofpp != null)
            {
                demofpp.GetComponent<DemoFppGameCS>().enabled = false;


            }

            g.SetActive(true);
            // The scoreboard is filled after the panel is made active.
            Bs._Game.ShowScore();
            Bs._ObsCamera.m_popupshow = true;
        }
        else
        {
            GameObject demofpp = GameObject.Find("FPP-GAME-MAIN").gameObject;

            if (demofpp != null)
            {
                demofpp.GetComponent<DemoFppGameCS>().enabled = true;


            }


            g.SetActive(false);
            Bs._ObsCamera.m_popupshow = false;
        }
    }

    public void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        // The status text is shown on each join or leave and is not hidden again here.
        m_txtstutus.SetActive(true);
        m_txtstutus.text = "Welcom Player " + player.name.ToString() + " Connected game";
    }

    public void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        m_txtstutus.SetActive(true);
        m_txtstutus.text = "WTF! Player " + player.name.ToString() + " Disconnected game";
    }

    public void ChangervaluerArmor(int m_value)
    {
        m_txtArmor.text = m_value.ToString();
    }

    public void ChangervaluerLife(int m_valuelife)
    {
        // At 20 or below the text turns red. A negative value leaves the last number on screen,
        // but still turns the text red.
        if (m_valuelife <= 20)
        {
            m_txtlife.color = Color.red;
        }
        if (m_valuelife >= 0)
        {
            m_txtlife.text = m_valuelife.ToString();
        }
    }

    public void ChangerAvartatGun(int m_idgun)
    {

        // All three icons are hidden first so at most one shows; any id other than 43, 47 or 31
        // leaves none visible.
        m_avatargun43.SetActive(false);
        m_avatargun31.SetActive(false);
        m_avatargun47.SetActive(false);
        switch (m_idgun)
        {
            case 43:
                m_avatargun43.SetActive(true);
                break;

            case 47:
                m_avatargun47.SetActive(true);
                break;

            case 31:
                m_avatargun31.SetActive(true);
                break;
        }
    }

    public void ShowNumberPeople()
    {
        int m_terroist = 0, m_counterterroi = 0;
        if (PhotonNetwork.room.playerCount > 0)
        {
            // Blue players count as terrorists and red as counter-terrorists; players with neither
            // team are not counted.
            foreach (var item in PhotonNetwork.playerList)
            {
                if (item.GetTeam() == PunTeams.Team.blue)
                {
                    m_terroist++;
                }
                if (item.GetTeam() == PunTeams.Team.red)
                {
                    m_counterterroi++;
                }
            }
        }
        // With bots, the terrorist count comes from Bs._Game.ReturnTerroist, while the
        // counter-terrorist count still counts players only.
        if (Bs._Game.m_modegamePlayPeople)
        {
            m_txtnumberTerrorist.text = m_terroist.ToString();
            m_txtnumberCounterTerrorist.text = m_counterterroi.ToString();
        }
        else
        {
            m_txtnumberTerrorist.text = Bs._Game.ReturnTerroist().ToString();
            m_txtnumberCounterTerrorist.text = m_counterterroi.ToString();

        }
    }

    public void Showplayerplayeoffline(int teamterroist, int teamswat)
    {
        m_txtnumberTerrorist.text = teamterroist.ToString();
        m_txtnumberCounterTerrorist.text = teamswat.ToString();
    }
    public void ShowHeadShoot()
    {
        // Each call starts its own 1.5-second timer, so two quick headshots hide the image when
        // the first timer ends.
        m_imageheadshoot.SetActive(true);
        StartCoroutine(hiden());
    }

    public void ShowPanelexit()
    {
        m_PanelExit.SetActive(true);
        ShowEarnIngame(m_txtGoldEarn, m_txtexpEarn);
    }

    public void PaneExitEndGame()
    {
        // Same reward calculation as ShowPanelexit, written to the end-game texts, and the exit
        // button is hidden as well.
        m_PanelExitEndGame.SetActive(true);
        m_btExit.SetActive(false);
        ShowEarnIngame(m_txtGoldEarnEndGame, m_txtexpEarnEndGame);
    }

    IEnumerator hiden()
    {
        yield return new WaitForSeconds(1.5f);
        m_imageheadshoot.SetActive(false);
    }

    void HidenAllOBJ()
    {
        m_groupCounterTerorists.SetActive(false);
        m_groupTerorists.SetActive(false);
    }

    public void HidenGameObject(GameObject g)
    {
        m_ishowscore = false;
        g.SetActive(false);
    }

    public void CloseGameObject(GameObject gg)
    {
        m_ishowscore = false;
        if (m_chooseteamcurre != null)
        {
            m_chooseteamcurre.SetActive(false);
        }
        if (gg != null)
        {
            gg.SetActive(false);

        }
    }

    /// <summary>
    /// Matches CloseGameObject except that m_ishowscore is left unchanged.
    /// </summary>
    public void CloseGameObjectPanelScore(GameObject gg)
    {

        if (m_chooseteamcurre != null)
        {
            m_chooseteamcurre.SetActive(false);
        }
        if (gg != null)
        {
            gg.SetActive(false);

        }
    }
    public void Hidenscore(GameObject h)
    {
        // Closes the scoreboard fully: team groups hidden, flag cleared, panel hidden and player
        // control resumed.
        HidenAllOBJ();
        m_ishowscore = false;
        h.SetActive(false);
        GameObject demofpp = GameObject.Find("FPP-GAME-MAIN").gameObject;

        if (demofpp != null)
        {
            demofpp.GetComponent<DemoFppGameCS>().enabled = true;


        }
        Bs._ObsCamera.m_popupshow = false;
    }

    public void ShowGameObject(GameObject g)
    {


        // Both team groups are hidden first, so only the group passed in stays open.
        HidenAllOBJ();
        g.SetActive(true);
    }

    public void ChooseTeamTerrorist()
    {
        m_teamSelectGui.ChosseTeamTerrorist();
        // The help tip uses idteam 1 for the terrorist side and 2 for the counter-terrorist side.
        if (m_ishelpbool)
        {
            m_help.idteam = 1;
            m_help.ShowTip2();

        }
    }

    public void BtChooseteam()
    {

        // Opening the team panel pauses control through ShowOrHidenTouch(0), and closing it
        // resumes control through ShowOrHidenTouch(1).
        if (!m_chooseteamcurre.activeInHierarchy)
        {
            m_chooseteamcurre.SetActive(true);
            ShowOrHidenTouch(0);

        }
        else
        {
            m_chooseteamcurre.SetActive(false);
            ShowOrHidenTouch(1);
        }
    }


    public void ChooseTeamCounterTerrorist()
    {
        m_teamSelectGui.ChosseTeamCounterTerrorist();
        if (m_ishelpbool)
        {
            m_help.idteam = 2;
            m_help.ShowTip2();

        }
    }
    public void Back()
    {
        m_groupsellectTeam.SetActive(true);
        m_groupCounterTerorists.SetActive(false);
        m_groupTerorists.SetActive(false);
    }

    public void SellectPlayerTeamTerrorist(int idskin)
    {
        m_teamSelectGui.ChoosePlayerTeamTerriorist(idskin);
        m_groupAll.SetActive(false);
        if (m_ishelpbool)
        {
            m_help.ShowTip3();
        }
    }

    public void SellectPlayerTeamCounterTerrorist(int idskin)
    {
        m_teamSelectGui.ChoosePlayerTeamCounterTerriorist(idskin);
        m_groupAll.SetActive(false);
        m_tempvbot.SetActive(false);
        if (m_ishelpbool)
        {
            m_help.ShowTip3();
        }
    }

    public void SellectPlayerPlayPVBOT(int idskin)
    {
        // Puts the player on the counter-terrorist side first, then applies the skin through a new
        // lookup of TeamSelectGui.
        m_teamSelectGui.ChosseTeamCounterTerrorist();
        m_groupAll.SetActive(false);
        m_tempvbot.SetActive(false);
        TeamSelectGui m_gui = FindObjectOfType<TeamSelectGui>();
        if (m_gui != null)
        {
            m_gui.ChoosePlaySkinBot(idskin);
        }
        if (m_ishelpbool)
        {
            m_help.idteam = 2;
            m_help.ShowTip3();
        }
    }

    #region Func for playoffline
    public GameObject m_groupskinnbot;
    #endregion

    public GameObject m_btchooseteam;

    private bool m_iChangeTeam;

    #region Playoffline

    public void ChooseSkinnPlaywithbot(int id)
    {
        // Only the skin is set here; the team does not change, and the help tip is shown for team
        // 2.
        m_teamSelectGui.ChoosePlaySkinBot(id);
        m_groupAll.SetActive(false);
        if (m_ishelpbool)
        {
            m_help.idteam = 2;
            m_help.ShowTip3();
        }
    }

    /// <summary>
    /// Team 1 is terrorist and team 2 is SWAT. At 5 bots the add button hides, and below that the
    /// remove button shows from 2 bots on. Example: the 5th bot hides the add button.
    /// </summary>
    public void AddBotOffline(int idteam)
    {
        if (idteam == 1)
        {
            m_numberbotTeamTerrorist++;
            m_teamSelectGui.CreateBotOffline(idteam);
            m_txtnumberteam1Bot.text = m_numberbotTeamTerrorist.ToString();
            if (m_numberbotTeamTerrorist >= 5)
            {
                m_btNextteam1.SetActive(false);
            }
            else
            {
                m_btbackteam1.SetActive(m_numberbotTeamTerrorist > 1);

            }
        }
        if (idteam == 2)
        {
            m_numberbotTeamSwat++;
            m_teamSelectGui.CreateBotOffline(idteam);
            m_txtnumberteam2Bot.text = m_numberbotTeamSwat.ToString();
            if (m_numberbotTeamSwat >= 5)
            {
                m_btNextteam2.SetActive(false);
            }
            else
            {
                m_btbackteam2.SetActive(m_numberbotTeamSwat > 1);

            }
        }

    }

    public void Removebot(int id)
    {
        if (id == 1)
        {
            // Mirrors AddBotOffline: at 1 bot or fewer the remove button hides, and above that the
            // add button shows again. Going from 5 to 4 brings back the add button; going from 2
            // to 1 hides the remove button.
            m_numberbotTeamTerrorist--;
            m_teamSelectGui.RemoveBot(id);
            m_txtnumberteam1Bot.text = m_numberbotTeamTerrorist.ToString();
            if (m_numberbotTeamTerrorist <= 1)
            {
                m_btbackteam1.SetActive(false);
            }
            else
            {
                m_btNextteam1.SetActive(true);

            }
        }
        if (id == 2)
        {
            m_numberbotTeamSwat--;
            m_teamSelectGui.RemoveBot(id);
            m_txtnumberteam2Bot.text = m_numberbotTeamSwat.ToString();
            if (m_numberbotTeamSwat <= 1)
            {
                m_btbackteam2.SetActive(false);
            }
            else
            {
                m_btNextteam2.SetActive(true);

            }
        }

    }
    #endregion

    public void ShowEarnIngame(Text m_txtgold, Text m_txtExp)
    {
        GameObject demofpp = GameObject.Find("FPP-GAME-MAIN").gameObject;

        if (demofpp != null)
        {
            demofpp.GetComponent<DemoFppGameCS>().enabled = false;
        }
        Bs._ObsCamera.m_popupshow = true;
        // Gold is kills × 100 and exp is kills × 5 + 10. For example, 4 kills gives "+ 400$" and
        // "+30EXP", and 0 kills gives "+ 0$" and "+10EXP".
        kill = Bs._Game.KilledPlayer();
        deads = Bs._Game.DeathsPlayer();
        m_goldEarn = kill * 100;
        m_txtgold.text = "+ " + m_goldEarn.ToString() + "$";
        m_expearn = kill * 5 + 10;
        m_txtExp.text = "+" + m_expearn.ToString() + "EXP";
    }

    public void ButoonNoExit()
    {
        // Declining to exit resumes control and clears the popup flag; the exit panel itself is
        // not hidden here.
        GameObject demofpp = GameObject.Find("FPP-GAME-MAIN").gameObject;

        if (demofpp != null)
        {
            demofpp.GetComponent<DemoFppGameCS>().enabled = true;
        }
        Bs._ObsCamera.m_popupshow = false;

    }

    public void ShowOrHidenTouch(int id)
    {
        GameObject demofpp = GameObject.Find("FPP-GAME-MAIN").gameObject;

        if (demofpp != null)
        {
            demofpp.GetComponent<DemoFppGameCS>().enabled = false;
        }

        // An id of 0 pauses control and flags a popup; any other id resumes control.
        if (id == 0)
        {
            demofpp.GetComponent<DemoFppGameCS>().enabled = false;
            Bs._ObsCamera.m_popupshow = true;
        }

        else
        {
            demofpp.GetComponent<DemoFppGameCS>().enabled = true;
            Bs._ObsCamera.m_popupshow = false;
        }
    }
    public void PlaySoundCLick()
    {
        SoundManager.Instance.SoundClick();
    }

    public void ChangeTitleChoosTeam(Text m_txt)
    {
        m_txt.text = "Choose Team";
    }

    public void ChangeTitleChoosCharracto(Text m_txt)
    {
        m_txt.text = "Choose Character";
    }

    public void adsShow()
    {
        AdmobControl.Instance.showInterstitial();
    }

    public void AddRoomPropertyNumberPeople(int idteam)
    {
        // Counts are stored as strings, so each one is parsed, increased by one and written back
        // as a string. An idteam of 1 increases CountSWAT, and any other value increases
        // CountTerrost.
        ExitGames.Client.Photon.Hashtable roomProps = new ExitGames.Client.Photon.Hashtable();
        if (idteam == 1)
        {
            int m_countSwat = int.Parse(PhotonNetwork.room.customProperties["CountSWAT"].ToString());
            m_countSwat++;
            roomProps.Add("CountSWAT", m_countSwat.ToString());
            PhotonNetwork.room.SetCustomProperties(roomProps, null, false);
        }
        else
        {
            int m_countTerrrorist = int.Parse(PhotonNetwork.room.customProperties["CountTerrost"].ToString());
            m_countTerrrorist++;
            roomProps.Add("CountTerrost", m_countTerrrorist.ToString());
            PhotonNetwork.room.SetCustomProperties(roomProps, null, false);
        }
    }
}
