/*
 * Builds a persistent "sounds" object whose AudioSource holds the button-click clip at half
 * volume, without looping or auto-playing.
 */
using UnityEngine;

public class soundCtrl : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
        // Time.time keeps counting across scene loads, so the object is created only by scenes
        // that start within the first second of play.
        if (Time.time < 1) {
            AudioClip clip = Resources.Load ("audio/btn_click", typeof(AudioClip)) as AudioClip;
            audioGo = new GameObject ("sounds");
            DontDestroyOnLoad (audioGo);

            AudioSource tempAudioSource = audioGo.AddComponent<AudioSource> ();
            tempAudioSource.playOnAwake = false;
            tempAudioSource.volume = 0.5f;
            tempAudioSource.loop = false;
            
            tempAudioSource.clip = clip;      
        }
	}

    public static GameObject audioGo;

}
