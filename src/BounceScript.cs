/*
 * A single-use bounce bar. On spawn it rolls a random colour, which sets its clowney reward and
 * bounce strength and loads the matching sprite. When the falling player lands on it, it launches
 * the player upward, updates run stats, achievements and the wallet, and then destroys itself.
 */
using Assets.Resources.Scripts;
using UnityEngine;

public class BounceScript : MonoBehaviour
{
    public int Clooneys;
    public float BounceMultiplier;
    public SoundEffectScript soundEffectScript;

    public readonly int MinBounce = -7;
    public readonly int MaxBounce = -15;
    public readonly float trampolineBounce = 1.5f;

    // Use this for initialization
    private void Start()
    {
        soundEffectScript = GameObject.Find("SoundEffects").GetComponent<SoundEffectScript>();

        GetComponent<BoxCollider2D>().size = new Vector2(3f, 0.3f);

        string barColor = string.Empty;

        // Integer Random.Range excludes its upper bound, so ran is 1 to 99: black covers 35
        // values, light blue 25, pink 20, red 15 and yellow 4.
        int ran = Random.Range(1, 100);
        if (ran <= 35)
        {
            barColor = "black";
            Clooneys = 1; BounceMultiplier = 1f;
        }
        else if (ran > 35 && ran <= 60)
        {
            barColor = "lightBlue";
            Clooneys = 2; BounceMultiplier = 1.0f;
        }
        else if (ran > 60 && ran <= 80)
        {
            barColor = "pink";
            Clooneys = 3; BounceMultiplier = 1.1f;
        }
        else if (ran > 80 && ran <= 95)
        {
            barColor = "red";
            Clooneys = 4; BounceMultiplier = 1.25f;
        }
        else if (ran > 95 && ran <= 100)
        {
            barColor = "yellow";
            Clooneys = 5; BounceMultiplier = 1.5f;
        }

        Sprite sprite = Resources.Load<Sprite>("Textures/bars/bar_" + barColor);
        GetComponent<SpriteRenderer>().sprite = sprite;
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.gameObject.tag == "Player")
        {
            var yVelocity = hit.GetComponent<Rigidbody2D>().velocity.y;
            var xVelocity = hit.GetComponent<Rigidbody2D>().velocity.x;

            // Only a falling or resting contact counts, so a player rising up through the bar
            // passes without bouncing.
            if (yVelocity <= 0)
            {
                // The first landing pauses time and shows tutorial pages 5 and 6. The saved flag
                // of 1 stops this from showing again.
                if (Stats.Instance.TutorialBounceAndClowneys == 0)
                {
                    Time.timeScale = 0;
                    Camera.main.GetComponent<InGameTutorialScript>().ActivateTutorial();
                    Camera.main.GetComponent<Tutorial>().Screenshots(new System.Collections.Generic.List<int> { 5, 6 });
                    Stats.Instance.TutorialBounceAndClowneys = 1;
                    Camera.main.GetComponent<PlayerPrefsManager>().SavePrefs();
                }
                Camera.main.GetComponent<AchievementProgress>().AddBounce();
                Stats.Instance.BouncesThisRun++;
                // MinBounce and MaxBounce are negative, so this clamps the landing speed to
                // between 7 and 15 downward: -3 becomes -7 and -20 becomes -15.
                if (yVelocity > MinBounce)
                {
                    yVelocity = MinBounce;
                }
                else if (yVelocity < MaxBounce)
                {
                    yVelocity = MaxBounce;
                }

                var bounceMult = BounceMultiplier;
                // Any child object makes the bar a trampoline and adds 1.5 to its multiplier. A
                // red bar (1.25) with a trampoline, hit at -20, gives an impulse of 15 × 2.75 =
                // 41.25.
                if (transform.childCount > 0)
                {
                    bounceMult = BounceMultiplier + trampolineBounce;
                    Stats.Instance.TrampolinesThisRun++;
                    Camera.main.GetComponent<AchievementProgress>().AddTrampolineBounce();
                }

                // Vertical speed is zeroed first, so the impulse alone sets the launch.
                hit.GetComponent<Rigidbody2D>().velocity = new Vector2(xVelocity, 0f);
                hit.GetComponent<Rigidbody2D>().AddForce(transform.up * Mathf.Abs(yVelocity * bounceMult),
                    ForceMode2D.Impulse);


                GameObject.Find("Body").GetComponent<Rigidbody2D>().freezeRotation = false;
                soundEffectScript.PlaySoundEffect();
                GetComponent<BounceClooneyScript>().AddClooneys(Clooneys);
                // Keeps the Populator platform count matched to the bar being destroyed.
                Populator.CurrentPlatformAmount--;
                Destroy(this.gameObject);

            }
        }

    }
}
