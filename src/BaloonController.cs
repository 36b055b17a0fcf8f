/*
 * Balloon boost: on contact, the player and the balloon both get the same upward velocity, so they
 * rise together.
 */
using UnityEngine;
using Assets.Resources.Scripts;

public class BaloonController : MonoBehaviour 
{
    private const int power = 20;

	public void OnTriggerEnter2D(Collider2D hit)
	{
		if (hit.gameObject.tag == "Player") 
		{
			Rigidbody2D rb = hit.gameObject.GetComponent<Rigidbody2D> ();
            // The speed is 20 plus half the balloon upgrade level; for example, level 4 gives 22.
            rb.velocity = new Vector2 (0f, power+(Stats.Instance.BaloonLevel*0.5f));
            Rigidbody2D balloon = gameObject.GetComponent<Rigidbody2D>();
            balloon.velocity = new Vector2(0f, power + (Stats.Instance.BaloonLevel * 0.5f));
            Stats.Instance.BalloonsThisRun++;
            Camera.main.GetComponent<AchievementProgress>().CaughtBalloon();
		}
	}
}
