/*
 * Destroys a tile and decrements Populator.CurrentPlatformAmount if it starts at or below y = -4,
 * or on the first frame it is over MaxDistance from the Player-tagged object.
 */
using UnityEngine;

public class TileController : MonoBehaviour {
	
	public const int MaxDistance = 25;

	private GameObject _player;

	// Use this for initialization
	void Start () {

		_player = GameObject.FindGameObjectWithTag ("Player");
		CheckPosition ();
	}

	private void CheckPosition()
	{
		if (this.transform.position.y <= -4) {
			Destroy(gameObject);
			Populator.CurrentPlatformAmount--;
		}
	}
	
	// Update is called once per frame
	void Update () {

	
		if(Vector3.Distance(_player.transform.position, transform.position) > MaxDistance){
			Destroy(gameObject);

			Populator.CurrentPlatformAmount--;
		}
		
	}
}
