/*
 * Flies a penguin straight at the player and triggers the bird-poo effect through GameManager on
 * contact.
 */
using UnityEngine;

public class PenguinController : MonoBehaviour
{
    private GameManager gameManager;
    private Rigidbody2D rigidBody;
    private GameObject player;
    private float speed = 1.8f;

    void Start()
    {

        gameManager = GameObject.Find("Main Camera").GetComponent<GameManager>();
        rigidBody = gameObject.GetComponent<Rigidbody2D>();
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Update()
    {

        // Gravity is zeroed every frame so the penguin moves only by MoveTowards, at 1.8 units per
        // second, without overshooting the player.
        rigidBody.gravityScale = 0;

        transform.position = Vector3.MoveTowards(transform.position, player.transform.position, speed * Time.deltaTime);
    }

    public void OnTriggerEnter2D(Collider2D hit)
    {

        if (hit.gameObject.tag == "Player")
        {
            gameManager.ShowBirdPoo();
        }
    }
}
