/*
 * Counts a UILabel on the same object up toward total at total / countTime per second; e.g. 1000
 * over 2 s climbs 500 a second.
 */
using UnityEngine;

public class CountingEffect : MonoBehaviour
{
	public int total;
	public float countTime = 2f;
	private float _shown;
	private UILabel _label;

	void Awake()
	{
		_label = GetComponent<UILabel>();
	}

	void Update()
	{
		_shown = Mathf.MoveTowards(_shown, total, total / countTime * Time.deltaTime);
		_label.text = ((int)_shown).ToString();
	}
}
