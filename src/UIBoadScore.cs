/*
 * Builds the end-of-round scoreboard. Each enable destroys the rows made last time. When the
 * online match has ended, it compares team scores to show the matching win or draw image and play
 * its sound. CreatePlayerScore adds one row per call under the anchor for team 1 or team 2 and
 * records it for the next cleanup.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using System.Collections.Generic;

public class UIBoadScore : MonoBehaviour {

		public Transform m_posSpawnTeamTerroist;
		public Transform m_posSpawTeamCounter;
		public GameObject m_playerscoreprefab;
		public GameObject m_ImageTerrorsitwin;
		public GameObject m_imageSpawWin;
		public GameObject m_imageNowin;

		public GameObject m_btShowScore;
		public List<GameObject> m_listgame;
		public bool m_Tewin = false;
		void OnEnable()
		{
			// Tracking the rows means reopening the board rebuilds it instead of stacking
			// duplicates.
			if(m_listgame.Count>0)
				{

						for(int i =0 ;i < m_listgame.Count ; i++)
						{
							Destroy(m_listgame[i]);
						}
						m_listgame.Clear();
				}
			if(ManagerCorevalue.Instance.m_EndGameOnline)
			{
				if(UIIngame.Instance.CTScore > UIIngame.Instance.TScore)
				{
					m_imageSpawWin.SetActive(true);
					Bs._ObsCamera.audio.PlayOneShot(Bs._Game.ctwin);
				}else if(UIIngame.Instance.CTScore< UIIngame.Instance.TScore)
				{
					m_ImageTerrorsitwin.SetActive(true);
					Bs._ObsCamera.audio.PlayOneShot(Bs._Game.twin);
				}
				else if(UIIngame.Instance.CTScore ==UIIngame.Instance.TScore )
				{
					m_imageNowin.SetActive(true);

				}
				m_btShowScore.SetActive(false);
			}

		
		}
		public void CreatePlayerScore(int idteam,string name, int kill , int death, int ping, int fps)
		{
			// Team ids other than 1 or 2 create no row.
			if(idteam==1)
			{
					GameObject g = Instantiate(m_playerscoreprefab,m_posSpawnTeamTerroist.position, Quaternion.identity) as GameObject;
					g.transform.parent = m_posSpawnTeamTerroist;
					// Reset after parenting so the row keeps its prefab size under the anchor's
					// scale.
					g.transform.localScale = Vector3.one;
					g.GetComponent<UIPlayerscore>().ShowInfor(name,kill,death,ping,fps);
					m_listgame.Add(g);
			}else if(idteam==2)
			{
				GameObject g = Instantiate(m_playerscoreprefab,m_posSpawTeamCounter.position, Quaternion.identity) as GameObject;
					g.transform.parent = m_posSpawTeamCounter;
					g.transform.localScale = Vector3.one;
					g.GetComponent<UIPlayerscore>().ShowInfor(name,kill,death,ping,fps);
					m_listgame.Add(g);
			}

			
		}

}
