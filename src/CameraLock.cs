/*
 * Each Update copies the x and y of the Player-tagged object, found once in Start, and keeps this
 * object's z.
 */
using UnityEngine;

public class CameraLock : MonoBehaviour
{
    private GameObject _player;

    private void Start()
    {
        _player = GameObject.FindGameObjectWithTag("Player");
    }

    private void Update()
    {
        transform.position = new Vector3(_player.transform.position.x, _player.transform.position.y, transform.position.z);
    }
}
