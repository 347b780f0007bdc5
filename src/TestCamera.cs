using UnityEngine;

/// <summary>
/// Copies the player transform's rotation onto this object every frame.
/// </summary>
public class TestCamera : MonoBehaviour
{
    /// <summary>
    /// The player.
    /// </summary>
    public Transform player;

    void Update()
    {
        transform.rotation = player.rotation;
    }
}
