/*
 * Tracks the height of the object carrying it every frame and shows it on the text tagged
 * AltitudeMeter. At game over it records the run's best height in Stats and reports it for
 * achievements.
 */
using UnityEngine.UI;
using Assets.Resources.Scripts;

public class Altitude : UnityEngine.MonoBehaviour, GameComponent
{
    private float _altitude;
    private float _highestReached;
    private UnityEngine.GameObject _player;
    private Text _altitudeMeter;

	// Use this for initialization
	private void Start () {
        _altitudeMeter = UnityEngine.GameObject.FindGameObjectWithTag("AltitudeMeter").GetComponent<UnityEngine.UI.Text>();
    }
	
	// Update is called once per frame
	private void Update () 
	{
		
	    // The 4.6 offset makes y = -4.6 read as 0 metres; for example, y = 10 shows 14.6.
	    _altitude = transform.position.y + 4.6f;

	    if (_altitude > _highestReached)
	    {
	        _highestReached = _altitude;
	    }

	    // This clamp comes after the best-height update, so it only affects the display; the best
	    // height starts at 0 and never goes negative.
	    if (_altitude < 0f)
	    {
	        _altitude = 0f;
	    }

        _altitudeMeter.text = _altitude.ToString("F1") + " meters";
	}
    

    public void GameOver()
    {
        // HeightReached is floored but HeightHighScore keeps the fraction: a 123.7 peak stores
        // 123, and 123.7 if it is a new record.
        Stats.Instance.HeightReached = UnityEngine.Mathf.Floor(_highestReached);

        if (_highestReached > Stats.Instance.HeightHighScore)
        {
            Stats.Instance.HeightHighScore = _highestReached;
        }

        UnityEngine.Camera.main.GetComponent<AchievementProgress>().TotalMetres((int)UnityEngine.Mathf.Floor(_highestReached));
        UnityEngine.Camera.main.GetComponent<AchievementProgress>().MetresInASingleRun((int)UnityEngine.Mathf.Floor(_highestReached));
    }
}
