/*
 * Keeps the run's clowney wallet in a static field, so every bar's copy of this script adds to one
 * shared total and one label. GameOver copies the total to Stats and then zeroes it for the next
 * run; reversing those two steps would lose the run's count.
 */
using Assets.Resources.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class BounceClooneyScript : MonoBehaviour, GameComponent
{
    private static int _wallet;
    private Text _walletText;

	// Use this for initialization
	private void Start ()
	{
        _walletText = GameObject.FindGameObjectWithTag("Clowney").GetComponent<Text>();
        _walletText.text = _wallet.ToString();
    }
	
	// Update is called once per frame
	private void Update () 
	{
		
	}

    public void AddClooneys(int clooneys)
    {
        // The label is looked up here too, in case a bar's bounce happens before that bar's Start
        // has run.
        if(_walletText == null)
            _walletText = GameObject.FindGameObjectWithTag("Clowney").GetComponent<Text>();
        _wallet += clooneys;
        _walletText.text = _wallet.ToString();
    }

    public void GameOver()
    {
        Stats.Instance.Clowneys = _wallet;
        _wallet = 0;
    }

    public void RemoveClooneys(int clooneys)
    {
        _wallet -= clooneys;
        _walletText.text = _wallet.ToString();
    }
}
