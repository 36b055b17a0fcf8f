// Stand-in for the engine's rendering, sound and UI components (not the engine itself): plain
// state that the game's code sets and reads back, nothing drawn or heard.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        public float aspect { get; set; } = 0.5625f;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }

        /// <summary>Stand-in member: the clip last given to PlayOneShot.</summary>
        public AudioClip LastOneShot { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip oneShot) => LastOneShot = oneShot;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        /// <summary>Stand-in member: the last trigger or state name given.</summary>
        public string Last { get; private set; }

        public void SetTrigger(string name) => Last = name;

        public void Play(string stateName) => Last = stateName;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : Behaviour
    {
        public Texture texture { get; set; }
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Slider : Behaviour
    {
        public float value { get; set; }
    }
}
