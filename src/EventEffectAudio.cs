/*
 * Plays named sound effects from Resources/Audio/sfx through the AudioSource on the same object,
 * at a volume scale of 0.7.
 */
using UnityEngine;

public class EventEffectAudio : MonoBehaviour 
{
     public AudioSource m_Audio;

	// Use this for initialization
	void Start () 
     {
          m_Audio = GetComponent<AudioSource>();
	}
     
	public void PlayEffect (string resourceName) 
     {
          // The name is a Resources path without extension; for example, "doorbell" loads
          // Audio/sfx/doorbell.
          AudioClip clip = Resources.Load<AudioClip>("Audio/sfx/" + resourceName);

          m_Audio.PlayOneShot( clip, 0.7F);          
	}
}
