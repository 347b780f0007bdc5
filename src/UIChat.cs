/*
 * Sends chat text to the game's chat handler, either a preset message, which also hides the chat
 * group, or the typed input; empty input is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChat : MonoBehaviour {

  [SerializeField] private  Text m_txtchat;
  [SerializeField] private GameObject m_groupchat;

	public InputField m_inputchat;

	public void ButoonChat(string m_chat )
	{
			m_groupchat.SetActive(false);
			UpdateChats(m_chat);
					
	}

	public void UpdateChats(string s)
	{
		Bs._Game.ChatNow(s);
			
	}

	public void BTEnter()
	{
				string s = m_inputchat.text;

					if(s!=string.Empty)
					{
						UpdateChats(s);
					}

	}
}
