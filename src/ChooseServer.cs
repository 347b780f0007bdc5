/*
 * Shows the current Photon Cloud region and ping, lets the player switch region, and runs a probe
 * that visits eight regions in turn to record their player and room counts. A probe is armed by
 * CLickGetDataOtherServer, or by OnEnable when m_getdatanow is set, which raises m_boolcheck and
 * starts at asia. On the next connected frame, Update clears the flag, calls COnnetedServergetdata
 * to reconnect to the region in m_ServerConnect, and starts waitoff. Three seconds later waitoff
 * writes that region's counts, moves m_ServerConnect to the next region and raises m_boolcheck
 * again. The regions are visited in the order asia, au, cae, eu, jp, sa, us, usw, and after usw
 * the client returns to ServerHost.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class ChooseServer : MonoBehaviour {

   public Text m_txtServerCurr;
   public Text m_txtping;
   /// <summary>
   /// This is the region the client returns to after a probe; Start sets it from the best-region
   /// preference when connected, and ChangerSever sets it as well.
   /// </summary>
   public CloudRegionCode ServerHost;
   public GameObject m_objEffectConneting;
   public List<GameObject> m_listobjoff;
   public GameObject m_clickimagechooserver;
   /// <summary>
   /// The probe does not follow this declaration order; waitoff's switch sets the order of the
   /// visits.
   /// </summary>
   public enum ServerData
   {
       asia,
       us,
       eu,
       au,
       jp,
       usw,
       cae,
       sa
   }
   /// <summary>
   /// These fields are written by waitoff, each holding the last text recorded for its region.
   /// </summary>
   public string strStatusServerAsia;
   public string strStatusServerUS;
   public string strStatusServerEU;
   public string strStatusServerJP;
   public string strStatusServerau;
   public string strStatusServerSa;
   public string strStatusServerUsw;
   public string strStatusServerCae;

   /// <summary>
   /// This is the region currently being probed, and it also selects which status field waitoff
   /// writes.
   /// </summary>
   public ServerData m_ServerConnect;
   public bool m_checkdataOtherServer;

   /// <summary>
   /// Restarts the probe from asia only if one was in progress, as shown by m_getdatanow still
   /// being true.
   /// </summary>
   void OnEnable()
   {
      
       if (m_getdatanow)
       {
           m_boolcheck = true;
           m_ServerConnect = ServerData.asia;
       }

   }
    /// <summary>
    /// If the client is not yet connected, ServerHost keeps its Inspector value.
    /// </summary>
    void Start () {

        if(PhotonNetwork.connected)
        {
            ServerHost = PhotonHandler.BestRegionCodeInPreferences;
        }
        
	}
   /// <summary>
   /// A one-shot trigger: Update consumes it by clearing it before it starts a probe step.
   /// </summary>
   public bool m_boolcheck;
   public Text m_txtgetdataStatus;

   /// <summary>
   /// Update calls this only while connected, so each case disconnects and connects to the target
   /// region using ManagerCorevalue's game version. Setting m_gettingdata stops Update from
   /// replacing the region label, so the label shows the region being probed.
   /// </summary>
   void COnnetedServergetdata()
   {
       m_getdatanow = true;
       m_gettingdata = true;
       switch (m_ServerConnect)
       {
           case ServerData.asia:
               if (PhotonNetwork.connected)
               {
                   PhotonNetwork.Disconnect();
                   m_txtgetdataStatus.text = "Get data from server Asia...";
                   PhotonNetwork.ConnectToRegion(CloudRegionCode.asia, ManagerCorevalue.Instance.m_gameversion);
                   m_txtServerCurr.text = nameRegon(CloudRegionCode.asia.ToString());
               }
               break;

           case ServerData.au:
               if (PhotonNetwork.connected)
               {
                   PhotonNetwork.Disconnect();
                   m_txtgetdataStatus.text = "Get data from server Australia...";
                   PhotonNetwork.ConnectToRegion(CloudRegionCode.au, ManagerCorevalue.Instance.m_gameversion);
                   m_txtServerCurr.text = nameRegon(CloudRegionCode.au.ToString());
               }
               break;

           case ServerData.cae:
               if (PhotonNetwork.connected)
               {
                   PhotonNetwork.Disconnect();
                   m_txtgetdataStatus.text = "Get data from server Canada, East...";
                   PhotonNetwork.ConnectToRegion(CloudRegionCode.cae, ManagerCorevalue.Instance.m_gameversion);
                   m_txtServerCurr.text = nameRegon(CloudRegionCode.cae.ToString());
               }
               break;

           case ServerData.eu:
               if (PhotonNetwork.connected)
               {
                   PhotonNetwork.Disconnect();
                   m_txtgetdataStatus.text = "Get data from server Europe...";
                   PhotonNetwork.ConnectToRegion(CloudRegionCode.eu, ManagerCorevalue.Instance.m_gameversion);
                   m_txtServerCurr.text = nameRegon(CloudRegionCode.eu.ToString());
               }
               break;

           case ServerData.jp:
               if (PhotonNetwork.connected)
               {
                   PhotonNetwork.Disconnect();
                   m_txtgetdataStatus.text = "Get data from server Japan...";
                   PhotonNetwork.ConnectToRegion(CloudRegionCode.jp, ManagerCorevalue.Instance.m_gameversion);
                   m_txtServerCurr.text = nameRegon(CloudRegionCode.jp.ToString());
               }
               break;

           case ServerData.sa:
               if (PhotonNetwork.connected)
               {
                   PhotonNetwork.Disconnect();
                   m_txtgetdataStatus.text = "Get data from server South America...";
                   PhotonNetwork.ConnectToRegion(CloudRegionCode.sa, ManagerCorevalue.Instance.m_gameversion);
                   m_txtServerCurr.text = nameRegon(CloudRegionCode.sa.ToString());
               }
               break;

           case ServerData.us:
               if (PhotonNetwork.connected)
               {
                   PhotonNetwork.Disconnect();
                   m_txtgetdataStatus.text = "Get data from server USA, East...";
                   PhotonNetwork.ConnectToRegion(CloudRegionCode.us, ManagerCorevalue.Instance.m_gameversion);
                   m_txtServerCurr.text = nameRegon(CloudRegionCode.us.ToString());
               }
               break;

           case ServerData.usw:
               if (PhotonNetwork.connected)
               {
                   PhotonNetwork.Disconnect();
                   m_txtgetdataStatus.text = "Get data from server USA, West...";
                   PhotonNetwork.ConnectToRegion(CloudRegionCode.usw, ManagerCorevalue.Instance.m_gameversion);
                   m_txtServerCurr.text = nameRegon(CloudRegionCode.usw.ToString());
               }
               break;


       }
   }
   public Text m_txtStatusAsia;
   public Text m_txtStatusUS;
   public Text m_txtStatusEu;
   public Text m_txtStatusCae;
   public Text m_txtStatusJp;
   public Text m_txtStatusSA;
   public Text m_txtStatusUSW;
   public Text m_txtStatusAU;
   public GameObject m_GroupBTSerrver;
   public GameObject m_imageWaitgetdata;
   public List<GameObject> m_listbtoff;
   public bool m_changing;
   public bool m_getdatanow;
   public bool m_gettingdata;


   /// <summary>
   /// After 3 seconds, the counts are read as Photon reports them at that moment; the code does not
   /// check that the target region's connection has finished.
   /// </summary>
   IEnumerator waitoff()
   {
       yield return new WaitForSeconds(3);

       // Setting m_boolcheck again lets Update begin the next region once PhotonNetwork.connected
       // is true.
       m_checkdataOtherServer = true;
       m_boolcheck = true;
       switch (m_ServerConnect)
       {
           case ServerData.asia:
               // For example, with 120 players and 15 rooms the label reads "(120 players Online ,
               // 15 Rooms)".
               strStatusServerAsia = (PhotonNetwork.countOfPlayers + " Users are online in " + PhotonNetwork.countOfRooms + " Rooms");
           
               m_txtStatusAsia.text = "(" + PhotonNetwork.countOfPlayers+ " players Online , " + PhotonNetwork.countOfRooms +" Rooms)";
               m_ServerConnect = ServerData.au;
               break;

           case ServerData.au:
               strStatusServerau = (PhotonNetwork.countOfPlayers + " Users are online in " + PhotonNetwork.countOfRooms + " Rooms");
               m_txtStatusAU.text = "(" + PhotonNetwork.countOfPlayers + " players Online , " + PhotonNetwork.countOfRooms + " Rooms)";
               m_ServerConnect = ServerData.cae;
               break;

           case ServerData.cae:
               strStatusServerCae = (PhotonNetwork.countOfPlayers + " Users are online in " + PhotonNetwork.countOfRooms + " Rooms");
               m_txtStatusCae.text = "(" + PhotonNetwork.countOfPlayers + " players Online , " + PhotonNetwork.countOfRooms + " Rooms)";
               m_ServerConnect = ServerData.eu;
               break;

           case ServerData.eu:
               strStatusServerEU = (PhotonNetwork.countOfPlayers + " Users are online in " + PhotonNetwork.countOfRooms + " Rooms");

               m_txtStatusEu.text = "(" + PhotonNetwork.countOfPlayers + " players Online , " + PhotonNetwork.countOfRooms + " Rooms)";
               m_ServerConnect = ServerData.jp;
               break;

           case ServerData.jp:
               strStatusServerJP = (PhotonNetwork.countOfPlayers + " Users are online in " + PhotonNetwork.countOfRooms + " Rooms");
               m_txtStatusJp.text = "(" + PhotonNetwork.countOfPlayers + " players Online , " + PhotonNetwork.countOfRooms + " Rooms)";
               m_ServerConnect = ServerData.sa;
               break;

           case ServerData.sa:
               strStatusServerSa = (PhotonNetwork.countOfPlayers + " Users are online in " + PhotonNetwork.countOfRooms + " Rooms");
               m_txtStatusSA.text = "(" + PhotonNetwork.countOfPlayers + " players Online , " + PhotonNetwork.countOfRooms + " Rooms)";
               m_ServerConnect = ServerData.us;
               break;

           case ServerData.us:
               strStatusServerUS = (PhotonNetwork.countOfPlayers + " Users are online in " + PhotonNetwork.countOfRooms + " Rooms");
               m_txtStatusUS.text = "(" + PhotonNetwork.countOfPlayers + " players Online , " + PhotonNetwork.countOfRooms + " Rooms)";
               m_ServerConnect = ServerData.usw;
               break;

           // usw is the last region: the probe stops, the buttons return, and the client
           // reconnects to ServerHost, whether or not the usw connection came up.
           case ServerData.usw:
               strStatusServerUsw = (PhotonNetwork.countOfPlayers + " Users are online in " + PhotonNetwork.countOfRooms + " Rooms");
               m_txtStatusUSW.text = "(" + PhotonNetwork.countOfPlayers + " players Online , " + PhotonNetwork.countOfRooms + " Rooms)";
               m_ServerConnect = ServerData.asia;
               m_boolcheck = false;
               m_GroupBTSerrver.SetActive(true);
               m_imageWaitgetdata.SetActive(false);
               PhotonNetwork.Disconnect();
               m_gettingdata = false;
               PhotonNetwork.ConnectToRegion(ServerHost, ManagerCorevalue.Instance.m_gameversion);
               if (m_listbtoff.Count > 0)
               {
                   foreach (GameObject item in m_listbtoff)
                   {
                       item.SetActive(true);
                   }
               }
               // Clearing m_getdatanow stops OnEnable from restarting the probe later.
               m_getdatanow = false;
              
               break;

       }
       
   }
   /// <summary>
   /// Hides the buttons in m_listbtoff and the region group, shows the wait image and arms the
   /// probe at asia. No connection is made here; Update starts the first step on a frame when the
   /// client is connected.
   /// </summary>
   public void CLickGetDataOtherServer()
   {
       if (m_listbtoff.Count > 0)
       {
           foreach (GameObject item in m_listbtoff)
           {
               item.SetActive(false);
           }
       }

       m_boolcheck = true;
       m_GroupBTSerrver.SetActive(false);
       m_imageWaitgetdata.SetActive(true);
       m_ServerConnect = ServerData.asia;
   }
	// Update is called once per frame
	void Update () { 
        // The label shows the actually connected region only while no probe is running.
        if (PhotonNetwork.connected)
        {
            if(!m_gettingdata)
            {
                m_txtServerCurr.text = nameRegon(PhotonNetwork.networkingPeer.CloudRegion.ToString());
            }
           

          
            m_txtping.text = "Ping: " + PhotonNetwork.GetPing().ToString();
           
        }
        // Every case of the switch starts waitoff, so one step begins for any value of
        // m_ServerConnect.
        if (PhotonNetwork.connected && m_boolcheck)
        {
            m_boolcheck = false;
            COnnetedServergetdata();
            switch (m_ServerConnect)
            {
                case ServerData.asia:
                    StartCoroutine(waitoff());
                    break;

                case ServerData.au:
                    StartCoroutine(waitoff());
                    break;

                case ServerData.cae:
                    StartCoroutine(waitoff());
                    break;

                case ServerData.eu:
                    StartCoroutine(waitoff());
                    break;

                case ServerData.jp:
                    StartCoroutine(waitoff());
                    break;

                case ServerData.sa:
                    StartCoroutine(waitoff());
                    break;

                case ServerData.us:
                    StartCoroutine(waitoff());
                    break;

                case ServerData.usw:
                    StartCoroutine(waitoff());
                    break;
            }
        }
	}

   /// <summary>
   /// Converts a region code string into a display name, so CloudRegionCode.usw.ToString(), which
   /// gives "usw", becomes "USA, West". Any other key returns "Free".
   /// </summary>
   string nameRegon(string key)
    {
        switch(key)
        {
            case "us":
                return "USA, East";
            case "asia":
                return "Asia";
            case "au":
                return "Australia";
            case "eu":
                return "Europe";
            case "jp":
                return "Japan";
            case "sa":
                return "South America";
            case "cae":
                return "Canada, East";
            case "usw":
                return "USA, West";
            default:
                return "Free";
        }  
    }

   /// <summary>
   /// ChangerSever sets this flag, and nothing in this class clears it.
   /// </summary>
   public bool m_chooserver;

   /// <summary>
   /// Only when connected does this disconnect, record the new ServerHost and connect to it. A name
   /// outside the eight cases leaves the client disconnected. The UI steps at the end run whether
   /// or not the client was connected.
   /// </summary>
   public void ChangerSever(string name)
   {
       if (PhotonNetwork.connected)
       {
           m_chooserver = true;
           PhotonNetwork.Disconnect();
           switch (name)
           {
               case "us":
                   ServerHost = CloudRegionCode.us;
                   PhotonNetwork.ConnectToRegion(ServerHost, ManagerCorevalue.Instance.m_gameversion);
                   break;
               case "asia":
                   ServerHost = CloudRegionCode.asia;
                   PhotonNetwork.ConnectToRegion(ServerHost, ManagerCorevalue.Instance.m_gameversion);
                   break;
               case "au":
                   ServerHost = CloudRegionCode.au;
                   PhotonNetwork.ConnectToRegion(ServerHost, ManagerCorevalue.Instance.m_gameversion);
                   break;
               case "eu":
                   ServerHost = CloudRegionCode.eu;
                   PhotonNetwork.ConnectToRegion(ServerHost, ManagerCorevalue.Instance.m_gameversion);
                   break;
               case "cae":
                   ServerHost = CloudRegionCode.cae;
                   PhotonNetwork.ConnectToRegion(ServerHost, ManagerCorevalue.Instance.m_gameversion);
                   break;
               case "jp":
                   ServerHost = CloudRegionCode.jp;
                   PhotonNetwork.ConnectToRegion(ServerHost, ManagerCorevalue.Instance.m_gameversion);
                   break;
               case "sa":
                   ServerHost = CloudRegionCode.sa;
                   PhotonNetwork.ConnectToRegion(ServerHost, ManagerCorevalue.Instance.m_gameversion);
                   break;
               case "usw":
                   ServerHost = CloudRegionCode.usw;
                   PhotonNetwork.ConnectToRegion(ServerHost, ManagerCorevalue.Instance.m_gameversion);
                   break;

           }
       }
       OffListObj();
       m_clickimagechooserver.SetActive(false);
       m_objEffectConneting.SetActive(true);
     
   }
   /// <summary>
   /// Hides every object in m_listobjoff; an empty list does nothing.
   /// </summary>
   public void OffListObj()
   {
       if (m_listobjoff.Count > 0)
       {
           foreach (GameObject item in m_listobjoff)
           {
               item.SetActive(false);
           }
       }
   }
}
