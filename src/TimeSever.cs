/*
 * Runs the round clock. On each OnGUI pass it measures elapsed time from the room's shared start
 * time, or from level load when the room has none, and writes the time left into the label. When
 * minutes and seconds both reach zero, it runs the end-of-match sequence once, freezing play and
 * closing the room. A red label and a sound mark the last ten seconds.
 */
using UnityEngine;
using System.Collections;
using ExitGames.Client.Photon;
using UnityEngine.UI;

public class TimeSever : MonoBehaviour {

		public Text m_txtTimeGame;
		public GameObject m_panelGameOver;
		private float secondcount = 0;
		private float mincount = 2;
		public bool m_Endgame = false;
		void Awake()
		{
			// Round length in seconds, which GetTimeLeftString subtracts elapsed time from.
			ManagerCorevalue.Instance.m_TimeMaxInRound = 300;
		}

		bool m_first = false;
		void OnGUI() 
		{

		double timePassed = Time.timeSinceLevelLoad;
		    // If we have a start time, the match is running
 		if (PhotonNetwork.room!=null && PhotonNetwork.room.customProperties.ContainsKey("PropertyStartTime"))
		 {
					// Network time minus the room's start instant gives every client the same
					// elapsed time.
					timePassed = PhotonNetwork.time - (double) PhotonNetwork.room.customProperties["PropertyStartTime"];

		 }
			

		if(!ManagerCorevalue.Instance.m_EndGameOnline){
				m_txtTimeGame.text = GetTimeLeftString(timePassed).ToString();
		// The line above refreshes mincount and secondcount. Once time runs out, for example at
		// -0.5 s left, both floor to -1, so this fires; m_Endgame keeps it from repeating.
		if(mincount<=0 && secondcount<=0 && !m_Endgame)
				{
						ManagerCorevalue.Instance.m_EndGameOnline =true;
						m_panelGameOver.SetActive(true);
						Bs._Game.ShowScore();
						Bs._Game.CheckYouWinOrLoseSavData();
						UIIngame.Instance.m_btchooseteam.SetActive(false);
						GameObject g = 	GameObject.Find("FPP-GAME-MAIN");
						if(g!=null)
						{
							g.GetComponent<DemoFppGameCS>().enabled = false;
						}
						// Pauses gameplay; Exitgame sets timeScale back to 1 before leaving the
						// room.
						Time.timeScale = 0;
						UIIngame.Instance.PaneExitEndGame();
						m_Endgame = true;
						ExitGames.Client.Photon.Hashtable customRoomPropToSet1 = new ExitGames.Client.Photon.Hashtable();
 						customRoomPropToSet1.Add("CloseRoom","CLose");
						PhotonNetwork.room.SetCustomProperties(customRoomPropToSet1);
						PhotonNetwork.room.open = false;
						PhotonNetwork.room.visible = true;
						PhotonNetwork.room.removedFromList = true;
						AdmobControl.Instance.showInterstitial();
			}

			// m_first makes this fire only once, when the clock first reads 0:10.
			if(secondcount==10 && mincount ==0 && !m_first)
			{
				m_first = true;
				 	m_txtTimeGame.color = Color.red;
					SoundManager.Instance.SoundCountTime();
			}
		}


	}
	
	    private string GetTimeLeftString(double timePassed) {
         double timeLeftTmp =   ManagerCorevalue.Instance.m_TimeMaxInRound- timePassed;
		
	        // Example: 125.4 s left gives floor(2.09)=2 minutes and 125%60=5 seconds, shown as
	        // 2:05 after the fixed prefix.
	        int timeMin = Mathf.FloorToInt((float)timeLeftTmp / 60.0f);
				mincount = timeMin;
			int timeSec =	 Mathf.FloorToInt((float)timeLeftTmp) % 60;

				secondcount = timeSec;
			if(mincount>=0 || secondcount>=0){
	       	return "e "+timeMin+":"+timeSec.ToString("00");
		}else{
				return	"e 0:00";
		}
    }

	public void Exitgame()
	{
				Time.timeScale =1;
				PhotonNetwork.LeaveRoom();
	}
}
