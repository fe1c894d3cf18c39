/*
 * Holds three lion clips and, in Start, adds the AudioSource that LionControll assigns them to and
 * plays.
 */
using UnityEngine;

public class lionAudioControl : MonoBehaviour {
    public AudioClip lionSound_1;
	public AudioClip lionSound_2;
	public AudioClip lionSound_3;
    public AudioSource lionAudioSource;
    void Start ()
    {
		lionAudioSource = gameObject.AddComponent<AudioSource>();
		lionAudioSource.playOnAwake=false;
		lionAudioSource.loop = false;
		lionAudioSource.Stop();
	}
}
