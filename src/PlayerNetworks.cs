/*
 * Keeps a networked player's transform in step across clients. The owner writes position and then
 * rotation on each serialization. Other clients read them in the same order into target fields,
 * snap to the first values after each enable, and then ease toward later ones every frame.
 */
using UnityEngine;

public class PlayerNetworks : Photon.MonoBehaviour
{
	
		private Player Playercontroller;
		
		private bool m_firstTake =false;
		void OnEnable()
		{
			// Set on every enable so that the next received state snaps into place instead of
			// easing from a stale pose.
			m_firstTake = true;
		}
	
	// Use this for initialization
	void Awake () {

		if (photonView.isMine) {}
		// Appending the view ID gives each networked instance its own name in the hierarchy.
		gameObject.name = gameObject.name + photonView.viewID;
	}
	
	
	Vector3 correctPlayerPos = Vector3.zero;
	Quaternion correctPlayerRot = Quaternion.identity;

	void OnPhotonSerializeView (PhotonStream stream, PhotonMessageInfo info)
	{
		
		if (stream.isWriting)
		{
			
		stream.SendNext(transform.position);
			stream.SendNext(transform.rotation);
		}else
		{
			
				// Reads must follow the write order above: position first, then rotation.
				correctPlayerPos = (Vector3)stream.ReceiveNext();
			correctPlayerRot = (Quaternion)stream.ReceiveNext();
		
			if(m_firstTake)
			{
				m_firstTake=false;
			
				transform.position = correctPlayerPos;
				transform.rotation = correctPlayerRot;
			}
				
		}
		
	}
	void Update()
	{
		if(!photonView.isMine)
		{
			// With a factor of deltaTime*5 at 60 fps, each frame closes about 8% of the remaining
			// gap.
			transform.position = Vector3.Lerp(transform.position,correctPlayerPos,Time.deltaTime * 5);
			transform.rotation = Quaternion.Lerp(transform.rotation,correctPlayerRot,Time.deltaTime * 5);
			
		}
	}
}
