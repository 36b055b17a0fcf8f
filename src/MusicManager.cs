/*
 * Plays one of three music tracks at random when the scene starts, and switches to the game-over
 * track when GameOver is called.
 */
using System.Collections.Generic;
using Assets.Resources.Scripts;
using UnityEngine;

public class MusicManager : MonoBehaviour, GameComponent
{
    
    void Start ()
    {
        var tracks = new List<string>()
	    {
            "Dog", "Meatball", "Run"
	    };

	    // The int overload of Random.Range excludes its maximum, so selected is 0, 1 or 2.
	    int selected = Random.Range(0, tracks.Count);

	    AudioClip a = (AudioClip)Resources.Load("Music/"+tracks[selected], typeof(AudioClip));

	    this.GetComponent<AudioSource>().clip = a;
	    this.GetComponent<AudioSource>().Play();
	}
	
	void Update () {
	
	}


    public void GameOver()
    {
        AudioClip a = (AudioClip)Resources.Load("Music/Game Over/Game Over", typeof(AudioClip));

        this.GetComponent<AudioSource>().clip = a;
        this.GetComponent<AudioSource>().Play();
    }
}
