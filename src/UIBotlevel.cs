/*
 * Sets bot difficulty 1, 2 or 3 through three toggle handlers that write the shared level. On
 * enable it clears all toggles and turns on the one matching the stored level, or none for any
 * other value.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBotlevel : MonoBehaviour {

		public Toggle m_togleeasy;
		public Toggle m_togleNomal;
		public Toggle m_togleHard;
		 
		public void ChangeLevelBotEasy()
		{
				ManagerCorevalue.Instance.m_levelbot = 1;
		}
		public void ChangeLevelBotNomal()
		{
			ManagerCorevalue.Instance.m_levelbot = 2;
		}
		public void ChangeLevelBotHard()
		{
			ManagerCorevalue.Instance.m_levelbot = 3;
		}
		void OnEnable()
		{
			m_togleeasy.isOn=false;
			m_togleNomal.isOn =false;
			m_togleHard.isOn =false;
			switch ( ManagerCorevalue.Instance.m_levelbot)
			{
			case 1:m_togleeasy.isOn = true;
				break;
			case 2 : m_togleNomal.isOn = true;
					break;
			case 3:m_togleHard.isOn = true;
				break;
			default:
				break;
			}
		}


}
