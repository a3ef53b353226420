/*
 * Plays RumbleSound once, then starts musicafinal on the main camera's audio.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour
{
	public AudioClip RumbleSound;
	public AudioClip musicafinal;
	public AudioSource source;
	
	void PlayRumble()
	{
		source.PlayOneShot(RumbleSound);
		Camera.main.audio.clip = musicafinal;
		Camera.main.audio.Play();
	}
}
