using UnityEngine;

public class SoundEffectScript : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void PlaySoundEffect()
    {
        var soundIndex = UnityEngine.Random.Range(1, 7);
        var soundClip = (AudioClip) Resources.Load("Music/Bounce/Bounce" + soundIndex,
            typeof(AudioClip));
        GetComponent<AudioSource>().PlayOneShot(soundClip);
    }
}
