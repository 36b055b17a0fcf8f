/*
 * Places a marker at the stored best height, labelled with that height floored to whole meters,
 * and keeps it level with the player horizontally every frame.
 */
using Assets.Resources.Scripts;
using UnityEngine;

public class HighscoreLine : MonoBehaviour
{
    private Vector3 _position;
    private GameObject _player;
	void Start ()
	{
	    _player = GameObject.FindGameObjectWithTag("Player");

        // With no high score yet, the marker is parked at y = -10 and its label is left unchanged.
        if (Stats.Instance.HeightHighScore == 0)
        {
            _position = new Vector3(0,-10,0);
            return;
        }


	    _position = new Vector3(0, Stats.Instance.HeightHighScore, 0);
	    GetComponentInChildren<TextMesh>().text = 
            "Highscore:\r\n " + Mathf.Floor(Stats.Instance.HeightHighScore)+" meters";
     
	}
	
	
	void Update ()
	{
	    _position.x = _player.transform.position.x;
        transform.position = _position;
	}
}
