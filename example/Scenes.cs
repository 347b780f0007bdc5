/*
 * Builds the game's scenes by hand when they load: Register ties the name "Connect" to
 * BuildConnect and each map name to BuildMatch. Each builder makes an inactive root, adds the
 * game's components under it with Node and Add, and links them with direct assignments or Set,
 * which reaches fields by name whether public or not. Fill then walks the tree and gives every
 * serialized field that is still null a placeholder. Activating the root last means the behaviours
 * wake only once all their links are in place. Prefab builds standalone row templates the same
 * way, each with its fields filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes as a scene load does: the tree inactive, every unset serialized
/// reference field given its own child object named after the field, the links and data that the
/// game needs, then the whole tree activated.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each name is both a scene built by BuildMatch and a map in the create-room and matchmaking
    /// lists; its index is the map id (Italia 0, USA 1, VietNam 2), and the first is the default
    /// map.
    /// </summary>
    public static readonly string[] m_maps = { "Italia", "USA", "VietNam" };
    public const string RateUrl = "https://example.org/rate";

    /// <summary>
    /// All three maps share one builder, which tells them apart only through the loaded level's
    /// name.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("Connect", BuildConnect);
        foreach (string map in m_maps)
        {
            SceneManager.Register(map, BuildMatch);
        }
    }

    /// <summary>
    /// The menu, the shop and the online lobby.
    /// </summary>
    static void BuildConnect()
    {
        GameObject root = new GameObject("Connect");
        // Kept inactive while it is built, so no behaviour starts before the links below are set.
        root.SetActive(false);
        GameObject menuObj = Node(root, "Menu");
        UIMenu menu = menuObj.AddComponent<UIMenu>();
        menu.urlRate = RateUrl;
        menu.m_txtgold = Add<Text>(menuObj, "Gold");
        menu.m_txtnameplayer = Add<Text>(menuObj, "NamePlayer");
        menu.m_btmultiplayer = Add<Button>(menuObj, "BtMultiplayer");
        // Clicking the multiplayer button opens the "Online" group, as a wired button in the
        // editor would.
        menu.m_btmultiplayer.onClick.AddListener(() => menu.ShowGroup("Online"));
        Set(menu, "m_listImageOff", new List<GameObject> { Tab(menuObj, "BtOffline"), Tab(menuObj, "BtOnline") });
        Set(menu, "m_listImageOffBottom", new List<GameObject> { Tab(menuObj, "BtShop"), Tab(menuObj, "BtSetting") });

        GameObject create = Node(root, "CreateRoom", false);
        UICreateRoom creator = create.AddComponent<UICreateRoom>();
        // Gives each map its index as id, the same name for map and scene, a 300-second round, and
        // an avatar that is active only for index 0, which matches m_mapcurr and the "Italia" text
        // set just after.
        creator.m_listmapifo = m_maps.Select((map, i) => new MapInfo { m_idmap = i, m_nameMap = map, m_nameScene = map, m_timeround = 300, m_avatar = Node(create, "Map" + map, i == 0) }).ToList();
        creator.m_mapcurr = creator.m_listmapifo[0];
        creator.m_txtnameMap = Add<Text>(create, "m_txtnameMap");
        creator.m_txtnameMap.text = m_maps[0];
        Text players = Add<Text>(create, "m_txtnumberplayer");
        players.text = "4";
        Set(creator, "m_txtnumberplayer", players);
        // The shown player count "4" and m_maxPlayer agree, so the screen and the value start in
        // step.
        Set(creator, "m_maxPlayer", 4);

        GameObject offline = Node(root, "Offline", false);
        offline.AddComponent<UIPlayoffline>().m_creategame = create;
        Add<UIBotlevel>(offline, "BotLevel");

        GameObject online = Node(root, "Online", false);
        UIGroupOnline group = online.AddComponent<UIGroupOnline>();
        ChooseServer chooser = online.AddComponent<ChooseServer>();
        APIConnect api = online.AddComponent<APIConnect>();
        Set(group, "m_connect", api);
        // Loading returns the hidden "Image" child, so m_loading is that child, and "ImageLoading"
        // stays active so it can be found by name.
        group.m_loading = Loading(root, "ImageLoading");
        Set(api, "m_gameCreateRoom", create);
        Set(api, "m_prefabRoom", Prefab<UiRoomInfo>("RoomRow"));
        // The four sort arrows start hidden, in the order name, map, players, mode.
        api.m_listArrow = new List<GameObject> { Node(online, "ArrowName", false), Node(online, "ArrowMap", false), Node(online, "ArrowPlayers", false), Node(online, "ArrowMode", false) };
        // Starts on the region last connected to, or eu if none is stored.
        chooser.ServerHost = PhotonHandler.BestRegionCodeInPreferences;
        chooser.m_listbtoff = new List<GameObject> { Node(online, "BtServers") };

        GameObject shop = Node(root, "Shop", false);
        UISHop shopUi = shop.AddComponent<UISHop>();
        GameObject guns = Node(shop, "Guns", false);
        Set(shopUi, "m_objgun", guns);
        UIpopupbuy popup = Add<UIpopupbuy>(shop, "PopupBuy", false);
        popup.m_txtgoldshow = menu.m_txtgold;
        // The popup updates the menu's own gold text; its item is gun 31 at 500 gold, and gun 43
        // at 1000 is the shop's only other gun.
        popup.m_item = Gun(guns, 31, 500);
        Gun(guns, 43, 1000);

        GameObject setting = Node(root, "Setting", false);
        // Takes the audio source that Host.Start gave the SoundManager, so that object must exist
        // before this scene is built.
        setting.AddComponent<UISetting>().m_audio = SoundManager.Instance.m_audisource;
        Set(menu, "m_groupOffline", offline);
        Set(menu, "m_groupOnline", online);
        Set(menu, "m_groupShop", shop);
        Set(menu, "m_groupSetting", setting);

        // The name input and the profile below both point at the menu's one player-name Text, so a
        // change made through either shows on the menu.
        Set(Add<UIInputnamePlayer>(root, "InputName"), "m_txtName", menu.m_txtnameplayer);
        Add<UIPlayerInfo>(root, "Profile", false).m_txtnameplayerMenu = menu.m_txtnameplayer;
        Add<UIPopupRate>(root, "PopupRate").m_strRate = RateUrl;
        Add<UIMatchmaking>(root, "PanelMatchmaking", false).m_listmap = m_maps.Select(map => new UIMatchmaking.MapInfoMatchmaking { m_nameMap = map, m_nameScene = map }).ToList();
        Add<Matchmaking>(root, "Matchmaking");
        Add<UIRoomData>(root, "PanelRoomData", false);
        Add<ServerOptions>(root, "ServerOptions");
        Loading(root, "FaileJoin");
        // Runs after all the explicit links, so only fields left null get placeholders; the values
        // set above stay as they are.
        Fill(root);
        root.SetActive(true);
    }

    /// <summary>
    /// A map's scene: the match HUD and the match's own objects.
    /// </summary>
    static void BuildMatch()
    {
        GameObject root = new GameObject(Application.loadedLevelName);
        root.SetActive(false);
        UIIngame hud = Add<UIIngame>(root, "HUD");
        UIBoadScore board = Add<UIBoadScore>(root, "ScoreBoard", false);
        board.m_playerscoreprefab = Prefab<UIPlayerscore>("ScoreRow");
        // The scoreboard starts hidden, and its rows are made from the "ScoreRow" template.
        hud.m_boadscore = board;
        hud.m_showtxtkill = Add<UIShowTextKill>(root, "KillFeed");
        Set(hud.m_showtxtkill, "m_prefabtxt", Prefab<UITextKill>("KillLine"));
        hud.m_help = Add<UIHelpControll>(root, "Help");
        GameObject teamOnline = Node(root, "TeamOnline", false);
        GameObject teamOffline = Node(root, "TeamOffline", false);
        // One object serves as both of the HUD's online team fields, and one as both of its
        // offline ones.
        Set(hud, "m_TeamOnline", teamOnline);
        Set(hud, "m_chooseTeampvp", teamOnline);
        Set(hud, "m_Teamoffline", teamOffline);
        Set(hud, "m_ChooseteamOffline", teamOffline);
        hud.m_groupAll = Node(root, "GroupAll");
        hud.m_groupsellectTeam = Node(hud.m_groupAll, "GroupSelectTeam");
        // Game over shows the scoreboard's own object.
        Add<TimeSever>(root, "Timer").m_panelGameOver = board.gameObject;
        Add<AudioSource>(root, "ObsCamera").gameObject.AddComponent<ObsCamera>();
        PhotonView game = Add<PhotonView>(root, "Game");
        // View ID 1 stays below the IDs that AllocateViewID gives out, which start at 1001 after
        // PhotonCloud.Reset, so the local player's view never takes the scene view's ID.
        game.viewID = 1;
        game.gameObject.AddComponent<Game>();
        Add<TeamSelectGui>(root, "TeamSelectGui");
        Add<DemoFppGameCS>(root, "FPP-GAME-MAIN");
        Loading(root, "ImageLoading");
        Add<UIChat>(root, "Chat");
        Add<RoomMapName>(root, "RoomMapName");
        Add<UITOPPlayer>(root, "TopPlayer");
        Add<PathGrid>(root, "PathGrid");
        Add<TestCamera>(root, "Camera");
        Text status = Add<Text>(hud.gameObject, "m_txtstutus");
        // The fader and the HUD share one status Text.
        Set(status.gameObject.AddComponent<UIFading>(), "m_txtText", status);
        Set(hud, "m_txtstutus", status);
        Fill(root);
        root.SetActive(true);
    }

    /// <summary>
    /// An active child of an inactive root counts as active in the hierarchy only once the root is
    /// activated.
    /// </summary>
    static GameObject Node(GameObject parent, string name, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    static T Add<T>(GameObject parent, string name, bool active = true) where T : Component
    {
        return Node(parent, name, active).AddComponent<T>();
    }

    static void Set(object target, string field, object value)
    {
        // GetField returns null when the runtime type declares no such field, so a wrong name
        // fails here with an exception.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// A tab button; its first child, the highlight, is what the menu's lists switch off.
    /// </summary>
    static GameObject Tab(GameObject parent, string name)
    {
        // Returns the hidden "On" highlight, not the tab itself, since the menu's lists hold the
        // highlights.
        return Node(Node(parent, name), "On", false);
    }

    /// <summary>
    /// An object that GameObject.Find reaches, with a hidden first child, which is returned.
    /// </summary>
    static GameObject Loading(GameObject parent, string name)
    {
        return Node(Node(parent, name), "Image", false);
    }

    static UIItemShop Gun(GameObject parent, int id, int price)
    {
        // Named after its id (for example "Gun31") and left active.
        UIItemShop item = Add<UIItemShop>(parent, "Gun" + id);
        item.gunid = id;
        item.goldbuy = price;
        item.m_namegun = "Gun " + id;
        return item;
    }

    static GameObject Prefab<T>(string name) where T : Component
    {
        GameObject prefab = GameObject.Prefab(name);
        prefab.AddComponent<T>();
        // The template's own fields are filled before it is stored in the field that takes it.
        Fill(prefab);
        return prefab;
    }

    /// <summary>
    /// Depth-first, each parent before its children and children in index order; the walk is lazy,
    /// so it sees children added while it runs.
    /// </summary>
    static IEnumerable<GameObject> Tree(GameObject g)
    {
        yield return g;
        for (int i = 0; i < g.transform.childCount; i++)
        {
            foreach (GameObject child in Tree(g.transform.GetChild(i).gameObject))
            {
                yield return child;
            }
        }
    }

    /// <summary>
    /// Gives each unset serialized field of the game's behaviours in the tree its own child: a
    /// hidden object, an object holding the component, or a blank asset; lists start empty.
    /// </summary>
    public static void Fill(GameObject root)
    {
        // ToList takes a snapshot, so the placeholders added below are left out of this walk; the
        // recursive call at the component case fills them instead. Only the game's own behaviours
        // are filled, so engine types such as Text are left alone.
        foreach (MonoBehaviour behaviour in Tree(root).ToList().SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.GetType().Assembly == typeof(UIMenu).Assembly))
        {
            foreach (FieldInfo f in behaviour.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // Private fields without SerializeField are skipped, and so are fields already
                // set; value-type fields such as int always read as non-null, so they are never
                // touched.
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(behaviour) != null)
                {
                    continue;
                }
                Type type = f.FieldType;
                object value = null;
                if (type == typeof(string))
                {
                    value = string.Empty;
                }
                else if (type == typeof(GameObject))
                {
                    // A GameObject field gets a hidden child of its own name, so a null m_objgun
                    // would become a child named "m_objgun".
                    value = Node(behaviour.gameObject, f.Name, false);
                }
                else if (type == typeof(Transform))
                {
                    value = Node(behaviour.gameObject, f.Name).transform;
                }
                else if (typeof(Component).IsAssignableFrom(type))
                {
                    // The new component's object is filled in turn, so nested game behaviours get
                    // placeholders too.
                    value = Node(behaviour.gameObject, f.Name).AddComponent(type);
                    Fill(((Component)value).gameObject);
                }
                else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
                {
                    // Other engine objects, such as assets, are made with their parameterless
                    // constructor and named after the field.
                    value = Activator.CreateInstance(type);
                    ((UnityEngine.Object)value).name = f.Name;
                }
                else if (type.IsArray && type.GetArrayRank() == 1)
                {
                    // Only one-dimensional arrays are covered; they start empty.
                    value = Array.CreateInstance(type.GetElementType(), 0);
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    value = Activator.CreateInstance(type);
                }
                // A field of any type that matches none of the cases stays null.
                if (value != null)
                {
                    f.SetValue(behaviour, value);
                }
            }
        }
    }
}
