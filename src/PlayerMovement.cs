/*
 * Controls the player from cannon to landing. Before Launch the player is pinned in place. After
 * launch, holding the mouse on either half of the screen pushes it sideways, Boost adds upward
 * speed, and dropping below y -4.6 ends the run through GameManager. Once a second, OxygenCheck
 * tracks air above height 800: it fits a helmet when upgraded, counts down the remaining air, and
 * disables the collider when air runs out or no helmet is owned.
 */
using System;
using Assets.Resources.Scripts;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{
    private const int DONT_MOVE = 0;
    private const int MOVE_LEFT = 1;
    private const int MOVE_RIGHT = 2;


    /// <summary>
    /// Kept between frames: set while the button is held and cleared on release.
    /// </summary>
    private int moveDir;
    private Rigidbody2D rigidbody;
    public bool Launched;
    public SpriteRenderer Head;


    private const int OxygenTimeMultiplier = 50;
    private const double OxygenHeight = 800;
    
    public int OxygenLevel;
    
    Animator _glowAnimation;
    /// <summary>
    /// Speeds are stored as negative values and upgrades subtract from them; CannonLevel 3 makes
    /// this -14.
    /// </summary>
    public float VelocitySpeed = -11;
    /// <summary>
    /// The left speed cap is this value and the right cap is its absolute value, so MovementLevel 2
    /// limits x speed to between -7 and 7.
    /// </summary>
    public float MaxHorizontalSpeed = -5;
    public float Gravity = 1;
    public float BoostPower = 15;

    private bool _helmetOn;
    private GameObject _airAmount;

    void Start ()
    {
        rigidbody = GetComponent<Rigidbody2D>();
        rigidbody.gravityScale = 0;

         _airAmount = GameObject.FindGameObjectWithTag("RemainingAirTime");
        _airAmount.GetComponent<CanvasGroup>().alpha = 0;

        VelocitySpeed -= Stats.Instance.CannonLevel;
        MaxHorizontalSpeed -= Stats.Instance.MovementLevel;

        // Runs with no delay and then every second until StopGlow cancels it.
        InvokeRepeating("OxygenCheck", 0, 1);
        // Seconds of air, 50 per helmet level, so level 2 gives 100.
        OxygenLevel = Stats.Instance.HelmetUpgrade * OxygenTimeMultiplier;
        var g = GameObject.Find("GlowContainer");

        _glowAnimation = g.GetComponent<Animator>();
    }
	

	void Update () {

	    DetectInput();

        // Until launch, the player is held still and the Body's rotation is frozen every frame.
        if (!Launched)
        {
            rigidbody.velocity = new Vector2(0, 0);
            GameObject.Find("Body").GetComponent<Rigidbody2D>().freezeRotation = true; 
        }


        if( GameObject.Find("Body").GetComponent<Rigidbody2D>().freezeRotation == false && Launched == true)
            StartCoroutine(Flippings());

        // Clearing Launched makes this ground check and the GameOver call run once per run.
        if (gameObject.transform.position.y < -4.6f && Launched)
        {
            rigidbody.velocity = new Vector2(0, 0);
            rigidbody.gravityScale=0;
            Camera.main.GetComponent<GameManager>().GameOver();
            Launched = false;
            StopGlow();
        }



    }

    public void StopGlow()
    {
        _glowAnimation.SetTrigger("GlowOut");
        // Cancelling here stops oxygen ticks once the run has ended.
        CancelInvoke("OxygenCheck");
    }

    void OxygenCheck()
    {
        TimeSpan t;
        // Below the oxygen height no air is used; the helmet sprite is removed only if it was on.
        if (transform.position.y < OxygenHeight)
        {
            if (!_helmetOn)
                return;

            _helmetOn = false;
            Head.sprite = null;
            return;
        }

        _airAmount.GetComponent<CanvasGroup>().alpha = 1;
        
        if (Stats.Instance.HelmetUpgrade > 0 && !_helmetOn)
        {
            Head.sprite = Resources.Load<Sprite>("Textures/fishbowl");
            _helmetOn = true;
        }

        // Without a helmet the player suffocates at once. The first time, the air tutorial
        // screenshots are shown and the helmet is unlocked.
        if (!_helmetOn)
        {
            if (Stats.Instance.TutorialAir == 0)
            {
                Camera.main.GetComponent<Tutorial>().Screenshots(new System.Collections.Generic.List<int>() {9, 10});
                Stats.Instance.TutorialAir = 1;
                Stats.Instance.HelmetUnlocked = 1;
            }

            Suffocate();
            StartGlow();
        }


        // Air counts down only above 800. Example: with 100 seconds, the first tick leaves 99,
        // shown as 1:39; the glow starts once 15 or fewer remain.
        if (OxygenLevel > 0)
        {
            OxygenLevel--;
            t = TimeSpan.FromSeconds(OxygenLevel);
            _airAmount.GetComponent<Text>().text = string.Format("{0:D1}:{1:D2}",
                t.Minutes,
                t.Seconds);

            if(OxygenLevel <= 15)
                StartGlow();
        }
        else
        {
            Suffocate(); 
        }

    }

    private void StartGlow()
    {
        _glowAnimation.Play("Glow");
    }
    private void Suffocate()
    {
        // Disabling the BoxCollider2D takes it out of collisions and triggers.
        GetComponent<BoxCollider2D>().enabled = false;
        
    }

    public void Boost()
    {
        // Adds BoostPower plus 2.5 per RocketSpeed level to vertical speed; RocketSpeed 2 adds 15
        // + 5 = 20.
        rigidbody.velocity = new Vector2(rigidbody.velocity.x, rigidbody.velocity.y + BoostPower + Stats.Instance.RocketSpeed*2.5f);
        
    }

    IEnumerator Flippings()
    {
        // After one second, rotation is frozen again only if the Body's z angle lies strictly
        // between 0 and 5 degrees.
        yield return new WaitForSeconds(1);
     
        if (GameObject.Find("Body").GetComponent<Rigidbody2D>().transform.rotation.eulerAngles.z > 0)
        {
            if (GameObject.Find("Body").GetComponent<Rigidbody2D>().transform.rotation.eulerAngles.z < 5)
                GameObject.Find("Body").GetComponent<Rigidbody2D>().freezeRotation = true;
        
        }
    }


    void DetectInput()
    {
        if (!Launched)
            return;

        if (Input.GetMouseButton(0))
        {
            // Holding the button on the left half of the screen steers left; anywhere else steers
            // right.
            moveDir = Input.mousePosition.x < Screen.width/2 ? MOVE_LEFT : MOVE_RIGHT;
        }
        if (Input.GetMouseButtonUp(0))
        {
            moveDir = DONT_MOVE;
        }

        switch (moveDir)
        {
            case DONT_MOVE:
                break;
            case MOVE_LEFT:
                rigidbody.AddForce(-(transform.right*10));
                // Force builds up over frames, so speed is clamped only once it passes the limit.
                if (rigidbody.velocity.x < MaxHorizontalSpeed)
                    rigidbody.velocity = new Vector2(MaxHorizontalSpeed, rigidbody.velocity.y);
                break;
            case MOVE_RIGHT:
                rigidbody.AddForce((transform.right * 10));
                if (rigidbody.velocity.x > Mathf.Abs(MaxHorizontalSpeed))
                    rigidbody.velocity = new Vector2(Mathf.Abs(MaxHorizontalSpeed), rigidbody.velocity.y);
                break;
        }
    }
    public void Launch(Transform cannon )
    {
        // Resets the moon flag so GameOverManager shows the normal panel unless this run reaches
        // the moon.
        Stats.Instance.MoonReached = 0;

        rigidbody.gravityScale = Gravity;
        
        Vector3 origPos = new Vector3(cannon.position.x, cannon.position.y, cannon.position.z - 10);
       
        // The direction points from the player toward the cannon. Multiplying by the negative
        // VelocitySpeed sends the player the opposite way, away from the cannon.
        Vector2 direction = origPos - rigidbody.transform.position;
        direction.Normalize();
        rigidbody.velocity = direction * VelocitySpeed;
        // Detaches this object's parent from its own parent.
        transform.parent.parent = null;

        Launched = true;
    }
}
