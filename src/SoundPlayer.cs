using UnityEngine;

/// <summary>
/// Plays the scene's clips by name through its AudioSource.
/// </summary>
public class SoundPlayer:MonoBehaviour {
    public static SoundPlayer Instance;
    public AudioClip[] Sounds;

    void Awake() {
        Instance = this;
    }

    public static void PlaySound(string name) {
        foreach(AudioClip clip in Instance.Sounds) {
            if(clip.name == name)
                Instance.GetComponent<AudioSource>().PlayOneShot(clip);
        }
    }
}
