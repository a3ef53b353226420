/*
 * Plays one-shot terrain sound effects through a single static AudioSource. Start picks the hit
 * and lava clips matching the player's selected character, so Start must run before Play is
 * called.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	public AudioClip iceSound;
	public AudioClip	mudSound;
	public AudioClip SnowStep;
	public AudioClip[] hitSounds;
	public AudioClip[] lavaSounds;
	public enum Efeitos {rock, ice, mud, lava, snow}
	AudioClip _rock;
	AudioClip _ice;
	AudioClip _mud;
	AudioClip _snowStep;
	AudioClip _lava;
	static AudioSource source;
	 /// <summary>
	 /// Each Awake overwrites the static instance, so the last one to wake wins.
	 /// </summary>
	 public static AudioManager instance;

	PlayerControls PC;
	
	void Awake () {
     	instance = this;
	} 
	// Use this for initialization
	void Start () {
		PC = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControls>();
		int sound;

		// The characters map to indexes 0 to 3, and unknown values fall back to 0. Choosing Santa
		// therefore needs at least four entries in both hitSounds and lavaSounds.
		switch (PC.selectedChar) {
			case Chars.Classic:
				sound = 0;
				break;
			case Chars.Astro:
				sound = 1;
				break;
			case Chars.Girl:
				sound = 2;
				break;
			case Chars.Santa:
				sound = 3;
				break;
			default:
				sound = 0;
				break;
		}
	 	// The source is this object's own AudioSource component.
	 	source = audio;
		_rock = hitSounds[sound];
		_ice = iceSound;
		_mud = mudSound;
		_snowStep = SnowStep;
		_lava = lavaSounds[sound];
	}
	 
	public void Play(Efeitos som) {
		 
		switch (som)
		{
		   case Efeitos.rock:
		   	 	source.PlayOneShot(_rock);
		      break;
		   case Efeitos.ice:
		       source.PlayOneShot(_ice);
		       break;
		   case Efeitos.mud:
		       source.PlayOneShot(_mud);
		       break;
		   case Efeitos.lava:
		   	 	source.PlayOneShot(_lava);
		   		break;
		   case Efeitos.snow:
		   	 	source.PlayOneShot(_snowStep);
		   		break;
		   default:
		       print("Sound not found!");
		       break;
		}
	}
}
