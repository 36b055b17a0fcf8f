/*
 * When the player touches this pickup, it charges the rocket tagged "rocket", counts a coffee bean
 * for the run and its achievement, then destroys itself. If no rocket exists, it does nothing and
 * stays.
 */
using UnityEngine;
using Assets.Resources.Scripts;

public class FuelUpController : MonoBehaviour
{
    public void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.gameObject.tag == "Player")
        {
            GameObject _rocket = GameObject.FindGameObjectWithTag("rocket");
            if (_rocket == null)
            {
                return;
            }
            _rocket.GetComponent<RocketScript>().AddCharge();
            Stats.Instance.CoffeebeansThisRun += 1;
            Camera.main.GetComponent<AchievementProgress>().CollectCoffeeBean();
            Destroy(gameObject);
        }
    }
}
