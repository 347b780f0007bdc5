/*
 * Declares a Photon.MonoBehaviour subclass that has no members and adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIStatusroom : Photon.MonoBehaviour {
    
}
