/*
 * Ends a normal run when the player lands on the moon. It freezes the player, moves the game-over
 * clown into the stage-complete panel, records completion and spawns a UFO.
 */
using Assets.Resources.Scripts;
using UnityEngine;

public class MoonController : MonoBehaviour
{
    public GameObject ufo;
    public GameObject GameOverClown;
    public GameObject DoneStage;
    void Start()
    {
        // With the collider disabled in infinite mode, the moon never ends those runs.
        if (Stats.Instance.InfiniteMode)
            GetComponent<CircleCollider2D>().enabled = false;
    }

    public void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.gameObject.tag == "Player")
        {
            
            Rigidbody2D playerRigidbody = hit.GetComponent<Rigidbody2D>();

            // Only a player moving down or at rest counts as landing; passing upward through the
            // trigger is ignored.
            if(playerRigidbody.velocity.y <= 0)
            {
                playerRigidbody.velocity = new Vector3(0, 0, 0);
                playerRigidbody.gravityScale = 0;
                GameOverClown.transform.parent = DoneStage.transform;
                GameOverClown.transform.localScale = new Vector3(1.5f, 2.27f, 1);
                // MoonReached makes GameOverManager show the stage-complete panel, and the saved
                // CompletedGame enables the infinite button on the main screen.
                Stats.Instance.MoonReached = 1;
                Stats.Instance.CompletedGame = 1;
                PlayerPrefs.SetInt("CompletedGame", Stats.Instance.CompletedGame);

                Instantiate(ufo, new Vector3(playerRigidbody.position.x - 10, playerRigidbody.position.y+10, -3), Quaternion.identity);
            }
           
        }

    }
}
