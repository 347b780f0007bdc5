/*
 * A Photon MonoBehaviour whose only member is an empty Awake.
 */
using UnityEngine;

public class APIingame : Photon.MonoBehaviour {

        void Awake()
        {
        }
}
