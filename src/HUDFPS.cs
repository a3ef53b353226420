/*
 * Shows an averaged frame rate in an NGUI label, recomputed every updateInterval seconds and
 * coloured red below 10, yellow below 30 and green otherwise. It disables itself when it has no
 * label or when the "fps" preference is not "true".
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
	public float updateInterval = 0.5f;
	private float accum;
	private int frames;
	private float timeleft;

	// Can be set externally
	public UILabel label;
	private string cor;
	public static HUDFPS instance;

	private void Awake()
	{
		if (instance == null) instance = this;

		if (!label)
		{
			Debug.Log("UtilityFramesPerSecond needs a label component!");
			enabled = false;
			return;
		}

		if (PlayerPrefs.GetString("fps") != "true") enabled = false;

		timeleft = updateInterval;
	}

	private void OnEnable()
	{
		label.enabled = true;
	}

	private void OnDisable()
	{
		if (label != null) label.enabled = false;
	}

	private void Update()
	{
		timeleft -= Time.deltaTime;
		// Each frame adds its rate scaled by timeScale, so paused frames add zero; a zero
		// deltaTime adds nothing but still counts as a frame.
		accum += Time.deltaTime > 0 ? Time.timeScale / Time.deltaTime : 0;
		++frames;

		// Interval ended - update GUI text and start new interval
		if (timeleft <= 0.0)
		{
			var fps = accum / frames;
			if (fps < 10)
				cor = "[FF0000]";
			else if (fps < 30)
				cor = "[FFFF00]";
			else
				cor = "[00C000]";

			label.text = cor + (int)fps;
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
