/*
 * Counts whole seconds, starting one second after Start, and shows them as minutes:seconds, so 75
 * shows 1:15. TimeSpan.Minutes drops the hours, so 3700 shows 1:40. GameOver stops the count and
 * stores the seconds in Stats.
 */
using System;
using Assets.Resources.Scripts;
using UnityEngine.UI;

public class Clock : UnityEngine.MonoBehaviour, GameComponent {
    private Text _clock;
    private int _seconds = 0;

	// Use this for initialization
	private void Start () {
        _clock = UnityEngine.GameObject.FindGameObjectWithTag("Clock").GetComponent<Text>();
        InvokeRepeating("Count", 1f, 1f);
    }

    private void Count()
    {
        _seconds++;
        TimeSpan t = TimeSpan.FromSeconds(_seconds);

        _clock.text = string.Format("{0:D1}:{1:D2}", t.Minutes, t.Seconds);
    }

    public void GameOver()
    {
        CancelInvoke("Count");
        Stats.Instance.Time = _seconds;
    }
}
