/*
 * Steps through tutorial pages, where one index picks a sprite from Images, a caption from
 * Descriptions and the single active entry of Objects. Next past the last allowed page saves
 * prefs, restores Time.timeScale and either loads UpgradeScene or resumes the game through
 * InGameTutorialScript. Previous from page zero loads MainMenu. Screenshots opens a chosen run of
 * pages mid-game.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using Assets.Resources.Scripts;


public class Tutorial : MonoBehaviour {

	public GameObject Panel;
	public GameObject Description;

	public Sprite[] Images;
	public string[] Descriptions;
	public GameObject[] Objects;


	private int _currentLocation;

	/// <summary>
	/// Last index Next may show before finishing; Awake sets it to the final page and Screenshots
	/// narrows it to the last requested page.
	/// </summary>
	private int maxImages;


	void Start () {

	}

    private void Awake()
    {
        maxImages = Images.Length - 1;
    }

    void Update () {
	
	}

	public void Next(){

        if (_currentLocation == maxImages)
        {

            Camera.main.GetComponent<PlayerPrefsManager>().SavePrefs();

            Time.timeScale = 1;
            if (Application.loadedLevelName == "tutorial")
            {
                Application.LoadLevel("UpgradeScene");
            }
            else
            {
                Camera.main.GetComponent<InGameTutorialScript>().ActivateGame();    
            }

        }
        else
        {
            _currentLocation++;

            Panel.GetComponent<Image>().sprite = Images[_currentLocation];
            Description.GetComponent<Text>().text = Descriptions[_currentLocation];

            for (int i = 0; i < Objects.Length; i++)
            {
                var obj = Objects[i];

                if (obj != null)
                {

                    obj.SetActive(i == _currentLocation);
                }
            }   
        }


	}

	public void Previous(){

		// Previous is bounded only by zero, not by the page Screenshots opened on, so stepping
		// back keeps showing earlier pages until page 0 loads MainMenu.
		if (_currentLocation == 0) {
            Time.timeScale = 1;
            Application.LoadLevel("MainMenu");
			return;
		} else {

		_currentLocation--;

		Panel.GetComponent<Image>().sprite = Images[_currentLocation];
		Description.GetComponent<Text>().text = Descriptions[_currentLocation];
		
		for(int i = 0; i < Objects.Length; i++){
			
			var obj = Objects[i];
			
			if(obj != null){

				obj.SetActive(i == _currentLocation);
			}
		}
		}

	}

	public void Screenshots(List<int> screenshots){

		Camera.main.GetComponent<InGameTutorialScript>().ActivateTutorial();

		// Only the first and last entries are used: for {3, 5}, page 3 opens, Next shows 4 and
		// then 5, and the Next after that finishes.
		_currentLocation = screenshots.First ();
		//We want to still be able to go to the next screenshot
		maxImages = screenshots.Last ();

		SetFirstScreen (_currentLocation);
	}

	private void SetFirstScreen(int first){

		Panel.GetComponent<Image>().sprite = Images[first];
		Description.GetComponent<Text>().text = Descriptions[first];
		
		for(int i = 0; i < Objects.Length; i++){
			
			var obj = Objects[i];
			
			if(obj != null){
				
				obj.SetActive(i == first);
			}
		}
	}

}
