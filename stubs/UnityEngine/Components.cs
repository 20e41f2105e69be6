// Stand-in for Unity's built-in components and assets: Animator, AudioSource, clips, sprites, colliders, contacts.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1;
        /// <summary>Not Unity's: the last trigger set, for the host to show.</summary>
        public string Trigger;
        public void SetTrigger(string name) { Trigger = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { Debug.Log("Sound " + clip); }
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class Collider : Behaviour { }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
    }
}
