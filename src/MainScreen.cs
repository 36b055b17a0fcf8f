/*
 * Sets up the title screen. It fills the days remaining into the alpha banner, slides the banner
 * in a loop, enables the infinite button only once the game is completed, and sends the menu
 * buttons to their scenes.
 */
using System;
using Assets.Resources.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class MainScreen : MonoBehaviour
{
    public GameObject AlphaText;
    public GameObject Infinite;

    private Vector3 originalPosition;

	// Use this for initialization
	void Start ()
	{
	    DateTime d1 = System.DateTime.Now;
	    DateTime d2 = new DateTime(2015,9,19);
        // Days counts whole days to the fixed date, truncated, and goes negative once that date
        // has passed. The result replaces every % in the banner text.
        int daysLeft = (d2 - d1).Days;

        String s = AlphaText.GetComponent<Text>().text;
        s = s.Replace("%", daysLeft.ToString());
        AlphaText.GetComponent<Text>().text = s;

        originalPosition = AlphaText.transform.position;
        // CompletedGame is saved by the moon trigger.
        Infinite.GetComponent<Button>().interactable = PlayerPrefs.GetInt("CompletedGame") == 1;
	}
	
	// Update is called once per frame
	void Update()
	{
	    var newPosition = AlphaText.transform.position;

	    // The banner drifts 2 units left and 2 up per frame until x reaches 75, then jumps back to
	    // its start, looping.
	    if (newPosition.x > 75)
	    {
	        newPosition.x -= 2;
            newPosition.y += 2;
	    }
	    else
	    {
	        newPosition.x = originalPosition.x;
	        newPosition.y = originalPosition.y;
	    }
	    AlphaText.transform.position = newPosition;
	}

    public void GoToUpgradeScreen()
    {
        Stats.Instance.InfiniteMode = false;
        Application.LoadLevel("UpgradeScene");

    }

    public void GoToUpgradeScreenInfinite()
    {
        Stats.Instance.InfiniteMode = true;
        Application.LoadLevel("UpgradeScene");

    }

    public void GoToTutorial()
    {
        Application.LoadLevel("tutorial");
    }

    public void GoToCosmetics()
    {
        Application.LoadLevel("cosmetics");
    }
}
