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
		this.animation.Play();
		// Yields before the first check, so the character appears no earlier than the frame after
		// the intro starts.
		do
		{
			yield return null;
		} while(animation.isPlaying);
		Santa.SetActiveRecursively(true);
	}

	private void Dance()
	{
		((Renderer)base.GetComponent<SkinnedMeshRenderer>()).material = this.toChange;
		foreach (MeshRenderer i in this.tuneis)
		{
			((Renderer)i).material = this.toChange2;
		}
		this.emiter.emit = true;
		Camera.main.audio.Play();
		Santa.animation.Play();
	}
}
