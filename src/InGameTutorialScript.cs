/*
 * On the first in-game visit only, shows the aim, shoot and move tutorial with screenshots 0 to 2,
 * pauses time and saves a flag so it never repeats. ActivateGame and ActivateTutorial switch
 * between the tutorial panel and the game UI.
 */
using UnityEngine;
using Assets.Resources.Scripts;

public class InGameTutorialScript : MonoBehaviour{
    
	private GameObject canvas;
	private GameObject UI;
	private GameObject Tutorial;

	void Start () {
		canvas = GameObject.Find ("Canvas");
		foreach(Transform child in canvas.transform){
			if(child.gameObject.name == "UI"){
				UI = child.gameObject;
			}
			if(child.gameObject.name == "TutorialPanel"){
				Tutorial = child.gameObject;
			}
		}
	    if (Stats.Instance.TutorialAimShootandMove != 0)
	        return;

        ActivateTutorial();
        Camera.main.GetComponent<Tutorial>().Screenshots(new System.Collections.Generic.List<int>(){0,1,2});
        Time.timeScale = 0;
        Stats.Instance.TutorialAimShootandMove = 1;
        Camera.main.GetComponent<PlayerPrefsManager>().SavePrefs();
	}
	
	// Update is called once per frame
    void Update()
    {
       
	}

	public void ActivateGame(){
		UI.GetComponent<RectTransform> ().localScale =new Vector3 (1,1,1);
		Tutorial.SetActive (false);
		Time.timeScale = 1;
	}

	public void ActivateTutorial(){
		//pause the game
		Time.timeScale = 0;
		Tutorial.SetActive (true);
		// The game UI is hidden by scaling it to zero instead of deactivating it; ActivateGame
		// restores scale 1.
		UI.GetComponent<RectTransform> ().localScale =new Vector3 (0,0,0);
	}
}
