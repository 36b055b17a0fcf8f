/*
 * Drives a play scene. On start it finds the quit screen, the player and the bird splat overlay,
 * adds a music component, grants achievements from saved flags and applies saved volumes.
 * Components added by InitiateCounters, together with the music manager, go into a list that
 * GameOver notifies in turn, and Quit runs GameOver before closing the application. Escape and the
 * menu pause the game by setting the time scale to 0.
 */
using UnityEngine;
using System.Collections;
using Assets.Resources.Scripts;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    private List<GameComponent> gameComponents;
    private GameObject _player;
    RectTransform quitScreen;
    float timeScale;
    private bool birdPooHit = false;
    private GameObject birdPoo;

    void Start()
    {
        GameObject _quitObject = GameObject.FindGameObjectWithTag("Quit");
        if (_quitObject != null)
        {
            quitScreen = _quitObject.GetComponent<RectTransform>();
        }

        // Saved so CancelQuit can restore the scale that was in effect at start.
        timeScale = Time.timeScale;
        gameComponents = new List<GameComponent>();
        gameComponents.Add(gameObject.AddComponent<MusicManager>());
        _player = GameObject.FindGameObjectWithTag("Player");
        Achievements();
        birdPoo = GameObject.FindGameObjectWithTag("BirdSplat");
        birdPooHit = false;
        SetVolumes();
    }

    private void Achievements()
    {
        // Errors are printed rather than thrown, so a missing achievement component does not stop
        // Start. PlayerPrefs.GetInt returns 0 for a key that was never set.
        try
        {
            if (PlayerPrefs.GetInt("AlphaPlayer") == 1)
            {
                Camera.main.GetComponent<AchievementProgress>().AlphaPlayer();
            }
            if (PlayerPrefs.GetInt("BetaPlayer") == 1)
            {
                Camera.main.GetComponent<AchievementProgress>().BetaPlayer();
            }
            if (Stats.Instance.HelmetUnlocked == 1)
            {
                Camera.main.GetComponent<AchievementProgress>().UnlockFishbowl();
            }
        }
        catch (System.Exception ex)
        {
            print(ex);
        }
    }

    public void SetVolumes()
    {
        try
        {
            GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicVolume");
            GameObject.Find("SoundEffects").GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SoundsVolume");
        }
        catch (System.NullReferenceException ex)
        {
            print(ex);
        }
    }

    void Update()
    {
        // The first press while running pauses and shows the quit screen. A press while the time
        // scale is 0, including when the menu paused it, quits.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Time.timeScale != 0)
            {
                Time.timeScale = 0f;
                quitScreen.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                Quit();
            }
        }
    }

    public void Quit()
    {
        GameOver();
        Application.Quit();
    }

    public void CancelQuit()
    {
        Time.timeScale = timeScale;
        quitScreen.localScale = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Adds the run-time components. Each one except CameraLock joins gameComponents and so
    /// receives GameOver calls. The altitude component goes on the player found at Start.
    /// </summary>
    public void InitiateCounters()
    {
        gameObject.AddComponent<CameraLock>();
        gameComponents.Add(gameObject.AddComponent<Clock>());
        gameComponents.Add(_player.AddComponent<Altitude>());
        gameComponents.Add(gameObject.AddComponent<BounceClooneyScript>());
        gameComponents.Add(gameObject.AddComponent<GameOverManager>());
    }

    public void GameOver()
    {
        foreach (GameComponent _comp in gameComponents)
        {
            _comp.GameOver();
        }
    }

    public void Restart()
    {
        Application.LoadLevel("Bravoria scéne");
    }

    public void GoToMainScreen()
    {
        Application.LoadLevel("MainMenu");
    }

    public void UpgradeScreen()
    {
        Application.LoadLevel("UpgradeScene");
    }

    public void ShowLeaderboard()
    {
        Camera.main.GetComponent<AchievementProgress>().ShowLeaderboard();
    }

    public void VolumeSliders()
    {
        Stats.Instance.MusicVolume = GameObject.Find("MusicSlider").GetComponent<Slider>().value;
        Stats.Instance.SoundsVolume = GameObject.Find("SoundsSlider").GetComponent<Slider>().value;
    }

    public void ShowMenu()
    {
        Time.timeScale = 0.0f;
        GameObject.Find("MusicSlider").GetComponent<Slider>().value = PlayerPrefs.GetFloat("MusicVolume");
        GameObject.Find("SoundsSlider").GetComponent<Slider>().value = PlayerPrefs.GetFloat("SoundsVolume");
        GameObject.Find("Menu").GetComponent<CanvasGroup>().alpha = 1;
        GameObject.Find("Menu").GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
    }

    public void HideMenu()
    {
        GameObject.Find("Menu").GetComponent<CanvasGroup>().alpha = 0;
        Debug.Log(Stats.Instance.MusicVolume);
        // Volumes are written to PlayerPrefs before SetVolumes, which reads them back from there.
        PlayerPrefs.SetFloat("MusicVolume", Stats.Instance.MusicVolume);
        PlayerPrefs.SetFloat("SoundsVolume", Stats.Instance.SoundsVolume);
        // Resumes at 1, not at the saved timeScale that CancelQuit uses.
        Time.timeScale = 1f;
        SetVolumes();
        GameObject.Find("Menu").GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
    }

    public void ShowBirdPoo()
    {
        // birdPooHit keeps a second hit from restarting the overlay or counting again until
        // BirdPooRemove clears it.
        if (!birdPooHit)
        {
            birdPoo.GetComponent<CanvasGroup>().alpha = 1;
            StartCoroutine(BirdPooRemove());
            birdPooHit = true;
            Stats.Instance.PenguinsThisRun++;
            Camera.main.GetComponent<AchievementProgress>().TouchPenguin();
        }
    }

    public IEnumerator BirdPooRemove()
    {
        // The delay is 12 seconds minus the upgrade level, so an upgrade of 2 gives 10 s.
        // WaitForSeconds counts scaled time, so pauses stretch it.
        yield return new WaitForSeconds(12 - Stats.Instance.BirdPooUpgrade);
        birdPoo.GetComponent<CanvasGroup>().alpha = 0;
        birdPooHit = false;
    }
}
