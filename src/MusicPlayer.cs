/*
 * Starts the AudioSource on the same object once in Start; whether it loops depends on that
 * source's own settings.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour 
{
    private AudioSource m_AudioSource;
	// Use this for initialization
	void Start () 
    {
          m_AudioSource = GetComponent<AudioSource>();
          m_AudioSource.Play();
	}
}
