using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Unity's part and no more: the objects that live across scenes, the scene builders, and typed
/// lines that act as a player does, each followed by one frame.
/// </summary>
public class Host
{
    public const float FrameTime = 1f / 30;

    /// <summary>
    /// A fresh engine and cloud, with the menu scene "Connect" loaded.
    /// </summary>
    public static Host Start()
    {
        Engine.Reset();
        PhotonCloud.Reset();
        Scenes.Register();
        new GameObject("ManagerCorevalue").AddComponent<ManagerCorevalue>();
        GameObject sound = new GameObject("SoundManager");
        sound.SetActive(false);
        sound.AddComponent<SoundManager>().m_audisource = sound.AddComponent<AudioSource>();
        Scenes.Fill(sound);
        UnityEngine.Object.DontDestroyOnLoad(sound);
        sound.SetActive(true);
        SceneManager.LoadScene("Connect");
        return new Host();
    }

    /// <summary>
    /// [OBJECT/]Class.Method [arg], type OBJECT text, wait SECONDS, show, other-room NAME MODE MAP
    /// PLAYERS/MAX [waiting|searching], other-player NAME TEAM.
    /// </summary>
    public void Run(string line)
    {
        try
        {
            Command(line.Trim().Split(' '));
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
        }
        Engine.Frame(FrameTime);
    }

    void Command(string[] words)
    {
        string rest = string.Join(" ", words.Skip(2));
        switch (words[0])
        {
            case "":
                break;
            case "wait":
                for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime); i > 1; i--)
                {
                    Engine.Frame(FrameTime);
                }
                break;
            case "show":
                foreach (Component shown in Resources.FindObjectsOfTypeAll<Component>().Where(c => c.gameObject.activeInHierarchy && Screen(c) != string.Empty))
                {
                    Console.WriteLine(shown.name + ": " + Screen(shown));
                }
                break;
            case "type":
                Slider slider = Find(words[1]).GetComponent<Slider>();
                if (slider != null)
                {
                    slider.value = float.Parse(rest, CultureInfo.InvariantCulture);
                }
                else
                {
                    Find(words[1]).GetComponent<InputField>().text = rest;
                }
                break;
            case "other-room":
                OtherRoom(words[1], words[2], words[3], words[4].Split('/'), words.Length > 5 ? words[5] : string.Empty);
                break;
            case "other-player":
                PhotonCloud.AddPlayer(PhotonNetwork.room, words[1], new Hashtable()).SetTeam((PunTeams.Team)Enum.Parse(typeof(PunTeams.Team), rest));
                break;
            default:
                Call(words[0], words.Length > 1 ? string.Join(" ", words.Skip(1)) : null);
                break;
        }
    }

    /// <summary>
    /// What the screen shows of a text, a toggle or a slider; empty for anything else.
    /// </summary>
    static string Screen(Component c)
    {
        if (c is Text)
        {
            return ((Text)c).text;
        }
        if (c is Toggle)
        {
            return ((Toggle)c).isOn ? "on" : "off";
        }
        if (c is Slider)
        {
            return ((Slider)c).value.ToString(CultureInfo.InvariantCulture);
        }
        return string.Empty;
    }

    /// <summary>
    /// A room that someone else made in the current region, with what the game's own master gives
    /// its room: playing MAP (with its start time), or waiting with no level yet, or searching, its
    /// players then carrying the matchmaking flag.
    /// </summary>
    static void OtherRoom(string name, string mode, string map, string[] count, string state)
    {
        Hashtable properties = new Hashtable { { "C0", mode }, { "C1", map }, { "CountSWAT", "0" }, { "CountTerrost", "0" } };
        string level = null;
        if (state != "waiting" && state != "searching")
        {
            properties.Add(RoomProperty.StartTime, PhotonNetwork.time);
            level = map;
        }
        Room room = PhotonCloud.AddRoom(PhotonNetwork.connected ? PhotonNetwork.networkingPeer.CloudRegion : PhotonHandler.BestRegionCodeInPreferences, name, int.Parse(count[1]), properties, level);
        for (int i = 1; i <= int.Parse(count[0]); i++)
        {
            Hashtable flag = new Hashtable();
            if (state == "searching")
            {
                flag.Add(PlayerProperty.MatchmakingStatus, "1");
            }
            PhotonCloud.AddPlayer(room, name + " player " + i, flag);
        }
    }

    /// <summary>
    /// The object has that name, or one of its children's texts shows it (a room row shows its room).
    /// </summary>
    static bool Named(GameObject g, string name)
    {
        if (g.name == name)
        {
            return true;
        }
        for (int i = 0; i < g.transform.childCount; i++)
        {
            Text text = g.transform.GetChild(i).GetComponent<Text>();
            if (text != null && text.text == name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Calls the public method on the active component of that class, as a wired button does, or
    /// on the one of OBJECT/Class.Method; a method of several parameters takes one word each.
    /// </summary>
    void Call(string name, string arg)
    {
        string[] path = name.Split('/');
        string[] parts = path[path.Length - 1].Split('.');
        Type type = typeof(UIMenu).Assembly.GetType(parts[0]);
        Component target = type == null ? null : Resources.FindObjectsOfTypeAll<Component>().FirstOrDefault(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy && (path.Length == 1 || Named(c.gameObject, path[0])));
        string[] words = arg == null ? new string[0] : arg.Split(' ');
        MethodInfo method = type == null || parts.Length < 2 ? null : type.GetMethods().FirstOrDefault(m => m.Name == parts[1] && (m.GetParameters().Length == words.Length || m.GetParameters().Length == 1));
        if (target == null || method == null)
        {
            Console.WriteLine("Nothing active answers " + name);
            return;
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] args = parameters.Length == 1 ? new[] { Argument(arg, parameters[0].ParameterType) } : words.Select((w, i) => Argument(w, parameters[i].ParameterType)).ToArray();
        try
        {
            method.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            Console.Error.WriteLine(e.InnerException);
        }
    }

    /// <summary>
    /// An argument naming an object of the scene is that GameObject, or its component of the
    /// parameter's type; else a string, int or float as the method takes.
    /// </summary>
    static object Argument(string arg, Type type)
    {
        if (type == typeof(GameObject))
        {
            return Find(arg);
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            return Find(arg).GetComponent(type);
        }
        return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The scene's first object of that name, active or not.
    /// </summary>
    public static GameObject Find(string name)
    {
        return Resources.FindObjectsOfTypeAll<GameObject>().FirstOrDefault(g => g.name == name);
    }
}
