using UnityEngine;
using Assets.Resources.Scripts;

public class ClooneyController : MonoBehaviour
{
    public void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.gameObject.tag == "Player") //if we collide with the player
        {
            //add clooneys
            GetComponent<BounceClooneyScript>().AddClooneys(5 + Stats.Instance.ClowneyAmount);
            //increment achievement
            Camera.main.GetComponent<AchievementProgress>().CollectedClowneyCoin();
            //destroy itself
            Destroy(gameObject);
        }
    }
}
