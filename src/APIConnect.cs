/*
 * Builds the lobby's room list from Photon's cached room list and lets the player sort it, join a
 * room or open the create-room panel. Update refreshes the online status text and the two join
 * buttons on every frame while connected. Each column's sort handler shows only the clicked arrow,
 * flips that column's direction flag, stores the choice in TypeSortRoom and calls CheckListRoom.
 * CheckListRoom destroys the previous rows, copies and sorts the room list, and creates one
 * UiRoomInfo row for each room without a "CloseRoom" property. The mode and map for each row are
 * read from the room properties "C0" and "C1".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using ExitGames.Client.Photon;
using System.Collections.Generic;
using System;

public class APIConnect : Photon.MonoBehaviour {

    /// <summary>
    /// None has no case in SortRoomInfoList, so the rows keep the order GetRoomList returned.
    /// </summary>
    public enum SortRoomList { None, NameAsc, NameDesc, PlayersAsc, PlayersDesc, ModeAsc, ModeDesc, MapAsc, MapDesc }
    [SerializeField]
   private Text m_txtStatus;
   [SerializeField]
   private Text m_txtadressconnecting;
   [SerializeField]
   private Text m_txtError;
   private string m_nameRoom = "MyRoom";
   InputField m_IFnamePlayer;
   [SerializeField]
   InputField m_IFnameRoom;

   /// <summary>
   /// Each column keeps its own direction flag, so switching to another column and back resumes the
   /// first column's flipped direction rather than starting again at ascending.
   /// </summary>
   public bool m_sortNameDec;
   public bool m_sortMapDec;
   public bool m_sortPlayerDec;
   public bool m_sortModeDec;
   /// <summary>
   /// Holds every column's arrow; the sort handlers hide all of them so that only the clicked
   /// column shows one.
   /// </summary>
   public List<GameObject> m_listArrow;


   private bool m_connectFailed;
   private string m_errorDialog;
   private double m_timeClearDialog;
   [SerializeField]
   private Transform m_poslistRooms;
   [SerializeField]
   private GameObject m_prefabRoom;
   [SerializeField]
   private GameObject m_gameCreateRoom;
   [SerializeField]
   private List<GameObject> m_listRoomcreated;
   private string namemap;
   [SerializeField]
   private Button m_btJoin;
   [SerializeField]
   private Button m_btRandomJoin;

   [SerializeField]
   private ContentSizeFitter m_contentfitsize;
   /// <summary>
   /// The setter is private; a non-empty value sets m_timeClearDialog to 4 seconds after the
   /// current Time.time, while a null or empty value leaves the earlier deadline in place.
   /// </summary>
   public string ErrorDialog
   {
       get { return this.m_errorDialog; }
       private set
       {
           this.m_errorDialog = value;
           if (!string.IsNullOrEmpty(value))
           {
               this.m_timeClearDialog = Time.time + 4;
           }
       }
   }
   /// <summary>
   /// Uses the room count the server reports, not the number of rows built, so rooms hidden by
   /// "CloseRoom" still enable both buttons.
   /// </summary>
   private void EnableButtonJoin()
   {
       if (PhotonNetwork.countOfRooms > 0)
       {
           m_btJoin.interactable = true;
           m_btRandomJoin.interactable = true;
       }
       else
       {
           m_btJoin.interactable = false;
           m_btRandomJoin.interactable = false;
       }
   }
   /// <summary>
   /// With m_sortNameDec starting false, the first click makes it true, rotates the arrow 180
   /// degrees and sorts by NameDesc; a second click restores 0 degrees and sorts by NameAsc.
   /// </summary>
   public void SortnameRoom(GameObject m_Arrow)
   {
       if (m_listArrow.Count > 0)
       {
           foreach (GameObject item in m_listArrow)
           {
               item.SetActive(false);
           }
       }
       m_Arrow.SetActive(true);
       m_sortNameDec = !m_sortNameDec;
       if (m_sortNameDec)
       {
           m_Arrow.transform.localRotation = Quaternion.Euler( new Vector3(0,0,180));
           TypeSortRoom = SortRoomList.NameDesc;
       }
       else
       {
           m_Arrow.transform.localRotation = Quaternion.Euler( new Vector3(0, 0, 0));
           TypeSortRoom = SortRoomList.NameAsc;
       }
       CheckListRoom();
   }
   /// <summary>
   /// Follows the same toggle pattern as SortnameRoom, ordering by the "C1" room property through
   /// MapDesc or MapAsc.
   /// </summary>
   public void SortnameMap(GameObject m_Arrow)
   {
       if (m_listArrow.Count > 0)
       {
           foreach (GameObject item in m_listArrow)
           {
               item.SetActive(false);
           }
       }
       m_Arrow.SetActive(true);
       m_sortMapDec = !m_sortMapDec;
       if (m_sortMapDec)
       {
           m_Arrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
           TypeSortRoom = SortRoomList.MapDesc;
       }
       else
       {
           m_Arrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
           TypeSortRoom = SortRoomList.MapAsc;
       }
       CheckListRoom();
   }
   /// <summary>
   /// Follows the same toggle pattern, ordering by player count through PlayersDesc or PlayersAsc,
   /// with ties broken by maximum players.
   /// </summary>
   public void SortnamePlayer(GameObject m_Arrow)
   {
       if (m_listArrow.Count > 0)
       {
           foreach (GameObject item in m_listArrow)
           {
               item.SetActive(false);
           }
       }
       m_Arrow.SetActive(true);
       m_sortPlayerDec = !m_sortPlayerDec;
       if (m_sortPlayerDec)
       {
           m_Arrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
           TypeSortRoom = SortRoomList.PlayersDesc;
       }
       else
       {
           m_Arrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
           TypeSortRoom = SortRoomList.PlayersAsc;
       }
       CheckListRoom();
   }
   /// <summary>
   /// Follows the same toggle pattern, ordering by the "C0" room property through ModeDesc or
   /// ModeAsc.
   /// </summary>
   public void SortnameMode(GameObject m_Arrow)
   {
       if (m_listArrow.Count > 0)
       {
           foreach (GameObject item in m_listArrow)
           {
               item.SetActive(false);
           }
       }
       m_Arrow.SetActive(true);
       m_sortModeDec = !m_sortModeDec;
       if (m_sortModeDec)
       {
           m_Arrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
           TypeSortRoom = SortRoomList.ModeDesc;
       }
       else
       {
           m_Arrow.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
           TypeSortRoom = SortRoomList.ModeAsc;
       }
       CheckListRoom();
   }
    void Awake()
    {
    }
    /// <summary>
    /// Nothing is updated while disconnected, so the last status text and button states remain on
    /// screen.
    /// </summary>
    void Update()
    {
        if (PhotonNetwork.connected)
        {
            this.m_txtStatus.text = PhotonNetwork.countOfPlayers + " Users are online in " + PhotonNetwork.countOfRooms + " Rooms";
            EnableButtonJoin();
        }
    }


    // create room to play
   public void CreateRoom()
   {
        // Only shows the m_gameCreateRoom panel; no Photon call is made here.
        m_gameCreateRoom.SetActive(true);

   }
   /// <summary>
   /// Joins the room named in m_IFnameRoom; a "map2" key in that listed room's properties marks a
   /// bot match.
   /// </summary>
   public void JoinRoom()
   {
       // The typed text is used exactly as entered, with no trimming or emptiness check.
       m_nameRoom = m_IFnameRoom.text;
       // Checks only the cached room list; a name that is not listed gives false, and the join
       // request below is still sent.
       bool ischeckobject = Array.Exists(PhotonNetwork.GetRoomList(), room => room.name == m_nameRoom && room.customProperties.ContainsKey("map2"));
       if(ischeckobject)
       {
           // The bot flag is stored on the ManagerCorevalue singleton before the join request is
           // sent.
           ManagerCorevalue.Instance.m_isplayBot = true;
       }
       else
       {
           ManagerCorevalue.Instance.m_isplayBot = false;
       }
       PhotonNetwork.JoinRoom(m_nameRoom);
   }

   public void CheckListRoom()
   {

       // Destroys the old rows before rebuilding; Clear then drops the references at once, even
       // though Unity removes the destroyed objects at the end of the frame.
       if (m_listRoomcreated.Count > 0)
       {
           for (int i = 0; i < m_listRoomcreated.Count; i++)
           {
               Destroy(m_listRoomcreated[i].gameObject);
           }
       }
       m_listRoomcreated.Clear();
      

       int i_Num = 0;
       // The counters are reset on every rebuild, so they describe only the rows built by this
       // call.
       m_numroompvp = 0;
       m_numroompvBot = 0;

       // When disconnected, the empty list produces no rows and the no-games message.
       List<RoomInfo> roomsCopy = new List<RoomInfo>();
       if (PhotonNetwork.connected)
       {
           roomsCopy = new List<RoomInfo>(PhotonNetwork.GetRoomList());
       }
       // Only the copy is sorted; the array from GetRoomList is left untouched.
       SortRoomInfoList(ref roomsCopy, TypeSortRoom);
       if (roomsCopy.Count > 0)
       {
           foreach (RoomInfo roominfo in roomsCopy)
           {
               string mode = "PVP";
               // Rooms carrying a "CloseRoom" key are logged and skipped, and they add nothing to
               // either counter.
               bool ischeckobject = roominfo.customProperties.ContainsKey("CloseRoom");
               if(ischeckobject)
               {
                   Debug.Log(" CO 1 rom co :");
               }
               if (!ischeckobject)
               {
                   GameObject objRoomitem = Instantiate(m_prefabRoom, m_poslistRooms.position, Quaternion.identity) as GameObject;
                   m_numroompvp++;
                   // Every room that is shown is expected to carry "C0" and "C1"; both are read
                   // without a presence check.
                   mode = roominfo.customProperties["C0"].ToString();
                   namemap = roominfo.customProperties["C1"].ToString();
                   i_Num++;
                   // Assigning transform.parent keeps the world scale, which can change the local
                   // scale, so the scale is reset to one again after parenting.
                   objRoomitem.transform.localScale = Vector3.one;
                   m_listRoomcreated.Add(objRoomitem);
                   objRoomitem.transform.parent = m_poslistRooms;
                   objRoomitem.transform.localScale = Vector3.one;
                   objRoomitem.GetComponent<UiRoomInfo>().SetnamRom(roominfo.name, roominfo.playerCount, roominfo.maxPlayers, namemap, mode);
               }

           }
       }
       // Also shows the message when rooms exist but all of them carry "CloseRoom".
       if (m_numroompvp == 0)
       {
           m_txtNogame.text = "No games available.\n Please Create room OR Change server";
       }
       else
       {
           m_txtNogame.text = string.Empty;
       }
       // Four or more rows switch the content fitter to MinSize; for example, three rows leave it
       // Unconstrained.
       if (i_Num >= 4)
       {
           m_contentfitsize.verticalFit = ContentSizeFitter.FitMode.MinSize;
       }
       else
       {
           m_contentfitsize.verticalFit = ContentSizeFitter.FitMode.Unconstrained;

       }

   }

   [SerializeField]
   private Text m_txtNogame;
   private int m_numroompvp;
   private int m_numroompvBot;
   /// <summary>
   /// Waits 2 seconds and then rebuilds the list; it runs only if something starts it with
   /// StartCoroutine.
   /// </summary>
   IEnumerator waitListroom()
   {
       yield return new WaitForSeconds(2);
       CheckListRoom();
   }
    // Sort room
   public SortRoomList TypeSortRoom;

    /// <summary>
    /// Sorts the list in place; string keys use CompareTo, which is culture-sensitive, and
    /// List.Sort does not keep the order of equal items.
    /// </summary>
    private void SortRoomInfoList(ref List<RoomInfo> list, SortRoomList sortType)
    {
        switch (sortType)
        {
            case SortRoomList.NameAsc:
                list.Sort((room1, room2) => { return (room1.name.CompareTo(room2.name)); });
                break;

            case SortRoomList.NameDesc:
                list.Sort((room1, room2) => { return (room2.name.CompareTo(room1.name)); });
                break;

            case SortRoomList.PlayersAsc:
                list.Sort((room1, room2) =>
                {
                    // A tie on player count falls back to max players; in PlayersAsc, rooms
                    // showing 2/4 and 2/8 sort with 2/4 first.
                    if (room1.playerCount == room2.playerCount)
                        return room1.maxPlayers.CompareTo(room2.maxPlayers);
                    return room1.playerCount.CompareTo(room2.playerCount);

                });
                break;

            case SortRoomList.PlayersDesc:
                list.Sort((room1, room2) =>
                {
                    if (room1.playerCount == room2.playerCount)
                        return room2.maxPlayers.CompareTo(room1.maxPlayers);
                    return room2.playerCount.CompareTo(room1.playerCount);

                });
                break;
            case SortRoomList.MapAsc:
                list.Sort((room1, room2) =>
                {
                    // The cast requires "C1" to hold a string, whereas the mode cases and
                    // CheckListRoom use ToString, which accepts any value type.
                    string Maproom1 = ((string)room1.customProperties["C1"]);
                    string Maproom2 = ((string)room2.customProperties["C1"]);

                    return Maproom1.CompareTo(Maproom2);

                });
                break;
            case SortRoomList.MapDesc:
                list.Sort((room1, room2) =>
                {
                    string Maproom1 = ((string)room1.customProperties["C1"]);
                    string Maproom2 = ((string)room2.customProperties["C1"]);
                    return Maproom2.CompareTo(Maproom1);

                });
                break;
            case SortRoomList.ModeAsc:
                list.Sort((room1, room2) =>
                {
                    string Moderoom1 = room1.customProperties["C0"].ToString();
                    string Moderoom2 = room2.customProperties["C0"].ToString();
                    return Moderoom1.CompareTo(Moderoom2);

                });
                break;
            case SortRoomList.ModeDesc:
                list.Sort((room1, room2) =>
                {
                    string Moderoom1 = room1.customProperties["C0"].ToString();
                    string Moderoom2 = room2.customProperties["C0"].ToString();
                    return Moderoom2.CompareTo(Moderoom1);

                });

                break;
               
        }
    }

}
