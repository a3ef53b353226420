/*
 * Plays this object's animation on wake and activates Santa when it ends; Dance swaps materials,
 * starts particles, and plays the main camera's audio and Santa's animation.
 */
using UnityEngine;
using System.Collections;

public class DoTheDance : MonoBehaviour
{

	public ParticleEmitter emiter;
	public MeshRenderer[] tuneis;
	public Material toChange;
	public Material toChange2;
	public GameObject Santa;

	private void Awake()
	{
		StartCoroutine(WaitForAnimation());
	}

	IEnumerator WaitForAnimation()
	{
		animation.Play();
		// Yields before the first check, so Santa waits at least one frame.
		do
		{
			yield return null;
		} while(animation.isPlaying);
		Santa.SetActiveRecursively(true);
	}

	private void Dance()
	{
		GetComponent<SkinnedMeshRenderer>().material = toChange;
		foreach (MeshRenderer i in tuneis)
		{
			i.material = toChange2;
		}
		emiter.emit = true;
		Camera.main.audio.Play();
		Santa.animation.Play();
	}
}
