using Assets.Resources.Scripts;
using UnityEngine;

public class MoonController : MonoBehaviour
{
    public GameObject ufo;
    public GameObject GameOverClown;
    public GameObject DoneStage;
    void Start()
    {
        if (Stats.Instance.InfiniteMode)
            GetComponent<CircleCollider2D>().enabled = false;
    }

    public void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.gameObject.tag == "Player")
        {
            
            Rigidbody2D rg2 = hit.GetComponent<Rigidbody2D>();

            if(rg2.velocity.y <= 0)
            {
                rg2.velocity = new Vector3(0, 0, 0);
                rg2.gravityScale = 0;
                GameOverClown.transform.parent = DoneStage.transform;
                GameOverClown.transform.localScale = new Vector3(1.5f, 2.27f, 1);
                Stats.Instance.MoonReached = 1;
                Stats.Instance.CompletedGame = 1;
                PlayerPrefs.SetInt("CompletedGame", Stats.Instance.CompletedGame);

                Instantiate(ufo, new Vector3(rg2.position.x - 10, rg2.position.y+10, -3), Quaternion.identity);
            }
           
        }

    }
}
