/*
 * Flies a UFO toward a point 6 units above the player, then drags the player to the UFO. Once the
 * player arrives, it zeroes the player's velocity and gravity, calls GameOver and stops the launch
 * and the glow. The flags inPosition, clownInUfo and finished advance in that order and are only
 * reset in Start, so GameOver runs once.
 */
using UnityEngine;

public class UfoController : MonoBehaviour {


	private Rigidbody2D rigidBody;
	private GameObject player;
	private bool inPosition;
	private bool clownInUfo;
	private bool finished;

	//speed of the UFO towards the player
	private float ufoSpeed = 9.0f;
	//speed of the player getting pulled into the tunnel
	private float dragSpeed = 4.0f;
	private float fallingSpeed = 0.5f;

	void Start () {
		rigidBody = gameObject.GetComponent<Rigidbody2D>();
		player = GameObject.FindGameObjectWithTag("Player");
		inPosition = false;
		clownInUfo = false;
		finished = false;
	}


	void Update () {

		rigidBody.gravityScale = 0;

		if (!inPosition) {

			//move UFO towards player
			transform.position = Vector3.MoveTowards(
				transform.position, 
				new Vector3(player.transform.position.x, player.transform.position.y + 6, player.transform.position.z), 
				ufoSpeed * Time.deltaTime);
		} else {

			//get closer without gravity (Vector3 changed)

			var playerRigidbody = player.GetComponent<Rigidbody2D>();

			if(!clownInUfo){
				playerRigidbody.transform.position = Vector3.MoveTowards(
					playerRigidbody.transform.position,
					transform.position, 
					dragSpeed * Time.deltaTime);

				// Exact equality is reachable because MoveTowards returns the target itself once
				// the remaining distance fits within one step.
				if(playerRigidbody.transform.position.y == transform.position.y){

					clownInUfo = true;
				}
			}else if(!finished){
				
				playerRigidbody.velocity = new Vector2(0,0);
				playerRigidbody.gravityScale = 0;

				Camera.main.GetComponent<GameManager>().GameOver();

				player.GetComponent<PlayerMovement>().Launched = false;
				player.GetComponent<PlayerMovement>().StopGlow();

				finished = true;
			}

		}

		// The UFO stops chasing only when its x exactly matches the player's; the 6-unit y offset
		// doesn't matter here.
		if (transform.position.x == player.transform.position.x) {
			inPosition = true;		
		}
	}
}
