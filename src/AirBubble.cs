/*
 * Oxygen pickup: when the player touches it, it adds 60 to the player's OxygenLevel and destroys
 * itself, so it is collected only once.
 */
using UnityEngine;

public class AirBubble : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.gameObject.tag == "Player")
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>().OxygenLevel += 60;
            Destroy(this.gameObject);
        }
    }
}
