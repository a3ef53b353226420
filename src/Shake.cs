/*
 * While shake is positive, each frame counts it down and jitters local x and y by up to amount
 * around the Start position; the last frame restores it. E.g. 3 gives two jittered frames.
 */
using UnityEngine;

public class Shake : MonoBehaviour
{
	public int shake;
	public float amount = 0.1f;
	private Vector3 _place;

	void Start()
	{
		_place = transform.localPosition;
	}

	void Update()
	{
		if (shake <= 0)
			return;
		shake--;
		if (shake > 0)
			transform.localPosition = _place + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
		else
			transform.localPosition = _place;
	}
}
